/*
 * Serializable list of looping JackPumpkinhead animation identifiers; None is the zero value.
 */
using System;

[Serializable]
internal enum CreatureJackPumpkinheadLoopAnimations
{
    None,
    Idle,
    IdleAttack,
    Walk,
}
