/*
 * Serializable list of dwarf animation identifiers, including heap transitions; None is zero.
 */
using System;

[Serializable]
internal enum CreatureDwarfAnimations
{
    None,
    Attack,
    Hit,
    HitShort,
    Death,
    DwarfToHeap,
    HeapToDwarf,
    HeapDeath,
}
