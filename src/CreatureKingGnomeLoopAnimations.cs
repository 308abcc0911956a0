/*
 * Serializable list of looping KingGnome animation identifiers; None is the zero value.
 */
using System;

[Serializable]
internal enum CreatureKingGnomeLoopAnimations
{
    None,
    Idle,
    IdleAttack,
    Walk,
}
