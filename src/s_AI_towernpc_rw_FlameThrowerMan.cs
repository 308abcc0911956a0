/*
 * Runs a flamethrower unit placed as a tower on a grid of rows and cells, working through
 * `s_NpcParams` and `s_CreatureAnimationController` on the same object and shared `Global` tables.
 * `Update` polls the unit's life every 0.2s and, while automatic mode is on, starts
 * `aiStateMashine` once per interval. That tick looks for a target and, if one is in range and the
 * attack cooldown allows, starts the attack coroutine. The attack plays effects, spawns fire on a
 * fixed tile pattern and damages every living enemy found up to three cells back across three
 * rows. When life drops to zero, `getToDeath` plays the death effects, damages everything in the
 * surrounding 3x3 cells and frees the tower slot.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[System.Serializable]
public class s_AI_towernpc_rw_FlameThrowerMan : MonoBehaviour {
	/// <summary>
	/// Attack cooldown flag. `aiStateMashine` clears it when an attack starts, and `Update` sets it
	/// again once `speedAttack` plus the attack clip length has passed since
	/// `creatureCanAttackTime`.
	/// </summary>
	public bool creatureCanAttack;
	private float creatureCanAttackTime;
	/// <summary>
	/// Bounds for the random delay between state-machine ticks. With both defaults at 0.2, the
	/// delay is a fixed 0.2s.
	/// </summary>
	public float automaticMashineIntervalMin;
	public float automaticMashineIntervalMax;
	/// <summary>
	/// `Update` only ticks the state machine and the cooldown while this is true. The Begin and
	/// Stop commands toggle it.
	/// </summary>
	private bool isAutomaticMode;
	private float lastAutomaticMashineTime;
	private float automaticMashineIntervalReal;
	/// <summary>
	/// The target picked by the latest tick. The attack only goes ahead while it is non-null, but
	/// the units actually damaged are gathered again at impact time.
	/// </summary>
	private GameObject _aiCurrentTarget;
	private float deathCheckTime;
	/// <summary>
	/// Keeps `s_AI_towernpc_command_gethitstrike` from running again while a hit reaction is
	/// already playing.
	/// </summary>
	public bool isUnderStrike;
	/// <summary>
	/// Min and max damage for the blast dealt to each neighbour when this unit dies.
	/// </summary>
	public float explodedamagemin;
	public float explodedamagemax;
	private bool isAnimationStarted;
	/// <summary>
	/// Sets the defaults. Values serialized in the Unity inspector for the public fields replace
	/// these after construction.
	/// </summary>
	public s_AI_towernpc_rw_FlameThrowerMan()
	{
		creatureCanAttack = true;
		automaticMashineIntervalMin = 0.2f;
		automaticMashineIntervalMax = 0.2f;
		explodedamagemin = 30f;
		explodedamagemax = 50f;
	}
	/// <summary>
	/// Stamps both timers at spawn, so the first cooldown and the first tick interval are measured
	/// from the moment the unit appears.
	/// </summary>
	public virtual void Start()
	{
		creatureCanAttackTime = Time.time;
		lastAutomaticMashineTime = Time.time;
	}
	/// <summary>
	/// Runs one tick at once and restarts the interval timer, so `Update` does not start a second
	/// tick straight afterwards.
	/// </summary>
	public virtual void  s_AI_npc_command_runAutomaticForce()
	{
		s_AI_towernpc_rw_FlameThrowerMan self_ = this;
		StartCoroutine_Auto(self_.aiStateMashine());
		lastAutomaticMashineTime = Time.time;
	}
	public virtual void  s_AI_npc_FlameThrowerMan_command_BeginBeAutomaticBoy()
	{
		automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = Time.time;
	}
	public virtual void  s_AI_npc_FlameThrowerMan_command_StopBeAutomaticBoy()
	{
		isAutomaticMode = false;
		lastAutomaticMashineTime = Time.time;
	}
	/// <summary>
	/// One decision tick. While the tutorial stop flag is set it halts `iTween` every frame and
	/// waits, and it exits if the unit is dead.
	/// </summary>
	private System.Collections.IEnumerator aiStateMashine()
	{
		while (Global._tutorial_battle_stop)
		{
			iTween.Stop(gameObject);
			yield return null;
		}
		if (GetComponent<s_NpcParams>().isDead)
		{
			yield break;
		}
		_aiCurrentTarget = getOnDistanceEnemyForDamaging();
		if (_aiCurrentTarget != null)
		{
			if (creatureCanAttack)
			{
				// The distance is taken from the unit's own position shifted by `xcenteroffset` on
				// x. For example, own x 2 with offset 0.5 and the target at x 4 (same y and z)
				// gives 1.5, so with `distanceAttack` 2 the attack starts.
				if (!(Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3(gameObject.transform.position.x + GetComponent<s_NpcParams>().xcenteroffset, gameObject.transform.position.y, gameObject.transform.position.z)) > GetComponent<s_NpcParams>().distanceAttack))
				{
					creatureCanAttackTime = Time.time;
					creatureCanAttack = false;
					StartCoroutine_Auto(s_AI_npc_FlameThrowerMan_command_makeDamageForCurrentTarget());
				}
			}
		}
		else
		{
			// With no target in reach, the unit falls back to its idle animation.
			GetComponent<s_CreatureAnimationController>().setIdleAnimation();
		}
		// Rolls a new delay for the next tick between the min and max interval.
		automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
	}
	/// <summary>
	/// Turns the unit toward the tile one cell back in its row, or toward its own cell when scared.
	/// Keeping its own y means the rotation is only around the vertical axis.
	/// </summary>
	private void  makeLookBackward()
	{
		int row = GetComponent<s_NpcParams>().row;
		int cell = GetComponent<s_NpcParams>().cellForward;
		int offset;
		if (GetComponent<s_NpcParams>().isScared)
		{
			offset = 0;
		}
		else
		{
			offset = 1;
		}
		Vector3 target = Global.getVector3OfTileByRowCol(row, cell - offset, false, false);
		gameObject.transform.LookAt(new Vector3(target.x, gameObject.transform.position.y, target.z));
	}
	/// <summary>
	/// Order matters: the tutorial pause comes first, then dead units return early, then the death
	/// poll, then the automatic-mode gate, the tick and the cooldown reset.
	/// </summary>
	public virtual void  Update()
	{
		s_AI_towernpc_rw_FlameThrowerMan self_ = this;
		if (Global._tutorial_battle_stop)
		{
			if (!isAnimationStarted)
			{
				iTween.Stop(gameObject);
				isAnimationStarted = true;
				GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();
			}
			
		}
		else
		{
			if (GetComponent<s_NpcParams>().isDead)
			{
				return ;
			}
			
			// Polls life at most every 0.2s. `getToDeath` sets `isDead` immediately, so on later
			// frames the early return above stops death from being started twice.
			if (!(Time.time - deathCheckTime <= 0.2f))
			{
				if (GetComponent<s_NpcParams>().life_CUR <= 0)
				{
					StartCoroutine_Auto(self_.getToDeath());
				}
				
				deathCheckTime = Time.time;
			}
			
			if (!isAutomaticMode)
			{
				return ;
			}
			
			if (!(Time.time - lastAutomaticMashineTime <= automaticMashineIntervalReal))
			{
				StartCoroutine_Auto(self_.aiStateMashine());
				lastAutomaticMashineTime = Time.time;
			}
			
			// Cooldown example: with `speedAttack` 1.5 and an attack clip of 0.8s, the unit may
			// attack again 2.3s after the previous attack started.
			if (!creatureCanAttack && !(Time.time - creatureCanAttackTime <= GetComponent<s_NpcParams>().speedAttack + GetComponent<s_CreatureAnimationController>().animationt["attack"].length))
			{
				creatureCanAttack = true;
				creatureCanAttackTime = Time.time;
			}
			
		}
		
	}
	/// <summary>
	/// Hit reaction. It pauses automatic mode and waits for the hit animation: the full length
	/// minus 0.6s on a crit, otherwise the short clip's length. Then it resumes automatic mode,
	/// forces a tick and ignores further strikes for another 0.7s. A 1.6s crit clip, for example,
	/// resumes the unit after 1.0s.
	/// </summary>
	public virtual System.Collections.IEnumerator  s_AI_towernpc_command_gethitstrike(bool isCrit)
	{
		if (!isUnderStrike)
		{
			isUnderStrike = true;
			s_AI_npc_FlameThrowerMan_command_StopBeAutomaticBoy();
			if (isCrit)
			{
				float realanimlengthFULL = GetComponent<s_CreatureAnimationController>().setHitAnimation();
				yield return new WaitForSeconds(realanimlengthFULL - 0.6f);
			}
			else
			{
				float realanimlengthSHORT = GetComponent<s_CreatureAnimationController>().setHitShortAnimation();
				yield return new WaitForSeconds(realanimlengthSHORT);
			}
			s_AI_npc_FlameThrowerMan_command_BeginBeAutomaticBoy();
			s_AI_npc_command_runAutomaticForce();
			yield return new WaitForSeconds(0.7f);
			isUnderStrike = false;
		}
	}
	/// <summary>
	/// Death sequence. It reports the death, marks the unit dead, spawns an explosion plus a fire
	/// effect on `HITPOINT`, and starts the death animation. After 0.2s it deals the blast, then
	/// waits out the rest of the animation time plus 1s. For example, a 2s clip gives 3s, so the
	/// slot is freed at 3.0s and object cleanup begins at 6.0s.
	/// </summary>
	private IEnumerator  getToDeath()
	{
		Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", GetComponent<s_NpcParams>().label);
		GetComponent<s_NpcParams>().isDead = true;
		Global._playSound(gameObject, "unit_flamethrowerman_death");
		GameObject spellBum = (GameObject)Instantiate(Global.gass.Load("effs_FlamethroverExplosion"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 0.4f, gameObject.transform.position.z), Quaternion.identity);
		// Registers the effect in the "newbattleeffects" destroy group along with the other battle
		// effects.
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[]{"newbattleeffects", spellBum}));
		if (spellBum != null)
		{
			Global._p_FadeOutLight(0.3f, spellBum, 5f);
		}
		Global._playSound(gameObject, "unit_flamethrowerman_fire");
		GameObject hitpoint = Global.TraverseHierarchy(gameObject.transform, "HITPOINT");
		GameObject spellBumGOFIRE = (GameObject)Instantiate(Global.gass.Load("spells_TechDeathFlame"), hitpoint.transform.position, Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[]{"newbattleeffects", spellBumGOFIRE}));
		// Parenting to `HITPOINT` makes the flame follow the body as it plays the death animation,
		// at a fixed local tilt.
		spellBumGOFIRE.transform.parent = hitpoint.transform;
		spellBumGOFIRE.transform.localPosition = Vector3.zero;
		spellBumGOFIRE.transform.localEulerAngles = new Vector3(70, 0, -7);
		float somedeathtime = GetComponent<s_CreatureAnimationController>().setDeathAnimation() + 1;
		yield return new WaitForSeconds(0.2f);
		makeDamageForAllWhoNearThisPlace();
		yield return new WaitForSeconds(somedeathtime - 0.2f);
		// The tower key is "row_cell", for example row 2, cell 5 gives "2_5". It is the same
		// format used by the blast lookup and by `s_AI_tower_command_BrakeBuilding`.
		Global._towers.Remove(RuntimeServices.op_Addition(RuntimeServices.op_Addition(GetComponent<s_NpcParams>().row.ToString(), "_"), GetComponent<s_NpcParams>().cellForward.ToString()));
		yield return new WaitForSeconds(3);
		Global.AnimationDeathWaiterDestroyer(gameObject, 5);
		// The fire effect is stopped, then destroyed after 10s. The explosion gets 2s, so live
		// particles can fade out first.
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
	}
	/// <summary>
	/// Returns the first living, non-madness unit in the same row, other than one with this
	/// object's name, whose cell is between `cellForward - 3` and `cellForward` and not negative.
	/// "First" follows Hashtable enumeration order, which is unsorted, so it is not necessarily the
	/// nearest. With `cellForward` 5, cells 2 to 5 qualify.
	/// </summary>
	public virtual GameObject  getOnDistanceNotMadnessEnemyForDamaging()
	{
		GameObject target = null;
		Hashtable rowMobs = Global._mobs[GetComponent<s_NpcParams>().row.ToString()] as Hashtable;
		foreach (System.Collections.DictionaryEntry entry in rowMobs)
		{
			if (!RuntimeServices.EqualityOperator((entry.Value as Hashtable)["go"], null))
			{
				int mobCell = ((entry.Value as Hashtable)["go"] as GameObject).GetComponent<s_NpcParams>().cellForward;
				bool isDead = ((entry.Value as Hashtable)["go"] as GameObject).GetComponent<s_NpcParams>().isDead;
				bool isMadness = ((entry.Value as Hashtable)["go"] as GameObject).GetComponent<s_NpcParams>().isMadness;
				string mobName = ((entry.Value as Hashtable)["go"] as GameObject).name;
				if (mobName != gameObject.name && !isDead && !isMadness)
				{
					if (mobCell == GetComponent<s_NpcParams>().cellForward || mobCell == GetComponent<s_NpcParams>().cellForward - 1 || mobCell == GetComponent<s_NpcParams>().cellForward - 2 || mobCell == GetComponent<s_NpcParams>().cellForward - 3)
					{
						if (mobCell > -1)
						{
							return (entry.Value as Hashtable)["go"] as GameObject;
						}
						
					}
					
				}
				
			}
			
		}
		return target;
	}
	/// <summary>
	/// Collects every qualifying unit in rows `row-1` to `row+1`. Pass `i` matches cell
	/// `cellForward - i`, and the first pass also matches `cellForward` itself. Each cell is
	/// therefore covered by a single pass, and the reach is four cells deep, the same as the
	/// single-target search.
	/// </summary>
	public virtual UnityScript.Lang.Array  getOnDistanceNotMadnessEnemyForDamaging_RealAttack()
	{
		UnityScript.Lang.Array some_aiCurrentTargetsArray = new UnityScript.Lang.Array();
		for (int i = 1; i <= 3; i++)
		{
			for (int y = -1; y <= 1; y++)
			{
				// Rows are limited to 0 through 4, so a unit in row 0 only scans rows 0 and 1.
				if (GetComponent<s_NpcParams>().row + y >= 0 && GetComponent<s_NpcParams>().row + y <= 4)
				{
					Hashtable rowMobs = Global._mobs[(GetComponent<s_NpcParams>().row + y).ToString()] as Hashtable;
					foreach (System.Collections.DictionaryEntry entry in rowMobs)
					{
						GameObject mob = (entry.Value as Hashtable)["go"] as GameObject;
						if (mob != null)
						{
							if (mob.name != gameObject.name && !mob.GetComponent<s_NpcParams>().isDead && !mob.GetComponent<s_NpcParams>().isMadness)
							{
								if ((i == 1 && mob.GetComponent<s_NpcParams>().cellForward == GetComponent<s_NpcParams>().cellForward) || mob.GetComponent<s_NpcParams>().cellForward == GetComponent<s_NpcParams>().cellForward - i)
								{
									if (mob.GetComponent<s_NpcParams>().cellForward > -1)
									{
										some_aiCurrentTargetsArray.Push(mob);
										
									}
									
								}
								
							}
							
						}
						
					}
					
				}
				
			}
			
		}
		return some_aiCurrentTargetsArray;
	}
	/// <summary>
	/// Returns null when the search finds nothing.
	/// </summary>
	public virtual GameObject  getOnDistanceEnemyForDamaging()
	{
		GameObject target = getOnDistanceNotMadnessEnemyForDamaging();
		if (target != null)
		{
			return target;
			
		}
		
		return default(GameObject);
	}
	public virtual UnityScript.Lang.Array getOnDistanceEnemyForDamaging_RealAttack()
	{
		return getOnDistanceNotMadnessEnemyForDamaging_RealAttack();
	}
	/// <summary>
	/// Spawns one burning tile. Emitters stop at 2.5s so particles can die out before the object is
	/// destroyed at 6s.
	/// </summary>
	public virtual System.Collections.IEnumerator s_AI_npc_FlameThrowerMan_command_makeFireEffectOnTheField(Vector3 pos)
	{
		Global._playSound(gameObject, "unit_flamethrowerman_fire");
		GameObject spellBumGO = (GameObject)Instantiate(Global.gass.Load("spells_flamethrower_explosion"), pos, Quaternion.identity);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[]{"newbattleeffects", spellBumGO}));
		if (spellBumGO != null)
		{
			Global.WaiterDestroyer(spellBumGO, 6);
		}
		yield return new WaitForSeconds(2.5f);
		if (spellBumGO != null)
		{
			Global.TurnOffEmittersHierarchy(spellBumGO.transform);
		}
	}
	/// <summary>
	/// Attack coroutine. It starts the attack animation, attaches muzzle effects under `EFF1` and
	/// `EFF2`, and waits until 0.3s before the clip ends. It then spawns the tile fire and damages
	/// the units gathered by the real-attack search; the fire pattern is only visual.
	/// </summary>
	public virtual System.Collections.IEnumerator s_AI_npc_FlameThrowerMan_command_makeDamageForCurrentTarget()
	{
		if (_aiCurrentTarget != null)
		{
			float animTime = GetComponent<s_CreatureAnimationController>().setAttackAnimation();
			GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();
			Global._playSound(gameObject, "unit_flamethrowerman_shot");
			GameObject spellEff1 = (GameObject)Instantiate(Global.gass.Load("spells_flamethrowerman_eff"), transform.position, Quaternion.identity);
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[]{"newbattleeffects", spellEff1}));
			spellEff1.transform.parent = Global.TraverseHierarchy(gameObject.transform, "EFF1").transform;
			spellEff1.transform.localPosition = Vector3.zero;
			spellEff1.transform.localEulerAngles = Vector3.zero;
			spellEff1.transform.localScale = new Vector3(1, 1, 1);
			GameObject spellEff2 = (GameObject)Instantiate(Global.gass.Load("spells_flamethrowerman_eff"), transform.position, Quaternion.identity);
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[]{"newbattleeffects", spellEff2}));
			spellEff2.transform.parent = Global.TraverseHierarchy(gameObject.transform, "EFF2").transform;
			spellEff2.transform.localPosition = Vector3.zero;
			spellEff2.transform.localEulerAngles = Vector3.zero;
			spellEff2.transform.localScale = new Vector3(1, 1, 1);
			yield return new WaitForSeconds(animTime - 0.3f);
			// Each entry is a row offset and a number of cells back. For row 2, cell 5: (0,1)
			// gives tile 2,4, (1,3) gives 3,2 and (-1,2) gives 1,3. Tiles outside the field are
			// skipped.
			UnityScript.Lang.Array maskFire = new UnityScript.Lang.Array((System.Collections.IEnumerable)new Vector2[]{new Vector2(0, 1), new Vector2(0, 2), new Vector2(0, 3), new Vector2(1, 2), new Vector2(1, 3), new Vector2(-1, 2), new Vector2(-1, 3)});
			foreach (Vector2 someRRCC in maskFire)
			{
				if (Global._isFieldContains((int)(someRRCC.x + GetComponent<s_NpcParams>().row), (int)(-1f * someRRCC.y + GetComponent<s_NpcParams>().cellForward)))
				{
					StartCoroutine_Auto(s_AI_npc_FlameThrowerMan_command_makeFireEffectOnTheField(Global.getVector3OfTileByRowCol((int)(someRRCC.x + GetComponent<s_NpcParams>().row), (int)(-1f * someRRCC.y + GetComponent<s_NpcParams>().cellForward), false, false)));
				}
			}
			// The muzzle effects are removed at once, at impact, rather than through the delayed
			// destroyer.
			if (spellEff1 != null)
			{
				Object.DestroyImmediate(spellEff1);
			}
			if (spellEff2 != null)
			{
				Object.DestroyImmediate(spellEff2);
			}
			if (_aiCurrentTarget != null)
			{
				UnityScript.Lang.Array some_aiCurrentTargetsArray = getOnDistanceEnemyForDamaging_RealAttack();
				foreach (GameObject someTargGo in some_aiCurrentTargetsArray)
				{
					// Each target gets its own roll, then the call-to-arms, radar-tower and
					// paralysis adjustments are applied in that order.
					int damage = Mathf.FloorToInt((float)Random.Range(GetComponent<s_NpcParams>().damage_MIN, GetComponent<s_NpcParams>().damage_MAX));
					damage = Global.increaseDamageForSpellCallToArms(damage);
					damage = Global.increaseDamageFromRadarTower(damage);
					damage = Global.increaseDamageFromParalizing(someTargGo, damage);
					attackRealTarget(someTargGo, damage);
				}
			}
		}
	}
	/// <summary>
	/// Death blast. It gathers living units at cells offset -1 to +1 in the neighbouring rows,
	/// keeping cell -1 where targeting does not, plus living towers stored under the matching
	/// "row_cell" keys. This unit's own slot is skipped because `getToDeath` has already marked it
	/// dead.
	/// </summary>
	private void  makeDamageForAllWhoNearThisPlace()
	{
		s_AI_towernpc_rw_FlameThrowerMan self_ = this;
		UnityScript.Lang.Array hs = new UnityScript.Lang.Array();
		// Cell offset is the outer loop, so each row's unit table is scanned once per offset,
		// three times in all.
		for (int cellOffset = -1; cellOffset <= 1; cellOffset++)
		{
			for (int rcell = -1; rcell <= 1; rcell++)
			{
				if (GetComponent<s_NpcParams>().row + rcell >= 0 && GetComponent<s_NpcParams>().row + rcell <= 4)
				{
					Hashtable rowMobs = Global._mobs[(GetComponent<s_NpcParams>().row + rcell).ToString()] as Hashtable;
					foreach (System.Collections.DictionaryEntry entry in rowMobs)
					{
						if ((entry.Value as Hashtable)["go"] as GameObject != null)
						{
							int mobCell = ((entry.Value as Hashtable)["go"] as GameObject).GetComponent<s_NpcParams>().cellForward;
							bool isDead = ((entry.Value as Hashtable)["go"] as GameObject).GetComponent<s_NpcParams>().isDead;
							string mobName = ((entry.Value as Hashtable)["go"] as GameObject).name;
							if (mobName != gameObject.name && !isDead && mobCell == GetComponent<s_NpcParams>().cellForward + cellOffset && mobCell >= -1)
							{
								hs.Push((entry.Value as Hashtable)["go"] as GameObject);
								
							}
							
						}
						
					}
					string some = RuntimeServices.op_Addition(RuntimeServices.op_Addition((GetComponent<s_NpcParams>().row + rcell).ToString(), "_"), (GetComponent<s_NpcParams>().cellForward + cellOffset).ToString());
					if (Global._towers.ContainsKey(some))
					{
						GameObject towerGo = (Global._towers[some] as Hashtable)["go"] as GameObject;
						if (towerGo != null)
						{
							if (towerGo.GetComponent<s_CardParams>() == null)
							{
								if (towerGo.GetComponent<s_NpcParams>() != null && !towerGo.GetComponent<s_NpcParams>().isDead)
								{
									hs.Push(towerGo);
									
								}
								
							}
							else
							{
								if (!towerGo.GetComponent<s_CardParams>().isDead)
								{
									hs.Push(towerGo);
									
								}
								
							}
							
						}
						
					}
					
				}
				
			}
			
		}
		foreach (GameObject victim in hs)
		{
			// Each victim rolls separately, between 30 and 50 with the defaults.
			int damage = Mathf.FloorToInt(Random.Range(self_.explodedamagemin, self_.explodedamagemax));
			damage = (int)(Global.increaseDamageForSpellCallToArms(damage));
			damage = (int)(Global.increaseDamageFromRadarTower(damage));
			damage = (int)(Global.increaseDamageFromParalizing(victim, damage));
			self_.attackRealTarget(victim, damage);
		}
		
	}
	/// <summary>
	/// Applies damage by target kind. Objects without `s_CardParams` lose `s_NpcParams` life, then
	/// a crit is rolled from this unit's chances and the victim's new life, and a strike visual is
	/// sent. For cards, damage goes to `palingGO`'s life when `isPaling` is set, otherwise to the
	/// card itself.
	/// </summary>
	private void  attackRealTarget(GameObject who, int damage)
	{
		if (who != null)
		{
			if (who.GetComponent<s_CardParams>() == null)
			{
				if (who.GetComponent<s_NpcParams>() != null && !who.GetComponent<s_NpcParams>().isDead)
				{
					who.GetComponent<s_NpcParams>().life_CUR = who.GetComponent<s_NpcParams>().life_CUR - damage;
					bool _isCrit = Global._calculateCritHit(GetComponent<s_NpcParams>()._chanceForCritToHealthNpc, GetComponent<s_NpcParams>()._chanceForCritToIllNpc, who.GetComponent<s_NpcParams>().life_CUR, who.GetComponent<s_NpcParams>().life_MAX);
					Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new UnityScript.Lang.Array(new object[]{_isCrit, who}));
					
				}
				
			}
			else
			{
				if (!who.GetComponent<s_CardParams>().isDead)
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
		
	}
	/// <summary>
	/// Removes the unit without a blast. It marks it dead, which also blocks repeat calls, returns
	/// its card to the deck, frees the tower slot and destroys the object after 0.1s.
	/// </summary>
	public virtual void  s_AI_tower_command_BrakeBuilding()
	{
		if (GetComponent<s_NpcParams>() != null && !GetComponent<s_NpcParams>().isDead)
		{
			GetComponent<s_NpcParams>().isDead = true;
			Global.globalBus.SendMessage("c_GameController_Battle_backTowerUnitToDeck", GetComponent<s_NpcParams>().label);
			Global._towers.Remove(RuntimeServices.op_Addition(RuntimeServices.op_Addition(GetComponent<s_NpcParams>().row.ToString(), "_"), GetComponent<s_NpcParams>().cellForward.ToString()));
			UnityEngine.Object.Destroy(gameObject, 0.1f);
		}
		
	}
	public virtual void  Main()
	{
		
	}
}
