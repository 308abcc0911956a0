/*
 * Runs a tower that, while in automatic mode, strikes the mobs in its own row that stand on its
 * cell. Update drives it: once per randomized interval it starts the aiStateMashine coroutine, it
 * re-arms attacking after speedAttack seconds, and every 0.1 s it checks life to start the death
 * sequence. Each attack plays one lightning effect and starts one delayed damage coroutine per
 * target. Nothing happens until BeginBeAutomaticBoy switches automatic mode on.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class s_AI_tower_rw_HedgeHog : MonoBehaviour {
	/// <summary>
	/// Cleared when an attack fires; Update sets it back once speedAttack seconds have passed since
	/// creatureCanAttackTime.
	/// </summary>
	public bool creatureCanAttack = true;
	float creatureCanAttackTime;
	/// <summary>
	/// Bounds for Random.Range when picking the pause between state machine runs; the equal
	/// defaults give a fixed 0.5 s.
	/// </summary>
	public float automaticMashineIntervalMin = 0.5f;
	public float automaticMashineIntervalMax = 0.5f;
	bool isAutomaticMode;
	float lastAutomaticMashineTime;
	float automaticMashineIntervalReal;
	UnityScript.Lang.Array _aiCurrentTargetsArray;
	float deathCheckTime;
	/// <summary>
	/// Update re-arms creatureCanAttack only while this is true.
	/// </summary>
	bool _isCurrentAttackForTargetFinal = true;
	GameObject someFX_spellmagicbarrier;
	GameObject someFX_spellcalltoarms;
	
	/// <summary>
	/// Timestamps start at spawn, so the first cooldown and death check count from here.
	/// </summary>
	void Start () {
		creatureCanAttackTime = Time.time;
		deathCheckTime = Time.time;
	}
	
	public virtual void s_AI_tower_HedgeHog_command_BeginBeAutomaticBoy () {
		automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = Time.time;
	}
	
	public virtual void s_AI_tower_HedgeHog_command_StopBeAutomaticBoy () {
		isAutomaticMode = false;
		lastAutomaticMashineTime = Time.time;
	}
	
	/// <summary>
	/// Waits frame by frame while the tutorial stop flag is set, then quits if the tower has died
	/// meanwhile.
	/// </summary>
	IEnumerator aiStateMashine () {
		while (Global._tutorial_battle_stop) yield return null;
		if(((s_CardParams) GetComponent( typeof(s_CardParams) )).isDead) yield break;
		_aiCurrentTargetsArray = getOnDistanceEnemyForDamaging();

		if(_aiCurrentTargetsArray.length > 0 && creatureCanAttack)
		{
			creatureCanAttack = false;
			_isCurrentAttackForTargetFinal = false;
			// One effect per attack, however many targets were found.
			StartCoroutine (_fireEffect());
			foreach(GameObject someTargGo in _aiCurrentTargetsArray)
			{
				// Separate coroutines let each target's 0.3 s delay run side by side.
				StartCoroutine(s_AI_tower_HedgeHog_command_makeDamageForCurrentTarget(someTargGo));
			}
			creatureCanAttackTime = Time.time;
			_isCurrentAttackForTargetFinal = true;
		}
		
		// Re-rolled on every run, so the pause between scans varies within the bounds.
		automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		lastAutomaticMashineTime = Time.time;
	}
	
	public virtual void Update () {
		if(Global._tutorial_battle_stop) return;

		if(isAutomaticMode == false || ((s_CardParams) GetComponent( typeof(s_CardParams) )).isDead) return;
		// With an interval of 0.5 and a last run at 10.0, the next run starts on the first frame
		// after 10.5.
		if(Time.time - lastAutomaticMashineTime > automaticMashineIntervalReal)
		{
			StartCoroutine( aiStateMashine() );
			lastAutomaticMashineTime = Time.time;
		}
		// With speedAttack 2 and an attack at 5.0, attacking is re-armed after 7.0.
		if(Time.time - creatureCanAttackTime > ((s_CardParams) GetComponent( typeof(s_CardParams) )).speedAttack && _isCurrentAttackForTargetFinal)
		{
			creatureCanAttack = true;
			creatureCanAttackTime = Time.time;
		}
		
		if(Time.time - deathCheckTime > 0.1f)
		{
			// getToDeath sets isDead before its first yield, so the check at the top of Update
			// stops any repeat start.
			if(((s_CardParams) GetComponent( typeof(s_CardParams) )).life_CUR <= 0) StartCoroutine( getToDeath() );
			deathCheckTime = Time.time;
		}
	}
	
	IEnumerator getToDeath () {
		Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", ((s_CardParams) GetComponent( typeof(s_CardParams) )).label );
		((s_CardParams) GetComponent( typeof(s_CardParams) )).isDead = true;
		Global._playSound (gameObject, "tower_destruction");
		GameObject spellDeathGO = (GameObject) Object.Instantiate(Global.gass.Load("spells_towers_destroy"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
		// Waits for the length returned by setAnimation for the death animation, plus 0.3 s.
		yield return new WaitForSeconds( ((s_CardAnimationDistribution) GetComponent( typeof(s_CardAnimationDistribution) )).setAnimation ("death") + 0.3f );
		Global.AnimationDeathWaiterDestroyer(gameObject, 1);
		if(spellDeathGO != null) Destroy(spellDeathGO);
		// The trap key joins row and cell, so row 2, cell 5 gives "2_5".
		Global._traps.Remove( ((s_CardParams) GetComponent( typeof(s_CardParams) )).row.ToString() + "_" + ((s_CardParams) GetComponent( typeof(s_CardParams) )).cell.ToString() );
	}
	
	public virtual UnityScript.Lang.Array getOnDistanceEnemyForDamaging () {
		UnityScript.Lang.Array thisArray = new UnityScript.Lang.Array();

		// Only mobs in the tower's own row are looked up.
		System.Collections.Hashtable rowMobHash = (System.Collections.Hashtable) Global._mobs[ ((s_CardParams) GetComponent( typeof(s_CardParams) )).row.ToString() ];

		UnityScript.Lang.Array rowThisMobsArray = getOnDistanceEnemyForDamagingSub(rowMobHash);
		
		thisArray = thisArray.Concat(rowThisMobsArray);
		
		return thisArray;
	}
	
	UnityScript.Lang.Array getOnDistanceEnemyForDamagingSub (System.Collections.Hashtable rowMobHash) {
		UnityScript.Lang.Array thisArray = new UnityScript.Lang.Array();

		// The loop never changes this, so comparing against it passes for every cell above -1.
		int mobCellForLast = -2;

		foreach(System.Collections.DictionaryEntry item in rowMobHash)
		{
			// Entries with no GameObject under "go" are skipped.
			if( ((item.Value as System.Collections.Hashtable)["go"] == null) == false )
			{
				s_NpcParams mobParams = (s_NpcParams) ((item.Value as System.Collections.Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams));
				int mobCellForward = mobParams.cellForward;
				bool mobIsDead = mobParams.isDead;
				bool mobIsMadness = mobParams.isMadness;
				// A mob qualifies only if alive, not in madness, and its forward cell equals the
				// tower's cell.
				if(!mobIsDead && !mobIsMadness && mobCellForward == ((s_CardParams) GetComponent( typeof(s_CardParams) )).cell && mobCellForward > mobCellForLast && mobCellForward > -1)
				{
					thisArray.Push((item.Value as System.Collections.Hashtable)["go"] as GameObject);
				}
			}
		}

		return thisArray;
	}
	
	IEnumerator _fireEffect() {
		Global._playSound (gameObject, "trap_hedgehog_attack");
		GameObject spellEff1 = (GameObject) Object.Instantiate(Global.gass.Load("effs_HedgehogLightning"), transform.position, Quaternion.identity);
		Global.globalBus.SendMessage ("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(
			"newbattleeffects", 
			spellEff1
		));
		// The light fades while the effect plays for 2.5 s; then its emitters stop and it is
		// destroyed after a further wait.
		if(spellEff1 != null) Global._p_FadeOutLight(2.0f, spellEff1, 4);
		yield return new WaitForSeconds(2.5f);
		if(spellEff1 != null) Global.TurnOffEmittersHierarchy (spellEff1.transform);
		if(spellEff1 != null) Global.WaiterDestroyer(spellEff1, 5);
	}
	
	public virtual IEnumerator s_AI_tower_HedgeHog_command_makeDamageForCurrentTarget (GameObject currentTarget) {
		if(currentTarget != null)
		{
			yield return new WaitForSeconds (0.3f);
			// Checked again because the target may be destroyed during the 0.3 s wait.
			if(currentTarget != null)
			{
				// The roll is floored, then passed through the three global modifiers in this
				// order.
				int damage = Mathf.FloorToInt( Random.Range( ((s_CardParams) GetComponent( typeof(s_CardParams) )).damage_MIN, ((s_CardParams) GetComponent( typeof(s_CardParams) )).damage_MAX ) );
				damage = Global.increaseDamageForSpellCallToArms(damage);
				damage = Global.increaseDamageFromRadarTower(damage);
				damage = Global.increaseDamageFromParalizing(currentTarget, damage);

				// The crit test reads the target's life before this hit subtracts damage.
				bool isCrit = Global._calculateCritHit( ((s_CardParams) GetComponent( typeof(s_CardParams) ))._chanceForCritToHealthNpc, ((s_CardParams) GetComponent( typeof(s_CardParams) ))._chanceForCritToIllNpc, ( (s_NpcParams) currentTarget.GetComponent( typeof(s_NpcParams) ) ).life_CUR, ( (s_NpcParams) currentTarget.GetComponent( typeof(s_NpcParams) ) ).life_MAX );
				( (s_NpcParams) currentTarget.GetComponent( typeof(s_NpcParams) ) ).life_CUR = ( (s_NpcParams) currentTarget.GetComponent( typeof(s_NpcParams) ) ).life_CUR - damage;
				Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new UnityScript.Lang.Array(isCrit, currentTarget));
			}
		}
	}
	
	public virtual void s_AI_tower_HedgeHog_SPELL_spellcalltoarms () {
		GameObject firstGO = (GameObject) Object.Instantiate (Global.gass.Load ("spells_spellcalltoarms"), transform.position, Quaternion.identity);
		// Lifts the effect 4.5 units above the tower before it joins the shared list.
		firstGO.transform.position = firstGO.transform.position = new Vector3 (firstGO.transform.position.x, firstGO.transform.position.y + 4.5f, firstGO.transform.position.z);
		Global._commonSpellCalltoarmsEffs.Push (firstGO);
	}
	
	public virtual void s_AI_tower_HedgeHog_command_BrakeBuilding () {
		// Life of -10 on a living tower lets the life check in Update start getToDeath, which
		// happens only while automatic mode is on; with isPaling the linked palingGO is set too.
		if(((s_CardParams) GetComponent( typeof(s_CardParams) )).isDead == false)
		if(((s_CardParams) GetComponent( typeof(s_CardParams) )).isPaling)
		{
			( (s_CardParams) ( (s_CardParams) GetComponent( typeof(s_CardParams) ) ).palingGO.GetComponent( typeof(s_CardParams) ) ).life_CUR = -10;
			((s_CardParams) GetComponent( typeof(s_CardParams) )).life_CUR = -10;
		}
		else
		{
			((s_CardParams) GetComponent( typeof(s_CardParams) )).life_CUR = -10;
		}
	}
	
	/// <summary>
	/// Empty; it does nothing.
	/// </summary>
	public virtual void Main () {
	}
}
