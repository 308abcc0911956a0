/*
 * Draws one modal message screen at a time over the game with Unity's immediate-mode GUI, along
 * with a tutorial overlay, clickable mana pickups and an optional drawn cursor. Other code picks
 * the screen by sending "c_GuiMessageController_command_SetInterface" with a name over
 * Global.globalBus. That method sets currentInterface, records the name in
 * Global._messageFaceBeforePause, and raises or clears shared lock flags. OnGUI then dispatches on
 * currentInterface to one show…GraphicFace method per pass, and those methods act mostly by
 * writing Global state and sending more bus messages, often to switch screens. Tutorial steps
 * arrive as hashes and are drawn after the screen with GUI re-enabled, so their buttons stay
 * clickable.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class c_GuiMessageController : MonoBehaviour
{
    /// <summary>
    /// Selects the screen that OnGUI draws; None matches no case, so the switch draws nothing. Only
    /// c_GuiMessageController_command_SetInterface changes it, and an unrecognised name leaves it
    /// as it was.
    /// </summary>
    MessageGameInterfaces currentInterface = MessageGameInterfaces.None;
    c_GuiCommonStyleController gstyle_common;
    c_GuiWindowStyleController gstyle_window;
    c_GuiMessageStyleController gstyle_message;
    /// <summary>
    /// Holds the GUI.color saved by _tutorialBegin, so that _tutorialEnd can put it back after the
    /// tutorial tint.
    /// </summary>
    Color gui_dc;
    /// <summary>
    /// Written only by Fade.
    /// </summary>
    float guiAlpha = 1f;
    /// <summary>
    /// Lets the first intro screen advance only once. It starts true and is cleared by whichever
    /// transition comes first, a click or the timed IntroType01 call. The many delayed calls queued
    /// by showComics1GraphicFace then do nothing.
    /// </summary>
    bool isType = true;
    /// <summary>
    /// Caption shown by intro screens 2 to 10. TypeText grows it one letter at a time from
    /// Global._currentWord.
    /// </summary>
    string currentWord = string.Empty;
    /// <summary>
    /// Name of a bus message sent when the corrupted-profile dialog is dismissed. An empty value
    /// means nothing is sent.
    /// </summary>
    string _functionAfterCorruptedFile = string.Empty;
    /// <summary>
    /// One animation state per tutorial click entry, indexed by the entry's position in the step's
    /// "click" array. Each pass feeds the state into Global.GUIAniTexture and stores the result
    /// back. There are 12 slots, so a step may list at most 12 click entries.
    /// </summary>
    Vector2[] someArrVectorsTutorialClick = new Vector2[]{new Vector2(0, 0),new Vector2(0, 0),new Vector2(0, 0),new Vector2(0, 0),new Vector2(0, 0),new Vector2(0, 0),new Vector2(0, 0),new Vector2(0, 0),new Vector2(0, 0),new Vector2(0, 0),new Vector2(0, 0),new Vector2(0, 0),};
    bool _tutorial_isManualArrow;
    Vector2 _tutorial_manualArrowPos = new Vector2(0, 0);
    bool _tutorial_noArrow;
    bool _tutorial_invisibleSelect;
    bool _tutorial_isTutorialNotVisible;
    Rect _tutorial_invisibleSelectRect = new Rect();
    bool _tutorial_needSetBuild;
    bool _tutorial_isSelect;
    Vector2 _tutorial_selectPos = new Vector2();
    string _tutorial_text = string.Empty;
    int _tutorial_textPos;
    Boo.Lang.ICallable _tutorial_callBack;
    bool _isTutorialTimerAutoNextByTimer;
    /// <summary>
    /// Animation state for the credits glow on the victory window. It persists across passes, and
    /// _resetVectorsEffects_ForWinBattleWindow zeroes it so the glow starts over on the next
    /// victory.
    /// </summary>
    Vector2 someVectorCredits = new Vector2(0, 0);
    /// <summary>
    /// Slider positions for the audio tab, seeded from the global volumes when the component is
    /// created. They stay floats so the slider moves smoothly, while the globals receive the
    /// floored value each pass.
    /// </summary>
    float musicSliderValue = Global._options_music_volume;
    float soundSliderValue = Global._options_sound_volume;

    /// <summary>
    /// Looks up the three style components by GameObject name. Each named object must exist in the
    /// scene when Start runs: GameObject.Find returns null for a missing name, and GetComponent on
    /// null throws. The draw methods below take their styles from gstyle_common or from Global
    /// helpers.
    /// </summary>
    public virtual void Start()
    {
        gstyle_common = (c_GuiCommonStyleController)GameObject.Find("_gui_styles_common").GetComponent(typeof(c_GuiCommonStyleController));
        gstyle_window = (c_GuiWindowStyleController)GameObject.Find("_gui_styles_window").GetComponent(typeof(c_GuiWindowStyleController));
        gstyle_message = (c_GuiMessageStyleController)GameObject.Find("_gui_styles_message").GetComponent(typeof(c_GuiMessageStyleController));
    }

    /// <summary>
    /// Switches the active screen by name and keeps the shared disable flags and the message lock
    /// in step. A None request is checked against the screen being closed, because the enum is
    /// reset to None only near the end. Most screens start the 0.5 s unlock coroutine and also lock
    /// at once, so Global.lockMessageInterface reads true for about half a second and then false.
    /// BattleMessage neither locks nor unlocks. The profile screens lock without scheduling an
    /// unlock.
    /// </summary>
    public virtual void c_GuiMessageController_command_SetInterface(string what)
    {
        // Closing a profile screen clears only isGUIWindowDisableFace. Closing BattleMessage also
        // clears isGUICommonDisableFace. Both paths schedule the delayed unlock and tell the
        // window controller to unlock through the bus.
        if (what == "None")
        {
            if ((((currentInterface == MessageGameInterfaces.DeleteProfileAsk) || (currentInterface == MessageGameInterfaces.TellExistingProfileAbout)) || (currentInterface == MessageGameInterfaces.ProfileCreate)) || (currentInterface == MessageGameInterfaces.ProfileRename) || (currentInterface == MessageGameInterfaces.ProfileAvatar))
            {
                Global.isGUIWindowDisableFace = false;
                StartCoroutine(c_GuiMessageController_command_unlockIFace());
                Global.globalBus.SendMessage("c_GuiWindowController_command_unlockIFace");
            }
            else if (currentInterface == MessageGameInterfaces.BattleMessage)
            {
                Global.isGUIWindowDisableFace = false;
                Global.isGUICommonDisableFace = false;
                StartCoroutine(c_GuiMessageController_command_unlockIFace());
                Global.globalBus.SendMessage("c_GuiWindowController_command_unlockIFace");
            }
        }
        // Each recognised name sets currentInterface. Every one except ComlicatedLoader and
        // PauseMessage also records itself in Global._messageFaceBeforePause. Because the pause
        // screen never overwrites that record, closing it can return to whatever was shown before
        // the pause.
        if (what == "ComlicatedLoader")
        {
            currentInterface = MessageGameInterfaces.ComlicatedLoader;
            // Random.Range with two int arguments excludes the upper bound, so the loader starts
            // at a value from 10 to 39. FloorToInt leaves that integer unchanged.
            Global._progressComplicatedLoader = Mathf.FloorToInt(Random.Range(10, 40));
        }
        else if (what == "PauseMessage") currentInterface = MessageGameInterfaces.PauseMessage;
        else if (what == "Getaway")
        {
            currentInterface = MessageGameInterfaces.Getaway;
            Global._messageFaceBeforePause = "Getaway";
        }
        else if (what == "LooseMessage")
        {
            // The defeat music starts once, when the screen is set, not on every draw pass; the
            // victory screen below does the same.
            Global._playMusic("sound_music_loose");
            currentInterface = MessageGameInterfaces.LooseMessage;
            Global._messageFaceBeforePause = "LooseMessage";
        }
        else if (what == "WinMessage")
        {
            Global._playMusic("sound_music_win");
            currentInterface = MessageGameInterfaces.WinMessage;
            Global._messageFaceBeforePause = "WinMessage";
        }
        else if (what == "StarsMessage")
        {
            currentInterface = MessageGameInterfaces.StarsMessage;
            Global._messageFaceBeforePause = "StarsMessage";
        }
        else if (what == "Options")
        {
            // A channel that is switched off opens the dialog at volume 0, so its bullets and
            // slider show it as off.
            if (!(Global._isSoundOn)) Global._options_sound_volume = 0;
            if (!(Global._isMusicOn)) Global._options_music_volume = 0;
            // Maps a 0–100 volume to a slider x position as floor(156·v/100 − 156 + 340). At 70
            // this gives floor(109.2 − 156 + 340) = 293. A volume of 0 gives 184 and 100 gives
            // 340, a 156-px track.
            Global._mouseX_pos_for_music_slide = Mathf.FloorToInt((((156 * Global._options_music_volume) / 100f) - 156) + 340);
            Global._mouseX_pos_for_sound_slide = Mathf.FloorToInt((((156 * Global._options_sound_volume) / 100f) - 156) + 340);
            currentInterface = MessageGameInterfaces.Options;
            Global._messageFaceBeforePause = "Options";
        }
        else if (what == "OptionsKeys")
        {
            currentInterface = MessageGameInterfaces.OptionsKeys;
            Global._messageFaceBeforePause = "OptionsKeys";
        }
        else if (what == "OptionsVideo")
        {
            currentInterface = MessageGameInterfaces.OptionsVideo;
            Global._messageFaceBeforePause = "OptionsVideo";
        }
        else if (what == "ShopBuyOnce")
        {
            currentInterface = MessageGameInterfaces.ShopBuyOnce;
            Global._messageFaceBeforePause = "ShopBuyOnce";
        }
        else if (what == "ShopOpenCard")
        {
            currentInterface = MessageGameInterfaces.ShopOpenCard;
            Global._messageFaceBeforePause = "ShopOpenCard";
        }
        else if (what == "ShopNotMoney")
        {
            currentInterface = MessageGameInterfaces.ShopNotMoney;
            Global._messageFaceBeforePause = "ShopNotMoney";
        }
        else if (what == "Comics1")
        {
            currentInterface = MessageGameInterfaces.Comics1;
            Global._messageFaceBeforePause = "Comics1";
        }
        else if (what == "Comics2")
        {
            currentInterface = MessageGameInterfaces.Comics2;
            Global._messageFaceBeforePause = "Comics2";
        }
        else if (what == "Comics3")
        {
            currentInterface = MessageGameInterfaces.Comics3;
            Global._messageFaceBeforePause = "Comics3";
        }
        else if (what == "Comics4")
        {
            currentInterface = MessageGameInterfaces.Comics4;
            Global._messageFaceBeforePause = "Comics4";
        }
        else if (what == "Comics5")
        {
            currentInterface = MessageGameInterfaces.Comics5;
            Global._messageFaceBeforePause = "Comics5";
        }
        else if (what == "Comics6")
        {
            currentInterface = MessageGameInterfaces.Comics6;
            Global._messageFaceBeforePause = "Comics6";
        }
        else if (what == "Comics7")
        {
            currentInterface = MessageGameInterfaces.Comics7;
            Global._messageFaceBeforePause = "Comics7";
        }
        else if (what == "Comics8")
        {
            currentInterface = MessageGameInterfaces.Comics8;
            Global._messageFaceBeforePause = "Comics8";
        }
        else if (what == "Comics9")
        {
            currentInterface = MessageGameInterfaces.Comics9;
            Global._messageFaceBeforePause = "Comics9";
        }
        else if (what == "Comics10")
        {
            currentInterface = MessageGameInterfaces.Comics10;
            Global._messageFaceBeforePause = "Comics10";
        }
        else if (what == "ExitToMenuAsk")
        {
            currentInterface = MessageGameInterfaces.ExitToMenuAsk;
            Global._messageFaceBeforePause = "ExitToMenuAsk";
        }
        else if (what == "DeleteProfileAsk")
        {
            currentInterface = MessageGameInterfaces.DeleteProfileAsk;
            Global._messageFaceBeforePause = "DeleteProfileAsk";
        }
        else if (what == "ProfileCreate")
        {
            currentInterface = MessageGameInterfaces.ProfileCreate;
            Global._messageFaceBeforePause = "ProfileCreate";
        }
        else if (what == "ProfileRename")
        {
            currentInterface = MessageGameInterfaces.ProfileRename;
            Global._messageFaceBeforePause = "ProfileRename";
        }
        else if (what == "ProfileAvatar")
        {
            currentInterface = MessageGameInterfaces.ProfileAvatar;
            Global._messageFaceBeforePause = "ProfileAvatar";
        }
        else if (what == "TellExistingProfileAbout")
        {
            currentInterface = MessageGameInterfaces.TellExistingProfileAbout;
            Global._messageFaceBeforePause = "TellExistingProfileAbout";
        }
        else if (what == "TellNoBattleAbout")
        {
            currentInterface = MessageGameInterfaces.TellNoBattleAbout;
            Global._messageFaceBeforePause = "TellNoBattleAbout";
        }
        else if (what == "DisplayError")
        {
            currentInterface = MessageGameInterfaces.DisplayError;
            Global._messageFaceBeforePause = "DisplayError";
        }
        else if (what == "CorruptedFileError")
        {
            currentInterface = MessageGameInterfaces.CorruptedFileError;
            Global._messageFaceBeforePause = "CorruptedFileError";
        }
        else if (what == "ExitToSystemAsk")
        {
            currentInterface = MessageGameInterfaces.ExitToSystemAsk;
            Global._messageFaceBeforePause = "ExitToSystemAsk";
        }
        else if (what == "BattleMessage")
        {
            currentInterface = MessageGameInterfaces.BattleMessage;
            Global._messageFaceBeforePause = "BattleMessage";
        }
        // On a normal switch this tests the incoming screen; on None it tests the outgoing one,
        // because None is applied only below. Every screen other than BattleMessage and the five
        // profile screens gets both disable flags cleared, the delayed unlock scheduled and the
        // window controller unlocked.
        if ((((currentInterface != MessageGameInterfaces.BattleMessage) && (currentInterface != MessageGameInterfaces.DeleteProfileAsk)) && (currentInterface != MessageGameInterfaces.TellExistingProfileAbout)) && (currentInterface != MessageGameInterfaces.ProfileCreate) && (currentInterface != MessageGameInterfaces.ProfileRename) && (currentInterface != MessageGameInterfaces.ProfileAvatar))
        {
            Global.isGUIWindowDisableFace = false;
            Global.isGUICommonDisableFace = false;
            StartCoroutine(c_GuiMessageController_command_unlockIFace());
            Global.globalBus.SendMessage("c_GuiWindowController_command_unlockIFace");
        }
        // None is applied last, so the checks above could still see the screen being closed.
        if (what == "None")
        {
            currentInterface = MessageGameInterfaces.None;
            Global._messageFaceBeforePause = "None";
        }
        // After None nothing is locked again, so the delayed unlock is the last word on
        // Global.lockMessageInterface.
        if (what == "None") return;
        // Any other screen disables input on the other GUI layers through the two flags and locks
        // messages at once. BattleMessage sets no lock, so the rest of the interface keeps working
        // while a battle banner shows.
        if (currentInterface != MessageGameInterfaces.BattleMessage)
        {
            Global.isGUIWindowDisableFace = true;
            Global.isGUICommonDisableFace = true;
            c_GuiMessageController_command_lockIFace();
            Global.globalBus.SendMessage("c_GuiWindowController_command_lockIFace");
        }
    }

    /// <summary>
    /// Draws the current screen on every GUI event. While a tutorial shows, or while
    /// Global.isGUIMessageDisableFace is set (BattleMessage excepted), the switch runs with
    /// GUI.enabled false, so its controls are drawn but ignore clicks. The tutorial is drawn after
    /// GUI is re-enabled, so only its controls respond. The drawn cursor comes last so it sits
    /// above everything this component draws.
    /// </summary>
    public virtual void OnGUI()
    {
        // Sets this component's draw order among OnGUI scripts; _tutorialBegin changes it to 3
        // while a tutorial shows.
        GUI.depth = 1;
        _tutorialBegin();
        if (Global._isTutorialShowing)
        {
            GUI.enabled = false;
            Global.guiMessageDisableFaceColor = GUI.color;
            GUI.color = new Color(1, 1, 1, 2);
        }
        // The color saved here is put back after the switch only by the matching block below,
        // under the same condition.
        if (Global.isGUIMessageDisableFace && (currentInterface != MessageGameInterfaces.BattleMessage))
        {
            GUI.enabled = false;
            Global.guiMessageDisableFaceColor = GUI.color;
            GUI.color = new Color(1, 1, 1, 2);
        }
        // Every case except BattleMessage calls Global.setBlackSquareOnScreen before its draw
        // method; ComlicatedLoader calls it five times.
        switch (currentInterface)
        {
            case MessageGameInterfaces.PauseMessage:
                Global.setBlackSquareOnScreen();
                showPauseMessageGraphicFace();
                break;
            case MessageGameInterfaces.Getaway:
                Global.setBlackSquareOnScreen();
                showGetawayAskGraphicFace();
                break;
            case MessageGameInterfaces.LooseMessage:
                Global.setBlackSquareOnScreen();
                showLooseMessageGraphicFace();
                break;
            case MessageGameInterfaces.WinMessage:
                Global.setBlackSquareOnScreen();
                showWinMessageGraphicFace();
                break;
            case MessageGameInterfaces.ShopBuyOnce:
                Global.setBlackSquareOnScreen();
                showShopBuyOnceGraphicFace();
                break;
            case MessageGameInterfaces.ShopOpenCard:
                Global.setBlackSquareOnScreen();
                showShopOpenCardGraphicFace();
                break;
            case MessageGameInterfaces.ShopNotMoney:
                Global.setBlackSquareOnScreen();
                showShopNotMoneyGraphicFace();
                break;
            case MessageGameInterfaces.Comics1:
                Global.setBlackSquareOnScreen();
                // showComics1GraphicFace is a coroutine. StartCoroutine runs its drawing
                // synchronously up to the first yield, so the frame is drawn in this pass. Each
                // pass also leaves a 3-second wait pending that then calls IntroType01.
                StartCoroutine(showComics1GraphicFace());
                break;
            case MessageGameInterfaces.Comics2:
                Global.setBlackSquareOnScreen();
                showComics2GraphicFace();
                break;
            case MessageGameInterfaces.Comics3:
                Global.setBlackSquareOnScreen();
                showComics3GraphicFace();
                break;
            case MessageGameInterfaces.Comics4:
                Global.setBlackSquareOnScreen();
                showComics4GraphicFace();
                break;
            case MessageGameInterfaces.Comics5:
                Global.setBlackSquareOnScreen();
                showComics5GraphicFace();
                break;
            case MessageGameInterfaces.Comics6:
                Global.setBlackSquareOnScreen();
                showComics6GraphicFace();
                break;
            case MessageGameInterfaces.Comics7:
                Global.setBlackSquareOnScreen();
                showComics7GraphicFace();
                break;
            case MessageGameInterfaces.Comics8:
                Global.setBlackSquareOnScreen();
                showComics8GraphicFace();
                break;
            case MessageGameInterfaces.Comics9:
                Global.setBlackSquareOnScreen();
                showComics9GraphicFace();
                break;
            case MessageGameInterfaces.Comics10:
                Global.setBlackSquareOnScreen();
                showComics10GraphicFace();
                break;
            case MessageGameInterfaces.StarsMessage:
                Global.setBlackSquareOnScreen();
                showStarsMessageGraphicFace();
                break;
            case MessageGameInterfaces.Options:
                Global.setBlackSquareOnScreen();
                showOptionsGraphicFace();
                break;
            case MessageGameInterfaces.OptionsKeys:
                Global.setBlackSquareOnScreen();
                showOptionsKeysGraphicFace();
                break;
            case MessageGameInterfaces.OptionsVideo:
                Global.setBlackSquareOnScreen();
                showOptionsVideoGraphicFace();
                break;
            case MessageGameInterfaces.ExitToMenuAsk:
                Global.setBlackSquareOnScreen();
                showExitToMenuAskGraphicFace();
                break;
            case MessageGameInterfaces.TellExistingProfileAbout:
                Global.setBlackSquareOnScreen();
                showTellExistingProfileAboutGraphicFace();
                break;
            case MessageGameInterfaces.DeleteProfileAsk:
                Global.setBlackSquareOnScreen();
                showDeleteProfileAskGraphicFace();
                break;
            case MessageGameInterfaces.ProfileCreate:
                Global.setBlackSquareOnScreen();
                showProfileCreateGraphicFace();
                break;
            case MessageGameInterfaces.ProfileRename:
                Global.setBlackSquareOnScreen();
                showProfileRenameGraphicFace();
                break;
            case MessageGameInterfaces.ProfileAvatar:
                Global.setBlackSquareOnScreen();
                showProfileAvatarGraphicFace();
                break;
            case MessageGameInterfaces.DisplayError:
                Global.setBlackSquareOnScreen();
                showDisplayErrorGraphicFace();
                break;
            case MessageGameInterfaces.CorruptedFileError:
                Global.setBlackSquareOnScreen();
                showCorruptedFileErrorGraphicFace();
                break;
            case MessageGameInterfaces.TellNoBattleAbout:
                Global.setBlackSquareOnScreen();
                showTellNoBattleAboutGraphicFace();
                break;
            case MessageGameInterfaces.ExitToSystemAsk:
                Global.setBlackSquareOnScreen();
                showExitToSystemAskGraphicFace();
                break;
            case MessageGameInterfaces.BattleMessage:
                showBattleMessageGraphicFace();
                break;
            case MessageGameInterfaces.ComlicatedLoader:
                Global.setBlackSquareOnScreen();
                Global.setBlackSquareOnScreen();
                Global.setBlackSquareOnScreen();
                Global.setBlackSquareOnScreen();
                Global.setBlackSquareOnScreen();
                showComlicatedLoaderGraphicFace();
                break;
        }
        // Restores the color saved above and re-enables GUI, so the tutorial and cursor below draw
        // normally.
        if (Global.isGUIMessageDisableFace && (currentInterface != MessageGameInterfaces.BattleMessage))
        {
            GUI.color = Global.guiMessageDisableFaceColor;
            GUI.enabled = true;
        }
        // Must follow the screen: _tutorialEnd restores the color saved by _tutorialBegin and
        // re-enables GUI before _renderTutorial draws the tutorial's own clickable buttons.
        // Reversing these calls would leave the tutorial disabled.
        _tutorialEnd();
        _renderTutorial();
        // Runs only with the drawn-cursor option on; the video tab hides the system cursor when
        // that option is chosen.
        if (Global._options_is_gamecursor)
        {
            // An empty cursor name falls back to "select". The icon style is looked up as
            // "cursor_" plus the name, for example "cursor_select".
            if (Global._GAME_CURSOR == string.Empty) Global._GAME_CURSOR = "select";
            Vector2 mp = Event.current.mousePosition;
            // The 35×35 icon's top-left corner sits on the mouse position.
            GUI.BeginGroup(new Rect(mp.x, mp.y, 35, 35));
            GUI.Box(new Rect(0, 0, 35, 35), string.Empty, Global.getCommonIconStyle("cursor_" + Global._GAME_CURSOR, 35));
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Clears Global.lockMessageInterface half a second after it is started. WaitForSeconds counts
    /// scaled time, so with Time.timeScale at 0 the wait does not finish until time runs again.
    /// </summary>
    public virtual IEnumerator c_GuiMessageController_command_unlockIFace()
    {
        yield return new WaitForSeconds(0.5f);
        Global.lockMessageInterface = false;
    }

    /// <summary>
    /// Locks at once, with no delay, unlike the unlock.
    /// </summary>
    public virtual void c_GuiMessageController_command_lockIFace()
    {
        Global.lockMessageInterface = true;
    }

    /// <summary>
    /// Reveals Global._currentWord into currentWord one character per Global._letterPause seconds.
    /// compareWord is the text the coroutine was started for. Once a later click replaces
    /// Global._currentWord, the old coroutine sees the mismatch at its next letter and stops,
    /// leaving the newer one as the only writer. For "Hi" with a 0.05 s pause, currentWord is "H"
    /// at once and "Hi" after 0.05 s.
    /// </summary>
    public virtual IEnumerator TypeText(string compareWord)
    {
        // Reset first so a new text does not continue the previous caption.
        currentWord = string.Empty;
        int idx = 0;
        foreach (char letter in Global._currentWord.ToCharArray())
        {
            if (Global._currentWord != compareWord)
            {
                break;
            }
            currentWord += letter;
            yield return new WaitForSeconds(Global._letterPause);
            idx++;
        }
    }

    /// <summary>
    /// Moves guiAlpha from start toward end over about length seconds, one step per frame. i grows
    /// by deltaTime/length, so with length 0.5 at 60 fps it advances about 0.033 a frame and
    /// finishes after roughly 30 frames. The last value written is the one for the final i below 1.
    /// </summary>
    IEnumerator Fade(float start, float end, float length)
    {
        float i = 0;
        while (i < 1f)
        {
            guiAlpha = Mathf.Lerp(start, end, i);
            yield return null;
            i += Time.deltaTime * (1 / length);
        }
    }

    /// <summary>
    /// Stores which bus message to send when the corrupted-profile dialog is dismissed. It then
    /// opens that dialog through the bus rather than by setting the enum, so the dialog gets the
    /// same lock handling as any other screen.
    /// </summary>
    public virtual void c_MessageController_command_setCorruptedFileMessage(string callbackFunc)
    {
        _functionAfterCorruptedFile = callbackFunc;
        Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "CorruptedFileError");
    }

    /// <summary>
    /// Dialog for buying several copies of a shop card. The quantity lives in the card hash's
    /// "_repair_count" string. The arrow buttons only raise
    /// Global._repeatbutton_justclicked_shop_left or _right while held; this method never changes
    /// the count itself. The total cost is recomputed from the hash on every pass, so it follows
    /// any change made elsewhere.
    /// </summary>
    void showShopBuyOnceGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - 161, (Screen.height / 2) - 119, 342, 157));
        GUI.Box(new Rect(0, 0, 342, 157), string.Empty, gstyle_common.rw_sf_numproducts_back);
        // The icon name prefix follows the card's "type": "spells" and "units" have their own
        // prefixes, and any other type uses the tower prefix. The suffix is the user unit name
        // mapped from "cardlabel".
        string pxicon = Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Global._shop_angar_onehash["type"], "spells") ? ("spells_icons_" + Global._getUserUnitNameByUnitPveName((string)Global._shop_angar_onehash["cardlabel"])) : Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Global._shop_angar_onehash["type"], "units") ? ("npc_icons_" + Global._getUserUnitNameByUnitPveName((string)Global._shop_angar_onehash["cardlabel"])) : ("towers_icons_" + Global._getUserUnitNameByUnitPveName((string)Global._shop_angar_onehash["cardlabel"]));
        GUI.Box(new Rect(27, 22, 56, 56), string.Empty, Global.getCommonIconStyle(pxicon, 56));
        GUI.Box(new Rect(27, 62, 16, 16), string.Empty, Global._cardtypesubicon(Global._shop_angar_onehash));
        int credits = 0;
        // For example, cost "50" and count "3" give 150. Both values are strings, and int.Parse
        // throws on anything non-numeric.
        int allcost = int.Parse((string)Global._shop_angar_onehash["cost"]) * int.Parse((string)Global._shop_angar_onehash["_repair_count"]);
        // Both price types read the same balance. Any other price type leaves credits at 0, so any
        // positive total shows red and Buy goes to ShopNotMoney.
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Global._shop_angar_onehash["pricetype"], "credit"))
        {
            credits = Global._systemCredits;
            GUI.Box(new Rect(20, 86, 300, 23), string.Empty, gstyle_common.rw_sf_numproducts_elem_credits);
        }
        else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(Global._shop_angar_onehash["pricetype"], "unit"))
        {
            credits = Global._systemCredits;
            GUI.Box(new Rect(20, 86, 300, 23), string.Empty, gstyle_common.rw_sf_numproducts_elem_credits);
        }
        GUI.Label(new Rect(88, 22, 229, 30), "Buy cards", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(88, 43, 229, 30), Global._shop_angar_onehash["cname"].ToString(), gstyle_common.f_ar_16_c_beigetext);
        GUI.Label(new Rect(88, 63, 229, 30), "Specify the amount:", gstyle_common.f_ar_12_c_yellowsimple);
        // The total and the count turn red whenever the balance is below the total.
        GUI.Label(new Rect(32, 90, 65, 25), Global._makeShortDigit(allcost), (credits < allcost) ? gstyle_common.f_ar_12_c_red : gstyle_common.f_ar_12_c_yellowtitle);
        GUI.Label(new Rect(136, 91, 65, 25), Global._shop_angar_onehash["_repair_count"].ToString(), (credits < allcost) ? gstyle_common.f_ar_12_c_red : gstyle_common.f_ar_12_c_yellowtitle);
        // The minus button is live only while the count is at least 2. At a count of 1 a disabled
        // button is drawn instead and the left flag is held false.
        if (int.Parse((string)Global._shop_angar_onehash["_repair_count"]) - 1 > 0)
        {
            if (GUI.RepeatButton(new Rect(119, 82, 28, 31), string.Empty, gstyle_common.rw_sf_numproducts_btn_left))
            {
                Global._playUI("sound_ui_select");
                Global._repeatbutton_justclicked_shop_left = true;
            }
            else Global._repeatbutton_justclicked_shop_left = false;
        }
        else
        {
            GUI.Button(new Rect(119, 82, 28, 31), string.Empty, gstyle_common.rw_sf_numproducts_btn_left_disabled);
            Global._repeatbutton_justclicked_shop_left = false;
        }
        // The plus button is live while count + 1 does not exceed "val". With val "5" it turns
        // into a disabled button once the count reaches 5.
        int addcount = int.Parse((string)Global._shop_angar_onehash["_repair_count"]) + 1;
        if (addcount <= int.Parse((string)Global._shop_angar_onehash["val"]))
        {
            if (GUI.RepeatButton(new Rect(193, 82, 28, 31), string.Empty, gstyle_common.rw_sf_numproducts_btn_right))
            {
                Global._playUI("sound_ui_select");
                Global._repeatbutton_justclicked_shop_right = true;
            }
            else Global._repeatbutton_justclicked_shop_right = false;
        }
        else
        {
            GUI.Button(new Rect(193, 82, 28, 31), string.Empty, gstyle_common.rw_sf_numproducts_btn_right_disabled);
            Global._repeatbutton_justclicked_shop_right = false;
        }
        // The buy sound plays on every click. With enough funds the purchase goes through unless
        // Global._system_BlockResurgentUnitClick is set; in that case the dialog simply stays
        // open.
        if (GUI.Button(new Rect(99, 110, 69, 29), string.Empty, gstyle_common.rw_maf_btn_buy_n))
        {
            Global._playUI("sound_ui_shop_buy");
            if (credits >= allcost)
            {
                if (!(Global._system_BlockResurgentUnitClick))
                {
                    // SendMessage runs its receivers synchronously, so the money is spent and the
                    // progress saved before the dialog closes.
                    Global.rw_spend_some_money_by_type((string)Global._shop_angar_onehash["pricetype"], (string)Global._shop_angar_onehash["cardlabel"], allcost);
                    Global.globalBus.SendMessage("c_StartController_command_SavePlayerProgress");
                    Global._playUI("sound_ui_click");
                    Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
                }
            }
            else Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "ShopNotMoney");
        }
        GUI.Label(new Rect(99, 117, 69, 29), "Buy", gstyle_common.f_ar_14_c_brownbutton);
        if (GUI.Button(new Rect(166, 110, 69, 29), string.Empty, gstyle_common.rw_sf_btn_cancel))
        {
            Global._playUI("sound_ui_click");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.Label(new Rect(166, 117, 69, 29), "Cancel", gstyle_common.f_ar_14_c_brownbutton);
        GUI.EndGroup();
    }

    /// <summary>
    /// Confirms opening a shop card. Here credits holds the card's price, taken from "cost", and
    /// Yes spends it straight away.
    /// </summary>
    void showShopOpenCardGraphicFace()
    {
        int credits = int.Parse((string)Global._shop_angar_onehash["cost"]);
        GUI.BeginGroup(new Rect((Screen.width / 2) - 164, (Screen.height / 2) - 121, 342, 204));
        GUI.Box(new Rect(0, 0, 342, 204), string.Empty, gstyle_common.rw_msg_window_2);
        GUI.Label(new Rect(0, 17, 342, 18), "Open the card?", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(0, 57, 342, 70), "Do you want to open the battle card?", gstyle_common.f_ar_16_c_beigetext);
        if (GUI.Button(new Rect(55, 159, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_shop_buy");
            object priceTypeValue = Global._shop_angar_onehash["pricetype"];
            // Hash values may be of other types; Boo's Coerce converts them to string before the
            // casts.
            if (!(priceTypeValue is string)) priceTypeValue = Boo.Lang.Runtime.RuntimeServices.Coerce(priceTypeValue, typeof(string));
            string priceType = (string)priceTypeValue;
            object cardLabel = Global._shop_angar_onehash["cardlabel"];
            if (!(cardLabel is string)) cardLabel = Boo.Lang.Runtime.RuntimeServices.Coerce(cardLabel, typeof(string));
            Global.rw_spend_some_money_by_type(priceType, (string)cardLabel, credits);
            // Marks the card available in three places that must agree: the shop hash,
            // Global._system_AVAIBLE_CARDS keyed by the card label, and every deck entry whose
            // "type" equals that label.
            Global._shop_angar_onehash["avaible"] = "1";
            Global._system_AVAIBLE_CARDS[Global._shop_angar_onehash["cardlabel"]] = "1";
            foreach (System.Collections.Hashtable hs in Global._battleDeckWithAllCards)
            {
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(hs["type"], Global._shop_angar_onehash["cardlabel"]))
                {
                    hs["avaible"] = "1";
                }
            }
            // The progress is saved before the dialog closes, since SendMessage completes each
            // call in turn.
            Global.globalBus.SendMessage("c_StartController_command_SavePlayerProgress");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.Label(new Rect(53, 167, 115, 43), "Yes", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(173, 159, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.Label(new Rect(173, 167, 115, 43), "No", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(300, 10, 32, 32), string.Empty, gstyle_common.rw_button_close))
        {
            Global._playUI("sound_ui_close");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Plain notice: OK and the close button both just close it.
    /// </summary>
    void showShopNotMoneyGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - 164, (Screen.height / 2) - 121, 342, 204));
        GUI.Box(new Rect(0, 0, 342, 204), string.Empty, gstyle_common.rw_msg_window_1);
        GUI.Label(new Rect(0, 17, 342, 18), "Warning!", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(0, 57, 342, 70), "You don't have enough\ncredits for this!", gstyle_common.f_ar_16_c_beigetext);
        if (GUI.Button(new Rect(113, 159, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.Label(new Rect(113, 167, 115, 43), "OK", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(300, 10, 32, 32), string.Empty, gstyle_common.rw_button_close))
        {
            Global._playUI("sound_ui_close");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Both buttons send the stored follow-up message first, if one is set, and then close. The
    /// follow-up goes through SendMessage on Global.globalBus, so its receiver must be a method on
    /// a component of that object.
    /// </summary>
    void showCorruptedFileErrorGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - 164, (Screen.height / 2) - 121, 342, 204));
        GUI.Box(new Rect(0, 0, 342, 204), string.Empty, gstyle_common.rw_msg_window_1);
        GUI.Label(new Rect(0, 17, 342, 18), "Error!", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(0, 57, 342, 70), "Your profile is corrupted.\nDefault settings will be used.", gstyle_common.f_ar_16_c_beigetext);
        if (GUI.Button(new Rect(113, 159, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            if (_functionAfterCorruptedFile != string.Empty) Global.globalBus.SendMessage(_functionAfterCorruptedFile);
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.Label(new Rect(113, 167, 115, 43), "OK", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(300, 10, 32, 32), string.Empty, gstyle_common.rw_button_close))
        {
            Global._playUI("sound_ui_close");
            if (_functionAfterCorruptedFile != string.Empty) Global.globalBus.SendMessage(_functionAfterCorruptedFile);
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Installs a tutorial step from a hash. Keys read: "autoNextByTimer" with an
    /// optional "autoNextByTimerCount" (default 5 s), "tileclick" with "row", "cell", "arrow" or
    /// "anywhere", plus "text", "vposition", "dark", "click", "callbackfunc" and "callbackfuncarr"
    /// used during rendering.
    /// </summary>
    public virtual void c_GuiMessageController_command_ShowTutorial(System.Collections.Hashtable hs)
    {
        // The whole hash stays in Global._tutorial_hs and is read again on every pass by
        // _tutorialEnd and _renderTutorial, so changes to it show up at once.
        Global._tutorial_hs = hs;
        if (Global._tutorial_hs.ContainsKey("autoNextByTimer"))
        {
            // The count is read as a float and defaults to 5 seconds when the key is absent. The
            // mana tutorial step below passes 4f.
            Global._isTutorialTimerCount = Boo.Lang.Runtime.RuntimeServices.UnboxSingle((!(hs.ContainsKey("autoNextByTimerCount")) ? 5f : hs["autoNextByTimerCount"]));
            Global._isTutorialTimerEnd = false;
            // Resets the countdown state. _renderTutorial reads _isTutorialTimerSecsCount and
            // _isTutorialTimerEnd to show the remaining seconds and to release the Next button.
            Global._isTutorialTimerSecs = Time.time;
            Global._isTutorialTimerSecsCount = 0;
            Global._isTutorialTimer = Time.time;
            // Two flags are kept. The _real one stays true for the whole step and keeps the Next
            // bar visible. The plain one is cleared when the timer ends, which turns the disabled
            // countdown into a live Next button.
            Global._isTutorialTimerAutoNextByTimer = true;
            Global._isTutorialTimerAutoNextByTimer_real = true;
        }
        else
        {
            Global._isTutorialTimerAutoNextByTimer_real = false;
            Global._isTutorialTimerAutoNextByTimer = false;
        }
        if (Global._tutorial_hs.ContainsKey("tileclick"))
        {
            var hash = Global._tutorial_hs["tileclick"] as System.Collections.Hashtable;
            // With "anywhere" no tile arrow is drawn. In both cases the step waits for
            // Global._isTutorialBuildHasSet.
            if (hash.ContainsKey("anywhere")) Global._tutorial_needSetBuild_anywhere = true;
            else Global._tutorial_needSetBuild_anywhere = false;
            Global._tutorial_needSetBuild = true;
            // Cleared so a build flag left over from an earlier step cannot complete this step on
            // its first pass.
            Global._isTutorialBuildHasSet = false;
        }
        else
        {
            Global._tutorial_needSetBuild = false;
        }
        // From here on, OnGUI draws the message screen disabled and draws this step every pass
        // until gui_command_HideTutorial.
        Global._isTutorialShowing = true;
    }

    /// <summary>
    /// Only hides the tutorial; Global._tutorial_hs keeps the last step.
    /// </summary>
    public virtual void gui_command_HideTutorial()
    {
        Global._isTutorialShowing = false;
    }

    /// <summary>
    /// Opens the bracket that _tutorialEnd closes. It saves GUI.color in gui_dc and disables GUI,
    /// so the message screen drawn between the two calls cannot be clicked.
    /// </summary>
    void _tutorialBegin()
    {
        if (Global._isTutorialShowing)
        {
            GUI.depth = 3;
            GUI.enabled = false;
            this.gui_dc = GUI.color;
            GUI.color = new Color(1, 1, 1, 2);
        }
    }

    /// <summary>
    /// Restores the color and input state saved by _tutorialBegin. When the step's "dark" value is
    /// true it then calls Global.setBlackSquareOnScreenTutorial, before _renderTutorial draws the
    /// panel and text.
    /// </summary>
    void _tutorialEnd()
    {
        if (Global._isTutorialShowing)
        {
            GUI.color = this.gui_dc;
            GUI.enabled = true;
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(Global._tutorial_hs["dark"])) Global.setBlackSquareOnScreenTutorial(this.gstyle_common);
        }
    }

    /// <summary>
    /// Draws the current tutorial step. Mana pickups are handled first on every pass, whether or
    /// not a tutorial shows. A step completes by one of three routes chosen from its keys: clicking
    /// a "click" area when it has neither "tileclick" nor "autoNextByTimer"; a build reported
    /// through Global._isTutorialBuildHasSet for "tileclick"; or the Next button once the timer
    /// ends for "autoNextByTimer". Each route calls "callbackfunc", passing "callbackfuncarr" when
    /// present.
    /// </summary>
    void _renderTutorial()
    {
        this.manaFellOffFromManageneraor();
        if (Global._isTutorialShowing)
        {
            // "vposition" is read as an int. The 128-px panel is drawn at that y, and the text
            // label starts 28 px above it and spans the full width at 178 px tall.
            int vpos = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Global._tutorial_hs["vposition"]);
            this._tutorialRender_DrawTiledBack(vpos);
            object text = Global._tutorial_hs["text"];
            if (!(text is string)) text = Boo.Lang.Runtime.RuntimeServices.Coerce(text, typeof(string));
            GUI.Label(new Rect(0, vpos - 3 - 25, Screen.width, 178), (string)text, gstyle_common.f_ar_16_c_yellowsimple_ww_mc);
            // A C# delegate is wrapped by TutorialCallback.From; a value that is already a Boo
            // callable is used as it is.
            Boo.Lang.ICallable stepCallback = TutorialCallback.From(Global._tutorial_hs["callbackfunc"]);
            // Each entry is a hash with "shape", "position" (a Vector2) and "guiunderfunc", plus
            // "rect" for the shape "empty". Size, frame grid and rate come from the Global tables
            // keyed by the shape name.
            UnityScript.Lang.Array clicks = Global._tutorial_hs["click"] as UnityScript.Lang.Array;
            int idx = 0;
            System.Collections.IEnumerator clickEnum = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(clicks);
            while (clickEnum.MoveNext())
            {
                object current = clickEnum.Current;
                if (!(current is System.Collections.Hashtable)) current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(System.Collections.Hashtable));
                System.Collections.Hashtable c = (System.Collections.Hashtable)current;
                bool empty = Boo.Lang.Runtime.RuntimeServices.EqualityOperator(c["shape"], "empty");
                UnityScript.Lang.UnityRuntimeServices.Update(clickEnum, c);
                Rect rect = (Rect)Global._tutorial_clickshaperects[c["shape"]];
                UnityScript.Lang.UnityRuntimeServices.Update(clickEnum, c);
                // The "empty" shape's table entry is zero-size, so its rect comes from the click
                // entry and no animated marker is drawn for it.
                if (empty)
                {
                    rect = (Rect)c["rect"];
                    UnityScript.Lang.UnityRuntimeServices.Update(clickEnum, c);
                }
                Vector2 pos = (Vector2)c["position"];
                UnityScript.Lang.UnityRuntimeServices.Update(clickEnum, c);
                GUIStyle curElem = null;
                if (!(empty))
                {
                    object shapeName = c["shape"];
                    if (!(shapeName is string)) shapeName = Boo.Lang.Runtime.RuntimeServices.Coerce(shapeName, typeof(string));
                    // The marker style is sized from the table rect for this shape.
                    curElem = Global.getCommonIconStyleNoSqare((string)shapeName, (int)rect.width, (int)rect.height);
                    UnityScript.Lang.UnityRuntimeServices.Update(clickEnum, c);
                }
                // The grid counts come from Global._tutorial_clickshapeframescols and the frame
                // rate from Global._tutorial_clickshaperate, both keyed by shape; the lookup casts
                // require an entry for every shape used, including "empty".
                Vector2 framesCols = (Vector2)Global._tutorial_clickshapeframescols[c["shape"]];
                UnityScript.Lang.UnityRuntimeServices.Update(clickEnum, c);
                float ratio = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(Global._tutorial_clickshaperate[c["shape"]]);
                UnityScript.Lang.UnityRuntimeServices.Update(clickEnum, c);
                // "guiunderfunc" is called on every pass for every entry before the marker is
                // drawn, so anything it draws lies under the marker.
                Boo.Lang.ICallable underCallback = TutorialCallback.From(c["guiunderfunc"]);
                UnityScript.Lang.UnityRuntimeServices.Update(clickEnum, c);
                underCallback.Call(new object[] { });
                if (!(empty))
                {
                    // Global.GUIAniTexture returns the updated animation state, which is stored
                    // back in this entry's slot so the animation continues on the next pass.
                    someArrVectorsTutorialClick[idx] = Global.GUIAniTexture(new Rect(pos.x, pos.y, rect.width, rect.height), curElem.normal.background, (int)framesCols.x, (int)framesCols.y, ratio, someArrVectorsTutorialClick[idx], false);
                }
                // Only plain click steps get an invisible button and a pointing arrow here; tile
                // and timer steps finish by the routes below.
                if (!Global._tutorial_hs.ContainsKey("tileclick") && !Global._tutorial_hs.ContainsKey("autoNextByTimer"))
                {
                    // GUIStyle.none keeps the button invisible over the marker while still
                    // catching the click.
                    if (GUI.Button(new Rect(pos.x, pos.y, rect.width, rect.height), string.Empty, UnityEngine.GUIStyle.none))
                    {
                        if (Global._tutorial_hs.ContainsKey("callbackfuncarr"))
                        {
                            stepCallback.Call(new object[] { Global._tutorial_hs["callbackfuncarr"] as UnityScript.Lang.Array });
                        }
                        else
                        {
                            stepCallback.Call(new object[] { });
                        }
                    }
                    // The arrow x is the area's centre minus 20. The bottom arrow's top sits 69 px
                    // above the centre, the top arrow's 19 px below it, and the choice compares
                    // the centre's y with half of Screen.width. For an area at (100, 500) sized
                    // 60×40 on a 1024-wide screen, the centre is (130, 520); 520 ≥ 512, so the
                    // bottom arrow is drawn at (110, 451).
                    Vector2 buttonCenterPos = new Vector2(pos.x + (rect.width / 2), pos.y + (rect.height / 2));
                    string dir = null;
                    Global._tutorial_coordsArrowX = buttonCenterPos.x - 20;
                    if (buttonCenterPos.y >= (Screen.width / 2f))
                    {
                        dir = "common_arrow_bottom";
                        Global._tutorial_coordsArrowY = (buttonCenterPos.y - 55) - 14;
                    }
                    else
                    {
                        dir = "common_arrow_top";
                        Global._tutorial_coordsArrowY = (buttonCenterPos.y + 14) + 5;
                    }
                    // The bob offset is shared by every arrow through
                    // Global._tutorial_offsetArrowAnimY. It eases toward 14 until it passes 11,
                    // then eases toward 0 until it drops under 2, so the arrow swings roughly
                    // between 2 and 11 px below its base. Each arrow block that runs in a pass
                    // advances the same shared offset.
                    if ((Global._tutorial_offsetArrowAnimY < 14) && (!(Global._tutorial_offsetArrowAnimY_up)))
                    {
                        Global._tutorial_offsetArrowAnimY = iTween.FloatUpdate(Global._tutorial_offsetArrowAnimY, 14f, 2);
                        if (Global._tutorial_offsetArrowAnimY > 11f) Global._tutorial_offsetArrowAnimY_up = true;
                    }
                    else if ((Global._tutorial_offsetArrowAnimY > 0) && (Global._tutorial_offsetArrowAnimY_up))
                    {
                        Global._tutorial_offsetArrowAnimY = iTween.FloatUpdate(Global._tutorial_offsetArrowAnimY, 0, 2);
                        if (Global._tutorial_offsetArrowAnimY < 2) Global._tutorial_offsetArrowAnimY_up = false;
                    }
                    GUI.Box(new Rect(Global._tutorial_coordsArrowX, Global._tutorial_coordsArrowY + Global._tutorial_offsetArrowAnimY, 41, 50), string.Empty, Global.getCommonIconStyleNoSqare(dir, 41, 50));
                }
                idx++;
            }
            if (Global._tutorial_hs.ContainsKey("tileclick"))
            {
                var hash = Global._tutorial_hs["tileclick"] as System.Collections.Hashtable;
                if (!hash.ContainsKey("anywhere"))
                {
                    // The tile position comes from row and cell, both strings parsed as ints. The
                    // y is flipped because WorldToScreenPoint measures from the bottom of the
                    // screen while GUI measures from the top.
                    UnityEngine.Vector3 tileScreenPos = Camera.main.WorldToScreenPoint(Global.getVector3OfTileByRowCol(int.Parse((string)hash["row"]), int.Parse((string)hash["cell"]), false, false));
                    tileScreenPos.y = Screen.height - tileScreenPos.y;
                    Global._tutorial_coordsArrowX = tileScreenPos.x - 20;
                    // "arrow" names the icon and also picks the side: "common_arrow_bottom" puts
                    // the arrow 69 px above the tile point, and any other value 19 px below it.
                    if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(hash["arrow"], "common_arrow_bottom")) Global._tutorial_coordsArrowY = (tileScreenPos.y - 55) - 14;
                    else Global._tutorial_coordsArrowY = (tileScreenPos.y + 14) + 5;
                    if ((Global._tutorial_offsetArrowAnimY < 14) && (!(Global._tutorial_offsetArrowAnimY_up)))
                    {
                        Global._tutorial_offsetArrowAnimY = iTween.FloatUpdate(Global._tutorial_offsetArrowAnimY, 14f, 2);
                        if (Global._tutorial_offsetArrowAnimY > 11f) Global._tutorial_offsetArrowAnimY_up = true;
                    }
                    else if ((Global._tutorial_offsetArrowAnimY > 0) && (Global._tutorial_offsetArrowAnimY_up))
                    {
                        Global._tutorial_offsetArrowAnimY = iTween.FloatUpdate(Global._tutorial_offsetArrowAnimY, 0, 2);
                        if (Global._tutorial_offsetArrowAnimY < 2) Global._tutorial_offsetArrowAnimY_up = false;
                    }
                    Rect arrowPos = new Rect(Global._tutorial_coordsArrowX, Global._tutorial_coordsArrowY + Global._tutorial_offsetArrowAnimY, 41, 50);
                    string arrowBox = string.Empty;
                    GUI.Box(arrowPos, arrowBox, Global.getCommonIconStyleNoSqare((string)hash["arrow"], 41, 50));
                }
                // Both flags are cleared before the callback runs. A callback that installs a new
                // "tileclick" step sets them afresh, and clearing them afterwards would wipe that
                // step's flags. The game is unpaused once the callback returns.
                if (Global._isTutorialBuildHasSet && Global._tutorial_needSetBuild)
                {
                    Global._isTutorialBuildHasSet = false;
                    Global._tutorial_needSetBuild = false;
                    if (Global._tutorial_hs.ContainsKey("callbackfuncarr"))
                    {
                        stepCallback.Call(new object[] { Global._tutorial_hs["callbackfuncarr"] as UnityScript.Lang.Array });
                    }
                    else
                    {
                        stepCallback.Call(new object[] { });
                    }
                    Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
                }
            }
            // Once the countdown reports its end, the timer flag is dropped, so the block below
            // swaps the countdown for a live Next button. _isTutorialTimerAutoNextByTimer_real
            // stays set, so the bar remains visible.
            if (Global._isTutorialTimerEnd && Global._isTutorialTimerAutoNextByTimer)
            {
                Global._isTutorialTimerEnd = false;
                Global._isTutorialTimerAutoNextByTimer = false;
            }
            if (Global._isTutorialTimerAutoNextByTimer_real)
            {
                // The 206-px bar is centred horizontally and sits 97 px below "vposition", near
                // the panel's bottom edge. The Next slot is its middle 69 px, 7 px higher than the
                // bar.
                GUI.Box(new Rect((Screen.width / 2) - (206 / 2), Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Global._tutorial_hs["vposition"]) + 128 - 31, 206, 32), string.Empty, gstyle_common.rw_tutorial_backbtn);
                if (Global._isTutorialTimerAutoNextByTimer)
                {
                    GUI.Box(new Rect((Screen.width / 2) - (206 / 2) + 69, Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Global._tutorial_hs["vposition"]) + 128 - 38, 69, 32), string.Empty, gstyle_common.rw_tutorial_btnnext_disabled);
                    // The remaining seconds are floor(count) − elapsed. For a count of 4 with 1
                    // second elapsed it shows 3, formatted by Global.seconds2DHMS with ":".
                    GUI.Label(new Rect((Screen.width / 2) - (206 / 2) + 69 + 18, Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Global._tutorial_hs["vposition"]) + 128 - 38 + 8, 69, 32), Global.seconds2DHMS((Mathf.FloorToInt(Global._isTutorialTimerCount) - Global._isTutorialTimerSecsCount), ":", true), gstyle_common.f_ar_14_l_yellowsimple);
                }
                else
                {
                    // Next calls the step callback, with or without "callbackfuncarr", and then
                    // unpauses the game.
                    if (GUI.Button(new Rect((Screen.width / 2) - (206 / 2) + 69, Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Global._tutorial_hs["vposition"]) + 128 - 38, 69, 32), string.Empty, gstyle_common.rw_tutorial_btnnext))
                    {
                        Global._playUI("sound_ui_click");
                        if (Global._tutorial_hs.ContainsKey("callbackfuncarr"))
                        {
                            stepCallback.Call(new object[] { Global._tutorial_hs["callbackfuncarr"] as UnityScript.Lang.Array });
                        }
                        else
                        {
                            stepCallback.Call(new object[] { });
                        }
                        Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
                    }
                    GUI.Label(new Rect((Screen.width / 2) - (206 / 2) + 69, Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Global._tutorial_hs["vposition"]) + 128 + 8 - 38, 69, 32), "Next", gstyle_common.f_ar_14_c_brown);
                    // The arrow always points at the centre of the Next button from below: x is
                    // that centre minus 20 and y is 19 px below it, plus the shared bob.
                    Vector2 arrowPos = new Vector2((Screen.width / 2) - (206 / 2) + 69 + 34.5f, Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Global._tutorial_hs["vposition"]) + 128 - 38 + (32 / 2));
                    string dir = null;
                    Global._tutorial_coordsArrowX = arrowPos.x - 20;
                    dir = "common_arrow_top";
                    Global._tutorial_coordsArrowY = (arrowPos.y + 14) + 5;
                    if ((Global._tutorial_offsetArrowAnimY < 14) && (!(Global._tutorial_offsetArrowAnimY_up)))
                    {
                        Global._tutorial_offsetArrowAnimY = iTween.FloatUpdate(Global._tutorial_offsetArrowAnimY, 14f, 2);
                        if (Global._tutorial_offsetArrowAnimY > 11f) Global._tutorial_offsetArrowAnimY_up = true;
                    }
                    else if ((Global._tutorial_offsetArrowAnimY > 0) && (Global._tutorial_offsetArrowAnimY_up))
                    {
                        Global._tutorial_offsetArrowAnimY = iTween.FloatUpdate(Global._tutorial_offsetArrowAnimY, 0, 2);
                        if (Global._tutorial_offsetArrowAnimY < 2) Global._tutorial_offsetArrowAnimY_up = false;
                    }
                    GUI.Box(new Rect(Global._tutorial_coordsArrowX, Global._tutorial_coordsArrowY + Global._tutorial_offsetArrowAnimY, 41, 50), string.Empty, Global.getCommonIconStyleNoSqare(dir, 41, 50));
                }
            }
        }
    }

    /// <summary>
    /// Draws the panel background as a left cap, repeated centre tiles and a right cap. The tile
    /// count is floor((width − 346)/138) + 1, so a 1024-px screen gets floor(678/138) + 1 = 5
    /// tiles, from x 173 to 863, and the right cap at 851 overlaps the last one. Below 346 px the
    /// count drops to 0 tiles and the caps overlap.
    /// </summary>
    void _tutorialRender_DrawTiledBack(int vpos)
    {
        GUI.BeginGroup(new Rect(0, vpos, Screen.width, 128));
        GUI.Box(new Rect(0, 0, 173, 128), string.Empty, Global.getCommonIconStyleNoSqare("common_tutorial_back_left", 173, 128));
        int tiles = Mathf.FloorToInt((Screen.width - 346f) / 138f) + 1;
        for (int i = 0; i < tiles; i++)
        {
            GUI.Box(new Rect(173 + i * 138, 0, 138, 128), string.Empty, Global.getCommonIconStyleNoSqare("common_tutorial_back_c", 138, 128));
        }
        GUI.Box(new Rect(Screen.width - 173, 0, 173, 128), string.Empty, Global.getCommonIconStyleNoSqare("common_tutorial_back_right", 173, 128));
        GUI.EndGroup();
    }

    /// <summary>
    /// Animates and collects mana drops. For each entry with "isExists" true, it projects "pos"
    /// lifted 2 units to GUI coordinates and eases "xshift" toward "xshiftdestination". It then
    /// runs the vertical arc stored in the hash: while "up" is set, "yshift" eases toward −30 and
    /// "up" turns off at −28 or less; afterwards it falls toward 30 for row "4" and toward 70 for
    /// any other row. A 100×100 invisible button, 30 px up and left of the point, collects the
    /// drop.
    /// </summary>
    void manaFellOffFromManageneraor()
    {
        System.Collections.IEnumerator _nf = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Global._managenerator_manaproduct);
        while (_nf.MoveNext())
        {
            System.Collections.DictionaryEntry entry = (System.Collections.DictionaryEntry)_nf.Current;
            System.Collections.Hashtable mana = entry.Value as System.Collections.Hashtable;
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(mana["isExists"]))
            {
                Vector3 manaPos = (Vector3)mana["pos"];
                Vector3 screenPos = Camera.main.WorldToScreenPoint(new Vector3(manaPos.x, manaPos.y + 2, manaPos.z));
                screenPos.y = Screen.height - screenPos.y;
                mana["xshift"] = iTween.FloatUpdate(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(mana["xshift"]), Boo.Lang.Runtime.RuntimeServices.UnboxSingle(mana["xshiftdestination"]), 1);
                if (Boo.Lang.Runtime.RuntimeServices.ToBool(mana["up"]))
                {
                    mana["yshift"] = iTween.FloatUpdate(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(mana["yshift"]), -30, 3);
                    float upShift = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(mana["yshift"]);
                    if (!(upShift > -28))
                    {
                        mana["up"] = false;
                    }
                }
                else
                {
                    mana["yshift"] = iTween.FloatUpdate(Boo.Lang.Runtime.RuntimeServices.UnboxSingle(mana["yshift"]), Boo.Lang.Runtime.RuntimeServices.EqualityOperator(mana["mrow"], "4") ? 30 : 70, 1);
                }
                float xShift = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(mana["xshift"]);
                float yShift = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(mana["yshift"]);
                GUI.BeginGroup(new Rect(screenPos.x - 30 + xShift, screenPos.y - 30 + yShift, 100, 100));
                if (GUI.Button(new Rect(0, 0, 100, 100), string.Empty, gstyle_common.emptystyle))
                {
                    // The drop disappears on click whether or not its mana is credited.
                    Global._someManaHasClickedTime = Time.time;
                    mana["isExists"] = false;
                    // Mana is credited only when the stored "bmana" signature equals one computed
                    // from the current count. After "value", parsed from a string, is added, a new
                    // signature is generated for the new total: count 20 plus "5" becomes 25,
                    // signed as "25". On a mismatch the loop is left at once, so later drops are
                    // skipped this pass and no sound plays.
                    if (Global._getSecuritySigning("bmana") == Global._calculateSecuritySigning("bmana", Global._system_manacount.ToString()))
                    {
                        object value = mana["value"];
                        if (!(value is string)) value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(string));
                        Global._system_manacount = Global._system_manacount + int.Parse((string)value);
                        Global._generateSecuritySignings("bmana", Global._system_manacount.ToString());
                    }
                    else
                    {
                        break;
                    }
                    Global._playSound(Global._walkerCamera, "sound_ui_takemana");
                    // On level 0 the first pickup installs a 4-second timed tutorial step. Its
                    // callback hides the tutorial and sends
                    // c_GuiCommonController_tutorial_oneMoreTimeManagenerator. Setting
                    // _isTutorialManaHasTaken below keeps the step from repeating.
                    if (Global._userLevel == 0 && !Global._isTutorialManaHasTaken)
                    {
                        Boo.Lang.Hash tutorial = new Boo.Lang.Hash();
                        tutorial.Add("text", "The more reactors you have, the faster you can build towers.");
                        // The panel sits a quarter of the way down the screen less 84 px; on a
                        // 768-high screen "vposition" is 108.
                        tutorial.Add("vposition", Screen.height / 4 - 84);
                        tutorial.Add("dark", false);
                        tutorial.Add("autoNextByTimer", true);
                        tutorial.Add("autoNextByTimerCount", 4f);
                        tutorial.Add("callbackfunc", new TutorialCallback(() =>
                        {
                            Global.globalBus.SendMessage("gui_command_HideTutorial");
                            Global.globalBus.SendMessage("c_GuiCommonController_tutorial_oneMoreTimeManagenerator");
                        }));
                        Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new System.Collections.Hashtable(tutorial));
                    }
                    if (Global._userLevel == 0) Global._isTutorialManaHasTaken = true;
                    // A one-shot flag: the first pickup after it is raised clears it and sends
                    // c_GameController_Battle_CheckForMana_BuildTowerForTutorial.
                    if (Global._isTutorialManaHasTakenForCheck)
                    {
                        Global._isTutorialManaHasTakenForCheck = false;
                        Global.globalBus.SendMessage("c_GameController_Battle_CheckForMana_BuildTowerForTutorial");
                    }
                }
                GUI.EndGroup();
            }
        }
    }

    /// <summary>
    /// Adapts a C# delegate to Boo's callable interface: the tutorial hashes' "callbackfunc" and
    /// "guiunderfunc" hold an Action or an Action&lt;Array&gt;. Only the
    /// last takes an argument (the "callbackfuncarr" array); Call returns null.
    /// </summary>
    class TutorialCallback : Boo.Lang.ICallable
    {
        readonly System.Delegate action;

        public TutorialCallback(System.Delegate action)
        {
            this.action = action;
        }

        /// <summary>
        /// Wraps any delegate. Any other value is returned only if it already implements Boo's
        /// ICallable, so a missing key or a value of another type yields null.
        /// </summary>
        public static Boo.Lang.ICallable From(object callback)
        {
            return callback is System.Delegate ? new TutorialCallback((System.Delegate)callback) : callback as Boo.Lang.ICallable;
        }

        /// <summary>
        /// An Action&lt;Array&gt; receives args[0] as an Array, or null when no argument or a
        /// non-Array is passed. Any other delegate is cast to a parameterless Action, so a delegate
        /// with a different signature throws InvalidCastException.
        /// </summary>
        public object Call(object[] args)
        {
            if (action is System.Action<UnityScript.Lang.Array>) ((System.Action<UnityScript.Lang.Array>)action)(args.Length > 0 ? args[0] as UnityScript.Lang.Array : null);
            else ((System.Action)action)();
            return null;
        }
    }

    /// <summary>
    /// Maps a battle message type to a two-item array holding a style and a Rect. Only the Rect's
    /// size is used, for centring. An unknown type yields an empty array, which
    /// showBattleMessageGraphicFace treats as nothing to draw. The map is rebuilt on every call, so
    /// it always uses the current gstyle_common styles. For example, "gameover" gives 317×53.
    /// </summary>
    [Boo.Lang.DuckTyped]
    object getTextureByMsgType(string msgtype)
    {
        var map = new Hashtable {{"readystart", new UnityScript.Lang.Array(new object[] {gstyle_common.rw_msg_ready, new Rect(0, 0, 394 + 100, 36)})},{"readybuild", new UnityScript.Lang.Array(new object[] {gstyle_common.rw_msg_build, new Rect(0, 0, 100 + 114, 55)})},{"readyattack", new UnityScript.Lang.Array(new object[] {gstyle_common.rw_msg_armyattack, new Rect(0, 0, 446 + 200, 147)})},{"readyfinalwave", new UnityScript.Lang.Array(new object[] {gstyle_common.rw_msg_finalwave, new Rect(0, 0, 313 + 100, 54)})},{"hugewave", new UnityScript.Lang.Array(new object[] {gstyle_common.rw_msg_hugewave, new Rect(0, 0, 375 + 100, 166)})},{"gameover", new UnityScript.Lang.Array(new object[] {gstyle_common.rw_msg_gameover, new Rect(0, 0, 217 + 100, 53)})},};
        // ContainsKey is asked of a copy of the map, and the value is then read from the original;
        // both hold the same entries.
        return (new Hashtable(map).ContainsKey(msgtype)) ? map[msgtype] : new UnityScript.Lang.Array();
    }

    /// <summary>
    /// Draws the current battle banner centred on the screen. The fade flags ease
    /// Global._battleMessageFade toward 0 at rate 2 or toward 1 at rate 3; if both are set in one
    /// pass, the fade-in step runs last. The fade value is used as alpha only while a fade flag is
    /// set; otherwise the banner is drawn at the current GUI.color.
    /// </summary>
    void showBattleMessageGraphicFace()
    {
        if (Global._isBattleMessageFadeOut) Global._battleMessageFade = iTween.FloatUpdate(Global._battleMessageFade, 0, 2);
        if (Global._isBattleMessageFadeIn) Global._battleMessageFade = iTween.FloatUpdate(Global._battleMessageFade, 1, 3);
        object messageEntry = getTextureByMsgType(Global._textureMsgTypeCurrent);
        if (!(messageEntry is UnityScript.Lang.Array)) messageEntry = Boo.Lang.Runtime.RuntimeServices.Coerce(messageEntry, typeof(UnityScript.Lang.Array));
        UnityScript.Lang.Array styleAndRect = (UnityScript.Lang.Array)messageEntry;
        if (styleAndRect.length > 0)
        {
            Rect currWidth = (Rect)styleAndRect[1];
            object cc = styleAndRect[0];
            if (!(cc is GUIStyle)) cc = Boo.Lang.Runtime.RuntimeServices.Coerce(cc, typeof(GUIStyle));
            GUIStyle currStyle = (GUIStyle)cc;
            Color cc_copy = new Color();
            if ((Global._isBattleMessageFadeOut) || (Global._isBattleMessageFadeIn))
            {
                cc_copy = GUI.color;
                Color fadeColor = GUI.color;
                fadeColor.a = Global._battleMessageFade;
                GUI.color = fadeColor;
            }
            // For "gameover" on a 1024×768 screen the banner is 317×53 with its corner at (353.5,
            // 357.5).
            GUI.Box(new Rect((Screen.width / 2) - (currWidth.width / 2), (Screen.height / 2) - (currWidth.height / 2), currWidth.width, currWidth.height), string.Empty, currStyle);
            // cc_copy is filled only while a fade flag is set and is restored under the same
            // condition, so the alpha change never leaks to later drawing.
            if ((Global._isBattleMessageFadeOut) || (Global._isBattleMessageFadeIn)) GUI.color = cc_copy;
        }
    }

    /// <summary>
    /// Draws a 1024×768 background centred on the screen; on 1280×800 its corner is at (128, 16).
    /// </summary>
    void showFaceBookConnectorGraphicFace()
    {
        GUI.Box(new Rect((Screen.width / 2) - (1024 / 2), (Screen.height / 2) - (768 / 2), 1024, 768), string.Empty, gstyle_common.new_menu_background);
    }

    /// <summary>
    /// Pause dialog. Both buttons unpause the game and reopen the screen recorded in
    /// Global._messageFaceBeforePause. SetInterface never records PauseMessage, so the screen from
    /// before the pause returns, or None.
    /// </summary>
    void showPauseMessageGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - 164, (Screen.height / 2) - 121, 342, 204));
        GUI.Box(new Rect(0, 0, 342, 204), string.Empty, gstyle_common.rw_msg_window_1);
        GUI.Label(new Rect(0, 17, 342, 18), "Pause", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(0, 57, 342, 70), "To continue the game,\npress the button 'OK'", gstyle_common.f_ar_16_c_beigetext);
        if (GUI.Button(new Rect(113, 159, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", Global._messageFaceBeforePause);
        }
        GUI.Label(new Rect(113, 167, 115, 43), "Ok", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(300, 10, 32, 32), string.Empty, gstyle_common.rw_button_close))
        {
            Global._playUI("sound_ui_close");
            Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", Global._messageFaceBeforePause);
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Defeat dialog. It clears Global._isBattleGoingRightNow on every pass while it shows. All
    /// three buttons first save progress, close the battle and send
    /// c_GameController_Base_command_UnSetLoopCycleGrayCamera. Close and World map then open the
    /// global map. Again instead clears the common and window screens and reloads the current
    /// level's "map", taken from Global._gameLevels keyed by the level number as a string.
    /// </summary>
    void showLooseMessageGraphicFace()
    {
        Global._isBattleGoingRightNow = false;
        GUI.BeginGroup(new Rect((Screen.width / 2) - (366 / 2), (Screen.height / 2) - 125, 366, 168));
        GUI.Box(new Rect(0, 0, 366, 168), string.Empty, gstyle_common.rw_gameover_back);
        GUI.Label(new Rect(93, 14, 182, 22), "Defeat", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(27, 62, 313, 70), "Unfortunately, you have lost!\nDo you want to try the mission again?", gstyle_common.f_ar_16_c_beigetext);
        if (GUI.Button(new Rect(311, 8, 32, 32), string.Empty, gstyle_common.rw_button_close))
        {
            Global._playUI("sound_ui_close");
            Global.globalBus.SendMessage("c_StartController_command_SavePlayerProgress");
            Global.globalBus.SendMessage("c_GameController_Battle_command_LetCloseNewBattle");
            Global.globalBus.SendMessage("c_GameController_Base_command_UnSetLoopCycleGrayCamera");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
            Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "GlobalMap");
        }
        if (GUI.Button(new Rect(62, 119, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            Global.globalBus.SendMessage("c_StartController_command_SavePlayerProgress");
            Global.globalBus.SendMessage("c_GameController_Battle_command_LetCloseNewBattle");
            Global.globalBus.SendMessage("c_GameController_Base_command_UnSetLoopCycleGrayCamera");
            Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "None");
            Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
            Global.globalBus.SendMessage("c_GameController_Battle_command_LoadBattleLevel", (Global._gameLevels[Global._userCurrentLevel.ToString()] as Hashtable)["map"]);
        }
        GUI.Label(new Rect(62, 127, 115, 43), "Again", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(188, 119, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            Global.globalBus.SendMessage("c_StartController_command_SavePlayerProgress");
            Global.globalBus.SendMessage("c_GameController_Battle_command_LetCloseNewBattle");
            Global.globalBus.SendMessage("c_GameController_Base_command_UnSetLoopCycleGrayCamera");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
            Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "GlobalMap");
        }
        GUI.Label(new Rect(188, 127, 115, 43), "World map", gstyle_common.f_ar_21_c_brownbutton);
        GUI.EndGroup();
    }

    /// <summary>
    /// First intro screen. Unlike the others it is a coroutine, started by OnGUI on every pass.
    /// Each run draws the frame synchronously, then calls IntroType01 after 3 s. The screen
    /// therefore advances on a click or 3 s after it first appears, whichever comes first, and
    /// isType stops the later timed calls from switching again.
    /// </summary>
    IEnumerator showComics1GraphicFace()
    {
        GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
        // The 16:9 picture is fitted to the screen width and centred vertically with integer
        // arithmetic: on 1024×768 it is 1024·9/16 = 576 px tall at y (768 − 576)/2 = 96.
        GUI.Box(new Rect(0, ((Screen.height - (Screen.width * 9 / 16)) / 2), Screen.width, Screen.width * 9 / 16), string.Empty, gstyle_common.rw_intro_00);
        GUI.Label(new Rect(0, Screen.height / 2, Screen.width, Screen.height), Global._introText00, gstyle_common.f_ar_24_c_intro);
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, gstyle_common.emptystyle))
        {
            // Clearing isType first stops the pending timed calls from switching screens a second
            // time.
            isType = false;
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "Comics2");
            // The next text goes into Global._currentWord before TypeText starts, because TypeText
            // both reads that field and compares it with its argument.
            Global._currentWord = Global._introText01;
            StartCoroutine(TypeText(Global._currentWord));
        }
        GUI.EndGroup();
        yield return new WaitForSeconds(3);
        IntroType01();
    }

    /// <summary>
    /// Timed version of the click path in showComics1GraphicFace. It acts only while isType is
    /// still set, so at most one of the many queued calls switches the screen.
    /// </summary>
    void IntroType01()
    {
        if (isType)
        {
            isType = false;
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "Comics2");
            Global._currentWord = Global._introText01;
            StartCoroutine(TypeText(Global._currentWord));
        }
    }

    /// <summary>
    /// Intro screens 2 to 9 share one pattern: picture n−1, the typed caption near the bottom, and
    /// a full-screen invisible button that moves to screen n+1 and starts typing its text. A click
    /// during typing replaces Global._currentWord, which stops the running TypeText at its next
    /// letter.
    /// </summary>
    void showComics2GraphicFace()
    {
        GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
        GUI.Box(new Rect(0, ((Screen.height - (Screen.width * 9 / 16)) / 2), Screen.width, Screen.width * 9 / 16), string.Empty, gstyle_common.rw_intro_01);
        // The caption starts 55 px above the bottom edge.
        GUI.Label(new Rect(0, (Screen.height - 55), Screen.width, Screen.height), currentWord, gstyle_common.f_ar_24_c_intro);
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, gstyle_common.emptystyle))
        {
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "Comics3");
            Global._currentWord = Global._introText02;
            StartCoroutine(TypeText(Global._currentWord));
        }
        GUI.EndGroup();
    }

    void showComics3GraphicFace()
    {
        GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
        GUI.Box(new Rect(0, ((Screen.height - (Screen.width * 9 / 16)) / 2), Screen.width, Screen.width * 9 / 16), string.Empty, gstyle_common.rw_intro_02);
        GUI.Label(new Rect(0, (Screen.height - 55), Screen.width, Screen.height), currentWord, gstyle_common.f_ar_24_c_intro);
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, gstyle_common.emptystyle))
        {
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "Comics4");
            Global._currentWord = Global._introText03;
            StartCoroutine(TypeText(Global._currentWord));
        }
        GUI.EndGroup();
    }

    void showComics4GraphicFace()
    {
        GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
        GUI.Box(new Rect(0, ((Screen.height - (Screen.width * 9 / 16)) / 2), Screen.width, Screen.width * 9 / 16), string.Empty, gstyle_common.rw_intro_03);
        GUI.Label(new Rect(0, (Screen.height - 55), Screen.width, Screen.height), currentWord, gstyle_common.f_ar_24_c_intro);
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, gstyle_common.emptystyle))
        {
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "Comics5");
            Global._currentWord = Global._introText04;
            StartCoroutine(TypeText(Global._currentWord));
        }
        GUI.EndGroup();
    }

    void showComics5GraphicFace()
    {
        GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
        GUI.Box(new Rect(0, ((Screen.height - (Screen.width * 9 / 16)) / 2), Screen.width, Screen.width * 9 / 16), string.Empty, gstyle_common.rw_intro_04);
        GUI.Label(new Rect(0, (Screen.height - 55), Screen.width, Screen.height), currentWord, gstyle_common.f_ar_24_c_intro);
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, gstyle_common.emptystyle))
        {
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "Comics6");
            Global._currentWord = Global._introText05;
            StartCoroutine(TypeText(Global._currentWord));
        }
        GUI.EndGroup();
    }

    void showComics6GraphicFace()
    {
        GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
        GUI.Box(new Rect(0, ((Screen.height - (Screen.width * 9 / 16)) / 2), Screen.width, Screen.width * 9 / 16), string.Empty, gstyle_common.rw_intro_05);
        // This caption starts 85 px above the bottom, 30 px higher than on the other intro
        // screens.
        GUI.Label(new Rect(0, (Screen.height - 85), Screen.width, Screen.height), currentWord, gstyle_common.f_ar_24_c_intro);
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, gstyle_common.emptystyle))
        {
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "Comics7");
            Global._currentWord = Global._introText06;
            StartCoroutine(TypeText(Global._currentWord));
        }
        GUI.EndGroup();
    }

    void showComics7GraphicFace()
    {
        GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
        GUI.Box(new Rect(0, ((Screen.height - (Screen.width * 9 / 16)) / 2), Screen.width, Screen.width * 9 / 16), string.Empty, gstyle_common.rw_intro_06);
        GUI.Label(new Rect(0, (Screen.height - 55), Screen.width, Screen.height), currentWord, gstyle_common.f_ar_24_c_intro);
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, gstyle_common.emptystyle))
        {
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "Comics8");
            Global._currentWord = Global._introText07;
            StartCoroutine(TypeText(Global._currentWord));
        }
        GUI.EndGroup();
    }

    void showComics8GraphicFace()
    {
        GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
        GUI.Box(new Rect(0, ((Screen.height - (Screen.width * 9 / 16)) / 2), Screen.width, Screen.width * 9 / 16), string.Empty, gstyle_common.rw_intro_07);
        GUI.Label(new Rect(0, (Screen.height - 55), Screen.width, Screen.height), currentWord, gstyle_common.f_ar_24_c_intro);
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, gstyle_common.emptystyle))
        {
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "Comics9");
            Global._currentWord = Global._introText08;
            StartCoroutine(TypeText(Global._currentWord));
        }
        GUI.EndGroup();
    }

    void showComics9GraphicFace()
    {
        GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
        GUI.Box(new Rect(0, ((Screen.height - (Screen.width * 9 / 16)) / 2), Screen.width, Screen.width * 9 / 16), string.Empty, gstyle_common.rw_intro_08);
        GUI.Label(new Rect(0, (Screen.height - 55), Screen.width, Screen.height), currentWord, gstyle_common.f_ar_24_c_intro);
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, gstyle_common.emptystyle))
        {
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "Comics10");
            Global._currentWord = Global._introText09;
            StartCoroutine(TypeText(Global._currentWord));
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Last intro screen: a click closes it, opens the global map and sends _clickOnMapMission with
    /// Global._userLevel.
    /// </summary>
    void showComics10GraphicFace()
    {
        GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
        GUI.Box(new Rect(0, ((Screen.height - (Screen.width * 9 / 16)) / 2), Screen.width, Screen.width * 9 / 16), string.Empty, gstyle_common.rw_intro_09);
        GUI.Label(new Rect(0, (Screen.height - 55), Screen.width, Screen.height), currentWord, gstyle_common.f_ar_24_c_intro);
        if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, gstyle_common.emptystyle))
        {
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
            Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "GlobalMap");
            Global.globalBus.SendMessage("_clickOnMapMission", Global._userLevel);
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Opens the briefing window only when Global._userLevel is at least 55 and
    /// Global._userCurrentLevel is 54. The briefing comes from the "bfrief" array of level
    /// Global._userLevel, and the first entry's "charachter" and "description" fill the shared
    /// briefing fields. An empty array uses "character_default" and a fixed text. Keys are read
    /// exactly as spelled here.
    /// </summary>
    void _showLastBriefingWindow()
    {
        if ((Global._userLevel >= 55) && (Global._userCurrentLevel == 54))
        {
            object rrr = (Global._gameLevels[Global._userLevel.ToString()] as Hashtable)["bfrief"];
            if (!(rrr is UnityScript.Lang.Array)) rrr = Boo.Lang.Runtime.RuntimeServices.Coerce(rrr, typeof(UnityScript.Lang.Array));
            Global._briefingDescriptionArray = (UnityScript.Lang.Array)rrr;
            // Only index 0 is read here; the index is left at 0 for the briefing window.
            Global._briefingDescriptionArrayIndex = 0;
            if (Global._briefingDescriptionArray.length > 0)
            {
                object tpl = (Global._briefingDescriptionArray[Global._briefingDescriptionArrayIndex] as Hashtable)["charachter"];
                if (!(tpl is string)) tpl = Boo.Lang.Runtime.RuntimeServices.Coerce(tpl, typeof(string));
                Global._briefingDescription_CHARIMG = (string)tpl;
                object description = (Global._briefingDescriptionArray[Global._briefingDescriptionArrayIndex] as Hashtable)["description"];
                if (!(description is string)) description = Boo.Lang.Runtime.RuntimeServices.Coerce(description, typeof(string));
                Global._briefingDescription_TEXT = (string)description;
            }
            else
            {
                Global._briefingDescription_CHARIMG = "character_default";
                Global._briefingDescription_TEXT = "Lorem Ipsum is simply dummy text of the printing and typesetting industry.";
            }
            Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "Briefing");
        }
    }

    /// <summary>
    /// Called through the bus by the stars dialog. It zeroes the credits glow state so the
    /// animation starts from its first frame on the next victory.
    /// </summary>
    public virtual void _resetVectorsEffects_ForWinBattleWindow()
    {
        someVectorCredits = new Vector2(0, 0);
    }

    /// <summary>
    /// Victory window. Every pass clears Global._isBattleGoingRightNow and sets the cursor name to
    /// "select". It shows tasks done against the maximum, the completion time, the towers and units
    /// lost, and the credits earned, with a glow while Global._battleresult_gettingcredits_gostars
    /// is set. Next goes straight to the map when no stars were earned, and otherwise to the stars
    /// dialog.
    /// </summary>
    void showWinMessageGraphicFace()
    {
        Global._isBattleGoingRightNow = false;
        Global._GAME_CURSOR = "select";
        GUI.BeginGroup(new Rect((Screen.width / 2) - (366 / 2), (Screen.height / 2) - (424 / 2), 366, 424));
        GUI.Box(new Rect(0, 0, 366, 424), string.Empty, gstyle_common.rw_bww_back);
        GUI.Label(new Rect(2, 13, 360, 30), "Victory!", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(3, 56, 366, 30), "Results", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(100, 99, 200, 120), "Tasks completed     -", gstyle_common.f_ar_14_l_yellowsimple);
        // For example, 2 of 3 tasks prints "2/3".
        GUI.Label(new Rect(245, 99, 200, 25), Global._levelRatingStars_num.ToString() + "/" + Global._battleresult_taskmax.ToString(), gstyle_common.f_ar_14_l_green);
        GUI.Label(new Rect(40, 287, 286, 120), "Completion time " + Global.seconds2StringForWinWindow(Global._isBattleGoingRightNowSeconds), gstyle_common.f_ar_14_c_yellowsimple);
        // Nested group: the loss rows at y 150 and 165 land at 312 and 327 in window coordinates.
        GUI.BeginGroup(new Rect(100, 162, 300, 300));
        GUI.Label(new Rect(0, 150, 200, 25), "Towers lost", gstyle_common.f_ar_14_l_yellowsimple);
        GUI.Label(new Rect(140, 150, 200, 25), "-", gstyle_common.f_ar_14_l_yellowsimple);
        GUI.Label(new Rect(155, 150, 200, 25), Global._battleresult_towerlost.ToString(), gstyle_common.f_ar_14_l_red);
        GUI.Label(new Rect(0, 165, 200, 25), "Units lost", gstyle_common.f_ar_14_l_yellowsimple);
        GUI.Label(new Rect(140, 165, 200, 25), "-", gstyle_common.f_ar_14_l_yellowsimple);
        GUI.Label(new Rect(155, 165, 200, 25), Global._battleresult_unitlost.ToString(), gstyle_common.f_ar_14_l_red);
        GUI.EndGroup();
        GUI.Label(new Rect(113, 145, 138, 19), "TROPHIES", gstyle_common.f_ar_21_c_brownbutton);
        GUI.Box(new Rect(152, 188, 56, 56), string.Empty, gstyle_common.rw_bww_credits);
        if (Global._battleresult_gettingcredits_gostars) someVectorCredits = Global.GUIAniTexture(new Rect(156, 192, 48, 48), gstyle_common.rw_bww_zasvet.normal.background, 9, 5, 0.09f, someVectorCredits, true);
        else GUI.Box(new Rect(61, 192, 48, 48), string.Empty, gstyle_common.dotdark_90percent_trans_000000);
        GUI.Box(new Rect(152, 248, 56, 22), string.Empty, gstyle_common.rw_maf_res_back);
        // The credits figure is shortened by Global._makeShortDigit4 to fit the 56-px plate.
        GUI.Label(new Rect(141, 250, 80, 25), Global._makeShortDigit4(Global._battleresult_gettingcredits_copy), gstyle_common.f_ar_14_c_yellowsimple);
        if (GUI.Button(new Rect(125, 378, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            // With no stars the battle is closed and the map opened; _showLastBriefingWindow may
            // then also open the briefing.
            if (Global._levelRatingStars_num == 0)
            {
                Global.globalBus.SendMessage("c_StartController_command_SavePlayerProgress");
                Global.globalBus.SendMessage("c_GameController_Battle_command_LetCloseNewBattle");
                Global.globalBus.SendMessage("_justDestroyCursorForBreak");
                Global.globalBus.SendMessage("c_GameController_Base_command_UnSetLoopCycleGrayCamera");
                Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
                Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "GlobalMap");
                this._showLastBriefingWindow();
            }
            else
            {
                // Stored progress per level is a string star count and only rises: a stored "1"
                // with 2 stars earned becomes "2" and is saved, while a lower result leaves it
                // unchanged. int.Parse needs the stored value to be numeric.
                if (Global._levelRatingStars_num > 0) if (int.Parse((string)Global._missionProgress[Global._userCurrentLevel]) < Global._levelRatingStars_num)
                    {
                        Global._missionProgress[Global._userCurrentLevel] = Global._levelRatingStars_num.ToString();
                        Global.globalBus.SendMessage("c_StartController_command_SaveMissionProgress");
                    }
                Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
                // The battle ends through the getaway command, and the common screen is cleared
                // before the stars dialog opens.
                Global.globalBus.SendMessage("c_GameController_Battle_command_GetawayBattle");
                Global.globalBus.SendMessage("_justDestroyCursorForBreak");
                Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "None");
                Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "StarsMessage");
            }
        }
        GUI.Label(new Rect(125, 386, 115, 43), "Next", gstyle_common.f_ar_21_c_brownbutton);
        GUI.EndGroup();
    }

    /// <summary>
    /// Stars dialog: counts 1, 2 and 3 show bronze, silver and gold, and any other count shows
    /// neither label nor image. Next and close run the same teardown.
    /// </summary>
    void showStarsMessageGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - (297 / 2), (Screen.height / 2) - 165, 297, 260));
        GUI.Box(new Rect(0, 0, 297, 260), string.Empty, gstyle_common.rw_ns_back);
        GUI.Label(new Rect(2, 14, 297, 30), "Congratulations!", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(2, 46, 297, 30), "You earned:", gstyle_common.f_ar_16_c_beigetext);
        if (Global._levelRatingStars_num == 1)
        {
            GUI.Label(new Rect(2, 185, 297, 25), "Bronze star!", gstyle_common.f_ar_14_c_yellowsimple);
            GUI.Box(new Rect(92, 68, 114, 114), string.Empty, gstyle_common.rw_ns_bronze);
        }
        else if (Global._levelRatingStars_num == 2)
        {
            GUI.Label(new Rect(2, 185, 297, 25), "Silver star!", gstyle_common.f_ar_14_c_yellowsimple);
            GUI.Box(new Rect(92, 68, 114, 114), string.Empty, gstyle_common.rw_ns_silver);
        }
        else if (Global._levelRatingStars_num == 3)
        {
            GUI.Label(new Rect(2, 185, 297, 25), "Gold star!", gstyle_common.f_ar_14_c_yellowsimple);
            GUI.Box(new Rect(92, 68, 114, 114), string.Empty, gstyle_common.rw_ns_gold);
        }
        if (GUI.Button(new Rect(90, 213, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            // Teardown order: save, close the battle, end the repair selection, clear the selected
            // card and destroy its cursor objects, reset the cursor, return to the map, maybe show
            // the briefing, then reset and replay the credits number fade.
            Global.globalBus.SendMessage("c_StartController_command_SavePlayerProgress");
            Global.globalBus.SendMessage("c_GameController_Battle_command_LetCloseNewBattle");
            Global.globalBus.SendMessage("c_UpdateController_command_UnSetRepairSelectionKontekst");
            Global._isCurrentSelectedCard = false;
            Destroy(Global._currentSelectedCardCursorTransparentGO);
            Destroy(Global._currentSelectedCardCursorGO);
            Global._currentSelectedCardHashtable = null;
            Global._isCurrentSelectedCardCatapult = false;
            Global._currentSelectedCardCatapultGO = null;
            Destroy(Global._currentSelectedCardCatapultCursorGO);
            Global._GAME_CURSOR = "select";
            Global.globalBus.SendMessage("c_GameController_Base_command_UnSetLoopCycleGrayCamera");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
            Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "GlobalMap");
            this._showLastBriefingWindow();
            // Resets the glow state through the bus. The credits fade that follows runs as a
            // coroutine started on the bus object's c_DestroyController component, so it belongs
            // to that component, not this one.
            Global.globalBus.SendMessage("_resetVectorsEffects_ForWinBattleWindow");
            ((c_DestroyController)Global.globalBus.GetComponent(typeof(c_DestroyController))).StartCoroutine(Global._p_FadeNumbers_ForWinBattleWindow(0.9f, "credits"));
        }
        GUI.Label(new Rect(90, 221, 115, 43), "Next", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(243, 8, 32, 32), string.Empty, gstyle_common.rw_button_close))
        {
            Global._playUI("sound_ui_close");
            Global.globalBus.SendMessage("c_StartController_command_SavePlayerProgress");
            Global.globalBus.SendMessage("c_GameController_Battle_command_LetCloseNewBattle");
            Global.globalBus.SendMessage("c_UpdateController_command_UnSetRepairSelectionKontekst");
            Global._isCurrentSelectedCard = false;
            Destroy(Global._currentSelectedCardCursorTransparentGO);
            Destroy(Global._currentSelectedCardCursorGO);
            Global._currentSelectedCardHashtable = null;
            Global._isCurrentSelectedCardCatapult = false;
            Global._currentSelectedCardCatapultGO = null;
            Destroy(Global._currentSelectedCardCatapultCursorGO);
            Global._GAME_CURSOR = "select";
            Global.globalBus.SendMessage("c_GameController_Base_command_UnSetLoopCycleGrayCamera");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
            Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "GlobalMap");
            this._showLastBriefingWindow();
            Global.globalBus.SendMessage("_resetVectorsEffects_ForWinBattleWindow");
            ((c_DestroyController)Global.globalBus.GetComponent(typeof(c_DestroyController))).StartCoroutine(Global._p_FadeNumbers_ForWinBattleWindow(0.9f, "credits"));
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Audio tab. Volumes are edited live in Global._options_sound_volume and
    /// Global._options_music_volume. OK saves and applies them and records them as the last applied
    /// values. Close sets this component's slider fields back to those last applied values before
    /// closing.
    /// </summary>
    void showOptionsGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - (443 / 2), (Screen.height / 2) - 233, 443, 465));
        GUI.Box(new Rect(0, 0, 443, 465), string.Empty, gstyle_common.new_optionscreen_background);
        GUI.Label(new Rect(0, 8, 443, 30), "Settings", gstyle_common.f_ar_18_c_yellowtitle);
        if (GUI.Button(new Rect(394, 3, 32, 32), string.Empty, gstyle_common.rw_button_close))
        {
            Global._playUI("sound_ui_close");
            Global._gui_CloseInterface();
            this.musicSliderValue = Global._music_volume_slide;
            this.soundSliderValue = Global._sound_volume_slide;
            Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.BeginGroup(new Rect(269, 39, 128, 30));
        if (GUI.Button(new Rect(0, 0, 128, 24), string.Empty, gstyle_common.rw_inset_disabled))
        {
            Global._playUI("sound_ui_tab");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "OptionsVideo");
        }
        GUI.Label(new Rect(0, 4, 128, 30), "Video", gstyle_common.f_ar_18_c_beigelist);
        GUI.EndGroup();
        GUI.BeginGroup(new Rect(154, 39, 128, 30));
        if (GUI.Button(new Rect(0, 0, 128, 24), string.Empty, gstyle_common.rw_inset_disabled))
        {
            Global._playUI("sound_ui_tab");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "OptionsKeys");
        }
        GUI.Label(new Rect(0, 4, 128, 30), "Controls", gstyle_common.f_ar_18_c_beigelist);
        GUI.EndGroup();
        GUI.BeginGroup(new Rect(39, 39, 128, 30));
        GUI.Box(new Rect(0, 0, 128, 24), string.Empty, gstyle_common.rw_inset_active);
        GUI.Label(new Rect(0, 4, 128, 30), "Audio", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.EndGroup();
        GUI.Label(new Rect(60, 107, 100, 30), "Sound", gstyle_common.f_ar_16_l_beigesimple);
        // The On bullet turns a silent channel on at 70 and a live one off. Either way the slider
        // field is set to the same value, so the slider does not undo the click.
        if (GUI.Button(new Rect(200, 99, 32, 32), string.Empty, Global._options_sound_volume == 0 ? gstyle_common.stfa_bullet_unactive : gstyle_common.stfa_bullet_active))
        {
            if (Global._options_sound_volume == 0)
            {
                Global._options_sound_volume = 70;
                this.soundSliderValue = 70;
                Global._playUI("sound_ui_select");
            }
            else
            {
                Global._playUI("sound_ui_select");
                Global._options_sound_volume = 0;
                this.soundSliderValue = 0;
            }
        }
        if (GUI.Button(new Rect(330, 99, 32, 32), string.Empty, Global._options_sound_volume == 0 ? gstyle_common.stfa_bullet_active : gstyle_common.stfa_bullet_unactive))
        {
            if (Global._options_sound_volume > 0)
            {
                Global._playUI("sound_ui_select");
                Global._options_sound_volume = 0;
                this.soundSliderValue = 0;
            }
            else
            {
                if (Global._options_sound_volume == 0)
                {
                    Global._options_sound_volume = 70;
                    this.soundSliderValue = 70;
                }
                Global._playUI("sound_ui_select");
            }
        }
        GUI.Label(new Rect(230, 107, 70, 30), "On", gstyle_common.f_ar_14_l_yellowsimple);
        GUI.Label(new Rect(360, 107, 70, 30), "Off", gstyle_common.f_ar_14_l_yellowsimple);
        GUI.Box(new Rect(56, 138, 332, 38), string.Empty, gstyle_common.stfa_progress_back);
        // The fill width is volume·259/100, so a volume of 50 gives 129.5 px.
        GUI.BeginGroup(new Rect(91, 138, (Global._options_sound_volume * 259f) / 100, 38));
        GUI.Box(new Rect(0, 0, 264, 38), string.Empty, gstyle_common.stfa_progress_front);
        GUI.EndGroup();
        // The knob x is 84 + volume·241/100, so 0 puts it at 84 and 100 at 325.
        GUI.Box(new Rect(84 + ((Global._options_sound_volume * 241f) / 100), 133, 31, 49), string.Empty, gstyle_common.stfa_btns_scroll);
        // The slider has empty styles and only supplies input; the fill and knob above are the
        // visuals. Its result is floored into the global, so 63.8 becomes 63.
        this.soundSliderValue = GUI.HorizontalSlider(new Rect(99, 138, 251, 38), this.soundSliderValue, 0, 100, gstyle_common.emptystyle, gstyle_common.emptystyle);
        Global._options_sound_volume = Mathf.FloorToInt(this.soundSliderValue);
        // The mute and max buttons come after the slider, so on the pass that registers their
        // click they override what the slider returned.
        if (GUI.Button(new Rect(57, 140, 34, 34), string.Empty, gstyle_common.stfa_btns_soundoff))
        {
            Global._options_sound_volume = 0;
            this.soundSliderValue = 0;
        }
        if (GUI.Button(new Rect(352, 140, 42, 34), string.Empty, gstyle_common.stfa_btns_soundmax))
        {
            Global._options_sound_volume = 100;
            this.soundSliderValue = 100;
        }
        GUI.Label(new Rect(54, 195, 100, 30), "Music", gstyle_common.f_ar_16_l_beigesimple);
        // The music row mirrors the sound row, but music turns on at 60 instead of 70.
        if (GUI.Button(new Rect(200, 187, 32, 32), string.Empty, Global._options_music_volume == 0 ? gstyle_common.stfa_bullet_unactive : gstyle_common.stfa_bullet_active))
        {
            if (Global._options_music_volume == 0)
            {
                Global._options_music_volume = 60;
                this.musicSliderValue = 60;
                Global._playUI("sound_ui_select");
            }
            else
            {
                Global._playUI("sound_ui_select");
                Global._options_music_volume = 0;
                this.musicSliderValue = 0;
            }
        }
        if (GUI.Button(new Rect(330, 187, 32, 32), string.Empty, Global._options_music_volume == 0 ? gstyle_common.stfa_bullet_active : gstyle_common.stfa_bullet_unactive))
        {
            if (Global._options_music_volume > 0)
            {
                Global._options_music_volume = 0;
                this.musicSliderValue = 0;
                Global._playUI("sound_ui_select");
            }
            else
            {
                if (Global._options_music_volume == 0)
                {
                    Global._options_music_volume = 60;
                    this.musicSliderValue = 60;
                }
                Global._playUI("sound_ui_select");
            }
        }
        GUI.Label(new Rect(230, 195, 70, 30), "On", gstyle_common.f_ar_14_l_yellowsimple);
        GUI.Label(new Rect(360, 195, 70, 30), "Off", gstyle_common.f_ar_14_l_yellowsimple);
        GUI.Box(new Rect(56, 226, 332, 38), string.Empty, gstyle_common.stfa_progress_back);
        GUI.BeginGroup(new Rect(91, 226, (Global._options_music_volume * 259f) / 100, 38));
        GUI.Box(new Rect(0, 0, 264, 38), string.Empty, gstyle_common.stfa_progress_front);
        GUI.EndGroup();
        GUI.Box(new Rect(84 + ((Global._options_music_volume * 241f) / 100), 221, 31, 49), string.Empty, gstyle_common.stfa_btns_scroll);
        this.musicSliderValue = GUI.HorizontalSlider(new Rect(99, 226, 251, 38), this.musicSliderValue, 0, 100, gstyle_common.emptystyle, gstyle_common.emptystyle);
        Global._options_music_volume = Mathf.FloorToInt(this.musicSliderValue);
        if (GUI.Button(new Rect(57, 228, 34, 34), string.Empty, gstyle_common.stfa_btns_musicoff))
        {
            Global._options_music_volume = 0;
            this.musicSliderValue = 0;
        }
        if (GUI.Button(new Rect(352, 228, 42, 34), string.Empty, gstyle_common.stfa_btns_musicmax))
        {
            Global._options_music_volume = 100;
            this.musicSliderValue = 100;
        }
        if (GUI.Button(new Rect(164, 382, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            // The on/off flags follow whether each volume is above 0. The volumes are saved, the
            // _slide copies recorded, and then the volumes and on/off state are pushed to the
            // audio.
            if (Global._options_sound_volume > 0) Global._isSoundOn = true;
            if (Global._options_music_volume > 0) Global._isMusicOn = true;
            if (Global._options_sound_volume <= 0) Global._isSoundOn = false;
            if (Global._options_music_volume <= 0) Global._isMusicOn = false;
            Global._saveGlobalOptions(Global._options_music_volume, Global._options_sound_volume);
            // The game unpauses and the dialog closes before the audio is applied, all within this
            // click's pass.
            Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
            Global._music_volume_slide = Global._options_music_volume;
            Global._sound_volume_slide = Global._options_sound_volume;
            Global._game_VolumeSound();
            Global._game_VolumeMusic();
            if (Global._options_sound_volume > 0) Global._game_OnSound();
            if (Global._options_music_volume > 0) Global._game_OnMusic();
            if (Global._options_sound_volume <= 0) Global._game_OffSound();
            if (Global._options_music_volume <= 0) Global._game_OffMusic();
        }
        GUI.Label(new Rect(164, 390, 115, 43), "OK", gstyle_common.f_ar_21_c_brownbutton);
        GUI.EndGroup();
    }

    /// <summary>
    /// Controls tab: a read-only list of each Global._hotkeys entry's "name" and "hotkey", one row
    /// every 17 px from y 78, so the tenth row sits at 231. OK and close both unpause and close.
    /// </summary>
    void showOptionsKeysGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - (443 / 2), (Screen.height / 2) - 233, 443, 465));
        GUI.Box(new Rect(0, 0, 443, 465), string.Empty, gstyle_common.rw_op_keys_background);
        GUI.Label(new Rect(0, 8, 443, 30), "Settings", gstyle_common.f_ar_18_c_yellowtitle);
        if (GUI.Button(new Rect(394, 3, 32, 32), string.Empty, gstyle_common.rw_button_close))
        {
            Global._playUI("sound_ui_close");
            Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.BeginGroup(new Rect(39, 39, 128, 30));
        if (GUI.Button(new Rect(0, 0, 128, 24), string.Empty, gstyle_common.rw_inset_disabled))
        {
            Global._playUI("sound_ui_tab");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "Options");
        }
        GUI.Label(new Rect(0, 4, 128, 30), "Audio", gstyle_common.f_ar_18_c_beigelist);
        GUI.EndGroup();
        GUI.BeginGroup(new Rect(269, 39, 128, 30));
        if (GUI.Button(new Rect(0, 0, 128, 24), string.Empty, gstyle_common.rw_inset_disabled))
        {
            Global._playUI("sound_ui_tab");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "OptionsVideo");
        }
        GUI.Label(new Rect(0, 4, 128, 30), "Video", gstyle_common.f_ar_18_c_beigelist);
        GUI.EndGroup();
        GUI.BeginGroup(new Rect(154, 39, 128, 30));
        GUI.Box(new Rect(0, 0, 128, 24), string.Empty, gstyle_common.rw_inset_active);
        GUI.Label(new Rect(0, 4, 128, 30), "Controls", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.EndGroup();
        int idx = 0;
        foreach (System.Collections.Hashtable h in Global._hotkeys)
        {
            GUI.BeginGroup(new Rect(23, 78 + (idx * 17), 400, 30));
            GUI.Box(new Rect(0, 6, 388, 3), string.Empty, gstyle_common.rw_op_keys_line);
            GUI.Label(new Rect(27, 0, 280, 30), h["name"].ToString(), gstyle_common.f_ar_14_l_yellowsimple);
            GUI.Label(new Rect(295, 0, 100, 30), h["hotkey"].ToString(), gstyle_common.f_ar_14_c_yellowtitle);
            GUI.EndGroup();
            idx++;
        }
        if (GUI.Button(new Rect(164, 382, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.Label(new Rect(164, 390, 115, 43), "OK", gstyle_common.f_ar_21_c_brownbutton);
        GUI.EndGroup();
    }

    /// <summary>
    /// Video tab: three two-way choices stored in Global flags for troop health, a system or drawn
    /// cursor, and high or medium quality. Each choice is a bullet image with an invisible button
    /// spanning the bullet and its label. The cursor choice also sets Screen.showCursor at once.
    /// </summary>
    void showOptionsVideoGraphicFace()
    {
        // Local true that the bullet choices compare with via !=.
        bool _bool_true = true;
        GUI.BeginGroup(new Rect((Screen.width / 2) - (443 / 2), (Screen.height / 2) - 233, 443, 465));
        GUI.Box(new Rect(0, 0, 443, 465), string.Empty, gstyle_common.rw_op_video_background);
        GUI.Label(new Rect(0, 8, 443, 30), "Settings", gstyle_common.f_ar_18_c_yellowtitle);
        if (GUI.Button(new Rect(394, 3, 32, 32), string.Empty, gstyle_common.rw_button_close))
        {
            Global._playUI("sound_ui_close");
            Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.BeginGroup(new Rect(39, 39, 128, 30));
        if (GUI.Button(new Rect(0, 0, 128, 24), string.Empty, gstyle_common.rw_inset_disabled))
        {
            Global._playUI("sound_ui_tab");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "Options");
        }
        GUI.Label(new Rect(0, 4, 128, 30), "Audio", gstyle_common.f_ar_18_c_beigelist);
        GUI.EndGroup();
        GUI.BeginGroup(new Rect(154, 39, 128, 30));
        if (GUI.Button(new Rect(0, 0, 128, 24), string.Empty, gstyle_common.rw_inset_disabled))
        {
            Global._playUI("sound_ui_tab");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "OptionsKeys");
        }
        GUI.Label(new Rect(0, 4, 128, 30), "Controls", gstyle_common.f_ar_18_c_beigelist);
        GUI.EndGroup();
        GUI.BeginGroup(new Rect(269, 39, 128, 30));
        GUI.Box(new Rect(0, 0, 128, 24), string.Empty, gstyle_common.rw_inset_active);
        GUI.Label(new Rect(0, 4, 128, 30), "Video", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.EndGroup();
        GUI.Label(new Rect(52, 80, 100, 30), "Life of the troops", gstyle_common.f_ar_16_l_beigesimple);
        GUI.Label(new Rect(230, 80, 100, 30), "Show", gstyle_common.f_ar_14_l_yellowsimple);
        GUI.Box(new Rect(200, 72, 32, 32), string.Empty, Global._options_is_showlife != _bool_true ? gstyle_common.stfa_bullet_unactive : gstyle_common.stfa_bullet_active);
        if (GUI.Button(new Rect(200, 72, 110, 32), string.Empty, gstyle_common.emptystyle))
        {
            Global._playUI("sound_ui_select");
            Global._options_is_showlife = true;
        }
        GUI.Label(new Rect(360, 80, 100, 30), "Hide", gstyle_common.f_ar_14_l_yellowsimple);
        GUI.Box(new Rect(330, 72, 32, 32), string.Empty, Global._options_is_showlife ? gstyle_common.stfa_bullet_unactive : gstyle_common.stfa_bullet_active);
        if (GUI.Button(new Rect(330, 72, 90, 32), string.Empty, gstyle_common.emptystyle))
        {
            Global._playUI("sound_ui_select");
            Global._options_is_showlife = false;
        }
        GUI.Label(new Rect(50, 108, 100, 30), "Cursor", gstyle_common.f_ar_16_l_beigesimple);
        GUI.Label(new Rect(230, 108, 100, 30), "System", gstyle_common.f_ar_14_l_yellowsimple);
        GUI.Box(new Rect(200, 100, 32, 32), string.Empty, Global._options_is_gamecursor ? gstyle_common.stfa_bullet_unactive : gstyle_common.stfa_bullet_active);
        if (GUI.Button(new Rect(200, 100, 110, 32), string.Empty, gstyle_common.emptystyle))
        {
            Global._playUI("sound_ui_select");
            Global._options_is_gamecursor = false;
            Screen.showCursor = true;
        }
        GUI.Label(new Rect(360, 108, 100, 30), "Game", gstyle_common.f_ar_14_l_yellowsimple);
        GUI.Box(new Rect(330, 100, 32, 32), string.Empty, Global._options_is_gamecursor != _bool_true ? gstyle_common.stfa_bullet_unactive : gstyle_common.stfa_bullet_active);
        if (GUI.Button(new Rect(330, 100, 90, 32), string.Empty, gstyle_common.emptystyle))
        {
            Global._playUI("sound_ui_select");
            Global._options_is_gamecursor = true;
            Screen.showCursor = false;
        }
        GUI.Label(new Rect(50, 135, 150, 30), "Graphic quality", gstyle_common.f_ar_16_l_beigesimple);
        GUI.Label(new Rect(56, 167, 110, 30), "High", gstyle_common.f_ar_14_l_yellowsimple);
        GUI.Box(new Rect(25, 158, 32, 32), string.Empty, Global._options_is_high != _bool_true ? gstyle_common.stfa_bullet_unactive : gstyle_common.stfa_bullet_active);
        // The High and Medium hit areas are 192×205, much larger than their bullets.
        if (GUI.Button(new Rect(27, 160, 192, 205), string.Empty, gstyle_common.emptystyle))
        {
            Global._playUI("sound_ui_select");
            Global._options_is_high = true;
        }
        GUI.Label(new Rect(253, 167, 110, 30), "Medium", gstyle_common.f_ar_14_l_yellowsimple);
        GUI.Box(new Rect(222, 158, 32, 32), string.Empty, Global._options_is_high ? gstyle_common.stfa_bullet_unactive : gstyle_common.stfa_bullet_active);
        if (GUI.Button(new Rect(224, 160, 192, 205), string.Empty, gstyle_common.emptystyle))
        {
            Global._playUI("sound_ui_select");
            Global._options_is_high = false;
        }
        if (GUI.Button(new Rect(164, 382, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            if (Global._options_sound_volume > 0) Global._isSoundOn = true;
            if (Global._options_music_volume > 0) Global._isMusicOn = true;
            if (Global._options_sound_volume <= 0) Global._isSoundOn = false;
            if (Global._options_music_volume <= 0) Global._isMusicOn = false;
            // Same audio apply sequence as the audio tab, plus the "showlife" setting passed to
            // Global._settings_apply as "true" or "false".
            Global._saveGlobalOptions(Global._options_music_volume, Global._options_sound_volume);
            Global._settings_apply("showlife", Global._options_is_showlife ? "true" : "false");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
            Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
            Global._music_volume_slide = Global._options_music_volume;
            Global._sound_volume_slide = Global._options_sound_volume;
            Global._game_VolumeSound();
            Global._game_VolumeMusic();
            if (Global._options_sound_volume > 0) Global._game_OnSound();
            if (Global._options_music_volume > 0) Global._game_OnMusic();
            if (Global._options_sound_volume <= 0) Global._game_OffSound();
            if (Global._options_music_volume <= 0) Global._game_OffMusic();
        }
        GUI.Label(new Rect(164, 390, 115, 43), "OK", gstyle_common.f_ar_21_c_brownbutton);
        GUI.EndGroup();
    }

    /// <summary>
    /// Resolution error dialog. Both buttons call Application.Quit, which Unity ignores in the
    /// editor.
    /// </summary>
    void showDisplayErrorGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - 164, (Screen.height / 2) - 121, 342, 204));
        GUI.Box(new Rect(0, 0, 342, 204), string.Empty, gstyle_common.rw_msg_window_1);
        GUI.Label(new Rect(0, 17, 342, 18), "Error!", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(0, 57, 342, 70), "The game does not support your screen resolution.\nMinimum resolution is 800x600.", gstyle_common.f_ar_16_c_beigetext);
        if (GUI.Button(new Rect(113, 159, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            Application.Quit();
        }
        GUI.Label(new Rect(113, 167, 115, 43), "Quit", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(300, 10, 32, 32), string.Empty, gstyle_common.rw_button_close))
        {
            Global._playUI("sound_ui_close");
            Application.Quit();
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Empty-deck notice: both buttons just close it.
    /// </summary>
    void showTellNoBattleAboutGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - 164, (Screen.height / 2) - 121, 342, 204));
        GUI.Box(new Rect(0, 0, 342, 204), string.Empty, gstyle_common.rw_msg_window_1);
        GUI.Label(new Rect(0, 17, 342, 18), "Attention!", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(0, 57, 342, 70), "Your deck is empty! Before starting\nthe battle, you must prepare a deck with\nbattle cards! Place the Reactor and any\nbattle card in your deck.", gstyle_common.f_ar_16_c_beigetext);
        if (GUI.Button(new Rect(113, 159, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.Label(new Rect(113, 167, 115, 43), "OK", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(300, 10, 32, 32), string.Empty, gstyle_common.rw_button_close))
        {
            Global._playUI("sound_ui_close");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Leave-to-menu confirmation. Yes unpauses, closes the battle, sends _playMainMenuMusic with
    /// false, switches the common screen to "Base", closes this dialog and forces a garbage
    /// collection. No and close only unpause and close.
    /// </summary>
    void showExitToMenuAskGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - 164, (Screen.height / 2) - 121, 342, 204));
        GUI.Box(new Rect(0, 0, 342, 204), string.Empty, gstyle_common.rw_msg_window_2);
        GUI.Label(new Rect(0, 17, 342, 18), "Leave the game?", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(0, 57, 342, 70), "You really want to go to the main menu?\nYour progress will be saved.", gstyle_common.f_ar_16_c_beigetext);
        if (GUI.Button(new Rect(55, 159, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
            Global.globalBus.SendMessage("c_GameController_Battle_command_LetCloseNewBattle");
            Global.globalBus.SendMessage("_playMainMenuMusic", false);
            Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "Base");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
            System.GC.Collect();
        }
        GUI.Label(new Rect(53, 167, 115, 43), "Yes", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(173, 159, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.Label(new Rect(173, 167, 115, 43), "No", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(300, 10, 32, 32), string.Empty, gstyle_common.rw_button_close))
        {
            Global._playUI("sound_ui_close");
            Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Retreat confirmation. Yes unpauses, ends the battle through the getaway command, clears the
    /// common screen, resets the cursor, sends c_GameController_Base_command_SetLoopCycleGrayCamera
    /// and shows the defeat dialog. Each of that dialog's buttons sends the matching UnSet command.
    /// </summary>
    void showGetawayAskGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - 164, (Screen.height / 2) - 121, 342, 204));
        GUI.Box(new Rect(0, 0, 342, 204), string.Empty, gstyle_common.rw_msg_window_2);
        GUI.Label(new Rect(0, 17, 342, 18), "Retreat?", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(0, 57, 342, 70), "You really want to\nleave the mission?", gstyle_common.f_ar_16_c_beigetext);
        if (GUI.Button(new Rect(55, 159, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
            Global.globalBus.SendMessage("c_GameController_Battle_command_GetawayBattle");
            Global.globalBus.SendMessage("_justDestroyCursorForBreak");
            Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "None");
            Global._GAME_CURSOR = "select";
            Global.globalBus.SendMessage("c_GameController_Base_command_SetLoopCycleGrayCamera");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "LooseMessage");
        }
        GUI.Label(new Rect(53, 167, 115, 43), "Yes", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(173, 159, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.Label(new Rect(173, 167, 115, 43), "No", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(300, 10, 32, 32), string.Empty, gstyle_common.rw_button_close))
        {
            Global._playUI("sound_ui_close");
            Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.EndGroup();
    }

    void showDeleteProfileAskGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - 164, (Screen.height / 2) - 121, 342, 204));
        GUI.Box(new Rect(0, 0, 342, 204), string.Empty, gstyle_common.rw_msg_window_2);
        GUI.Label(new Rect(0, 17, 342, 18), "Delete player?", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(0, 57, 342, 70), "Do you really want\nto delete the chosen profile?", gstyle_common.f_ar_16_c_beigetext);
        if (GUI.Button(new Rect(55, 159, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            // Yes closes the dialog first and then marks the profile as deleted by setting its
            // name to "ccccccc". The checks below treat that marker like an empty name.
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
            (Global._profiles[int.Parse(Global._selectedProfileNum)] as Hashtable)["name"] = "ccccccc";
            // Removes the profile's four save files. An exception from any delete skips the
            // remaining deletes but is otherwise swallowed, so the profile list is still updated
            // and saved.
            try
            {
                System.IO.File.Delete(Persist.pathForDocumentsFilePersistJust(Global._selectedProfileNum + "/" + Global._globalLevelSaveFileName));
                System.IO.File.Delete(Persist.pathForDocumentsFilePersistJust(Global._selectedProfileNum + "/" + "astra.dat"));
                System.IO.File.Delete(Persist.pathForDocumentsFilePersistJust(Global._selectedProfileNum + "/" + "hlp.dat"));
                System.IO.File.Delete(Persist.pathForDocumentsFilePersistJust(Global._selectedProfileNum + "/" + "player.dat"));
            }
            catch (System.Exception)
            {
            }
            // When the loaded profile is deleted, the last profile in list order whose name is
            // neither the marker nor empty is selected, and slot "0" if none remains. Deleting any
            // other profile keeps the loaded one selected.
            if (Global._selectedProfileNum == Global._selectedProfileNumLoaded)
            {
                foreach (System.Collections.Hashtable hs in Global._profiles)
                {
                    if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(hs["name"], "ccccccc") && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(hs["name"], string.Empty))
                    {
                        Global._selectedProfileNum = (string)hs["num"];
                    }
                }
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator((Global._profiles[int.Parse(Global._selectedProfileNum)] as Hashtable)["name"], "ccccccc") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator((Global._profiles[int.Parse(Global._selectedProfileNum)] as Hashtable)["name"], string.Empty))
                {
                    Global._selectedProfileNum = "0";
                    Global._selectedProfileNumLoaded = "0";
                }
                // Selected and loaded end up equal on both paths.
                Global._selectedProfileNumLoaded = Global._selectedProfileNum;
            }
            else Global._selectedProfileNum = Global._selectedProfileNumLoaded;
            // The profiles are saved only after the selection is settled.
            Global.globalBus.SendMessage("c_StartController_command_SaveProfiles");
        }
        GUI.Label(new Rect(53, 167, 115, 43), "Yes", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(173, 159, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.Label(new Rect(173, 167, 115, 43), "No", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(300, 10, 32, 32), string.Empty, gstyle_common.rw_button_close))
        {
            Global._playUI("sound_ui_close");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Name-clash notice. Both buttons return to the form named in
    /// Global._profile_create_or_rename, "ProfileCreate" or "ProfileRename". The typed name stays
    /// in Global state, so the form reopens with it.
    /// </summary>
    void showTellExistingProfileAboutGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - 164, (Screen.height / 2) - 121, 342, 204));
        GUI.Box(new Rect(0, 0, 342, 204), string.Empty, gstyle_common.rw_msg_window_1);
        GUI.Label(new Rect(0, 17, 342, 18), "Error!", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(0, 57, 342, 70), "The player with the same\nname already exists.\nPlease choose another one.", gstyle_common.f_ar_16_c_beigetext);
        if (GUI.Button(new Rect(113, 159, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", Global._profile_create_or_rename);
        }
        GUI.Label(new Rect(113, 167, 115, 43), "OK", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(300, 10, 32, 32), string.Empty, gstyle_common.rw_button_close))
        {
            Global._playUI("sound_ui_close");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", Global._profile_create_or_rename);
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Name and gender form for a new profile.
    /// </summary>
    void showProfileCreateGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - 227, (Screen.height / 2) - 170, 451, 274));
        GUI.Box(new Rect(0, 0, 451, 274), string.Empty, gstyle_common.rw_pf_create);
        GUI.Label(new Rect(0, 16, 451, 22), "Create Profile", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(0, 56, 451, 22), "Enter your name", gstyle_common.f_ar_16_c_beigetext);
        GUI.SetNextControlName("TextFieldRwCreate");
        // The field edits Global._selectedProfileName_Copy directly. Each pass then removes every
        // string in Global._symbols from it and cuts it to 10 characters, so listed characters
        // vanish as they are typed and an 11-character name keeps only its first 10.
        Global._selectedProfileName_Copy = GUI.TextField(new Rect(0, 89, 451, 40), Global._selectedProfileName_Copy, gstyle_common.f_ar_18_c_beigelist);
        System.Collections.IEnumerator _nf = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Global._symbols);
        while (_nf.MoveNext())
        {
            object _nf__current = _nf.Current;
            if (!(_nf__current is string)) _nf__current = Boo.Lang.Runtime.RuntimeServices.Coerce(_nf__current, typeof(string));
            string i = (string)_nf__current;
            Global._selectedProfileName_Copy = Global._selectedProfileName_Copy.Replace(i, string.Empty);
            UnityScript.Lang.UnityRuntimeServices.Update(_nf, i);
        }
        if (Global._selectedProfileName_Copy.Length > 10) Global._selectedProfileName_Copy = Global._selectedProfileName_Copy.Substring(0, 10);
        GUI.Label(new Rect(0, 126, 451, 22), "Your Genre:", gstyle_common.f_ar_16_c_beigetext);
        GUI.Label(new Rect(148, 167, 70, 22), "Male", gstyle_common.f_ar_16_c_beigetext);
        GUI.Label(new Rect(284, 167, 70, 22), "Female", gstyle_common.f_ar_16_c_beigetext);
        // The two bullets set or toggle Global._options_is_male. The chosen gender later prefixes
        // the avatar image name.
        if (GUI.Button(new Rect(111, 156, 32, 32), string.Empty, !Global._options_is_male ? gstyle_common.rw_selector_disable : gstyle_common.stfa_bullet_active))
        {
            Global._playUI("sound_ui_select");
            if (!Global._options_is_male) Global._options_is_male = true;
            else Global._options_is_male = false;
        }
        if (GUI.Button(new Rect(248, 156, 32, 32), string.Empty, !Global._options_is_male ? gstyle_common.rw_selector_normal : gstyle_common.stfa_bullet_unactive))
        {
            Global._playUI("sound_ui_select");
            if (Global._options_is_male) Global._options_is_male = false;
            else Global._options_is_male = true;
        }
        // Next is an inert box while the name is empty.
        if (Global._selectedProfileName_Copy == string.Empty)
        {
            GUI.Box(new Rect(170, 229, 115, 43), string.Empty, gstyle_common.rw_button_disable);
        }
        else
        {
            if (GUI.Button(new Rect(170, 229, 115, 43), string.Empty, gstyle_common.rw_button_normal))
            {
                // A taken name opens the clash notice, which sends the player back to this form.
                if (Global._isProfileExistsWithTheSameName(Global._selectedProfileName_Copy))
                {
                    Global._profile_create_or_rename = "ProfileCreate";
                    Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "TellExistingProfileAbout");
                }
                else
                {
                    Global._playUI("sound_ui_click");
                    Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "ProfileAvatar");
                }
            }
        }
        GUI.Label(new Rect(170, 237, 115, 43), "Next", gstyle_common.f_ar_21_c_brownbutton);
        GUI.EndGroup();
        // Focus returns to the name field whenever nothing has focus, so typing works without
        // clicking the field first.
        if (GUI.GetNameOfFocusedControl() == string.Empty) GUI.FocusControl("TextFieldRwCreate");
    }

    /// <summary>
    /// Portrait picker. Each name in Global._fullAvatarsMapForProfileArrayOrder is drawn with the
    /// image for gender prefix "m" or "f", and the selected one gets a highlight frame. Finish
    /// stays inert until a portrait is chosen.
    /// </summary>
    void showProfileAvatarGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - 361, (Screen.height / 2) - 204, 721, 360));
        GUI.Box(new Rect(0, 0, 721, 360), string.Empty, gstyle_common.rw_pf_avatar_background);
        GUI.Label(new Rect(0, 8, 721, 22), "Create Profile", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(0, 51, 721, 22), "Choose your character's portrait", gstyle_common.f_ar_16_c_beigetext);
        int x = 0;
        int _offset = 31;
        System.Collections.IEnumerator _nf = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Global._fullAvatarsMapForProfileArrayOrder);
        while (_nf.MoveNext())
        {
            object _nf__current = _nf.Current;
            if (!(_nf__current is string)) _nf__current = Boo.Lang.Runtime.RuntimeServices.Coerce(_nf__current, typeof(string));
            string i = (string)_nf__current;
            // Columns are 162 px apart from x 54, so column 2 starts at 378. The column index
            // wraps to 0 after column 3, so a fifth avatar would be drawn over the first.
            GUI.BeginGroup(new Rect(54 + (x * 131) + (_offset * x), 89, 616, 166));
            string _exists_gender = string.Empty;
            if (Global._options_is_male) _exists_gender = "m";
            else if (!Global._options_is_male) _exists_gender = "f";
            if (Global._profile_selected_avatar == i)
            {
                GUI.Box(new Rect(0, 0, 131, 166), string.Empty, Global.getCommonImgStyle(_exists_gender + i, 131, 166));
                UnityScript.Lang.UnityRuntimeServices.Update(_nf, i);
                GUI.Box(new Rect(0, 0, 131, 166), string.Empty, gstyle_common.rw_pf_avatar_p);
            }
            else
            {
                GUI.Box(new Rect(0, 0, 131, 166), string.Empty, Global.getCommonImgStyle(_exists_gender + i, 131, 166));
                UnityScript.Lang.UnityRuntimeServices.Update(_nf, i);
            }
            if (GUI.Button(new Rect(0, 0, 131, 166), string.Empty, gstyle_common.emptystyle))
            {
                Global._playUI("sound_ui_click");
                Global._profile_selected_avatar = i;
                UnityScript.Lang.UnityRuntimeServices.Update(_nf, i);
            }
            GUI.EndGroup();
            if (Global._profile_selected_avatar == string.Empty)
            {
                GUI.Box(new Rect(294, 311, 135, 43), string.Empty, gstyle_common.rw_pf_button_d);
            }
            else
            {
                if (GUI.Button(new Rect(294, 311, 135, 43), string.Empty, gstyle_common.rw_pf_button_n))
                {
                    // Finish writes the name and the gender-prefixed image into the selected
                    // profile slot, marks it loaded and saves. With Global._letStartWithComics
                    // set, this only leaves the screen at level 0, going to the global map and
                    // that mission. Without the flag the dialog simply closes.
                    Global._selectedProfileName = Global._selectedProfileName_Copy;
                    (Global._profiles[int.Parse(Global._selectedProfileNum)] as Hashtable)["name"] = Global._selectedProfileName;
                    // The stored image is the gender prefix followed by the avatar name, so "f"
                    // with avatar "a2" gives "fa2".
                    Global._selectedProfileAvatar = _exists_gender + Global._profile_selected_avatar;
                    (Global._profiles[int.Parse(Global._selectedProfileNum)] as Hashtable)["image"] = Global._selectedProfileAvatar;
                    Global._selectedProfileNumLoaded = Global._selectedProfileNum;
                    Global.globalBus.SendMessage("c_StartController_command_SaveProfiles");
                    if (Global._letStartWithComics)
                    {
                        if (Global._userLevel == 0)
                        {
                            Global._playUI("sound_ui_click");
                            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
                            Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "GlobalMap");
                            Global.globalBus.SendMessage("_clickOnMapMission", Global._userLevel);
                        }
                    }
                    else Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
                }
            }
            GUI.Label(new Rect(294, 318, 135, 43), "Finish", gstyle_common.f_ar_21_c_brownbutton);
            if (x > 2) x = 0;
            else x++;
        }
        // The four frames are drawn after the portraits, so they lie on top of them.
        GUI.Box(new Rect(35, 70, 169, 204), string.Empty, gstyle_common.rw_pf_avatar_n);
        GUI.Box(new Rect(196, 70, 169, 204), string.Empty, gstyle_common.rw_pf_avatar_n);
        GUI.Box(new Rect(358, 70, 169, 204), string.Empty, gstyle_common.rw_pf_avatar_n);
        GUI.Box(new Rect(520, 70, 169, 204), string.Empty, gstyle_common.rw_pf_avatar_n);
        GUI.EndGroup();
    }

    /// <summary>
    /// Rename form. It edits Global._selectedProfileName_Rename and keeps the part of the stored
    /// name after "|", which it reattaches on save.
    /// </summary>
    void showProfileRenameGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - 227, (Screen.height / 2) - 170, 451, 221));
        GUI.Box(new Rect(0, 0, 451, 221), string.Empty, gstyle_common.rw_pf_rename_background);
        GUI.Label(new Rect(0, 16, 451, 22), "Изменить имя", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(0, 56, 451, 22), "Введите новое имя", gstyle_common.f_ar_16_c_beigetext);
        GUI.SetNextControlName("TextFieldRwRename");
        // Splits on '|': a stored "Old|X" gives cSplit[1] = "X", so renaming to "New" stores
        // "New|X". Reading cSplit[1] needs the stored name to contain a "|".
        string[] cSplit = Global._selectedProfileName_Copy.Split(new char[] { '|' }[0]);
        // Same filtering against Global._symbols and the same 10-character cut as the create form.
        Global._selectedProfileName_Rename = GUI.TextField(new Rect(0, 90, 436, 40), Global._selectedProfileName_Rename, gstyle_common.f_ar_18_c_beigelist);
        System.Collections.IEnumerator _nf = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Global._symbols);
        while (_nf.MoveNext())
        {
            object _nf__current = _nf.Current;
            if (!(_nf__current is string)) _nf__current = Boo.Lang.Runtime.RuntimeServices.Coerce(_nf__current, typeof(string));
            string i = (string)_nf__current;
            Global._selectedProfileName_Rename = Global._selectedProfileName_Rename.Replace(i, string.Empty);
            UnityScript.Lang.UnityRuntimeServices.Update(_nf, i);
        }
        if (Global._selectedProfileName_Rename.Length > 10) Global._selectedProfileName_Rename = Global._selectedProfileName_Rename.Substring(0, 10);
        if (Global._selectedProfileName_Rename == string.Empty)
        {
            GUI.Box(new Rect(170, 173, 115, 43), string.Empty, gstyle_common.rw_button_disable);
        }
        else
        {
            if (GUI.Button(new Rect(170, 173, 115, 43), string.Empty, gstyle_common.rw_button_normal))
            {
                // A clash found by the rename check opens the notice, which returns to this form.
                if (Global._isProfileExistsWithTheSameName_for_rename(Global._selectedProfileName_Rename))
                {
                    Global._profile_create_or_rename = "ProfileRename";
                    Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "TellExistingProfileAbout");
                }
                else
                {
                    Global._selectedProfileName_Copy = Global._selectedProfileName_Rename + "|" + cSplit[1];
                    Global._playUI("sound_ui_click");
                    Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
                    // The name is written into the selected profile slot and the profiles are
                    // saved, all during this click's pass.
                    Global._selectedProfileName = Global._selectedProfileName_Copy;
                    (Global._profiles[int.Parse(Global._selectedProfileNum)] as Hashtable)["name"] = Global._selectedProfileName;
                    Global.globalBus.SendMessage("c_StartController_command_SaveProfiles");
                }
            }
        }
        GUI.Label(new Rect(170, 184, 115, 43), "OK", gstyle_common.f_ar_21_c_brownbutton);
        GUI.EndGroup();
        // Keeps focus in the rename field, as the create form does.
        if (GUI.GetNameOfFocusedControl() == string.Empty) GUI.FocusControl("TextFieldRwRename");
    }

    /// <summary>
    /// Quit confirmation. Quit forces a garbage collection and calls Application.Quit; Cancel and
    /// close only close the dialog.
    /// </summary>
    void showExitToSystemAskGraphicFace()
    {
        GUI.BeginGroup(new Rect((Screen.width / 2) - 164, (Screen.height / 2) - 121, 342, 204));
        GUI.Box(new Rect(0, 0, 342, 204), string.Empty, gstyle_common.rw_msg_window_2);
        GUI.Label(new Rect(0, 17, 342, 18), "Quit game", gstyle_common.f_ar_18_c_yellowtitle);
        GUI.Label(new Rect(0, 57, 342, 70), "Do you really want to quit?", gstyle_common.f_ar_16_c_beigetext);
        if (GUI.Button(new Rect(55, 159, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            System.GC.Collect();
            Application.Quit();
        }
        GUI.Label(new Rect(53, 167, 115, 43), "Quit", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(173, 159, 115, 43), string.Empty, gstyle_common.rw_button_normal))
        {
            Global._playUI("sound_ui_click");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.Label(new Rect(173, 167, 115, 43), "Cancel", gstyle_common.f_ar_21_c_brownbutton);
        if (GUI.Button(new Rect(300, 10, 32, 32), string.Empty, gstyle_common.rw_button_close))
        {
            Global._playUI("sound_ui_close");
            Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
        }
        GUI.EndGroup();
    }

    /// <summary>
    /// Full-screen loading view. The bottom bar is 748 px wide, with its filled part clipped to
    /// progress·748/100 px, 187 px at 25. A flame marks the fill edge only while progress is
    /// strictly between 0 and 100. Global._labelComplicatedLoader is drawn over the bar by
    /// Global.GUILabelStroke with two styles.
    /// </summary>
    void showComlicatedLoaderGraphicFace()
    {
        GUI.BeginGroup(new Rect(0, 0, Screen.width, Screen.height));
        GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, gstyle_common.new_menu_background);
        GUI.Box(new Rect((Screen.width / 2) - (748 / 2), Screen.height - 29, 748, 27), string.Empty, gstyle_common.rw_progress_start);
        GUI.BeginGroup(new Rect((Screen.width / 2) - (748 / 2), Screen.height - 29, 748, 27));
        GUI.BeginGroup(new Rect(0, 0, (Global._progressComplicatedLoader * 748 / 100), 27));
        GUI.Box(new Rect(0, 0, 748, 27), string.Empty, gstyle_common.rw_progress_finish);
        GUI.EndGroup();
        GUI.EndGroup();
        if (Global._progressComplicatedLoader > 0 && Global._progressComplicatedLoader < 100) GUI.Box(new Rect((Screen.width / 2) - (748 / 2) - 2 + (Global._progressComplicatedLoader * 748 / 100), Screen.height - 24, 13, 17), string.Empty, gstyle_common.rw_progress_flame);
        Global.GUILabelStroke(new Rect((Screen.width / 2) - (748 / 2), Screen.height - 23, 748, 27), Global._labelComplicatedLoader, gstyle_common.rw_progress_font_s, gstyle_common.rw_progress_font);
        GUI.EndGroup();
    }

    public virtual void Main() {}
}
