/*
 * Runs the tutorial steps around the start of a battle, picking each step from Global._userLevel.
 * Each step fills a Hash with popup text, a vertical position, a darkening flag, a callback and
 * optionally a click area or a target tile, then sends it on Global.globalBus as
 * c_GuiMessageController_command_ShowTutorial. When the player finishes a step, its callback sends
 * the next command name through SendMessage, so control moves from method to method by message
 * rather than by direct call. State is shared only through static Global fields such as
 * _userLevel, _isBattleGoingRightNow and _canWeCameraControll. The waiting coroutines check
 * _isBattleGoingRightNow after their waits and stop early if the battle is no longer running.
 */
using System;
using System.Collections;
using UnityScript.Lang;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using Boo.Lang;

public partial class c_GameController_Battle : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Levels 1 to 3 each prompt for one fixed card and go on to tutorial_1_1 only from that
	/// prompt's callback. Level 0 or below skips the card step and goes to tutorial_1_1 after one
	/// frame. A level above 3 matches no branch, so nothing is shown and no next step is sent.
	/// </summary>
	public virtual IEnumerator c_GameController_Battle_command_LetStartNewBattle_tutorial_1()
	{
		if ((Global._userLevel > 0))
		{
			if ((Global._userLevel == 1))
			{
				UnityEngine.GameObject bus = Global.globalBus;
				string command = "c_GuiMessageController_command_ShowTutorial";
				Hash tutorial = new Hash();
				tutorial.Add("text", "Click on a card to add it to the deck.");
				// Integer division puts the popup just below mid-screen: with a height of 768 the
				// value is 384 + 5 = 389.
				tutorial.Add("vposition", (UnityEngine.Screen.height / 2) + 5);
				tutorial.Add("dark", true);
				// The callback sends every card in the full deck whose cardlabel matches to
				// SetBattleCard, so duplicates are each sent. It then moves on to tutorial_1_1
				// even if no card matched.
				tutorial.Add("callbackfunc", new System.Action(delegate
				{
					IEnumerator cards = UnityRuntimeServices.GetEnumerator(Global._battleDeckWithAllCards);
					while (cards.MoveNext())
					{
						object current = cards.Current;
						if (!(current is Hashtable))
						{
							// Deck entries that are not Hashtables are coerced first, so the cast
							// on the next line can read cardlabel from them.
							current = RuntimeServices.Coerce(current, typeof(Hashtable));
						}
						Hashtable card = ((Hashtable)current);
						if (RuntimeServices.EqualityOperator(card["cardlabel"], "towernpc_infantryman"))
						{
							Global.globalBus.SendMessage("c_GameController_Battle_command_SetBattleCard", card);
							UnityRuntimeServices.Update(cards, card);
						}
					}
					Global.globalBus.SendMessage("c_GameController_Battle_command_LetStartNewBattle_tutorial_1_1");
				}));
				Hashtable[] clickAreas = new Hashtable[1];
				Hash clickArea = new Hash();
				clickArea.Add("rect", default(UnityEngine.Rect));
				clickArea.Add("shape", "circle_iconcard");
				clickArea.Add("position", new UnityEngine.Vector2(108, 68));
				// Draws the card icon under the click area, offset 7 px on both axes from the area
				// position (108 + 7 = 115, 68 + 7 = 75). It also sends the tooltip rectangle plus
				// the card's name and description, taken from _fullCardsMap.
				clickArea.Add("guiunderfunc", new System.Action(delegate
				{
					UnityEngine.GUI.Box(new UnityEngine.Rect(115, 75, 56, 56), string.Empty, Global.getCommonIconStyle("npc_icons_towernpc_infantryman", 56));
					UnityScript.Lang.Array tooltip = new UnityScript.Lang.Array();
					tooltip.Push(new UnityEngine.Rect(115, 75, 56, 56));
					tooltip.Push((Global._fullCardsMap["towernpc_infantryman"] as Hashtable)["cname"]);
					tooltip.Push((Global._fullCardsMap["towernpc_infantryman"] as Hashtable)["descr"]);
					Global.globalBus.SendMessage("setTooltip_t", tooltip);
				}));
				clickAreas[0] = new Hashtable(clickArea);
				// The click list holds exactly one area, so this card icon is the only target the
				// prompt offers.
				tutorial.Add("click", new UnityScript.Lang.Array((IEnumerable)clickAreas));
				bus.SendMessage(command, new Hashtable(tutorial));
			}
			else
			{
				if ((Global._userLevel == 2))
				{
					// The level 2 prompt appears only if the player owns at least one plasmabeam.
					// With a count of zero it sends the miss2 command instead, and tutorial_1_1 is
					// not reached from this method.
					if ((Global._get_count_of_money_by_type("unit:spell_plasmabeam") > 0))
					{
						UnityEngine.GameObject bus = Global.globalBus;
						string command = "c_GuiMessageController_command_ShowTutorial";
						Hash tutorial = new Hash();
						tutorial.Add("text", "Click on a card to add it to the deck.");
						tutorial.Add("vposition", (UnityEngine.Screen.height / 2) + 5);
						tutorial.Add("dark", true);
						tutorial.Add("callbackfunc", new System.Action(delegate
						{
							IEnumerator cards = UnityRuntimeServices.GetEnumerator(Global._battleDeckWithAllCards);
							while (cards.MoveNext())
							{
								object current = cards.Current;
								if (!(current is Hashtable))
								{
									current = RuntimeServices.Coerce(current, typeof(Hashtable));
								}
								Hashtable card = ((Hashtable)current);
								if (RuntimeServices.EqualityOperator(card["cardlabel"], "spell_plasmabeam"))
								{
									Global.globalBus.SendMessage("c_GameController_Battle_command_SetBattleCard", card);
									UnityRuntimeServices.Update(cards, card);
								}
							}
							Global.globalBus.SendMessage("c_GameController_Battle_command_LetStartNewBattle_tutorial_1_1");
						}));
						Hashtable[] clickAreas = new Hashtable[1];
						Hash clickArea = new Hash();
						clickArea.Add("rect", default(UnityEngine.Rect));
						clickArea.Add("shape", "circle_iconcard");
						// This card sits in the next icon slot. The area is at x 176 and its icon
						// at 176 + 7 = 183.
						clickArea.Add("position", new UnityEngine.Vector2(176, 68));
						clickArea.Add("guiunderfunc", new System.Action(delegate
						{
							UnityEngine.GUI.Box(new UnityEngine.Rect(183, 75, 56, 56), string.Empty, Global.getCommonIconStyle("spells_icons_spell_plasmabeam", 56));
							UnityScript.Lang.Array tooltip = new UnityScript.Lang.Array();
							tooltip.Push(new UnityEngine.Rect(183, 75, 56, 56));
							tooltip.Push((Global._fullCardsMap["spell_plasmabeam"] as Hashtable)["cname"]);
							tooltip.Push((Global._fullCardsMap["spell_plasmabeam"] as Hashtable)["descr"]);
							Global.globalBus.SendMessage("setTooltip_t", tooltip);
						}));
						clickAreas[0] = new Hashtable(clickArea);
						tutorial.Add("click", new UnityScript.Lang.Array((IEnumerable)clickAreas));
						bus.SendMessage(command, new Hashtable(tutorial));
					}
					else
					{
						Global.globalBus.SendMessage("c_GameController_Battle_command_TUTORIAL_next_10_miss2");
					}
				}
				else
				{
					if ((Global._userLevel == 3))
					{
						// Level 3 follows the same rule with trap_minestretching: with none owned
						// it sends the miss3 command instead of prompting.
						if ((Global._get_count_of_money_by_type("unit:trap_minestretching") > 0))
						{
							UnityEngine.GameObject bus = Global.globalBus;
							string command = "c_GuiMessageController_command_ShowTutorial";
							Hash tutorial = new Hash();
							tutorial.Add("text", "Click on a card to add it to the deck.");
							tutorial.Add("vposition", (UnityEngine.Screen.height / 2) + 5);
							tutorial.Add("dark", true);
							tutorial.Add("callbackfunc", new System.Action(delegate
							{
								IEnumerator cards = UnityRuntimeServices.GetEnumerator(Global._battleDeckWithAllCards);
								while (cards.MoveNext())
								{
									object current = cards.Current;
									if (!(current is Hashtable))
									{
										current = RuntimeServices.Coerce(current, typeof(Hashtable));
									}
									Hashtable card = ((Hashtable)current);
									if (RuntimeServices.EqualityOperator(card["cardlabel"], "trap_minestretching"))
									{
										Global.globalBus.SendMessage("c_GameController_Battle_command_SetBattleCard", card);
										UnityRuntimeServices.Update(cards, card);
									}
								}
								Global.globalBus.SendMessage("c_GameController_Battle_command_LetStartNewBattle_tutorial_1_1");
							}));
							Hashtable[] clickAreas = new Hashtable[1];
							Hash clickArea = new Hash();
							clickArea.Add("rect", default(UnityEngine.Rect));
							clickArea.Add("shape", "circle_iconcard");
							// Third icon slot: the area is at x 240 and the icon at 247.
							clickArea.Add("position", new UnityEngine.Vector2(240, 68));
							clickArea.Add("guiunderfunc", new System.Action(delegate
							{
								UnityEngine.GUI.Box(new UnityEngine.Rect(247, 75, 56, 56), string.Empty, Global.getCommonIconStyle("towers_icons_trap_minestretching", 56));
								UnityScript.Lang.Array tooltip = new UnityScript.Lang.Array();
								tooltip.Push(new UnityEngine.Rect(247, 75, 56, 56));
								tooltip.Push((Global._fullCardsMap["trap_minestretching"] as Hashtable)["cname"]);
								tooltip.Push((Global._fullCardsMap["trap_minestretching"] as Hashtable)["descr"]);
								Global.globalBus.SendMessage("setTooltip_t", tooltip);
							}));
							clickAreas[0] = new Hashtable(clickArea);
							tutorial.Add("click", new UnityScript.Lang.Array((IEnumerable)clickAreas));
							bus.SendMessage(command, new Hashtable(tutorial));
						}
						else
						{
							Global.globalBus.SendMessage("c_GameController_Battle_command_TUTORIAL_next_10_miss3");
						}
					}
				}
			}
		}
		else
		{
			// Yields one frame before sending the next step. This yields a Type object
			// rather than a WaitForEndOfFrame instance, so Unity treats it as an ordinary
			// one-frame yield.
			yield return typeof(UnityEngine.WaitForEndOfFrame);
			Global.globalBus.SendMessage("c_GameController_Battle_command_LetStartNewBattle_tutorial_1_1");
		}
	}

	/// <summary>
	/// Above level 0 this hands off to TUTORIAL_fullscreen. At level 0 or below it prompts the
	/// player to press the Battle! button.
	/// </summary>
	public virtual void c_GameController_Battle_command_LetStartNewBattle_tutorial_1_1()
	{
		if ((Global._userLevel > 0))
		{
			Global.globalBus.SendMessage("c_GameController_Battle_TUTORIAL_fullscreen");
		}
		else
		{
			UnityEngine.GameObject bus = Global.globalBus;
			string command = "c_GuiMessageController_command_ShowTutorial";
			Hash tutorial = new Hash();
			tutorial.Add("text", "Click the button \"Battle!\", to start the battle.");
			// A quarter of the screen height less 84: with a height of 768 the value is 192 - 84 =
			// 108.
			tutorial.Add("vposition", UnityEngine.Screen.height / 4 - 84);
			tutorial.Add("dark", true);
			tutorial.Add("callbackfunc", new System.Action(delegate
			{
				// The callback sets _system_BlockGoBattleClick, hides the popup, and only then
				// sends LetStartRealBattleWithDeck.
				Global._system_BlockGoBattleClick = true;
				Global.globalBus.SendMessage("gui_command_HideTutorial");
				Global.globalBus.SendMessage("c_GameController_Battle_command_LetStartRealBattleWithDeck");
			}));
			Hashtable[] clickAreas = new Hashtable[1];
			Hash clickArea = new Hash();
			clickArea.Add("rect", default(UnityEngine.Rect));
			clickArea.Add("shape", "circle_btngobattle");
			// The click area and the drawn button share the origin 152,427. The label is drawn 10
			// px lower, at 437, inside the same 115×43 box.
			clickArea.Add("position", new UnityEngine.Vector2(152, 427));
			clickArea.Add("guiunderfunc", new System.Action(delegate
			{
				UnityEngine.GUI.Box(new UnityEngine.Rect(152, 427, 115, 43), string.Empty, Global._gstyle_common.rw_button_normal);
				UnityEngine.GUI.Label(new UnityEngine.Rect(152, 437, 115, 43), "Battle!", Global._gstyle_common.f_ar_21_c_brownbutton);
			}));
			clickAreas[0] = new Hashtable(clickArea);
			tutorial.Add("click", new UnityScript.Lang.Array((IEnumerable)clickAreas));
			bus.SendMessage(command, new Hashtable(tutorial));
		}
	}

	/// <summary>
	/// This tests for level exactly 0, unlike the "&gt; 0" tests elsewhere. At level 0 it shows the
	/// ready message, waits 6 s, enables the camera and the battle flag, then prompts for the
	/// reactor card. Other levels restart the camera move and wait 2 s; level 1 then gets a camera
	/// hint, and higher levels go straight to continue_continue.
	/// </summary>
	public virtual IEnumerator c_GameController_Battle_command_LetStartRealBattleWithDeck_continue()
	{
		if ((Global._userLevel == 0))
		{
			StartCoroutine(showBattleMessageForUser("readybuild"));
			yield return new UnityEngine.WaitForSeconds(6);
			Global._canWeCameraControll = true;
			Global._isBattleGoingRightNow = true;
			UnityEngine.GameObject bus = Global.globalBus;
			string command = "c_GuiMessageController_command_ShowTutorial";
			Hash tutorial = new Hash();
			tutorial.Add("text", "Click on a card to add it to the deck.");
			tutorial.Add("vposition", UnityEngine.Screen.height / 4 - 84);
			tutorial.Add("dark", true);
			// For each deck card of type managenerator, the callback clears the previous selection
			// and destroys its cursor objects before selecting this card. If several cards match,
			// the last one stays selected. It sends real_next_2 whether or not any card matched.
			tutorial.Add("callbackfunc", new System.Action(delegate
			{
				IEnumerator cards = UnityRuntimeServices.GetEnumerator(Global._battleDeck);
				while (cards.MoveNext())
				{
					object current = cards.Current;
					if (!(current is Hashtable))
					{
						current = RuntimeServices.Coerce(current, typeof(Hashtable));
					}
					Hashtable card = ((Hashtable)current);
					if (RuntimeServices.EqualityOperator(card["type"], "managenerator"))
					{
						Global._isCurrentSelectedCard = false;
						UnityEngine.Object.Destroy(Global._currentSelectedCardCursorTransparentGO);
						UnityEngine.Object.Destroy(Global._currentSelectedCardCursorGO);
						Global._currentSelectedCardHashtable = null;
						Global._isCurrentSelectedCardCatapult = false;
						Global._currentSelectedCardCatapultGO = null;
						UnityEngine.Object.Destroy(Global._currentSelectedCardCatapultCursorGO);
						Global._isSpellFiredWithOffsetByRow = false;
						Global._isSpellFiredWithOffsetByCell = false;
						Global._GAME_CURSOR = "select";
						Global._currentSelectedCardHashtable = card;
						UnityRuntimeServices.Update(cards, card);
						UnityEngine.AssetBundle cursorBundle = Global.gass;
						// The prefab name is built at run time by joining a prefix with the card
						// type, e.g. "towers_cursor_managenerator", then coerced to string before
						// it is loaded from Global.gass.
						object cursorName = RuntimeServices.InvokeBinaryOperator("op_Addition", "towers_cursor_", card["type"]);
						if (!(cursorName is string))
						{
							cursorName = RuntimeServices.Coerce(cursorName, typeof(string));
						}
						// Both cursors are created at z = -30 and rotated 90° about Y a few lines
						// below. The transparent cursor uses the "towers_cursor_transparent_"
						// prefix.
						Global._currentSelectedCardCursorGO = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(cursorBundle.Load(((string)cursorName)), new UnityEngine.Vector3(0, 0, -30), UnityEngine.Quaternion.identity)));
						UnityRuntimeServices.Update(cards, card);
						UnityEngine.AssetBundle transparentCursorBundle = Global.gass;
						object transparentCursorName = RuntimeServices.InvokeBinaryOperator("op_Addition", "towers_cursor_transparent_", card["type"]);
						if (!(transparentCursorName is string))
						{
							transparentCursorName = RuntimeServices.Coerce(transparentCursorName, typeof(string));
						}
						Global._currentSelectedCardCursorTransparentGO = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(transparentCursorBundle.Load(((string)transparentCursorName)), new UnityEngine.Vector3(0, 0, -30), UnityEngine.Quaternion.identity)));
						UnityRuntimeServices.Update(cards, card);
						Global._currentSelectedCardCursorGO.transform.Rotate(0, 90, 0);
						Global._currentSelectedCardCursorTransparentGO.transform.Rotate(0, 90, 0);
						Global._isCurrentSelectedCard = true;
						// The selection is marked active and stamped with Time.time only after
						// both cursor objects exist.
						Global._currentSelectedCardTime = UnityEngine.Time.time;
					}
				}
				Global.globalBus.SendMessage("c_GameController_Battle_command_LetStartRealBattleWithDeck_real_next_2");
			}));
			Hashtable[] clickAreas = new Hashtable[1];
			Hash clickArea = new Hash();
			clickArea.Add("rect", default(UnityEngine.Rect));
			clickArea.Add("shape", "circle_iconcard");
			// The reactor slot is anchored to the bottom of the screen. With a height of 768 the
			// area is at y 679, and the icon is drawn 7 px in on both axes, at 10,686.
			clickArea.Add("position", new UnityEngine.Vector2(3, UnityEngine.Screen.height - 89));
			clickArea.Add("guiunderfunc", new System.Action(delegate
			{
				UnityEngine.GUI.Box(new UnityEngine.Rect(10, UnityEngine.Screen.height - 89 + 7, 56, 56), string.Empty, Global.getCommonIconStyle("managenerator", 56));
				UnityScript.Lang.Array tooltip = new UnityScript.Lang.Array();
				tooltip.Push(new UnityEngine.Rect(10, UnityEngine.Screen.height - 89 + 7, 56, 56));
				tooltip.Push((Global._fullCardsMap["managenerator"] as Hashtable)["cname"]);
				tooltip.Push((Global._fullCardsMap["managenerator"] as Hashtable)["descr"]);
				Global.globalBus.SendMessage("setTooltip_t", tooltip);
			}));
			clickAreas[0] = new Hashtable(clickArea);
			tutorial.Add("click", new UnityScript.Lang.Array((IEnumerable)clickAreas));
			bus.SendMessage(command, new Hashtable(tutorial));
		}
		else
		{
			// The camera coroutine runs alongside this one; the 2 s wait does not wait for it to
			// finish.
			StartCoroutine(returnCameraForRealBattleBegin());
			yield return new UnityEngine.WaitForSeconds(2);
			Global._canWeCameraControll = true;
			if ((Global._userLevel == 1))
			{
				UnityEngine.GameObject bus = Global.globalBus;
				string command = "c_GuiMessageController_command_ShowTutorial";
				Hash tutorial = new Hash();
				tutorial.Add("text", "You can move the camera to the left and to the right with the keys \"A\" and \"D\",\n the cursor keys or by using the mouse.");
				tutorial.Add("vposition", UnityEngine.Screen.height / 4 - 84);
				tutorial.Add("dark", false);
				// This hint closes itself after 4 seconds, and no click area is given. Its
				// callback hides it and starts continue_continue through SendMessage.
				tutorial.Add("autoNextByTimer", true);
				tutorial.Add("autoNextByTimerCount", 4f);
				tutorial.Add("callbackfunc", new System.Action(delegate
				{
					Global.globalBus.SendMessage("gui_command_HideTutorial");
					Global.globalBus.SendMessage("c_GameController_Battle_command_LetStartRealBattleWithDeck_continue_continue");
				}));
				bus.SendMessage(command, new Hashtable(tutorial));
			}
			else
			{
				// Levels above 1 skip the camera hint and start the wave sequence directly.
				StartCoroutine(c_GameController_Battle_command_LetStartRealBattleWithDeck_continue_continue());
			}
		}
	}

	/// <summary>
	/// Resets the battle-seconds counter and marks the battle as running before branching. Above
	/// level 1 the camera is enabled and real_next_3 clears the popup. At levels 0 and 1 the player
	/// is pointed at one tile to build the reactor.
	/// </summary>
	public virtual void c_GameController_Battle_command_LetStartRealBattleWithDeck_real_next_2()
	{
		Global._isBattleGoingRightNowSeconds = 0;
		Global._isBattleGoingRightNow = true;
		if ((Global._userLevel > 1))
		{
			Global._canWeCameraControll = true;
			// real_next_3 is called by name through the UnityScript runtime with no arguments, not
			// as a direct method call.
			UnityScript.Lang.UnityRuntimeServices.Invoke(this, "c_GameController_Battle_command_LetStartRealBattleWithDeck_real_next_3", new object[]
			{
			}, typeof(UnityEngine.MonoBehaviour));
		}
		else
		{
			UnityEngine.GameObject bus = Global.globalBus;
			string command = "c_GuiMessageController_command_ShowTutorial";
			Hash tutorial = new Hash();
			tutorial.Add("text", "Click on the lane to build a Reactor!");
			tutorial.Add("vposition", UnityEngine.Screen.height / 4 - 84);
			tutorial.Add("dark", false);
			tutorial.Add("callbackfunc", new System.Action(delegate
			{
				Global.globalBus.SendMessage("gui_command_HideTutorial");
			}));
			Hash tileClick = new Hash();
			// Row and cell are given as strings; the arrow graphic named below marks tile row 2,
			// cell 8.
			tileClick.Add("row", "2");
			tileClick.Add("cell", "8");
			tileClick.Add("arrow", "common_arrow_bottom");
			tutorial.Add("tileclick", new Hashtable(tileClick));
			bus.SendMessage(command, new Hashtable(tutorial));
		}
	}

	/// <summary>
	/// Above level 1 the reactor needs no build prompt: the card prompt is taken off and the player
	/// builds freely.
	/// </summary>
	public virtual void c_GameController_Battle_command_LetStartRealBattleWithDeck_real_next_3()
	{
		Global.globalBus.SendMessage("gui_command_HideTutorial");
	}

	/// <summary>
	/// Starts the normal wave sequence. It resets the wave timer to 0 with a 33 s maximum, reads
	/// the level's global wave count, and enables the camera and battle flag. It then waits 6 s,
	/// the configured pause and 2 s before startWaves, about 8 s plus the pause, stopping at any
	/// check that finds the battle over.
	/// </summary>
	private IEnumerator c_GameController_Battle_command_LetStartRealBattleWithDeck_continue_continue()
	{
		StartCoroutine(showBattleMessageForUser("readybuild"));
		Global._nextTimeToNewWaveCUR = 0;
		Global._nextTimeToNewWaveMAX = 33f;
		// The wave count is looked up in _gameLevels under the current level number converted to a
		// string, e.g. level 3 reads key "3", and its glbwavescount is unboxed to an int.
		Global._battle_GLBWAVENUM = RuntimeServices.UnboxInt32((Global._gameLevels[Global._userCurrentLevel.ToString()] as Hashtable)["glbwavescount"]);
		Global._canWeCameraControll = true;
		Global._isBattleGoingRightNow = true;
		yield return new UnityEngine.WaitForSeconds(6);
		// Each wait is followed by this check, so a battle that ended during the delay never
		// reaches startWaves.
		if ((!Global._isBattleGoingRightNow))
		{
			yield break;
		}
		yield return new UnityEngine.WaitForSeconds(Global._system_pausebeforestartwave_from_config);
		if ((!Global._isBattleGoingRightNow))
		{
			yield break;
		}
		StartCoroutine(showBattleMessageForUser("readyattack"));
		yield return new UnityEngine.WaitForSeconds(2);
		if ((!Global._isBattleGoingRightNow))
		{
			yield break;
		}
		StartCoroutine(startWaves());
	}

	/// <summary>
	/// This tutorial variant checks the battle flag only after the configured pause. After the
	/// attack message it waits 6 s, starts the tutorial wave, and waits 3 s more before showing the
	/// warnings.
	/// </summary>
	public virtual IEnumerator c_GameController_Battle_GoStartAfterManaSetInTutorial()
	{
		Global._battle_GLBWAVENUM = RuntimeServices.UnboxInt32((Global._gameLevels[Global._userCurrentLevel.ToString()] as Hashtable)["glbwavescount"]);
		yield return new UnityEngine.WaitForSeconds(Global._system_pausebeforestartwave_from_config);
		if ((!Global._isBattleGoingRightNow))
		{
			yield break;
		}
		StartCoroutine(showBattleMessageForUser("readyattack"));
		yield return new UnityEngine.WaitForSeconds(6);
		StartCoroutine(startTutorialWave());
		yield return new UnityEngine.WaitForSeconds(3);
		// _tutorial_battle_stop is set before the first warning is shown.
		Global._tutorial_battle_stop = true;
		UnityEngine.GameObject bus = Global.globalBus;
		string command = "c_GuiMessageController_command_ShowTutorial";
		Hash tutorial = new Hash();
		tutorial.Add("text", "Attention! The enemy is approaching!");
		tutorial.Add("vposition", UnityEngine.Screen.height / 4 - 84);
		tutorial.Add("dark", false);
		tutorial.Add("autoNextByTimer", true);
		tutorial.Add("autoNextByTimerCount", 4f);
		// The two warnings are chained: the first one's callback shows the second, and each closes
		// itself after 4 s. The mana check runs only from the second callback, about 8 s after the
		// first warning appears.
		tutorial.Add("callbackfunc", new System.Action(delegate
		{
			UnityEngine.GameObject nextBus = Global.globalBus;
			string nextCommand = "c_GuiMessageController_command_ShowTutorial";
			Hash nextTutorial = new Hash();
			nextTutorial.Add("text", "Reactors produce neonium to build towers, but they are defenceless by themselves.");
			nextTutorial.Add("vposition", UnityEngine.Screen.height / 4 - 84);
			nextTutorial.Add("dark", false);
			nextTutorial.Add("autoNextByTimer", true);
			nextTutorial.Add("autoNextByTimerCount", 4f);
			nextTutorial.Add("callbackfunc", new System.Action(delegate
			{
				Global.globalBus.SendMessage("c_GameController_Battle_CheckForMana_BuildTowerForTutorial");
			}));
			nextBus.SendMessage(nextCommand, new Hashtable(nextTutorial));
		}));
		bus.SendMessage(command, new Hashtable(tutorial));
	}

	/// <summary>
	/// With at least 50 mana the tower-building step is sent, e.g. 50 builds and 49 does not. Below
	/// that, only _isTutorialManaHasTakenForCheck is set and no message is sent.
	/// </summary>
	public virtual void c_GameController_Battle_CheckForMana_BuildTowerForTutorial()
	{
		if ((Global._system_manacount >= 50))
		{
			Global.globalBus.SendMessage("c_GameController_Battle_BuildTowerForTutorial");
		}
		else
		{
			Global._isTutorialManaHasTakenForCheck = true;
		}
	}

}
