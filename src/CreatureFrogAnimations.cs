/*
 * Serializable list of frog creature animation identifiers; None is the zero value.
 */
using System;

[Serializable]
internal enum CreatureFrogAnimations
{
    None,
    Attack,
    AttackFrog,
    DeathFrog,
    Hit,
    HitShort,
    HitFrog,
    HitShortFrog,
    JumpFailFrog,
    Death,
}
