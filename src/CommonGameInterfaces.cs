/*
 * Serializable list of common interface screen identifiers; None is the zero value.
 */
using System;

[Serializable]
internal enum CommonGameInterfaces
{
    None,
    Base,
    BaseBack,
    Credits,
    GenerateDeckBattle,
    RealBattle,
    GlobalMap,
}
