/*
 * A flamethrower tower on a grid battlefield that attacks enemies in front of it. Once automatic
 * mode is on, Update starts the aiStateMashine coroutine after each random interval. That
 * coroutine picks targets from Global._mobs for the tower's row and its neighbours, plays the
 * attack, spawns fire on a fixed tile pattern and damages each target. While an attack runs,
 * Update sweeps two flame particle forces through three phases. Every 0.2 s Update also checks the
 * tower's life and starts getToDeath when it reaches zero, which removes the "row_cell" key from
 * Global._towers.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class s_AI_tower_rw_FlameThrower : MonoBehaviour
{
	/// <summary>
	/// Cleared when an attack starts. Update sets it again only after speedAttack seconds and once
	/// _isCurrentAttackForTargetFinal is true. While it is true, Update returns before the flame
	/// tween.
	/// </summary>
	public bool creatureCanAttack = true;
	private float creatureCanAttackTime;
	/// <summary>
	/// Bounds passed to Random.Range each time a new AI interval is drawn; with equal defaults the
	/// interval is always 0.5 s.
	/// </summary>
	public float automaticMashineIntervalMin = 0.5f;
	public float automaticMashineIntervalMax = 0.5f;
	private bool isAutomaticMode;
	private float lastAutomaticMashineTime;
	private float automaticMashineIntervalReal;
	private Array _aiCurrentTargetsArray;
	private float deathCheckTime;
	/// <summary>
	/// False from the start of an attack until the coroutine's final wait ends, so the cooldown in
	/// Update cannot re-arm creatureCanAttack mid-attack.
	/// </summary>
	private bool _isCurrentAttackForTargetFinal = true;
	/// <summary>
	/// Three flame tween phases run in sequence (toward -10, then 10, then 0); Update advances only
	/// the first flag that is set.
	/// </summary>
	private bool _stateFire1;
	private bool _stateFire2;
	private bool _stateFire3;
	
	private ParticleAnimator _particleAnimatorFire1;
	private ParticleAnimator _particleAnimatorFire2;
	
	/// <summary>
	/// Keeps the idle animation from being restarted on every empty AI tick; cleared after each
	/// attack so the next empty tick plays idle once.
	/// </summary>
	private bool _isIdleWasStartPlaying = true;

	public virtual void Start()
	{
		creatureCanAttackTime = Time.time;
		deathCheckTime = Time.time;
	}

	/// <summary>
	/// Draws the interval and resets the timer, so the first AI tick comes one full interval after
	/// this call.
	/// </summary>
	public virtual void s_AI_tower_FlameThrower_command_BeginBeAutomaticBoy()
	{
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = Time.time;
	}

	public virtual void s_AI_tower_FlameThrower_command_StopBeAutomaticBoy()
	{
		isAutomaticMode = false;
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// One AI tick. If targets exist but creatureCanAttack is false, nothing is played, but the
	/// interval is still redrawn at the end.
	/// </summary>
	private IEnumerator aiStateMashine()
	{
		while (Global._tutorial_battle_stop)
		{
			yield return null;
		}
		if (((s_CardParams)GetComponent(typeof(s_CardParams))).isDead)
		{
			yield break;
		}
		_aiCurrentTargetsArray = getOnDistanceEnemyForDamaging();
		if (_aiCurrentTargetsArray.length > 0)
		{
			if (creatureCanAttack)
			{
				// setAnimation returns the clip length, which sets the timing of the fire and the
				// end of the attack.
				float attackWait = ((s_CardAnimationDistribution)GetComponent(typeof(s_CardAnimationDistribution))).setAnimation("attack");
				Global._playSound(gameObject, "tower_flamethrower_shot");
				// The animators are looked up again on each attack and must be assigned before
				// _stateFire1 is set, because Update's tween reads them.
				_particleAnimatorFire1 = (ParticleAnimator)transform.Find("a_attack/mesh/Flamethrower_tower_Hands_Attack/FX_FlamethroverFire1").gameObject.GetComponent(typeof(ParticleAnimator));
				_particleAnimatorFire2 = (ParticleAnimator)transform.Find("a_attack/mesh/Flamethrower_tower_Hands_Attack/FX_FlamethroverFire2").gameObject.GetComponent(typeof(ParticleAnimator));
				_stateFire1 = true;
				creatureCanAttack = false;
				_isCurrentAttackForTargetFinal = false;
				// Fire and damage happen one third of the way into the attack animation.
				yield return new WaitForSeconds(attackWait / 3f);
				// Offsets are (row, cell) relative to the tower. For a tower at row 2, cell 5 they
				// give (2,4), (2,3), (2,2), (3,3), (3,2), (1,3) and (1,2); tiles that
				// _isFieldContains rejects are skipped.
				Array maskFire = new Array((IEnumerable)new Vector2[]
				{
					new Vector2(0f, -1f),
					new Vector2(0f, -2f),
					new Vector2(0f, -3f),
					new Vector2(1f, -2f),
					new Vector2(1f, -3f),
					new Vector2(-1f, -2f),
					new Vector2(-1f, -3f)
				});
				IEnumerator maskEnumerator = UnityRuntimeServices.GetEnumerator(maskFire);
				while (maskEnumerator.MoveNext())
				{
					Vector2 offset = (Vector2)maskEnumerator.Current;
					if (Global._isFieldContains((int)(offset.x + (float)((s_CardParams)GetComponent(typeof(s_CardParams))).row), (int)(offset.y + (float)((s_CardParams)GetComponent(typeof(s_CardParams))).cell)))
					{
						StartCoroutine_Auto(s_AI_tower_FlameThrower_command_makeFireEffectOnTheField(Global.getVector3OfTileByRowCol((int)(offset.x + (float)((s_CardParams)GetComponent(typeof(s_CardParams))).row), (int)(offset.y + (float)((s_CardParams)GetComponent(typeof(s_CardParams))).cell), false, false)));
						UnityRuntimeServices.Update(maskEnumerator, offset);
					}
				}
				// The targets are the list gathered at the start of the tick; they are not
				// re-queried after the wait.
				IEnumerator targetEnumerator = UnityRuntimeServices.GetEnumerator(_aiCurrentTargetsArray);
				while (targetEnumerator.MoveNext())
				{
					object obj = targetEnumerator.Current;
					if (!(obj is GameObject))
					{
						obj = RuntimeServices.Coerce(obj, typeof(GameObject));
					}
					GameObject someTargGo = (GameObject)obj;
					s_AI_tower_FlameThrower_command_makeDamageForCurrentTarget(someTargGo);
					UnityRuntimeServices.Update(targetEnumerator, someTargGo);
				}
				// 2f * attackWait / 2f equals attackWait, so with the earlier third, the attack
				// lasts 4/3 of the clip length.
				yield return new WaitForSeconds(2f * attackWait / 2f);
				if (!((s_CardParams)GetComponent(typeof(s_CardParams))).isDead)
				{
					((s_CardAnimationDistribution)GetComponent(typeof(s_CardAnimationDistribution))).setAnimation("idleattack");
				}
				// The speedAttack cooldown is counted from the end of the attack, not its start.
				creatureCanAttackTime = Time.time;
				_isCurrentAttackForTargetFinal = true;
				_isIdleWasStartPlaying = false;
			}
		}
		else if (!((s_CardParams)GetComponent(typeof(s_CardParams))).isDead && !_isIdleWasStartPlaying)
		{
			((s_CardAnimationDistribution)GetComponent(typeof(s_CardAnimationDistribution))).setAnimation("idle");
			_isIdleWasStartPlaying = true;
		}
		// Update already set the timer when it started this coroutine; resetting it here measures
		// the next interval from the end of this tick, including attack time.
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		lastAutomaticMashineTime = Time.time;
	}

	public virtual void Update()
	{
		s_AI_tower_rw_FlameThrower tower = this;
		if (Global._tutorial_battle_stop)
		{
			return;
		}
		if (!isAutomaticMode || ((s_CardParams)GetComponent(typeof(s_CardParams))).isDead)
		{
			return;
		}
		// Starts a new AI tick once the current random interval has passed since the last start or
		// finish.
		if (Time.time - lastAutomaticMashineTime > automaticMashineIntervalReal)
		{
			StartCoroutine_Auto(tower.aiStateMashine());
			lastAutomaticMashineTime = Time.time;
		}
		if (Time.time - creatureCanAttackTime > ((s_CardParams)GetComponent(typeof(s_CardParams))).speedAttack && _isCurrentAttackForTargetFinal)
		{
			creatureCanAttack = true;
			creatureCanAttackTime = Time.time;
		}
		// Death is polled every 0.2 s. getToDeath sets isDead before its first yield, so the check
		// at the top of Update stops further starts.
		if (Time.time - deathCheckTime > 0.2f)
		{
			if (((s_CardParams)GetComponent(typeof(s_CardParams))).life_CUR <= 0)
			{
				StartCoroutine_Auto(tower.getToDeath());
			}
			deathCheckTime = Time.time;
		}
		// The flame tween runs only while an attack is in progress.
		if (creatureCanAttack)
		{
			return;
		}
		if (_stateFire1)
		{
			// ParticleAnimator.force is a Vector3 struct, so each step copies it, changes z and
			// assigns it back. iTween.FloatUpdate moves z toward the target at speed 7 per frame.
			// Only Fire1 is checked: a phase ends when its z is within 0.3 of the target.
			float num = iTween.FloatUpdate(_particleAnimatorFire1.force.z, -10f, 7f);
			Vector3 vector = _particleAnimatorFire1.force;
			
			
			float z = (vector.z = num);
			Vector3 vector2 = (_particleAnimatorFire1.force = vector);
			float num2 = iTween.FloatUpdate(_particleAnimatorFire2.force.z, -10f, 7f);
			Vector3 vector3 = _particleAnimatorFire2.force;
			
			
			float z2 = (vector3.z = num2);
			Vector3 vector4 = (_particleAnimatorFire2.force = vector3);
			if (!(Mathf.Abs(-10f - _particleAnimatorFire1.force.z) > 0.3f))
			{
				_stateFire1 = false;
				_stateFire2 = true;
			}
		}
		else if (_stateFire2)
		{
			float num3 = iTween.FloatUpdate(_particleAnimatorFire1.force.z, 10f, 7f);
			Vector3 vector5 = _particleAnimatorFire1.force;
			
			
			float z3 = (vector5.z = num3);
			Vector3 vector6 = (_particleAnimatorFire1.force = vector5);
			float num4 = iTween.FloatUpdate(_particleAnimatorFire2.force.z, 10f, 7f);
			Vector3 vector7 = _particleAnimatorFire2.force;
			
			
			float z4 = (vector7.z = num4);
			Vector3 vector8 = (_particleAnimatorFire2.force = vector7);
			if (!(Mathf.Abs(10f - _particleAnimatorFire1.force.z) > 0.3f))
			{
				_stateFire2 = false;
				_stateFire3 = true;
			}
		}
		else if (_stateFire3)
		{
			// Final phase returns the force to 0 and clears the last flag, so the tween stops
			// until the next attack sets _stateFire1.
			float num5 = iTween.FloatUpdate(_particleAnimatorFire1.force.z, 0f, 7f);
			Vector3 vector9 = _particleAnimatorFire1.force;
			
			
			float z5 = (vector9.z = num5);
			Vector3 vector10 = (_particleAnimatorFire1.force = vector9);
			float num6 = iTween.FloatUpdate(_particleAnimatorFire2.force.z, 0f, 7f);
			Vector3 vector11 = _particleAnimatorFire2.force;
			
			
			float z6 = (vector11.z = num6);
			Vector3 vector12 = (_particleAnimatorFire2.force = vector11);
			if (!(Mathf.Abs(0f - _particleAnimatorFire1.force.z) > 0.3f))
			{
				_stateFire3 = false;
			}
		}
	}

	/// <summary>
	/// Notifies the battle controller with the card label, marks the tower dead and spawns a
	/// destroy effect at its position. It waits for the death clip plus 0.3 s, then hands the tower
	/// to AnimationDeathWaiterDestroyer. It turns off the effect's emitters and schedules the
	/// effect's destruction. Finally it removes the tower's "row_cell" key from Global._towers.
	/// </summary>
	private IEnumerator getToDeath()
	{
		Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", ((s_CardParams)GetComponent(typeof(s_CardParams))).label);
		((s_CardParams)GetComponent(typeof(s_CardParams))).isDead = true;
		Global._playSound(gameObject, "tower_destruction");
		GameObject spellDeathGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_towers_destroy"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
		yield return new WaitForSeconds(((s_CardAnimationNoBone)GetComponent(typeof(s_CardAnimationNoBone))).setAnimation("death") + 0.3f);
		Global.AnimationDeathWaiterDestroyer(gameObject, 1);
		if (spellDeathGO != null)
		{
			Global.TurnOffEmittersHierarchy(spellDeathGO.transform);
		}
		if (spellDeathGO != null)
		{
			Global.WaiterDestroyer(spellDeathGO, 4);
		}
		Global._towers.Remove(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((s_CardParams)GetComponent(typeof(s_CardParams))).row.ToString(), "_"), ((s_CardParams)GetComponent(typeof(s_CardParams))).cell.ToString()));
	}

	/// <summary>
	/// Global._mobs is keyed by the row number as a string. The tower's own row is scanned as the
	/// centre; row-1 is added only when row &gt; 0, and row+1 only when row &lt; 4, so rows range
	/// from 0 to 4.
	/// </summary>
	public virtual Array getOnDistanceEnemyForDamaging()
	{
		s_AI_tower_rw_FlameThrower tower = this;
		Array array = new Array();
		object obj = Global._mobs[((s_CardParams)GetComponent(typeof(s_CardParams))).row.ToString()];
		if (!(obj is Hashtable))
		{
			obj = RuntimeServices.Coerce(obj, typeof(Hashtable));
		}
		Hashtable hashtable = (Hashtable)obj;
		Array array2 = tower.getOnDistanceEnemyForDamagingSub(hashtable, true);
		array = array.Concat(array2, new object[0]);
		if (((s_CardParams)GetComponent(typeof(s_CardParams))).row > 0)
		{
			object obj2 = Global._mobs[(((s_CardParams)GetComponent(typeof(s_CardParams))).row - 1).ToString()];
			if (!(obj2 is Hashtable))
			{
				obj2 = RuntimeServices.Coerce(obj2, typeof(Hashtable));
			}
			Hashtable hashtable2 = (Hashtable)obj2;
			Array array3 = tower.getOnDistanceEnemyForDamagingSub(hashtable2, false);
			array = array.Concat(array3, new object[0]);
		}
		if (((s_CardParams)GetComponent(typeof(s_CardParams))).row < 4)
		{
			object obj3 = Global._mobs[(((s_CardParams)GetComponent(typeof(s_CardParams))).row + 1).ToString()];
			if (!(obj3 is Hashtable))
			{
				obj3 = RuntimeServices.Coerce(obj3, typeof(Hashtable));
			}
			Hashtable hashtable3 = (Hashtable)obj3;
			Array array4 = tower.getOnDistanceEnemyForDamagingSub(hashtable3, false);
			array = array.Concat(array4, new object[0]);
		}
		return array;
	}

	/// <summary>
	/// Each table value is a Hashtable whose "go" entry holds a GameObject with s_NpcParams. Living
	/// mobs qualify when cellForward is between max(0, cell-3) and cell. Side rows also require
	/// cellForward &lt;= cell-2. For example, with cell 5 the centre row takes cells 2 to 5 and the
	/// side rows take cells 2 to 3.
	/// </summary>
	private Array getOnDistanceEnemyForDamagingSub(Hashtable rowMobHash, bool isCenter)
	{
		Array array = new Array();
		int num = -2;
		int num2 = ((s_CardParams)GetComponent(typeof(s_CardParams))).cell - 3;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(rowMobHash);
		while (enumerator.MoveNext())
		{
			DictionaryEntry dictionaryEntry = (DictionaryEntry)enumerator.Current;
			int cellForward = ((s_NpcParams)((dictionaryEntry.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).cellForward;
			UnityRuntimeServices.Update(enumerator, dictionaryEntry);
			bool isDead = ((s_NpcParams)((dictionaryEntry.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).isDead;
			UnityRuntimeServices.Update(enumerator, dictionaryEntry);
			if (isCenter && !isDead && cellForward <= ((s_CardParams)GetComponent(typeof(s_CardParams))).cell && cellForward > num && cellForward > -1 && cellForward >= num2 || !isCenter && !isDead && cellForward <= ((s_CardParams)GetComponent(typeof(s_CardParams))).cell && cellForward > num && cellForward > -1 && cellForward >= num2 && cellForward <= num2 + 1)
			{
				array.Push((dictionaryEntry.Value as Hashtable)["go"] as GameObject);
				UnityRuntimeServices.Update(enumerator, dictionaryEntry);
			}
		}
		return array;
	}

	/// <summary>
	/// Plays a sound, spawns the explosion and registers it in the "newbattleeffects" destroy
	/// group, then schedules its destruction. After 2.5 s it turns the emitters off so the flames
	/// fade before the object is removed.
	/// </summary>
	public virtual IEnumerator s_AI_tower_FlameThrower_command_makeFireEffectOnTheField(Vector3 pos)
	{
		Global._playSound(gameObject, "tower_flamethrower_fire");
		GameObject spellBumGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_flamethrower_explosion"), pos, Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array("newbattleeffects", spellBumGO));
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
	/// Returns if the target is null; Unity's overloaded != also treats destroyed objects as null.
	/// </summary>
	public virtual void s_AI_tower_FlameThrower_command_makeDamageForCurrentTarget(GameObject _someTargGo)
	{
		if (!((UnityEngine.Object)_someTargGo != (UnityEngine.Object)null) || !((UnityEngine.Object)_someTargGo != (UnityEngine.Object)null))
		{
			return;
		}
		// The rolled base damage is floored, then the call-to-arms, radar-tower and paralysis
		// modifiers are applied in that order.
		int num = Mathf.FloorToInt(UnityEngine.Random.Range(((s_CardParams)GetComponent(typeof(s_CardParams))).damage_MIN, ((s_CardParams)GetComponent(typeof(s_CardParams))).damage_MAX));
		num = Global.increaseDamageForSpellCallToArms(num);
		num = Global.increaseDamageFromRadarTower(num);
		num = Global.increaseDamageFromParalizing(_someTargGo, num);
		// Crit is judged from the target's life before this hit and is only passed on for visuals;
		// it does not change num here.
		bool isCritHit = Global._calculateCritHit(((s_CardParams)GetComponent(typeof(s_CardParams)))._chanceForCritToHealthNpc, ((s_CardParams)GetComponent(typeof(s_CardParams)))._chanceForCritToIllNpc, ((s_NpcParams)_someTargGo.GetComponent(typeof(s_NpcParams))).life_CUR, ((s_NpcParams)_someTargGo.GetComponent(typeof(s_NpcParams))).life_MAX);
		((s_NpcParams)_someTargGo.GetComponent(typeof(s_NpcParams))).life_CUR -= num;
		Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new Array(isCritHit, _someTargGo));
	}

	public virtual void s_AI_tower_FlameThrower_SPELL_spellmagicalbarrier()
	{
		// Spawns the barrier effect at the tower and adds it to a shared list held by Global.
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellmagicalbarrier"), transform.position, Quaternion.identity);
		Global._commonSpellMagicbarrierEffs.Push(gameObject);
	}

	public virtual void s_AI_tower_FlameThrower_SPELL_spellcalltoarms()
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellcalltoarms"), transform.position, Quaternion.identity);
		// The call-to-arms effect is raised 4.5 units above the tower; the position is copied,
		// changed and assigned back because it is a struct.
		float num = gameObject.transform.position.y + 4.5f;
		Vector3 vector = gameObject.transform.position;
		
		
		float y = (vector.y = num);
		Vector3 vector2 = (gameObject.transform.position = vector);
		Global._commonSpellCalltoarmsEffs.Push(gameObject);
	}

	/// <summary>
	/// Does not destroy the tower directly: setting life to -10 lets Update's next 0.2 s check
	/// start getToDeath. When isPaling is set, the linked palingGO card is set to -10 as well.
	/// </summary>
	public virtual void s_AI_tower_FlameThrower_command_BrakeBuilding()
	{
		if (((s_CardParams)GetComponent(typeof(s_CardParams))).isDead)
		{
			return;
		}
		if (((s_CardParams)GetComponent(typeof(s_CardParams))).isPaling)
		{
			((s_CardParams)((s_CardParams)GetComponent(typeof(s_CardParams))).palingGO.GetComponent(typeof(s_CardParams))).life_CUR = -10;
			((s_CardParams)GetComponent(typeof(s_CardParams))).life_CUR = -10;
		}
		else
		{
			((s_CardParams)GetComponent(typeof(s_CardParams))).life_CUR = -10;
		}
	}

	/// <summary>
	/// Marks the tower dead and drops its "row_cell" key at once, without the sound, effect or
	/// animation of getToDeath; Update then returns early on every later frame.
	/// </summary>
	public virtual void s_AI_tower_FlameThrower_command_GotMonkey()
	{
		((s_CardParams)GetComponent(typeof(s_CardParams))).isDead = true;
		Global._towers.Remove(((s_CardParams)GetComponent(typeof(s_CardParams))).row + "_" + ((s_CardParams)GetComponent(typeof(s_CardParams))).cell);
	}
}
