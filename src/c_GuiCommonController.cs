/*
 * Draws the always-present game HUD layer with Unity's immediate-mode GUI and plays looping
 * background music for each top-level screen. Other components pick the screen by name through
 * c_GuiCommonController_command_SetInterface, which stores it in currentInterface and may start
 * that screen's music coroutine. OnGUI reads currentInterface every GUI pass to choose which face
 * to draw, wrapping it in the tutorial and disable-face dimming and then drawing any tooltip that
 * widgets flagged during the pass. Most state is shared through static Global fields, such as map
 * offsets, sound options and tooltip data, and commands travel to other controllers via
 * Global.globalBus.SendMessage.
 */
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;


[System.Serializable]
public partial class c_GuiCommonController : MonoBehaviour
{
    /// <summary>
    /// Chooses the face OnGUI draws, and each music coroutine checks it to decide whether to
    /// schedule its next loop; it starts as None, so nothing is drawn until an interface is set.
    /// </summary>
    private CommonGameInterfaces currentInterface = CommonGameInterfaces.None;
    private c_GuiCommonStyleController gstyle_common;
    private c_GuiWindowStyleController gstyle_window;
    private c_GuiMessageStyleController gstyle_message;
    
    private Color gui_dc;
    
    private Vector2 someVector = new Vector2();
    
    private Vector2 someVectorAirplane = new Vector2();
    
    /// <summary>
    /// Time.time of the last global map track start, compared against a 100-second gap before the
    /// loop plays it again.
    /// </summary>
    private float lastStartMusic;
    
    private float lastStartMusicMenu;
    
    private float lastStartMusicCredits;
    
    private float lastStartMusicDeck;
    
    private float tooltip_Time = 0f;
    private float tooltip_MaxTimer = 0.75f;
    
    private float check_hotkeys_TIME = 0f;

    /// <summary>
    /// Clears Global.lockCommonInterface only after a 0.5 second delay, so it must be run with
    /// StartCoroutine; the lock command below takes effect at once.
    /// </summary>
    public virtual IEnumerator c_GuiCommonController_command_unlockIFace()
    {
        yield return new WaitForSeconds(0.5f);
        Global.lockCommonInterface = false;
    }

    public virtual void c_GuiCommonController_command_lockIFace()
    {
        Global.lockCommonInterface = true;
    }

    /// <summary>
    /// Looks up the three style holders by GameObject name, so those objects must exist in the
    /// scene before Start runs or the cast GetComponent calls fail; the common styles are also
    /// published on Global for other scripts.
    /// </summary>
    public virtual void Start()
    {
        gstyle_common = (c_GuiCommonStyleController) GameObject.Find("_gui_styles_common")
            .GetComponent(typeof(c_GuiCommonStyleController));
        gstyle_window = (c_GuiWindowStyleController) GameObject.Find("_gui_styles_window")
            .GetComponent(typeof(c_GuiWindowStyleController));
        gstyle_message = (c_GuiMessageStyleController) GameObject.Find("_gui_styles_message")
            .GetComponent(typeof(c_GuiMessageStyleController));
        Global._gstyle_common = gstyle_common;
    }

    /// <summary>
    /// Clears both screen flags first so that at most one of them is set afterwards; an
    /// unrecognised name still clears them but leaves currentInterface unchanged.
    /// </summary>
    public virtual void c_GuiCommonController_command_SetInterface(string what)
    {
        Global._isGlobalMapRuned = false;
        Global._isGenerateDeckRuned = false;
        if (what == "RealBattle")
            currentInterface = CommonGameInterfaces.RealBattle;
        else if (what == "GenerateDeckBattle")
        {
            // Passing false makes the track start even if music is already playing or the last
            // start was recent.
            StartCoroutine_Auto(_playDeckMusic(false));
            currentInterface = CommonGameInterfaces.GenerateDeckBattle;
            Global._isGenerateDeckRuned = true;
        }
        else if (what == "Base")
        {
            // Unlike the other screens this passes true, so returning to the base starts no new
            // track while music is playing or within 18 seconds of the last menu track start.
            StartCoroutine_Auto(_playMainMenuMusic(true));
            currentInterface = CommonGameInterfaces.Base;            
        }
        else if (what == "BaseBack")
            currentInterface = CommonGameInterfaces.BaseBack;
        else if (what == "Credits")
        {
            StartCoroutine_Auto(_playCreditsMusic(false));
            currentInterface = CommonGameInterfaces.Credits;
        }
        else if (what == "GlobalMap")
        {
            StartCoroutine_Auto(_playGlobalMapMusic(false));
            // Resets the offsets to centre the 1920x1080 map first; the camera coroutine started
            // next runs a frame later and overwrites them to centre on the current mission.
            _normalize_global_map();
            StartCoroutine_Auto(_setCameraToCurrentLevel());


            currentInterface = CommonGameInterfaces.GlobalMap;
            Global._isGlobalMapRuned = true;
        }
        else if (what == "None")
            currentInterface = CommonGameInterfaces.None;
    }

    /// <summary>
    /// With isWait false the two guards never stop it; with isWait true, as in its own reschedule,
    /// it quits if music is playing or the last start was under 100 seconds ago, and quitting ends
    /// the loop.
    /// </summary>
    private IEnumerator _playGlobalMapMusic(bool isWait)
    {
        if (Global._p_CheckIfMusicPlaying())
        {
            if (isWait)
                yield break;
        }
        if (!(Time.time - lastStartMusic >= 100))
        {
            if (isWait)
                yield break;
        }
        lastStartMusic = Time.time;
        Global._globalmapambient.mute = false;
        Global._playMusic("sound_music_globalmap");
        // Random.Range with int arguments excludes the upper bound, so the wait is 95 plus 7 to
        // 19, that is 102 to 114 seconds, always longer than the 100-second gap checked above.
        yield return new WaitForSeconds((float) (95 + UnityEngine.Random.Range(7, 20)));
        // Reschedules only while the global map is still the current screen, so switching screens
        // lets this loop die out after its wait.
        if (currentInterface == CommonGameInterfaces.GlobalMap)
            StartCoroutine_Auto(_playGlobalMapMusic(true));
        yield break;
    }

    /// <summary>
    /// Follows the same pattern as the global map loop but with an 18-second gap and a wait of 18
    /// plus 10 to 29, that is 28 to 47 seconds; it mutes the map ambient sound, which the map and
    /// deck loops unmute.
    /// </summary>
    public virtual IEnumerator _playMainMenuMusic(bool isWait)
    {
        if (Global._p_CheckIfMusicPlaying())
        {
            if (isWait)
                yield break;
        }
        if (!(Time.time - lastStartMusicMenu >= 18))
        {
            if (isWait)
                yield break;
        }
        lastStartMusicMenu = Time.time;
        Global._globalmapambient.mute = true;
        Global._playMusic("sound_music_mainmenu");
        yield return new WaitForSeconds((float) (18 + UnityEngine.Random.Range(10, 30)));
        if (currentInterface == CommonGameInterfaces.Base)
            StartCoroutine_Auto(_playMainMenuMusic(true));
        yield break;
    }

    /// <summary>
    /// Repeats the menu loop's guards and timing for the credits track, stopping once the screen is
    /// no longer Credits.
    /// </summary>
    public virtual IEnumerator _playCreditsMusic(bool isWait)
    {
        if (Global._p_CheckIfMusicPlaying())
        {
            if (isWait)
                yield break;
        }
        if (!(Time.time - lastStartMusicCredits >= 18))
        {
            if (isWait)
                yield break;
        }
        lastStartMusicCredits = Time.time;
        Global._globalmapambient.mute = true;
        Global._playMusic("sound_music_credits");
        yield return new WaitForSeconds((float) (18 + UnityEngine.Random.Range(10, 30)));
        if (currentInterface == CommonGameInterfaces.Credits)
            StartCoroutine_Auto(_playCreditsMusic(true));
        yield break;
    }


    /// <summary>
    /// Repeats the menu loop's guards and timing for the deck formation track, but leaves the map
    /// ambient sound unmuted.
    /// </summary>
    public virtual IEnumerator _playDeckMusic(bool isWait)
    {

        if (Global._p_CheckIfMusicPlaying())
        {
            if (isWait)
                yield break;
        }
        if (!(Time.time - lastStartMusicDeck >= 18))
        {
            if (isWait)
                yield break;
        }

        lastStartMusicDeck = Time.time;
        Global._globalmapambient.mute = false;
        Global._playMusic("sound_music_deckformation");
        yield return new WaitForSeconds((float) (18 + UnityEngine.Random.Range(10, 30)));
        if (currentInterface == CommonGameInterfaces.GenerateDeckBattle)
            StartCoroutine_Auto(_playDeckMusic(true));
        yield break;
    }

    /// <summary>
    /// Runs on every GUI event; the tooltip flags are cleared at the start so only widgets drawn
    /// during this pass can raise a tooltip, which is then drawn after all faces so it sits on top.
    /// </summary>
    public virtual void OnGUI()
    {
        Global._tooltip_is_tooltip = false;
        Global._tooltip_is_tooltip_small = false;
        Global._tooltip_is_tooltip_small_for_friends = false;
        // Hotkeys are checked before the visibility test below, so they work even when this layer
        // is hidden, but not at level 0 or during the tutorial.
        if (Global._userLevel > 0 && !(Global._isTutorialShowing))
        {
            check_hotkeys();
        }
        if (!(Global._guiLayers[0] == "GlobalMap" || Global._is_global_show_interface)
        )
        {
            return;
        }

        if (Global._isBattleGoingRightNow)
        {
            Event e = Event.current;

            // Ctrl+Shift with F3 or F4 enables one option and notifies the battle controller once;
            // F5 sends the disable message only while at least one of them is enabled.
            if (e.control && e.shift)
            {
                if (Global._isCheetManaDisabled && Input.GetKeyDown(KeyCode.F3))
                {
                    Global._isCheetManaDisabled = false;
                    Global.globalBus.SendMessage("c_GameController_Battle_cheetManaEnable");
                }
                if (Global._isCheetCooldownDisabled && Input.GetKeyDown(KeyCode.F4))
                {
                    Global._isCheetCooldownDisabled = false;
                    Global.globalBus.SendMessage("c_GameController_Battle_cheetCooldownEnable");
                }
                if (!Global._isCheetManaDisabled || !Global._isCheetCooldownDisabled)
                {
                    if (Input.GetKeyDown(KeyCode.F5))
                    {
                        Global.globalBus.SendMessage("c_GameController_Battle_cheetDisable");
                    }
                }
            }
        }

        GUI.depth = 3;

        // Saving GUI.color here and restoring it after the disable-face block restores its own, in
        // reverse order, lets the outermost saved colour come back last.
        if (Global._isTutorialShowing)
        {
            GUI.enabled = false;
            Global.guiMessageDisableFaceColor = GUI.color;
            GUI.color = new Color(1, 1, 1, 2);
        }

        if (Global.isGUICommonDisableFace)
        {
            GUI.enabled = false;
            Global.guiCommonDisableFaceColor = GUI.color;
            GUI.color = new Color(1, 1, 1, 1);
        }

        switch (currentInterface)
        {
            case CommonGameInterfaces.RealBattle:
                if (Global.isAndroidBuild || Global.isIPhoneBuild)
                {
                    showRealBattleGraphicFace_mobile();
                }
                else
                {
                    showRealBattleGraphicFace();
                }
                // Draws the black square once per counter step, so each increment of the counter
                // layers another square and darkens the screen further.
                for (int i = 0; i < Global._fadeDownCounterForLooseBattleGame; i++)
                {
                    Global.setBlackSquareOnScreen();
                }
                break;
            case CommonGameInterfaces.Base:
                showBaseGraphicFace();
                break;
            case CommonGameInterfaces.BaseBack:
                showBaseBackGraphicFace();
                break;
            case CommonGameInterfaces.Credits:
                showCreditsGraphicFace();
                break;
            case CommonGameInterfaces.GlobalMap:

                this.showGlobalMapGraphicFace();
                break;
            case CommonGameInterfaces.GenerateDeckBattle:
                if (Global.isAndroidBuild || Global.isIPhoneBuild)
                {
                    showGenerateDeckBattleGraphicFace_mobile();
                }
                else
                {
                    showGenerateDeckBattleGraphicFace();
                }
                break;
            default:
                break;
        }


        if (Global.isGUICommonDisableFace)
        {
            GUI.color = Global.guiCommonDisableFaceColor;
            GUI.enabled = true;
        }

        if (Global._isTutorialShowing)
        {
            GUI.color = Global.guiMessageDisableFaceColor;
            GUI.enabled = true;
        }


        // Shows the tooltip only if some widget set the flag during this pass; the cooldown text
        // and green flag are then cleared so they cannot carry into the next pass.
        if (Global._tooltip_is_tooltip)
        {
            tooltipShowAt(Global._tooltip_hrect, Global._tooltip_title, Global._tooltip_content, Global._tooltip_cooldown);
        }

        Global._tooltip_cooldown = string.Empty;
        Global._tooltip_bottom_green = false;
    }

    /// <summary>
    /// Centres the 1920x1080 map on larger screens and leaves offsets at 0 otherwise; at a width of
    /// 2560 the x offset is 1280 - 960 = 320.
    /// </summary>
    public virtual void _normalize_global_map()
    {
        Global._global_map_offset_x = 0;
        Global._global_map_offset_y = 0;
        if (Screen.width > 1920)
        {
            Global._global_map_offset_x = Screen.width/2 - 960;
        }

        if (Screen.height > 1080)
        {
            Global._global_map_offset_y = Screen.height/2 - 540;
        }
    }

    /// <summary>
    /// Draws a 40x120 column of three 36-pixel buttons at the right edge, half way down the screen;
    /// the fullscreen button is skipped on Android and iPhone builds.
    /// </summary>
    private void panelSettings()
    {
        GUI.BeginGroup(new Rect(Screen.width - 40, Screen.height/2, 40, 120));
        if (!Global.isAndroidBuild && !Global.isIPhoneBuild
            && GUI.Button(new Rect(0, 0, 36, 36), string.Empty, gstyle_common.common_btn_spanel_fullscreen))
        {
            Global._playUI("sound_ui_click");
            if (!Screen.fullScreen)
            {
                Global._options_is_fullscreen = true;

                // After a resolution change the map offsets and camera are recomputed through the
                // bus, and options are saved with 0 for any channel that is switched off.
                Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);

                Global.globalBus.SendMessage("_normalize_global_map");
                Global.globalBus.SendMessage("_setCameraToCurrentLevel");
                Global._saveGlobalOptions(Global._isMusicOn ? Global._options_music_volume : 0,
                    Global._isSoundOn ? Global._options_sound_volume : 0);
            }
            else
            {
                Global._options_is_fullscreen = false;
                Screen.SetResolution(1024, 768, false);


                Global.globalBus.SendMessage("_normalize_global_map");
                Global.globalBus.SendMessage("_setCameraToCurrentLevel");
                Global._saveGlobalOptions(Global._isMusicOn ? Global._options_music_volume : 0,
                    Global._isSoundOn ? Global._options_sound_volume : 0);
            }
        }

        //sound on/off
        if (GUI.Button(new Rect(0, 40, 36, 36), string.Empty,
                Global._isSoundOn
                    ? gstyle_common.common_btn_spanel_sound_on
                    : gstyle_common.common_btn_spanel_sound_off))
        {
            Global._playUI("sound_ui_click");
            Global._isSoundOn = !Global._isSoundOn;
            if (Global._isSoundOn)
            {
                if (Global._options_music_volume == 0)
                {
                    // Restores a zero volume to 60 and moves the slider knob to match: 156*60/100
                    // - 156 + 340 = 277.6, floored to 277; the formula maps 0 to 184 and 100 to
                    // 340.
                    Global._options_music_volume = 60;
                    Global._mouseX_pos_for_music_slide = Mathf.FloorToInt(
                        156*Global._options_music_volume/100f - 156 + 340);
                }
                if (Global._options_sound_volume == 0)
                {
                    // Same mapping for sound at 70: 109.2 - 156 + 340 = 293.2, floored to 293.
                    Global._options_sound_volume = 70;
                    Global._mouseX_pos_for_sound_slide =
                        Mathf.FloorToInt(156*Global._options_sound_volume/100f - 156 + 340);
                }

                Global._game_OnSound();

                // Music volume is saved as 0 while music is off, so the saved pair always reflects
                // both toggles.
                Global._saveGlobalOptions(Global._isMusicOn ? Global._options_music_volume : 0,
                    Global._options_sound_volume);

                Global._game_VolumeSound();
            }
            else
            {
                Global._game_OffSound();
                Global._saveGlobalOptions(Global._isMusicOn ? Global._options_music_volume : 0, 0);
            }

            Global._playUI("sound_ui_click");
        }


        //music on/off
        if (GUI.Button(new Rect(0, 80, 36, 36), string.Empty,
                Global._isMusicOn
                    ? gstyle_common.common_btn_spanel_music_on
                    : gstyle_common.common_btn_spanel_music_off))
        {
            // Turning music on applies the same zero-volume defaults as the sound toggle, so at
            // least audible levels are in place before saving.
            Global._isMusicOn = !Global._isMusicOn;
            if (Global._isMusicOn)
            {
                if (Global._options_music_volume == 0)
                {
                    Global._options_music_volume = 60;
                    Global._mouseX_pos_for_music_slide = Mathf.FloorToInt(
                        156*Global._options_music_volume/100f - 156 + 340);
                }
                if (Global._options_sound_volume == 0)
                {
                    Global._options_sound_volume = 70;
                    Global._mouseX_pos_for_sound_slide =
                        Mathf.FloorToInt(156*Global._options_sound_volume/100f - 156 + 340);
                }

                Global._game_OnMusic();

                Global._saveGlobalOptions(Global._options_music_volume,
                    Global._isSoundOn ? Global._options_sound_volume : 0);

                Global._game_VolumeMusic();
                Global._playUI("sound_ui_click");
            }
            else
            {
                Global._playUI("sound_ui_click");
                Global._game_OffMusic();
                Global._saveGlobalOptions(0, Global._isSoundOn ? Global._options_sound_volume : 0);
            }
        }
        GUI.EndGroup();
    }


    /// <summary>
    /// Draws the top-right button column: the Menu button is live outside real battles or while a
    /// battle is running, and otherwise shows as a disabled box.
    /// </summary>
    private void menuShopHelpBlock(bool isRealBattle)
    {
        //battle menu
        if ((isRealBattle && Global._isBattleGoingRightNow) || !isRealBattle)
        {
            GUI.BeginGroup(new Rect(Screen.width - 220, 11, 208, 70));

            if (GUI.Button(new Rect(0, 0, 208, 70), string.Empty, gstyle_common.crf_btn_cancel))
            {
                Global._playUI("sound_ui_click");
                // Pauses the game before asking about leaving, so the battle does not continue
                // behind the confirmation message.
                Global.globalBus.SendMessage("c_GameController_Base_command_setGamePauseInBattleMode");
                Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "ExitToMenuAsk");
            }
            GUI.Label(new Rect(0, 11, 208, 70), "Menu", gstyle_common.f_ar_40_c_brownbutton);

            GUI.EndGroup();
        }
        else
        {
            GUI.BeginGroup(new Rect(Screen.width - 151, 5, 146, 73));
            GUI.Box(new Rect(0, 0, 146, 73), string.Empty, gstyle_common.mobile_realbattle_menu_btn_disabled);
            Global.GUILabelStroke(new Rect(0, 22, 146, 73), "Menu", gstyle_common.font_arial_24_bold_center_s, gstyle_common.font_arial_24_bold_center);
            GUI.EndGroup();
        }


        // Shop and help buttons appear only outside real battle; the shop button currently runs no
        // action when clicked.
        if (!isRealBattle)
        {

            //shop
            GUI.BeginGroup(new Rect(Screen.width - 220, 93, 208, 70));

            if (GUI.Button(new Rect(0, 0, 208, 70), string.Empty, gstyle_common.crf_btn_cancel))
            {
            }
            GUI.Label(new Rect(0, 11, 208, 70), "Shop", gstyle_common.f_ar_40_c_brownbutton);
            GUI.EndGroup();


            //help

            GUI.BeginGroup(new Rect(Screen.width - 220, 175, 208, 70));
            if (GUI.Button(new Rect(0, 0, 208, 70), string.Empty, gstyle_common.crf_btn_cancel))
            {
                Global._playUI("sound_ui_click");

                Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "Library");
            }
            GUI.Label(new Rect(0, 11, 208, 70), "Справка", gstyle_common.f_ar_40_c_brownbutton);
            GUI.EndGroup();
        }
    }

    /// <summary>
    /// Missions at or beyond the player's progress open the briefing; earlier ones open the mission
    /// description instead.
    /// </summary>
    public virtual void _clickOnMapMission(int curUsrLvl)
    {
        Global._playUI("sound_ui_click");
        Global._userCurrentLevel = curUsrLvl;

        if (Global._userCurrentLevel >= Global._userLevel)
        {
            // Dialog lists are keyed by the level number as a string; a missing key yields an
            // empty array, which leads to the default character and text below.
            Global._briefingDescriptionArray = !Global._system_MissionsDialogs.ContainsKey(Global._userCurrentLevel.ToString())
                ? new UnityScript.Lang.Array()
                : (UnityScript.Lang.Array) Global._system_MissionsDialogs[Global._userCurrentLevel.ToString()];
            Global._briefingDescriptionArrayIndex = 0;
            if (Global._briefingDescriptionArray.length > 0)
            {
                // Only the first dialog entry is loaded here, reading its charachter and
                // description keys, and the index is reset to 0 so the briefing starts at that
                // entry.
                Global._briefingDescription_CHARIMG = (string) ((Hashtable) Global._briefingDescriptionArray[
                    Global._briefingDescriptionArrayIndex])["charachter"];
                Global._briefingDescription_TEXT = (string) ((Hashtable) Global._briefingDescriptionArray[
                    Global._briefingDescriptionArrayIndex])["description"];
            }
            else
            {
                Global._briefingDescription_CHARIMG = "character_default";
                Global._briefingDescription_TEXT =
                    "Lorem Ipsum is simply dummy text of the printing and typesetting industry.";
            }
            Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "Briefing");
            // From level 55 upward, opening a briefing marks the game as finished.
            if (Global._userLevel >= 55)
            {
                Global._isGameFinished = true;
            }
        }
        else
        {
            // Sends None before MissionDescription so the window controller leaves any open window
            // before opening the description.
            Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");
            Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "MissionDescription");
        }
    }

    /// <summary>
    /// Waits one frame, then walks the map configuration in key order to find the next mission and
    /// centres the view on it, clamping so the 1920x1080 map never leaves a gap at the screen edge.
    /// </summary>
    public virtual IEnumerator _setCameraToCurrentLevel()
    {
        yield return null;

        int levelNumber = 1;
        foreach (object plineKey in Global._configGlobalMapArr)
        {
            // Keys are stored boxed as floats and converted back to strings to index the map
            // table.
            float onePlineStr = RuntimeServices.UnboxSingle(plineKey);
            UnityScript.Lang.Array plineArray = (UnityScript.Lang.Array) Global._configGlobalMap[(onePlineStr).ToString()];

            foreach (object missionItem in plineArray)
            {
                Hashtable someMissionHash = (Hashtable) missionItem;
                Vector2 mapDot = (Vector2) someMissionHash["pos"];
                int isMission = RuntimeServices.UnboxInt32(someMissionHash["ismission"]);

                // Items of type 1, 2, 3 or 9 each count as one level until the counter passes the
                // player's level; items of other types never advance it.
                if (levelNumber < Global._userLevel + 1)
                {
                    if (isMission == 1)
                    {
                        levelNumber++;
                    }
                    else if (isMission == 2)
                    {
                        levelNumber++;
                    }
                    else if (isMission == 3)
                    {
                        levelNumber++;
                    }
                    else if (isMission == 9)
                    {
                        levelNumber++;
                    }
                }
                else if (levelNumber == Global._userLevel + 1 && isMission == 9)
                {
                    // For example, with a 1280-wide screen and a point at x 1500, -1500 + 640 =
                    // -860, which the clamps below limit to -(1920 - 1280) = -640.
                    Global._global_map_offset_x = (int) (-mapDot.x + Screen.width/2f);
                    Global._global_map_offset_y = (int) (-mapDot.y + Screen.height/2f);

                    if (Global._global_map_offset_x > 0)
                    {
                        Global._global_map_offset_x = 0;
                    }
                    if (Global._global_map_offset_y > 0)
                    {
                        Global._global_map_offset_y = 0;
                    }
                    if (Global._global_map_offset_x < -(1920 - Screen.width))
                    {
                        Global._global_map_offset_x = -(1920 - Screen.width);
                    }
                    if (Global._global_map_offset_y < -(1080 - Screen.height))
                    {
                        Global._global_map_offset_y = -(1080 - Screen.height);
                    }
                    levelNumber++;
                }
            }
        }

        // From level 55 the whole map is centred instead; on a 1280x720 screen that gives offsets
        // of -320 and -180.
        if (Global._userLevel >= 55)
        {
            Global._global_map_offset_x = (Screen.width - 1920)/2;
            Global._global_map_offset_y = (Screen.height - 1080)/2;
        }
    }

    /// <summary>
    /// Each fog or blur area stays drawn while the next level is still inside its band; at level 12
    /// the next level is 13, so the sea, channels, quarantine and highway areas draw but the south
    /// does not.
    /// </summary>
    private void gui_GlobalMap_setDeactivatedAreas(bool isBlur)
    {
        if (Global._userLevel + 1 <= 5)
        {
            GUI.Box(new Rect(112, 732, 931, 348), string.Empty,
                !isBlur ? gstyle_common.gmf_fog_south : gstyle_common.gmf_blur_south);
        }
        if (Global._userLevel + 1 <= 15)
        {
            GUI.Box(new Rect(400, 470, 937, 538), string.Empty,
                !isBlur ? gstyle_common.gmf_fog_sea : gstyle_common.gmf_blur_sea);
        }
        if (Global._userLevel + 1 <= 25)
        {
            GUI.Box(new Rect(679, 228, 694, 516), string.Empty,
                !isBlur ? gstyle_common.gmf_fog_channels : gstyle_common.gmf_blur_channels);
        }
        if (Global._userLevel + 1 <= 35)
        {
            GUI.Box(new Rect(298, 233, 594, 447), string.Empty,
                !isBlur ? gstyle_common.gmf_fog_quarantine : gstyle_common.gmf_blur_quarantine);
        }
        if (Global._userLevel + 1 <= 45)
        {
            GUI.Box(new Rect(291, 40, 846, 399), string.Empty,
                !isBlur ? gstyle_common.gmf_fog_highway : gstyle_common.gmf_blur_highway);
        }
    }

    /// <summary>
    /// Allows a hint for any mission inside an opened band: at level 12 the next level 13 is above
    /// 5, so missions up to 15 qualify; at level 0 every clause is false.
    /// </summary>
    private bool gui_GlobalMap_canWeShowHintMission(int levelnum)
    {
        return (Global._userLevel > 0 && levelnum <= 5) ||
               (Global._userLevel + 1 > 5 && levelnum <= 15) ||
               (Global._userLevel + 1 > 15 && levelnum <= 25) ||
               (Global._userLevel + 1 > 25 && levelnum <= 35) ||
               (Global._userLevel + 1 > 35 && levelnum <= 45) ||
               (Global._userLevel + 1 > 45 && levelnum <= 55);
    }
}
