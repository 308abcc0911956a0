/*
 * Spawns one battle NPC across several frames: it picks a row, instantiates the prefab for the
 * requested type at that row's start point, overrides its stats from the NPC config, starts its
 * animation and registers it in shared global tables. It reads and writes global state:
 * Global.battleLastRandomRow to avoid repeating the previous row, Global._mobs to index live NPCs
 * by row and name, and Global._drummersLive for drummers. Config values must be applied before the
 * baseline and slowed speeds are copied, so that those derived values reflect the configured
 * speeds rather than the prefab defaults.
 */
using UnityEngine;
using System.Collections;

public partial class c_GameController_Battle : MonoBehaviour {
	/// <summary>
	/// hash must hold a "type" string naming both the prefab suffix and the config section;
	/// rowsPriority is the candidate row list passed to the row picker.
	/// </summary>
	IEnumerator createNpcCoroutine( Hashtable hash, string type, UnityScript.Lang.Array rowsPriority )  {
		// On multi-row maps a "suicide" NPC is steered to rows that hold the player's cards; if no
		// such row exists, the original priority list is kept.
		if (Global.mapRows != 1 && type == "suicide")
		{
			UnityScript.Lang.Array rowsWithCards= getRowsWhereWeHaveCardsOnTheField( rowsPriority );
			if (rowsWithCards.length > 0)
			{
				rowsPriority= rowsWithCards;
			}
		}
		// -1 marks "no row chosen yet"; canThisRowNow keeps the retry loop running and someCounter
		// caps it.
		int randomRow= -1;
		bool canThisRowNow= true;
		int someCounter= 0;
		if (Global.mapRows == 1)
		{
			// A single-row map always uses row 2 and skips the random choice entirely.
			randomRow= 2;
		}
		else
		{
			// Each pass yields a frame and asks for a new row. The loop ends as soon as the row
			// differs from the previous spawn's row, or after 21 passes. When it gives up and
			// still holds -1, it falls back to row 2; otherwise it keeps the last row drawn, even
			// if that row repeats.
			while (( canThisRowNow == true ))
			{
				randomRow= getRandomRowForWaveOneNpc( rowsPriority );
				if (randomRow != Global.battleLastRandomRow)
				{
					canThisRowNow= false;
				}
				someCounter += 1;
				if (someCounter > 20)
				{
					if (randomRow == -1)
					{
						randomRow= 2;
					}
					canThisRowNow= false;
				}
				yield return null;
			}
		}
		// The row is stored before the override below, so the large types do not change what the
		// next spawn tries to avoid.
		Global.battleLastRandomRow= randomRow;
		if (object.Equals(hash["type"], "bigdestroyer") || object.Equals(hash["type"], "walkingtank"))
		{
			// Large types ignore the picked row. For example, 60/25 = 2.4 floors to 2, and the
			// maximum 99/25 = 3.96 floors to 3, so the result is always row 1, 2 or 3.
			randomRow= Mathf.FloorToInt(Random.Range(25f,99f) / 25f);
		}
		// The spawn position comes from the final row, after any override.
		Vector3 vector= Global.getStartVector3OfRow( randomRow );
		// The prefab is loaded as "npc_" plus the type, e.g. "npc_dwarf".
		GameObject npc= (GameObject) Instantiate(Global.gass.Load( ("npc_"  +  hash["type"]) ), vector, Quaternion.identity);
		// Each config key is applied only when it is non-empty; otherwise the prefab's own value
		// stays. Health sets both the maximum and the current value, so the NPC starts at full
		// life.
		if (_getConfigNpcsParamHelper( (string)hash["type"] , "health" ) != string.Empty)
		{
			((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).life_MAX= int.Parse( _getConfigNpcsParamHelper( (string)hash["type"] , "health" ) );
			((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).life_CUR= ((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).life_MAX;
		}
		if (_getConfigNpcsParamHelper( (string)hash["type"] , "armor" ) != string.Empty)
		{
			((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).armor= int.Parse( _getConfigNpcsParamHelper( (string)hash["type"] , "armor" ) );
		}
		if (_getConfigNpcsParamHelper( (string)hash["type"] , "damagemin" ) != string.Empty)
		{
			((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).damage_MIN= int.Parse( _getConfigNpcsParamHelper( (string)hash["type"] , "damagemin" ) );
		}
		if (_getConfigNpcsParamHelper( (string)hash["type"] , "damagemax" ) != string.Empty)
		{
			((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).damage_MAX= int.Parse( _getConfigNpcsParamHelper( (string)hash["type"] , "damagemax" ) );
		}
		// Float keys are parsed with the invariant culture, so a value like "1.5" reads the same
		// on any locale; the integer keys above use int.Parse's default culture.
		if (_getConfigNpcsParamHelper( (string)hash["type"] , "rechargetime" ) != string.Empty)
		{
			((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).speedAttack= float.Parse( _getConfigNpcsParamHelper( (string)hash["type"] , "rechargetime" ) , System.Globalization.CultureInfo.InvariantCulture );
		}
		if (_getConfigNpcsParamHelper( (string)hash["type"] , "speed" ) != string.Empty)
		{
			((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).walkSpeed= float.Parse( _getConfigNpcsParamHelper( (string)hash["type"] , "speed" ) , System.Globalization.CultureInfo.InvariantCulture );
		}
		if (_getConfigNpcsParamHelper( (string)hash["type"] , "animspeed" ) != string.Empty)
		{
			((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).walkAnimationSpeed= float.Parse( _getConfigNpcsParamHelper( (string)hash["type"] , "animspeed" ) , System.Globalization.CultureInfo.InvariantCulture );
		}
		if (_getConfigNpcsParamHelper( (string)hash["type"] , "xcenteroffset" ) != string.Empty)
		{
			((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).xcenteroffset= float.Parse( _getConfigNpcsParamHelper( (string)hash["type"] , "xcenteroffset" ) , System.Globalization.CultureInfo.InvariantCulture );
		}
		// Type-specific AI components receive their extra parameters here; only the matching
		// type's component is fetched.
		if (object.Equals(hash["type"], "hedgehopper"))
		{
			if (_getConfigNpcsParamHelper( "hedgehopper" , "shieldtime" ) != string.Empty)
			{
				((s_AI_npc_rw_HedgeHopper)npc.GetComponent(typeof(s_AI_npc_rw_HedgeHopper))).shieldtime= float.Parse( _getConfigNpcsParamHelper( "hedgehopper" , "shieldtime" ) , System.Globalization.CultureInfo.InvariantCulture );
			}
			if (_getConfigNpcsParamHelper( "hedgehopper" , "shieldrechargetime" ) != string.Empty)
			{
				((s_AI_npc_rw_HedgeHopper)npc.GetComponent(typeof(s_AI_npc_rw_HedgeHopper))).shieldrechargetime= float.Parse( _getConfigNpcsParamHelper( "hedgehopper" , "shieldrechargetime" ) , System.Globalization.CultureInfo.InvariantCulture );
			}
			if (_getConfigNpcsParamHelper( "hedgehopper" , "shieldpercent" ) != string.Empty)
			{
				((s_AI_npc_rw_HedgeHopper)npc.GetComponent(typeof(s_AI_npc_rw_HedgeHopper))).shieldpercent= float.Parse( _getConfigNpcsParamHelper( "hedgehopper" , "shieldpercent" ) , System.Globalization.CultureInfo.InvariantCulture );
			}
		}
		else if (object.Equals(hash["type"], "flamethrowerman"))
		{
			if (_getConfigNpcsParamHelper( "flamethrowerman" , "explodedamagemin" ) != string.Empty)
			{
				((s_AI_npc_rw_FlameThrowerMan)npc.GetComponent(typeof(s_AI_npc_rw_FlameThrowerMan))).explodedamagemin= float.Parse( _getConfigNpcsParamHelper( "flamethrowerman" , "explodedamagemin" ) , System.Globalization.CultureInfo.InvariantCulture );
			}
			if (_getConfigNpcsParamHelper( "flamethrowerman" , "explodedamagemax" ) != string.Empty)
			{
				((s_AI_npc_rw_FlameThrowerMan)npc.GetComponent(typeof(s_AI_npc_rw_FlameThrowerMan))).explodedamagemax= float.Parse( _getConfigNpcsParamHelper( "flamethrowerman" , "explodedamagemax" ) , System.Globalization.CultureInfo.InvariantCulture );
			}
		}
		else if (object.Equals(hash["type"], "walkingtank"))
		{
			if (_getConfigNpcsParamHelper( "walkingtank" , "healthpercentcrazy" ) != string.Empty)
			{
				((s_AI_npc_rw_WalkingTank)npc.GetComponent(typeof(s_AI_npc_rw_WalkingTank))).healthpercentcrazy= float.Parse( _getConfigNpcsParamHelper( "walkingtank" , "healthpercentcrazy" ) , System.Globalization.CultureInfo.InvariantCulture );
			}
		}
		else if (object.Equals(hash["type"], "bigdestroyer") && _getConfigNpcsParamHelper( "bigdestroyer" , "mobsrandom" ) != string.Empty)
		{
			((s_AI_npc_rw_BigDestroyer)npc.GetComponent(typeof(s_AI_npc_rw_BigDestroyer)))._mobs_random= _getConfigNpcsParamHelper( "bigdestroyer" , "mobsrandom" );
		}
		// The random name becomes this NPC's key inside its row table in Global._mobs.
		npc.name= ("npc_"  +  Random.Range(1111,9999).ToString()  +  "_"  +  Random.Range(1411,9599).ToString()  +  Random.Range(1171,9991).ToString());
		// setStart is dispatched to the controller that matches the type; every other type uses
		// the generic creature controller.
		if (object.Equals(hash["type"], "froggnome"))
		{
			((s_CreatureFrogAnimationController)npc.GetComponent(typeof(s_CreatureFrogAnimationController))).setStart();
		}
		else if (object.Equals(hash["type"], "dwarf"))
		{
			((s_CreatureDwarfAnimationController)npc.GetComponent(typeof(s_CreatureDwarfAnimationController))).setStart();
		}
		else if (object.Equals(hash["type"], "dreven"))
		{
			((s_CreatureDrevenAnimationController)npc.GetComponent(typeof(s_CreatureDrevenAnimationController))).setStart();
		}
		else if (object.Equals(hash["type"], "jackpumpkinhead"))
		{
			((s_CreatureJackPumpkinheadAnimationController)npc.GetComponent(typeof(s_CreatureJackPumpkinheadAnimationController))).setStart();
		}
		else if (object.Equals(hash["type"], "kinggnome"))
		{
			((s_CreatureKingGnomeAnimationController)npc.GetComponent(typeof(s_CreatureKingGnomeAnimationController))).setStart();
		}
		else  {
			((s_CreatureAnimationController)npc.GetComponent(typeof(s_CreatureAnimationController))).setStart();
		}
		// Turns the NPC 270 degrees about Y; cells of -1 mean it is not yet on any grid cell.
		npc.transform.Rotate(0f, 270f, 0f);
		((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).cellForward= -1;
		((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).cellBackward= -1;
		((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).row= randomRow;
		((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).isMoving= true;
		((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).etalonWalkAnimationSpeed= ((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).walkAnimationSpeed;
		((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).etalonWalkSpeed= ((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).walkSpeed;
		((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).someFreezeWalkAnimationSpeed= ((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).walkAnimationSpeed -
			((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).walkAnimationSpeed * Global._icetower_percentslowage / 100f;
		((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).someFreezeWalkSpeed= ((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).walkSpeed -
			((s_NpcParams)npc.GetComponent(typeof(s_NpcParams))).walkSpeed * Global._icetower_percentslowage / 100f;
		// The idle animation is set only after the movement fields, using the same per-type
		// dispatch as setStart.
		if (object.Equals(hash["type"], "froggnome"))
		{
			((s_CreatureFrogAnimationController)npc.GetComponent(typeof(s_CreatureFrogAnimationController))).setIdleAnimation();
		}
		else if (object.Equals(hash["type"], "dwarf"))
		{
			((s_CreatureDwarfAnimationController)npc.GetComponent(typeof(s_CreatureDwarfAnimationController))).setIdleAnimation();
		}
		else if (object.Equals(hash["type"], "dreven"))
		{
			((s_CreatureDrevenAnimationController)npc.GetComponent(typeof(s_CreatureDrevenAnimationController))).setIdleAnimation();
		}
		else if (object.Equals(hash["type"], "jackpumpkinhead"))
		{
			((s_CreatureJackPumpkinheadAnimationController)npc.GetComponent(typeof(s_CreatureJackPumpkinheadAnimationController))).setIdleAnimation();
		}
		else if (object.Equals(hash["type"], "kinggnome"))
		{
			((s_CreatureKingGnomeAnimationController)npc.GetComponent(typeof(s_CreatureKingGnomeAnimationController))).setIdleAnimation();
		}
		else  {
			((s_CreatureAnimationController)npc.GetComponent(typeof(s_CreatureAnimationController))).setIdleAnimation();
		}
		// Passes the new NPC object to whichever component on globalBus handles this message name.
		Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_BeginBeAutomaticBoy", npc);
		// Global._mobs maps the row as a string to a table keyed by NPC name. Each entry holds
		// "hash" (the spawn data) and "go" (the object). If a name is already present, that entry
		// is reused and overwritten.
		if ((Global._mobs[randomRow.ToString()] as Hashtable).ContainsKey(npc.name) == false)
		{
			(Global._mobs[randomRow.ToString()] as Hashtable).Add(npc.name, new Hashtable());
		}
		((Global._mobs[randomRow.ToString()] as Hashtable)[npc.name] as Hashtable)["hash"] = hash;
		((Global._mobs[randomRow.ToString()] as Hashtable)[npc.name] as Hashtable)["go"] = npc;
		// The message argument is an array of the group name and the NPC.
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattlenpcs", npc }));
		if (object.Equals(hash["type"], "wooddrummer"))
		{
			// One true is pushed for each wood drummer spawned.
			Global._drummersLive.Push(true);
		}
		// The final yield ends the coroutine one frame after registration.
		yield return null;
	}
}
