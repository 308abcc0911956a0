/*
 * Serializable list of looping CreatureDreven animation identifiers; None is the zero value.
 */
using System;

[Serializable]
internal enum CreatureDrevenLoopAnimations
{
    None,
    Idle,
    IdleAttack,
    Walk,
}
