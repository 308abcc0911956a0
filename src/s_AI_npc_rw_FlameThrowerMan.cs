/*
 * Drives one battle unit that walks along a grid row, picks targets in range, fires an area flame
 * attack, reacts to hits, freezing, paralysis and a madness spell, and explodes on death, damaging
 * everything around it. Update checks health every 0.2 seconds. In automatic mode it also restarts
 * the aiStateMashine coroutine each time a random interval passes, and each run recomputes the
 * unit's cell and then issues one move, one attack or a stop. Most state lives on the shared
 * s_NpcParams component (row, cellForward, isMoving, isDead, isMadness, isForwardGoing) and in the
 * Global tables _mobs, _towers and _battleEmeralds, keyed by row strings or "row_cell" strings.
 * The hit, freeze, paralysis and hand-drop coroutines switch automatic mode off, wait out
 * animation times, and switch it back on.
 */
using System;
using System.Collections;
using System.Globalization;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;
using Object = UnityEngine.Object;
using Array = UnityScript.Lang.Array;

[Serializable]
public partial class s_AI_npc_rw_FlameThrowerMan : s_AI_npc_rw_EmeraldCarrier
{
	/// <summary>
	/// Attack cooldown flag. Starting an attack clears it, and Update sets it again once
	/// speedAttack plus the length of the "attack" clip have passed since creatureCanAttackTime.
	/// </summary>
	public bool creatureCanAttack = true;
	private float creatureCanAttackTime;
	/// <summary>
	/// Bounds for the random delay between state-machine runs, re-rolled on every start of
	/// automatic mode and at the end of every run; with both at 0.2 the delay is always 0.2
	/// seconds.
	/// </summary>
	public float automaticMashineIntervalMin = 0.2f;
	public float automaticMashineIntervalMax = 0.2f;
	/// <summary>
	/// Update schedules state-machine runs only while this is true; the hit, hand-drop, freeze and
	/// paralysis handlers turn it off while they play.
	/// </summary>
	private bool isAutomaticMode;
	private float lastAutomaticMashineTime;
	private float automaticMashineIntervalReal;
	/// <summary>
	/// Target chosen by the latest state-machine run. It is null when the unit is scared or nothing
	/// is in reach, and the attack coroutine checks it both before and after the wind-up.
	/// </summary>
	private GameObject _aiCurrentTarget;
	/// <summary>
	/// Time of the last life check, used to limit Update's death test to once per 0.2 seconds.
	/// </summary>
	private float deathCheckTime;
	public bool hasHand = true;
	public bool isDroppingHand;
	public bool isFreezed;
	public bool isParalized;
	/// <summary>
	/// Set for the whole hit reaction so that a second hit arriving meanwhile is ignored.
	/// </summary>
	public bool isUnderStrike;
	/// <summary>
	/// Only its length is read here: any entry stretches hit and hand-drop timings by
	/// Global._icetower_percentslowage.
	/// </summary>
	public Array someFreezeStack = new Array();
	private Shader someShader;
	/// <summary>
	/// Range for the death explosion's damage, which is rolled separately for every victim and
	/// floored to a whole number.
	/// </summary>
	public float explodedamagemin = 30f;
	public float explodedamagemax = 50f;
	private float paralizeEndTime;
	/// <summary>
	/// Absolute end times (Time.time plus duration) of paralysis casts that are still active;
	/// overlapping casts share this list.
	/// </summary>
	private Array paralizePull = new Array();
	/// <summary>
	/// Debug tile markers under the forward and backward cells. They are replaced on every run and
	/// destroyed at death.
	/// </summary>
	private GameObject test_tile1;
	private GameObject test_tile2;
	/// <summary>
	/// Makes the tutorial-pause branch of Update stop the tween and set the idle attack animation
	/// only once, not every frame.
	/// </summary>
	private bool isAnimationStarted;

	/// <summary>
	/// Runs one decision pass at once and resets the interval clock, so Update does not start
	/// another pass right after it.
	/// </summary>
	public virtual void s_AI_npc_command_runAutomaticForce()
	{
		StartCoroutine_Auto(aiStateMashine());
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Rolls a fresh interval and resets the clock, so the first automatic pass comes one interval
	/// after this call, not immediately.
	/// </summary>
	public virtual void s_AI_npc_FlameThrowerMan_command_BeginBeAutomaticBoy()
	{
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Only the flag changes; coroutines already running keep going and can turn the mode back on
	/// when they finish.
	/// </summary>
	public virtual void s_AI_npc_FlameThrowerMan_command_StopBeAutomaticBoy()
	{
		isAutomaticMode = false;
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// One decision pass: wait out any tutorial pause, refresh the cells, then go down a fixed
	/// priority list. The list is: attack or approach a target; a mad unit retreats; advance to
	/// cell 8; pick up the row's emerald; march on the castle; walk back; leave the field at cell
	/// -4.
	/// </summary>
	private IEnumerator aiStateMashine()
	{
		// Polls once per frame while the tutorial pause flag is set, stopping tweens each frame so
		// the unit cannot drift during the pause.
		while (Global._tutorial_battle_stop)
		{
			iTween.Stop(gameObject);
			yield return null;
		}
		// Death may have been set while the pause loop waited, so a dead unit stops here before
		// moving or retargeting.
		if (GetComponent<s_NpcParams>().isDead)
		{
			yield break;
		}
		// Must come before target search and the debug tiles, because all lookups below read
		// cellForward and the tiles use cellBackward.
		calculateCurrentCells();
		if (test_tile1 != null)
		{
			UnityEngine.Object.DestroyImmediate(test_tile1);
		}
		if (test_tile2 != null)
		{
			UnityEngine.Object.DestroyImmediate(test_tile2);
		}
		test_tile1 = Global.testDrawTileUnderNpc(GetComponent<s_NpcParams>().row, GetComponent<s_NpcParams>().cellForward);
		test_tile2 = Global.testDrawTileUnderNpc(GetComponent<s_NpcParams>().row, GetComponent<s_NpcParams>().cellBackward);
		// A scared unit picks no target and drops through to the movement branches.
		if (GetComponent<s_NpcParams>().isScared)
		{
			_aiCurrentTarget = null;
		}
		else
		{
			_aiCurrentTarget = getOnDistanceEnemyForDamaging();
		}
		if (_aiCurrentTarget != null)
		{
			// The distance is measured from the unit's position shifted by xcenteroffset: minus x
			// when walking forward, plus x when walking backward. For example, at x=10 with offset
			// 1 going forward, it measures from x=9. Out of range means step toward the target.
			if ((!(Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3(gameObject.transform.position.x - GetComponent<s_NpcParams>().xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) <= GetComponent<s_NpcParams>().distanceAttack) && GetComponent<s_NpcParams>().isForwardGoing) || (!(Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3(gameObject.transform.position.x + GetComponent<s_NpcParams>().xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) <= GetComponent<s_NpcParams>().distanceAttack) && !GetComponent<s_NpcParams>().isForwardGoing))
			{
				if (GetComponent<s_NpcParams>().isMoving)
				{
					makeStepToAttackingTarget();
				}
			}
			else
			{
				// Attacks only when the cooldown is over, no hand drop is running and isMoving is
				// still set, which hit, freeze and paralysis clear. Otherwise the unit just stops
				// where it stands.
				if (creatureCanAttack && !isDroppingHand && GetComponent<s_NpcParams>().isMoving)
				{
					iTween.Stop(gameObject);
					creatureCanAttackTime = Time.time;
					creatureCanAttack = false;
					// Faces the target on the horizontal plane only, keeping its own y so it does
					// not tilt.
					gameObject.transform.LookAt(new Vector3(_aiCurrentTarget.transform.position.x, gameObject.transform.position.y, _aiCurrentTarget.transform.position.z));
					StartCoroutine_Auto(s_AI_npc_FlameThrowerMan_command_makeDamageForCurrentTarget());
				}
				else
				{
					iTween.Stop(gameObject);
				}
			}
		}
		else if (GetComponent<s_NpcParams>().cellForward > -4 && GetComponent<s_NpcParams>().isMadness && !GetComponent<s_NpcParams>().isForwardGoing)
		{
			if (GetComponent<s_NpcParams>().isMoving)
			{
				makeStepBackward();
			}
		}
		else
		{
			// A normal unit advances one tile per pass up to cell 8.
			if (GetComponent<s_NpcParams>().cellForward <= 8 && GetComponent<s_NpcParams>().isForwardGoing)
			{
				if (GetComponent<s_NpcParams>().isMoving)
				{
					makeStepForward();
				}
			}
			else
			{
				// Past cell 8, if this row has an emerald entry marked "exists", the unit goes for
				// it; ContainsKey is checked first so rows without an entry fall through.
				if (Global._battleEmeralds.ContainsKey(GetComponent<s_NpcParams>().row.ToString()) && RuntimeServices.ToBool((((System.Collections.Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["exists"])) && GetComponent<s_NpcParams>().cellForward > 8)
				{
					if (GetComponent<s_NpcParams>().isMoving)
					{
						makeEmeraldOnTopOfMob();
					}
				}
				else
				{
					// A forward unit that reaches this point marches on the fixed castle point.
					if (GetComponent<s_NpcParams>().isForwardGoing)
					{
						if (GetComponent<s_NpcParams>().isMoving)
						{
							makeStepForwardToEmeraldCastle();
						}
					}
					else
					{
						// A backward unit walks back one tile per pass until its cell reaches -4.
						if (GetComponent<s_NpcParams>().cellForward > -4 && !GetComponent<s_NpcParams>().isForwardGoing)
						{
							if (GetComponent<s_NpcParams>().isMoving)
							{
								makeStepBackward();
							}
						}
						else
						{
							// At cell -4 or below while walking backward, the unit leaves the
							// battle. It clears the row's onthefield flag if it carries an
							// emerald, marks itself dead, is destroyed and is removed from its row
							// in _mobs.
							if (GetComponent<s_NpcParams>().cellForward <= -4 && !GetComponent<s_NpcParams>().isForwardGoing)
							{
								if (GetComponent<s_NpcParams>().isEmerald)
								{
									((System.Collections.Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["onthefield"] = false;
								}
								GetComponent<s_NpcParams>().isMoving = false;
								iTween.Stop(gameObject);
								GetComponent<s_NpcParams>().isDead = true;
								// Unity's Destroy takes effect after the current frame, so the
								// next line can still read gameObject.name for the _mobs key.
								UnityEngine.Object.Destroy(gameObject);
								((System.Collections.Hashtable)Global._mobs[GetComponent<s_NpcParams>().row.ToString()]).Remove(gameObject.name);
							}
						}
					}
				}
			}
		}
		// Any emerald carrier walking backward at cell -1 or below clears the row's onthefield
		// flag, even if it has not left yet.
		if (GetComponent<s_NpcParams>().cellForward <= -1 && !GetComponent<s_NpcParams>().isForwardGoing && RuntimeServices.ToBool((((System.Collections.Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["onthefield"])) && GetComponent<s_NpcParams>().isEmerald)
		{
			((System.Collections.Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["onthefield"] = false;
		}
		// Re-rolls the delay before the next automatic pass.
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
	}

	/// <summary>
	/// Tweens straight to the target's position in a line, with time equal to distance divided by
	/// walkSpeed. For example, 6 units at walkSpeed 2 takes 3 seconds. Stopping first keeps tweens
	/// from stacking.
	/// </summary>
	private void makeStepToAttackingTarget()
	{
		GetComponent<s_NpcParams>().isMoving = true;
		iTween.Stop(gameObject);
		Vector3 vector = _aiCurrentTarget.transform.position;
		float num = Vector3.Distance(vector, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(vector.x, gameObject.transform.position.y, vector.z));
		iTween.MoveTo(gameObject, new Hashtable
		{
			{
				"x",
				vector.x
			},
			{
				"y",
				vector.y
			},
			{
				"z",
				vector.z
			},
			{
				"time",
				num * 1f / (GetComponent<s_NpcParams>().walkSpeed * 1f)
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
		if (!GetComponent<s_NpcParams>().isDead)
		{
			// A walk animation is set only for a living unit, since death has its own animation.
			GetComponent<s_CreatureAnimationController>().setWalkAnimation();
		}
	}

	/// <summary>
	/// If the row's emerald is on the field, this pass does not move the unit: it stamps the time,
	/// clears the flag and asks the battle controller to explode the emerald on this row. Later
	/// passes find the flag cleared and walk toward the fixed point.
	/// </summary>
	private void makeStepForwardToEmeraldCastle()
	{
		if (RuntimeServices.ToBool((((System.Collections.Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["onthefield"])))
		{
			Global._letNotLooseBattleTime = Time.time;
			((System.Collections.Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()])["onthefield"] = false;
			Global.globalBus.SendMessage("c_GameController_Battle_command_LetEmeraldExplodeOnBattleRow", GetComponent<s_NpcParams>().row);
		}
		else
		{
			GetComponent<s_NpcParams>().isMoving = true;
			iTween.Stop(gameObject);
			// A fixed world position; the tween time follows the same distance divided by
			// walkSpeed rule as the other moves.
			Vector3 vector = new Vector3(-7.9429846f, 0f, 15.65416f);
			float num = Vector3.Distance(vector, gameObject.transform.position);
			gameObject.transform.LookAt(new Vector3(vector.x, gameObject.transform.position.y, vector.z));
			iTween.MoveTo(gameObject, new Hashtable
			{
				{
					"x",
					vector.x
				},
				{
					"y",
					vector.y
				},
				{
					"z",
					vector.z
				},
				{
					"time",
					num * 1f / (GetComponent<s_NpcParams>().walkSpeed * 1f)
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
			if (!GetComponent<s_NpcParams>().isDead)
			{
				GetComponent<s_CreatureAnimationController>().setWalkAnimation();
			}
			if (!Global._isFadeDownCounterForLooseBattleGame)
			{
				// Seconds since the emerald was set off. For example, set off at 10.0: at 13.5
				// this gives 3.5 and the method returns, while at 14.1 it gives 4.1 and the lose
				// message is sent.
				float num2 = Time.time - Global._letNotLooseBattleTime;
				if (!(num2 > 4f))
				{
					return;
				}
				Global.globalBus.SendMessage("c_GameController_Battle_command_LetLooseBattleGame");
			}
		}
	}

	/// <summary>
	/// Moves to the centre of the next tile ahead via Global.getVector3OfTileByRowCol. A scared
	/// unit gets offset 0, so it re-centres on its current tile instead of advancing.
	/// </summary>
	private void makeStepForward()
	{
		GetComponent<s_NpcParams>().isMoving = true;
		iTween.Stop(gameObject);
		int row = GetComponent<s_NpcParams>().row;
		int cellForward = GetComponent<s_NpcParams>().cellForward;
		int num;
		if (GetComponent<s_NpcParams>().isScared)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		Vector3 vector = Global.getVector3OfTileByRowCol(row, cellForward + num, false, false);
		float num2 = Vector3.Distance(vector, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(vector.x, gameObject.transform.position.y, vector.z));
		iTween.MoveTo(gameObject, new Hashtable
		{
			{
				"x",
				vector.x
			},
			{
				"y",
				vector.y
			},
			{
				"z",
				vector.z
			},
			{
				"time",
				num2 * 1f / (GetComponent<s_NpcParams>().walkSpeed * 1f)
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
		if (!GetComponent<s_NpcParams>().isDead)
		{
			GetComponent<s_CreatureAnimationController>().setWalkAnimation();
		}
	}

	/// <summary>
	/// Turns to face the tile behind without moving. Used by the madness spell when the unit is
	/// frozen or paralysed and must not walk.
	/// </summary>
	private void makeLookBackward()
	{
		int row = GetComponent<s_NpcParams>().row;
		int cellForward = GetComponent<s_NpcParams>().cellForward;

		int num;
		if (GetComponent<s_NpcParams>().isScared)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		Vector3 vector = Global.getVector3OfTileByRowCol(row, cellForward - num, false, false);
		float num2 = Vector3.Distance(vector, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(vector.x, gameObject.transform.position.y, vector.z));
	}

	/// <summary>
	/// Mirror of makeStepForward, targeting cellForward minus one, or the current tile when scared.
	/// </summary>
	private void makeStepBackward()
	{
		GetComponent<s_NpcParams>().isMoving = true;
		iTween.Stop(gameObject);
		int row = GetComponent<s_NpcParams>().row;
		int cellForward = GetComponent<s_NpcParams>().cellForward;
		int num;
		if (GetComponent<s_NpcParams>().isScared)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		Vector3 vector = Global.getVector3OfTileByRowCol(row, cellForward - num, false, false);
		float num2 = Vector3.Distance(vector, gameObject.transform.position);
		gameObject.transform.LookAt(new Vector3(vector.x, gameObject.transform.position.y, vector.z));
		iTween.MoveTo(gameObject, new Hashtable
		{
			{
				"x",
				vector.x
			},
			{
				"y",
				vector.y
			},
			{
				"z",
				vector.z
			},
			{
				"time",
				num2 * 1f / (GetComponent<s_NpcParams>().walkSpeed * 1f)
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
		if (!GetComponent<s_NpcParams>().isDead)
		{
			GetComponent<s_CreatureAnimationController>().setWalkAnimation();
		}
	}

	/// <summary>
	/// Works out the cell of the unit's leading edge. When the cell changes, it saves the old one
	/// as cellBackward and checks the emerald bottles. The first bottle whose mesh child matches
	/// the new row and cell is picked up: the unit turns back, is marked as an emerald carrier and
	/// gets an emerald model 6 units above it, and the bottle is destroyed.
	/// </summary>
	private void calculateCurrentCells()
	{
		// The offset follows the walking direction. At x=10 with offset 0.5 the cell is taken at
		// x=9.5 going forward and at x=10.5 going backward.
		int cellByVector = Global.getCellByVector3(new Vector3(gameObject.transform.position.x - GetComponent<s_NpcParams>().xcenteroffset * (float)((!GetComponent<s_NpcParams>().isForwardGoing) ? -1 : 1), gameObject.transform.position.y, gameObject.transform.position.z), false);
		if (cellByVector != GetComponent<s_NpcParams>().cellForward)
		{
			GetComponent<s_NpcParams>().cellBackward = GetComponent<s_NpcParams>().cellForward;
			IEnumerator enumerator = Global._battleEmeraldBotles.GetEnumerator();
			while (enumerator.MoveNext())
			{
				DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
				if (!RuntimeServices.EqualityOperator(dictionaryEntry.Value, null) && ((s_EmeraldParams)(dictionaryEntry.Value as GameObject).transform.Find("mesh").GetComponent<s_EmeraldParams>()).cell == cellByVector && ((s_EmeraldParams)(dictionaryEntry.Value as GameObject).transform.Find("mesh").GetComponent<s_EmeraldParams>()).row == GetComponent<s_NpcParams>().row)
				{
					GetComponent<s_NpcParams>().cellForward = cellByVector;
					GetComponent<s_NpcParams>().isForwardGoing = false;
					GetComponent<s_NpcParams>().isEmerald = true;
					_someEmerald = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_emerald"), Vector3.zero, Quaternion.identity);
					_someEmerald.transform.parent = gameObject.transform;
					_someEmerald.transform.localPosition = new Vector3(0f, 6f, 0f);
					GetComponent<s_NpcParams>().cellForward = cellByVector;
					UnityEngine.Object.Destroy(dictionaryEntry.Value as Object);
					UnityRuntimeServices.Update(enumerator, dictionaryEntry);
					return;
				}
			}
		}
		// Reached when the cell is unchanged or no bottle matched.
		GetComponent<s_NpcParams>().cellForward = cellByVector;
	}

	/// <summary>
	/// The tutorial pause freezes the unit once and skips all logic. Otherwise, for a living unit,
	/// it checks life every 0.2 seconds, and in automatic mode without a hand drop it starts passes
	/// and ends the attack cooldown.
	/// </summary>
	public virtual void Update()
	{
		if (Global._tutorial_battle_stop)
		{
			if (!isAnimationStarted)
			{
				iTween.Stop(gameObject);
				isAnimationStarted = true;
				GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();
			}
			return;
		}
		if (!GetComponent<s_NpcParams>().isDead)
		{
			if (!(Time.time - deathCheckTime <= 0.2f))
			{
				if (GetComponent<s_NpcParams>().life_CUR <= 0)
				{
					// getToDeath sets isDead before its first yield, so later Updates skip this
					// block and the coroutine is started only once.
					StartCoroutine_Auto(getToDeath());
				}
				deathCheckTime = Time.time;
			}
			if (isAutomaticMode && !isDroppingHand)
			{
				if (!(Time.time - lastAutomaticMashineTime <= automaticMashineIntervalReal))
				{
					StartCoroutine_Auto(aiStateMashine());
					lastAutomaticMashineTime = Time.time;
				}
				if (!creatureCanAttack)
				{
					// For example, with speedAttack 1.0 and an attack clip of 1.5 seconds, a new
					// attack is allowed 2.5 seconds after the last one started.
					float num = Time.time - creatureCanAttackTime;
					float num2 = GetComponent<s_NpcParams>().speedAttack;
					AnimationState animationState = GetComponent<s_CreatureAnimationController>().animationt["attack"];
					float length = animationState.length;
					if (!(num <= num2 + length))
					{
						creatureCanAttack = true;
						creatureCanAttackTime = Time.time;
					}
				}
			}
		}
	}

	/// <summary>
	/// Ignored while frozen, paralysed, already reacting or dropping the hand. A critical hit plays
	/// the full hit clip and waits its length minus 0.6 seconds; a normal hit waits the whole short
	/// clip. Both times are stretched when the freeze stack is not empty.
	/// </summary>
	public virtual IEnumerator s_AI_npc_FlameThrowerMan_command_gethitstrike(bool isCrit)
	{
		if (!isFreezed && !isParalized && !isUnderStrike && !isDroppingHand)
		{
			isUnderStrike = true;
			GetComponent<s_NpcParams>().isMoving = false;
			s_AI_npc_FlameThrowerMan_command_StopBeAutomaticBoy();
			iTween.Stop(gameObject);
			if (isCrit)
			{
				// The animation controller returns the clip's length, which sets how long the unit
				// stays stopped. For example, a 1.6-second clip gives a 1.0-second wait.
				float realanimlengthFULL = GetComponent<s_CreatureAnimationController>().setHitAnimation();
				if (someFreezeStack.length > 0)
				{
					realanimlengthFULL = Global.addPercentOfNumber(realanimlengthFULL, Global._icetower_percentslowage);
				}
				yield return new WaitForSeconds(realanimlengthFULL - ((someFreezeStack.length <= 0) ? 0.6f : Global.addPercentOfNumber(0.6f, Global._icetower_percentslowage)));
			}
			else
			{
				float realanimlengthSHORT = GetComponent<s_CreatureAnimationController>().setHitShortAnimation();
				if (someFreezeStack.length > 0)
				{
					realanimlengthSHORT = Global.addPercentOfNumber(realanimlengthSHORT, Global._icetower_percentslowage);
				}
				yield return new WaitForSeconds(realanimlengthSHORT);
			}
			s_AI_npc_FlameThrowerMan_command_BeginBeAutomaticBoy();
			if (!isFreezed && !isParalized)
			{
				GetComponent<s_NpcParams>().isMoving = true;
			}
			// Forces a decision pass at once instead of waiting for the next interval.
			s_AI_npc_command_runAutomaticForce();
			// isUnderStrike stays set for this extra 0.7 seconds (stretched under freeze), so hits
			// in that window get no reaction.
			yield return new WaitForSeconds(someFreezeStack.length <= 0 ? 0.7f : Global.addPercentOfNumber(0.7f, Global._icetower_percentslowage));
			if (!isFreezed && !isParalized)
			{
				GetComponent<s_NpcParams>().isMoving = true;
			}
			isUnderStrike = false;
		}
	}

	/// <summary>
	/// Plays the destroy clip once and clears hasHand for good. setDestroyAnimation is called by
	/// name with the freeze-stack length as its argument.
	/// </summary>
	public virtual IEnumerator s_AI_npc_FlameThrowerMan_command_dropoffhand()
	{
		if (!isFreezed && !isParalized)
		{
			GetComponent<s_NpcParams>().isMoving = false;
			isDroppingHand = true;
			s_AI_npc_FlameThrowerMan_command_StopBeAutomaticBoy();
			hasHand = false;
			iTween.Stop(gameObject);
			UnityRuntimeServices.Invoke(GetComponent<s_CreatureAnimationController>(), "setDestroyAnimation", new object[]
			{
				someFreezeStack.length
			}, typeof(MonoBehaviour));
			float realanimlength = GetComponent<s_CreatureAnimationController>().animationt["destroy"].length;
			if (someFreezeStack.length > 0)
			{
				realanimlength = Global.addPercentOfNumber(realanimlength, Global._icetower_percentslowage);
			}
			yield return new WaitForSeconds(realanimlength - ((someFreezeStack.length <= 0) ? 0.6f : Global.addPercentOfNumber(0.6f, Global._icetower_percentslowage)));
			// Automatic mode comes back here, but Update starts no passes until isDroppingHand is
			// cleared after the next wait.
			s_AI_npc_FlameThrowerMan_command_BeginBeAutomaticBoy();
			if (!isFreezed && !isParalized)
			{
				GetComponent<s_NpcParams>().isMoving = true;
			}
			yield return new WaitForSeconds(someFreezeStack.length <= 0 ? 0.7f : Global.addPercentOfNumber(0.7f, Global._icetower_percentslowage));
			if (!isFreezed && !isParalized)
			{
				GetComponent<s_NpcParams>().isMoving = true;
			}
			isDroppingHand = false;
		}
	}

	/// <summary>
	/// isDead is set first so Update and the state machine stop at once. Loot is dropped only for
	/// units that are neither mad nor cast by someone. Effects are spawned and handed to the
	/// destroy group, and the carried emerald is dropped. The explosion hits the area 0.2 seconds
	/// into the death clip.
	/// </summary>
	private IEnumerator getToDeath()
	{
		GetComponent<s_NpcParams>().isDead = true;
		GetComponent<s_NpcParams>().isMoving = false;
		if (!GetComponent<s_NpcParams>().isMadness && !GetComponent<s_NpcParams>().isCastedBySomeOne)
		{
			Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething", new Array(new object[]
			{
				GetComponent<s_NpcParams>().label,
				gameObject.transform.position,
				GetComponent<s_NpcParams>().row
			}));
		}
		Global._playSound(gameObject, "unit_flamethrowerman_death");
		GameObject spellBum = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_FlamethroverExplosion"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.4f, gameObject.transform.position.z), Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[]
		{
			"newbattleeffects",
			spellBum
		}));
		if (spellBum != null)
		{
			Global._p_FadeOutLight(0.3f, spellBum, 5f);
		}
		Global._playSound(gameObject, "unit_flamethrowerman_fire");
		GameObject hitpoint = Global.TraverseHierarchy(gameObject.transform, "HITPOINT");
		GameObject spellBumGOFIRE = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_TechDeathFlame"), hitpoint.transform.position, Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[]
		{
			"newbattleeffects",
			spellBumGOFIRE
		}));
		spellBumGOFIRE.transform.parent = hitpoint.transform;
		spellBumGOFIRE.transform.localPosition = Vector3.zero;
		spellBumGOFIRE.transform.localEulerAngles = new Vector3(70f, 0f, -7f);
		dropEmeraldIfAny();
		// Clears freeze and paralysis and restores normal animation speed so the death clip is not
		// played frozen.
		if (gameObject != null)
		{
			isFreezed = false;
			isParalized = false;
			GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(1f);
		}
		iTween.Stop(gameObject);
		// Clip length plus one second. For a 2.0-second clip: damage at 0.2 seconds, removal from
		// _mobs at 3.0 seconds, effect cleanup at 6.0 seconds.
		float somedeathtime = GetComponent<s_CreatureAnimationController>().setDeathAnimation() + 1f;
		yield return new WaitForSeconds(0.2f);
		makeDamageForAllWhoNearThisPlace();
		yield return new WaitForSeconds(somedeathtime - 0.2f);
		((System.Collections.Hashtable)Global._mobs[GetComponent<s_NpcParams>().row.ToString()]).Remove(gameObject.name);
		yield return new WaitForSeconds(3f);
		Global.AnimationDeathWaiterDestroyer(gameObject, 5);
		if (spellBumGOFIRE != null)
		{
			Global.TurnOffEmittersHierarchy(spellBumGOFIRE.transform);
		}
		if (spellBumGOFIRE != null)
		{
			Global.WaiterDestroyer(spellBumGOFIRE, 10);
		}
		if (spellBumGOFIRE != null)
		{
			Global._p_FadeOutLight(0.8f, spellBumGOFIRE, 3f);
		}
		if (spellBum != null)
		{
			Global.TurnOffEmittersHierarchy(spellBum.transform);
		}
		if (spellBum != null)
		{
			Global.WaiterDestroyer(spellBum, 2);
		}
		if (test_tile1 != null)
		{
			UnityEngine.Object.DestroyImmediate(test_tile1);
		}
		if (test_tile2 != null)
		{
			UnityEngine.Object.DestroyImmediate(test_tile2);
		}
	}

	/// <summary>
	/// Looks only in the unit's own row for a living mad unit other than itself. The unit must be
	/// at cell -1 or beyond, in this unit's cell or one or two cells ahead in its walking
	/// direction. The first match in hashtable order is returned, otherwise null. For example,
	/// forward at cell 3 checks cells 3, 4 and 5; backward checks 3, 2 and 1.
	/// </summary>
	public virtual GameObject getOnDistanceMadnessEnemyForDamaging()
	{
		GameObject result = null;
		System.Collections.Hashtable hashtable = (System.Collections.Hashtable)Global._mobs[GetComponent<s_NpcParams>().row.ToString()];
		IEnumerator enumerator = hashtable.GetEnumerator();
		while (enumerator.MoveNext())
		{
			DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
			// Each _mobs row table maps a unit name to a hashtable whose "go" entry holds the
			// unit's GameObject.
			GameObject x = (dictionaryEntry.Value as System.Collections.Hashtable)["go"] as GameObject;
			UnityRuntimeServices.Update(enumerator, dictionaryEntry);
			if (x != null)
			{
				int cellForward = x.GetComponent<s_NpcParams>().cellForward;
				bool isDead = x.GetComponent<s_NpcParams>().isDead;
				bool isMadness = x.GetComponent<s_NpcParams>().isMadness;
				string name = x.name;
				// Identity is compared by name, so unit names are expected to be unique.
				if (name != gameObject.name)
				{
					int num = 1;
					if (!GetComponent<s_NpcParams>().isForwardGoing)
					{
						num = -1;
					}
					if (!isDead && isMadness && (cellForward == GetComponent<s_NpcParams>().cellForward || cellForward == GetComponent<s_NpcParams>().cellForward + num * 1 || cellForward == GetComponent<s_NpcParams>().cellForward + num * 2) && cellForward >= -1)
					{
						return x;
					}
				}
			}
		}
		return result;
	}

	public virtual Array getOnDistanceMadnessEnemyForDamaging_RealAttack()
	{
		// Searches rows row-1 to row+1, clipped to 0–4, for mad units one and two cells ahead in
		// the walking direction, plus the unit's own cell.
		Array array = new Array();
		// The outer loop runs twice, and a unit in this unit's own cell is matched only on the
		// first pass, so such a unit is pushed once.
		for (int i = 1; i <= 2; i++)
		{
			for (int j = -1; j <= 1; j++)
			{
				if (GetComponent<s_NpcParams>().row + j >= 0 && GetComponent<s_NpcParams>().row + j <= 4)
				{
					System.Collections.Hashtable hashtable = (System.Collections.Hashtable)Global._mobs[(GetComponent<s_NpcParams>().row + j).ToString()];
					IEnumerator enumerator = hashtable.GetEnumerator();
					while (enumerator.MoveNext())
					{
						DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
						GameObject gameObject = (dictionaryEntry.Value as System.Collections.Hashtable)["go"] as GameObject;
						UnityRuntimeServices.Update(enumerator, dictionaryEntry);
						if (gameObject != null)
						{
							int cellForward = gameObject.GetComponent<s_NpcParams>().cellForward;
							bool isDead = gameObject.GetComponent<s_NpcParams>().isDead;
							bool isMadness = gameObject.GetComponent<s_NpcParams>().isMadness;
							string name = gameObject.name;
							if (name != base.gameObject.name)
							{
								int num = 1;
								if (!GetComponent<s_NpcParams>().isForwardGoing)
								{
									num = -1;
								}
								if (!isDead && isMadness && ((i == 1 && cellForward == GetComponent<s_NpcParams>().cellForward) || cellForward == GetComponent<s_NpcParams>().cellForward + num * i) && cellForward >= -1)
								{
									array.Push(gameObject);
								}
							}
						}
					}
				}
			}
		}
		return array;
	}

	/// <summary>
	/// Used by mad units. Looks in the own row for a living unit that is not mad and that is in
	/// this unit's cell or one or two cells below it. Cell numbers decrease here whatever the
	/// direction flag says. Nothing is returned while this unit is at cell -1 or below.
	/// </summary>
	public virtual GameObject getOnDistanceNotMadnessEnemyForDamaging()
	{
		GameObject result = null;
		System.Collections.Hashtable hashtable = (System.Collections.Hashtable)Global._mobs[GetComponent<s_NpcParams>().row.ToString()];
		IEnumerator enumerator = hashtable.GetEnumerator();
		while (enumerator.MoveNext())
		{
			DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
			int num;
			// The "go" entry is read again for each field it needs.
			if (!RuntimeServices.EqualityOperator((dictionaryEntry.Value as System.Collections.Hashtable)["go"], null))
			{
				num = ((dictionaryEntry.Value as System.Collections.Hashtable)["go"] as GameObject).GetComponent<s_NpcParams>().cellForward;
				UnityRuntimeServices.Update(enumerator, dictionaryEntry);
				bool flag = ((dictionaryEntry.Value as System.Collections.Hashtable)["go"] as GameObject).GetComponent<s_NpcParams>().isDead;
				UnityRuntimeServices.Update(enumerator, dictionaryEntry);
				bool flag2 = ((dictionaryEntry.Value as System.Collections.Hashtable)["go"] as GameObject).GetComponent<s_NpcParams>().isMadness;
				UnityRuntimeServices.Update(enumerator, dictionaryEntry);
				string text = ((dictionaryEntry.Value as System.Collections.Hashtable)["go"] as GameObject).name;
				UnityRuntimeServices.Update(enumerator, dictionaryEntry);
				if (text != gameObject.name && !flag && !flag2 && (num == GetComponent<s_NpcParams>().cellForward || num == GetComponent<s_NpcParams>().cellForward - 1 || num == GetComponent<s_NpcParams>().cellForward - 2) && num >= -1 && GetComponent<s_NpcParams>().cellForward > -1)
				{
					return (dictionaryEntry.Value as System.Collections.Hashtable)["go"] as GameObject;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Same three-row search as the mad-target version, but for living units that are not mad, in
	/// the own cell or one or two cells below, and only while this unit is past cell -1.
	/// </summary>
	public virtual Array getOnDistanceNotMadnessEnemyForDamaging_RealAttack()
	{
		Array array = new Array();
		for (int i = 1; i <= 2; i++)
		{
			for (int j = -1; j <= 1; j++)
			{
				if (GetComponent<s_NpcParams>().row + j >= 0 && GetComponent<s_NpcParams>().row + j <= 4)
				{
					System.Collections.Hashtable hashtable = (System.Collections.Hashtable)Global._mobs[(GetComponent<s_NpcParams>().row + j).ToString()];
					IEnumerator enumerator = hashtable.GetEnumerator();
					while (enumerator.MoveNext())
					{
						DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
						GameObject gameObject = (dictionaryEntry.Value as System.Collections.Hashtable)["go"] as GameObject;
						UnityRuntimeServices.Update(enumerator, dictionaryEntry);
						if (gameObject != null)
						{
							int cellForward = gameObject.GetComponent<s_NpcParams>().cellForward;
							bool isDead = gameObject.GetComponent<s_NpcParams>().isDead;
							bool isMadness = gameObject.GetComponent<s_NpcParams>().isMadness;
							string name = gameObject.name;
							// A unit in this unit's own cell is matched only on the first pass of
							// the outer loop and is pushed once.
							if (name != base.gameObject.name && !isDead && !isMadness && ((i == 1 && cellForward == GetComponent<s_NpcParams>().cellForward) || cellForward == GetComponent<s_NpcParams>().cellForward - i) && cellForward >= -1 && GetComponent<s_NpcParams>().cellForward > -1)
							{
								array.Push(gameObject);
							}
						}
					}
				}
			}
		}
		return array;
	}

	/// <summary>
	/// No target while at cell -1 or below. A mad unit hunts only units that are not mad. A normal
	/// unit takes mad units first, then towers in its own row at distance 0, 1 and 2 in its walking
	/// direction, nearest first. A tower counts as alive via its s_CardParams if it has one,
	/// otherwise via s_NpcParams.
	/// </summary>
	public virtual GameObject getOnDistanceEnemyForDamaging()
	{
		if (GetComponent<s_NpcParams>().cellForward > -1)
		{
			if (GetComponent<s_NpcParams>().isMadness)
			{
				GameObject onDistanceNotMadnessEnemyForDamaging = getOnDistanceNotMadnessEnemyForDamaging();
				if (onDistanceNotMadnessEnemyForDamaging != null)
				{
					return onDistanceNotMadnessEnemyForDamaging;
				}
				return null;
			}
			else
			{
				GameObject onDistanceMadnessEnemyForDamaging = getOnDistanceMadnessEnemyForDamaging();
				if (onDistanceMadnessEnemyForDamaging != null)
				{
					return onDistanceMadnessEnemyForDamaging;
				}
				for (int i = 0; i <= 2; i++)
				{
					string onDistanceEnemyForDamagingSubSome = getOnDistanceEnemyForDamagingSubSome(i);
					if (Global._towers.ContainsKey(onDistanceEnemyForDamagingSubSome))
					{
						// Tower entries in Global._towers are hashtables keyed by "row_cell" whose
						// "go" value is coerced to a GameObject.
						object obj = (Global._towers[onDistanceEnemyForDamagingSubSome] as System.Collections.Hashtable)["go"];
						if (!(obj is GameObject))
						{
							obj = RuntimeServices.Coerce(obj, typeof(GameObject));
						}
						GameObject gameObject = (GameObject)obj;
						if (gameObject != null)
						{
							if (gameObject.GetComponent<s_CardParams>() == null)
							{
								if (gameObject.GetComponent<s_NpcParams>() != null && !gameObject.GetComponent<s_NpcParams>().isDead)
								{
									return gameObject;
								}
							}
							else
							{
								if (!gameObject.GetComponent<s_CardParams>().isDead)
								{
									return gameObject;
								}
							}
						}
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Builds the list of units that actually take damage when the attack lands. A mad unit returns
	/// only units that are not mad. Otherwise it combines mad units across three rows with living
	/// towers across three rows at distances 1 and 2. Unlike target selection, this does not
	/// include a tower in the unit's own cell.
	/// </summary>
	public virtual Array getOnDistanceEnemyForDamaging_RealAttack()
	{
		Array array = new Array();
		if (GetComponent<s_NpcParams>().isMadness)
		{
			return getOnDistanceNotMadnessEnemyForDamaging_RealAttack();
		}
		array = array.Concat(getOnDistanceMadnessEnemyForDamaging_RealAttack());
		for (int i = 1; i <= 2; i++)
		{
			for (int j = -1; j <= 1; j++)
			{
				string onDistanceEnemyForDamagingSubSome_RealAttack = getOnDistanceEnemyForDamagingSubSome_RealAttack(j, i);
				if (Global._towers.ContainsKey(onDistanceEnemyForDamagingSubSome_RealAttack))
				{
					object obj = (Global._towers[onDistanceEnemyForDamagingSubSome_RealAttack] as System.Collections.Hashtable)["go"];
					if (!(obj is GameObject))
					{
						obj = RuntimeServices.Coerce(obj, typeof(GameObject));
					}
					GameObject gameObject = (GameObject)obj;
					if (gameObject != null)
					{
						if (gameObject.GetComponent<s_CardParams>() == null)
						{
							if (gameObject.GetComponent<s_NpcParams>() != null && !gameObject.GetComponent<s_NpcParams>().isDead)
							{
								array.Push(gameObject);
							}
						}
						else
						{
							if (!gameObject.GetComponent<s_CardParams>().isDead)
							{
								array.Push(gameObject);
							}
						}
					}
				}
			}
		}
		return array;
	}

	/// <summary>
	/// Tower key for a row offset and distance along the walking direction. For example, row 2,
	/// offset -1, cell 5, distance 2 walking backward gives "1_3".
	/// </summary>
	private string getOnDistanceEnemyForDamagingSubSome_RealAttack(int rr, int dist)
	{
		return RuntimeServices.op_Addition(RuntimeServices.op_Addition((GetComponent<s_NpcParams>().row + rr).ToString(), "_"), (GetComponent<s_NpcParams>().cellForward + ((GetComponent<s_NpcParams>().isForwardGoing) ? dist : (-1 * dist))).ToString());
	}

	/// <summary>
	/// Own-row tower key. For example, row 2, cell 5, distance 1 walking forward gives "2_6".
	/// </summary>
	private string getOnDistanceEnemyForDamagingSubSome(int dist)
	{
		return RuntimeServices.op_Addition(RuntimeServices.op_Addition(GetComponent<s_NpcParams>().row.ToString(), "_"), (GetComponent<s_NpcParams>().cellForward + ((GetComponent<s_NpcParams>().isForwardGoing) ? dist : (-1 * dist))).ToString());
	}

	/// <summary>
	/// Plays the fire sound, spawns one burst effect at a tile position, registers it for group
	/// destruction and hands it to Global.WaiterDestroyer. After 2.5 seconds its emitters are
	/// turned off.
	/// </summary>
	public virtual IEnumerator s_AI_npc_FlameThrowerMan_command_makeFireEffectOnTheField(Vector3 pos)
	{
		Global._playSound(gameObject, "unit_flamethrowerman_fire");
		GameObject spellBumGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_flamethrower_explosion"), pos, Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[]
		{
			"newbattleeffects",
			spellBumGO
		}));
		if (spellBumGO != null)
		{
			Global.WaiterDestroyer(spellBumGO, 7);
		}
		yield return new WaitForSeconds(2.5f);
		if (spellBumGO != null)
		{
			Global.TurnOffEmittersHierarchy(spellBumGO.transform);
		}
	}

	/// <summary>
	/// Attack sequence. It plays the attack clip, attaches muzzle effects under EFF1 and EFF2, and
	/// waits until 0.3 seconds before the clip ends. Then it spawns fire on the mask tiles, removes
	/// the muzzle effects and deals damage. The damaged set is recomputed at that moment, not taken
	/// from the chosen target.
	/// </summary>
	public virtual IEnumerator s_AI_npc_FlameThrowerMan_command_makeDamageForCurrentTarget()
	{
		if (!(_aiCurrentTarget == null) && !isFreezed && !isParalized)
		{
			GetComponent<s_NpcParams>().isMoving = false;
			float animTime = GetComponent<s_CreatureAnimationController>().setAttackAnimation();
			GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();
			Global._playSound(gameObject, "unit_flamethrowerman_shot");
			GameObject spellEff1 = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_flamethrowerman_eff"), base.transform.position, Quaternion.identity);
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[]
			{
				"newbattleeffects",
				spellEff1
			}));
			spellEff1.transform.parent = Global.TraverseHierarchy(gameObject.transform, "EFF1").transform;
			spellEff1.transform.localPosition = Vector3.zero;
			spellEff1.transform.localEulerAngles = Vector3.zero;
			spellEff1.transform.localScale = new Vector3(1f, 1f, 1f);
			GameObject spellEff2 = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_flamethrowerman_eff"), base.transform.position, Quaternion.identity);
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[]
			{
				"newbattleeffects",
				spellEff2
			}));
			spellEff2.transform.parent = Global.TraverseHierarchy(gameObject.transform, "EFF2").transform;
			spellEff2.transform.localPosition = Vector3.zero;
			spellEff2.transform.localEulerAngles = Vector3.zero;
			spellEff2.transform.localScale = new Vector3(1f, 1f, 1f);
			yield return new WaitForSeconds(animTime - 0.3f);
			// Each entry is (row offset, cells ahead), and cells ahead is multiplied by the
			// walking sign. For example, at row 2, cell 4 going forward, fire lands on cells 5 and
			// 6 of rows 1, 2 and 3; going backward it lands on cells 3 and 2.
			Array maskFire = new Array(new Vector2[]
			{
				new Vector2(0f, 1f),
				new Vector2(0f, 2f),
				new Vector2(1f, 1f),
				new Vector2(1f, 2f),
				new Vector2(-1f, 1f),
				new Vector2(-1f, 2f)
			});
			IEnumerator enumerator = maskFire.GetEnumerator();
			while (enumerator.MoveNext())
			{
				Vector2 someRRCC = (Vector2)enumerator.Current;
				// Skips tiles outside the field, so edge rows get fewer fire effects.
				if (Global._isFieldContains((int)(someRRCC.x + GetComponent<s_NpcParams>().row), (int)((float)((!GetComponent<s_NpcParams>().isForwardGoing) ? -1 : 1) * someRRCC.y + (float)GetComponent<s_NpcParams>().cellForward)))
				{
					StartCoroutine_Auto(s_AI_npc_FlameThrowerMan_command_makeFireEffectOnTheField(Global.getVector3OfTileByRowCol((int)(someRRCC.x + GetComponent<s_NpcParams>().row), (int)((float)((!GetComponent<s_NpcParams>().isForwardGoing) ? -1 : 1) * someRRCC.y + (float)GetComponent<s_NpcParams>().cellForward), false, false)));
					UnityRuntimeServices.Update(enumerator, someRRCC);
				}
			}
			if (spellEff1 != null)
			{
				UnityEngine.Object.DestroyImmediate(spellEff1);
			}
			if (spellEff2 != null)
			{
				UnityEngine.Object.DestroyImmediate(spellEff2);
			}
			if (!isFreezed && !isParalized)
			{
				GetComponent<s_NpcParams>().isMoving = true;
			}
			// A freeze or paralysis that began during the wind-up cancels the damage even though
			// the effects already played.
			if (!(_aiCurrentTarget == null) && !isFreezed && !isParalized)
			{
				Array some_aiCurrentTargetsArray = getOnDistanceEnemyForDamaging_RealAttack();
				IEnumerator enumerator2 = some_aiCurrentTargetsArray.GetEnumerator();
				while (enumerator2.MoveNext())
				{
					object obj = enumerator2.Current;
					if (!(obj is GameObject))
					{
						obj = RuntimeServices.Coerce(obj, typeof(GameObject));
					}
					GameObject someTargGo = (GameObject)obj;
					// Each target gets its own roll between damage_MIN and damage_MAX, floored,
					// then passed through the shield reduction.
					int num = Mathf.FloorToInt(UnityEngine.Random.Range(GetComponent<s_NpcParams>().damage_MIN, GetComponent<s_NpcParams>().damage_MAX));
					int damage = Global.decreaseDamageForHedgehopperIfShield_foruserunit(someTargGo, num);
					UnityRuntimeServices.Update(enumerator2, someTargGo);
					attackRealTarget(someTargGo, damage);
					UnityRuntimeServices.Update(enumerator2, someTargGo);
				}
			}
		}
	}

	/// <summary>
	/// Death explosion over a 3×3 block: rows row-1 to row+1 (clipped to 0–4) and cells cell-1 to
	/// cell+1. It collects every living unit other than itself at cell -1 or beyond, mad or not,
	/// plus living towers at each "row_cell" key. Each one then takes its own roll of explosion
	/// damage.
	/// </summary>
	private void makeDamageForAllWhoNearThisPlace()
	{
		Array array = new Array();
		for (int i = -1; i <= 1; i++)
		{
			int num = -1;
			while (num <= 1)
			{
				if (GetComponent<s_NpcParams>().row + num >= 0 && GetComponent<s_NpcParams>().row + num <= 4)
				{
					System.Collections.Hashtable hashtable = (System.Collections.Hashtable)Global._mobs[(GetComponent<s_NpcParams>().row + num).ToString()];
					IEnumerator enumerator = hashtable.GetEnumerator();
					while (enumerator.MoveNext())
					{
						DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
						GameObject gameObject = (dictionaryEntry.Value as System.Collections.Hashtable)["go"] as GameObject;
						UnityRuntimeServices.Update(enumerator, dictionaryEntry);
						if (gameObject != null)
						{
							int cellForward = gameObject.GetComponent<s_NpcParams>().cellForward;
							bool isDead = gameObject.GetComponent<s_NpcParams>().isDead;
							string name = gameObject.name;
							if (name != base.gameObject.name && !isDead && cellForward == GetComponent<s_NpcParams>().cellForward + i && cellForward >= -1)
							{
								array.Push(gameObject);
							}
						}
					}
					// Tower key for the block cell being visited. For example, row 3 with offset
					// -1 and cell 4 with offset 1 gives "2_5".
					string text = RuntimeServices.op_Addition(RuntimeServices.op_Addition((GetComponent<s_NpcParams>().row + num).ToString(), "_"), (GetComponent<s_NpcParams>().cellForward + i).ToString());
					if (Global._towers.ContainsKey(text))
					{
						object obj = (Global._towers[text] as System.Collections.Hashtable)["go"];
						if (!(obj is GameObject))
						{
							obj = RuntimeServices.Coerce(obj, typeof(GameObject));
						}
						GameObject gameObject2 = (GameObject)obj;
						if (gameObject2 != null)
						{
							if (gameObject2.GetComponent<s_CardParams>() == null)
							{
								if (gameObject2.GetComponent<s_NpcParams>() != null && !gameObject2.GetComponent<s_NpcParams>().isDead)
								{
									array.Push(gameObject2);
								}
							}
							else
							{
								if (!gameObject2.GetComponent<s_CardParams>().isDead)
								{
									array.Push(gameObject2);
								}
							}
						}
					}
				}
				num++;
			}
		}
		IEnumerator enumerator2 = array.GetEnumerator();
		while (enumerator2.MoveNext())
		{
			object obj2 = enumerator2.Current;
			if (!(obj2 is GameObject))
			{
				obj2 = RuntimeServices.Coerce(obj2, typeof(GameObject));
			}
			GameObject objectForDamaging = (GameObject)obj2;
			int num2 = Mathf.FloorToInt(UnityEngine.Random.Range(explodedamagemin, explodedamagemax));
			int damage = Global.decreaseDamageForHedgehopperIfShield_foruserunit(objectForDamaging, num2);
			UnityRuntimeServices.Update(enumerator2, objectForDamaging);
			attackRealTarget(objectForDamaging, damage);
			UnityRuntimeServices.Update(enumerator2, objectForDamaging);
		}
	}

	/// <summary>
	/// A null target is skipped. A plain unit loses life_CUR on s_NpcParams and a strike visual is
	/// requested. A card whose isPaling is set passes the damage to its palingGO's card instead.
	/// Life is not clamped and can go below zero; this method does not act on death.
	/// </summary>
	private void attackRealTarget(GameObject who, int damage)
	{
		if (who != null)
		{
			if (who.GetComponent<s_CardParams>() == null)
			{
				who.GetComponent<s_NpcParams>().life_CUR = who.GetComponent<s_NpcParams>().life_CUR - damage;
				Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new Array(new object[]
				{
					false,
					who
				}));
			}
			else
			{
				if (who.GetComponent<s_CardParams>().isPaling)
				{
					who.GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>().life_CUR = who.GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>().life_CUR - damage;
				}
				else
				{
					who.GetComponent<s_CardParams>().life_CUR = who.GetComponent<s_CardParams>().life_CUR - damage;
				}
			}
		}
	}

	/// <summary>
	/// Freezes a living unit: zero animation speed, no movement, automatic mode off. It waits for
	/// the duration, parsed with the invariant culture from the string under "duration", so "2.5"
	/// means 2.5 seconds. Movement and the isFreezed reset are skipped while the unit is asleep.
	/// </summary>
	public virtual IEnumerator s_AI_npc_FlameThrowerMan_SPELL_spellfreezing(System.Collections.Hashtable spellhash)
	{
		if (!(gameObject == null))
		{
			if (!GetComponent<s_NpcParams>().isDead)
			{
				isFreezed = true;
				GetComponent<s_NpcParams>().isFrozen = true;
				GameObject spellBum = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellfreezing"), transform.position, Quaternion.identity);
				spellBum.transform.parent = Global.TraverseHierarchy(transform, "HITPOINT").transform;
				spellBum.transform.localPosition = Vector3.zero;
				spellBum.transform.localEulerAngles = Vector3.zero;
				spellBum.transform.localScale = new Vector3(1f, 1f, 1f);
				// Restoring later uses walkAnimationSpeed, not whatever speed was active when the
				// freeze began.
				float oldanimspeed = GetComponent<s_NpcParams>().walkAnimationSpeed;
				GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(0f);
				GetComponent<s_NpcParams>().isMoving = false;
				s_AI_npc_FlameThrowerMan_command_StopBeAutomaticBoy();
				iTween.Stop(gameObject);
				yield return new WaitForSeconds(float.Parse((string)spellhash["duration"], CultureInfo.InvariantCulture));
				if (!GetComponent<s_NpcParams>().isSlept)
				{
					GetComponent<s_NpcParams>().isMoving = true;
				}
				if (!(gameObject == null))
				{
					if (!GetComponent<s_NpcParams>().isSlept)
					{
						isFreezed = false;
					}
					GetComponent<s_NpcParams>().isFrozen = false;
					// If paralysis is still active, the animation stays stopped and the paralysis
					// coroutine restores speed and automatic mode when it ends.
					if (!isParalized)
					{
						GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(oldanimspeed);
						if (!GetComponent<s_NpcParams>().isSlept)
						{
							s_AI_npc_FlameThrowerMan_command_BeginBeAutomaticBoy();
						}
					}
				}
				if (spellBum != null)
				{
					Global.TurnOffEmittersHierarchy(spellBum.transform);
				}
				if (spellBum != null)
				{
					Global.WaiterDestroyer(spellBum, 10);
				}
			}
		}
	}

	/// <summary>
	/// Latest end time in the paralysis list. An empty list gives float.MinValue, which ends the
	/// wait loop at once.
	/// </summary>
	private float getLatestParalizeEnd()
	{
		float latest = float.MinValue;
		for (int p = 0; p < paralizePull.length; p++)
		{
			latest = Mathf.Max(latest, (float)paralizePull[p]);
		}
		return latest;
	}

	/// <summary>
	/// Every cast pushes its own end time, and each cast's loop polls every 0.1 seconds until the
	/// latest end time in the shared list has passed. For example, a 3-second cast at t=10 and a
	/// 1-second cast at t=11 both hold the unit until t=13. After that, animation runs at 0.8 speed
	/// for 2 seconds, then 1.
	/// </summary>
	public virtual IEnumerator s_AI_npc_FlameThrowerMan_SPELL_spellparalizing(System.Collections.Hashtable spellhash)
	{
		if (!(gameObject == null) && !GetComponent<s_NpcParams>().isDead)
		{
			isParalized = true;
			GetComponent<s_NpcParams>().isParalized = true;
			float _dura = float.Parse((string)spellhash["duration"], CultureInfo.InvariantCulture);
			paralizePull.Push(_dura + Time.time);
			float newdurationfirstpull = getLatestParalizeEnd();
			GameObject spellqqBum = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_paralizespellfull"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + GetComponent<s_NpcParams>().y_eye_Offset, gameObject.transform.position.z), Quaternion.identity);
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[]
			{
				"battleeffects",
				spellqqBum
			}));
			spellqqBum.transform.parent = gameObject.transform;
			spellqqBum.transform.localPosition = Vector3.zero;
			spellqqBum.transform.localEulerAngles = Vector3.zero;
			spellqqBum.transform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
			IEnumerator enumerator = spellqqBum.transform.GetEnumerator();
			while (enumerator.MoveNext())
			{
				// Shortens the particle lifetimes on the effect's children to 0.07, and to 0.03 on
				// the "slash" child.
				Transform transform = (Transform)enumerator.Current;
				if (transform.name.StartsWith("strike"))
				{
					transform.gameObject.GetComponent<ParticleSystem>().startLifetime = 0.07f;
				}
				ParticleSystem[] componentsInChildren = transform.gameObject.GetComponentsInChildren<ParticleSystem>();
				IEnumerator enumerator2 = componentsInChildren.GetEnumerator();
				while (enumerator2.MoveNext())
				{
					ParticleSystem particleSystem = (ParticleSystem)enumerator2.Current;
					particleSystem.startLifetime = 0.07f;
				}
			}
			UnityEngine.Transform someslash = spellqqBum.transform.Find("slash");
			someslash.gameObject.GetComponent<ParticleSystem>().startLifetime = 0.03f;
			GetComponent<s_NpcParams>().isMoving = false;
			s_AI_npc_FlameThrowerMan_command_StopBeAutomaticBoy();
			iTween.Stop(gameObject);
			GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(0f);
			while (newdurationfirstpull >= Time.time)
			{
				for (int p = 0; p <= paralizePull.length - 1; p++)
				{
					if ((float)paralizePull[p] < Time.time)
					{
						paralizePull.RemoveAt(p);
					}
				}
				// The deadline is the latest expiry among the entries in the list, whichever
				// entry was pushed last.
				newdurationfirstpull = getLatestParalizeEnd();
				yield return new WaitForSeconds(0.1f);
			}
			// Movement and automatic mode resume only if no freeze is active; otherwise the freeze
			// coroutine restores them.
			if (!isFreezed)
			{
				GetComponent<s_NpcParams>().isMoving = true;
			}
			if (!GetComponent<s_NpcParams>().isDead)
			{
				isParalized = false;
				GetComponent<s_NpcParams>().isParalized = false;
				GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(0.8f);
				if (!isFreezed)
				{
					s_AI_npc_FlameThrowerMan_command_BeginBeAutomaticBoy();
				}
			}
			yield return new WaitForSeconds(2f);
			if (!GetComponent<s_NpcParams>().isDead)
			{
				GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(1f);
			}
			// Shortens the particle lifetimes again, turns off every child's emitters, then hands
			// the effect to Global.WaiterDestroyer.
			if (!(spellqqBum == null))
			{
				IEnumerator enumerator3 = spellqqBum.transform.GetEnumerator();
				while (enumerator3.MoveNext())
				{
					Transform transform2 = (Transform)enumerator3.Current;
					if (transform2.name.StartsWith("strike"))
					{
						transform2.gameObject.GetComponent<ParticleSystem>().startLifetime = 0.07f;
					}
					transform2.gameObject.GetComponent<ParticleSystem>().startLifetime = 0.07f;
					Global.TurnOffEmittersHierarchy(transform2);
					UnityRuntimeServices.Update(enumerator3, transform2);
				}
				Global.WaiterDestroyer(spellqqBum, 5);
			}
		}
	}

	public virtual IEnumerator s_AI_npc_FlameThrowerMan_TOWER_somefreeze_from_laser(float duration)
	{
		yield break;
	}

	/// <summary>
	/// Applies madness only once per living unit. It turns the unit to walk backward, drops loot
	/// unless the unit was cast by someone, and drops any carried emerald. A frozen or paralysed
	/// unit only turns to face backward; otherwise it steps back. From then on, target selection
	/// looks only for units that are not mad.
	/// </summary>
	public virtual void s_AI_npc_FlameThrowerMan_SPELL_spellmadness()
	{
		if (!(gameObject == null) && !GetComponent<s_NpcParams>().isDead && !GetComponent<s_NpcParams>().isMadness)
		{
			GetComponent<s_NpcParams>().isForwardGoing = false;
			if (!(gameObject == null) && !GetComponent<s_NpcParams>().isDead)
			{
				GetComponent<s_NpcParams>().isMadness = true;
				if (!GetComponent<s_NpcParams>().isCastedBySomeOne)
				{
					Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething", new Array(new object[]
					{
						GetComponent<s_NpcParams>().label,
						gameObject.transform.position,
						GetComponent<s_NpcParams>().row
					}));
				}
				dropEmeraldIfAny();
				if (!isFreezed && !isParalized)
				{
					makeStepBackward();
				}
				else
				{
					makeLookBackward();
				}
			}
		}
	}
}
