/*
 * Forwards strike, spell, freeze, sleep and BeAutomaticBoy start and stop commands to the AI
 * component that matches an NPC's type label, and runs a paced random resource drop for a mob.
 * Each dispatcher reads the label from the target's s_NpcParams and walks an if/else chain of
 * fixed strings; a label not in the chain is ignored. Handlers returning an IEnumerator are
 * started with StartCoroutine on the target component itself. The drop path runs from the public
 * drop entry, through a pacing step that keeps per-mob counters in
 * Global._system_DROP_CONTROL_TABLE, to a builder that adds an entry to Global._drop_product and
 * announces its key on Global.globalBus.
 */
using System;
using System.Collections;
using System.Globalization;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Holds no fields of its own. The drop counters and the drop list live in Global, and the NPC
/// behaviour lives in the s_AI_* components on each target. Methods that need several values take
/// one UnityScript Array whose slots hold fixed values in a fixed order. Methods that need only the
/// target take the GameObject directly.
/// </summary>
[Serializable]
public class c_GameController_NpcClassDistribution : MonoBehaviour
{
	/// <summary>
	/// Unity creates MonoBehaviour instances itself when the component is added to a GameObject;
	/// this constructor sets nothing.
	/// </summary>
	public c_GameController_NpcClassDistribution()
	{
	}

	/// <summary>
	/// Entry point for a drop. arr[0] is the mob name, which becomes part of the config keys and
	/// the counter key; arr[1] is a boxed Vector3 position; arr[2] is a boxed int row. Only the
	/// "credits" resource type is rolled here, and the pacing step decides whether anything
	/// actually drops.
	/// </summary>
	public virtual void c_GameController_NpcClassDistribution_dropSomething(UnityScript.Lang.Array arr)
	{
		object mobnameValue = arr[0];
		// A non-string name is converted through the Boo runtime rather than cast, so a boxed
		// value of another type still yields a key string. The same coerce-then-cast pattern
		// recurs for each typed argument in this class.
		if (!(mobnameValue is string))
		{
			mobnameValue = RuntimeServices.Coerce(mobnameValue, typeof(string));
		}
		string mobname = (string)mobnameValue;
		// This is a direct unboxing cast: arr[1] must hold a Vector3, or the cast throws before
		// any drop logic runs.
		Vector3 pos = (Vector3)arr[1];
		// The row is read as an int here and is later stored on the drop as text under "mrow".
		int row = RuntimeServices.UnboxInt32(arr[2]);
		// The resource type string is also the middle part of the config keys and the second-level
		// key of the control table, so a new type would need entries in both.
		_generateOneDropThing_control(mobname, pos, row, "credits");
	}

	/// <summary>
	/// Paced drop roll. For a mob and resource with a configured chance, p is that chance scaled to
	/// hundredths of a percent. A miss raises the stored percent by p, which makes the next roll
	/// easier. A hit spawns a drop, resets percent to p and sets a skip count, so the following
	/// calls do nothing. With p = 2000 the percent goes 2000, 4000, 6000, 8000, 10000, so a drop
	/// lands by about the fifth roll at the latest.
	/// </summary>
	private  void _generateOneDropThing_control(string mobname, Vector3 pos, int row, string resType)
	{
		// A mob without a "<mobname>:<resType>_chanse" entry in Global._configNPCS_drop is skipped
		// entirely, and its counters in the control table are neither read nor changed. The check
		// and the read below use the same key and ':' separator, so they agree on what exists.
		if (Global._containskeys(Global._configNPCS_drop, mobname + ":" + resType + "_chanse", ":"))
		{
			object chanceValue = Global._getValueByKeys(Global._configNPCS_drop, mobname + ":" + resType + "_chanse", ":");
			if (!(chanceValue is string))
			{
				chanceValue = RuntimeServices.Coerce(chanceValue, typeof(string));
			}
			// The chance is parsed with the invariant culture, so a decimal point works whatever
			// the device locale. It is then scaled by 100 and floored to match the 0 to 10000
			// roll: "12.5" gives p = 1250, and "0.005" gives 0. A string that is not a number
			// makes float.Parse throw a FormatException.
			int p = Mathf.FloorToInt(float.Parse((string)chanceValue, CultureInfo.InvariantCulture) * 100f);
			// The control table must already hold a Hashtable for this mob, and inside it one for
			// resType, each with int "skip" and "percent" values. This method updates those values
			// but never creates them.
			int skip = RuntimeServices.UnboxInt32(((Global._system_DROP_CONTROL_TABLE[mobname] as Hashtable)[resType] as Hashtable)["skip"]);
			int percent = RuntimeServices.UnboxInt32(((Global._system_DROP_CONTROL_TABLE[mobname] as Hashtable)[resType] as Hashtable)["percent"]);
			// A stored percent of 0 means the counter has not been seeded yet, so it starts from
			// the configured p and that value is written back. If p itself is 0, the percent stays
			// 0. The roll can never be below 0, so nothing drops and each miss adds 0.
			if (percent == 0)
			{
				percent = p;
                ((Global._system_DROP_CONTROL_TABLE[mobname] as Hashtable)[resType] as Hashtable)["percent"] = p;
			}
			// While skip is positive, the call only counts it down by one and performs no roll. A
			// skip of 3 therefore suppresses the next three calls for this mob and resource.
			if (skip <= 0)
			{
				// Unity's float Range includes both ends, so after flooring the roll is 0 to 9999,
				// apart from the rare exact-10000 case. Comparing the roll against percent makes
				// percent a chance measured in hundredths of a percent.
				int roll = Mathf.FloorToInt(UnityEngine.Random.Range(0f, 10000f));
				// The roll is a hit when roll < percent. On a miss, the else branch stores percent
				// + p, so each consecutive miss widens the window by one step of the base chance.
				if (roll < percent)
				{
					// After a hit, skip is set to floor((10000 - percent) / p) using the percent
					// that just won, and percent drops back to p. With p = 2000, a hit on the
					// first roll (percent 2000) gives skip 4, while a hit at percent 6000 gives
					// skip 2. A late hit is therefore followed by a shorter pause.
					_generateOneDropThing(mobname, pos, row, resType);
					((Global._system_DROP_CONTROL_TABLE[mobname] as Hashtable)[resType] as Hashtable)["skip"] = Mathf.FloorToInt((10000f - (float)percent) / (float)p);
					((Global._system_DROP_CONTROL_TABLE[mobname] as Hashtable)[resType] as Hashtable)["percent"] = p;
				}
				else
				{
					((Global._system_DROP_CONTROL_TABLE[mobname] as Hashtable)[resType] as Hashtable)["percent"] = percent + p;
				}
			}
			else
			{
				((Global._system_DROP_CONTROL_TABLE[mobname] as Hashtable)[resType] as Hashtable)["skip"] = skip - 1;
			}
		}
	}

	/// <summary>
	/// Turns a successful roll into a drop record in Global._drop_product and then notifies
	/// Global.globalBus. The mob name selects the configured amount, and pos and row are stored as
	/// given.
	/// </summary>
	private  void _generateOneDropThing(string mobname, Vector3 pos, int row, string type)
	{
		// The key is "drop_" followed by two random numbers, each from 1111 to 9998 because int
		// Range excludes its max, for example "drop_4821_1307". Hashtable.Add throws an
		// ArgumentException if the key is already present in Global._drop_product. Keys must
		// therefore differ from every drop held there at that moment.
		string dropKey = "drop_" + UnityEngine.Random.Range(1111, 9999).ToString() + "_" + UnityEngine.Random.Range(1111, 9999).ToString();
		// "value" is the raw config entry for "<mobname>:<type>_value", stored unparsed. "mrow" is
		// the row as text, and "xshiftdestination" is a random int from -105 to 104. The record
		// starts with "isExists" and "up" true, zero shifts, "animnum" set to "begin", fade 0,
		// fade-in on and fade-out off. The Boo hash is copied into a new Hashtable before
		// insertion.
		Global._drop_product.Add(dropKey, new Hashtable(
            new Boo.Lang.Hash
            {
			 { "pos", pos },
			 { "restype", type },				 
			 { "value", Global._getValueByKeys(Global._configNPCS_drop, mobname + ":" + type + "_value", ":") },
			 { "isExists", true },			 
			 { "xshift", 0 },				
			 { "yshift", 0 },				
			 { "up", true },					
			 { "mrow", row.ToString() },		
			 { "animnum", "begin" },			
			 { "animvector", default(Vector2) },
			 { "fade", 0f },				
			 { "fadein", true },			 
			 { "fadeout", false },			 
			 { "xshiftdestination", UnityEngine.Random.Range(-105, 105) }
			 }
            )
        );
        // Only the key travels with the message, so the Add above has to come first. The drop's
        // data is reachable only through Global._drop_product under that key.
        Global.globalBus.SendMessage("c_UpdateController_command_setDropBubbleOnTimer", dropKey);
	}

	/// <summary>
	/// Runs the StopBeAutomaticBoy command on the AI component for one of 13 labels, woodsoldier
	/// through kinggnome. Labels that BeginBeAutomaticBoy handles but this method does not, such as
	/// "infantryman" or "battletank", fall through with no effect. There is no null check, so the
	/// GameObject must exist, carry s_NpcParams, and have the component named by the matching
	/// branch.
	/// </summary>
	public virtual void c_GameController_NpcClassDistribution_command_StopBeAutomaticBoy(GameObject someCardGO)
	{
		// The label is read once and compared with exact, case-sensitive equality, so
		// "WoodSoldier" would match nothing. The first equal branch wins.
		string label = ((s_NpcParams)someCardGO.GetComponent(typeof(s_NpcParams))).label;
		if (label == "woodsoldier")
		{
			((s_AI_npc_WoodSoldier)someCardGO.GetComponent(typeof(s_AI_npc_WoodSoldier))).s_AI_npc_WoodSoldier_command_StopBeAutomaticBoy();
		}
		else if (label == "woodcapral")
		{
			((s_AI_npc_WoodCapral)someCardGO.GetComponent(typeof(s_AI_npc_WoodCapral))).s_AI_npc_WoodCapral_command_StopBeAutomaticBoy();
		}
		else if (label == "wooddrummer")
		{
			((s_AI_npc_WoodDrummer)someCardGO.GetComponent(typeof(s_AI_npc_WoodDrummer))).s_AI_npc_WoodDrummer_command_StopBeAutomaticBoy();
		}
		else if (label == "woodgeneral")
		{
			((s_AI_npc_WoodGeneral)someCardGO.GetComponent(typeof(s_AI_npc_WoodGeneral))).s_AI_npc_WoodGeneral_command_StopBeAutomaticBoy();
		}
		else if (label == "sabertoothedtiger")
		{
			((s_AI_npc_SaberToothedTiger)someCardGO.GetComponent(typeof(s_AI_npc_SaberToothedTiger))).s_AI_npc_SaberToothedTiger_command_StopBeAutomaticBoy();
		}
		else if (label == "froggnome")
		{
			((s_AI_npc_FrogGnome)someCardGO.GetComponent(typeof(s_AI_npc_FrogGnome))).s_AI_npc_FrogGnome_command_StopBeAutomaticBoy();
		}
		else if (label == "ozmonkey")
		{
			((s_AI_npc_OzMonkey)someCardGO.GetComponent(typeof(s_AI_npc_OzMonkey))).s_AI_npc_OzMonkey_command_StopBeAutomaticBoy();
		}
		else if (label == "dwarf")
		{
			((s_AI_npc_Dwarf)someCardGO.GetComponent(typeof(s_AI_npc_Dwarf))).s_AI_npc_Dwarf_command_StopBeAutomaticBoy();
		}
		else if (label == "dreven")
		{
			((s_AI_npc_Dreven)someCardGO.GetComponent(typeof(s_AI_npc_Dreven))).s_AI_npc_Dreven_command_StopBeAutomaticBoy();
		}
		else if (label == "mushroom")
		{
			((s_AI_npc_MushRoom)someCardGO.GetComponent(typeof(s_AI_npc_MushRoom))).s_AI_npc_MushRoom_command_StopBeAutomaticBoy();
		}
		else if (label == "jackpumpkinhead")
		{
			((s_AI_npc_JackPumpkinhead)someCardGO.GetComponent(typeof(s_AI_npc_JackPumpkinhead))).s_AI_npc_JackPumpkinhead_command_StopBeAutomaticBoy();
		}
		else if (label == "pumpkin")
		{
			((s_AI_npc_Pumpkin)someCardGO.GetComponent(typeof(s_AI_npc_Pumpkin))).s_AI_npc_Pumpkin_command_StopBeAutomaticBoy();
		}
		else if (label == "kinggnome")
		{
			((s_AI_npc_KingGnome)someCardGO.GetComponent(typeof(s_AI_npc_KingGnome))).s_AI_npc_KingGnome_command_StopBeAutomaticBoy();
		}
	}

	/// <summary>
	/// Runs BeginBeAutomaticBoy for 24 labels, covering both the s_AI_npc_* and the s_AI_npc_rw_*
	/// component families. The "infantrymantraining" and "lighttanktraining" labels reuse the
	/// InfantryMan and LightTank components. Labels with the "towernpc_" prefix are not handled
	/// here; they go through the TOWERNPC variant instead.
	/// </summary>
	public virtual void c_GameController_NpcClassDistribution_command_BeginBeAutomaticBoy(GameObject someCardGO)
	{
		// Dwarf is the only branch whose Begin handler returns an IEnumerator. That handler is
		// started with StartCoroutine on the Dwarf component, while every other branch is a plain
		// call.
		string label = ((s_NpcParams)someCardGO.GetComponent(typeof(s_NpcParams))).label;
		if (label == "woodsoldier")
		{
			((s_AI_npc_WoodSoldier)someCardGO.GetComponent(typeof(s_AI_npc_WoodSoldier))).s_AI_npc_WoodSoldier_command_BeginBeAutomaticBoy();
		}
		else if (label == "infantryman")
		{
			((s_AI_npc_rw_InfantryMan)someCardGO.GetComponent(typeof(s_AI_npc_rw_InfantryMan))).s_AI_npc_InfantryMan_command_BeginBeAutomaticBoy();
		}
		else if (label == "battletank")
		{
			((s_AI_npc_rw_BattleTank)someCardGO.GetComponent(typeof(s_AI_npc_rw_BattleTank))).s_AI_npc_BattleTank_command_BeginBeAutomaticBoy();
		}
		else if (label == "bigdestroyer")
		{
			((s_AI_npc_rw_BigDestroyer)someCardGO.GetComponent(typeof(s_AI_npc_rw_BigDestroyer))).s_AI_npc_BigDestroyer_command_BeginBeAutomaticBoy();
		}
		else if (label == "droidhunter")
		{
			((s_AI_npc_rw_DroidHunter)someCardGO.GetComponent(typeof(s_AI_npc_rw_DroidHunter))).s_AI_npc_DroidHunter_command_BeginBeAutomaticBoy();
		}
		else if (label == "flamethrowerman")
		{
			((s_AI_npc_rw_FlameThrowerMan)someCardGO.GetComponent(typeof(s_AI_npc_rw_FlameThrowerMan))).s_AI_npc_FlameThrowerMan_command_BeginBeAutomaticBoy();
		}
		else if (label == "hedgehopper")
		{
			((s_AI_npc_rw_HedgeHopper)someCardGO.GetComponent(typeof(s_AI_npc_rw_HedgeHopper))).s_AI_npc_HedgeHopper_command_BeginBeAutomaticBoy();
		}
		else if (label == "infantrymantraining")
		{
			((s_AI_npc_rw_InfantryMan)someCardGO.GetComponent(typeof(s_AI_npc_rw_InfantryMan))).s_AI_npc_InfantryMan_command_BeginBeAutomaticBoy();
		}
		else if (label == "lighttank")
		{
			((s_AI_npc_rw_LightTank)someCardGO.GetComponent(typeof(s_AI_npc_rw_LightTank))).s_AI_npc_LightTank_command_BeginBeAutomaticBoy();
		}
		else if (label == "lighttanktraining")
		{
			((s_AI_npc_rw_LightTank)someCardGO.GetComponent(typeof(s_AI_npc_rw_LightTank))).s_AI_npc_LightTank_command_BeginBeAutomaticBoy();
		}
		else if (label == "paratrooper")
		{
			((s_AI_npc_rw_Paratrooper)someCardGO.GetComponent(typeof(s_AI_npc_rw_Paratrooper))).s_AI_npc_Paratrooper_command_BeginBeAutomaticBoy();
		}
		else if (label == "walkingtank")
		{
			((s_AI_npc_rw_WalkingTank)someCardGO.GetComponent(typeof(s_AI_npc_rw_WalkingTank))).s_AI_npc_WalkingTank_command_BeginBeAutomaticBoy();
		}
		else if (label == "woodcapral")
		{
			((s_AI_npc_WoodCapral)someCardGO.GetComponent(typeof(s_AI_npc_WoodCapral))).s_AI_npc_WoodCapral_command_BeginBeAutomaticBoy();
		}
		else if (label == "wooddrummer")
		{
			((s_AI_npc_WoodDrummer)someCardGO.GetComponent(typeof(s_AI_npc_WoodDrummer))).s_AI_npc_WoodDrummer_command_BeginBeAutomaticBoy();
		}
		else if (label == "woodgeneral")
		{
			((s_AI_npc_WoodGeneral)someCardGO.GetComponent(typeof(s_AI_npc_WoodGeneral))).s_AI_npc_WoodGeneral_command_BeginBeAutomaticBoy();
		}
		else if (label == "sabertoothedtiger")
		{
			((s_AI_npc_SaberToothedTiger)someCardGO.GetComponent(typeof(s_AI_npc_SaberToothedTiger))).s_AI_npc_SaberToothedTiger_command_BeginBeAutomaticBoy();
		}
		else if (label == "froggnome")
		{
			((s_AI_npc_FrogGnome)someCardGO.GetComponent(typeof(s_AI_npc_FrogGnome))).s_AI_npc_FrogGnome_command_BeginBeAutomaticBoy();
		}
		else if (label == "ozmonkey")
		{
			((s_AI_npc_OzMonkey)someCardGO.GetComponent(typeof(s_AI_npc_OzMonkey))).s_AI_npc_OzMonkey_command_BeginBeAutomaticBoy();
		}
		else if (label == "dwarf")
		{
			((s_AI_npc_Dwarf)someCardGO.GetComponent(typeof(s_AI_npc_Dwarf))).StartCoroutine(((s_AI_npc_Dwarf)someCardGO.GetComponent(typeof(s_AI_npc_Dwarf))).s_AI_npc_Dwarf_command_BeginBeAutomaticBoy());
		}
		else if (label == "dreven")
		{
			((s_AI_npc_Dreven)someCardGO.GetComponent(typeof(s_AI_npc_Dreven))).s_AI_npc_Dreven_command_BeginBeAutomaticBoy();
		}
		else if (label == "mushroom")
		{
			((s_AI_npc_MushRoom)someCardGO.GetComponent(typeof(s_AI_npc_MushRoom))).s_AI_npc_MushRoom_command_BeginBeAutomaticBoy();
		}
		else if (label == "jackpumpkinhead")
		{
			((s_AI_npc_JackPumpkinhead)someCardGO.GetComponent(typeof(s_AI_npc_JackPumpkinhead))).s_AI_npc_JackPumpkinhead_command_BeginBeAutomaticBoy();
		}
		else if (label == "pumpkin")
		{
			((s_AI_npc_Pumpkin)someCardGO.GetComponent(typeof(s_AI_npc_Pumpkin))).s_AI_npc_Pumpkin_command_BeginBeAutomaticBoy();
		}
		else if (label == "kinggnome")
		{
			((s_AI_npc_KingGnome)someCardGO.GetComponent(typeof(s_AI_npc_KingGnome))).s_AI_npc_KingGnome_command_BeginBeAutomaticBoy();
		}
	}

	/// <summary>
	/// This is a coroutine, so it does nothing until it is passed to StartCoroutine. It waits 0.6
	/// seconds and then forwards the beeaten command to one of nine labels. It does not handle
	/// "ozmonkey", "dreven", "jackpumpkinhead", "kinggnome" or any rw label.
	/// </summary>
	public virtual IEnumerator c_GameController_NpcClassDistribution_command_TOWER_beeaten(GameObject someCardGO)
	{
		// The label is captured before the wait, so the branch follows the label as it was at call
		// time. The AI component itself is looked up only after the 0.6 seconds have passed.
		string npcLabel = ((s_NpcParams)someCardGO.GetComponent(typeof(s_NpcParams))).label;
		yield return new WaitForSeconds(0.6f);
		if (npcLabel == "woodsoldier")
		{
			((s_AI_npc_WoodSoldier)someCardGO.GetComponent(typeof(s_AI_npc_WoodSoldier))).s_AI_npc_WoodSoldier_command_beeaten();
		}
		else if (npcLabel == "woodcapral")
		{
			((s_AI_npc_WoodCapral)someCardGO.GetComponent(typeof(s_AI_npc_WoodCapral))).s_AI_npc_WoodCapral_command_beeaten();
		}
		else if (npcLabel == "wooddrummer")
		{
			((s_AI_npc_WoodDrummer)someCardGO.GetComponent(typeof(s_AI_npc_WoodDrummer))).s_AI_npc_WoodDrummer_command_beeaten();
		}
		else if (npcLabel == "woodgeneral")
		{
			((s_AI_npc_WoodGeneral)someCardGO.GetComponent(typeof(s_AI_npc_WoodGeneral))).s_AI_npc_WoodGeneral_command_beeaten();
		}
		else if (npcLabel == "sabertoothedtiger")
		{
			((s_AI_npc_SaberToothedTiger)someCardGO.GetComponent(typeof(s_AI_npc_SaberToothedTiger))).s_AI_npc_SaberToothedTiger_command_beeaten();
		}
		else if (npcLabel == "froggnome")
		{
			((s_AI_npc_FrogGnome)someCardGO.GetComponent(typeof(s_AI_npc_FrogGnome))).s_AI_npc_FrogGnome_command_beeaten();
		}
		else if (npcLabel == "mushroom")
		{
			((s_AI_npc_MushRoom)someCardGO.GetComponent(typeof(s_AI_npc_MushRoom))).s_AI_npc_MushRoom_command_beeaten();
		}
		else if (npcLabel == "dwarf")
		{
			((s_AI_npc_Dwarf)someCardGO.GetComponent(typeof(s_AI_npc_Dwarf))).s_AI_npc_Dwarf_command_beeaten();
		}
		else if (npcLabel == "pumpkin")
		{
			((s_AI_npc_Pumpkin)someCardGO.GetComponent(typeof(s_AI_npc_Pumpkin))).s_AI_npc_Pumpkin_command_beeaten();
		}
	}

    /// <summary>
    /// Applies a timed freeze. arr[0] is the duration as a boxed float and arr[1] is the target.
    /// Twelve labels get their TOWER_somefreeze coroutine with that duration, started on their own
    /// AI component. "ozmonkey" and the rw units are not handled here; the rw units have a separate
    /// laser freeze dispatcher.
    /// </summary>
    public virtual void c_GameController_NpcClassDistribution_command_TOWER_somefreezing(UnityScript.Lang.Array arr)
	{
		// The duration is passed unchanged to the chosen handler; this method neither clamps nor
		// checks it.
		float freetime = RuntimeServices.UnboxSingle(arr[0]);
		object cardValue = arr[1];
		if (!(cardValue is GameObject))
		{
			cardValue = RuntimeServices.Coerce(cardValue, typeof(GameObject));
		}
		GameObject cardGO = (GameObject)cardValue;
		// Unity overloads == for its objects, so this check also skips a GameObject that has been
		// destroyed but is still referenced.
		if (cardGO != null)
		{
			// Each test repeats the s_NpcParams lookup, so the label is fetched again for every
			// branch tested. A label near the end of the chain therefore costs one GetComponent
			// call per earlier branch.
			if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "woodsoldier")
			{
				((s_AI_npc_WoodSoldier)cardGO.GetComponent(typeof(s_AI_npc_WoodSoldier))).StartCoroutine(((s_AI_npc_WoodSoldier)cardGO.GetComponent(typeof(s_AI_npc_WoodSoldier))).s_AI_npc_WoodSoldier_TOWER_somefreeze(freetime));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "woodcapral")
			{
				((s_AI_npc_WoodCapral)cardGO.GetComponent(typeof(s_AI_npc_WoodCapral))).StartCoroutine(((s_AI_npc_WoodCapral)cardGO.GetComponent(typeof(s_AI_npc_WoodCapral))).s_AI_npc_WoodCapral_TOWER_somefreeze(freetime));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "wooddrummer")
			{
				((s_AI_npc_WoodDrummer)cardGO.GetComponent(typeof(s_AI_npc_WoodDrummer))).StartCoroutine(((s_AI_npc_WoodDrummer)cardGO.GetComponent(typeof(s_AI_npc_WoodDrummer))).s_AI_npc_WoodDrummer_TOWER_somefreeze(freetime));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "woodgeneral")
			{
				((s_AI_npc_WoodGeneral)cardGO.GetComponent(typeof(s_AI_npc_WoodGeneral))).StartCoroutine(((s_AI_npc_WoodGeneral)cardGO.GetComponent(typeof(s_AI_npc_WoodGeneral))).s_AI_npc_WoodGeneral_TOWER_somefreeze(freetime));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "sabertoothedtiger")
			{
				((s_AI_npc_SaberToothedTiger)cardGO.GetComponent(typeof(s_AI_npc_SaberToothedTiger))).StartCoroutine(((s_AI_npc_SaberToothedTiger)cardGO.GetComponent(typeof(s_AI_npc_SaberToothedTiger))).s_AI_npc_SaberToothedTiger_TOWER_somefreeze(freetime));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "froggnome")
			{
				((s_AI_npc_FrogGnome)cardGO.GetComponent(typeof(s_AI_npc_FrogGnome))).StartCoroutine(((s_AI_npc_FrogGnome)cardGO.GetComponent(typeof(s_AI_npc_FrogGnome))).s_AI_npc_FrogGnome_TOWER_somefreeze(freetime));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "dwarf")
			{
				((s_AI_npc_Dwarf)cardGO.GetComponent(typeof(s_AI_npc_Dwarf))).StartCoroutine(((s_AI_npc_Dwarf)cardGO.GetComponent(typeof(s_AI_npc_Dwarf))).s_AI_npc_Dwarf_TOWER_somefreeze(freetime));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "dreven")
			{
				((s_AI_npc_Dreven)cardGO.GetComponent(typeof(s_AI_npc_Dreven))).StartCoroutine(((s_AI_npc_Dreven)cardGO.GetComponent(typeof(s_AI_npc_Dreven))).s_AI_npc_Dreven_TOWER_somefreeze(freetime));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "mushroom")
			{
				((s_AI_npc_MushRoom)cardGO.GetComponent(typeof(s_AI_npc_MushRoom))).StartCoroutine(((s_AI_npc_MushRoom)cardGO.GetComponent(typeof(s_AI_npc_MushRoom))).s_AI_npc_MushRoom_TOWER_somefreeze(freetime));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "jackpumpkinhead")
			{
				((s_AI_npc_JackPumpkinhead)cardGO.GetComponent(typeof(s_AI_npc_JackPumpkinhead))).StartCoroutine(((s_AI_npc_JackPumpkinhead)cardGO.GetComponent(typeof(s_AI_npc_JackPumpkinhead))).s_AI_npc_JackPumpkinhead_TOWER_somefreeze(freetime));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "pumpkin")
			{
				((s_AI_npc_Pumpkin)cardGO.GetComponent(typeof(s_AI_npc_Pumpkin))).StartCoroutine(((s_AI_npc_Pumpkin)cardGO.GetComponent(typeof(s_AI_npc_Pumpkin))).s_AI_npc_Pumpkin_TOWER_somefreeze(freetime));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "kinggnome")
			{
				((s_AI_npc_KingGnome)cardGO.GetComponent(typeof(s_AI_npc_KingGnome))).StartCoroutine(((s_AI_npc_KingGnome)cardGO.GetComponent(typeof(s_AI_npc_KingGnome))).s_AI_npc_KingGnome_TOWER_somefreeze(freetime));
			}
		}
	}

	/// <summary>
	/// Reacts to a strike. inArr[0] is a boxed bool force and inArr[1] is the target. Most of the
	/// 27 labels simply start their gethitstrike coroutine with force. The wood units, froggnome
	/// and kinggnome first check hasHand and current life, and at low life they start dropoffhand
	/// instead. Only three "towernpc_" labels are matched, and they share the
	/// s_AI_towernpc_command_gethitstrike name.
	/// </summary>
	public virtual void c_GameController_NpcClassDistribution_command_TOWER_strikevisualty(UnityScript.Lang.Array inArr)
	{
		// Force is unboxed once and passed unchanged to every gethitstrike call; the dropoffhand
		// branches do not use it.
		bool force = RuntimeServices.UnboxBoolean(inArr[0]);
		object cardValue = inArr[1];
		if (!(cardValue is GameObject))
		{
			cardValue = RuntimeServices.Coerce(cardValue, typeof(GameObject));
		}
		GameObject cardGO = (GameObject)cardValue;
		if (cardGO != null)
		{
			// Hand-drop rule: when hasHand is set and life_CUR is at or below half of life_MAX,
			// the strike becomes dropoffhand. With life_MAX 100 the threshold is 50, so life 50
			// drops the hand and life 51 takes a normal hit. Whenever hasHand is false, the strike
			// goes to gethitstrike.
			if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "woodsoldier")
			{
				if (((s_AI_npc_WoodSoldier)cardGO.GetComponent(typeof(s_AI_npc_WoodSoldier))).hasHand && ((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).life_CUR <= ((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).life_MAX / 2)
				{
					((s_AI_npc_WoodSoldier)cardGO.GetComponent(typeof(s_AI_npc_WoodSoldier))).StartCoroutine(((s_AI_npc_WoodSoldier)cardGO.GetComponent(typeof(s_AI_npc_WoodSoldier))).s_AI_npc_WoodSoldier_command_dropoffhand());
				}
				else
				{
					((s_AI_npc_WoodSoldier)cardGO.GetComponent(typeof(s_AI_npc_WoodSoldier))).StartCoroutine(((s_AI_npc_WoodSoldier)cardGO.GetComponent(typeof(s_AI_npc_WoodSoldier))).s_AI_npc_WoodSoldier_command_gethitstrike(force));
				}
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "infantryman")
			{
				((s_AI_npc_rw_InfantryMan)cardGO.GetComponent(typeof(s_AI_npc_rw_InfantryMan))).StartCoroutine(((s_AI_npc_rw_InfantryMan)cardGO.GetComponent(typeof(s_AI_npc_rw_InfantryMan))).s_AI_npc_InfantryMan_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "battletank")
			{
				((s_AI_npc_rw_BattleTank)cardGO.GetComponent(typeof(s_AI_npc_rw_BattleTank))).StartCoroutine(((s_AI_npc_rw_BattleTank)cardGO.GetComponent(typeof(s_AI_npc_rw_BattleTank))).s_AI_npc_BattleTank_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "bigdestroyer")
			{
				((s_AI_npc_rw_BigDestroyer)cardGO.GetComponent(typeof(s_AI_npc_rw_BigDestroyer))).StartCoroutine(((s_AI_npc_rw_BigDestroyer)cardGO.GetComponent(typeof(s_AI_npc_rw_BigDestroyer))).s_AI_npc_BigDestroyer_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "droidhunter")
			{
				((s_AI_npc_rw_DroidHunter)cardGO.GetComponent(typeof(s_AI_npc_rw_DroidHunter))).StartCoroutine(((s_AI_npc_rw_DroidHunter)cardGO.GetComponent(typeof(s_AI_npc_rw_DroidHunter))).s_AI_npc_DroidHunter_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "flamethrowerman")
			{
				((s_AI_npc_rw_FlameThrowerMan)cardGO.GetComponent(typeof(s_AI_npc_rw_FlameThrowerMan))).StartCoroutine(((s_AI_npc_rw_FlameThrowerMan)cardGO.GetComponent(typeof(s_AI_npc_rw_FlameThrowerMan))).s_AI_npc_FlameThrowerMan_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "hedgehopper")
			{
				((s_AI_npc_rw_HedgeHopper)cardGO.GetComponent(typeof(s_AI_npc_rw_HedgeHopper))).StartCoroutine(((s_AI_npc_rw_HedgeHopper)cardGO.GetComponent(typeof(s_AI_npc_rw_HedgeHopper))).s_AI_npc_HedgeHopper_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "infantrymantraining")
			{
				((s_AI_npc_rw_InfantryMan)cardGO.GetComponent(typeof(s_AI_npc_rw_InfantryMan))).StartCoroutine(((s_AI_npc_rw_InfantryMan)cardGO.GetComponent(typeof(s_AI_npc_rw_InfantryMan))).s_AI_npc_InfantryMan_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "lighttank")
			{
				((s_AI_npc_rw_LightTank)cardGO.GetComponent(typeof(s_AI_npc_rw_LightTank))).StartCoroutine(((s_AI_npc_rw_LightTank)cardGO.GetComponent(typeof(s_AI_npc_rw_LightTank))).s_AI_npc_LightTank_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "lighttanktraining")
			{
				((s_AI_npc_rw_LightTank)cardGO.GetComponent(typeof(s_AI_npc_rw_LightTank))).StartCoroutine(((s_AI_npc_rw_LightTank)cardGO.GetComponent(typeof(s_AI_npc_rw_LightTank))).s_AI_npc_LightTank_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "paratrooper")
			{
				((s_AI_npc_rw_Paratrooper)cardGO.GetComponent(typeof(s_AI_npc_rw_Paratrooper))).StartCoroutine(((s_AI_npc_rw_Paratrooper)cardGO.GetComponent(typeof(s_AI_npc_rw_Paratrooper))).s_AI_npc_Paratrooper_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "walkingtank")
			{
				((s_AI_npc_rw_WalkingTank)cardGO.GetComponent(typeof(s_AI_npc_rw_WalkingTank))).StartCoroutine(((s_AI_npc_rw_WalkingTank)cardGO.GetComponent(typeof(s_AI_npc_rw_WalkingTank))).s_AI_npc_WalkingTank_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "woodcapral")
			{
				// This is the same half-of-life_MAX rule as for woodsoldier, checked against the
				// WoodCapral component's own hasHand; the drummer, general and froggnome branches
				// below repeat it.
				if (((s_AI_npc_WoodCapral)cardGO.GetComponent(typeof(s_AI_npc_WoodCapral))).hasHand && ((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).life_CUR <= ((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).life_MAX / 2)
				{
					((s_AI_npc_WoodCapral)cardGO.GetComponent(typeof(s_AI_npc_WoodCapral))).StartCoroutine(((s_AI_npc_WoodCapral)cardGO.GetComponent(typeof(s_AI_npc_WoodCapral))).s_AI_npc_WoodCapral_command_dropoffhand());
				}
				else
				{
					((s_AI_npc_WoodCapral)cardGO.GetComponent(typeof(s_AI_npc_WoodCapral))).StartCoroutine(((s_AI_npc_WoodCapral)cardGO.GetComponent(typeof(s_AI_npc_WoodCapral))).s_AI_npc_WoodCapral_command_gethitstrike(force));
				}
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "wooddrummer")
			{
				if (((s_AI_npc_WoodDrummer)cardGO.GetComponent(typeof(s_AI_npc_WoodDrummer))).hasHand && ((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).life_CUR <= ((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).life_MAX / 2)
				{
					((s_AI_npc_WoodDrummer)cardGO.GetComponent(typeof(s_AI_npc_WoodDrummer))).StartCoroutine(((s_AI_npc_WoodDrummer)cardGO.GetComponent(typeof(s_AI_npc_WoodDrummer))).s_AI_npc_WoodDrummer_command_dropoffhand());
				}
				else
				{
					((s_AI_npc_WoodDrummer)cardGO.GetComponent(typeof(s_AI_npc_WoodDrummer))).StartCoroutine(((s_AI_npc_WoodDrummer)cardGO.GetComponent(typeof(s_AI_npc_WoodDrummer))).s_AI_npc_WoodDrummer_command_gethitstrike(force));
				}
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "woodgeneral")
			{
				if (((s_AI_npc_WoodGeneral)cardGO.GetComponent(typeof(s_AI_npc_WoodGeneral))).hasHand && ((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).life_CUR <= ((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).life_MAX / 2)
				{
					((s_AI_npc_WoodGeneral)cardGO.GetComponent(typeof(s_AI_npc_WoodGeneral))).StartCoroutine(((s_AI_npc_WoodGeneral)cardGO.GetComponent(typeof(s_AI_npc_WoodGeneral))).s_AI_npc_WoodGeneral_command_dropoffhand());
				}
				else
				{
					((s_AI_npc_WoodGeneral)cardGO.GetComponent(typeof(s_AI_npc_WoodGeneral))).StartCoroutine(((s_AI_npc_WoodGeneral)cardGO.GetComponent(typeof(s_AI_npc_WoodGeneral))).s_AI_npc_WoodGeneral_command_gethitstrike(force));
				}
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "sabertoothedtiger")
			{
				((s_AI_npc_SaberToothedTiger)cardGO.GetComponent(typeof(s_AI_npc_SaberToothedTiger))).StartCoroutine(((s_AI_npc_SaberToothedTiger)cardGO.GetComponent(typeof(s_AI_npc_SaberToothedTiger))).s_AI_npc_SaberToothedTiger_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "dwarf")
			{
				((s_AI_npc_Dwarf)cardGO.GetComponent(typeof(s_AI_npc_Dwarf))).StartCoroutine(((s_AI_npc_Dwarf)cardGO.GetComponent(typeof(s_AI_npc_Dwarf))).s_AI_npc_Dwarf_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "dreven")
			{
				((s_AI_npc_Dreven)cardGO.GetComponent(typeof(s_AI_npc_Dreven))).StartCoroutine(((s_AI_npc_Dreven)cardGO.GetComponent(typeof(s_AI_npc_Dreven))).s_AI_npc_Dreven_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "jackpumpkinhead")
			{
				((s_AI_npc_JackPumpkinhead)cardGO.GetComponent(typeof(s_AI_npc_JackPumpkinhead))).StartCoroutine(((s_AI_npc_JackPumpkinhead)cardGO.GetComponent(typeof(s_AI_npc_JackPumpkinhead))).s_AI_npc_JackPumpkinhead_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "ozmonkey")
			{
				((s_AI_npc_OzMonkey)cardGO.GetComponent(typeof(s_AI_npc_OzMonkey))).StartCoroutine(((s_AI_npc_OzMonkey)cardGO.GetComponent(typeof(s_AI_npc_OzMonkey))).s_AI_npc_OzMonkey_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "mushroom")
			{
				((s_AI_npc_MushRoom)cardGO.GetComponent(typeof(s_AI_npc_MushRoom))).StartCoroutine(((s_AI_npc_MushRoom)cardGO.GetComponent(typeof(s_AI_npc_MushRoom))).s_AI_npc_MushRoom_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "pumpkin")
			{
				((s_AI_npc_Pumpkin)cardGO.GetComponent(typeof(s_AI_npc_Pumpkin))).StartCoroutine(((s_AI_npc_Pumpkin)cardGO.GetComponent(typeof(s_AI_npc_Pumpkin))).s_AI_npc_Pumpkin_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "froggnome")
			{
				if (((s_AI_npc_FrogGnome)cardGO.GetComponent(typeof(s_AI_npc_FrogGnome))).hasHand && ((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).life_CUR <= ((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).life_MAX / 2)
				{
					((s_AI_npc_FrogGnome)cardGO.GetComponent(typeof(s_AI_npc_FrogGnome))).StartCoroutine(((s_AI_npc_FrogGnome)cardGO.GetComponent(typeof(s_AI_npc_FrogGnome))).s_AI_npc_FrogGnome_command_dropoffhand());
				}
				else
				{
					((s_AI_npc_FrogGnome)cardGO.GetComponent(typeof(s_AI_npc_FrogGnome))).StartCoroutine(((s_AI_npc_FrogGnome)cardGO.GetComponent(typeof(s_AI_npc_FrogGnome))).s_AI_npc_FrogGnome_command_gethitstrike(force));
				}
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "kinggnome")
			{
				// Kinggnome uses a configurable percentage instead of half. The hand drops when
				// life_CUR is not above life_MAX * Global._kinggnome_tankdestroypercent_config /
				// 100. The 1f makes the divide by 100 happen in floating point. With life_MAX 130
				// and a config of 25, the threshold is 32.5, so life 32 drops the hand and life 33
				// takes a normal hit.
				if (((s_AI_npc_KingGnome)cardGO.GetComponent(typeof(s_AI_npc_KingGnome))).hasHand && !(((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).life_CUR > ((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).life_MAX * Global._kinggnome_tankdestroypercent_config * 1f / 100f))
				{
					((s_AI_npc_KingGnome)cardGO.GetComponent(typeof(s_AI_npc_KingGnome))).StartCoroutine(((s_AI_npc_KingGnome)cardGO.GetComponent(typeof(s_AI_npc_KingGnome))).s_AI_npc_KingGnome_command_dropoffhand());
				}
				else
				{
					((s_AI_npc_KingGnome)cardGO.GetComponent(typeof(s_AI_npc_KingGnome))).StartCoroutine(((s_AI_npc_KingGnome)cardGO.GetComponent(typeof(s_AI_npc_KingGnome))).s_AI_npc_KingGnome_command_gethitstrike(force));
				}
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "towernpc_infantryman")
			{
				((s_AI_towernpc_rw_InfantryMan)cardGO.GetComponent(typeof(s_AI_towernpc_rw_InfantryMan))).StartCoroutine(((s_AI_towernpc_rw_InfantryMan)cardGO.GetComponent(typeof(s_AI_towernpc_rw_InfantryMan))).s_AI_towernpc_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "towernpc_battletank")
			{
				((s_AI_towernpc_rw_BattleTank)cardGO.GetComponent(typeof(s_AI_towernpc_rw_BattleTank))).StartCoroutine(((s_AI_towernpc_rw_BattleTank)cardGO.GetComponent(typeof(s_AI_towernpc_rw_BattleTank))).s_AI_towernpc_command_gethitstrike(force));
			}
			else if (((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label == "towernpc_lighttank")
			{
				((s_AI_towernpc_rw_LightTank)cardGO.GetComponent(typeof(s_AI_towernpc_rw_LightTank))).StartCoroutine(((s_AI_towernpc_rw_LightTank)cardGO.GetComponent(typeof(s_AI_towernpc_rw_LightTank))).s_AI_towernpc_command_gethitstrike(force));
			}
		}
	}

	/// <summary>
	/// Applies the madness spell by direct call, not as a coroutine, for nine rw labels.
	/// "bigdestroyer" and "walkingtank" are not in this chain, though the paralyze and laser-freeze
	/// dispatchers do handle them. Non-rw labels are also absent, so this method leaves all of
	/// those targets unchanged.
	/// </summary>
	public virtual void c_GameController_NpcClassDistribution_command_SPELL_spellmadness(GameObject mobgo)
	{
		if (mobgo != null)
		{
			if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "infantryman")
			{
				((s_AI_npc_rw_InfantryMan)mobgo.GetComponent(typeof(s_AI_npc_rw_InfantryMan))).s_AI_npc_InfantryMan_SPELL_spellmadness();
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "battletank")
			{
				((s_AI_npc_rw_BattleTank)mobgo.GetComponent(typeof(s_AI_npc_rw_BattleTank))).s_AI_npc_BattleTank_SPELL_spellmadness();
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "droidhunter")
			{
				((s_AI_npc_rw_DroidHunter)mobgo.GetComponent(typeof(s_AI_npc_rw_DroidHunter))).s_AI_npc_DroidHunter_SPELL_spellmadness();
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "flamethrowerman")
			{
				((s_AI_npc_rw_FlameThrowerMan)mobgo.GetComponent(typeof(s_AI_npc_rw_FlameThrowerMan))).s_AI_npc_FlameThrowerMan_SPELL_spellmadness();
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "hedgehopper")
			{
				((s_AI_npc_rw_HedgeHopper)mobgo.GetComponent(typeof(s_AI_npc_rw_HedgeHopper))).s_AI_npc_HedgeHopper_SPELL_spellmadness();
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "infantrymantraining")
			{
				((s_AI_npc_rw_InfantryMan)mobgo.GetComponent(typeof(s_AI_npc_rw_InfantryMan))).s_AI_npc_InfantryMan_SPELL_spellmadness();
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "lighttank")
			{
				((s_AI_npc_rw_LightTank)mobgo.GetComponent(typeof(s_AI_npc_rw_LightTank))).s_AI_npc_LightTank_SPELL_spellmadness();
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "lighttanktraining")
			{
				((s_AI_npc_rw_LightTank)mobgo.GetComponent(typeof(s_AI_npc_rw_LightTank))).s_AI_npc_LightTank_SPELL_spellmadness();
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "paratrooper")
			{
				((s_AI_npc_rw_Paratrooper)mobgo.GetComponent(typeof(s_AI_npc_rw_Paratrooper))).s_AI_npc_Paratrooper_SPELL_spellmadness();
			}
		}
	}

	/// <summary>
	/// Freeze spell. arr[0] carries a Hashtable of spell power and arr[1] the target. The Hashtable
	/// is not read here; when arr[0] already is a Hashtable, that same instance reaches the chosen
	/// SPELL_spellfreezing coroutine. The 13 labels covered are the same set as StopBeAutomaticBoy,
	/// and rw units are not included.
	/// </summary>
	public virtual void c_GameController_NpcClassDistribution_command_SPELL_spellfreezing(UnityScript.Lang.Array arr)
	{
		// Each slot is coerced on its own. The null check below guards only the GameObject, not
		// the power Hashtable.
		object powerValue = arr[0];
		if (!(powerValue is Hashtable))
		{
			powerValue = RuntimeServices.Coerce(powerValue, typeof(Hashtable));
		}
		Hashtable powerHASH = (Hashtable)powerValue;
		object mobValue = arr[1];
		if (!(mobValue is GameObject))
		{
			mobValue = RuntimeServices.Coerce(mobValue, typeof(GameObject));
		}
		GameObject mobgo = (GameObject)mobValue;
		if (mobgo != null)
		{
			if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "woodsoldier")
			{
				((s_AI_npc_WoodSoldier)mobgo.GetComponent(typeof(s_AI_npc_WoodSoldier))).StartCoroutine(((s_AI_npc_WoodSoldier)mobgo.GetComponent(typeof(s_AI_npc_WoodSoldier))).s_AI_npc_WoodSoldier_SPELL_spellfreezing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "woodcapral")
			{
				((s_AI_npc_WoodCapral)mobgo.GetComponent(typeof(s_AI_npc_WoodCapral))).StartCoroutine(((s_AI_npc_WoodCapral)mobgo.GetComponent(typeof(s_AI_npc_WoodCapral))).s_AI_npc_WoodCapral_SPELL_spellfreezing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "wooddrummer")
			{
				((s_AI_npc_WoodDrummer)mobgo.GetComponent(typeof(s_AI_npc_WoodDrummer))).StartCoroutine(((s_AI_npc_WoodDrummer)mobgo.GetComponent(typeof(s_AI_npc_WoodDrummer))).s_AI_npc_WoodDrummer_SPELL_spellfreezing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "woodgeneral")
			{
				((s_AI_npc_WoodGeneral)mobgo.GetComponent(typeof(s_AI_npc_WoodGeneral))).StartCoroutine(((s_AI_npc_WoodGeneral)mobgo.GetComponent(typeof(s_AI_npc_WoodGeneral))).s_AI_npc_WoodGeneral_SPELL_spellfreezing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "sabertoothedtiger")
			{
				((s_AI_npc_SaberToothedTiger)mobgo.GetComponent(typeof(s_AI_npc_SaberToothedTiger))).StartCoroutine(((s_AI_npc_SaberToothedTiger)mobgo.GetComponent(typeof(s_AI_npc_SaberToothedTiger))).s_AI_npc_SaberToothedTiger_SPELL_spellfreezing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "froggnome")
			{
				((s_AI_npc_FrogGnome)mobgo.GetComponent(typeof(s_AI_npc_FrogGnome))).StartCoroutine(((s_AI_npc_FrogGnome)mobgo.GetComponent(typeof(s_AI_npc_FrogGnome))).s_AI_npc_FrogGnome_SPELL_spellfreezing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "ozmonkey")
			{
				((s_AI_npc_OzMonkey)mobgo.GetComponent(typeof(s_AI_npc_OzMonkey))).StartCoroutine(((s_AI_npc_OzMonkey)mobgo.GetComponent(typeof(s_AI_npc_OzMonkey))).s_AI_npc_OzMonkey_SPELL_spellfreezing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "dwarf")
			{
				((s_AI_npc_Dwarf)mobgo.GetComponent(typeof(s_AI_npc_Dwarf))).StartCoroutine(((s_AI_npc_Dwarf)mobgo.GetComponent(typeof(s_AI_npc_Dwarf))).s_AI_npc_Dwarf_SPELL_spellfreezing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "dreven")
			{
				((s_AI_npc_Dreven)mobgo.GetComponent(typeof(s_AI_npc_Dreven))).StartCoroutine(((s_AI_npc_Dreven)mobgo.GetComponent(typeof(s_AI_npc_Dreven))).s_AI_npc_Dreven_SPELL_spellfreezing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "jackpumpkinhead")
			{
				((s_AI_npc_JackPumpkinhead)mobgo.GetComponent(typeof(s_AI_npc_JackPumpkinhead))).StartCoroutine(((s_AI_npc_JackPumpkinhead)mobgo.GetComponent(typeof(s_AI_npc_JackPumpkinhead))).s_AI_npc_JackPumpkinhead_SPELL_spellfreezing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "mushroom")
			{
				((s_AI_npc_MushRoom)mobgo.GetComponent(typeof(s_AI_npc_MushRoom))).StartCoroutine(((s_AI_npc_MushRoom)mobgo.GetComponent(typeof(s_AI_npc_MushRoom))).s_AI_npc_MushRoom_SPELL_spellfreezing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "pumpkin")
			{
				((s_AI_npc_Pumpkin)mobgo.GetComponent(typeof(s_AI_npc_Pumpkin))).StartCoroutine(((s_AI_npc_Pumpkin)mobgo.GetComponent(typeof(s_AI_npc_Pumpkin))).s_AI_npc_Pumpkin_SPELL_spellfreezing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "kinggnome")
			{
				((s_AI_npc_KingGnome)mobgo.GetComponent(typeof(s_AI_npc_KingGnome))).StartCoroutine(((s_AI_npc_KingGnome)mobgo.GetComponent(typeof(s_AI_npc_KingGnome))).s_AI_npc_KingGnome_SPELL_spellfreezing(powerHASH));
			}
		}
	}

	/// <summary>
	/// Sleep effect. arr[0] is a boxed float power that is passed unchanged to the POPPY_sleep
	/// coroutine of eight labels: the four wood units, sabertoothedtiger, froggnome, dwarf and
	/// mushroom. Other labels, including ozmonkey, dreven, jackpumpkinhead, pumpkin and kinggnome,
	/// are ignored.
	/// </summary>
	public virtual void c_GameController_NpcClassDistribution_command_POPPY_sleeping(UnityScript.Lang.Array arr)
	{
		float power = RuntimeServices.UnboxSingle(arr[0]);
		object mobValue = arr[1];
		if (!(mobValue is GameObject))
		{
			mobValue = RuntimeServices.Coerce(mobValue, typeof(GameObject));
		}
		GameObject mobgo = (GameObject)mobValue;
		if (mobgo != null)
		{
			if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "woodsoldier")
			{
				((s_AI_npc_WoodSoldier)mobgo.GetComponent(typeof(s_AI_npc_WoodSoldier))).StartCoroutine(((s_AI_npc_WoodSoldier)mobgo.GetComponent(typeof(s_AI_npc_WoodSoldier))).s_AI_npc_WoodSoldier_POPPY_sleep(power));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "woodcapral")
			{
				((s_AI_npc_WoodCapral)mobgo.GetComponent(typeof(s_AI_npc_WoodCapral))).StartCoroutine(((s_AI_npc_WoodCapral)mobgo.GetComponent(typeof(s_AI_npc_WoodCapral))).s_AI_npc_WoodCapral_POPPY_sleep(power));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "wooddrummer")
			{
				((s_AI_npc_WoodDrummer)mobgo.GetComponent(typeof(s_AI_npc_WoodDrummer))).StartCoroutine(((s_AI_npc_WoodDrummer)mobgo.GetComponent(typeof(s_AI_npc_WoodDrummer))).s_AI_npc_WoodDrummer_POPPY_sleep(power));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "woodgeneral")
			{
				((s_AI_npc_WoodGeneral)mobgo.GetComponent(typeof(s_AI_npc_WoodGeneral))).StartCoroutine(((s_AI_npc_WoodGeneral)mobgo.GetComponent(typeof(s_AI_npc_WoodGeneral))).s_AI_npc_WoodGeneral_POPPY_sleep(power));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "sabertoothedtiger")
			{
				((s_AI_npc_SaberToothedTiger)mobgo.GetComponent(typeof(s_AI_npc_SaberToothedTiger))).StartCoroutine(((s_AI_npc_SaberToothedTiger)mobgo.GetComponent(typeof(s_AI_npc_SaberToothedTiger))).s_AI_npc_SaberToothedTiger_POPPY_sleep(power));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "froggnome")
			{
				((s_AI_npc_FrogGnome)mobgo.GetComponent(typeof(s_AI_npc_FrogGnome))).StartCoroutine(((s_AI_npc_FrogGnome)mobgo.GetComponent(typeof(s_AI_npc_FrogGnome))).s_AI_npc_FrogGnome_POPPY_sleep(power));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "dwarf")
			{
				((s_AI_npc_Dwarf)mobgo.GetComponent(typeof(s_AI_npc_Dwarf))).StartCoroutine(((s_AI_npc_Dwarf)mobgo.GetComponent(typeof(s_AI_npc_Dwarf))).s_AI_npc_Dwarf_POPPY_sleep(power));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "mushroom")
			{
				((s_AI_npc_MushRoom)mobgo.GetComponent(typeof(s_AI_npc_MushRoom))).StartCoroutine(((s_AI_npc_MushRoom)mobgo.GetComponent(typeof(s_AI_npc_MushRoom))).s_AI_npc_MushRoom_POPPY_sleep(power));
			}
		}
	}

	/// <summary>
	/// Laser freeze for the eleven rw labels, the counterpart of TOWER_somefreezing, which handles
	/// the other family. arr[0] is the freeze duration as a boxed float and arr[1] is the target.
	/// The duration reaches TOWER_somefreeze_from_laser unchanged, and "towernpc_" labels are not
	/// matched.
	/// </summary>
	public virtual void c_GameController_NpcClassDistribution_command_TOWER_somefreezing_from_laser(UnityScript.Lang.Array arr)
	{
		float freetime = RuntimeServices.UnboxSingle(arr[0]);
		object cardValue = arr[1];
		if (!(cardValue is GameObject))
		{
			cardValue = RuntimeServices.Coerce(cardValue, typeof(GameObject));
		}
		GameObject cardGO = (GameObject)cardValue;
		if (cardGO != null)
		{
			// Here the label is read once, after the null check, so s_NpcParams is fetched a
			// single time whichever branch matches.
			string label = ((s_NpcParams)cardGO.GetComponent(typeof(s_NpcParams))).label;
			if (label == "infantryman")
			{
				((s_AI_npc_rw_InfantryMan)cardGO.GetComponent(typeof(s_AI_npc_rw_InfantryMan))).StartCoroutine(((s_AI_npc_rw_InfantryMan)cardGO.GetComponent(typeof(s_AI_npc_rw_InfantryMan))).s_AI_npc_InfantryMan_TOWER_somefreeze_from_laser(freetime));
			}
			else if (label == "battletank")
			{
				((s_AI_npc_rw_BattleTank)cardGO.GetComponent(typeof(s_AI_npc_rw_BattleTank))).StartCoroutine(((s_AI_npc_rw_BattleTank)cardGO.GetComponent(typeof(s_AI_npc_rw_BattleTank))).s_AI_npc_BattleTank_TOWER_somefreeze_from_laser(freetime));
			}
			else if (label == "bigdestroyer")
			{
				((s_AI_npc_rw_BigDestroyer)cardGO.GetComponent(typeof(s_AI_npc_rw_BigDestroyer))).StartCoroutine(((s_AI_npc_rw_BigDestroyer)cardGO.GetComponent(typeof(s_AI_npc_rw_BigDestroyer))).s_AI_npc_BigDestroyer_TOWER_somefreeze_from_laser(freetime));
			}
			else if (label == "droidhunter")
			{
				((s_AI_npc_rw_DroidHunter)cardGO.GetComponent(typeof(s_AI_npc_rw_DroidHunter))).StartCoroutine(((s_AI_npc_rw_DroidHunter)cardGO.GetComponent(typeof(s_AI_npc_rw_DroidHunter))).s_AI_npc_DroidHunter_TOWER_somefreeze_from_laser(freetime));
			}
			else if (label == "flamethrowerman")
			{
				((s_AI_npc_rw_FlameThrowerMan)cardGO.GetComponent(typeof(s_AI_npc_rw_FlameThrowerMan))).StartCoroutine(((s_AI_npc_rw_FlameThrowerMan)cardGO.GetComponent(typeof(s_AI_npc_rw_FlameThrowerMan))).s_AI_npc_FlameThrowerMan_TOWER_somefreeze_from_laser(freetime));
			}
			else if (label == "hedgehopper")
			{
				((s_AI_npc_rw_HedgeHopper)cardGO.GetComponent(typeof(s_AI_npc_rw_HedgeHopper))).StartCoroutine(((s_AI_npc_rw_HedgeHopper)cardGO.GetComponent(typeof(s_AI_npc_rw_HedgeHopper))).s_AI_npc_HedgeHopper_TOWER_somefreeze_from_laser(freetime));
			}
			else if (label == "infantrymantraining")
			{
				((s_AI_npc_rw_InfantryMan)cardGO.GetComponent(typeof(s_AI_npc_rw_InfantryMan))).StartCoroutine(((s_AI_npc_rw_InfantryMan)cardGO.GetComponent(typeof(s_AI_npc_rw_InfantryMan))).s_AI_npc_InfantryMan_TOWER_somefreeze_from_laser(freetime));
			}
			else if (label == "lighttank")
			{
				((s_AI_npc_rw_LightTank)cardGO.GetComponent(typeof(s_AI_npc_rw_LightTank))).StartCoroutine(((s_AI_npc_rw_LightTank)cardGO.GetComponent(typeof(s_AI_npc_rw_LightTank))).s_AI_npc_LightTank_TOWER_somefreeze_from_laser(freetime));
			}
			else if (label == "lighttanktraining")
			{
				((s_AI_npc_rw_LightTank)cardGO.GetComponent(typeof(s_AI_npc_rw_LightTank))).StartCoroutine(((s_AI_npc_rw_LightTank)cardGO.GetComponent(typeof(s_AI_npc_rw_LightTank))).s_AI_npc_LightTank_TOWER_somefreeze_from_laser(freetime));
			}
			else if (label == "paratrooper")
			{
				((s_AI_npc_rw_Paratrooper)cardGO.GetComponent(typeof(s_AI_npc_rw_Paratrooper))).StartCoroutine(((s_AI_npc_rw_Paratrooper)cardGO.GetComponent(typeof(s_AI_npc_rw_Paratrooper))).s_AI_npc_Paratrooper_TOWER_somefreeze_from_laser(freetime));
			}
			else if (label == "walkingtank")
			{
				((s_AI_npc_rw_WalkingTank)cardGO.GetComponent(typeof(s_AI_npc_rw_WalkingTank))).StartCoroutine(((s_AI_npc_rw_WalkingTank)cardGO.GetComponent(typeof(s_AI_npc_rw_WalkingTank))).s_AI_npc_WalkingTank_TOWER_somefreeze_from_laser(freetime));
			}
		}
	}

	/// <summary>
	/// Paralyze spell for the same eleven rw labels as the laser freeze. arr[0] is a power
	/// Hashtable passed through unread and arr[1] is the target. Non-rw and "towernpc_" labels fall
	/// through untouched.
	/// </summary>
	public virtual void c_GameController_NpcClassDistribution_command_SPELL_spellparalizing(UnityScript.Lang.Array arr)
	{
		object powerValue = arr[0];
		if (!(powerValue is Hashtable))
		{
			powerValue = RuntimeServices.Coerce(powerValue, typeof(Hashtable));
		}
		Hashtable powerHASH = (Hashtable)powerValue;
		object mobValue = arr[1];
		if (!(mobValue is GameObject))
		{
			mobValue = RuntimeServices.Coerce(mobValue, typeof(GameObject));
		}
		GameObject mobgo = (GameObject)mobValue;
		if (mobgo != null)
		{
			if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "infantryman")
			{
				((s_AI_npc_rw_InfantryMan)mobgo.GetComponent(typeof(s_AI_npc_rw_InfantryMan))).StartCoroutine(((s_AI_npc_rw_InfantryMan)mobgo.GetComponent(typeof(s_AI_npc_rw_InfantryMan))).s_AI_npc_InfantryMan_SPELL_spellparalizing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "battletank")
			{
				((s_AI_npc_rw_BattleTank)mobgo.GetComponent(typeof(s_AI_npc_rw_BattleTank))).StartCoroutine(((s_AI_npc_rw_BattleTank)mobgo.GetComponent(typeof(s_AI_npc_rw_BattleTank))).s_AI_npc_BattleTank_SPELL_spellparalizing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "bigdestroyer")
			{
				((s_AI_npc_rw_BigDestroyer)mobgo.GetComponent(typeof(s_AI_npc_rw_BigDestroyer))).StartCoroutine(((s_AI_npc_rw_BigDestroyer)mobgo.GetComponent(typeof(s_AI_npc_rw_BigDestroyer))).s_AI_npc_BigDestroyer_SPELL_spellparalizing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "droidhunter")
			{
				((s_AI_npc_rw_DroidHunter)mobgo.GetComponent(typeof(s_AI_npc_rw_DroidHunter))).StartCoroutine(((s_AI_npc_rw_DroidHunter)mobgo.GetComponent(typeof(s_AI_npc_rw_DroidHunter))).s_AI_npc_DroidHunter_SPELL_spellparalizing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "flamethrowerman")
			{
				((s_AI_npc_rw_FlameThrowerMan)mobgo.GetComponent(typeof(s_AI_npc_rw_FlameThrowerMan))).StartCoroutine(((s_AI_npc_rw_FlameThrowerMan)mobgo.GetComponent(typeof(s_AI_npc_rw_FlameThrowerMan))).s_AI_npc_FlameThrowerMan_SPELL_spellparalizing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "hedgehopper")
			{
				((s_AI_npc_rw_HedgeHopper)mobgo.GetComponent(typeof(s_AI_npc_rw_HedgeHopper))).StartCoroutine(((s_AI_npc_rw_HedgeHopper)mobgo.GetComponent(typeof(s_AI_npc_rw_HedgeHopper))).s_AI_npc_HedgeHopper_SPELL_spellparalizing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "infantrymantraining")
			{
				((s_AI_npc_rw_InfantryMan)mobgo.GetComponent(typeof(s_AI_npc_rw_InfantryMan))).StartCoroutine(((s_AI_npc_rw_InfantryMan)mobgo.GetComponent(typeof(s_AI_npc_rw_InfantryMan))).s_AI_npc_InfantryMan_SPELL_spellparalizing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "lighttank")
			{
				((s_AI_npc_rw_LightTank)mobgo.GetComponent(typeof(s_AI_npc_rw_LightTank))).StartCoroutine(((s_AI_npc_rw_LightTank)mobgo.GetComponent(typeof(s_AI_npc_rw_LightTank))).s_AI_npc_LightTank_SPELL_spellparalizing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "lighttanktraining")
			{
				((s_AI_npc_rw_LightTank)mobgo.GetComponent(typeof(s_AI_npc_rw_LightTank))).StartCoroutine(((s_AI_npc_rw_LightTank)mobgo.GetComponent(typeof(s_AI_npc_rw_LightTank))).s_AI_npc_LightTank_SPELL_spellparalizing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "paratrooper")
			{
				((s_AI_npc_rw_Paratrooper)mobgo.GetComponent(typeof(s_AI_npc_rw_Paratrooper))).StartCoroutine(((s_AI_npc_rw_Paratrooper)mobgo.GetComponent(typeof(s_AI_npc_rw_Paratrooper))).s_AI_npc_Paratrooper_SPELL_spellparalizing(powerHASH));
			}
			else if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "walkingtank")
			{
				((s_AI_npc_rw_WalkingTank)mobgo.GetComponent(typeof(s_AI_npc_rw_WalkingTank))).StartCoroutine(((s_AI_npc_rw_WalkingTank)mobgo.GetComponent(typeof(s_AI_npc_rw_WalkingTank))).s_AI_npc_WalkingTank_SPELL_spellparalizing(powerHASH));
			}
		}
	}

	/// <summary>
	/// Runs BeginBeAutomaticBoy for nine "towernpc_" labels, each on its own s_AI_towernpc_rw_*
	/// component, although the called method names follow the s_AI_npc_* pattern. Every call is
	/// direct; none is started as a coroutine. There is no null check, so the target must exist and
	/// carry s_NpcParams.
	/// </summary>
	public virtual void c_GameController_NpcClassDistribution_command_TOWERNPC_BeginBeAutomaticBoy(GameObject someCardGO)
	{
		// The "towernpc_" prefix keeps these labels from ever matching the plain names handled by
		// BeginBeAutomaticBoy, and the reverse holds as well.
		string label = ((s_NpcParams)someCardGO.GetComponent(typeof(s_NpcParams))).label;
		if (label == "towernpc_infantryman")
		{
			((s_AI_towernpc_rw_InfantryMan)someCardGO.GetComponent(typeof(s_AI_towernpc_rw_InfantryMan))).s_AI_npc_InfantryMan_command_BeginBeAutomaticBoy();
		}
		else if (label == "towernpc_battletank")
		{
			((s_AI_towernpc_rw_BattleTank)someCardGO.GetComponent(typeof(s_AI_towernpc_rw_BattleTank))).s_AI_npc_BattleTank_command_BeginBeAutomaticBoy();
		}
		else if (label == "towernpc_lighttank")
		{
			((s_AI_towernpc_rw_LightTank)someCardGO.GetComponent(typeof(s_AI_towernpc_rw_LightTank))).s_AI_npc_LightTank_command_BeginBeAutomaticBoy();
		}
		else if (label == "towernpc_paratrooper")
		{
			((s_AI_towernpc_rw_Paratrooper)someCardGO.GetComponent(typeof(s_AI_towernpc_rw_Paratrooper))).s_AI_npc_Paratrooper_command_BeginBeAutomaticBoy();
		}
		else if (label == "towernpc_hedgehopper")
		{
			((s_AI_towernpc_rw_HedgeHopper)someCardGO.GetComponent(typeof(s_AI_towernpc_rw_HedgeHopper))).s_AI_npc_HedgeHopper_command_BeginBeAutomaticBoy();
		}
		else if (label == "towernpc_flamethrowerman")
		{
			((s_AI_towernpc_rw_FlameThrowerMan)someCardGO.GetComponent(typeof(s_AI_towernpc_rw_FlameThrowerMan))).s_AI_npc_FlameThrowerMan_command_BeginBeAutomaticBoy();
		}
		else if (label == "towernpc_droidhunter")
		{
			((s_AI_towernpc_rw_DroidHunter)someCardGO.GetComponent(typeof(s_AI_towernpc_rw_DroidHunter))).s_AI_npc_DroidHunter_command_BeginBeAutomaticBoy();
		}
		else if (label == "towernpc_walkingtank")
		{
			((s_AI_towernpc_rw_WalkingTank)someCardGO.GetComponent(typeof(s_AI_towernpc_rw_WalkingTank))).s_AI_npc_WalkingTank_command_BeginBeAutomaticBoy();
		}
		else if (label == "towernpc_bigdestroyer")
		{
			((s_AI_towernpc_rw_BigDestroyer)someCardGO.GetComponent(typeof(s_AI_towernpc_rw_BigDestroyer))).s_AI_npc_BigDestroyer_command_BeginBeAutomaticBoy();
		}
	}
 
	public virtual void Main()
	{

	}

}
