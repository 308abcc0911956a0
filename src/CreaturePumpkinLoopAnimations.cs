/*
 * Serializable list of looping pumpkin creature animation identifiers; None is zero.
 */
using System;

[Serializable]
internal enum CreaturePumpkinLoopAnimations
{
	None,
    Idle,
    IdleAttack,
    Walk,
    Run,
}
