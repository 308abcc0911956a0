/*
 * Serializable list of message window identifiers, covering loaders, confirmations, errors,
 * profile and shop dialogs and ten numbered comics entries; None is zero and the rest count up in
 * declaration order.
 */
using System;

[Serializable]
internal enum MessageGameInterfaces
{
    None,
    ComlicatedLoader,
    PauseMessage,
    Getaway,
    LooseMessage,
    WinMessage,
    StarsMessage,
    Options,
    OptionsKeys,
    OptionsVideo,
    ExitToMenuAsk,
    TellNoBattleAbout,
    DisplayError,
    CorruptedFileError,
    ExitToSystemAsk,
    BattleMessage,
    ProfileCreate,
    ProfileRename,
    DeleteProfileAsk,
    TellExistingProfileAbout,
    ProfileAvatar,
    ShopBuyOnce,
    ShopOpenCard,
    ShopNotMoney,
    Comics1,
    Comics2,
    Comics3,
    Comics4,
    Comics5,
    Comics6,
    Comics7,
    Comics8,
    Comics9,
    Comics10,
}
