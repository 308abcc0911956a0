/*
 * Serializable list of looping dwarf animation identifiers, including heap states; None is zero.
 */
using System;

[Serializable]
internal enum CreatureDwarfLoopAnimations
{
    None,
    Idle,
    IdleAttack,
    Walk,
    HeapIdle,
    HeapWalk,
}
