/*
 * Draws the battle-screen overlays for the mobile and desktop layouts and runs a two-step tutorial
 * that leads the player into building a Reactor. The tutorial methods chain through
 * Global.globalBus messages. The first shows a hint whose callback pre-selects the managenerator
 * card and then sends the message that invokes the second. The second starts the battle clock and,
 * at low user levels, asks for a click on a fixed tile. The show* methods read and write shared
 * Global state such as mana, the selected card and its cursor objects, wave counters and tutorial
 * flags. They use UnityEngine.GUI calls, so they must run inside an OnGUI pass, and each
 * BeginGroup is matched by an EndGroup within the same call.
 */
using System;

public partial class c_GuiCommonController : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Acts only at user level 0; at any other level nothing is shown and the next step is not sent
    /// from here. The hashtable handed to ShowTutorial carries the hint text, its vertical
    /// position, a dark backdrop, a callback, and a circular click area at (3, Screen.height-89).
    /// </summary>
    public virtual void c_GuiCommonController_tutorial_oneMoreTimeManagenerator()
    {
        if (Global._userLevel == 0)
        {
            Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new System.Collections.Hashtable {{"text", "Build another Reactor."}, {"vposition", UnityEngine.Screen.height/4-84}, {"dark", true}, {"callbackfunc", (Action)(() => {
                    
                        // Scans the battle deck for the managenerator card and makes it the
                        // current selection, as if the player had picked it. If the deck holds
                        // several such cards, each match repeats the whole reset, so the last one
                        // stays selected. With none, nothing is selected and only the next message
                        // is sent.
                        foreach (System.Collections.Hashtable card in Global._battleDeck)
                        {
                            if (Equals(card["type"], "managenerator"))
                            {
                                Global._isCurrentSelectedCard = false;
                                // The old cursor objects are destroyed before their references are
                                // overwritten below. Otherwise the previous cursors would stay in
                                // the scene with nothing pointing at them.
                                UnityEngine.Object.Destroy(Global._currentSelectedCardCursorTransparentGO);
                                UnityEngine.Object.Destroy(Global._currentSelectedCardCursorGO);
                                Global._currentSelectedCardHashtable = null;
                                Global._isCurrentSelectedCardCatapult = false;
                                Global._currentSelectedCardCatapultGO = null;
                                UnityEngine.Object.Destroy(Global._currentSelectedCardCatapultCursorGO);
                                Global._isSpellFiredWithOffsetByRow = false;
                                Global._isSpellFiredWithOffsetByCell = false;
                                // Cursor mode goes back to select and the selection hashtable is
                                // replaced only after the earlier one was cleared, so placement
                                // starts from a known state.
                                Global._GAME_CURSOR = "select";
                                Global._currentSelectedCardHashtable = card;
                                // Cursor prefabs are loaded by a name built from the card type,
                                // e.g. type managenerator loads towers_cursor_managenerator and
                                // towers_cursor_transparent_managenerator. Both spawn at the
                                // origin with z -30 and are then turned 90 degrees about the y
                                // axis.
                                Global._currentSelectedCardCursorGO = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("towers_cursor_"+card["type"]), new UnityEngine.Vector3(0, 0, -30), UnityEngine.Quaternion.identity);
                                Global._currentSelectedCardCursorTransparentGO = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("towers_cursor_transparent_"+card["type"]), new UnityEngine.Vector3(0, 0, -30), UnityEngine.Quaternion.identity);
                                Global._currentSelectedCardCursorGO.transform.Rotate(0, 90, 0);
                                Global._currentSelectedCardCursorTransparentGO.transform.Rotate(0, 90, 0);
                                // The selected flag is raised only after both cursors exist, and
                                // the selection moment is recorded as Time.time.
                                Global._isCurrentSelectedCard = true;
                                Global._currentSelectedCardTime = UnityEngine.Time.time;
                            }
                        }

                        // Sent after the loop whether or not a card was found, which moves the
                        // tutorial on to the tile-click step.
                        Global.globalBus.SendMessage("c_GuiCommonController_tutorial_oneMoreTimeManagenerator_next");
                    })},
                      {"click", new UnityScript.Lang.Array((System.Collections.IEnumerable)new[]{
                        new System.Collections.Hashtable{
                            {"rect", new UnityEngine.Rect()},
                            {"shape", "circle_iconcard"},
                            {"position", new UnityEngine.Vector2(3,UnityEngine.Screen.height-89)},
                            {"guiunderfunc", (Action)(() => {
                                // Drawn under the tutorial overlay inside the click area, 7 pixels
                                // below the top of the 89-pixel band at the screen bottom and 56
                                // pixels square. Its tooltip uses the managenerator entry's cname
                                // and descr from _fullCardsMap.
                                UnityEngine.GUI.Box(new UnityEngine.Rect(10, UnityEngine.Screen.height-89+7, 56, 56), string.Empty, Global.getCommonIconStyle("managenerator", 56));
                                Global.globalBus.SendMessage("setTooltip_t", new UnityScript.Lang.Array{new UnityEngine.Rect(10, UnityEngine.Screen.height-89+7, 56, 56),
                                                                                                       ((System.Collections.Hashtable)Global._fullCardsMap["managenerator"])["cname"],
                                                                                                       ((System.Collections.Hashtable)Global._fullCardsMap["managenerator"])["descr"]});
                            })}
                        }
                    })}});
        }
    }

    /// <summary>
    /// Second tutorial step, also reachable as a bus message. It always resets the battle-seconds
    /// counter to zero and marks the battle as running. Above user level 1 it only enables camera
    /// control and returns, so the tile prompt appears just at levels 1 and below.
    /// </summary>
    public virtual void c_GuiCommonController_tutorial_oneMoreTimeManagenerator_next()
    {
        Global._isBattleGoingRightNowSeconds = 0;
        Global._isBattleGoingRightNow = true;
        if (Global._userLevel > 1)
        {
            Global._canWeCameraControll = true;
            return;
        }
        // The prompt points at row 2, cell 7 with a bottom arrow; these values are passed as
        // strings. Its callback first hides the tutorial and then tells the game controller to
        // start the battle.
        Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new System.Collections.Hashtable {{"text", "Click on the lane to build a Reactor!"}, {"vposition", UnityEngine.Screen.height/4-84}, {"dark", false}, {"callbackfunc", (Action)(() => {
            Global.globalBus.SendMessage("gui_command_HideTutorial");
            Global.globalBus.SendMessage("c_GameController_Battle_GoStartAfterManaSetInTutorial");})},
          {"tileclick", new System.Collections.Hashtable{
                {"row", "2"},
                {"cell", "7"},
                {"arrow", "common_arrow_bottom"}
        }}});
    }

    /// <summary>
    /// Mobile battle HUD: the mana panel and break button at the top left, then the wave progress
    /// bar near the top centre. After that it delegates to menuShopHelpBlock and
    /// showBattleDeckPanelAndShopButton_mobile, both with true, and to manaFellOffFromManageneraor.
    /// </summary>
    void showRealBattleGraphicFace_mobile()
    {
        var thisCtl = this;
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(5, 5, 800, 80));
        UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, 208, 73), string.Empty, gstyle_common.mobile_realbattle_manapanel);
        UnityEngine.GUI.Label(new UnityEngine.Rect(40, 21, 208, 73), Global._system_manacount.ToString(), gstyle_common.font_arial_30_modified_center);
        // At level 0 the break button is a plain disabled box, so it cannot be clicked.
        if (Global._userLevel == 0)
        {
            UnityEngine.GUI.Box(new UnityEngine.Rect(210, 0, 92, 73), string.Empty, gstyle_common.mobile_realbattle_break_btn_disabled);
        }
        else if (UnityEngine.GUI.Button(new UnityEngine.Rect(210, 0, 92, 73), string.Empty, gstyle_common.mobile_realbattle_break_btn))
        {
            // A click puts the update controller into break selection. While
            // _isTutorial_hasUsedBreak is false it also shows a hint that does not pause, and the
            // hint's callback saves tutorial progress. The flag is set before the hint is sent, so
            // later GUI passes do not send it again.
            Global.globalBus.SendMessage("c_UpdateController_command_SetBrakeSelection");
            if (Global._isTutorial_hasUsedBreak == false)
            {
                Global._isTutorial_hasUsedBreak = true;
                Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new System.Collections.Hashtable {
                                                                                                            {"isSelect", false},
                                                                                                            {"needSetBuild", true},
                                                                                                            {"noPause", true},
                                                                                                            {"selectPos", new UnityEngine.Vector2(0, 0)},
                                                                                                            {"tutorialPos", "bottom"},
                                                                                                            {"text", "При помощи молота можно убирать ненужные башни."},
                                                                                                            {"callBack", (Action)(() => Global.globalBus.SendMessage("c_StartController_command_SaveTutorialProgress"))}});
            }
        }
        UnityEngine.GUI.EndGroup();
        // Wave progress group; the flags and the diamond below are positioned relative to it.
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(UnityEngine.Screen.width/2-160/2, 12, 337, 60));
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(0, 0, 337, 60));
        UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, 337, 52), string.Empty, gstyle_common.mobile_realbattle_progress_background);
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(38, 15, 259, 16));
        // The fill runs from the right edge: with w = current*259/max, the clip group starts at
        // 259-w and is w wide. The full-length foreground is shifted left by that same amount, so
        // only its right-hand w pixels show. For example, 50 of 200 gives w about 64, a group from
        // x 195 and a box at -195.
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(259-Global._currentOutGoingNpcsFromWavesScreen*259/Global._maxNpcsInWaves, 0, Global._currentOutGoingNpcsFromWavesScreen*259/Global._maxNpcsInWaves, 16));
        UnityEngine.GUI.Box(new UnityEngine.Rect(-(259-Global._currentOutGoingNpcsFromWavesScreen*259/Global._maxNpcsInWaves), 0, 259, 16), string.Empty, gstyle_common.mobile_realbattle_progress_foreground);
        UnityEngine.GUI.EndGroup();
        UnityEngine.GUI.EndGroup();
        UnityEngine.GUI.EndGroup();
        
        // Flags and the diamond share one mapping over 254 pixels from x 284. The diamond follows
        // outgoing NPCs leftwards and reaches each flag when the count hits that flag's value.
        // E.g. with max 200, a flag at 100 sits at x 157, and with no NPCs out the diamond starts
        // at 284.
        foreach (int i in Global._flagsWaves)
        {
            UnityEngine.GUI.Box(new UnityEngine.Rect(284-i*254/Global._maxNpcsInWaves, 7, 23, 25), string.Empty, gstyle_common.battle_flag);
        }
        UnityEngine.GUI.Box(new UnityEngine.Rect(284-Global._currentOutGoingNpcsFromWavesScreen*254/Global._maxNpcsInWaves, 10, 25, 22), string.Empty, gstyle_common.battle_diamond);

        UnityEngine.GUI.EndGroup();
        // Called after the last EndGroup, so these draw in screen coordinates; true is passed here
        // and false from the deck-building screen.
        thisCtl.menuShopHelpBlock(true);
        thisCtl.showBattleDeckPanelAndShopButton_mobile(true);
        thisCtl.manaFellOffFromManageneraor();
    }

    /// <summary>
    /// Mobile deck-building screen: a title bar, a scrollable grid of every card, a play button,
    /// and the shared deck panel and shop block, both called with false.
    /// </summary>
    void showGenerateDeckBattleGraphicFace_mobile()
    {
        var thisCtl = this;
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(UnityEngine.Screen.width/2-160, 5, 453, 73));
        UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, 453, 73), string.Empty, gstyle_common.mobile_realbattle_screennamepanel);
        UnityEngine.GUI.Label(new UnityEngine.Rect(0, 18, 453, 73), "СОБЕРИТЕ КОЛОДУ!", gstyle_common.font_arial_30_modified_center);
        UnityEngine.GUI.EndGroup();

        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(20, 84, 650, 440));
        UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, 650, 424), string.Empty, gstyle_common.mobile_realbattle_gendeck_back);
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(48, 13, 565, 379));
        // The 565x379 group clips the view, and the 565x1000 inner group is moved by
        // _deck_offset_x and _deck_offset_y, which scrolls the grid.
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(Global._deck_offset_x, Global._deck_offset_y, 565, 1000));
        var i = 0;
        var j = 0;
        // Cards fill a grid of 111-pixel cells; i is the column and j the row.
        foreach (System.Collections.Hashtable card in Global._battleDeckWithAllCards)
        {
            UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(i*111, 7+j*111, 107, 107));
            var debugType = string.Empty;
            // The icon style name is prefixed by card type. A card type other than tower or spell
            // gets no prefix, and its icon is looked up by the bare type.
            if (Equals(card["cardtype"], "tower"))
            {
                debugType = "towers_icons_mobile_";
            }
            else if (Equals(card["cardtype"], "spell"))
            {
                debugType = "spells_icons_mobile_";
            }
            UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, 107, 107), string.Empty, Global.getCommonIconStyle(debugType + card["type"], 107));
            // manacost is cast to string, so each card entry must store it as a string.
            Global.GUILabelStroke(new UnityEngine.Rect(65, 76, 60, 25), (string)card["manacost"], gstyle_common.font_arial_14_bold_left_s, gstyle_common.font_arial_14_bold_left);
            // A card is selectable only when it is not already in _battleDeckHash and the deck has
            // fewer cards than _systemSLOTS. On top of that, its avaible value must be "1" with
            // the card listed in _battleRightDeck, or be "2" regardless of that list.
            if ((!Global._battleDeckHash.ContainsKey(card["type"]) && Global._battleRightDeck.ContainsKey(card["type"]) && Equals(((System.Collections.Hashtable)Global._fullCardsMap[card["type"]])["avaible"], "1") && Global._battleDeck.length < Global._systemSLOTS)
                || (!Global._battleDeckHash.ContainsKey(card["type"]) && Equals(((System.Collections.Hashtable)Global._fullCardsMap[card["type"]])["avaible"], "2") && Global._battleDeck.length < Global._systemSLOTS))
            {
                // An invisible button over the whole cell sends this card's hashtable in
                // c_GameController_Battle_command_SetBattleCard.
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, 0, 107, 107), string.Empty, gstyle_common.emptystyle))
				{
                    Global.globalBus.SendMessage("c_GameController_Battle_command_SetBattleCard", card);
				}
			}
            else if (!Global._battleRightDeck.ContainsKey(card["type"]) && !Equals(((System.Collections.Hashtable)Global._fullCardsMap[card["type"]])["avaible"], "2"))
            {
                // Locked overlay for a card missing from _battleRightDeck whose avaible value
                // isn't "2". Anything else that failed the first test, such as a card already in
                // the deck or any card once all slots are full, gets the disabled pane.
                UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, 107, 107), string.Empty, gstyle_common.mobile_realbattle_cardlocked);
            }
            else
            {
                UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, 107, 107), string.Empty, gstyle_common.battle_cardone_disablepane);
            }
            UnityEngine.GUI.EndGroup();
            // The column wraps after index 4, so each row holds five cards. i runs 0 to 4, giving
            // x 0 to 444, and the last cell ends at 551 within the 565-pixel view. j advances once
            // per five cards.
            if (i > 3)
            {
                i = 0;
                j++;
            }
            else
            {
                i++;
            }
        }
        UnityEngine.GUI.EndGroup();
        UnityEngine.GUI.EndGroup();

        // Still inside the panel group at 20,84, so the play button sits at 275,444 on screen.
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(255, 360, 146, 73));
        // Play is enabled only when the deck has at least one card and
        // weHaveManageneratorAndBattleTowerInDeck returns true; otherwise a disabled box is drawn.
        // The label is drawn on top in both cases.
        if (Global._battleDeck.length > 0 && thisCtl.weHaveManageneratorAndBattleTowerInDeck())
        {
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(0, 0, 146, 73), string.Empty, gstyle_common.mobile_realbattle_menu_btn))
                {
                    Global._playUI("sound_ui_click");
                    Global.globalBus.SendMessage("c_GameController_Battle_command_LetStartRealBattleWithDeck");
                }
        }
        else
        {
            UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, 146, 73), string.Empty, gstyle_common.mobile_realbattle_menu_btn_disabled);
        }
        UnityEngine.GUI.Label(new UnityEngine.Rect(0, 18, 146, 73), "ИГРАТЬ!", gstyle_common.font_arial_30_modified_center);
        UnityEngine.GUI.EndGroup();

        UnityEngine.GUI.EndGroup();

        // Called after the panel group closes, so it draws in screen space.
        thisCtl.showBattleDeckPanelAndShopButton_mobile(false);
        thisCtl.menuShopHelpBlock(false);
    }



    /// <summary>
    /// Desktop battle HUD: optional life-hint overlays and dead-mob drops, the player panel at the
    /// top left, the wave timer near the top centre and the enemy panel at the top right. The
    /// action buttons go at the bottom right, followed by showBattleDeckPanelAndShopButton and
    /// manaFellOffFromManageneraor.
    /// </summary>
    void showRealBattleGraphicFace()
    {
        var thisCtl = this;
        if (Global._is_life_hints_on_screen) thisCtl._some_gui_life_hints();
        if (Global._is_life_hints_on_screen_enemy) thisCtl._some_gui_life_hints_enemy();
        thisCtl.dropFellOffFromDeadMobs();
        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(0,0,282,109));
	        // The avatar is drawn before the frame, so the frame's artwork lies over it.
	        UnityEngine.GUI.Box(new UnityEngine.Rect(22,9,65,65), string.Empty, Global.getCommonIconStyleNoSqare("small_" + Global._selectedProfileAvatar, 65, 65));
	        UnityEngine.GUI.Box(new UnityEngine.Rect(0,0,282,109), string.Empty, gstyle_common.rw_rbf_player_back);
			UnityEngine.GUI.Label(new UnityEngine.Rect(132,43,100,20), Global._makeShortDigit(Global._system_manacount), gstyle_common.f_ar_12_l_yellowtitle);
            thisCtl.setTooltip(new UnityEngine.Rect(108,40,55,20), "Neonium ("+Global._system_manacount.ToString()+")", "Used to the build of the towers, for repair of damaged towers and units.");
			// Shown as _userCurrentLevel+1, so level 0 reads as 1.
			UnityEngine.GUI.Label(new UnityEngine.Rect(88,9,30,30), (Global._userCurrentLevel+1).ToString(), gstyle_common.f_ar_14_c_brown);
			UnityEngine.GUI.Label(new UnityEngine.Rect(130,11,110,20), Global._selectedProfileName, gstyle_common.f_ar_12_l_yellowtitle);
        UnityEngine.GUI.EndGroup();

        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(UnityEngine.Screen.width/2-105+3, 0, 209, 52));
            UnityEngine.GUI.Box(new UnityEngine.Rect(0,0,209,52), string.Empty, gstyle_common.rw_rbf_levelprogress_back);
            // The timer fill grows with _nextTimeToNewWaveCUR over _nextTimeToNewWaveMAX across
            // 139 pixels, e.g. CUR 15 of MAX 30 gives about 69 pixels.
            UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(31, 11, Global._nextTimeToNewWaveCUR*139/Global._nextTimeToNewWaveMAX, 8));
                UnityEngine.GUI.Box(new UnityEngine.Rect(0, 0, 139, 8), string.Empty, gstyle_common.rw_rbf_levelprogress_fill);
            UnityEngine.GUI.EndGroup();
			// While the countdown runs, the label shows the remaining whole seconds through
			// seconds2DHMS; e.g. MAX 30 and CUR 12.4 floor 17.6 to 17. Once CUR reaches MAX it
			// shows the wave count. A wave number of -1 blanks it in every case.
			string attack = "Wave "+Global._battle_WAVENUM.ToString()+"/"+Global._battle_GLBWAVENUM.ToString();
			if (!(Global._nextTimeToNewWaveCUR >= Global._nextTimeToNewWaveMAX))
			{
				attack = "Attack in " + Global.seconds2DHMS(UnityEngine.Mathf.FloorToInt(Global._nextTimeToNewWaveMAX-Global._nextTimeToNewWaveCUR), ":", true);
			}
			if (Global._battle_WAVENUM.ToString() == "-1")
			{
				attack = string.Empty;
			}
            UnityEngine.GUI.Label(new UnityEngine.Rect(0,30,200,25), attack, gstyle_common.f_ar_12_c_yellowtitle);
        UnityEngine.GUI.EndGroup();

        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(UnityEngine.Screen.width-282, 0, 282, 109));
            // Enemy type and level come from the mission text for the current level, keyed by its
            // string form. The display name comes from _briefing_enemy_npcs, with a fixed fallback
            // when the type is absent, and the type also names the enemy icon style.
            string xnpctype = (string)((System.Collections.Hashtable)Global._system_MissionsTexts[Global._userCurrentLevel.ToString()])["enemy"];
            string xlevel = (string)((System.Collections.Hashtable)Global._system_MissionsTexts[Global._userCurrentLevel.ToString()])["level"];
            string xname = (string)(Global._briefing_enemy_npcs.ContainsKey(xnpctype) ? Global._briefing_enemy_npcs[xnpctype] : "Lorem Ipsum");

            UnityEngine.GUI.Box(new UnityEngine.Rect(195,9,65,65), string.Empty, Global.getCommonIconStyleNoSqare(xnpctype, 65, 65));
            UnityEngine.GUI.Box(new UnityEngine.Rect(0,0,282,109), string.Empty, gstyle_common.rw_rbf_enemy_back);
			UnityEngine.GUI.Label(new UnityEngine.Rect(164,9,30,30), xlevel, gstyle_common.f_ar_14_c_brown);
			UnityEngine.GUI.Label(new UnityEngine.Rect(15,11,137,20), xname, gstyle_common.f_ar_12_r_yellowtitle);
        UnityEngine.GUI.EndGroup();

        UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(UnityEngine.Screen.width-128, UnityEngine.Screen.height-233, 128, 233));
            UnityEngine.GUI.Box(new UnityEngine.Rect(0,0,128,233), string.Empty, gstyle_common.rw_rbf_actions_back);
            UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(41, 147, 82, 82));

                // Clear cursor: drops the selected card, destroys its cursor objects and the
                // catapult cursor, and returns to select mode.
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(0,0,40,40), string.Empty, gstyle_common.rw_rbf_button_select_n))
                {
                    Global._playUI("sound_ui_click");
                    Global._isCurrentSelectedCard = false;
                    UnityEngine.Object.Destroy(Global._currentSelectedCardCursorTransparentGO);
                    UnityEngine.Object.Destroy(Global._currentSelectedCardCursorGO);
                    Global._currentSelectedCardHashtable = null;
                    Global._isCurrentSelectedCardCatapult = false;
                    Global._currentSelectedCardCatapultGO = null;
                    UnityEngine.Object.Destroy(Global._currentSelectedCardCatapultCursorGO);
                    Global._GAME_CURSOR = "select";
                }
                // Tooltip rectangles add up the offsets of the enclosing groups
                // (Screen.width-128+41 and so on) so they land over each button in screen space.
                // Moving either group means changing these sums too.
                thisCtl.setTooltip(new UnityEngine.Rect(UnityEngine.Screen.width-128+41,UnityEngine.Screen.height-233+147,40,40), "Clear cursor (E)", "Resets the cursor to the selection mode.");

                // Destroy works only above user level 1. It clears the selection like the clear
                // button, switches the update controller to break selection and sets the cursor to
                // break.
                if (Global._userLevel > 1)
                {
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(42,0,40,40), string.Empty, gstyle_common.rw_rbf_button_destroy_n))
                    {
                        Global._isCurrentSelectedCard = false;
                        UnityEngine.Object.Destroy(Global._currentSelectedCardCursorTransparentGO);
                        UnityEngine.Object.Destroy(Global._currentSelectedCardCursorGO);
                        Global._currentSelectedCardHashtable = null;
                        Global._isCurrentSelectedCardCatapult = false;
                        Global._currentSelectedCardCatapultGO = null;
                        UnityEngine.Object.Destroy(Global._currentSelectedCardCatapultCursorGO);
                        Global.globalBus.SendMessage("c_UpdateController_command_SetBrakeSelection");
                        Global._GAME_CURSOR = "break";
                    }
                }
                else
                {
                    UnityEngine.GUI.Box(new UnityEngine.Rect(42,0,40,40), string.Empty, gstyle_common.rw_rbf_button_destroy_d);
                }
                thisCtl.setTooltip(new UnityEngine.Rect(UnityEngine.Screen.width-128+41+42,UnityEngine.Screen.height-233+147,40,40), "Delete", "Removes the selected constructions from the battlefield. Returns the Troops to the deck.");

                // repairMode only shapes the tooltip text, while _isEnoughMoneyForRepairing is
                // written to Global. The button works when mana covers _REPAIR_COST and either the
                // level is above 0 or, at level 0 or below, _tutorial_activate_repair is set.
                var repairMode = false;
                if ((Global._system_manacount >= Global._REPAIR_COST && Global._userLevel > 0)
                    || (Global._userLevel <= 0 && Global._tutorial_activate_repair && Global._system_manacount >= Global._REPAIR_COST))
                {
                    Global._isEnoughMoneyForRepairing = true;
                    repairMode = true;
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(0,42,40,40), string.Empty, gstyle_common.rw_rbf_button_repair_n))
                    {
                        Global._playUI("sound_ui_click");
                        Global._isCurrentSelectedCard = false;
                        UnityEngine.Object.Destroy(Global._currentSelectedCardCursorTransparentGO);
                        UnityEngine.Object.Destroy(Global._currentSelectedCardCursorGO);
                        Global._currentSelectedCardHashtable = null;
                        Global._isCurrentSelectedCardCatapult = false;
                        Global._currentSelectedCardCatapultGO = null;
                        UnityEngine.Object.Destroy(Global._currentSelectedCardCatapultCursorGO);
                        Global.globalBus.SendMessage("c_UpdateController_command_SetRepairSelection");
                        Global._GAME_CURSOR = "repair";
                    }
                }
                else
                {
                    // At level 0 or below with enough mana but the tutorial flag off, the button
                    // stays disabled yet both flags become true, so the tooltip shows no shortage
                    // warning. With too little mana both become false.
                    if (Global._userLevel <= 0 && Global._system_manacount >= Global._REPAIR_COST)
                    {
                        repairMode = true;
                        Global._isEnoughMoneyForRepairing = true;
                    }
                    else
                    {
                        repairMode = false;
                        Global._isEnoughMoneyForRepairing = false;
                    }
                    UnityEngine.GUI.Box(new UnityEngine.Rect(0,42,40,40), string.Empty, gstyle_common.rw_rbf_button_repair_d);
                }
				// When repairMode is false, the description gets two line breaks and the shortage
				// text is passed as the last argument.
				thisCtl.setTooltipWithCooldownTick(new UnityEngine.Rect(UnityEngine.Screen.width-128+41,UnityEngine.Screen.height-233+147+42,40,40), "Repair (R)", "You can restore "+Global._REPAIR_HEALTH+" strength to a unit or a tower for "+Global._REPAIR_COST+" neonium."+(repairMode ? string.Empty : "\n\n"), repairMode ? string.Empty : "Insufficient neonium!");

                if (Global._userLevel > 1)
                {
                    // GUI.Button is evaluated first, so a click while _isBattleGoingRightNow is
                    // false is used up and does nothing. A counted click pauses the game and
                    // switches the interface to Getaway.
                    if (UnityEngine.GUI.Button(new UnityEngine.Rect(42,42,40,40), string.Empty, gstyle_common.rw_rbf_button_getaway_n) && Global._isBattleGoingRightNow)
                    {
                        Global._playUI("sound_ui_click");
                        Global.globalBus.SendMessage("c_GameController_Base_command_setGamePauseInBattleMode");
                        Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "Getaway");
                    }
                }
                else
                {
                    UnityEngine.GUI.Box(new UnityEngine.Rect(42,42,40,40), string.Empty, gstyle_common.rw_rbf_button_getaway_d);
                }
                thisCtl.setTooltip(new UnityEngine.Rect(UnityEngine.Screen.width-128+41+42,UnityEngine.Screen.height-233+147+42,40,40), "Retreat", "Retreat from the battlefield. Resources and battle cards used will be lost.");
            UnityEngine.GUI.EndGroup();
            // Drawn inside the 128x233 actions group, so its coordinates are relative to that
            // corner panel.
            thisCtl.gui_common_utilitybtn();
        UnityEngine.GUI.EndGroup();

        // Called with true after all groups close, so it draws in screen space.
        thisCtl.showBattleDeckPanelAndShopButton(true);
        thisCtl.manaFellOffFromManageneraor();
    }
}
