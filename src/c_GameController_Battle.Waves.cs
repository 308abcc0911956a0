/*
 * Spawns battle enemies wave by wave and runs the music and on-screen messages that go with each
 * wave. startWaves walks Global._battleWaves and reads each wave's settings from its first entry.
 * It gets the rows the wave may use from getRightRowsByFormation, then starts createNpcAndGoOn for
 * every entry with short random gaps. It stops as soon as Global._isBattleGoingRightNow turns
 * false. startTutorialWave spawns only the first wave, so goOnNextTutorialWaves must remove that
 * wave from the list before handing the rest to startWaves. Rows run 1–3 on a 3-row map and 0–4 on
 * a 5-row map, and a 1-row map uses row 2.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

public partial class c_GameController_Battle : MonoBehaviour
{
	/// <summary>
	/// Draws rows until one differs from notequals. On any map other than 3 or 5 rows it returns 2
	/// at once, without comparing.
	/// </summary>
	private int getRandomNotEqualNumbersRows(int notequals)
	{
		int row = notequals;
		while (row == notequals)
		{
			if (Global.mapRows == 3)
			{
				// Int Range excludes the maximum, so 1..4 gives rows 1 to 3 of a 3-row map.
				row = UnityEngine.Random.Range(1, 4);
			}
			else if (Global.mapRows == 5)
			{
				// The float Range includes 124, so dividing by 25 and flooring gives 0 to 4
				// (124/25 = 4.96), with each row about equally likely.
				row = Mathf.FloorToInt(UnityEngine.Random.Range(0, 124f) / 25f);
			}
			else
			{
				return 2;
			}
		}
		return row;
	}

	/// <summary>
	/// Used only for the third row of a 5-row "3_random_wave". Both earlier picks must differ, so
	/// it loops until it lands on one of the three remaining rows.
	/// </summary>
	private int getRandomNotEqualNumbersRowsFor3(int notequals1, int notequals2)
	{
		int row = notequals1;
		while (row == notequals1 || row == notequals2)
		{
			if (Global.mapRows == 5)
			{
				row = Mathf.FloorToInt(UnityEngine.Random.Range(0, 124f) / 25f);
			}
			else
			{
				return 2;
			}
		}
		return row;
	}

	/// <summary>
	/// Returns the rows a wave's NPCs may use. An unknown formation name leaves the array empty.
	/// "3_random_wave" and "3_near_wave" on a 3-row map simply take all three rows.
	/// </summary>
	private UnityScript.Lang.Array getRightRowsByFormation(string formation)
	{
		UnityScript.Lang.Array rowsArray = new UnityScript.Lang.Array();
		if (Global.mapRows == 1)
		{
			rowsArray.Push(2);
		}
		else if (Global.mapRows == 3)
		{
			if (formation == "simple" || formation == "3_random_wave" || formation == "3_near_wave" || formation == "suicide")
			{
				rowsArray.Push(1);
				rowsArray.Push(2);
				rowsArray.Push(3);
			}
			else if (formation == "1_random_wave")
			{
				rowsArray.Push(UnityEngine.Random.Range(1, 4));
			}
			else if (formation == "2_random_wave")
			{
				int one = UnityEngine.Random.Range(1, 4);
				rowsArray.Push(one);
				rowsArray.Push(this.getRandomNotEqualNumbersRows(one));
			}
			else if (formation == "2_near_wave")
			{
				int one = UnityEngine.Random.Range(1, 4);
				rowsArray.Push(one);
				if (one == 1 || one == 3)
				{
					rowsArray.Push(2);
				}
				if (one == 2)
				{
					// The middle row pairs with a random neighbour: a floored value from 0 to 50
					// gives row 3, and 51 and up gives row 1.
					rowsArray.Push(2 + (Mathf.FloorToInt(UnityEngine.Random.Range(0f, 100f)) <= 50 ? 1 : -1));
				}
			}
		}
		else if (Global.mapRows == 5)
		{
			if (formation == "simple" || formation == "suicide")
			{
				rowsArray.Push(0);
				rowsArray.Push(1);
				rowsArray.Push(2);
				rowsArray.Push(3);
				rowsArray.Push(4);
			}
			else if (formation == "1_random_wave")
			{
				rowsArray.Push(Mathf.FloorToInt(UnityEngine.Random.Range(0, 124f) / 25f));
			}
			else if (formation == "2_random_wave")
			{
				int one = Mathf.FloorToInt(UnityEngine.Random.Range(0, 124f) / 25f);
				rowsArray.Push(one);
				rowsArray.Push(this.getRandomNotEqualNumbersRows(one));
			}
			else if (formation == "3_random_wave")
			{
				int one = Mathf.FloorToInt(UnityEngine.Random.Range(0, 124f) / 25f);
				int two = this.getRandomNotEqualNumbersRows(one);
				int three = this.getRandomNotEqualNumbersRowsFor3(one, two);
				rowsArray.Push(one);
				rowsArray.Push(two);
				rowsArray.Push(three);
			}
			else if (formation == "2_near_wave")
			{
				// Edge rows have only one neighbour, so 0 pairs with 1 and 4 with 3. Middle rows
				// go up or down by the same roughly even coin flip.
				int one = Mathf.FloorToInt(UnityEngine.Random.Range(0, 124f) / 25f);
				rowsArray.Push(one);
				if (one == 0)
				{
					rowsArray.Push(1);
				}
				else if (one == 4)
				{
					rowsArray.Push(3);
				}
				else
				{
					rowsArray.Push(one + (Mathf.FloorToInt(UnityEngine.Random.Range(0, 100f)) <= 50 ? 1 : -1));
				}
			}
			else if (formation == "3_near_wave")
			{
				// Middle rows take both neighbours (for example 2 gives 2, 3, 1). Edge rows take
				// the next two rows inward instead: 0 gives 0, 1, 2 and 4 gives 4, 3, 2.
				int one = Mathf.FloorToInt(UnityEngine.Random.Range(0, 124f) / 25f);
				rowsArray.Push(one);
				if (one == 0)
				{
					rowsArray.Push(1);
					rowsArray.Push(2);
				}
				else if (one == 4)
				{
					rowsArray.Push(3);
					rowsArray.Push(2);
				}
				else
				{
					rowsArray.Push(one + 1);
					rowsArray.Push(one - 1);
				}
			}
		}
		return rowsArray;
	}

	/// <summary>
	/// The yield break at the end of the outer loop means only the first wave is spawned. Pause
	/// checks are not done here.
	/// </summary>
	private IEnumerator startTutorialWave()
	{
		int indexWaves = 0;
		foreach (object current4 in Global._battleWaves)
		{
			UnityScript.Lang.Array oneWave = (UnityScript.Lang.Array)current4;
			indexWaves++;
			// On the first wave isWait is false, so a new battle track always starts. Later waves
			// only switch music when allowed.
			this._playBattleRandomMusic(indexWaves != 1 ? true : false);
			string formation = (string)(oneWave[0] as Hashtable)["formation"];
			if (formation == "full_random_except_suicide")
			{
				// The value floors to 0–6, and 6 occurs only when Range returns exactly 150. Key 1
				// is folded into 0, so "0" comes up about a third of the time and "2" to "5" about
				// a sixth each.
				int newFnm = Mathf.FloorToInt(UnityEngine.Random.Range(0, 150f) / 25f);
				if (newFnm == 1)
				{
					newFnm = 0;
				}
				formation = (string)Global._mapFormation[newFnm.ToString()];
			}
			UnityScript.Lang.Array rowsArray = this.getRightRowsByFormation(formation);
			IEnumerator enumerator124 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(oneWave);
			while (enumerator124.MoveNext())
			{
				Hashtable oneNpc = (Hashtable)enumerator124.Current;
				StartCoroutine_Auto(this.createNpcAndGoOn(oneNpc, formation, rowsArray));
				// The counter grows by 10 for each NPC started.
				Global._currentOutGoingNpcsFromWaves += 10;
				yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 2.5f));
				if (!Global._isBattleGoingRightNow)
				{
					yield break;
				}
			}
			yield break;
		}
	}

	/// <summary>
	/// Shift must run before startWaves so that the tutorial wave just played is not spawned again.
	/// </summary>
	private void goOnNextTutorialWaves()
	{
		Global._battleWaves.Shift();
		StartCoroutine_Auto(this.startWaves());
	}

	/// <summary>
	/// Keeps the quieter mix for 5.5 seconds in total, with the big-wave sound playing 1 second in.
	/// </summary>
	private IEnumerator _forHugeWaveHelper()
	{
		Global._game_makeAllSoundAndMusicSomeQuietForBigWaveSoundAndReturnItAgain();
		yield return new WaitForSeconds(1f);
		Global._playUI("sound_ui_bigwave");
		yield return new WaitForSeconds(4.5f);
		Global._game_makeAllSoundAndMusicSomeQuietForBigWaveSoundAndReturnItAgain_OFF();
	}
	
	private IEnumerator startWaves()
	{
		int indexWaves = 0;
		foreach (object current18 in Global._battleWaves)
		{
			UnityScript.Lang.Array oneWave = (UnityScript.Lang.Array)current18;
			indexWaves++;
			// Shows the huge-wave tutorial on the fifth wave only when _userCurrentLevel is 2.
			if (indexWaves == 5 && Global._userCurrentLevel + 1 == 3)
			{
				StartCoroutine_Auto(this.showTutorialForFlagHugeWave());
			}
			this._playBattleRandomMusic(indexWaves != 1 ? true : false);
			Global._battle_WAVENUM = (int)(oneWave[0] as Hashtable)["glbwavenum"];
			// When indexWaves reaches the list length this is the last wave. The flag keeps the
			// final-wave message from showing twice.
			if (indexWaves >= Global._battleWaves.length && !Global._isMessageFinalWaveHasShowed)
			{
				StartCoroutine_Auto(this.showBattleMessageForUser("readyfinalwave"));
			}
			string formation = (string)(oneWave[0] as Hashtable)["formation"];
			// A wave without the "isHuge" key counts as a normal wave.
			bool isHugeWave = !(oneWave[0] as Hashtable).ContainsKey("isHuge") ? false : (bool)(oneWave[0] as Hashtable)["isHuge"];
			// The invariant culture makes a value like "1.5" parse the same on every device
			// locale.
			float pauseTime = float.Parse((string)(oneWave[0] as Hashtable)["wpause"], System.Globalization.CultureInfo.InvariantCulture);
			if (isHugeWave)
			{
				Global._playUI("sound_ui_huge_wave");
				StartCoroutine_Auto(this._forHugeWaveHelper());
				StartCoroutine_Auto(this.showBattleMessageForUser("hugewave"));
			}
			if (formation == "full_random_except_suicide")
			{
				int newFnm = Mathf.FloorToInt(UnityEngine.Random.Range(0, 150f) / 25f);
				if (newFnm == 1)
				{
					newFnm = 0;
				}
				formation = (string)Global._mapFormation[newFnm.ToString()];
			}
			UnityScript.Lang.Array rowsArray = this.getRightRowsByFormation(formation);
			IEnumerator enumerator348 = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(oneWave);
			while (enumerator348.MoveNext())
			{
				Hashtable oneNpc = (Hashtable)enumerator348.Current;
				StartCoroutine_Auto(this.createNpcAndGoOn(oneNpc, formation, rowsArray));
				Global._currentOutGoingNpcsFromWaves += 10;
				yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 2.5f));
				// While waves are paused, the spawner waits frame by frame before the next NPC, so
				// the random gap is not lengthened.
				while (Global._pauseAllWaves)
				{
					yield return null;
				}
				if (!Global._isBattleGoingRightNow)
				{
					yield break;
				}
			}
			// The countdown values are set only after the whole wave has been spawned, so the
			// pause is measured from the last NPC.
			Global._nextTimeToNewWaveMAX = pauseTime;
			Global._nextTimeToNewWaveCUR = 0;
			if (indexWaves >= Global._battleWaves.length)
			{
				StartCoroutine_Auto(this.decoratorWaiter());
			}
			yield return new WaitForSeconds(pauseTime);
			if (!Global._isBattleGoingRightNow)
			{
				yield break;
			}
		}
		// After the last wave, the music is checked every 20 seconds, ten times over about 200
		// seconds, so a track can restart once the current one ends.
		int ii = 0;
		while (ii < 10)
		{
			if (!Global._isBattleGoingRightNow)
			{
				yield break;
			}
			yield return new WaitForSeconds(20f);
			if (!Global._isBattleGoingRightNow)
			{
				yield break;
			}
			this._playBattleRandomMusic(true);
			ii++;
		}
	}

	/// <summary>
	/// Runs at most once, because the flag is set before the mobs are paused. Later calls only
	/// write a log line.
	/// </summary>
	private IEnumerator showTutorialForFlagHugeWave()
	{
		if (!Global._isTutorial_hasUsedFlagHugeWave)
		{
			yield return new WaitForSeconds(3f);
			if (!Global._isBattleGoingRightNow)
			{
				yield break;
			}
			Global._isTutorial_hasUsedFlagHugeWave = true;
			this._pauseAllMobsAndTowersAndTraps();
			Global._tutorialHugeWave = true;
			// The message advances on its own after 4 seconds, and its callback hides the tutorial
			// and saves progress. The 6-second wait below outlasts that before the field is
			// unpaused.
			Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new Hashtable(new Hashtable
			{
				{
					"text",
					"A huge wave of enemies is approaching!\nBeware of huge waves!"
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
			}));
			yield return new WaitForSeconds(6f);
			this._unpauseAllMobsAndTowersAndTraps();
			Global._tutorialHugeWave = false;
			yield break;
		}
		Debug.Log("PUPA :(");
	}

	/// <summary>
	/// With isWait true, nothing changes while music is playing or until 190–209 seconds have
	/// passed since the last start. With isWait false, both checks are skipped.
	/// </summary>
	private void _playBattleRandomMusic(bool isWait)
	{
		if (Global._p_CheckIfMusicPlaying())
		{
			if (isWait)
			{
				return;
			}
		}
		if (Time.time - this.lastStartMusic < 180 + UnityEngine.Random.Range(10, 30))
		{
			if (isWait)
			{
				return;
			}
		}
		// The int Range gives 0–118, which floors to 0–3 after dividing by 30. A 0 is turned into
		// 1 or 2 by a coin flip.
		int current = Mathf.FloorToInt(UnityEngine.Random.Range(0, 119) / 30f);
		if (current == 0)
		{
			if (UnityEngine.Random.Range(0, 100) > 50)
			{
				current = 1;
			}
			else
			{
				current = 2;
			}
		}
		if (current > 3)
		{
			current = 3;
		}
		// A repeat of lastRandomMusic steps one track up or down, wrapping around: 3 steps up to
		// 4, which becomes 1, and 1 steps down to 0, which becomes 3.
		if (this.lastRandomMusic == current)
		{
			if (UnityEngine.Random.Range(0, 100) > 50)
			{
				current++;
			}
			else
			{
				current--;
			}
		}
		if (current > 3)
		{
			current = 1;
		}
		if (current <= 0)
		{
			current = 3;
		}
		this.lastStartMusic = Time.time;
		Global._playMusic("sound_music_battle_" + current.ToString());
	}

	/// <summary>
	/// Marks all waves as gone 5 seconds after the final wave has finished spawning, while its
	/// pause is still running.
	/// </summary>
	private IEnumerator decoratorWaiter()
	{
		yield return new WaitForSeconds(5f);
		Global._allWavesHasGone = true;
	}

	/// <summary>
	/// The message fades in for 3 seconds and fades out for 2 seconds, then the interface is
	/// cleared.
	/// </summary>
	private IEnumerator showBattleMessageForUser(string msgType)
	{
		if (msgType == "readyfinalwave")
		{
			Global._isMessageFinalWaveHasShowed = true;
		}
		Global._textureMsgTypeCurrent = msgType;
		Global._isBattleMessageFadeOut = false;
		Global._isBattleMessageFadeIn = true;
		Global._battleMessageFade = 0;
		Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "BattleMessage");
		yield return new WaitForSeconds(3f);
		Global._isBattleMessageFadeIn = false;
		Global._isBattleMessageFadeOut = true;
		Global._battleMessageFade = 1;
		yield return new WaitForSeconds(2f);
		Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
	}

	private int getRandomRowForWaveOneNpc(UnityScript.Lang.Array rowsArray)
	{
		// Spreads each index over 25 units so the floor gives every index an equal share. For 3
		// rows the range is 0–74, which floors to indices 0–2.
		int rowIndex = Mathf.FloorToInt(UnityEngine.Random.Range(0f, rowsArray.length * 25 - 1) / 25f);
		return (int)rowsArray[rowIndex];
	}

	/// <summary>
	/// Keeps the order of the input rows and leaves out rows with no tower or trap in columns 0–9.
	/// For example, a trap at "2_7" keeps row 2.
	/// </summary>
	private UnityScript.Lang.Array getRowsWhereWeHaveCardsOnTheField(object rowsArray)
	{
        UnityScript.Lang.Array rowIndicesHavingCards = new UnityScript.Lang.Array();
        IEnumerator rows = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(rowsArray);
        while (rows.MoveNext())
        {
        	int r = (int)rows.Current;
        	bool isOk = false;
        	for (int x = 0; x <= 9; x++)
            {
                if (Global._towers.ContainsKey(r.ToString() + "_" + x.ToString()))
                {
                    // isOk lets a row be added only once, even when several columns hold a tower
                    // or a trap.
                    if (!isOk)
                    {
                        rowIndicesHavingCards.Push(r);
                        isOk = true;
                    }
                }
                if (Global._traps.ContainsKey(r.ToString() + "_" + x.ToString()))
                {
                    if (!isOk)
                    {
                        rowIndicesHavingCards.Push(r);
                        isOk = true;
                    }
                }
            }
        }
        return rowIndicesHavingCards;
	}
}
