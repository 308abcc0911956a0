/*
 * Serializable list of JackPumpkinhead animation identifiers; None is the zero value.
 */
using System;

[Serializable]
internal enum CreatureJackPumpkinheadAnimations
{
    None,
    Turn,
    Attack,
    AttackLeft,
    AttackRight,
    Hit,
    HitShort,
    Death,
}
