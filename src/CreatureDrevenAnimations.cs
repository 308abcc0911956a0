/*
 * Serializable list of CreatureDreven animation identifiers; None is the zero value.
 */
using System;

[Serializable]
internal enum CreatureDrevenAnimations
{
    None,
    Attack,
    Cast,
    Hit,
    HitShort,
    Death,
}
