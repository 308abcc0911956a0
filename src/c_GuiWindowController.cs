/*
 * Draws the game's modal windows (shop, encyclopedia, profile list, briefing, mission description,
 * new card or enemy notice and pause menu) with Unity's immediate-mode GUI on every OnGUI pass.
 * Windows are switched by sending c_GuiWindowController_command_SetInterface a window name over
 * Global.globalBus, from other components or from this class's own buttons; that method stores the
 * choice, locks or unlocks the window interface and pauses or resumes a running battle. OnGUI
 * dispatches on the stored choice to one draw method, which reads and writes shared Global state
 * and sends further bus messages for purchases, battles and dialogs. Hovered items feed a dwell
 * timer through setTooltip_w while drawing, and OnGUI then draws the tooltip on top and clears its
 * per-frame extra line. Drawing needs the three style controllers that Start looks up by object
 * name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable()]
public class c_GuiWindowController : MonoBehaviour
{
	/// <summary>
	/// Selects which draw method OnGUI calls; while it is None, OnGUI draws only a pending tooltip.
	/// </summary>
	private WindowGameInterfaces currentInterface = WindowGameInterfaces.None;
	/// <summary>
	/// Holds every style this class draws with; the message and window style controllers are looked
	/// up in Start but never read here.
	/// </summary>
	private c_GuiCommonStyleController gstyle_common;
	private c_GuiWindowStyleController gstyle_window;
	private c_GuiMessageStyleController gstyle_message;
	/// <summary>
	/// Seconds the pointer has stayed over the same tooltip target; setTooltip_w adds each frame's
	/// deltaTime to it and resets it to zero when the target changes.
	/// </summary>
	private float    tooltip_Time_w     = 0;
	/// <summary>
	/// Dwell threshold: at 60 frames per second, about 45 frames over one item pass before its
	/// tooltip is shown.
	/// </summary>
	private float    tooltip_MaxTimer_w = 0.75f;
	/// <summary>
	/// Clears the window lock half a second after it starts, not in the same frame;
	/// SetInterface("None") starts it as a coroutine.
	/// </summary>
	public  IEnumerator c_GuiWindowController_command_unlockIFace()
	{
		yield return         new WaitForSeconds(0.5f);
		Global.lockWindowInterface                   = false;
	}
	public  void c_GuiWindowController_command_lockIFace()
	{
		Global.lockWindowInterface                   = true;
	}
	public void Start()
	{
		// GameObject.Find returns null when no object has the given name, so each of these objects
		// must exist in the scene or GetComponent throws here and later draws have no styles.
		gstyle_common                                = (c_GuiCommonStyleController)GameObject.Find("_gui_styles_common").GetComponent(typeof(c_GuiCommonStyleController));
		gstyle_window                                = (c_GuiWindowStyleController)GameObject.Find("_gui_styles_window").GetComponent(typeof(c_GuiWindowStyleController));
		gstyle_message                               = (c_GuiMessageStyleController)GameObject.Find("_gui_styles_message").GetComponent(typeof(c_GuiMessageStyleController));
	}
	/// <summary>
	/// Works as a bus command, so SendMessage from any window button reaches it by name; the string
	/// must match one of the cases exactly.
	/// </summary>
	public  void c_GuiWindowController_command_SetInterface(string what) 
	{
		     // A name that matches no case leaves currentInterface unchanged but still runs the
		     // locking branch below, because only "None" takes the unlocking branch.
		     if (what == "Rating")                 currentInterface = WindowGameInterfaces.Rating;
		else if (what == "Briefing")               currentInterface = WindowGameInterfaces.Briefing;
		else if (what == "MissionDescription")     currentInterface = WindowGameInterfaces.MissionDescription;
		else if (what == "ProfileList")            currentInterface = WindowGameInterfaces.ProfileList;
		else if (what == "Library")               {Global._libraryTabsCurrent  = "towers";this._firstSetCardSelected("towers");currentInterface = WindowGameInterfaces.Library;}
		else if (what == "NewCardsAndMobs")        currentInterface = WindowGameInterfaces.NewCardsAndMobs;
		else if (what == "PauseMenu")              currentInterface = WindowGameInterfaces.PauseMenu;
		else if (what == "Shop")                   currentInterface = WindowGameInterfaces.Shop;
		else if (what == "None")                   currentInterface = WindowGameInterfaces.None;
		// Closing clears the common-GUI disable flag and schedules the unlock; opening any window
		// sets the flag and locks at once.
		if (what == "None")
		{
			Global.isGUICommonDisableFace            = false;
			StartCoroutine(this.c_GuiWindowController_command_unlockIFace());
			// Resumes the game only when a window paused it, so a pause from elsewhere is left in
			// place.
			if (Global._isPausedByInterface)
			{
				Global._isPausedByInterface                   = false;
				Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
			}
		}
		else
		{
			Global.isGUICommonDisableFace            = true;
			c_GuiWindowController_command_lockIFace();
			// The game pauses only if a battle is running; _isPausedByInterface records that, so
			// the later "None" call knows to resume it.
			if (Global._isBattleGoingRightNow)
			{
				Global._isPausedByInterface                   = true;
				Global.globalBus.SendMessage("c_GameController_Base_command_setGamePauseInBattleMode");
			}
		}
	}
	public void OnGUI()
	{
		// Depth 2 puts this layer behind GUI drawn with lower depth values and in front of GUI
		// drawn with higher ones.
		GUI.depth                                    = 2;
		// When a tutorial is showing, or the window disable flag is set, controls are disabled and
		// the current colour is saved; both are restored in reverse order after the window is
		// drawn.
		if (Global._isTutorialShowing)
		{
			GUI.enabled		                           = false;
			Global.guiMessageDisableFaceColor            = GUI.color;
			GUI.color		                               = new Color(1, 1, 1, 1);
		}
		if (Global.isGUIWindowDisableFace)
		{
			GUI.enabled		                           = false;
			Global.guiWindowDisableFaceColor             = GUI.color;
			GUI.color		                               = new Color(1, 1, 1, 2);
		}
		// Each visible window first darkens the screen with Global.setBlackSquareOnScreen and then
		// draws its own panel over it.
		switch (currentInterface)
		{
		    case WindowGameInterfaces.Rating:       Global.setBlackSquareOnScreen();showRatingGraphicFace();          break;
			case WindowGameInterfaces.Briefing:     Global.setBlackSquareOnScreen();showBriefingGraphicFace();        break;
			case WindowGameInterfaces.MissionDescription: Global.setBlackSquareOnScreen();showMissionDescriptionGraphicFace();  break;
			case WindowGameInterfaces.ProfileList:  Global.setBlackSquareOnScreen();showProfileListGraphicFace();     break;
			case WindowGameInterfaces.Library:      Global.setBlackSquareOnScreen();showLibraryGraphicFace();         break;
			case WindowGameInterfaces.PauseMenu:    Global.setBlackSquareOnScreen();showPauseMenuGraphicFace();       break;
			case WindowGameInterfaces.NewCardsAndMobs:  Global.setBlackSquareOnScreen();showNewCardsAndMobsGraphicFace();       break;
			case WindowGameInterfaces.Shop:  Global.setBlackSquareOnScreen();showShopGraphicFace();       break;
			default:                                                                                         break;
		}
		if (Global.isGUIWindowDisableFace)
		{
			GUI.color		                             = Global.guiWindowDisableFaceColor;
			GUI.enabled		                         = true;
		}
		if (Global._isTutorialShowing)
		{
			GUI.color		                             = Global.guiMessageDisableFaceColor;
			GUI.enabled		                         = true;
		}
		// The tooltip is drawn after GUI.enabled and the colour are restored, so it appears at
		// normal colour and on top of the window.
		if (Global._tooltip_is_tooltip) tooltipShowAt_w(Global._tooltip_hrect, Global._tooltip_title, Global._tooltip_content, Global._tooltip_cooldown);
		// The extra tooltip line and its green flag are cleared every frame, so a shop item has to
		// set them again on each frame it stays hovered.
		Global._tooltip_cooldown                        = string.Empty;
		Global._tooltip_bottom_green                    = false;
	}    
	private void showRatingGraphicFace()
	{
	}
	/// <summary>
	/// Draws a 727×565 shop panel centred on the screen, with category tabs and a paged 7×3 grid of
	/// purchasable cards from Global._fullCardsMap_arr, and recomputes Global.shopRealTOTALPAGE
	/// from the items it counts.
	/// </summary>
	private void showShopGraphicFace()
	{
		GUI.BeginGroup(new Rect(Screen.width / 2 - 727 / 2, Screen.height / 2 - 565 / 2 + 15 - 13, 727, 565));
			GUI.Box(new Rect(0, 0, 727, 564), string.Empty, gstyle_common.rw_sf_back);
			GUI.Label(new Rect(336, 499,  58, 25), Global._makeShortDigit(Global._systemCredits), gstyle_common.f_ar_14_c_yellowtitle);
			// Tooltip rectangles are given in screen coordinates built from the window's screen
			// origin, not in group-local coordinates, because setTooltip_w tests them against
			// Global.gmPos and the tooltip is drawn outside any group.
			setTooltip_w(new Rect(Screen.width / 2 - 62, Screen.height / 2 - 565 / 2 + 15 - 13 + 494 + 4,  92, 20), "Credits ("+Global._systemCredits+")", "Earned in battle. You can buy new combat cards in the shop with them.");
			
			GUI.Label (new Rect(313,  8, 100, 25), "Shop", gstyle_common.f_ar_18_c_yellowtitle);
			// shopRealPAGE is zero-based, so one is added for display; the total comes from the
			// previous frame's count at the end of this method.
			GUI.Label (new Rect(261, 458, 200, 25), "Page "+(Global.shopRealPAGE+1)+" of "+Global.shopRealTOTALPAGE, gstyle_common.f_ar_16_c_yellowtitle);
			if (GUI.Button(new Rect(678, 2, 32, 32), string.Empty, gstyle_common.rw_button_close))
			{
				Global._playUI("sound_ui_close");
				Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");
			}
			// The arrows are buttons only while there is a page in that direction; otherwise a
			// disabled box is drawn in the same place.
			if (Global.shopRealPAGE > 0) {if (GUI.Button(new Rect(  1,244, 29, 69), string.Empty, gstyle_common.rw_maf_btn_left_n)) Global.shopRealPAGE --;}else 
			     GUI.Box(new Rect(  1,244, 29, 69), string.Empty, gstyle_common.rw_maf_btn_left_d);
			if (Global.shopRealPAGE + 1 < Global.shopRealTOTALPAGE) {if (GUI.Button(new Rect(697,244, 29, 69), string.Empty, gstyle_common.rw_maf_btn_right_n)) Global.shopRealPAGE ++;}else 
			     GUI.Box(new Rect(697,244, 29, 69), string.Empty, gstyle_common.rw_maf_btn_right_d);

			// Tabs are laid out right to left: with four tabs the first one is at x 70+3×115=415
			// and the last at x 70. The active tab only records its slot in cLeft and is drawn
			// after the loop, so it sits above its neighbours.
			int left     = Global._shopTabs.length - 1;
			int cLeft    = 0;
			foreach (string t in Global._shopTabs)
			{
				if (Global._shopTabsCurrent != t)
				{
					GUI.BeginGroup(new Rect(70+left*115,39,128,30));
						if (GUI.Button(new Rect(0,0,128,24), string.Empty, gstyle_common.rw_sf_panel_inactive))
						{
							Global._playUI("sound_ui_tab");
							Global._shopTabsCurrent = t;
							// Changing the tab returns the grid to its first page.
							Global.shopRealPAGE    = 0;
						}
						GUI.Label (new Rect(0, 4, 128, 30), Global._shopTabsNames[t].ToString(), gstyle_common.f_ar_18_c_beigelist);
						
					GUI.EndGroup();
				}			
				else cLeft = left;
				left --;
			}
			GUI.BeginGroup(new Rect(70+cLeft*115,39,128,30));
				GUI.Box(new Rect(0,0,128,24), string.Empty, gstyle_common.rw_sf_panel_active);
				GUI.Label (new Rect(0, 4, 128, 30), Global._shopTabsNames[Global._shopTabsCurrent].ToString(), gstyle_common.f_ar_18_c_yellowtitle);
			GUI.EndGroup();
			
			// _iWP and _iHP are the grid column and row on the current page; _iPage counts every
			// listed item of this tab, on or off the page.
			int _iWP   = 0;
			int _iHP   = 0;
			int _iPage = 0;
			// The resources tab draws no card grid, so its page count comes out as one.
			if (Global._shopTabsCurrent != "resources")
			foreach (Hashtable hash in Global._fullCardsMap_arr)
			{  
			// Hidden cards are skipped before any counting. An item is listed only if its
			// "avaible" value is "0", "2" or "3" and its shoptype matches the current tab.
			if (!Global._isHiddenCards(hash["cardlabel"] as String)){
			if (object.Equals(hash["avaible"], "0") || object.Equals(hash["avaible"], "2") || object.Equals(hash["avaible"], "3"))
			if (object.Equals(hash["shoptype"], Global._shopTabsCurrent))
			if (_iPage>=Global.shopRealPAGE*21 && _iPage< (Global.shopRealPAGE+1)*21)
			{var cost         = hash["cost"] as String;
			// A card is locked when it needs more than one level above the player's: at user level
			// 4, lvlopen "6" is locked and "5" is not. lvlopen and cost have to be integer
			// strings, because int.Parse throws otherwise.
			var isLocked      = int.Parse(hash["lvlopen"] as String) > Global._userLevel + 1;
			// Spells use the spells_icons_ prefix, units use npc_icons_, and every other type uses
			// towers_icons_, each followed by the card label.
			var icon          = !object.Equals(hash["type"], "spells") ? !object.Equals(hash["type"], "units") ? "towers_icons_"+hash["cardlabel"] : "npc_icons_"+hash["cardlabel"] : "spells_icons_"+hash["cardlabel"];
			GUI.BeginGroup(new Rect(45 + _iWP*94.3f, 81+ _iHP*126, 75, 140));
				GUI.Box(new Rect(7, 0, 56, 56), string.Empty, Global.getCommonIconStyle(icon, 56));
				Rect  shopTooltip_rect            = new Rect (Screen.width / 2-727/2 + 45 + _iWP*94.3f + 7, Screen.height / 2-565/2 + 15 + 81+ _iHP*126, 56, 56);
				String shopTooltip_title           = hash["cname"] as String;
				var   shopTooltip_content          = hash["descr"]+"\n\n";
				// Unit-priced items show how many are held in reserve as an extra tooltip line:
				// orange when the reserve is empty, green otherwise. Their reserve is looked up
				// under the key "unit:" plus the card label.
				if (object.Equals(hash["pricetype"], "unit"))
				{
					int reserveCount                   = Global._get_count_of_money_by_type(hash["pricetype"]+":"+hash["cardlabel"]);
					if (reserveCount<=0) setTooltipWithCooldownTick_w(shopTooltip_rect, shopTooltip_title, shopTooltip_content, "Your reserve is empty!");
					else				      setTooltipWithBottomGreenText_w(shopTooltip_rect, shopTooltip_title, shopTooltip_content, "You have in reserve: "+reserveCount+" units");
				}
				else 								                          setTooltip_w(shopTooltip_rect, shopTooltip_title, hash["descr"] as String);
				if (!isLocked)      GUI.Box(new Rect(7, 60, 56, 22),   string.Empty, Global._new_shop_get_card_price_style(hash, gstyle_common));
				if (!isLocked)      GUI.Label(new Rect(9, 64, 70, 25),           Global._makeShortDigitAll(int.Parse(cost as String)), gstyle_common.f_ar_12_c_yellowtitle);
				if (!isLocked)
				if ((object.Equals(hash["avaible"], "0") && object.Equals(Global._system_AVAIBLE_CARDS[hash["cardlabel"]], "0")) || object.Equals(hash["avaible"], "3")) {
					if (GUI.Button(new Rect(0, 85, 69, 29), string.Empty, gstyle_common.rw_maf_btn_buy_n)){
					Global._playUI("sound_ui_click");
					// If payment succeeds, a message window takes over: ShopOpenCard for a
					// one-time card, ShopBuyOnce for a repeatable item. The chosen item is passed
					// through Global._shop_angar_onehash. If payment fails, the player sees
					// ShopNotMoney.
					if (Global._shop_spend_money(hash["pricetype"] as String, hash["cardlabel"] as String, int.Parse(cost as String))){
						if (!Global._isShopCardCurrentBuyingNow)
						if (object.Equals(hash["avaible"], "0")){
						Global._shop_angar_onehash                  = hash;
						Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "ShopOpenCard");}
						else if (object.Equals(hash["avaible"], "3")){
						Global._shop_angar_onehash                  = hash;
						// "val" stores how many units the current balance covers at this cost,
						// floored: a balance of 250 at cost 100 gives "2". The repair count starts
						// at "1".
						Global._shop_angar_onehash["val"]           = Mathf.FloorToInt(Global.rw_get_count_of_money_by_type(hash["pricetype"] as String, hash["cardlabel"] as String)/int.Parse(cost as String)).ToString();
						Global._shop_angar_onehash["_repair_count"] = "1";
						Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "ShopBuyOnce");}
						else Global._isShopCardCurrentBuyingNow     = false;
						}else Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "ShopNotMoney");
					}
					GUI.Label(new Rect(0, 92, 69, 29),        "Buy" , gstyle_common.f_ar_14_c_brownbutton);
				}else
				{
					GUI.Box(new Rect(0, 85, 69, 29), string.Empty, gstyle_common.rw_sf_btn_buyed);
					GUI.Label(new Rect(0, 92, 69, 29),        "Bought" , gstyle_common.f_ar_14_c_brownbutton);
				}
			GUI.EndGroup();
			// Locked cards get an overlay 6 px larger on each side of the card slot, drawn after
			// the card so it covers it, showing the required level.
			if (isLocked)
			{
				GUI.BeginGroup(new Rect(39 + _iWP*94.3f, 75+ _iHP*126, 85, 123));
					GUI.Box(new Rect(0, 0, 85, 123), string.Empty, gstyle_common.rw_maf_card_locked);
					GUI.Label(new Rect(9, 75, 65, 40), "Level\n"+hash["lvlopen"]+" needed", gstyle_common.f_ar_12_c_yellowtitle);
				GUI.EndGroup();
			}
			else GUI.Box(new Rect(45 + _iWP*94.3f + 7, 81+ _iHP*126 + 40, 16, 16), string.Empty, Global._cardtypesubicon(hash));
			// Seven columns, 0 through 6, per row; after the seventh the row advances, and three
			// rows fill the 21 items of a page.
			if (_iWP >= 6){_iWP = 0;_iHP ++;}
			else _iWP++;
			_iPage ++;
			// continue stops a drawn item from being counted a second time by the check below.
			continue;
			}
			// Items that pass the filters but fall outside the current page are only counted, so
			// the page total includes them.
			if (object.Equals(hash["avaible"], "0") || object.Equals(hash["avaible"], "2") || object.Equals(hash["avaible"], "3"))
			if (object.Equals(hash["shoptype"], Global._shopTabsCurrent))
				_iPage ++;
			}
			}
		// The total is rounded up: 45 items give 45/21=2 whole pages plus a partial one, so 3;
		// exactly 42 gives 2.
		if (_iPage % 21 != 0)Global.shopRealTOTALPAGE = Mathf.FloorToInt(_iPage / 21)+1; 
		else                 Global.shopRealTOTALPAGE = Mathf.FloorToInt(_iPage / 21);
		// An empty tab still reports one page, so the "Page 1 of 1" label and the right arrow
		// check stay valid.
		if (Global.shopRealTOTALPAGE == 0) Global.shopRealTOTALPAGE = 1;
		GUI.EndGroup();
	}
	/// <summary>
	/// Scrolls the library deck by voffset and clamps the offset to the range from -(deck height -
	/// 293) to 0: with height 500 the range is -207 to 0, so offset -200 plus -20 stops at -207.
	/// </summary>
	private void setLibraryDeckOffset(float voffset)
	{
		     if (Global._library_deck_offset_y + voffset <= 0 && Global._library_deck_offset_y + voffset >= -(Global._library_deck_height - 293))
			Global._library_deck_offset_y = (int)(Global._library_deck_offset_y + voffset);
		else if (Global._library_deck_offset_y + voffset > 0)
			Global._library_deck_offset_y = 0;
		else if (Global._library_deck_offset_y + voffset < -(Global._library_deck_height - 293))
			Global._library_deck_offset_y = (int)(-(Global._library_deck_height - 293));
	}
	/// <summary>
	/// Resets library scrolling and paging for oneTab and fills the Global._library_selected_*
	/// fields with that tab's first card. _firstSelectorForLibrarySlots must map oneTab to a card
	/// name present in _fullCardsMapForLibrary, or card is null and reading its fields throws.
	/// </summary>
	private void _firstSetCardSelected(string oneTab)
	{
		Global._libraryTabsCurrent                   = oneTab;
		Global._library_deck_offset_y                = 0;
		Global._library_deck_height                  = 1f;
		Global.shopPAGE                              = 0;
		String cardname                              = Global._firstSelectorForLibrarySlots[oneTab] as String;
		Hashtable card                               = Global._fullCardsMapForLibrary[cardname] as Hashtable;
		String iconPrefix                            = string.Empty;
		     // Towers, traps and gains share the mobile tower icon set. A tab not listed here gets
		     // an empty prefix, so the icon name is the bare card name.
		     if (oneTab == "towers" || oneTab == "traps" || oneTab == "gains") iconPrefix = "towers_icons_mobile_";
		else if (oneTab == "spells")                                          iconPrefix = "spells_icons_mobile_";
		else if (oneTab == "enemies")                                         iconPrefix = "npc_icons_";
		Global._library_selected_cardname            = cardname;
		Global._library_selected_name                = card["name"] as String;
		Global._library_selected_desc                = card["desc"] as String;
		// Enemies have no mana cost, so an empty string is shown in place of the manacost value.
		if (oneTab == "enemies") Global._library_selected_mana = string.Empty;
		else                     Global._library_selected_mana = card["manacost"] as String;
		Global._library_selected_icon                = iconPrefix + cardname;
	}
	/// <summary>
	/// Draws the encyclopedia: shop-category tabs (without resources), a list of visible cards in
	/// the current tab on the left, and the selected card's picture, name and description on the
	/// right. The selection lives in Global._current_encyclopedia_card_* fields.
	/// </summary>
	private void showLibraryGraphicFace()
	{
		GUI.BeginGroup(new Rect(Screen.width / 2 - 617 / 2, Screen.height / 2 - 519 / 2, 617, 519));
			GUI.Box(new Rect(0, 0, 617, 519), string.Empty, gstyle_common.rw_ef_back);
			GUI.Label(new Rect(0, 8, 617, 25), "Encyclopaedia", gstyle_common.f_ar_18_c_yellowtitle);
			if (GUI.Button(new Rect(568, 2, 32, 32), string.Empty, gstyle_common.rw_button_close))
			{
				Global._playUI("sound_ui_close");
				Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");
			}
			int left     = Global._shopTabs.length - 1;
			int cLeft    = 0;
			foreach (string t in Global._shopTabs)
			{
				if (Global._shopTabsCurrent != t){
				// The resources tab gets no button but keeps its slot, because left is still
				// decremented for it.
				if (t != "resources"){
					GUI.BeginGroup(new Rect(14+left*115,39,128,30));
						if (GUI.Button(new Rect(0,0,128,24), string.Empty, gstyle_common.rw_sf_panel_inactive))
						{
								Global._playUI("sound_ui_tab");
								Global._shopTabsCurrent = t;
								Global.shopRealPAGE    = 0;
								// Switching tabs selects the first non-hidden card of the new tab
								// in _fullCardsMap_arr order; qwerT keeps later matches from
								// overwriting it.
								var qwerT             = false;
								foreach (Hashtable oneCard in Global._fullCardsMap_arr)
								if (!Global._isHiddenCards(oneCard["cardlabel"] as String))
								if (object.Equals(oneCard["shoptype"], Global._shopTabsCurrent))
								if (qwerT == false)
								{
									Global._current_encyclopedia_card_CARDLABEL = oneCard["cardlabel"] as String;
									Global._current_encyclopedia_card_ICON   = "enc_icons_"+oneCard["cardlabel"];
									Global._current_encyclopedia_card_NAME   = oneCard["cname"] as String;
									Global._current_encyclopedia_card_DESC   = oneCard["descr"] as String;
									qwerT = true;
								}
						}
						GUI.Label (new Rect(0, 4, 128, 30), Global._shopTabsNames[t].ToString(), gstyle_common.f_ar_18_c_beigelist);
					GUI.EndGroup();
				}}
				else cLeft = left;
				left --;
			}
			GUI.BeginGroup(new Rect(14+cLeft*115,39,128,30));
				GUI.Box(new Rect(0,0,128,24), string.Empty, gstyle_common.rw_sf_panel_active);
				GUI.Label (new Rect(0, 4, 128, 30), Global._shopTabsNames[Global._shopTabsCurrent].ToString(), gstyle_common.f_ar_18_c_yellowtitle);
			GUI.EndGroup();
			
			int iWT    = 0;
			// Rows are 25 px apart inside a 250×500 group, so rows past the group's bottom edge
			// are clipped.
			GUI.BeginGroup(new Rect(50,83,250,500));
			foreach (Hashtable hash in Global._fullCardsMap_arr)
			if (!Global._isHiddenCards(hash["cardlabel"] as String))
			if (Global._isEncyclopediaShowIt(hash["cardlabel"] as String) == true)
			if (object.Equals(hash["shoptype"], Global._shopTabsCurrent))
				{
					// The selected card is compared by label to pick the active bullet and
					// highlighted text style.
					if (object.Equals(Global._current_encyclopedia_card_CARDLABEL, hash["cardlabel"]))
					{
					GUI.Box(new Rect(0, 0+iWT*25, 21, 21), string.Empty, gstyle_common.rw_ef_bullet_active);
					GUI.Label(new Rect(25, 4+iWT*25, 200, 25),  hash["cname"].ToString(), gstyle_common.f_ar_14_l_yellowtitle);	
					}
					else
					{
					GUI.Box(new Rect(0, 0+iWT*25, 21, 21), string.Empty, gstyle_common.rw_ef_bullet_unactive);
					GUI.Label(new Rect(25, 4+iWT*25, 200 , 25),  hash["cname"].ToString(),  gstyle_common.f_ar_14_l_yellowsimple);	
					}
					// A transparent button laid over the whole row makes both the bullet and the
					// name clickable.
					if (GUI.Button(new Rect(0,0+iWT*25, 200 , 25), string.Empty, gstyle_common.emptystyle))
					{
						Global._playUI("sound_ui_select");
						Global._current_encyclopedia_card_CARDLABEL = hash["cardlabel"] as String;
						Global._current_encyclopedia_card_ICON      = "enc_icons_"+hash["cardlabel"];
						Global._current_encyclopedia_card_NAME      = hash["cname"] as String;
						Global._current_encyclopedia_card_DESC      = hash["descr"] as String;
					}
					iWT ++;
				}
			GUI.EndGroup();	
			GUI.BeginGroup(new Rect(343,83,254,550));
				GUI.Box(new Rect(0,0,254,175), string.Empty, Global.getCommonIconStyleNoSqare(Global._current_encyclopedia_card_ICON,254,175));
				GUI.Label(new Rect(0,190,254,25), Global._current_encyclopedia_card_NAME, gstyle_common.f_ar_14_c_yellowsimple);
				GUI.Label(new Rect(5,210,244,300), Global._current_encyclopedia_card_DESC, gstyle_common.f_ar_14_l_yellowsimple_ww);
			GUI.EndGroup();
		GUI.EndGroup();
	}
	/// <summary>
	/// Lists saved profiles, tracks the selected one in Global._selectedProfileNum and
	/// _selectedProfileName, and offers Create or Choose, Edit, Delete, and Cancel and close
	/// buttons.
	/// </summary>
	private void showProfileListGraphicFace()
	{
		GUI.BeginGroup(new Rect(Screen.width / 2 - 456 / 2, Screen.height / 2 - 424 / 2 - 23, 456, 424));
			GUI.Box(new Rect(0, 0, 456, 424), string.Empty, gstyle_common.rw_pf_background);
			GUI.Label (new Rect(0, 14, 456, 22), "Choose a profile", gstyle_common.f_ar_18_c_yellowtitle);
			GUI.BeginGroup (new Rect(47, 66, 362, 228));
			int left     = 0;
			foreach (Hashtable hash in Global._profiles)
			{
				// Rows are 48 px apart, and the highlight is drawn under the row whose "num"
				// equals the selected number.
				if (object.Equals(Global._selectedProfileNum, hash["num"]))GUI.Box(new Rect(0, 0+left*48, 362, 35), string.Empty, gstyle_common.rw_pf_hover);
				var name = hash["name"] as String;
				// Only the part of the stored name before the first '|' is shown; a first part of
				// "ccccccc" is displayed as "New player".
				var nameParts = name.Split('|');
				if (nameParts[0] == "ccccccc") nameParts[0] = "New player";
				GUI.Label (new Rect( 0, 7+left*48, 362, 35), nameParts[0], gstyle_common.f_ar_18_c_beigelist);
				if (GUI.Button(new Rect(0, 0+left*48, 362, 35), string.Empty, gstyle_common.emptystyle))
				{
					Global._playUI("sound_ui_select");
					Global._selectedProfileNum = hash["num"] as String;
					// Selecting the profile stored as "ccccccc|fhero_02" leaves the selected name
					// empty, which switches the first button to Create and disables Edit and
					// Delete.
					Global._selectedProfileName        = !object.Equals(hash["name"], "ccccccc|fhero_02") ? hash["name"] as String : string.Empty;
					Global._selectedProfileName_Rename = nameParts[0];
				}	
			left++;}
			GUI.EndGroup();
			// Edit and Delete are live only for a selection with a real name; otherwise disabled
			// boxes are drawn, but their labels are always drawn.
			if (Global._selectedProfileName != "ccccccc" && Global._selectedProfileName != string.Empty)
			{
			if (GUI.Button(new Rect(167, 330, 115, 43), string.Empty, gstyle_common.rw_button_normal))
			{
				Global._playUI("sound_ui_click");
				Global._selectedProfileName_Copy = Global._selectedProfileName != "ccccccc" ? Global._selectedProfileName : string.Empty;
				Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "ProfileRename");
			}
			if (GUI.Button(new Rect(293, 330, 115, 43), string.Empty, gstyle_common.rw_button_normal))
			{
				Global._playUI("sound_ui_click");
				Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "DeleteProfileAsk");}}else {
			GUI.Box(new Rect(167, 330, 115, 43), string.Empty, gstyle_common.rw_button_disable);
			GUI.Box(new Rect(293, 330, 115, 43), string.Empty, gstyle_common.rw_button_disable);
			}
			GUI.Label    (new Rect(167, 338, 115, 43),        "Edit" , gstyle_common.f_ar_21_c_brownbutton);
			GUI.Label    (new Rect(293, 338, 115, 43),      "Delete" , gstyle_common.f_ar_21_c_brownbutton);
			if (GUI.Button(new Rect( 41, 330, 115, 43), string.Empty, gstyle_common.rw_button_normal))
			{
				Global._playUI("sound_ui_click");	
				if (Global._selectedProfileName == "ccccccc" || Global._selectedProfileName == string.Empty)
				{
					Global._selectedProfileName_Copy = Global._selectedProfileName != "ccccccc" ? Global._selectedProfileName : string.Empty;
					Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "ProfileCreate");
				}
				else {
					// SendMessage runs its receivers immediately, so within this click the mission
					// texts and card list are cleared before the save and _readProfiles handlers
					// run, and the window closes last.
					Global._selectedProfileNumLoaded   = Global._selectedProfileNum;
					Global._system_MissionsTexts.Clear();
					Debug.Log(Global._fullCardsMap_arr.length);
					Global._fullCardsMap_arr.Clear();
					Debug.Log(Global._fullCardsMap_arr.length);
					Global.globalBus.SendMessage("c_StartController_command_SaveProfiles");
					Global.globalBus.SendMessage("_readProfiles");
					Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");
					Debug.Log(Global._fullCardsMap_arr.length);
					}
			}
			if (Global._selectedProfileName != "ccccccc" && Global._selectedProfileName != string.Empty)
			GUI.Label    (new Rect( 41, 338, 115, 43),         "Choose" , gstyle_common.f_ar_21_c_brownbutton);
			else
			GUI.Label    (new Rect( 41, 338, 115, 43),         "Create" , gstyle_common.f_ar_21_c_brownbutton);
			if (GUI.Button(new Rect(167, 375, 115, 43), string.Empty, gstyle_common.rw_button_normal))
			{
				Global._playUI("sound_ui_click");
				Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");}
			GUI.Label    (new Rect(167, 383,        115, 43),       "Cancel" , gstyle_common.f_ar_21_c_brownbutton);
			if (GUI.Button(new Rect(401, 9, 32, 32), string.Empty, gstyle_common.rw_button_close))
			{
				Global._playUI("sound_ui_close"); Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");}
		GUI.EndGroup();
	}

	/// <summary>
	/// Steps through Global._briefingDescriptionArray one entry per Next click. Each entry is shown
	/// either as a full image or as a speaker portrait with text. After the last entry it opens the
	/// mission description, or the credits roll at user level 55 and above.
	/// </summary>
	private void showBriefingGraphicFace()
	{
		GUI.BeginGroup(new Rect(Screen.width / 2 - 241 / 2 - 240 / 2, Screen.height / 2 - 360 / 2, 481, 360));
			GUI.Box(new Rect(0 , 0, 481, 360), string.Empty, gstyle_common.new_briefscreen_background);
			GUI.Label(new Rect(0, 8, 481, 30), "Briefing", gstyle_common.f_ar_18_c_yellowtitle);
			// The close button appears only above user level 3, so early players have to go
			// through the briefing.
			if (Global._userLevel > 3){
			if (GUI.Button(new Rect(433, 3, 32, 32), string.Empty, gstyle_common.rw_button_close))
			{
				Global._playUI("sound_ui_close");
				Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");}}
			// For an "img" entry, the text field holds the name of the image to draw, not
			// dialogue.
			if (Global._briefingDescription_CHARIMG == "img") GUI.Box(new Rect( 37, 14, 575, 378), string.Empty, Global.getCommonImgStyle(Global._briefingDescription_TEXT,575,378));
			else
			{
				// The speaker's name is looked up with the entry's original key, before
				// "character" is replaced below.
				var selectedName = Global._briefing_npcs[Global._briefingDescription_CHARIMG] as String;
				var selectedChar = Global._briefingDescription_CHARIMG;
				switch (selectedChar)
				{
					// The "character" key is overwritten in the global with the player's avatar,
					// so from the next frame on the check below shows the profile name for it.
					case "character": Global._briefingDescription_CHARIMG = Global._selectedProfileAvatar;break;
				}
				if (selectedChar == Global._selectedProfileAvatar) selectedName = Global._selectedProfileName;
				GUI.Label(new Rect(25, 253, 169, 100), selectedName, gstyle_common.f_ar_16_c_beigetext);
				GUI.Box(new Rect(25, 50, 169, 204), string.Empty, gstyle_common.new_briefscreen_portret_background);
				GUI.Box(new Rect( 45, 70, 131, 166), string.Empty, Global.getCommonImgStyle(Global._briefingDescription_CHARIMG,131,166));
				GUI.Label(new Rect(200,60, 255, 184), Global._briefingDescription_TEXT, gstyle_common.f_ar_14_l_wordwrap);
			}
			if (GUI.Button(new Rect(183, 312, 115, 43), string.Empty, gstyle_common.rw_button_normal))
			{
				Global._playUI("sound_ui_click");
				// Index bounds: with three entries Next advances to index 1 and 2, and a third
				// click at index 2 leaves the briefing. The speaker comes from the "charachter"
				// key and the text from "description".
				if (Global._briefingDescriptionArrayIndex < (Global._briefingDescriptionArray.length - 1))
				{
					Global._briefingDescriptionArrayIndex ++;
					Global._briefingDescription_CHARIMG     = (Global._briefingDescriptionArray[Global._briefingDescriptionArrayIndex] as Hashtable)["charachter"] as String;
					Global._briefingDescription_TEXT        = (Global._briefingDescriptionArray[Global._briefingDescriptionArrayIndex] as Hashtable)["description"] as String;
				}
				else
				{
					// The credits start scrolling from 10 px above the bottom edge, after all
					// three GUI layers are told to switch.
					if (Global._userLevel >= 55){
						Global._creditRotatorY = Screen.height - 10;
						Global._is_CreditRotating = true;
						Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");
						Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
						Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "Credits");
					}else {
					Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");
					// "None" is sent first so its unlock and unpause handling runs before the
					// mission description window is set.
					Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "MissionDescription");
					}
				}
			}
			GUI.Label(new Rect(183, 320, 115, 43), "Next", gstyle_common.f_ar_21_c_brownbutton);
		GUI.EndGroup();
	}
	/// <summary>
	/// Shows the current mission's title and description, the three award tiers with their credit
	/// rewards, and Back and Battle buttons. Texts and awards are looked up by
	/// Global._userCurrentLevel, so entries for that level must exist in _system_MissionsTexts and
	/// _system_MissionsAwards, or the reads throw.
	/// </summary>
	private void showMissionDescriptionGraphicFace()
	{
		String title = (Global._system_MissionsTexts[Global._userCurrentLevel.ToString()]as Hashtable)["title"] as String;
		String desc  = (Global._system_MissionsTexts[Global._userCurrentLevel.ToString()]as Hashtable)["desc"]  as String;
		String aBronze  = Global._system_MissionsAwards["award_bronze_"+Global._userCurrentLevel].ToString();
		String aSilver  = Global._system_MissionsAwards["award_silver_"+Global._userCurrentLevel].ToString();
		String aGold    = Global._system_MissionsAwards["award_gold_"+Global._userCurrentLevel].ToString();
		GUI.BeginGroup(new Rect(Screen.width / 2 - 727 / 2, Screen.height / 2 - 565 / 2, 727, 565));
			GUI.Box(new Rect(0 , 0, 727, 565), string.Empty, gstyle_common.rw_md_background);
			GUI.Label(new Rect(265, 9, 200, 30), title, gstyle_common.f_ar_18_c_yellowtitle);
			GUI.Label(new Rect(65, 50, 200, 30), "Description", gstyle_common.f_ar_18_c_yellowtitle);
			GUI.Label(new Rect(453, 50, 200, 30), "Task List", gstyle_common.f_ar_18_c_yellowtitle);
			GUI.Label(new Rect( 30, 107, 270, 400), desc, gstyle_common.f_ar_14_l_wordwrap);

// Three 80 px task blocks stacked 20 px apart at y 100, 200 and 300: gold at the top, silver in
// the middle, bronze at the bottom.
var y              = 100;
var height         = 80;
_drawBlockWithStar (new Vector2(403, y      ), height, 2);
GUI.Label(new Rect(440, y+23      , 300, 40), "Save all the flags on the Base", gstyle_common.f_ar_14_l_yellowsimple);
GUILayout.BeginArea(new Rect(440, y+40, 300, 50));
GUILayout.BeginHorizontal();
	// A reward of "0" hides the credits line for that tier.
	if (aGold != "0") {GUILayout.Label("Credits: "+aGold, gstyle_common.f_ar_14_l_green);GUILayout.Space(13);}
GUILayout.EndHorizontal();
GUILayout.EndArea();

_drawBlockWithStar (new Vector2(403, y+height+20), height, 1);
GUI.Label(new Rect(440, y+23+height+20      , 300, 40), "Save 3 flags on the Base", gstyle_common.f_ar_14_l_yellowsimple);
GUILayout.BeginArea(new Rect(440, y+40+height+20, 300, 50));
GUILayout.BeginHorizontal();
	if (aSilver != "0") {GUILayout.Label("Credits: "+aSilver, gstyle_common.f_ar_14_l_green);GUILayout.Space(13);}
GUILayout.EndHorizontal();
GUILayout.EndArea();

_drawBlockWithStar (new Vector2(403, y+height*2+40), height, 0);
GUI.Label(new Rect(440, y+23+height*2+40      , 300, 40), "Repel every enemy wave", gstyle_common.f_ar_14_l_yellowsimple);
GUILayout.BeginArea(new Rect(440, y+40+height*2+40, 300, 50));
GUILayout.BeginHorizontal();
	if (aBronze != "0") {GUILayout.Label("Credits: "+aBronze, gstyle_common.f_ar_14_l_green);GUILayout.Space(13);}
GUILayout.EndHorizontal();
GUILayout.EndArea();
			// Back and close act only above user level 3; below that Back is drawn disabled.
			if (Global._userLevel > 3){
			if (GUI.Button(new Rect(678, 3, 32, 32), string.Empty, gstyle_common.rw_button_close))
			{
				Global._playUI("sound_ui_close");
				Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");}
			if (GUI.Button(new Rect( 58, 483, 115, 43), string.Empty, gstyle_common.rw_button_normal))
			{
				Global._playUI("sound_ui_click");
				Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");}
			}else GUI.Box(new Rect( 58, 483, 115, 43), string.Empty, gstyle_common.rw_button_disable);
			GUI.Label    (new Rect( 58, 491, 115, 43),        "Back" , gstyle_common.f_ar_21_c_brownbutton);
			// Battle clears all three GUI layers before loading, then sends the "map" value of
			// this level's _gameLevels entry to the battle controller.
			if (GUI.Button(new Rect(552, 483, 115, 43), string.Empty, gstyle_common.rw_button_normal))
			{
				Global._playUI("sound_ui_click");
				Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "None");
				Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");
				Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
				Global.globalBus.SendMessage("c_GameController_Battle_command_LoadBattleLevel",(Global._gameLevels[Global._userCurrentLevel.ToString()] as Hashtable)["map"]);}
			GUI.Label    (new Rect(552, 491, 115, 43), "Battle!", gstyle_common.f_ar_21_c_brownbutton);
		GUI.EndGroup();
	}

	/// <summary>
	/// Draws a three-slice frame 305 px wide with a 42 px star over its top-left corner; star 0 is
	/// bronze, 1 is silver and any other value gold. For height 80 the centre slice is 80-20-20=40
	/// px.
	/// </summary>
	private void _drawBlockWithStar(Vector2 startPoint, int height, int star)
	{
		GUI.BeginGroup(new Rect(startPoint.x, startPoint.y, 305, height));
			GUI.Box(new Rect(0, 0        ,305, 20           ), string.Empty, gstyle_common.rw_md_frame_top);
			GUI.Box(new Rect(0, 20       ,305, height-20-20 ), string.Empty, gstyle_common.rw_md_frame_center);
			GUI.Box(new Rect(0, height-20,305, 20           ), string.Empty, gstyle_common.rw_md_frame_bottom);
		GUI.EndGroup();
		GUI.Box(new Rect(startPoint.x-10, startPoint.y-10, 42, 42), string.Empty,
		star == 0 ? gstyle_common.rw_md_star_bronze : star == 1 ? gstyle_common.rw_md_star_silver : gstyle_common.rw_md_star_gold);
	}
	/// <summary>
	/// Takes the next queued card or enemy from Global._noticeCardsAndMobs and fills the
	/// Global._currentNoticeCardOrMob_* fields that the notice window draws. Does nothing on an
	/// empty queue.
	/// </summary>
	public void _createOneNewMobOrCardInLevelForShow() 
	{
		if (Global._noticeCardsAndMobs.length > 0) 
		{
			// Pop takes the last pushed entry, so queued notices are shown newest first.
			Global._currentNoticeCardOrMob_cname           = Global._noticeCardsAndMobs.Pop() as String;
			Global._currentNoticeCardOrMob_name            = (Global._fullCardsMapForLibrary[Global._currentNoticeCardOrMob_cname]as Hashtable)["name"] as String;
    		Global._currentNoticeCardOrMob_desc            = (Global._fullCardsMapForLibrary[Global._currentNoticeCardOrMob_cname]as Hashtable)["desc"] as String;
			Global._currentNoticeCardOrMob_manacost        = (Global._fullCardsMapForLibrary[Global._currentNoticeCardOrMob_cname]as Hashtable)["manacost"] as String;
			Global._currentNoticeCardOrMob_is_mob          = (object.Equals((Global._fullCardsMapForLibrary[Global._currentNoticeCardOrMob_cname]as Hashtable)["libtype"], "enemies") ? true : false);
			var cardHash                                   =  Global._fullCardsMapForLibrary[Global._currentNoticeCardOrMob_cname] as Hashtable;
			var _typeSPRIM                                 = string.Empty;
			// Only enemies get a "unit_" infix: enemy "x" gives "icons107_unit_x", and a tower "y"
			// gives "icons107_y".
			switch(cardHash["libtype"] as String) {
				case "towers"     : _typeSPRIM  = "" ;break;
				case "gains"      : _typeSPRIM  = "" ;break;
				case "traps"      : _typeSPRIM  = "" ;break;
				case "spells"     : _typeSPRIM  = "" ;break;
				case "enemies"    : _typeSPRIM = "unit_" ;break;
				default         : break;
			}
			Global._currentNoticeCardOrMob_iconame      = "icons107_"+_typeSPRIM+Global._currentNoticeCardOrMob_cname;
		}
	}
	/// <summary>
	/// Shows the current notice as either a new enemy or a new card. Close and Next behave the
	/// same: show the next queued notice or, when the queue is empty, close the window. At user
	/// level 0 closing also starts the first deck tutorial.
	/// </summary>
	private void showNewCardsAndMobsGraphicFace()
	{
		GUI.BeginGroup(new Rect(Screen.width / 2 - 342 / 2, Screen.height / 2 - 330 / 2, 342, 329));
		if (Global._currentNoticeCardOrMob_is_mob == true)
		{
			GUI.Box(new Rect(0, 0, 342, 329), string.Empty, gstyle_common.rw_nu_back);
			GUI.Label(new Rect( 2, 15, 342, 30), "A new enemy is attacking you!", gstyle_common.f_ar_18_c_yellowtitle);
		}else
		{
			GUI.Box(new Rect(0, 0, 342, 329), string.Empty, gstyle_common.rw_nc_back);
			GUI.Label(new Rect(2 , 15, 342, 30), "You've unlocked a new card!", gstyle_common.f_ar_18_c_yellowtitle);
		}
		GUI.Box(new Rect(120, 54, 107, 107), string.Empty, Global.getCommonIconStyle(Global._currentNoticeCardOrMob_iconame,107));
		GUI.Label(new Rect(2, 167, 342, 30), Global._currentNoticeCardOrMob_name, gstyle_common.f_ar_16_c_beigetext);
		GUI.Label(new Rect(70, 206.0f, 222.0f, 49.0f     ), Global._currentNoticeCardOrMob_desc, gstyle_common.f_ar_14_l_yellowsimple_ww);

		if (GUI.Button(new Rect(300, 10, 32, 32), string.Empty, gstyle_common.rw_button_close))
		{
			Global._playUI("sound_ui_close");
			if (Global._noticeCardsAndMobs.length > 0){_createOneNewMobOrCardInLevelForShow();}
			else
			{
				Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");
				if (Global._userLevel == 0)
				{
					Hashtable tutorial = new Hashtable();
					tutorial.Add("text", "Click on a card to add it to the deck.");
					tutorial.Add("vposition", Screen.height / 2 + 5);
					tutorial.Add("dark", true);
					// When the tutorial step is finished, the callback puts every "managenerator"
					// card from the battle deck into the battle and starts the first tutorial
					// battle.
					tutorial.Add("callbackfunc", new Action(() => {
						foreach (Hashtable em in Global._battleDeckWithAllCards)
							if (object.Equals(em["type"], "managenerator"))
							{
								Global.globalBus.SendMessage("c_GameController_Battle_command_SetBattleCard", em);
							}
						Global.globalBus.SendMessage("c_GameController_Battle_command_LetStartNewBattle_tutorial_1_0");
					}));
					// A single click step highlights a circle at (42, 49); its "guiunderfunc"
					// draws the managenerator icon under the highlight and sends a tooltip request
					// for it.
					Hashtable tutorialStep = new Hashtable();
					tutorialStep.Add("rect", new Rect(0, 0, 0, 0));
					tutorialStep.Add("shape", "circle_iconcard");
					tutorialStep.Add("position", new Vector2(42, 49));
					tutorialStep.Add("guiunderfunc", new Action(() => {
						GUI.Box(new Rect( 49, 56, 56, 56), string.Empty, Global.getCommonIconStyle("towers_icons_managenerator",56));
						UnityScript.Lang.Array tooltipArgs = new UnityScript.Lang.Array();
						tooltipArgs.Push(new Rect( 49, 56, 56, 56));
						tooltipArgs.Push((Global._fullCardsMap["managenerator"] as Hashtable)["cname"]);
						tooltipArgs.Push((Global._fullCardsMap["managenerator"] as Hashtable)["descr"]);
						Global.globalBus.SendMessage("setTooltip_t", tooltipArgs);
					}));
					UnityScript.Lang.Array tutorialSteps = new UnityScript.Lang.Array();
					tutorialSteps.Push(tutorialStep);
					tutorial.Add("click", tutorialSteps);
					Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", tutorial);
				}
			}
		}
		// Same handling as the close button above.
		if (GUI.Button(new Rect(113, 282, 115, 43), string.Empty, gstyle_common.rw_button_normal))
		{
		Global._playUI("sound_ui_click");
			if (Global._noticeCardsAndMobs.length > 0){_createOneNewMobOrCardInLevelForShow();}
			else
			{
				Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");
				if (Global._userLevel == 0)
				{
					Hashtable tutorial = new Hashtable();
					tutorial.Add("text", "Click on a card to add it to the deck.");
					tutorial.Add("vposition", Screen.height / 2 + 5);
					tutorial.Add("dark", true);
					tutorial.Add("callbackfunc", new Action(() => {
						foreach (Hashtable em in Global._battleDeckWithAllCards)
							if (object.Equals(em["type"], "managenerator"))
							{
								Global.globalBus.SendMessage("c_GameController_Battle_command_SetBattleCard", em);
							}
						Global.globalBus.SendMessage("c_GameController_Battle_command_LetStartNewBattle_tutorial_1_0");
					}));
					Hashtable tutorialStep = new Hashtable();
					tutorialStep.Add("rect", new Rect(0, 0, 0, 0));
					tutorialStep.Add("shape", "circle_iconcard");
					tutorialStep.Add("position", new Vector2(42, 49));
					tutorialStep.Add("guiunderfunc", new Action(() => {
						GUI.Box(new Rect( 49, 56, 56, 56), string.Empty, Global.getCommonIconStyle("towers_icons_managenerator",56));
						UnityScript.Lang.Array tooltipArgs = new UnityScript.Lang.Array();
						tooltipArgs.Push(new Rect( 49, 56, 56, 56));
						tooltipArgs.Push((Global._fullCardsMap["managenerator"] as Hashtable)["cname"]);
						tooltipArgs.Push((Global._fullCardsMap["managenerator"] as Hashtable)["descr"]);
						Global.globalBus.SendMessage("setTooltip_t", tooltipArgs);
					}));
					UnityScript.Lang.Array tutorialSteps = new UnityScript.Lang.Array();
					tutorialSteps.Push(tutorialStep);
					tutorial.Add("click", tutorialSteps);
					Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", tutorial);
				}
			}
		}
        GUI.Label    (new Rect(113, 292, 115, 43), "Next", gstyle_common.f_ar_21_c_brownbutton);
		GUI.EndGroup();
	}
	/// <summary>
	/// Pause window: Continue closes it, which resumes the battle through SetInterface("None"), and
	/// Main menu ends the battle and switches the common GUI to Base. Settings is only drawn as a
	/// disabled box.
	/// </summary>
	private void showPauseMenuGraphicFace()
	{
		GUI.BeginGroup(new Rect(Screen.width / 2 - 302 / 2, Screen.height / 2 -246 / 2, 302, 246));
			GUI.Box(new Rect(0, 0, 302, 246), string.Empty, gstyle_common.common_menu_back);
			if (GUI.Button(new Rect(81, 64, 140, 37), string.Empty, gstyle_common.common_menu_btn))
			{
				Global._playUI("sound_ui_click");
				Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");
			}
				Global.GUILabelStroke(new Rect(81, 74, 140, 37), "Continue" , gstyle_common.font_arial_14_bold_center_s, gstyle_common.font_arial_14_bold_center);
				GUI.Box(new Rect(81, 102, 140, 37), string.Empty, gstyle_common.common_menu_btn_disabled);
				Global.GUILabelStroke(new Rect(81, 112, 140, 37), "Settings" , gstyle_common.font_arial_14_bold_center_s, gstyle_common.font_arial_14_bold_center);
			if (GUI.Button(new Rect(81, 140, 140, 37), string.Empty, gstyle_common.common_menu_btn))
			{
				Global._playUI("sound_ui_click");
				Global.globalBus.SendMessage("c_GameController_Battle_command_LetCloseNewBattle");
				Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "None");
				Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "Base");
			}
				Global.GUILabelStroke(new Rect(81, 150, 140, 37), "Main menu" , gstyle_common.font_arial_14_bold_center_s, gstyle_common.font_arial_14_bold_center);
		GUI.EndGroup();
	}

	/// <summary>
	/// Same hover tooltip as setTooltip_w, but marks it small, so tooltipShowAt_w draws only a
	/// 243×40 title bar.
	/// </summary>
	private void setTooltipGlobalMap_w(Rect hrect, String title, String content)
	{
		if (hrect.Contains(Global.gmPos) && Global._guiLayersPointer_current == Global._guiLayersPointer && !Global._isTutorialShowing)
		{Global._tooltip_is_tooltip_small = true;setTooltip_w(hrect, title, content);}
	}
	/// <summary>
	/// Called each frame for a hovered target. A new title and content pair is stored and the timer
	/// reset; the same pair accumulates time until it passes tooltip_MaxTimer_w and the tooltip is
	/// turned on. Nothing happens unless the pointer is inside hrect, the current GUI layer is on
	/// top and no tutorial is showing.
	/// </summary>
	private void setTooltip_w(Rect hrect, String title, String content)
	{
		if (hrect.Contains(Global.gmPos) && Global._guiLayersPointer_current == Global._guiLayersPointer && !Global._isTutorialShowing)
		if (Global._tooltip_title+Global._tooltip_content == title+content)
		{
			tooltip_Time_w += Time.deltaTime;
			if (tooltip_Time_w > tooltip_MaxTimer_w)
			{
				Global._tooltip_is_tooltip    = true;
				Global._tooltip_hrect         = hrect;	
			}
		}
		else
		{
			if (tooltip_Time_w > 0) tooltip_Time_w = 0;
			Global._tooltip_title             = title;
			Global._tooltip_content           = content;
			Global._tooltip_hrect             = hrect;
		}
	}	
	/// <summary>
	/// Adds an extra orange line (for example "Your reserve is empty!") under the tooltip while the
	/// target is hovered; OnGUI clears it every frame.
	/// </summary>
	private void setTooltipWithCooldownTick_w(Rect hrect, String title, String content, String coold)
	{
		setTooltip_w(hrect, title, content);
		if (hrect.Contains(Global.gmPos) && Global._guiLayersPointer_current == Global._guiLayersPointer  && !Global._isTutorialShowing)
		Global._tooltip_cooldown          = coold;
	}	
	/// <summary>
	/// Like the cooldown variant, but the extra line is drawn green.
	/// </summary>
	private void setTooltipWithBottomGreenText_w(Rect hrect, String title, String content, String bottom)
	{
		setTooltip_w(hrect, title, content);
		if (hrect.Contains(Global.gmPos) && Global._guiLayersPointer_current == Global._guiLayersPointer  && !Global._isTutorialShowing)
		{Global._tooltip_cooldown          = bottom;Global._tooltip_bottom_green     = true;}
	}	
	/// <summary>
	/// Sizes and places the tooltip next to hrect. The word-wrapped text height at width 200
	/// decides how many 47 px centre slices are added past a 121 px base. The tooltip sits to the
	/// right of hrect and its height above hrect's top edge, moving to y 5 or to the left side when
	/// it would leave the screen.
	/// </summary>
	public void tooltipShowAt_w(Rect hrect, String title, String content, String cooldown)
	{
		var newInt = 0;
		var asda1 = gstyle_common.f_ar_14_l_wordwrap.CalcHeight(new GUIContent(title+"\n\n"+content),200);
		// Example: a text height of 200 gives floor((200-121)/47)+1 = 2 extra slices, so the full
		// tooltip is 141+2×47 = 235 px tall.
		if (asda1 > 121)newInt  = Mathf.FloorToInt((asda1 - 121)/47)+1;
		var bottom = 0;
		     if (Global._tooltip_is_tooltip_small)            {bottom = 40;}
		else if (Global._tooltip_is_tooltip_small_for_friends){bottom = 40;}
		else                                                  {bottom = 141 + newInt*47;}
		int finalX = (int)(hrect.x + hrect.width);
		int finalY = (int)hrect.y;
		// Raising the tooltip by its own height puts its bottom at the top of hrect; if that would
		// go past the top of the screen it is pinned at y 5.
		if (finalY - bottom >= 0)       finalY = finalY - bottom;
		else					        finalY = 5;
		// The 230 px tooltip plus a 5 px margin moves to the left of hrect when it would reach the
		// right edge of the screen.
		if (finalX + 230 + 5 >= Screen.width)  finalX = (int)(hrect.x - 230 - 5);
			if (Global._tooltip_is_tooltip_small)
			{
				GUI.BeginGroup(new Rect(finalX, finalY, 243, 40));
					GUI.Box                (new Rect(0, 0, 243, 40), string.Empty, gstyle_common._tooltip_globalmap_back);
					GUI.Label              (new Rect(0, 12, 243, 40),        title, gstyle_common.f_ar_14_c_yellowtitle);
				GUI.EndGroup();
			}
			else if (Global._tooltip_is_tooltip_small_for_friends)
			{
				GUI.BeginGroup(new Rect(finalX, finalY, 243, 40));
					GUI.Box                (new Rect(0, 0, 243, 40), string.Empty, gstyle_common._tooltip_globalmap_back);
					GUI.Label              (new Rect(0, 12, 243, 40),        title, gstyle_common.f_ar_14_c_yellowtitle);
				GUI.EndGroup();
			}
			else
			{
				GUI.BeginGroup(new Rect(finalX, finalY, 230, bottom));
						GUI.Box                (new Rect(0,  0, 230, 47), string.Empty, gstyle_common._tooltip_top_back);
						// newInt+1 centre slices from y 47, plus top and bottom slices, add up to
						// exactly 141+newInt×47, the height computed above.
						for (var ln = 0; ln <= newInt; ln ++) {GUI.Box                (new Rect(0, 47+ln*47, 230, 47), string.Empty, gstyle_common._tooltip_center_back);}
						GUI.Box                (new Rect(0, 94+newInt*47, 230, 47), string.Empty, gstyle_common._tooltip_bottom_back);
						GUI.Label              (new Rect(-5,    20, 240, 40),        title, gstyle_common.f_ar_16_c_beigetext);
						GUI.Label              (new Rect(18,    46, 200,130+newInt*47),         content, gstyle_common.f_ar_14_l_wordwrap);
						// The extra line sits 35 px above the bottom of the tooltip and uses the
						// green style only when the green flag was set this frame.
						if (cooldown != string.Empty)
						GUI.Label              (new Rect(18, bottom-35, 200, 30), cooldown, Global._tooltip_bottom_green ? gstyle_common.f_ar_14_l_greenowsimple_ww : gstyle_common.f_ar_14_l_orangeowsimple_ww);
				GUI.EndGroup();
			}
	}
	public void Main()
	{
	}
}
