/*
 * Runs a missile tower unit: it paces attacks with a cooldown, flies a rocket along an arc to a
 * target tile, deals area damage to the mobs there, and plays out its own destruction. Update
 * throttles a life check that starts the death coroutine, and re-arms the tower once speedAttack
 * seconds have passed since the last shot. The public attack coroutine uses up that readiness,
 * animates, and launches the rocket coroutine. On impact, the rocket damages mobs around the
 * damagerow/damagecell stored in s_CardParams and then resets both to -1. State is shared through
 * s_CardParams and the Global tables of towers (keyed "row_cell") and mobs (keyed by row string).
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;
using Object = UnityEngine.Object;

[Serializable]
public class s_AI_tower_rw_MissileTower : MonoBehaviour
{
	/// <summary>
	/// Time of the last shot, which is the baseline for the cooldown check in Update.
	/// </summary>
	private float creatureCanAttackTime;

	/// <summary>
	/// True while a shot is available; the attack coroutine clears it and Update sets it again when
	/// the cooldown expires.
	/// </summary>
	public bool canStartAttack;

	/// <summary>
	/// Time of the last life check, so Update tests life at most about every 0.1 seconds.
	/// </summary>
	private float deathCheckTime;

	public virtual void Start()
	{
		// Backdates the baseline by one full cooldown so the tower would count as ready at once;
		// canStartAttack already starts true from the constructor.
		creatureCanAttackTime = Time.time - GetComponent<s_CardParams>().speedAttack;
	}

	public virtual void s_AI_tower_MissileTower_command_BeginBeAutomaticBoy()
	{
	}

	public virtual void s_AI_tower_MissileTower_command_StopBeAutomaticBoy()
	{
	}

	public virtual void Update()
	{
		s_AI_tower_rw_MissileTower self = this;
		if (Global._tutorial_battle_stop) return;
		if (GetComponent<s_CardParams>().isDead) return;
		// Throttles the death check to once per 0.1 s. Unity runs a started coroutine up to its
		// first yield immediately, so getToDeath sets isDead in this same call and the isDead
		// guard above stops a second start.
		if (!(Time.time - deathCheckTime <= 0.1f))
		{
			if (GetComponent<s_CardParams>().life_CUR <= 0) StartCoroutine_Auto(self.getToDeath());
			deathCheckTime = Time.time;
		}
		if (canStartAttack) return;
		// Re-arms only once elapsed time is strictly greater than speedAttack; with speedAttack 2
		// and a shot at t=10, the tower re-arms on the first frame after t=12.
		if (!(Time.time - creatureCanAttackTime <= GetComponent<s_CardParams>().speedAttack))
		{
			// The white highlight on the three waiting meshes marks the tower as ready; the attack
			// coroutine sets it back to red.
			transform.Find("a_idle/mesh/Missile tower_baza_waiting").gameObject.GetComponent<s_SkinnedMeshRendererHoverToon>().selecterColor = Color.white;
			transform.Find("a_idle/mesh/Missile tower_ROcet_waiting").gameObject.GetComponent<s_SkinnedMeshRendererHoverToon>().selecterColor = Color.white;
			transform.Find("a_idle/mesh/Missile tower_waiting").gameObject.GetComponent<s_SkinnedMeshRendererHoverToon>().selecterColor = Color.white;
			canStartAttack = true;
		}
	}

	public virtual void s_AI_tower_MissileTower_command_GotMonkey()
	{
		GetComponent<s_CardParams>().isDead = true;
		// Builds the tower key as row, underscore, cell (row 3, cell 5 gives "3_5"), the same key
		// getToDeath removes.
		Global._towers.Remove(((object) RuntimeServices.op_Addition(RuntimeServices.op_Addition(GetComponent<s_CardParams>().row.ToString(), "_"), GetComponent<s_CardParams>().cell.ToString())));
	}

	private IEnumerator getToDeath()
	{
		// If this tower is the one currently picked in the catapult selection, the selection, its
		// cursor object and the cursor mode are reset before the tower goes away.
		if (Global._isCurrentSelectedCardCatapult && (Global._currentSelectedCardCatapultGO == gameObject))
		{
			Global._isCurrentSelectedCardCatapult = false;
			Global._currentSelectedCardCatapultGO = null;
			UnityEngine.Object.Destroy(((UnityEngine.Object) Global._currentSelectedCardCatapultCursorGO));
			Global._GAME_CURSOR = "select";
		}
		Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", ((object) GetComponent<s_CardParams>().label));
		GetComponent<s_CardParams>().isDead = true;
		Global._playSound(((Component) this).gameObject, "tower_destruction");
		// setAnimation returns the clip length in seconds, so the wait lasts as long as the death
		// animation.
		yield return (new WaitForSeconds(GetComponent<s_CardAnimationDistribution>().setAnimation("death")));
		yield return (new WaitForSeconds(0.2f));
		UnityEngine.Object.Destroy(((UnityEngine.Object) ((Component) this).gameObject));
		// This still reads s_CardParams after Destroy because Unity only destroys the object at
		// the end of the current frame.
		Global._towers.Remove(((object) RuntimeServices.op_Addition(RuntimeServices.op_Addition(GetComponent<s_CardParams>().row.ToString(), "_"), GetComponent<s_CardParams>().cell.ToString())));
	}

	public virtual IEnumerator s_AI_tower_MissileTower_command_attackSelectedTargetTile()
	{
		// Does nothing when the tower is dead or not ready, so a call during cooldown is ignored.
		if (GetComponent<s_CardParams>().isDead) yield break;
		if (canStartAttack)
		{
			transform.Find("a_idle/mesh/Missile tower_baza_waiting").gameObject.GetComponent<s_SkinnedMeshRendererHoverToon>().selecterColor = Color.red;
			transform.Find("a_idle/mesh/Missile tower_ROcet_waiting").gameObject.GetComponent<s_SkinnedMeshRendererHoverToon>().selecterColor = Color.red;
			transform.Find("a_idle/mesh/Missile tower_waiting").gameObject.GetComponent<s_SkinnedMeshRendererHoverToon>().selecterColor = Color.red;
			// Restarts the cooldown from now; Update turns the highlight white again after
			// speedAttack seconds.
			creatureCanAttackTime = Time.time;
			canStartAttack = false;
			float attackTime = 0;
			// If the tower died already, attackTime stays 0 and the later wait is |0 - 1| = 1
			// second.
			if (!GetComponent<s_CardParams>().isDead) attackTime = GetComponent<s_CardAnimationDistribution>().setAnimation("attack");
			yield return (new WaitForSeconds(1f));
			// The rocket is launched one second into the attack animation, from the tower's tile
			// towards the target tile stored in s_CardParams.
			if (!GetComponent<s_CardParams>().isDead) StartCoroutine_Auto(calculateAcrOfCatapultStone(Global.getVector3OfTileByRowCol(GetComponent<s_CardParams>().row, GetComponent<s_CardParams>().cell, false, false), Global.getVector3OfTileByRowCol(GetComponent<s_CardParams>().damagerow, GetComponent<s_CardParams>().damagecell, false, false)));
			// Waits for the rest of the animation: a 1.6 s attack clip gives 1 s + 0.6 s before
			// returning to idle.
			yield return (new WaitForSeconds(Mathf.Abs(attackTime - 1f)));
			if (!GetComponent<s_CardParams>().isDead) GetComponent<s_CardAnimationDistribution>().setAnimation("idle");
		}
	}

	private Vector3 getPointOfFlying(Vector3 startpos, Vector3 endpos, float part, float full, GameObject onebolt, float mtime, float corner)
	{
		// Spherically interpolates between the endpoints at fraction part, then lifts the point by
		// half of full times the sine of corner in degrees. For example, full 10 and corner 90 add
		// 5 units, giving the hump of the arc.
		Vector3 point = Vector3.Slerp(startpos, endpos, part);
		point.y = point.y + full/2*Mathf.Sin(Mathf.Deg2Rad*corner);
		return point;
	}

	private IEnumerator calculateAcrOfCatapultStone(Vector3 startpos, Vector3 endpos)
	{
		// The flight starts 7 units above the tower's tile and aims 4 units below the target tile.
		startpos.y = startpos.y + 7;
		endpos.y = endpos.y - 4;
		float mtime = 0.1f;
		GameObject onebolt = ((GameObject) UnityEngine.Object.Instantiate(Global.gass.Load("common_missile_rocket"), startpos, Quaternion.identity));
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[] { "newbattleeffects", onebolt }));
		Global._playSound(((Component) this).gameObject, "tower_missiletower_shot");
		GameObject spellEff1 = ((GameObject) UnityEngine.Object.Instantiate(Global.gass.Load("effs_RocketShot"), new Vector3(startpos.x, 6, startpos.z), Quaternion.identity));
		if (spellEff1 != null) Global._p_FadeOutLight(1.5f, spellEff1, 5f);
		// The number of path samples is the distance plus one, rounded down, and the flight time
		// is 0.1 s per sample. A distance of 12.3 gives 13 samples and 1.3 s.
		int dist = Mathf.FloorToInt(Vector3.Distance(startpos, endpos) + 1);
		mtime *= dist;
		float corner = 0;
		Array pathVector = new Array();
		// corner is updated in the increment before step grows, so each sample uses the angle of
		// the previous step. With 13 samples, step 1 gets fraction 1/13 and no lift, and step 13
		// gets fraction 1 with angle 12/13 of 180 degrees, so a small lift remains.
		for (int step = 1; step <= dist; corner = step*1f/dist*180f, step++)
		{
			pathVector.Push((getPointOfFlying(startpos, endpos, step*1f/dist*1f, dist*1f, onebolt, mtime*1f, corner*1f)));
		}
		// Flattens the target to ground level for the explosion placement below; the path was
		// already built from the lowered endpoint.
		endpos.y = 0;
		Vector3[] builtinPath = ((Vector3[]) pathVector.ToBuiltin(typeof(Vector3)));
		Global._playSound(onebolt.gameObject, "tower_missiletower_rocket");
		Hashtable moveArgs = new Boo.Lang.Hash();
		moveArgs.Add("path", builtinPath);
		moveArgs.Add("time", mtime);
		moveArgs.Add("delay", 0);
		moveArgs.Add("easetype", "linear");
		moveArgs.Add("orienttopath", true);
		iTween.MoveTo(onebolt, moveArgs);
		// The extra 0.05 s lets the linear iTween move finish before impact effects play.
		yield return (new WaitForSeconds(mtime + 0.05f));
		Global._playSound(((Component) this).gameObject, "tower_missiletower_explosion");
		GameObject spellBumGO = ((GameObject) UnityEngine.Object.Instantiate(Global.gass.Load("effs_RocketExplosion"), new Vector3(endpos.x, endpos.y + 0.4f, endpos.z), Quaternion.identity));
		if (spellBumGO != null) Global._p_FadeOutLight(0.2f, spellBumGO, 4f);
		iTween.ShakePosition(Global._walkerCamera, new Vector3(0.2f, 0.2f, 0.2f), 0.3f);
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new Array(new object[] { "newbattleeffects", spellBumGO }));
		// Removes the rocket body at once, while the rest of the bolt gets emitters turned off and
		// a delayed destroy.
		UnityEngine.Object.DestroyImmediate(((UnityEngine.Object) ((Component) onebolt.transform.Find("m_rocket")).gameObject));
		// Picks a random base damage between the card's damage_MIN and damage_MAX, rounded down.
		int damage = Mathf.FloorToInt(((float) UnityEngine.Random.Range(GetComponent<s_CardParams>().damage_MIN, GetComponent<s_CardParams>().damage_MAX)));
		setDamageToNpcsUnderAttacked(damage);
		if (onebolt != null) Global.TurnOffEmittersHierarchy(onebolt.transform);
		if (onebolt != null) Global.WaiterDestroyer(onebolt, 1);
		if (spellEff1 != null) Global.TurnOffEmittersHierarchy(spellEff1.transform);
		if (spellEff1 != null) Global.WaiterDestroyer(spellEff1, 5);
		if (spellBumGO != null) Global.WaiterDestroyer(spellBumGO, 5);
		yield return (new WaitForSeconds(2f));
		if (spellBumGO != null) Global.TurnOffEmittersHierarchy(spellBumGO.transform);
	}

	private void setDamageToNpcsUnderAttacked(int damage)
	{
		int baseDamage = damage;
		// Covers a 3x3 block of rows and cells around the stored target.
		for (int h_plus = -1;h_plus <= 1; h_plus++)
		{
			if (Global._mobs.ContainsKey((((GetComponent<s_CardParams>().damagerow + h_plus).ToString()))))
			{
				Hashtable mobsNpcsOnePath = (((Hashtable) Global._mobs[((GetComponent<s_CardParams>().damagerow + h_plus).ToString())]));
				// Recreated for each row offset; it keeps a mob from being hit more than once
				// within that row.
				Hashtable hitNpcs = new Hashtable();
				int d;
				// The whole row is scanned once per cell offset, but a mob is hit only once even
				// when its forward and backward cells match different offsets.
				for (d = -1; d <= 1; d++)
				{
					IEnumerator mobsEnumerator;
					for (mobsEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(mobsNpcsOnePath); mobsEnumerator.MoveNext(); )
					{
						DictionaryEntry mobEntry = ((DictionaryEntry) mobsEnumerator.Current);
						GameObject currentNpcObj = ((GameObject) ((((Hashtable) mobEntry.Value))[("go")]));
						UnityScript.Lang.UnityRuntimeServices.Update(mobsEnumerator, (object) mobEntry);
						int forward = currentNpcObj.GetComponent<s_NpcParams>().cellForward;
						int backward = currentNpcObj.GetComponent<s_NpcParams>().cellBackward;
						if (!currentNpcObj.GetComponent<s_NpcParams>().isDead)
						{
							if ((forward == GetComponent<s_CardParams>().damagecell + d || backward == GetComponent<s_CardParams>().damagecell + d) && !hitNpcs.ContainsKey(currentNpcObj))
							{
								hitNpcs[currentNpcObj] = true;
								// Each mob's damage starts again from the base roll, then passes
								// through the call-to-arms, radar-tower and paralysis modifiers,
								// so one mob's bonuses do not carry over to the next.
								damage = (Global.increaseDamageForSpellCallToArms(baseDamage));
								damage = (Global.increaseDamageFromRadarTower(damage));
								damage = (Global.increaseDamageFromParalizing(currentNpcObj, damage));
								// The crit result is computed from the card's two crit chances and
								// the mob's current and maximum life, then passed to the strike
								// visual message.
								bool isthatCritDamage = (Global._calculateCritHit(GetComponent<s_CardParams>()._chanceForCritToHealthNpc, GetComponent<s_CardParams>()._chanceForCritToIllNpc, currentNpcObj.GetComponent<s_NpcParams>().life_CUR, currentNpcObj.GetComponent<s_NpcParams>().life_MAX));
								// Full damage applies only when the mob's forward or backward cell
								// is the target cell in the target row. Every other hit in the
								// block takes half, rounded down: 15 becomes 7.
								if (h_plus == 0 && (forward == GetComponent<s_CardParams>().damagecell || backward == GetComponent<s_CardParams>().damagecell)) currentNpcObj.GetComponent<s_NpcParams>().life_CUR = currentNpcObj.GetComponent<s_NpcParams>().life_CUR - damage;
								else currentNpcObj.GetComponent<s_NpcParams>().life_CUR = currentNpcObj.GetComponent<s_NpcParams>().life_CUR - Mathf.FloorToInt(damage/2f);
								Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new Array(new object[] { isthatCritDamage, currentNpcObj }));
							}
						}
					}
				}
			}
		}
		// Clears the target so a stale tile is not reused; -1 marks that no target is set.
		GetComponent<s_CardParams>().damagerow = -1;
		GetComponent<s_CardParams>().damagecell = -1;
	}

	public virtual void s_AI_tower_MissileTower_SPELL_spellmagicalbarrier()
	{
		GameObject tempShield = ((GameObject) UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellmagicalbarrier"), ((Component) this).transform.position, Quaternion.identity));
		// The effect object is added to a shared Global list of barrier effects.
		Global._commonSpellMagicbarrierEffs.Push((tempShield));
	}

	public virtual void s_AI_tower_MissileTower_SPELL_spellcalltoarms()
	{
		// Spawns the call-to-arms effect at the tower position, then raises it 4.5 units before
		// adding it to its shared list.
		GameObject tempShield = ((GameObject) UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellcalltoarms"), ((Component) this).transform.position, Quaternion.identity));
		float raisedY = tempShield.transform.position.y + 4.5f;
		Vector3 shieldPosition = (tempShield.transform.position);
		shieldPosition.y = raisedY;
		tempShield.transform.position = shieldPosition;
		Global._commonSpellCalltoarmsEffs.Push((tempShield));
	}

	public virtual void s_AI_tower_MissileTower_command_BrakeBuilding()
	{
		// The else below pairs with the isPaling test, so a dead tower is left untouched. Setting
		// life to -10 lets Update's throttled check start the death sequence within about 0.1 s.
		if (!GetComponent<s_CardParams>().isDead) if (GetComponent<s_CardParams>().isPaling)
		{
			// If the tower has a paling, the paling's life is driven below zero as well.
			GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>().life_CUR = -10;
			GetComponent<s_CardParams>().life_CUR = -10;
		}
		else
		{
			GetComponent<s_CardParams>().life_CUR = -10;
		}
	}

	public s_AI_tower_rw_MissileTower()
	{
		// A new tower starts ready, so its first attack call fires without waiting for a cooldown.
		canStartAttack = true;
	}

	public virtual void Main() { }
}
