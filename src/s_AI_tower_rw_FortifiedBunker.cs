/*
 * A tower component that, once automatic mode is switched on, repeatedly tries to attack live
 * enemies in its own row up to four cells before it, spawning fire on four tiles and damaging
 * every target found. Update drives everything from timers: it starts an attack attempt each
 * interval, re-arms attacks after s_CardParams.speedAttack seconds, checks life every 0.2 s, and
 * swings the flame particle force through three stages while an attack is in progress.
 * creatureCanAttack and _isCurrentAttackForTargetFinal are shared between Update and the attack
 * coroutine to gate the cooldown. Start must run to seed the timers, and BeginBeAutomaticBoy must
 * be called before Update does any work.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class s_AI_tower_rw_FortifiedBunker : MonoBehaviour
{
	/// <summary>
	/// Cleared when an attack starts; Update sets it true again only after speedAttack seconds have
	/// passed and the current attack has finished.
	/// </summary>
	public bool creatureCanAttack;
	private float creatureCanAttackTime;
	public float automaticMashineIntervalMin;
	public float automaticMashineIntervalMax;
	private bool isAutomaticMode;
	private float lastAutomaticMashineTime;
	private float automaticMashineIntervalReal;
	private UnityScript.Lang.Array _aiCurrentTargetsArray;
	private float deathCheckTime;

	/// <summary>
	/// False from the start of an attack until its 2 s wait ends, which keeps Update from re-arming
	/// creatureCanAttack mid-attack.
	/// </summary>
	private bool _isCurrentAttackForTargetFinal;

	/// <summary>
	/// Stages for the flame particle force z: stage 1 eases toward -4, stage 2 toward 4, stage 3
	/// toward 0. At most one flag is set at a time.
	/// </summary>
	private bool _stateFire1;
	private bool _stateFire2;
	private bool _stateFire3;

	private ParticleAnimator _particleAnimatorFire1;

	public s_AI_tower_rw_FortifiedBunker()
	{
		this.creatureCanAttack = true;
		this.automaticMashineIntervalMin = 0.5f;
		this.automaticMashineIntervalMax = 0.5f;
		this._isCurrentAttackForTargetFinal = true;
	}

	public virtual void Start()
	{
		this.creatureCanAttackTime = Time.time;
		this.deathCheckTime = Time.time;
	}

	public virtual void s_AI_tower_FortifiedBunker_command_BeginBeAutomaticBoy()
	{
		// Min and max both default to 0.5, so the interval is 0.5 s unless other values are set on
		// the component.
		this.automaticMashineIntervalReal = UnityEngine.Random.Range(this.automaticMashineIntervalMin, this.automaticMashineIntervalMax);
		this.isAutomaticMode = true;
		this.lastAutomaticMashineTime = Time.time;
	}

	public virtual void s_AI_tower_FortifiedBunker_command_StopBeAutomaticBoy()
	{
		this.isAutomaticMode = false;
		this.lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// One attack attempt: waits out the tutorial pause, exits if dead, then attacks only when
	/// there are targets and creatureCanAttack is set. The interval timer is reset on every path
	/// that does not exit early.
	/// </summary>
	private IEnumerator aiStateMashine()
	{
		while (Global._tutorial_battle_stop)
		{
			yield return null;
		}

		if (this.GetComponent<s_CardParams>().isDead)
		{
			yield break;
		}

		this._aiCurrentTargetsArray = this.getOnDistanceEnemyForDamaging();
		
		if (this._aiCurrentTargetsArray.length > 0 && this.creatureCanAttack)
		{
			// *** animation ***
			float attakWait = this.GetComponent<s_CardAnimationDistribution>().setAnimation("attack");
			
			Global._playSound(gameObject, "tower_flamethrower_shot");

			this._particleAnimatorFire1 = (ParticleAnimator)this.transform.Find("a_attack/mesh/some/FX_FlamethroverFire").gameObject.GetComponent(typeof(ParticleAnimator));
			this._stateFire1 = true;
			
			this.creatureCanAttack = false;
			this._isCurrentAttackForTargetFinal = false;
			
			yield return new WaitForSeconds(0.4f);
			
			// Offsets as (row, cell): the same row at cells cell-1 to cell-4.
			UnityScript.Lang.Array maskFire = new UnityScript.Lang.Array(new Vector2(0, -1), new Vector2(0, -2), new Vector2(0, -3), new Vector2(0, -4));
		
			foreach (Vector2 someRRCC in maskFire)
			{
				// Each tile effect runs as its own coroutine, so the loop does not wait 2.5 s per
				// tile.
				this.StartCoroutine(this.s_AI_tower_FortifiedBunker_command_makeFireEffectOnTheField(Global.getVector3OfTileByRowCol((int)(someRRCC.x + this.GetComponent<s_CardParams>().row), (int)(someRRCC.y + this.GetComponent<s_CardParams>().cell), false, false)));
			}
		
			foreach (GameObject someTargGo in this._aiCurrentTargetsArray)
			{
				this.s_AI_tower_FortifiedBunker_command_makeDamageForCurrentTarget(someTargGo);
			}
			
			yield return new WaitForSeconds(2);
			
			if (!this.GetComponent<s_CardParams>().isDead)
			{
				this.GetComponent<s_CardAnimationDistribution>().setAnimation("idle");
			}
			
			this.creatureCanAttackTime = Time.time;
			this._isCurrentAttackForTargetFinal = true;
		}
		
		// Attempts that Update starts during the 2.4 s attack find creatureCanAttack false and end
		// here, only resetting the timer.
		this.automaticMashineIntervalReal = UnityEngine.Random.Range(this.automaticMashineIntervalMin, this.automaticMashineIntervalMax);
		this.lastAutomaticMashineTime = Time.time;
	} 

	public virtual void Update()
	{
		if (Global._tutorial_battle_stop)
		{
			return;
		}
		
		if (!this.isAutomaticMode || this.GetComponent<s_CardParams>().isDead)
		{
			return;
		}
		
		// With a 0.5 s interval a new attempt starts about every 0.5 s, even while an earlier one
		// is still waiting.
		if (Time.time - this.lastAutomaticMashineTime > this.automaticMashineIntervalReal)
		{
			this.StartCoroutine(this.aiStateMashine());
			this.lastAutomaticMashineTime = Time.time;
		}
		
		// Example: with speedAttack 3, an attack ending at t=10 leaves creatureCanAttackTime at
		// 10, so attacks re-arm after t=13.
		if (Time.time - this.creatureCanAttackTime > this.GetComponent<s_CardParams>().speedAttack)
		{
			if (this._isCurrentAttackForTargetFinal == true)
			{
				this.creatureCanAttack = true;
				this.creatureCanAttackTime = Time.time;
			}
		}
		
		// The death check runs only here, so it happens only in automatic mode and while not yet
		// dead.
		if (Time.time - this.deathCheckTime > 0.2f)
		{
			if (this.GetComponent<s_CardParams>().life_CUR <= 0)
			{
				this.StartCoroutine(this.getToDeath());
			}
			
			this.deathCheckTime = Time.time;
		}

		// The flame swing runs only while an attack is in progress.
		if (!this.creatureCanAttack)
		{
			if (this._stateFire1)
			{
				// iTween.FloatUpdate moves the current z a step toward the target at speed 7 each
				// frame. The stage ends once z is within 0.3 of the target.
				float val1 = iTween.FloatUpdate(
					this._particleAnimatorFire1.force.z, 
					-4,
					7
				  );

				Vector3 vector1 = this._particleAnimatorFire1.force;
				vector1.z = val1;
				this._particleAnimatorFire1.force = vector1;

				if (Mathf.Abs(-4 - this._particleAnimatorFire1.force.z) <= 0.3f)
				{
					this._stateFire1 = false;
					this._stateFire2 = true;
				}
			}
			else if (this._stateFire2)
			{
				float val1 = iTween.FloatUpdate(
					this._particleAnimatorFire1.force.z,
					4,
					7
				);
				
				Vector3 vector1 = this._particleAnimatorFire1.force;
				vector1.z = val1;
				this._particleAnimatorFire1.force = vector1;
				
				if (Mathf.Abs(4 - this._particleAnimatorFire1.force.z) <= 0.3f)
				{
					this._stateFire2 = false;
					this._stateFire3 = true;
				}
			}
			else if (this._stateFire3)
			{
				float val1 = iTween.FloatUpdate(
					this._particleAnimatorFire1.force.z,
					0,
					7
				);
				
				Vector3 vector1 = this._particleAnimatorFire1.force;
				vector1.z = val1;
				this._particleAnimatorFire1.force = vector1;

				if (Mathf.Abs(0 - this._particleAnimatorFire1.force.z) <= 0.3f)
				{
					this._stateFire3 = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Notifies the battle controller, plays the destruction effect, waits for the death animation
	/// plus 0.3 s, then removes the tower from Global._towers.
	/// </summary>
	private IEnumerator getToDeath()
	{
		Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", this.GetComponent<s_CardParams>().label);
		this.GetComponent<s_CardParams>().isDead = true;
		
		Global._playSound(this.gameObject, "tower_destruction");
		
		// spell_death
		GameObject spellDeathGO = (GameObject)GameObject.Instantiate(Global.gass.Load("spells_towers_destroy"), new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z), Quaternion.identity);
		
		yield return new WaitForSeconds(this.GetComponent<s_CardAnimationDistribution>().setAnimation("death") + 0.3f);
		
		Global.AnimationDeathWaiterDestroyer(this.gameObject, 1);
		
		if (spellDeathGO != null)
		{
			GameObject.Destroy(spellDeathGO);
		}
		
		// Key format is "row_cell"; row 2, cell 5 gives "2_5".
		Global._towers.Remove(this.GetComponent<s_CardParams>().row.ToString() + "_" + this.GetComponent<s_CardParams>().cell.ToString());
	}
	
	public virtual UnityScript.Lang.Array getOnDistanceEnemyForDamaging()
	{
		UnityScript.Lang.Array arrToReturn = new UnityScript.Lang.Array();
		
		// trying to find various mobs in current row
		UnityScript.Lang.Array _fromCenter = this.getOnDistanceEnemyForDamagingSub((System.Collections.Hashtable)((System.Collections.Hashtable)Global._mobs[this.GetComponent<s_CardParams>().row.ToString()]), true);
		arrToReturn = (UnityScript.Lang.Array)arrToReturn.Concat(_fromCenter, new object[0]);
		
		return arrToReturn;  
	}
	
	/// <summary>
	/// Collects live mobs whose cellForward lies between max(cell-4, 0) and cell. The checks &gt;
	/// -2 and &gt; -1 together mean &gt;= 0. For example, cell 6 accepts 2..6 and cell 2 accepts
	/// 0..2. Returns an empty array when isCenter is false.
	/// </summary>
	private UnityScript.Lang.Array getOnDistanceEnemyForDamagingSub(System.Collections.Hashtable rowMobHash, bool isCenter)  
	{
		UnityScript.Lang.Array arrToReturn = new UnityScript.Lang.Array();
		int distance;
		int tmpCell = -2;
		int tmpCell_MIN = this.GetComponent<s_CardParams>().cell - 4;
		foreach (System.Collections.DictionaryEntry _ent in rowMobHash)
		{
			// Each entry value is a Hashtable holding the mob GameObject under "go".
			distance = ((_ent.Value as Hashtable)["go"] as GameObject).GetComponent<s_NpcParams>().cellForward;
				
			bool someIsDead = ((_ent.Value as Hashtable)["go"] as GameObject).GetComponent<s_NpcParams>().isDead;
			
			if (isCenter == true)
			{
				if (someIsDead == false 
				    && distance <= this.GetComponent<s_CardParams>().cell 
				    && distance > tmpCell
				    && distance > -1
				    && distance >= tmpCell_MIN)
				{
					arrToReturn.Push((_ent.Value as Hashtable)["go"] as GameObject);
				}
			}
		}
		return arrToReturn;
	}

	public virtual IEnumerator s_AI_tower_FortifiedBunker_command_makeFireEffectOnTheField(Vector3 pos)
	{
		Global._playSound(this.gameObject, "tower_flamethrower_fire");
		
		// spells_flamethrower_explosion
		GameObject spellBumGO = (GameObject)GameObject.Instantiate(Global.gass.Load("spells_flamethrower_explosion"), pos, Quaternion.identity);
		
		// Registers the effect in the "newbattleeffects" group through the message bus.
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array("newbattleeffects", spellBumGO));
		
		if (spellBumGO != null)
		{
			Global.WaiterDestroyer(spellBumGO, 8);
		}
		
		// Emitters are turned off after 2.5 s, earlier than the 8 passed to
		// Global.WaiterDestroyer.
		yield return new WaitForSeconds(2.5f);
		
		if (spellBumGO != null)
		{
			Global.TurnOffEmittersHierarchy(spellBumGO.transform);
		}
	}

	public virtual void s_AI_tower_FortifiedBunker_command_makeDamageForCurrentTarget(GameObject _someTargGo)
	{
		if (_someTargGo != null && _someTargGo != null)
		{
			//
			// extract ofensivity
			//
			int ofens = Mathf.FloorToInt(UnityEngine.Random.Range(this.GetComponent<s_CardParams>().damage_MIN, this.GetComponent<s_CardParams>().damage_MAX));
			ofens = Global.increaseDamageForSpellCallToArms(ofens);
			ofens = Global.increaseDamageFromRadarTower(ofens);
			ofens = Global.increaseDamageFromParalizing(_someTargGo, ofens);
			bool isCriticalDamage = Global._calculateCritHit(this.GetComponent<s_CardParams>()._chanceForCritToHealthNpc, this.GetComponent<s_CardParams>()._chanceForCritToIllNpc, _someTargGo.GetComponent<s_NpcParams>().life_CUR, _someTargGo.GetComponent<s_NpcParams>().life_MAX);
			// The subtraction is not clamped, so life_CUR can drop below zero.
			_someTargGo.GetComponent<s_NpcParams>().life_CUR = _someTargGo.GetComponent<s_NpcParams>().life_CUR - ofens;
			
			Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new UnityScript.Lang.Array(isCriticalDamage, _someTargGo));
		}
	}

	public virtual void s_AI_tower_FortifiedBunker_SPELL_spellmagicalbarrier()
	{
		GameObject spellMagicBarrierGO = (GameObject)GameObject.Instantiate(Global.gass.Load("spells_spellmagicalbarrier"), this.transform.position, Quaternion.identity);
		Global._commonSpellMagicbarrierEffs.Push(spellMagicBarrierGO);
	}
	
	public virtual void s_AI_tower_FortifiedBunker_SPELL_spellcalltoarms()
	{
		GameObject spellCallToArmsGO = (GameObject)GameObject.Instantiate(Global.gass.Load("spells_spellcalltoarms"), this.transform.position, Quaternion.identity);
		// Raises the spawned effect 4.5 units above the tower.
		float correctedYLunch = spellCallToArmsGO.transform.position.y + 4.5f;
		Vector3 correctedS = spellCallToArmsGO.transform.position;
		correctedS.y = correctedYLunch;
		spellCallToArmsGO.transform.position = correctedS;
		Global._commonSpellCalltoarmsEffs.Push(spellCallToArmsGO);
	}

	/// <summary>
	/// Sets life to -10, together with the paling's life when one is attached, so the next death
	/// check in Update starts getToDeath. That check only runs while automatic mode is on.
	/// </summary>
	public virtual void s_AI_tower_FortifiedBunker_command_BrakeBuilding()
	{
		if (!this.GetComponent<s_CardParams>().isDead)
		{
			if (this.GetComponent<s_CardParams>().isPaling)
			{
				this.GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>().life_CUR = -10;
				this.GetComponent<s_CardParams>().life_CUR = -10;
			}
			else
			{
				this.GetComponent<s_CardParams>().life_CUR = -10;
			}
		}
	}
}
