/*
 * Serializable list of looping frog creature animation identifiers; None is zero.
 */
using System;

[Serializable]
internal enum CreatureFrogLoopAnimations
{
    None,
    IdleFrog,
    IdleAttack,
    IdleAttackFrog,
    Walk,
    WalkFrog,
    RunFrog,
}
