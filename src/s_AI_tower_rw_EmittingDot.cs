/*
 * Runs a tower that, while in automatic mode, periodically picks the nearest eligible mob in its
 * own row and moves it to a neighbouring row, marking it scared, using up one of a limited number
 * of charges per attempt. Update drives everything: it launches the aiStateMashine coroutine on a
 * random interval, re-arms the attack after the card's speedAttack cooldown, and checks every 0.1
 * s for death by lost life or exhausted charges. The creatureCanAttack and
 * _isCurrentAttackForTargetFinal flags keep attacks from overlapping. Mob bookkeeping lives in
 * Global._mobs, keyed by row and then by mob name.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class s_AI_tower_rw_EmittingDot : MonoBehaviour
{

	public bool creatureCanAttack = true;
	
	/// <summary>
	/// Time the cooldown last restarted; Update compares it against s_CardParams.speedAttack.
	/// </summary>
	private float creatureCanAttackTime;
	public float automaticMashineIntervalMin = 0.5f;
	public float automaticMashineIntervalMax = 0.5f;
	private bool isAutomaticMode;
	private float lastAutomaticMashineTime;
	private float automaticMashineIntervalReal;
	private GameObject _aiCurrentTarget;
	private float deathCheckTime;
	/// <summary>
	/// False while an attack coroutine is running, which stops Update from re-arming
	/// creatureCanAttack mid-attack.
	/// </summary>
	private bool _isCurrentAttackForTargetFinal = true;
	/// <summary>
	/// Attack attempts left; each finished attack coroutine spends one, even if the target was
	/// gone, and reaching zero triggers death in Update.
	/// </summary>
	public int chargesFear = 5;
	private GameObject idleEffect;

	public virtual void Start ()
	{
		creatureCanAttackTime = Time.time;
		deathCheckTime = Time.time;
		// The idle effect is placed 3.95 units above the tower and registered with the destroy
		// controller group so it can be cleaned up with other battle effects.
		idleEffect = (GameObject)Instantiate (Global.gass.Load ("spells_EmittingDotIdle"), new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y + 3.95f, gameObject.transform.position.z), Quaternion.identity);
		Global.globalBus.SendMessage ("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array (new object[]{"newbattleeffects",idleEffect}));
    }

	public virtual void s_AI_tower_EmittingDot_command_BeginBeAutomaticBoy ()
	{
		// Until this runs, isAutomaticMode is false and Update does nothing, including its death
		// check.
		automaticMashineIntervalReal = UnityEngine.Random.Range (automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = Time.time;
	}

	public virtual void s_AI_tower_EmittingDot_command_StopBeAutomaticBoy ()
	{
		isAutomaticMode = false;
		lastAutomaticMashineTime = Time.time;
	}

	IEnumerator aiStateMashine ()
	{
		// Parks the coroutine, not the tower, while the tutorial pause is on; it resumes once the
		// flag clears.
		while (Global._tutorial_battle_stop)
			yield return null;
	
		if ((GetComponent (typeof(s_CardParams)) as s_CardParams).isDead) {
			yield break;
		}

		_aiCurrentTarget = getOnDistanceEnemyForDamaging ();

		// All four checks must pass, so a tower still on cooldown or out of charges only rerolls
		// its interval.
		if (_aiCurrentTarget != null && !((GameObject)_aiCurrentTarget).GetComponent<s_NpcParams> ().isDead
        	&& !((GameObject)_aiCurrentTarget).GetComponent<s_NpcParams> ().isMadness
			&& creatureCanAttack
			&& chargesFear > 0) {
			// Both flags drop before the coroutine starts, so neither a new attack nor the
			// cooldown reset can happen until resetSomeForTimingAttackBack restores them.
			creatureCanAttack = false;
			_isCurrentAttackForTargetFinal = false;
			StartCoroutine (s_AI_tower_EmittingDot_command_makeDamageForCurrentTarget ());
		}

		automaticMashineIntervalReal = UnityEngine.Random.Range (automaticMashineIntervalMin, automaticMashineIntervalMax);
		lastAutomaticMashineTime = Time.time;
    }

	public virtual void Update ()
	{
		if(Global._tutorial_battle_stop)
			return;

		if (!isAutomaticMode || (GetComponent(typeof(s_CardParams)) as s_CardParams).isDead) {
			return;
		}

		// Example: with a 0.5 s interval, a tick starts about every half second; aiStateMashine
		// also resets the time and rerolls the interval.
		if (Time.time - lastAutomaticMashineTime > automaticMashineIntervalReal) {
			StartCoroutine (aiStateMashine ());
			lastAutomaticMashineTime = Time.time;
		}

		if (Time.time - creatureCanAttackTime > (GetComponent(typeof(s_CardParams)) as s_CardParams).speedAttack 
		    && _isCurrentAttackForTargetFinal) {
			creatureCanAttack = true;
			creatureCanAttackTime = Time.time;
		}

		if (Time.time - deathCheckTime > 0.1f) {
			// getToDeath sets isDead before its first yield, so the early return above keeps this
			// from starting it twice.
			if ((GetComponent(typeof(s_CardParams)) as s_CardParams).life_CUR <= 0 || chargesFear <= 0) {
				StartCoroutine (getToDeath ());
            }
            deathCheckTime = Time.time;
		}
	}

	IEnumerator getToDeath ()
	{
		Global.globalBus.SendMessage ("c_GameController_Battle_DeathUserCard", (GetComponent (typeof(s_CardParams)) as s_CardParams).label);
		
        (GetComponent (typeof(s_CardParams)) as s_CardParams).isDead = true;
		if(idleEffect != null)
			Global.TurnOffEmittersHierarchy (idleEffect.transform);
		if(idleEffect != null)
        	Global.WaiterDestroyer (idleEffect, 0.2F);
		if(idleEffect != null)
			Global._p_FadeOutLight(0.1F, idleEffect, 3F);

		Global._playSound (gameObject, "tower_destruction");

		GameObject spellDeathGO = (GameObject)Instantiate (Global.gass.Load ("spells_towers_destroy"), 
			new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
		// The wait is the length returned for the death animation plus one second, so the
		// destruction effect plays before the object is handed off for removal.
		yield return new WaitForSeconds ((GetComponent (typeof(s_CardAnimationNoBone)) as s_CardAnimationNoBone).setAnimation ("death") + 1f);

		Global.AnimationDeathWaiterDestroyer (gameObject, 2);

		if (spellDeathGO != null)
			Destroy (spellDeathGO);
		
		// Tower keys are "row_cell"; for example, row 2 and cell 5 give "2_5".
		Global._towers.Remove ((((s_CardParams)GetComponent (typeof(s_CardParams))).row.ToString () + "_") + ((s_CardParams)GetComponent (typeof(s_CardParams))).cell.ToString ());
	}

    /// <summary>
    /// Scans the mobs in this tower's row and keeps the eligible one with the largest cellForward
    /// within the three cells before the tower. Example: a tower at cell 5 accepts cells 2 to 4,
    /// and with mobs at 2 and 4 it returns the one at 4. It returns null if nothing qualifies.
    /// </summary>
    public virtual GameObject getOnDistanceEnemyForDamaging ()
	{
		GameObject r = null;
		// Starts below every accepted value; the separate cellForward > -1 test excludes negative
		// cells.
		int bestCell = -2;
		Hashtable hashtable = (Hashtable)Global._mobs [((s_CardParams)GetComponent(typeof(s_CardParams))).row.ToString ()];
		IEnumerator enumerator = hashtable.GetEnumerator ();
		while (enumerator.MoveNext ()) {
			DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
			GameObject gameObject = ((Hashtable)dictionaryEntry.Value) ["go"] as GameObject;

			if (gameObject != null) {
				int cellForward = gameObject.GetComponent<s_NpcParams> ().cellForward;
				int cellBackward = ((GameObject)gameObject).GetComponent<s_NpcParams> ().cellBackward;
				bool isDead = ((GameObject)gameObject).GetComponent<s_NpcParams> ().isDead;
				bool isScared = ((GameObject)gameObject).GetComponent<s_NpcParams> ().isScared;
                bool isFrozen = ((GameObject)gameObject).GetComponent<s_NpcParams> ().isFrozen;
				bool isParalized = ((GameObject)gameObject).GetComponent<s_NpcParams> ().isParalized;
				bool isBigDestroyer = ((GameObject)gameObject).GetComponent<s_NpcParams> ().label == "bigdestroyer" ? true : false;
				bool isWalkingTank = ((GameObject)gameObject).GetComponent<s_NpcParams> ().label == "walkingtank" ? true : false;
				if (!isDead &&
					!isScared &&
					!isBigDestroyer &&
					!isWalkingTank &&
                    !isFrozen &&
					!isParalized &&
                    cellForward < (GetComponent(typeof(s_CardParams)) as s_CardParams).cell 
				    && cellForward >= (GetComponent(typeof(s_CardParams)) as s_CardParams).cell - 3 
				    && cellForward > bestCell && cellForward > -1) {
					bestCell = cellForward;
					r = gameObject;
				}
			}
		}
		return r;
	}

    public virtual IEnumerator s_AI_tower_EmittingDot_command_makeDamageForCurrentTarget ()
	{
		if (_aiCurrentTarget != null) {


			float attackTime = 1f;

			GameObject laserStartPoint = Global.TraverseHierarchy (gameObject.transform, "STARTPOINT");

			Global._playSound (gameObject, "trap_emittingdot_shot");

			// The beam is drawn straight up 90 units from STARTPOINT instead of toward the target.
			GameObject spellFlyGO = (GameObject)Instantiate (Global.gass.Load ("spells_fx_emmit"), laserStartPoint.transform.position, Quaternion.identity);
			Global.globalBus.SendMessage ("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array (new object[]{"newbattleeffects",spellFlyGO}));
			((GameObject)spellFlyGO).GetComponent<LineRenderer> ().SetPosition (0, laserStartPoint.transform.position);
			((GameObject)spellFlyGO).GetComponent<LineRenderer> ().SetPosition (1, new Vector3 (laserStartPoint.transform.position.x, 
				laserStartPoint.transform.position.y + 90, laserStartPoint.transform.position.z));

			yield return new WaitForSeconds (0.3f);

			// Checked again because the field may have changed or been destroyed during the 0.3 s
			// wait.
			if (_aiCurrentTarget != null) {

				int oldRow = _aiCurrentTarget.GetComponent<s_NpcParams> ().row;
				int newRow = getRandomRow (_aiCurrentTarget);


				// Both the hash and the GameObject are read from the old row before that entry is
				// removed below.
				Hashtable someMobHash = (Hashtable)((Hashtable)((Hashtable)Global._mobs [oldRow.ToString ()]) [_aiCurrentTarget.name]) ["hash"];
				GameObject someMobGO = (GameObject)((Hashtable)((Hashtable)Global._mobs [oldRow.ToString ()]) [_aiCurrentTarget.name]) ["go"];

                ((GameObject)someMobGO).GetComponent<s_NpcParams> ().isScared = true;
				((GameObject)someMobGO).GetComponent<s_NpcParams> ().StartCoroutine (((GameObject)someMobGO).GetComponent<s_NpcParams> ().setNpsNotScared ());


				// Reuses an existing entry under the mob's name in the new row, or creates one,
				// then overwrites its hash and go.
				if (!((Hashtable)Global._mobs [newRow.ToString ()]).ContainsKey (_aiCurrentTarget.name)) {
					((Hashtable)Global._mobs [newRow.ToString ()]).Add (_aiCurrentTarget.name, new Hashtable ());
                }
				((Hashtable)((Hashtable)Global._mobs [newRow.ToString ()]) [_aiCurrentTarget.name])["hash"] = someMobHash;
				((Hashtable)((Hashtable)Global._mobs [newRow.ToString ()]) [_aiCurrentTarget.name]) ["go"] = someMobGO;

				
				((Hashtable)Global._mobs [oldRow.ToString ()]).Remove (_aiCurrentTarget.name);
                _aiCurrentTarget.GetComponent<s_NpcParams>().row = newRow;

			}

			// The total attack lasts attackTime, so this waits the remaining 0.7 s after the
			// earlier 0.3 s.
			yield return new WaitForSeconds (attackTime - 0.3f);


			if (spellFlyGO != null)
				Global.TurnOffEmittersHierarchy (spellFlyGO.transform);
			if (spellFlyGO != null)
				Global.WaiterDestroyer (spellFlyGO, 0.6f);



			resetSomeForTimingAttackBack ();
		} else {
			resetSomeForTimingAttackBack ();
		}

	}

	/// <summary>
	/// Ends an attack: spends a charge, restarts the cooldown clock and lets Update re-arm
	/// attacking.
	/// </summary>
	void resetSomeForTimingAttackBack ()
	{
		chargesFear--;
		creatureCanAttackTime = Time.time;
		_isCurrentAttackForTargetFinal = true;
	}

	int getRandomRow (GameObject target)
	{
		if (target != null) {
			int curRow = ((s_NpcParams)target.GetComponent (typeof(s_NpcParams))).row;
			// Rows above 3 are clamped to 3, and rows below 1 to 1.
			if (curRow > 3) {
				return 3;
			} else if (curRow < 1) {
				return 1;
			} else if (curRow <= 3 && curRow >= 1) {

				// Unity's Mathf.Sign returns 1 for zero, so the integer range -10..9 gives -1 and
				// +1 ten times each. For example, row 2 becomes 1 or 3.
				int gg = (int)Mathf.Sign (UnityEngine.Random.Range (-10, 10));
				return curRow + gg;
			} else {
				return curRow;
			}
		} else {
			// A missing target gives -1.
			return -1;
		}
	}

	public virtual void s_AI_tower_EmittingDot_SPELL_spellmagicalbarrier ()
	{
		GameObject gg = (GameObject)Instantiate (Global.gass.Load ("spells_spellmagicalbarrier"), transform.position, Quaternion.identity);
		// The effect is pushed onto a shared global stack, which then holds it.
		Global._commonSpellMagicbarrierEffs.Push (gg);
    }

	public virtual void s_AI_tower_EmittingDot_SPELL_spellcalltoarms ()
	{

		GameObject gg = (GameObject)Instantiate (Global.gass.Load ("spells_spellcalltoarms"), transform.position, Quaternion.identity);
		gg.transform.position = new Vector3 (gg.transform.position.x, gg.transform.position.y + 4.5f, gg.transform.position.z);
		Global._commonSpellCalltoarmsEffs.Push (gg);
    }

	/// <summary>
	/// Only lowers life_CUR, together with the paling's when isPaling is set. The actual death
	/// comes from Update's 0.1 s check, which runs only while automatic mode is on.
	/// </summary>
	public virtual void s_AI_tower_EmittingDot_command_BrakeBuilding ()
	{

		if (!(GetComponent (typeof(s_CardParams)) as s_CardParams).isDead) {

			if ((GetComponent (typeof(s_CardParams)) as s_CardParams).isPaling) {


				((GameObject)(GetComponent (typeof(s_CardParams)) as s_CardParams).palingGO).GetComponent<s_CardParams> ().life_CUR = -10;


				(GetComponent (typeof(s_CardParams)) as s_CardParams).life_CUR = -10;

			} else {
				
				(GetComponent (typeof(s_CardParams)) as s_CardParams).life_CUR = -10;
			}
		}
    }




}
