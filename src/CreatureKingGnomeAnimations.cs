/*
 * Serializable list of KingGnome animation identifiers; None is the zero value.
 */
using System;

[Serializable]
internal enum CreatureKingGnomeAnimations
{
    None,
    Destroy,
    Attack,
    Hit,
    HitShort,
    Death,
}
