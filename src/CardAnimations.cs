/*
 * Serializable list of card animation identifiers; None is the zero value.
 */
using System;

[Serializable]
internal enum CardAnimations
{
    None,
    Attack,
    Death,
    Down,
}
