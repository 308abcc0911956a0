/*
 * Draws two Unity immediate-mode GUI screens: the pre-battle deck builder and the main menu with
 * its background. The deck screen walks every card Hashtable in Global._battleDeckWithAllCards and
 * skips hidden types. It lays out 20 cards per page in a five-column grid and gives each card one
 * of three looks: selectable, locked until a level, or shown but not selectable. Clicks are not
 * handled here; they are sent as named messages on Global.globalBus, with the shared Global fields
 * updated alongside. The page count is recomputed at the end of each pass from the visible cards,
 * so the arrows and "Page x of y" label use the value from the previous pass.
 */
using UnityEngine;
using System;
using System.Collections;

public partial class c_GuiCommonController : MonoBehaviour {
	
    /// <summary>
    /// Every child Rect inside a BeginGroup is relative to that group, so card contents are placed
    /// from the top-left corner of their own 70x140 cell.
    /// </summary>
    private void showGenerateDeckBattleGraphicFace() {
		// RESET SHOP BUTTONS
		gui_common_shoppanel();
		
		//-------------------------------------------------------------------------------------------
        GUI.BeginGroup(new Rect(0, (float)4, 412, 471));
		GUI.Box(new Rect(0, 0, 412, 471), string.Empty, gstyle_common.rw_maf_back);
		GUI.Label(new Rect(0, 7, 412, 35), "Prepare your deck!", gstyle_common.f_ar_18_c_yellowtitle);
        // shopPAGE is zero-based and gets 1 added for display; shopTOTALPAGE here is the value
        // computed at the end of the previous pass.
        GUI.Label(new Rect(5, 398, 412, 25), "Page " + (Global.shopPAGE + 1) + " of " + Global.shopTOTALPAGE, gstyle_common.f_ar_16_c_yellowtitle);
		
		// NEXT PREVISION PAGE 
		if (Global.shopTOTALPAGE > 1) {
			// The left arrow wraps around: on page 0 it jumps to the last page.
			if (GUI.Button(new Rect(4, 191, 29, 69), string.Empty, gstyle_common.rw_maf_btn_left_n)) {
				Global._playUI("sound_ui_click");
				if (Global.shopPAGE > 0) { Global.shopPAGE -= 1; } else { Global.shopPAGE = Global.shopTOTALPAGE - 1; }
			}
			if (GUI.Button(new Rect(386, 191, 29, 69), string.Empty, gstyle_common.rw_maf_btn_right_n)) {
				Global._playUI("sound_ui_click");
				// The right arrow wraps from the last page back to page 0.
				if (Global.shopPAGE + 1 < Global.shopTOTALPAGE) { Global.shopPAGE += 1; } else { Global.shopPAGE = 0; }
			}
		} else {
			// With one page, only non-clickable disabled arrow boxes are drawn.
			GUI.Box(new Rect(4, 191, 29, 69), string.Empty, gstyle_common.rw_maf_btn_left_d);
			GUI.Box(new Rect(386, 191, 29, 69), string.Empty, gstyle_common.rw_maf_btn_right_d);			
		}

		// xcur and ycur are grid coordinates for cards drawn on this page; totalcards counts every
		// visible card, drawn or not, and drives both paging and the page total.
		int xcur = 0, ycur = 0, totalcards = 0;
		foreach (Hashtable obj in Global._battleDeckWithAllCards) {
			if (Global._isHiddenCards((string)obj["type"]) == false) {
	
				// Only visible cards whose index is in the current page window are drawn; on page
				// 1 that is indices 20 through 39.
				if (totalcards >= Global.shopPAGE * 20 && totalcards < (Global.shopPAGE + 1) * 20) {
					// Unit-priced cards look up a count under the key "unit:" plus the card type;
					// other cards use their pricetype string directly as the money key.
					int havemoney = Global._get_count_of_money_by_type((string)(((string)obj["pricetype"] == "unit") ? obj["pricetype"]+":"+obj["type"] : obj["pricetype"]));
		
					string price_manacost = (string)obj["manacost"];
					
					if ((string)obj["pricetype"] == "unit") {
						// For unit-priced cards the displayed price is replaced by the owned
						// count, so manacost is not used for them.
						price_manacost = Global._get_count_of_money_by_type((string)(obj["pricetype"] + ":" + obj["type"])).ToString();
					}

					// Any cardtype that is neither "spell" nor "unit" gets a tower icon name.
					string iconrefers = ((string)obj["cardtype"] == "spell") 
                                        ? "spells_icons_" + obj["type"] 
                                        : (((string)obj["cardtype"] == "unit") ? "npc_icons_" + obj["type"] : "towers_icons_" + obj["type"]);
					
					
					// START
                    GUI.BeginGroup(new Rect(42 + xcur * (58 + 8), 47 + ycur * (66 + 20), 70, 140));
					GUI.Box(new Rect(7, 5, 56, 56), string.Empty, Global.getCommonIconStyle(iconrefers, 56));
					
					// TOOLTIP
					setTooltip(new Rect(42 + xcur * (58 + 8) + 7, 72 + ycur * (66 + 20) + 5, 56, 56), (string)obj["cname"], (string)obj["descr"]);
					
					// CARD
					bool isShowSubIcon = true;
					// && binds tighter than ||, so a card is selectable when it is not already in
					// the battle deck and the deck is below _systemSLOTS, and either it is in
					// _battleRightDeck with avaible "1" or "3", or it has avaible "2" whether or
					// not it is in _battleRightDeck.
					if (!Global._battleDeckHash.ContainsKey(obj["type"]) && Global._battleRightDeck.ContainsKey(obj["type"]) 
                        && (((string)obj["avaible"] == "1" || (string)obj["avaible"] == "3") && Global._battleDeck.length < Global._systemSLOTS)
                        || !Global._battleDeckHash.ContainsKey(obj["type"]) && (string)obj["avaible"] == "2" && Global._battleDeck.length < Global._systemSLOTS) {					
						
						if ((string)obj["pricetype"] == "unit") {
							
							// A unit-priced card with a count of zero gets a Buy button instead of
							// the select button.
							if (havemoney > 0) {
								if (GUI.Button(new Rect(11, 9, 48, 48), string.Empty, gstyle_common.rw_rbf_card_btn_hover)) {
									Global._playUI("sound_ui_card_select");
									// The whole card Hashtable is sent to the battle controller,
									// which adds it to the deck.
									Global.globalBus.SendMessage("c_GameController_Battle_command_SetBattleCard", obj);
								}
								
								GUI.Box(new Rect(7, 63, 56, 22), string.Empty, Global._shop_get_card_price_style(obj, gstyle_common, false));
								GUI.Label(new Rect(4, 67, 60, 25), Global._makeShortDigitAll(havemoney), gstyle_common.f_ar_12_c_green);	
							} else {
								if (GUI.Button(new Rect(0, 59, 69, 29), string.Empty, gstyle_common.rw_maf_btn_buy_n)) {
									Global._playUI("sound_ui_click");
									// Opens the shop and sets its current tab to the card's
									// shoptype so the matching tab shows.
									Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "Shop");
                                    Global._shopTabsCurrent = (string)obj["shoptype"];
								}
								
								GUI.Label(new Rect(0, 66, 69, 29), "Buy", gstyle_common.f_ar_14_c_brownbutton);	
							}
							
						} else {
							if (GUI.Button(new Rect(11, 9, 48, 48), string.Empty, gstyle_common.rw_rbf_card_btn_hover)) {
								Global._playUI("sound_ui_card_select");
								Global.globalBus.SendMessage("c_GameController_Battle_command_SetBattleCard", obj);
							}

							GUI.Box(new Rect(7, 63, 56, 22), string.Empty, Global._shop_get_card_price_style(obj, gstyle_common, false));
							// manacost must be an integer string here, otherwise int.Parse throws
							// and the GUI pass stops.
							GUI.Label(new Rect(13, 67, 60, 25), Global._makeShortDigitAll(int.Parse(price_manacost)), gstyle_common.f_ar_12_c_yellowtitle);	
						}
						
						
					// IF BLOCKED
					} else if (!Global._battleRightDeck.ContainsKey(obj["type"])) {
						// A card that is not in _battleRightDeck and fails the selectable test is
						// locked: the type sub-icon is hidden and the lvlopen value is shown above
						// the word "level".
						isShowSubIcon = false;
						GUI.Box(new Rect(3, 0, 66, 86), string.Empty, gstyle_common.rw_maf_card_locked);
						
						string levelcaption = (string)obj["lvlopen"];
						
						GUI.Label(new Rect(3, 28, 66, 25), levelcaption, gstyle_common.f_ar_16_c_yellowtitle);	
						GUI.Label(new Rect(1, 44, 66, 25), "level", gstyle_common.f_ar_14_c_yellowtitle);	
					
						
					// OTHER CASE OF THESE CARDS
					} else {
						// This branch covers cards in _battleRightDeck that cannot be picked,
						// because they are already in the deck, the slots are full, or avaible is
						// not "1" or "3".
						if ((string)obj["pricetype"] == "unit") {
							
							if (havemoney > 0) {
								// The cooldown box takes the place of the button, so the card is
								// shown but cannot be clicked.
								GUI.Box(new Rect(11, 9, 48, 48), string.Empty, gstyle_common.rw_rbf_card_cooldown);
								GUI.Box(new Rect(7, 63, 56, 22), string.Empty, Global._shop_get_card_price_style(obj, gstyle_common, false));
								GUI.Label(new Rect(4, 67, 60, 25), Global._makeShortDigitAll(havemoney), gstyle_common.f_ar_12_c_green);	
							} else {
								if (GUI.Button(new Rect(0, 59, 69, 29), string.Empty, gstyle_common.rw_maf_btn_buy_n)) {
									Global._playUI("sound_ui_click");
									Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "Shop");
                                    Global._shopTabsCurrent = (string)obj["shoptype"];
								}
								
								GUI.Label(new Rect(0, 66, 69, 29), "Buy", gstyle_common.f_ar_14_c_brownbutton);	
							}

						
						} else if ((string)obj["avaible"] == "0") {
							// A card with avaible "0" shows only a Buy button that opens its shop
							// tab.
							if (GUI.Button(new Rect(0, 59, 69, 29), string.Empty, gstyle_common.rw_maf_btn_buy_n)) {
								Global._playUI("sound_ui_click");
								Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "Shop");
                                Global._shopTabsCurrent = (string)obj["shoptype"];
							}
							
							GUI.Label(new Rect(0, 66, 69, 29), "Buy", gstyle_common.f_ar_14_c_brownbutton);	
						
						} else {
							
							GUI.Box(new Rect(11, 9, 48, 48), string.Empty, gstyle_common.rw_rbf_card_cooldown);
							GUI.Box(new Rect(7, 63, 56, 22), string.Empty, Global._shop_get_card_price_style(obj, gstyle_common, false));
							// The cost turns red when the owned amount of its currency is below
							// the cost.
							GUI.Label(new Rect(13, 67, 60, 25), Global._makeShortDigitAll(int.Parse(price_manacost)), (havemoney < int.Parse(price_manacost)) ? gstyle_common.f_ar_12_c_red : gstyle_common.f_ar_12_c_yellowtitle);
							
						}
					}

					if (isShowSubIcon) {
						GUI.Box(new Rect(7, 45, 16, 16), string.Empty, Global._cardtypesubicon(obj));
					}
					
					// END
                    GUI.EndGroup();	
					
					// Columns run from 0 to 4 and then wrap to a new row; each cell steps 66 px
					// across and 86 px down.
					if (xcur >= 4) { xcur = 0; ycur += 1; } else { xcur += 1; }
				}
				
				totalcards += 1;
			}
		}
		
		// Ceiling division: totalcards / 20 is integer division before Floor, so 45 cards gives 2
		// + 1 = 3 pages and 40 cards gives 2.
		if (totalcards % 20 != 0) { 
			Global.shopTOTALPAGE = (int) (Mathf.Floor(totalcards / 20) + 1); 
		} else { 
			Global.shopTOTALPAGE = (int) Mathf.Floor(totalcards / 20);
		}
		
		// With no visible cards the total is forced to 1, so the label reads "Page 1 of 1" and the
		// arrows stay disabled.
		if (Global.shopTOTALPAGE == 0) { Global.shopTOTALPAGE = 1; }
		
		// NAV BUTTON
		if (GUI.Button(new Rect(152, 423, 115, 43), string.Empty, gstyle_common.rw_button_normal)) {
			Global._playUI("sound_ui_click");
			// Battle starts only with a non-empty deck that also passes
			// weHaveManageneratorAndBattleTowerInDeck; otherwise an explanation message is shown.
			if (Global._battleDeck.length > 0 && weHaveManageneratorAndBattleTowerInDeck()) {
				Global.globalBus.SendMessage("c_GameController_Battle_command_LetStartRealBattleWithDeck");
			} else {
				Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "TellNoBattleAbout");
			}
		}
		GUI.Label(new Rect(152, 433, 115, 43), "Battle!", gstyle_common.f_ar_21_c_brownbutton);	
		GUI.EndGroup();
		//-------------------------------------------------------------------------------------------
		
		// CREDIT PANELS
		GUI.BeginGroup(new Rect(Screen.width - 163, 0, 163, 57));
		GUI.Box(new Rect(0, 0, 163, 57), string.Empty, gstyle_common.rw_gmf_money_panel);
		// Zero or negative credits show an empty label.
		GUI.Label(new Rect(83, 10, 52, 13), (Global._systemCredits <= 0) ? string.Empty : Global._makeShortDigit(Global._systemCredits), gstyle_common.f_ar_14_c_yellowtitle);	
        setTooltip(new Rect(Screen.width - 118, 9, 173, 37), "Credits (" + Global._systemCredits + ")", "Earned in battle. You can buy new combat cards in the shop with them.");
        GUI.EndGroup();
		
		
		// The battle deck panel is drawn after the main group so it appears on top of it.
		showBattleDeckPanelAndShopButton(false);
    }
    /// <summary>
    /// Draws only the full-screen menu background with no controls.
    /// </summary>
    private void showBaseBackGraphicFace() {
		// BACKGROUND BASE
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, gstyle_common.new_menu_background);
	}

    /// <summary>
    /// Main menu: the full-screen background, five stacked buttons with text labels drawn over them
    /// 10 px lower, then the logo.
    /// </summary>
    private void showBaseGraphicFace() {
		// BACKGROUND BASE
		GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty, gstyle_common.new_menu_background);

		GUI.Label(new Rect(Screen.width - 111, Screen.height - 27, 100, 15), "Version 1.0.1", gstyle_common.f_ar_16_l_beigesimple);	
		
		// BUTTONS BLOCK
		GUI.BeginGroup(new Rect(83, 146, 256, 329));
		
		// BUTTON 1
		if (GUI.Button(new Rect(0, 0, 256, 58), string.Empty, gstyle_common.rw_menu_button)) {
			Global._playUI("sound_ui_click");
			// The name "ccccccc" or an empty name counts as having no profile: the comics flag is
			// set, the name copy is cleared for the placeholder, and profile creation is opened
			// over the profile list.
			if (Global._selectedProfileName == "ccccccc" || Global._selectedProfileName == string.Empty) {
                Global._letStartWithComics = true;
				Global._selectedProfileName_Copy = (Global._selectedProfileName != "ccccccc") ? Global._selectedProfileName : string.Empty;
				Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "ProfileList");
				Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "ProfileCreate");
			} else {
				// A level 0 user goes to the first comics screen instead of the global map.
				if (Global._userLevel == 0) {
					Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "None");
					Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "Comics1");
				} else {
					Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
					Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "GlobalMap");
				}					
			}
		}
		GUI.Label(new Rect(0, 10, 256, 58), "Play", gstyle_common.f_ar_30_c_brownbutton);	
		
		// BUTTON 2
		if (GUI.Button(new Rect(0, 68, 256, 58), string.Empty, gstyle_common.rw_menu_button)) {
			Global._playUI("sound_ui_click");
            Global._letStartWithComics = false;
			// Restores the loaded profile number and reads its name; the number must parse as an
			// integer index into _profiles.
			Global._selectedProfileNum = Global._selectedProfileNumLoaded;
			Global._selectedProfileName = (string)((Hashtable)Global._profiles[int.Parse(Global._selectedProfileNum)])["name"];
			Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "ProfileList");
		}
		GUI.Label(new Rect(0, 78, 256, 58), "Profiles", gstyle_common.f_ar_30_c_brownbutton);	
		
		// BUTTON 3
		if (GUI.Button(new Rect(0, 136, 256, 58), string.Empty, gstyle_common.rw_menu_button)) {
			Global._playUI("sound_ui_click");
			// Volumes are set to 0 for switched-off sound or music before the options dialog reads
			// them.
			if (!Global._isSoundOn) { Global._options_sound_volume = 0; }
			if (!Global._isMusicOn) { Global._options_music_volume = 0; }
			Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "Options");
		}
		GUI.Label(new Rect(0, 146, 256, 58), "Settings", gstyle_common.f_ar_30_c_brownbutton);	
		
		// BUTTON 4
		if (GUI.Button(new Rect(0, 204, 256, 58), string.Empty, gstyle_common.rw_menu_button)) {
			Global._playUI("sound_ui_click");
			// The credits scroll starts 10 px above the bottom of the screen.
			Global._creditRotatorY = Screen.height - 10;
			Global._is_CreditRotating = true;
			Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "Credits");
		}
		GUI.Label(new Rect(0, 215, 256, 58), "Credits", gstyle_common.f_ar_30_c_brownbutton);	
		
		// BUTTON 5
		if (GUI.Button(new Rect(0, 271, 256, 58), string.Empty, gstyle_common.rw_menu_button)) {
			Global._playUI("sound_ui_click");
			Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "ExitToSystemAsk");
		}
		GUI.Label(new Rect(0, 281, 256, 58), "Exit", gstyle_common.f_ar_30_c_brownbutton);	
		
		GUI.EndGroup();
		
		// The logo is drawn last, so it sits above the background in the top-left corner.
		GUI.Box(new Rect(0, 0, 440, 141), string.Empty, gstyle_common.rw_menu_logo);
	}
}
