/*
 * Serializable list of window interface identifiers; None is the zero value.
 */
using System;

[Serializable]
internal enum WindowGameInterfaces
{
    None,
    Rating,
    Briefing,
    MissionDescription,
    ProfileList,
    Library,
    NewCardsAndMobs,
    PauseMenu,
    Shop,
}
