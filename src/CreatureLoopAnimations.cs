/*
 * Serializable list of general looping creature animation identifiers; None is zero.
 */
using System;

[Serializable]
internal enum CreatureLoopAnimations
{
    None,
    Idle,
    IdleAttack,
    IdleAttackFired,
    Walk,
}
