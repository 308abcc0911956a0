/*
 * Serializable list of pumpkin creature animation identifiers; None is the zero value.
 */
using System;

[Serializable]
internal enum CreaturePumpkinAnimations
{
    None,
    Attack,
    Destroy,
    Hit,
    HitShort,
    Jump,
    Death,
}
