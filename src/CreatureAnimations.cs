/*
 * Serializable list of general creature animation identifiers; None is the zero value.
 */
using System;

[Serializable]
internal enum CreatureAnimations
{
    None,
    Jump,
    Attack,
    AttackFired,
    Cast,
    Hit,
    HitShort,
    Death,
    Destroy,
}
