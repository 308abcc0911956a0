/*
 * Runs the scripted battle tutorial and the per-row flag ("emerald") logic. Tutorial steps are
 * chained through Global.globalBus.SendMessage: each step shows a tutorial message, and that
 * message's callbackfunc sends the name of the next step. The order is BuildTowerForTutorial, then
 * _next, then FinishOfFirstPartTutorial, then goOnNextTutorialWavesWaiter.
 * _pauseAllMobsAndTowersAndTraps and _unpauseAllMobsAndTowersAndTraps toggle the shared flags
 * Global._tutorial_battle_stop and Global._pauseAllWaves, and send stop or begin commands to
 * towers, traps and live mobs. The emerald coroutines wrap their one-time tutorial messages in
 * that pause and unpause pair. Emerald setup fills Global._battleEmeralds keyed by row string, and
 * every object it spawns is registered with the destroy controller's "newbattle" or
 * "newbattleemerald" group.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class c_GameController_Battle : MonoBehaviour
{
	/// <summary>
	/// Shows the first tutorial prompt over a darkened screen with a clickable circle on the card
	/// bar. Its callback selects the deck's "tower_lasergun" card as if the player had picked it,
	/// then sends c_GameController_Battle_BuildTowerForTutorial_next.
	/// </summary>
	public virtual void c_GameController_Battle_BuildTowerForTutorial()
	{
		int num = 0;
		int num2 = 0;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Global._battleDeck);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Hashtable))
			{
				// Entries that are not already Hashtables are converted by the Boo runtime, so the
				// cast below only fails if that conversion fails.
				current = RuntimeServices.Coerce(current, typeof(Hashtable));
			}
			Hashtable hashtable = (Hashtable)current;
			if (RuntimeServices.EqualityOperator(hashtable["type"], "tower_lasergun"))
			{
				num2 = num;
			}
			num++;
		}
		// vposition uses integer division. For example, a height of 768 gives 768 / 4 - 84 = 108.
		Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new Hash
		{
			{
				"text",
				"To strengthen your defence, build a laser cannon."
			},
			{
				"vposition",
				Screen.height / 4 - 84
			},
			{
				"dark",
				true
			},
			{
				"callbackfunc",
				new Action(delegate
				{
					// The deck is scanned again when the callback fires, so the selection uses the
					// deck contents at click time rather than when the prompt was shown.
					IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(Global._battleDeck);
					while (enumerator2.MoveNext())
					{
						object current2 = enumerator2.Current;
						if (!(current2 is Hashtable))
						{
							current2 = RuntimeServices.Coerce(current2, typeof(Hashtable));
						}
						Hashtable hashtable2 = (Hashtable)current2;
						if (RuntimeServices.EqualityOperator(hashtable2["type"], "tower_lasergun"))
						{
							// Clears any earlier selection before the laser gun is selected: it
							// destroys the old cursor objects, drops catapult and spell-offset
							// state, and puts the cursor mode back to "select".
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
							Global._currentSelectedCardHashtable = hashtable2;
							UnityRuntimeServices.Update(enumerator2, hashtable2);
							// The prefab name is built by concatenation, so a card of type
							// "tower_lasergun" loads "towers_cursor_tower_lasergun". Both cursors
							// spawn at z -30.
							Global._currentSelectedCardCursorGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load((string)RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", "towers_cursor_", hashtable2["type"]), typeof(string))), new Vector3(0f, 0f, -30f), Quaternion.identity);
							UnityRuntimeServices.Update(enumerator2, hashtable2);
							Global._currentSelectedCardCursorTransparentGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load((string)RuntimeServices.Coerce(RuntimeServices.InvokeBinaryOperator("op_Addition", "towers_cursor_transparent_", hashtable2["type"]), typeof(string))), new Vector3(0f, 0f, -30f), Quaternion.identity);
							UnityRuntimeServices.Update(enumerator2, hashtable2);
							// Both cursors are turned 90 degrees about Y so they match each other.
							Global._currentSelectedCardCursorGO.transform.Rotate(0f, 90f, 0f);
							Global._currentSelectedCardCursorTransparentGO.transform.Rotate(0f, 90f, 0f);
							Global._isCurrentSelectedCard = true;
							// Stores the selection time together with the selected flag.
							Global._currentSelectedCardTime = UnityEngine.Time.time;
						}
					}
					// Sent after the loop whether or not a laser gun entry was found, so the
					// tutorial always advances.
					Global.globalBus.SendMessage("c_GameController_Battle_BuildTowerForTutorial_next");
				})
			},
			{
				"click",
				new UnityScript.Lang.Array(new Hashtable[]
				{
					new Hash
					{
						{
							"rect",
							default(Rect)
						},
						{
							"shape",
							"circle_iconcard"
						},
						{
							"position",
							new Vector2(60f, (float)(Screen.height - 89))
						},
						{
							"guiunderfunc",
							new Action(delegate
							{
								// Draws the laser gun icon 56 px square, offset 7 px into the
								// click circle. For a height of 768 the circle sits at y 679 and
								// the icon at y 686. The same rect, the card's cname and its descr
								// are sent as a three-item array to setTooltip_t.
								GUI.Box(new Rect(67f, (float)(Screen.height - 89 + 7), 56f, 56f), string.Empty, Global.getCommonIconStyle("tower_lasergun", 56));
								UnityScript.Lang.Array array = new UnityScript.Lang.Array();
								array.Push(new Rect(67f, (float)(Screen.height - 89 + 7), 56f, 56f));
								array.Push((Global._fullCardsMap["tower_lasergun"] as Hashtable)["cname"]);
								array.Push((Global._fullCardsMap["tower_lasergun"] as Hashtable)["descr"]);
								Global.globalBus.SendMessage("setTooltip_t", array);
							})
						}
					}
				})
			}
		});
	}

	/// <summary>
	/// Starts the battle clock before the level check, so players above level 1 get a running
	/// battle with no further prompts. At level 1 or below it shows an undimmed prompt that targets
	/// the tile at row "2", cell "6" with a down arrow. Its callback hides the tutorial and sends
	/// FinishOfFirstPartTutorial.
	/// </summary>
	public virtual void c_GameController_Battle_BuildTowerForTutorial_next()
	{
		Global._isBattleGoingRightNowSeconds = 0;
		Global._isBattleGoingRightNow = true;
		if (Global._userLevel > 1)
		{
			return;
		}
		Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new Hash
		{
			{
				"text",
				"To strengthen your defence, build a laser cannon."
			},
			{
				"vposition",
				Screen.height / 4 - 84
			},
			{
				"dark",
				false
			},
			{
				"callbackfunc",
				new Action(delegate
				{
					Global.globalBus.SendMessage("gui_command_HideTutorial");
					Global.globalBus.SendMessage("c_GameController_Battle_FinishOfFirstPartTutorial");
				})
			},
			{
				"tileclick",
				new Hash
				{
					{
						"row",
						"2"
					},
					{
						"cell",
						"6"
					},
					{
						"arrow",
						"common_arrow_bottom"
					}
				}
			}
		});
	}

	/// <summary>
	/// Lets the tutorial battle run again and shows a message that advances by itself after its 4
	/// second timer. The callback hides the message and sends goOnNextTutorialWavesWaiter.
	/// </summary>
	public virtual void c_GameController_Battle_FinishOfFirstPartTutorial()
	{
		Global._tutorial_battle_stop = false;
		Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new Hash
		{
			{
				"text",
				"Build another towers to protect your base from enemies."
			},
			{
				"vposition",
				Screen.height / 4 - 84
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
					Global.globalBus.SendMessage("goOnNextTutorialWavesWaiter");
				})
			}
		});
	}

	/// <summary>
	/// Waits 5 seconds, then starts the next tutorial waves only if the battle is still going. A
	/// battle that ended during the wait stops here.
	/// </summary>
	public virtual IEnumerator goOnNextTutorialWavesWaiter()
	{
		yield return new WaitForSeconds(5f);
		if (!Global._isBattleGoingRightNow)
		{
			yield break;
		}
		this.goOnNextTutorialWaves();
	}

	/// <summary>
	/// Asks the player to select the damaged tower on the same row "2", cell "6" tile. Clicking it
	/// sets the repaired flag, resumes the battle, allows the laser gun to be taken, and gives
	/// camera control back.
	/// </summary>
	public virtual void c_GameController_Battle_command_TUTORIAL_next_9()
	{
		Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new Hash
		{
			{
				"text",
				"Select the damaged tower."
			},
			{
				"vposition",
				Screen.height / 4 - 84
			},
			{
				"dark",
				false
			},
			{
				"callbackfunc",
				new Action(delegate
				{
					Global._tutorial_HasRepaired = true;
					Global._tutorial_battle_stop = false;
					Global._tutorial_tower_lusergun_canbetaken = true;
					Global._canWeCameraControll = true;
					Global.globalBus.SendMessage("gui_command_HideTutorial");
				})
			},
			{
				"tileclick",
				new Hash
				{
					{
						"row",
						"2"
					},
					{
						"cell",
						"6"
					},
					{
						"arrow",
						"common_arrow_bottom"
					}
				}
			}
		});
	}

	/// <summary>
	/// Spawns one "npc_empty" object for each of rows 0 to 4 at x 62, with z = 27 - 6 * row (27,
	/// 21, 15, 9, 3). Each object is stored in _battleEmptyEnemy under its row string and
	/// registered in the "newbattleemerald" group.
	/// </summary>
	private void setEmptyEnemiesInTheEndOfRows()
	{
		int num = 0;
		int num2 = 4;
		for (int i = num; i <= num2; i++)
		{
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("npc_empty"), new Vector3(62f, 0f, 27f - (float)i * 6f), Quaternion.identity);
			Global._battleEmptyEnemy[i.ToString()] = gameObject;
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[]
			{
				"newbattleemerald",
				gameObject
			}));
		}
	}

	/// <summary>
	/// Plays one fireball explosion on a tile after a random 0.01 to 0.06 second delay, so a row of
	/// them does not fire in lockstep. After 1 second its emitters are turned off and it is handed
	/// to WaiterDestroyer with 10. The null checks skip that cleanup if the object was destroyed
	/// during the wait.
	/// </summary>
	private IEnumerator _makeExplosionOnOneRowOnTheField(int row, int cell)
	{
		yield return new WaitForSeconds(UnityEngine.Random.Range(0.01f, 0.06f));
		Vector3 cPos = Global.getVector3OfTileByRowCol(row, cell, false, false);
		GameObject someFXExp = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellfireball_exp"), new Vector3(cPos.x, 0.4f, cPos.z), Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[]
		{
			"newbattle",
			someFXExp
		}));
		yield return new WaitForSeconds(1f);
		if (someFXExp != null)
		{
			Global.TurnOffEmittersHierarchy(someFXExp.transform);
		}
		if (someFXExp != null)
		{
			Global.WaiterDestroyer(someFXExp, 10);
		}
		yield break;
	}

	public virtual void _pauseAllMobsAndTowersAndTraps()
	{
		// Both flags are set before any unit is told to stop.
		Global._tutorial_battle_stop = true;
		Global._pauseAllWaves = true;
		// Each tower and trap gets the stop command, with no null or death check.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Global._towers);
		while (enumerator.MoveNext())
		{
			DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
			GameObject gameObject = (dictionaryEntry.Value as Hashtable)["go"] as GameObject;
			UnityRuntimeServices.Update(enumerator, dictionaryEntry);
			Global.globalBus.SendMessage("c_GameController_CardClassDistribution_command_StopBeAutomaticBoy", gameObject);
		}
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(Global._traps);
		while (enumerator2.MoveNext())
		{
			DictionaryEntry dictionaryEntry2 = (DictionaryEntry)enumerator2.Current;
			GameObject gameObject2 = (dictionaryEntry2.Value as Hashtable)["go"] as GameObject;
			UnityRuntimeServices.Update(enumerator2, dictionaryEntry2);
			Global.globalBus.SendMessage("c_GameController_CardClassDistribution_command_StopBeAutomaticBoy", gameObject2);
		}
		// _mobs holds one Hashtable per row, and each row holds entries with a "go" object. Only
		// non-null mobs whose s_NpcParams says they are alive are stopped.
		IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(Global._mobs);
		while (enumerator3.MoveNext())
		{
			DictionaryEntry dictionaryEntry3 = (DictionaryEntry)enumerator3.Current;
			object value = dictionaryEntry3.Value;
			if (!(value is Hashtable))
			{
				value = RuntimeServices.Coerce(value, typeof(Hashtable));
			}
			Hashtable hashtable = (Hashtable)value;
			UnityRuntimeServices.Update(enumerator3, dictionaryEntry3);
			IEnumerator enumerator4 = UnityRuntimeServices.GetEnumerator(hashtable);
			while (enumerator4.MoveNext())
			{
				DictionaryEntry dictionaryEntry4 = (DictionaryEntry)enumerator4.Current;
				GameObject gameObject3 = (dictionaryEntry4.Value as Hashtable)["go"] as GameObject;
				UnityRuntimeServices.Update(enumerator4, dictionaryEntry4);
				if (gameObject3 != null)
				{
					if (!((s_NpcParams)gameObject3.GetComponent(typeof(s_NpcParams))).isDead)
					{
						Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_StopBeAutomaticBoy", gameObject3);
					}
				}
			}
		}
	}

	/// <summary>
	/// Reverses the pause: it restarts towers, traps and live mobs, and clears the two flags only
	/// after all begin commands are sent.
	/// </summary>
	public virtual void _unpauseAllMobsAndTowersAndTraps()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Global._towers);
		while (enumerator.MoveNext())
		{
			DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
			GameObject gameObject = (dictionaryEntry.Value as Hashtable)["go"] as GameObject;
			UnityRuntimeServices.Update(enumerator, dictionaryEntry);
			Global.globalBus.SendMessage("c_GameController_CardClassDistribution_command_BeginBeAutomaticBoy", gameObject);
			// A tower with an s_NpcParams that is not dead has its label sent back to the deck
			// through c_GameController_Battle_backTowerUnitToDeck, except during the tutorial huge
			// wave.
			if ((s_NpcParams)gameObject.GetComponent(typeof(s_NpcParams)) != null)
			{
				if (!((s_NpcParams)gameObject.GetComponent(typeof(s_NpcParams))).isDead)
				{
					if (!Global._tutorialHugeWave)
					{
						Global.globalBus.SendMessage("c_GameController_Battle_backTowerUnitToDeck", ((s_NpcParams)gameObject.GetComponent(typeof(s_NpcParams))).label);
					}
				}
			}
		}
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(Global._traps);
		while (enumerator2.MoveNext())
		{
			DictionaryEntry dictionaryEntry2 = (DictionaryEntry)enumerator2.Current;
			GameObject gameObject2 = (dictionaryEntry2.Value as Hashtable)["go"] as GameObject;
			UnityRuntimeServices.Update(enumerator2, dictionaryEntry2);
			Global.globalBus.SendMessage("c_GameController_CardClassDistribution_command_BeginBeAutomaticBoy", gameObject2);
		}
		IEnumerator enumerator3 = UnityRuntimeServices.GetEnumerator(Global._mobs);
		while (enumerator3.MoveNext())
		{
			DictionaryEntry dictionaryEntry3 = (DictionaryEntry)enumerator3.Current;
			object value = dictionaryEntry3.Value;
			if (!(value is Hashtable))
			{
				value = RuntimeServices.Coerce(value, typeof(Hashtable));
			}
			Hashtable hashtable = (Hashtable)value;
			UnityRuntimeServices.Update(enumerator3, dictionaryEntry3);
			IEnumerator enumerator4 = UnityRuntimeServices.GetEnumerator(hashtable);
			while (enumerator4.MoveNext())
			{
				DictionaryEntry dictionaryEntry4 = (DictionaryEntry)enumerator4.Current;
				GameObject gameObject3 = (dictionaryEntry4.Value as Hashtable)["go"] as GameObject;
				UnityRuntimeServices.Update(enumerator4, dictionaryEntry4);
				if (gameObject3 != null)
				{
					if (!((s_NpcParams)gameObject3.GetComponent(typeof(s_NpcParams))).isDead)
					{
						Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_BeginBeAutomaticBoy", gameObject3);
					}
				}
			}
		}
		Global._pauseAllWaves = false;
		Global._tutorial_battle_stop = false;
	}

	/// <summary>
	/// Marks the row's emerald step as used and destroys every flag bottle whose mesh child reports
	/// this row. It then fires ten staggered explosions across the row.
	/// </summary>
	public virtual IEnumerator c_GameController_Battle_command_LetEmeraldExplodeOnBattleRow(int row)
	{
		Global._emeraldsSteps[row.ToString()] = true;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Global._battleEmeraldBotles);
		while (enumerator.MoveNext())
		{
			DictionaryEntry oneEmerald = (DictionaryEntry)enumerator.Current;
			object value = oneEmerald.Value;
			if (!(value is GameObject))
			{
				value = RuntimeServices.Coerce(value, typeof(GameObject));
			}
			GameObject emGO = (GameObject)value;
			UnityRuntimeServices.Update(enumerator, oneEmerald);
			if (emGO != null)
			{
				if (((s_EmeraldParams)emGO.transform.Find("mesh").gameObject.GetComponent(typeof(s_EmeraldParams))).row == row)
				{
					UnityEngine.Object.Destroy(emGO);
				}
			}
		}
		// Cells run from 9 down to 0, and each explosion runs as its own coroutine with its own
		// random delay.
		for (int cellp = 9; cellp >= 0; cellp--)
		{
			base.StartCoroutine(this._makeExplosionOnOneRowOnTheField(row, cellp));
		}
		// Mob life is changed only 0.5 seconds after the explosions start.
		yield return new WaitForSeconds(0.5f);
		// Reads this row's mob table by row string and coerces it to a Hashtable like the other
		// _mobs reads.
		object value2 = Global._mobs[row.ToString()];
		if (!(value2 is Hashtable))
		{
			value2 = RuntimeServices.Coerce(value2, typeof(Hashtable));
		}
		Hashtable rowMobHash = (Hashtable)value2;
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(rowMobHash);
		while (enumerator2.MoveNext())
		{
			DictionaryEntry oneNpc = (DictionaryEntry)enumerator2.Current;
			bool isNpcDead = ((s_NpcParams)((oneNpc.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).isDead;
			UnityRuntimeServices.Update(enumerator2, oneNpc);
			bool isOzMonkey = ((s_NpcParams)((oneNpc.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).label == "ozmonkey";
			UnityRuntimeServices.Update(enumerator2, oneNpc);
			bool isJackBoss = ((s_NpcParams)((oneNpc.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).label == "jackpumpkinhead";
			UnityRuntimeServices.Update(enumerator2, oneNpc);
			bool isGnomeBoss = ((s_NpcParams)((oneNpc.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).label == "kinggnome";
			UnityRuntimeServices.Update(enumerator2, oneNpc);
			// Sets life_CUR to -10 for each living mob in the row, whatever its current life. Mobs
			// labelled "jackpumpkinhead" or "kinggnome" are left untouched.
			if (!isNpcDead && !isJackBoss && !isGnomeBoss)
			{
				((s_NpcParams)((oneNpc.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).life_CUR = -10;
				UnityRuntimeServices.Update(enumerator2, oneNpc);
			}
		}
		// Runs only for the first emerald explosion. It pauses after 1 second and shows a message
		// that advances after 4 seconds. The callback saves tutorial progress, and the units are
		// unpaused 8 seconds after the message appears.
		if (!Global._isTutorial_hasExplodedEmerald)
		{
			yield return new WaitForSeconds(1f);
			this._pauseAllMobsAndTowersAndTraps();
			Global._isTutorial_hasExplodedEmerald = true;
			Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new Hash
			{
				{
					"text",
					"The captured flag has exploded and destroyed the enemies, but now this lane is totally  unprotected! Be careful!"
				},
				{
					"vposition",
					Screen.height / 4 - 84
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
			});
			yield return new WaitForSeconds(8f);
			this._unpauseAllMobsAndTowersAndTraps();
		}
		yield break;
	}

	/// <summary>
	/// Runs only for the first dropped flag, and only while a battle is going. It pauses
	/// everything, shows the message, waits for its callback, then puts a new flag and stand back
	/// on the row of the dropped one and unpauses.
	/// </summary>
	public virtual IEnumerator c_GameController_Battle_dropEmeraldTutorial(GameObject crossGO)
	{
		if (!Global._isTutorial_hasDroppedEmerald && Global._isBattleGoingRightNow)
		{
			this._pauseAllMobsAndTowersAndTraps();
			Global._isTutorial_hasDroppedEmerald = true;
			Vector3 emeraldPos = crossGO.transform.position;
			Vector3 cPos = Camera.main.WorldToScreenPoint(new Vector3(emeraldPos.x, emeraldPos.y + 2f, emeraldPos.z));
			cPos.y = (float)Screen.height - cPos.y;
			Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new Hash
			{
				{
					"text",
					"The enemy has dropped the stolen flag.\nClick on the flag to bring it back to its place."
				},
				{
					"vposition",
					Screen.height / 4 - 84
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
						Global._isTutorial_hasDroppedEmerald_helper = true;
					})
				}
			});
			// The message is sent once; its callback sets the helper flag when the 4 s timer ends. The
			// wait cannot hang after a lost or finished battle.
			while (!Global._isTutorial_hasDroppedEmerald_helper && Global._isBattleGoingRightNow)
			{
				yield return null;
			}
			// If the battle ended while waiting, the tutorial state is reset so a later battle
			// does not start with a showing tutorial or a set helper flag.
			if (!Global._isBattleGoingRightNow)
			{
				Global._isTutorialShowing = false;
				Global._isTutorial_hasDroppedEmerald_helper = false;
			}
			// Tutorial progress is saved on both paths.
			Global.globalBus.SendMessage("c_StartController_command_SaveTutorialProgress");
			yield return new WaitForSeconds(0.2f);
			// crossGO may have been destroyed during the waits. In that case no replacement is
			// spawned, but the unpause still runs.
			if (crossGO != null)
			{
				// The row comes from the mesh child's s_EmeraldParams. Row 3, for example, gives z
				// = 27 - 18 = 9, the same lane position that setEmeraldsOnTheBattleField uses.
				int curEmeraldRow = ((s_EmeraldParams)crossGO.transform.Find("mesh").GetComponent(typeof(s_EmeraldParams))).row;
				GameObject someBackPlaceEmerald = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_emeraldstand"), new Vector3(0f, 0f, (float)(27 - curEmeraldRow * 6)), Quaternion.identity);
				GameObject someBackEmerald = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_emerald"), new Vector3(0f, 2.5f, (float)(27 - curEmeraldRow * 6)), Quaternion.identity);
				// Replaces the row's _battleEmeralds entry with the same four keys used at setup,
				// so the flag counts as present again.
				Global._battleEmeralds[curEmeraldRow.ToString()] = new Hash
				{
					{
						"exists",
						true
					},
					{
						"onthefield",
						true
					},
					{
						"go",
						someBackEmerald
					},
					{
						"gostand",
						someBackPlaceEmerald
					}
				};
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[]
				{
					"newbattleemerald",
					someBackEmerald
				}));
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[]
				{
					"newbattleemerald",
					someBackPlaceEmerald
				}));
				// The dropped flag is destroyed only after its replacement is stored and
				// registered.
				UnityEngine.Object.Destroy(crossGO);
			}
			yield return new WaitForSeconds(1f);
			this._unpauseAllMobsAndTowersAndTraps();
		}
		yield break;
	}

	/// <summary>
	/// Unless the game was just lost already, it takes camera control away and moves _walkerCamera
	/// linearly over 3 seconds to y 40, z -12. It waits the same 3 seconds, then sets the fade-down
	/// flag for the loss screen.
	/// </summary>
	public virtual IEnumerator c_GameController_Battle_command_LetLooseBattleGame()
	{
		if (!Global._isGameWasJustLoose)
		{
			Global._canWeCameraControll = false;
			iTween.MoveTo(Global._walkerCamera, new Hash
			{
				{
					"x",
					Global._minor_X_camPosition()
				},
				{
					"y",
					40
				},
				{
					"z",
					-12
				},
				{
					"time",
					3
				},
				{
					"delay",
					0
				},
				{
					"easetype",
					"linear"
				}
			});
			yield return new WaitForSeconds(3f);
			Global._isFadeDownCounterForLooseBattleGame = true;
		}
		yield break;
	}

	/// <summary>
	/// Chooses the rows by Global.mapRows: 1 gives row 2 only, 3 gives rows 1 to 3, and any other
	/// value gives rows 0 to 4. Each row gets a stand and a flag 2.5 units above it at z = 27 - 6 *
	/// row, both registered in "newbattleemerald".
	/// </summary>
	private void setEmeraldsOnTheBattleField()
	{
		int num = 0;
		int num2 = 4;
		if (Global.mapRows == 1)
		{
			num = 2;
			num2 = 2;
		}
		if (Global.mapRows == 3)
		{
			num = 1;
			num2 = 3;
		}
		for (int i = num; i <= num2; i++)
		{
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_emeraldstand"), new Vector3(0f, 0f, 27f - (float)i * 6f), Quaternion.identity);
			GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_emerald"), new Vector3(0f, 2.5f, 27f - (float)i * 6f), Quaternion.identity);
			Global._battleEmeralds[i.ToString()] = new Hash
			{
				{
					"exists",
					true
				},
				{
					"onthefield",
					true
				},
				{
					"go",
					gameObject2
				},
				{
					"gostand",
					gameObject
				}
			};
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[]
			{
				"newbattleemerald",
				gameObject2
			}));
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[]
			{
				"newbattleemerald",
				gameObject
			}));
		}
		// All five step flags are reset, including rows that got no flag for the current mapRows.
		Global._emeraldsSteps["0"] = false;
		Global._emeraldsSteps["1"] = false;
		Global._emeraldsSteps["2"] = false;
		Global._emeraldsSteps["3"] = false;
		Global._emeraldsSteps["4"] = false;
	}
}
