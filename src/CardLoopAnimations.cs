/*
 * Serializable list of looping card animation identifiers; None is the zero value.
 */
using System;

[Serializable]
internal enum CardLoopAnimations
{
    None,
    Idle,
    Digest,
}
