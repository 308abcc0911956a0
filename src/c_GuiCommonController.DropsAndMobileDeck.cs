/*
 * Each call draws two immediate-mode GUI layers: the resource drops floating above dead enemies,
 * and the mobile battle-card deck strip. dropFellOffFromDeadMobs walks Global._drop_product. For
 * each live drop it eases the stored fade and offset values toward their targets, projects the
 * drop's world position into GUI space, draws its animation and icon, and passes it to
 * takeDropValue when the pointer passes over it or it is clicked.
 * showBattleDeckPanelAndShopButton_mobile lays out one tile per card in Global._battleDeck. In a
 * real battle the tiles show mana and cooldown state and select towers or fire spells; outside
 * one, a click removes the card and may chain tutorial prompts. Both methods share state only
 * through Global fields and the per-drop and per-card Hashtables, which they change in place, and
 * both open and close their GUI groups in matching pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

public partial class c_GuiCommonController : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Each entry is a DictionaryEntry whose Value is a Hashtable holding "isExists", "fade",
	/// "pos", "xshift", "yshift", "up", "animnum", "restype" and related keys. Only entries with
	/// isExists true are animated and drawn. Collecting a drop clears that flag, so it stops being
	/// drawn on later calls, but the entry is not removed here.
	/// </summary>
	private void dropFellOffFromDeadMobs()
	{
		// Holds GUI.color while the faded icon is drawn, so the alpha change reaches only that
		// icon and is undone afterward.
		UnityEngine.Color savedColor = default(UnityEngine.Color);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Global._drop_product);
		while (enumerator.MoveNext())
		{
			DictionaryEntry entry = (DictionaryEntry)enumerator.Current;
			if (RuntimeServices.ToBool((entry.Value as Hashtable)["isExists"]))
			{
				// iTween.FloatUpdate moves "fade" a step toward 0 here, or toward 1 in the next
				// branch, at speed 0.4. If both flags are set, both branches run, fade-in last.
				if (RuntimeServices.ToBool((entry.Value as Hashtable)["fadeout"]))
				{
					(entry.Value as Hashtable)["fade"] = iTween.FloatUpdate(RuntimeServices.UnboxSingle((entry.Value as Hashtable)["fade"]), (float)0, 0.4f);
					UnityRuntimeServices.Update(enumerator, entry);
				}
				if (RuntimeServices.ToBool((entry.Value as Hashtable)["fadein"]))
				{
					(entry.Value as Hashtable)["fade"] = iTween.FloatUpdate(RuntimeServices.UnboxSingle((entry.Value as Hashtable)["fade"]), (float)1, 0.4f);
					UnityRuntimeServices.Update(enumerator, entry);
				}
				UnityEngine.Vector3 worldPos = (UnityEngine.Vector3)(entry.Value as Hashtable)["pos"];
				UnityRuntimeServices.Update(enumerator, entry);
				// The anchor is 2 world units above the drop. WorldToScreenPoint measures y from
				// the bottom while GUI measures from the top, so y is flipped next. For example, a
				// screen height of 720 and a projected y of 500 give a GUI y of 220.
				UnityEngine.Vector2 screenPos = UnityEngine.Camera.main.WorldToScreenPoint(new UnityEngine.Vector3(worldPos.x, worldPos.y + 2, worldPos.z));
				screenPos.y = (float)UnityEngine.Screen.height - screenPos.y;
				(entry.Value as Hashtable)["xshift"] = iTween.FloatUpdate(RuntimeServices.UnboxSingle((entry.Value as Hashtable)["xshift"]), RuntimeServices.UnboxSingle((entry.Value as Hashtable)["xshiftdestination"]), (float)1);
				UnityRuntimeServices.Update(enumerator, entry);
				// While "up" is set, yshift rises toward -30 (upward on screen) at speed 3. Once
				// it reaches -28 or less, "up" is cleared and the else branch lets it settle down
				// to 70, or to 30 when "mrow" equals "4". The drop therefore pops up, then drops
				// to a row-dependent resting offset.
				if (RuntimeServices.ToBool((entry.Value as Hashtable)["up"]))
				{
					(entry.Value as Hashtable)["yshift"] = iTween.FloatUpdate(RuntimeServices.UnboxSingle((entry.Value as Hashtable)["yshift"]), (float)-30, (float)3);
					UnityRuntimeServices.Update(enumerator, entry);
					float currentYShift = RuntimeServices.UnboxSingle((entry.Value as Hashtable)["yshift"]);
					UnityRuntimeServices.Update(enumerator, entry);
					if (!(currentYShift > -28f))
					{
						(entry.Value as Hashtable)["up"] = false;
						UnityRuntimeServices.Update(enumerator, entry);
					}
				}
				else
				{
					(entry.Value as Hashtable)["yshift"] = iTween.FloatUpdate(RuntimeServices.UnboxSingle((entry.Value as Hashtable)["yshift"]), (float)((!RuntimeServices.EqualityOperator((entry.Value as Hashtable)["mrow"], "4")) ? 70 : 30), (float)1);
					UnityRuntimeServices.Update(enumerator, entry);
				}
				float xShift = RuntimeServices.UnboxSingle((entry.Value as Hashtable)["xshift"]);
				UnityRuntimeServices.Update(enumerator, entry);
				float yShift = RuntimeServices.UnboxSingle((entry.Value as Hashtable)["yshift"]);
				UnityRuntimeServices.Update(enumerator, entry);
				// This is pickup without a click: if no tutorial is showing and canTakeOnFly is
				// true, the pointer position Global.gmPos lying inside the drop's 105x105 box
				// collects it. With screenPos (400, 220), xshift 10 and yshift 70, the box spans
				// (380, 260) to (485, 365).
				if (!Global._isTutorialShowing && RuntimeServices.ToBool((entry.Value as Hashtable)["canTakeOnFly"]) && new UnityEngine.Rect(screenPos.x - 30f + xShift, screenPos.y - 30f + yShift, 105f, 105f).Contains(Global.gmPos))
				{
					(entry.Value as Hashtable)["isExists"] = false;
					UnityRuntimeServices.Update(enumerator, entry);
					takeDropValue(entry.Value as Hashtable);
					Global._playSound(Global._walkerCamera, "sound_ui_takemoney");
				}
				// Everything drawn until the EndGroup below uses coordinates relative to the
				// drop's box.
				UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(screenPos.x - 30f + xShift, screenPos.y - 30f + yShift, 105f, 105f));
				// "animnum" picks one of three 7x7 sprite sheets. GUIAniTexture's returned Vector2
				// is stored back in "animvector", so the next call continues the animation from
				// there. The last argument is true for begin and finish and false for repeat.
				if (RuntimeServices.EqualityOperator((entry.Value as Hashtable)["animnum"], "begin"))
				{
					(entry.Value as Hashtable)["animvector"] = Global.GUIAniTexture(new UnityEngine.Rect(0f, 0f, 105f, 105f), this.gstyle_common.rw_rbf_anim_res_begin.normal.background, 7, 7, 0.1f, (UnityEngine.Vector2)((entry.Value as Hashtable)["animvector"]), true);
					UnityRuntimeServices.Update(enumerator, entry);
				}
				else if (RuntimeServices.EqualityOperator((entry.Value as Hashtable)["animnum"], "repeat"))
				{
					(entry.Value as Hashtable)["animvector"] = Global.GUIAniTexture(new UnityEngine.Rect(0f, 0f, 105f, 105f), this.gstyle_common.rw_rbf_anim_res_repeat.normal.background, 7, 7, 0.1f, (UnityEngine.Vector2)((entry.Value as Hashtable)["animvector"]), false);
					UnityRuntimeServices.Update(enumerator, entry);
				}
				else if (RuntimeServices.EqualityOperator((entry.Value as Hashtable)["animnum"], "finish"))
				{
					(entry.Value as Hashtable)["animvector"] = Global.GUIAniTexture(new UnityEngine.Rect(0f, 0f, 105f, 105f), this.gstyle_common.rw_rbf_anim_res_finish.normal.background, 7, 7, 0.1f, (UnityEngine.Vector2)((entry.Value as Hashtable)["animvector"]), true);
					UnityRuntimeServices.Update(enumerator, entry);
				}
				// The icon's alpha comes from "fade" only while a fade is running. The flags are
				// not changed between here and the restore below, so the save and the restore
				// always pair up.
				if (RuntimeServices.ToBool((entry.Value as Hashtable)["fadeout"]) || RuntimeServices.ToBool((entry.Value as Hashtable)["fadein"]))
				{
					savedColor = UnityEngine.GUI.color;
					object fade = (entry.Value as Hashtable)["fade"];
					UnityEngine.Color fadedColor = UnityEngine.GUI.color;
					fadedColor.a = RuntimeServices.UnboxSingle(fade);
					UnityEngine.GUI.color = fadedColor;
					UnityRuntimeServices.Update(enumerator, entry);
				}
				// Only "credits" drops get an icon. Drops of other restype values show just the
				// animation, yet takeDropValue still adds their value.
				if (RuntimeServices.EqualityOperator((entry.Value as Hashtable)["restype"], "credits"))
				{
					UnityEngine.GUI.Box(new UnityEngine.Rect(22f, 29f, 59f, 48f), string.Empty, Global.getCommonIconStyleNoSqare("resources_credit_drop", 59, 48));
				}
				if (RuntimeServices.ToBool((entry.Value as Hashtable)["fadeout"]) || RuntimeServices.ToBool((entry.Value as Hashtable)["fadein"]))
				{
					UnityEngine.GUI.color = savedColor;
				}
				// An invisible button covering the whole box collects the drop on click and
				// records the click time. Unlike on-the-fly pickup, it plays no sound here and
				// also works while a tutorial is showing.
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(0f, 0f, 105f, 105f), string.Empty, this.gstyle_common.emptystyle))
				{
					Global._someManaHasClickedTime = UnityEngine.Time.time;
					(entry.Value as Hashtable)["isExists"] = false;
					UnityRuntimeServices.Update(enumerator, entry);
					takeDropValue(entry.Value as Hashtable);
				}
				UnityEngine.GUI.EndGroup();
			}
		}
	}

	/// <summary>
	/// A collected drop, taken on the fly or clicked, adds its value to its resource pool,
	/// _systemCredits and the battle-result tally. "value" is coerced to string and parsed, so it
	/// must hold an integer text; a non-numeric value throws before anything is added and aborts
	/// drawing of the remaining drops this frame.
	/// </summary>
	private void takeDropValue(Hashtable drop)
	{
		// Worked example: with 120 stored under the drop's restype and a "value" of 15, the pool
		// becomes 135, and the credit and battle-result counters each grow by 15.
		int value = int.Parse((string)RuntimeServices.Coerce(drop["value"], typeof(string)));
		// The existing pool entry is unboxed as an int, and the sum is written back under the same
		// restype key.
		Global._system_RESOURCES[drop["restype"]] = RuntimeServices.UnboxInt32(Global._system_RESOURCES[drop["restype"]]) + value;
		Global._systemCredits += value;
		Global._battleresult_gettingcredits += value;
	}

	/// <summary>
	/// Draws a 112-pixel-high strip centred at the bottom of the screen. Horizontal centring uses
	/// integer division: a screen width of 1280 and a deck width of 891 give x = 640 - 445 = 195.
	/// </summary>
	private void showBattleDeckPanelAndShopButton_mobile(bool isRealBattle)
	{
		UnityEngine.GUI.BeginGroup(new UnityEngine.Rect((float)(UnityEngine.Screen.width / 2 - Global._mobile_width_battledeck / 2), (float)(UnityEngine.Screen.height - 112), (float)Global._mobile_width_battledeck, 112f));
		// The background width grows by 112 for each slot past five: 555, 667, 779, 891. Any slot
		// count of 5 or fewer, including zero, uses the 555 background.
		if (Global._systemSLOTS <= 5)
		{
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 555f, 107f), string.Empty, this.gstyle_common.mobile_realbattle_cardpanel_background);
		}
		else if (Global._systemSLOTS == 6)
		{
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 667f, 107f), string.Empty, this.gstyle_common.mobile_realbattle_cardpanel_background_06);
		}
		else if (Global._systemSLOTS == 7)
		{
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 779f, 107f), string.Empty, this.gstyle_common.mobile_realbattle_cardpanel_background_07);
		}
		else if (Global._systemSLOTS >= 8)
		{
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 891f, 107f), string.Empty, this.gstyle_common.mobile_realbattle_cardpanel_background_08);
		}
		// The inner group matches the deck width, so tiles past that width are clipped. The two
		// groups are closed together at the end of the method.
		UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(0f, 0f, (float)Global._mobile_width_battledeck, 112f));
		int cardIndex = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Global._battleDeck);
		while (enumerator.MoveNext())
		{
			Hashtable card = (Hashtable)RuntimeServices.Coerce(enumerator.Current, typeof(Hashtable));
			// Tiles are 107 pixels wide on a 112-pixel pitch, leaving a 5-pixel gap; the card at
			// index 3 starts at x 336.
			UnityEngine.GUI.BeginGroup(new UnityEngine.Rect((float)(cardIndex * 112), 0f, 107f, 107f));
			// Card types other than tower and spell keep an empty prefix, so their icon name is
			// the bare "type" value.
			string iconPrefix = string.Empty;
			if (RuntimeServices.EqualityOperator(card["cardtype"], "tower"))
			{
				iconPrefix = "towers_icons_mobile_";
			}
			else if (RuntimeServices.EqualityOperator(card["cardtype"], "spell"))
			{
				iconPrefix = "spells_icons_mobile_";
			}
			UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 107f, 107f), string.Empty, Global.getCommonIconStyle(RuntimeServices.op_Addition(iconPrefix, card["type"]), 107));
			UnityRuntimeServices.Update(enumerator, card);
			Global.GUILabelStroke(new UnityEngine.Rect(65f, 76f, 60f, 25f), (string)RuntimeServices.Coerce(card["manacost"], typeof(string)), this.gstyle_common.font_arial_14_bold_left_s, this.gstyle_common.font_arial_14_bold_left);
			UnityRuntimeServices.Update(enumerator, card);
			// A real battle shows cooldown and mana state and lets the player select cards.
			// Otherwise the tile acts as a remove-from-deck button.
			if (isRealBattle)
			{
				// "currentcooldown", "cooldown" and "manacost" are parsed with int.Parse, so they
				// must hold integer text; anything else throws here.
				if (int.Parse((string)RuntimeServices.Coerce(card["currentcooldown"], typeof(string))) > 0)
				{
					UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 107f, 107f), string.Empty, Global.getCommonIconStyle(RuntimeServices.op_Addition("disable_mobile_", card["type"]), 107));
					UnityRuntimeServices.Update(enumerator, card);
				}
				// A card is playable only if the mana count covers its cost, the battle is running
				// and its cooldown is at most zero. If it is unaffordable or the battle is not
				// running, the else branch below greys it out.
				if (Global._system_manacount >= int.Parse((string)RuntimeServices.Coerce(card["manacost"], typeof(string))) && Global._isBattleGoingRightNow)
				{
					if (int.Parse((string)RuntimeServices.Coerce(card["currentcooldown"], typeof(string))) <= 0)
					{
						// brightflag is set only by the greyed-out branch. On the first call where
						// the card becomes affordable with a cooldown of exactly 0, brighthelper
						// is reset so the highlight animation restarts, and the flag is cleared so
						// this happens once per such change.
						if (int.Parse((string)RuntimeServices.Coerce(card["currentcooldown"], typeof(string))) == 0 && RuntimeServices.ToBool(card["brightflag"]))
						{
							card["brighthelper"] = default(UnityEngine.Vector2);
							UnityRuntimeServices.Update(enumerator, card);
							card["brightflag"] = false;
							UnityRuntimeServices.Update(enumerator, card);
						}
						card["brighthelper"] = Global.GUIAniTexture(new UnityEngine.Rect(0f, 0f, 107f, 107f), this.gstyle_common.battle_cardone_enablepane.normal.background, 4, 4, 0.25f, (UnityEngine.Vector2)card["brighthelper"], true);
						UnityRuntimeServices.Update(enumerator, card);
						if (RuntimeServices.EqualityOperator(Global._selectedCardName, card["type"]))
						{
							UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 107f, 107f), string.Empty, Global.getCommonIconStyle(RuntimeServices.op_Addition("selected_mobile_", card["type"]), 107));
							UnityRuntimeServices.Update(enumerator, card);
						}
						// Clicking the card that is already selected clears every selection field.
						// Clicking another card clears the previous selection first. A tower then
						// gets cursor objects loaded by name and placed at the origin, while a
						// spell only sends a bus message. For spells, _isCurrentSelectedCard stays
						// false, and the selection is tracked only by _selectedCardName.
						if (UnityEngine.GUI.Button(new UnityEngine.Rect(0f, 0f, 107f, 107f), string.Empty, this.gstyle_common.emptystyle) && Global._isBattleGoingRightNow)
						{
							Global._playUI("sound_ui_click");
							if (RuntimeServices.EqualityOperator(Global._selectedCardName, card["type"]))
							{
								Global._isCurrentSelectedCard = false;
								UnityEngine.Object.Destroy(Global._currentSelectedCardCursorTransparentGO);
								UnityEngine.Object.Destroy(Global._currentSelectedCardCursorGO);
								Global._currentSelectedCardHashtable = null;
								Global._isSpellFiredWithOffsetByRow = false;
								Global._isSpellFiredWithOffsetByCell = false;
								Global._selectedCardName = string.Empty;
							}
							else
							{
								Global._isCurrentSelectedCard = false;
								UnityEngine.Object.Destroy(Global._currentSelectedCardCursorTransparentGO);
								UnityEngine.Object.Destroy(Global._currentSelectedCardCursorGO);
								Global._currentSelectedCardHashtable = null;
								Global._isSpellFiredWithOffsetByRow = false;
								Global._isSpellFiredWithOffsetByCell = false;
								if (RuntimeServices.EqualityOperator(card["cardtype"], "tower"))
								{
									Global._currentSelectedCardHashtable = card;
									UnityRuntimeServices.Update(enumerator, card);
									Global._currentSelectedCardCursorGO = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load(RuntimeServices.op_Addition("towers_cursor_", card["type"])), UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
									UnityRuntimeServices.Update(enumerator, card);
									Global._currentSelectedCardCursorTransparentGO = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(Global.gass.Load(RuntimeServices.op_Addition("towers_cursor_transparent_", card["type"])), UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
									UnityRuntimeServices.Update(enumerator, card);
									Global._isCurrentSelectedCard = true;
									Global._currentSelectedCardTime = UnityEngine.Time.time;
								}
								else if (RuntimeServices.EqualityOperator(card["cardtype"], "spell"))
								{
									Global.globalBus.SendMessage("c_GameController_BattleSpells_command_SPELL", card);
									UnityRuntimeServices.Update(enumerator, card);
								}
								object item = card["type"];
								Global._selectedCardName = (string)RuntimeServices.Coerce(item, typeof(string));
								UnityRuntimeServices.Update(enumerator, card);
							}
							// Each hint is shown at most once, because its flag is set before the
							// message is sent. Only the first matching branch runs, and the hints
							// also run when the click deselects a card. vposition is height/4 -
							// 84, which is 96 on a 720-pixel screen. Each callback hides the
							// tutorial and saves its progress.
							if (RuntimeServices.EqualityOperator(card["cardtype"], "spell") && !Global._isTutorial_hasUsedSpell)
							{
								Global._isTutorial_hasUsedSpell = true;
								Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new Hashtable(new Hash
								{
									{
										"text",
										"Select a target for the super-attack!"
									},
									{
										"vposition",
										UnityEngine.Screen.height / 4 - 84
									},
									{
										"dark",
										false
									},
									{
										"autoNextByTimer",
										true
									},
									{
										"autoNextByTimerCount",
										4f
									},
									{
										"callbackfunc",
										new Action(delegate
										{
											Global.globalBus.SendMessage("gui_command_HideTutorial");
											Global.globalBus.SendMessage("c_StartController_command_SaveTutorialProgress");
										})
									}
								}));
							}
							else if (this.isThisTrap(card) && !Global._isTutorial_hasUsedTrap)
							{
								Global._isTutorial_hasUsedTrap = true;
								Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new Hashtable(new Hash
								{
									{
										"text",
										"Select a position to set the trap!"
									},
									{
										"vposition",
										UnityEngine.Screen.height / 4 - 84
									},
									{
										"dark",
										false
									},
									{
										"autoNextByTimer",
										true
									},
									{
										"autoNextByTimerCount",
										4f
									},
									{
										"callbackfunc",
										new Action(delegate
										{
											Global.globalBus.SendMessage("gui_command_HideTutorial");
											Global.globalBus.SendMessage("c_StartController_command_SaveTutorialProgress");
										})
									}
								}));
							}
							else if (RuntimeServices.EqualityOperator(card["type"], "tower_bigobstacle") && !Global._isTutorial_hasUsedWall)
							{
								Global._isTutorial_hasUsedWall = true;
								Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new Hashtable(new Hash
								{
									{
										"text",
										"Select a position to set the Dragon's teeth!"
									},
									{
										"vposition",
										UnityEngine.Screen.height / 4 - 84
									},
									{
										"dark",
										false
									},
									{
										"autoNextByTimer",
										true
									},
									{
										"autoNextByTimerCount",
										4f
									},
									{
										"callbackfunc",
										new Action(delegate
										{
											Global.globalBus.SendMessage("gui_command_HideTutorial");
											Global.globalBus.SendMessage("c_StartController_command_SaveTutorialProgress");
										})
									}
								}));
							}
						}
					}
				}
				else
				{
					card["brightflag"] = true;
					UnityRuntimeServices.Update(enumerator, card);
					UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 107f, 107f), string.Empty, Global.getCommonIconStyle(RuntimeServices.op_Addition("disable_mobile_", card["type"]), 107));
					UnityRuntimeServices.Update(enumerator, card);
					UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 107f, 107f), string.Empty, this.gstyle_common.battle_cardone_nomoney_mobile);
				}
				// The shade group's height is floor(107 * currentcooldown / cooldown), so the
				// shade shrinks as the cooldown runs down. For example, 3 of 4 gives floor(80.25)
				// = 80 pixels. "cooldown" must be a nonzero integer. The shade is drawn whether or
				// not the card is affordable.
				if (int.Parse((string)RuntimeServices.Coerce(card["currentcooldown"], typeof(string))) > 0)
				{
					float groupX = 0f;
					float groupY = 0f;
					float groupWidth = 107f;
					float fullHeight = 107f;
					float scaledHeight = fullHeight * (float)int.Parse((string)RuntimeServices.Coerce(card["currentcooldown"], typeof(string)));
					UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(groupX, groupY, groupWidth, (float)UnityEngine.Mathf.FloorToInt(scaledHeight / (float)int.Parse((string)RuntimeServices.Coerce(card["cooldown"], typeof(string))))));
					UnityRuntimeServices.Update(enumerator, card);
					UnityEngine.GUI.Box(new UnityEngine.Rect(0f, 0f, 107f, 107f), string.Empty, this.gstyle_common.battle_cardone_disablepane);
					UnityEngine.GUI.EndGroup();
				}
			}
			else if (UnityEngine.GUI.Button(new UnityEngine.Rect(0f, 0f, 107f, 107f), string.Empty, this.gstyle_common.emptystyle))
			{
				// Outside a real battle, a click asks the game controller to take this card out of
				// the battle deck.
				Global.globalBus.SendMessage("c_GameController_Battle_command_UnSetBattleCard", card);
				UnityRuntimeServices.Update(enumerator, card);
				// The deck-building tutorial runs only at user level 0. Removing managenerator
				// prompts the player to re-add it, pointing at (68, height/2 - 182), which is 178
				// on a 720-pixel screen.
				if (Global._userLevel == 0)
				{
					if (RuntimeServices.EqualityOperator(card["type"], "managenerator"))
					{
						Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new Hashtable(new Hash
						{
							{
								"isSelect",
								true
							},
							{
								"selectPos",
								new UnityEngine.Vector2(68f, (float)(UnityEngine.Screen.height / 2 - 265 + 83))
							},
							{
								"tutorialPos",
								"bottom"
							},
							{
								"text",
								"Click on a card to add it to the deck."
							},
							{
								"callBack",
								new Action(delegate
								{
									// The callback sends SetBattleCard for every card in the full
									// card list whose type is managenerator.
									IEnumerator allCardsEnumerator = UnityRuntimeServices.GetEnumerator(Global._battleDeckWithAllCards);
									while (allCardsEnumerator.MoveNext())
									{
										Hashtable deckCard = (Hashtable)RuntimeServices.Coerce(allCardsEnumerator.Current, typeof(Hashtable));
										if (RuntimeServices.EqualityOperator(deckCard["type"], "managenerator"))
										{
											Global.globalBus.SendMessage("c_GameController_Battle_command_SetBattleCard", deckCard);
											UnityRuntimeServices.Update(allCardsEnumerator, deckCard);
										}
									}
									// If tower_lasergun is already in the deck, the return below
									// ends only this delegate, skipping the second prompt.
									// Otherwise the player is pointed at x 343 to add the tower.
									IEnumerator deckEnumerator = UnityRuntimeServices.GetEnumerator(Global._battleDeck);
									while (deckEnumerator.MoveNext())
									{
										Hashtable battleCard = (Hashtable)RuntimeServices.Coerce(deckEnumerator.Current, typeof(Hashtable));
										if (RuntimeServices.EqualityOperator(battleCard["type"], "tower_lasergun"))
										{
											return;
										}
									}
									Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new Hashtable(new Hash
									{
										{
											"isSelect",
											true
										},
										{
											"selectPos",
											new UnityEngine.Vector2(343f, (float)(UnityEngine.Screen.height / 2 - 265 + 83 + 0))
										},
										{
											"tutorialPos",
											"bottom"
										},
										{
											"text",
											"Click on a card to add it to the deck."
										},
										{
											"callBack",
											new Action(delegate
											{
												Global.globalBus.SendMessage("c_GameController_Battle_command_letsetTowerToDeckFromTutorial");
											})
										}
									}));
								})
							}
						}));
					}
					// Removing tower_lasergun leads straight to the same x 343 prompt as the end
					// of the managenerator chain.
					if (RuntimeServices.EqualityOperator(card["type"], "tower_lasergun"))
					{
						Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new Hashtable(new Hash
						{
							{
								"isSelect",
								true
							},
							{
								"selectPos",
								new UnityEngine.Vector2(343f, (float)(UnityEngine.Screen.height / 2 - 265 + 83 + 0))
							},
							{
								"tutorialPos",
								"bottom"
							},
							{
								"text",
								"Click on a card to add it to the deck."
							},
							{
								"callBack",
								new Action(delegate
								{
									Global.globalBus.SendMessage("c_GameController_Battle_command_letsetTowerToDeckFromTutorial");
								})
							}
						}));
					}
				}
			}
			UnityEngine.GUI.EndGroup();
			// The index advances for every card, whichever branch ran, so tile positions follow
			// deck order.
			cardIndex++;
		}
		// These two calls close the inner and outer groups opened at the start of the method, and
		// must stay paired with them.
		UnityEngine.GUI.EndGroup();
		UnityEngine.GUI.EndGroup();
	}
}
