/*
 * Runs a tower with four guns, one per direction: forward and backward along its own row, down and
 * up across neighbouring rows. Update does nothing until BeginBeAutomaticBoy turns automatic mode
 * on. After that it starts aiStateMashine at a random interval, re-arms each direction's gun once
 * speedAttack has passed and the last shot is finished, and checks every 0.2 s whether life has
 * run out. aiStateMashine picks a target per direction, aims, and starts
 * makeDamageForCurrentTarget, which plays recoil and spawns a projectile. go_fire_effects then
 * steers that projectile onto the target and applies damage. Every shot ends in one of the destroy
 * helpers, which sets the flags Update needs to re-arm that direction.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class s_AI_tower_rw_ConcreteBunker : MonoBehaviour
{
	/// <summary>
	/// Per-direction ready flag: aiStateMashine clears it when a shot starts, and Update sets it
	/// again after the cooldown.
	/// </summary>
	public bool creatureCanAttack_FORWARD;

	public bool creatureCanAttack_BACKWARD;

	public bool creatureCanAttack_DOWN;

	public bool creatureCanAttack_UP;

	/// <summary>
	/// Start time of each direction's cooldown. Update compares it with speedAttack, and the
	/// destroy helpers reset it when a shot finishes.
	/// </summary>
	private float creatureCanAttackTime_FORWARD;

	private float creatureCanAttackTime_BACKWARD;

	private float creatureCanAttackTime_DOWN;

	private float creatureCanAttackTime_UP;

	/// <summary>
	/// Bounds for the random gap between target scans. Both default to 0.5, so the gap is a fixed
	/// 0.5 s unless they are changed.
	/// </summary>
	public float automaticMashineIntervalMin;

	public float automaticMashineIntervalMax;

	/// <summary>
	/// Set only by BeginBeAutomaticBoy. While false, Update returns at once, so there is no
	/// scanning, no re-arming and no death check.
	/// </summary>
	private bool isAutomaticMode;

	private float lastAutomaticMashineTime;

	private float automaticMashineIntervalReal;

	/// <summary>
	/// Limits the life check in Update to once every 0.2 s.
	/// </summary>
	private float deathCheckTime;

	/// <summary>
	/// False while a shot in this direction is still running. Update will not re-arm the direction
	/// until a destroy helper sets it back to true, so the cooldown counts from the end of the
	/// shot, not its start.
	/// </summary>
	private bool _isCurrentAttackForTargetFinal_FORWARD;

	private bool _isCurrentAttackForTargetFinal_BACKWARD;

	private bool _isCurrentAttackForTargetFinal_DOWN;

	private bool _isCurrentAttackForTargetFinal_UP;

	/// <summary>
	/// Projectile speed in units per second, used as flight time = distance / speed. At 100, a
	/// distance of 30 takes 0.3 s.
	/// </summary>
	private float fireBallSpeed;

	/// <summary>
	/// Once the projectile is this close to the target's hit point, steering stops and the final
	/// flight with the hit begins.
	/// </summary>
	private float explosion_fireDistance;

	public s_AI_tower_rw_ConcreteBunker()
	{
		// Every direction starts ready, with no shot in flight, so the first scan can fire at
		// once.
		creatureCanAttack_FORWARD = true;
		creatureCanAttack_BACKWARD = true;
		creatureCanAttack_DOWN = true;
		creatureCanAttack_UP = true;
		automaticMashineIntervalMin = 0.5f;
		automaticMashineIntervalMax = 0.5f;
		_isCurrentAttackForTargetFinal_FORWARD = true;
		_isCurrentAttackForTargetFinal_BACKWARD = true;
		_isCurrentAttackForTargetFinal_DOWN = true;
		_isCurrentAttackForTargetFinal_UP = true;
		fireBallSpeed = 100f;
		explosion_fireDistance = 1.5f;
	}

	public virtual void Start()
	{
		// Cooldowns and the death check are measured from the moment the tower spawns.
		creatureCanAttackTime_FORWARD = Time.time;
		creatureCanAttackTime_BACKWARD = Time.time;
		creatureCanAttackTime_DOWN = Time.time;
		creatureCanAttackTime_UP = Time.time;
		deathCheckTime = Time.time;
	}

	/// <summary>
	/// Draws the scan interval and restarts the clock, so the first scan happens one interval after
	/// this call, not at once.
	/// </summary>
	public virtual void s_AI_tower_ConcreteBunker_command_BeginBeAutomaticBoy()
	{
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		isAutomaticMode = true;
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Stops Update from doing anything. Shots already in flight still finish through their own
	/// coroutines.
	/// </summary>
	public virtual void s_AI_tower_ConcreteBunker_command_StopBeAutomaticBoy()
	{
		isAutomaticMode = false;
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Runs one scan. For each direction it aims the gun at a target, or back to its rest angle if
	/// there is none, and fires if that direction is ready. Direction codes are 1 FORWARD, 2
	/// BACKWARD, 3 DOWN and 4 UP.
	/// </summary>
	private IEnumerator aiStateMashine()
	{
		// Waits one frame at a time while the tutorial holds the battle.
		while (Global._tutorial_battle_stop)
		{
			yield return null;
		}
		// A dead tower neither aims nor fires.
		if (((s_CardParams)GetComponent(typeof(s_CardParams))).isDead)
		{
			yield break;
		}
		// All four targets are taken from the same snapshot of Global._mobs, before any gun fires.
		GameObject _aiCurrentTarget_FORWARD = getOnDistanceEnemyForDamaging_FORWARD();
		GameObject _aiCurrentTarget_BACKWARD = getOnDistanceEnemyForDamaging_BACKWARD();
		GameObject _aiCurrentTarget_DOWN = getOnDistanceEnemyForDamaging_DOWN();
		GameObject _aiCurrentTarget_UP = getOnDistanceEnemyForDamaging_UP();
		if (_aiCurrentTarget_FORWARD != null)
		{
			setAimOnLive(_aiCurrentTarget_FORWARD, 1);
			if (creatureCanAttack_FORWARD)
			{
				// Both flags are cleared before the coroutine starts. This keeps a later scan from
				// firing a second shot in this direction while this one is running.
				creatureCanAttack_FORWARD = false;
				_isCurrentAttackForTargetFinal_FORWARD = false;
				StartCoroutine(s_AI_tower_ConcreteBunker_command_makeDamageForCurrentTarget(_aiCurrentTarget_FORWARD, 1));
			}
		}
		else
		{
			setAimOnStartPlace(1);
		}
		if (_aiCurrentTarget_BACKWARD != null)
		{
			setAimOnLive(_aiCurrentTarget_BACKWARD, 2);
			if (creatureCanAttack_BACKWARD)
			{
				creatureCanAttack_BACKWARD = false;
				_isCurrentAttackForTargetFinal_BACKWARD = false;
				StartCoroutine(s_AI_tower_ConcreteBunker_command_makeDamageForCurrentTarget(_aiCurrentTarget_BACKWARD, 2));
			}
		}
		else
		{
			setAimOnStartPlace(2);
		}
		if (_aiCurrentTarget_DOWN != null)
		{
			setAimOnLive(_aiCurrentTarget_DOWN, 3);
			if (creatureCanAttack_DOWN)
			{
				creatureCanAttack_DOWN = false;
				_isCurrentAttackForTargetFinal_DOWN = false;
				StartCoroutine(s_AI_tower_ConcreteBunker_command_makeDamageForCurrentTarget(_aiCurrentTarget_DOWN, 3));
			}
		}
		else
		{
			setAimOnStartPlace(3);
		}
		if (_aiCurrentTarget_UP != null)
		{
			setAimOnLive(_aiCurrentTarget_UP, 4);
			if (creatureCanAttack_UP)
			{
				creatureCanAttack_UP = false;
				_isCurrentAttackForTargetFinal_UP = false;
				StartCoroutine(s_AI_tower_ConcreteBunker_command_makeDamageForCurrentTarget(_aiCurrentTarget_UP, 4));
			}
		}
		else
		{
			setAimOnStartPlace(4);
		}
		// Draws a new interval, so every scan gap is a fresh value between the min and max bounds.
		automaticMashineIntervalReal = UnityEngine.Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
		lastAutomaticMashineTime = Time.time;
	}

	/// <summary>
	/// Stops early while the tutorial holds the battle, in manual mode, or once dead. The cooldown
	/// and death checks below only run when these checks pass.
	/// </summary>
	public virtual void Update()
	{
		if (Global._tutorial_battle_stop || !isAutomaticMode || ((s_CardParams)GetComponent(typeof(s_CardParams))).isDead)
		{
			return;
		}
		// Example: with an interval of 0.5 and the last scan at t=10, the next scan starts on the
		// first frame after t=10.5.
		if (Time.time - lastAutomaticMashineTime > automaticMashineIntervalReal)
		{
			StartCoroutine(aiStateMashine());
			lastAutomaticMashineTime = Time.time;
		}
		// Re-arms only when both conditions hold. Example: a shot that finishes at t=10 with
		// speedAttack 1.2 re-arms on the first frame after t=11.2.
		if (Time.time - creatureCanAttackTime_FORWARD > ((s_CardParams)GetComponent(typeof(s_CardParams))).speedAttack && _isCurrentAttackForTargetFinal_FORWARD)
		{
			creatureCanAttack_FORWARD = true;
			creatureCanAttackTime_FORWARD = Time.time;
		}
		if (Time.time - creatureCanAttackTime_BACKWARD > ((s_CardParams)GetComponent(typeof(s_CardParams))).speedAttack && _isCurrentAttackForTargetFinal_BACKWARD)
		{
			creatureCanAttack_BACKWARD = true;
			creatureCanAttackTime_BACKWARD = Time.time;
		}
		if (Time.time - creatureCanAttackTime_DOWN > ((s_CardParams)GetComponent(typeof(s_CardParams))).speedAttack && _isCurrentAttackForTargetFinal_DOWN)
		{
			creatureCanAttack_DOWN = true;
			creatureCanAttackTime_DOWN = Time.time;
		}
		if (Time.time - creatureCanAttackTime_UP > ((s_CardParams)GetComponent(typeof(s_CardParams))).speedAttack && _isCurrentAttackForTargetFinal_UP)
		{
			creatureCanAttack_UP = true;
			creatureCanAttackTime_UP = Time.time;
		}
		// Any value at or below 0 counts as dead. s_AI_tower_ConcreteBunker_command_BrakeBuilding
		// relies on this check, which runs only while the early exits above pass.
		if (Time.time - deathCheckTime > 0.2f)
		{
			if (((s_CardParams)GetComponent(typeof(s_CardParams))).life_CUR <= 0)
			{
				StartCoroutine(getToDeath());
			}
			deathCheckTime = Time.time;
		}
	}

	/// <summary>
	/// Runs the tower's death and removal. Once isDead is set, Update stops at its first check, so
	/// this coroutine is not started again.
	/// </summary>
	private IEnumerator getToDeath()
	{
		// The controller is told which card died, using its label, before the tower is marked
		// dead.
		Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", ((s_CardParams)GetComponent(typeof(s_CardParams))).label);
		((s_CardParams)GetComponent(typeof(s_CardParams))).isDead = true;
		Global._playSound(gameObject, "tower_destruction");
		GameObject spellDeathGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_towers_destroy"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity);
		// Waits for the length returned by setAnimation("death") plus one second before handing
		// the object to the delayed destroyer.
		yield return new WaitForSeconds(((s_CardAnimationNoBone)GetComponent(typeof(s_CardAnimationNoBone))).setAnimation("death") + 1f);
		Global.AnimationDeathWaiterDestroyer(gameObject, 1);
		if (spellDeathGO != null)
		{
			UnityEngine.Object.Destroy(spellDeathGO);
		}
		// Removes the tower's key from Global._towers. The key is row and cell joined by an
		// underscore, so row 2, cell 5 gives "2_5".
		Global._towers.Remove(RuntimeServices.op_Addition(RuntimeServices.op_Addition(((s_CardParams)GetComponent(typeof(s_CardParams))).row.ToString(), "_"), ((s_CardParams)GetComponent(typeof(s_CardParams))).cell.ToString()));
	}

	/// <summary>
	/// Finds the target in the tower's own row whose cellForward is at or below the tower's cell
	/// and not negative. Among these it keeps the largest value. Example: tower cell 5 and mobs at
	/// 2, 4 and 7 give the mob at 4, because 7 is past the tower. Dead or scared mobs are skipped.
	/// Because the comparison is strict, the first of two equal cells seen in Hashtable order is
	/// kept.
	/// </summary>
	public virtual GameObject getOnDistanceEnemyForDamaging_FORWARD()
	{
		GameObject result = null;
		int num = -2;
		// Global._mobs maps a row number, as a string, to a Hashtable of entries. Each entry's
		// value is a Hashtable that holds the mob's GameObject under "go".
		Hashtable hashtable = (Hashtable)RuntimeServices.Coerce(Global._mobs[((s_CardParams)GetComponent(typeof(s_CardParams))).row.ToString()], typeof(Hashtable));
		foreach (DictionaryEntry item in (IEnumerable)hashtable)
		{
			int cellForward = ((s_NpcParams)((item.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).cellForward;
			bool isDead = ((s_NpcParams)((item.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).isDead;
			bool isScared = ((s_NpcParams)((item.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).isScared;
			// num starts at -2, and the check for values above -1 rules out negative cells, so the
			// first mob accepted must be at cell 0 or above.
			if (!isDead && !isScared && cellForward <= ((s_CardParams)GetComponent(typeof(s_CardParams))).cell && cellForward > num && cellForward > -1)
			{
				num = cellForward;
				result = (GameObject)RuntimeServices.Coerce(RuntimeServices.GetSlice(item, "Value", new object[] { "go" }), typeof(GameObject));
			}
		}
		return result;
	}

	/// <summary>
	/// Same search in the other direction: cellForward must be at or above the tower's cell and no
	/// higher than 8, and the smallest value wins. Example: tower cell 5 and mobs at 3, 6 and 8
	/// give the mob at 6. num starts at 10, above any cell the limit of 8 allows.
	/// </summary>
	public virtual GameObject getOnDistanceEnemyForDamaging_BACKWARD()
	{
		GameObject result = null;
		int num = 10;
		Hashtable hashtable = (Hashtable)RuntimeServices.Coerce(Global._mobs[((s_CardParams)GetComponent(typeof(s_CardParams))).row.ToString()], typeof(Hashtable));
		foreach (DictionaryEntry item in (IEnumerable)hashtable)
		{
			int cellForward = ((s_NpcParams)((item.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).cellForward;
			bool isDead = ((s_NpcParams)((item.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).isDead;
			bool isScared = ((s_NpcParams)((item.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).isScared;
			if (!isDead && !isScared && cellForward >= ((s_CardParams)GetComponent(typeof(s_CardParams))).cell && cellForward < num && cellForward <= 8)
			{
				num = cellForward;
				result = (GameObject)RuntimeServices.Coerce(RuntimeServices.GetSlice(item, "Value", new object[] { "go" }), typeof(GameObject));
			}
		}
		return result;
	}

	/// <summary>
	/// Scans rows below the tower, from row+1 up to row 4, nearest first. It returns the first
	/// living, unscared mob whose cellForward or cellBackward equals the tower's cell. A tower in
	/// row 4 skips the loop and gets null.
	/// </summary>
	public virtual GameObject getOnDistanceEnemyForDamaging_DOWN()
	{
		for (int i = ((s_CardParams)GetComponent(typeof(s_CardParams))).row + 1; i <= 4; i++)
		{
			Hashtable hashtable = (Hashtable)RuntimeServices.Coerce(Global._mobs[i.ToString()], typeof(Hashtable));
			foreach (DictionaryEntry item in (IEnumerable)hashtable)
			{
				int cellForward = ((s_NpcParams)((item.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).cellForward;
				int cellBackward = ((s_NpcParams)((item.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).cellBackward;
				bool isDead = ((s_NpcParams)((item.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).isDead;
				bool isScared = ((s_NpcParams)((item.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).isScared;
				if (isDead || isScared || (cellForward != ((s_CardParams)GetComponent(typeof(s_CardParams))).cell && cellBackward != ((s_CardParams)GetComponent(typeof(s_CardParams))).cell))
				{
					continue;
				}
				// Reads the same entry value under "go" as above, converting it only when it is
				// not already a GameObject.
				object result = RuntimeServices.GetSlice(item, "Value", new object[] { "go" });
				if (!(result is GameObject))
				{
					result = RuntimeServices.Coerce(result, typeof(GameObject));
				}
				return (GameObject)result;
			}
		}
		return null;
	}

	/// <summary>
	/// Same search upwards: rows row-1 down to 0, nearest first. A tower in row 0 always gets null.
	/// </summary>
	public virtual GameObject getOnDistanceEnemyForDamaging_UP()
	{
		for (int num = ((s_CardParams)GetComponent(typeof(s_CardParams))).row - 1; num >= 0; num--)
		{
			Hashtable hashtable = (Hashtable)RuntimeServices.Coerce(Global._mobs[num.ToString()], typeof(Hashtable));
			foreach (DictionaryEntry item in (IEnumerable)hashtable)
			{
				int cellForward = ((s_NpcParams)((item.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).cellForward;
				int cellBackward = ((s_NpcParams)((item.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).cellBackward;
				bool isDead = ((s_NpcParams)((item.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).isDead;
				bool isScared = ((s_NpcParams)((item.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).isScared;
				if (isDead || isScared || (cellForward != ((s_CardParams)GetComponent(typeof(s_CardParams))).cell && cellBackward != ((s_CardParams)GetComponent(typeof(s_CardParams))).cell))
				{
					continue;
				}
				object result = RuntimeServices.GetSlice(item, "Value", new object[] { "go" });
				if (!(result is GameObject))
				{
					result = RuntimeServices.Coerce(result, typeof(GameObject));
				}
				return (GameObject)result;
			}
		}
		return null;
	}

	/// <summary>
	/// Returns one gun to its rest angle when its direction has no target. The gun is found by name
	/// under the "a_idle" child, so direction 1 looks up "FIREGUN_FORWARD".
	/// </summary>
	private void setAimOnStartPlace(int _directionTarget)
	{
		GameObject fireGun = Global.TraverseHierarchy(gameObject.transform.Find("a_idle").transform, RuntimeServices.op_Addition("FIREGUN_", (_directionTarget != 1) ? ((_directionTarget != 2) ? ((_directionTarget != 3) ? ((_directionTarget != 4) ? string.Empty : "UP") : "DOWN") : "BACKWARD") : "FORWARD"));
		if (_directionTarget == 1)
		{
			fireGun.transform.localEulerAngles = new Vector3(270f, 0f, 0f);
		}
		else if (_directionTarget == 2)
		{
			fireGun.transform.localEulerAngles = new Vector3(270f, 0f, 0f);
		}
		else if (_directionTarget == 3)
		{
			// The down and up rest angles are the forward angle of 270 tilted by 14 degrees each
			// way (256 and 284). This matches the 14-degree tilt in setAimOnLive.
			fireGun.transform.localEulerAngles = new Vector3(256f, 0f, 0f);
		}
		else if (_directionTarget == 4)
		{
			fireGun.transform.localEulerAngles = new Vector3(284f, 0f, 0f);
		}
	}

	/// <summary>
	/// Points the gun at the target's HITPOINT child, then applies fixed correction turns for each
	/// direction. Rotate works in the gun's own local space, so the order of the calls inside each
	/// branch changes the final angle.
	/// </summary>
	private void setAimOnLive(GameObject _aiCurrentTarget, int _directionTarget)
	{
		GameObject fireGun = Global.TraverseHierarchy(gameObject.transform.Find("a_idle").transform, RuntimeServices.op_Addition("FIREGUN_", (_directionTarget != 1) ? ((_directionTarget != 2) ? ((_directionTarget != 3) ? ((_directionTarget != 4) ? string.Empty : "UP") : "DOWN") : "BACKWARD") : "FORWARD"));
		GameObject hitpoint = Global.TraverseHierarchy(_aiCurrentTarget.transform, "HITPOINT");
		fireGun.transform.LookAt(hitpoint.transform.position);
		if (_directionTarget == 1)
		{
			fireGun.transform.Rotate(0f, -90f, 0f);
			fireGun.transform.Rotate(-90f, 0f, 0f);
		}
		else if (_directionTarget == 2)
		{
			fireGun.transform.Rotate(0f, -90f, 0f);
			fireGun.transform.Rotate(0f, 0f, 180f);
			fireGun.transform.Rotate(-90f, 0f, 0f);
			fireGun.transform.Rotate(180f, 0f, 0f);
		}
		else if (_directionTarget == 3)
		{
			fireGun.transform.Rotate(-90f, 0f, 0f);
			fireGun.transform.Rotate(0f, 0f, 180f);
			fireGun.transform.Rotate(-14f, 0f, 0f);
		}
		else if (_directionTarget == 4)
		{
			fireGun.transform.Rotate(-90f, 0f, 0f);
			fireGun.transform.Rotate(14f, 0f, 0f);
		}
	}

	/// <summary>
	/// Plays one shot: aim, recoil, and return; then, if the target still exists, it spawns the
	/// projectile and hands it to go_fire_effects. Whatever happens, the shot ends in a destroy
	/// helper, which re-arms the direction.
	/// </summary>
	public virtual IEnumerator s_AI_tower_ConcreteBunker_command_makeDamageForCurrentTarget(GameObject _aiCurrentTarget, int _directionTarget)
	{
		GameObject spellFlyGO = default(GameObject);
		if (_aiCurrentTarget != null)
		{
			// Repeats the aiming done by setAimOnLive, so the gun points at where the target is
			// now, not where it was when it was picked.
			GameObject fireGunForLookUp = Global.TraverseHierarchy(gameObject.transform.Find("a_idle").transform, RuntimeServices.op_Addition("FIREGUN_", (_directionTarget != 1) ? ((_directionTarget != 2) ? ((_directionTarget != 3) ? ((_directionTarget != 4) ? string.Empty : "UP") : "DOWN") : "BACKWARD") : "FORWARD"));
			GameObject hitpointTarget = Global.TraverseHierarchy(_aiCurrentTarget.transform, "HITPOINT");
			fireGunForLookUp.transform.LookAt(hitpointTarget.transform.position);
			if (_directionTarget == 1)
			{
				fireGunForLookUp.transform.Rotate(0f, -90f, 0f);
				fireGunForLookUp.transform.Rotate(-90f, 0f, 0f);
			}
			else if (_directionTarget == 2)
			{
				fireGunForLookUp.transform.Rotate(0f, -90f, 0f);
				fireGunForLookUp.transform.Rotate(0f, 0f, 180f);
				fireGunForLookUp.transform.Rotate(-90f, 0f, 0f);
				fireGunForLookUp.transform.Rotate(180f, 0f, 0f);
			}
			else if (_directionTarget == 3)
			{
				fireGunForLookUp.transform.Rotate(-90f, 0f, 0f);
				fireGunForLookUp.transform.Rotate(0f, 0f, 180f);
				fireGunForLookUp.transform.Rotate(-14f, 0f, 0f);
			}
			else if (_directionTarget == 4)
			{
				fireGunForLookUp.transform.Rotate(-90f, 0f, 0f);
				fireGunForLookUp.transform.Rotate(14f, 0f, 0f);
			}
			// The position is saved after aiming and before the recoil, so the move back below
			// returns the gun to exactly this spot.
			Vector3 oldPosition = fireGunForLookUp.transform.position;
			if (_directionTarget == 1)
			{
				Hash recoilForward = new Hash();
				recoilForward.Add("x", -1);
				recoilForward.Add("y", 0);
				recoilForward.Add("z", 0);
				recoilForward.Add("time", 0.1f);
				recoilForward.Add("delay", 0);
				recoilForward.Add("easetype", "linear");
				recoilForward.Add("space", Space.Self);
				// The recoil moves the gun one unit along its own local axis for 0.1 s. Each
				// direction uses its own axis and sign.
				iTween.MoveAdd(fireGunForLookUp, recoilForward);
			}
			else if (_directionTarget == 2)
			{
				Hash recoilBackward = new Hash();
				recoilBackward.Add("x", 1);
				recoilBackward.Add("y", 0);
				recoilBackward.Add("z", 0);
				recoilBackward.Add("time", 0.1f);
				recoilBackward.Add("delay", 0);
				recoilBackward.Add("easetype", "linear");
				recoilBackward.Add("space", Space.Self);
				iTween.MoveAdd(fireGunForLookUp, recoilBackward);
			}
			else if (_directionTarget == 3)
			{
				Hash recoilDown = new Hash();
				recoilDown.Add("x", 0);
				recoilDown.Add("y", -1);
				recoilDown.Add("z", -0.5f);
				recoilDown.Add("time", 0.1f);
				recoilDown.Add("delay", 0);
				recoilDown.Add("easetype", "linear");
				recoilDown.Add("space", Space.Self);
				iTween.MoveAdd(fireGunForLookUp, recoilDown);
			}
			else if (_directionTarget == 4)
			{
				Hash recoilUp = new Hash();
				recoilUp.Add("x", 0);
				recoilUp.Add("y", 1);
				recoilUp.Add("z", -0.5f);
				recoilUp.Add("time", 0.1f);
				recoilUp.Add("delay", 0);
				recoilUp.Add("easetype", "linear");
				recoilUp.Add("space", Space.Self);
				iTween.MoveAdd(fireGunForLookUp, recoilUp);
			}
			// Waits exactly as long as the recoil so the move back starts when it ends.
			yield return new WaitForSeconds(0.1f);
			Hash returnArgs = new Hash();
			returnArgs.Add("x", oldPosition.x);
			returnArgs.Add("y", oldPosition.y);
			returnArgs.Add("z", oldPosition.z);
			returnArgs.Add("time", 0.2f);
			returnArgs.Add("delay", 0);
			returnArgs.Add("easetype", "linear");
			// Space.World is used because oldPosition is a world position, while the recoil itself
			// was in local space.
			returnArgs.Add("space", Space.World);
			iTween.MoveTo(fireGunForLookUp, returnArgs);
			yield return new WaitForSeconds(0.2f);
			// The target is checked again because 0.3 s have passed and it may have been
			// destroyed. Unity objects compare equal to null once destroyed.
			if (_aiCurrentTarget != null)
			{
				GameObject startfireballpoint = Global.TraverseHierarchy(gameObject.transform.Find("a_idle").transform, RuntimeServices.op_Addition("STARTFIREBALL_", (_directionTarget != 1) ? ((_directionTarget != 2) ? ((_directionTarget != 3) ? ((_directionTarget != 4) ? string.Empty : "UP") : "DOWN") : "BACKWARD") : "FORWARD"));
				Global._playSound(gameObject, "tower_concretebunker_shot");
				spellFlyGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_machinegun_fly"), startfireballpoint.transform.position, Quaternion.identity);
				// Turns the projectile about Y according to direction: 1→90, 2→270, 3→180, 4→0.
				spellFlyGO.transform.Rotate(0f, RuntimeServices.UnboxSingle((_directionTarget != 1) ? ((_directionTarget != 2) ? ((_directionTarget != 3) ? ((_directionTarget != 4) ? (object)string.Empty : 0) : 180) : 270) : 90), 0f);
				Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", spellFlyGO }));
				// The depth of 50 allows at most 50 course corrections before the final flight is
				// forced.
				StartCoroutine(go_fire_effects(spellFlyGO, 50, _aiCurrentTarget, _directionTarget));
			}
			else
			{
				// spellFlyGO is still null here, so the helper skips all effects and only resets
				// this direction's cooldown flags. Without this call the direction would never
				// re-arm.
				destroyFireballSpellGO(spellFlyGO, _directionTarget);
			}
		}
		else
		{
			destroyFireballSpellGO(spellFlyGO, _directionTarget);
		}
	}

	/// <summary>
	/// Steers the projectile onto a moving target. Each step stops the current tween, measures the
	/// distance, and aims at where the target will be at arrival. It restarts itself with depth-1
	/// until the projectile is within explosion_fireDistance or depth reaches 0, then makes the
	/// final flight and applies the hit.
	/// </summary>
	private IEnumerator go_fire_effects(GameObject spellFlyGO, int depth, GameObject _aiCurrentTarget, int _directionTarget)
	{
		float npcGoDistanceWhileFireBallFly = default(float);
		float fireDistance = default(float);
		if (_aiCurrentTarget != null)
		{
			GameObject hitpoint = Global.TraverseHierarchy(_aiCurrentTarget.transform, "HITPOINT");
			// Stops the previous flight tween so it does not fight the new MoveTo.
			iTween.Stop(spellFlyGO);
			fireDistance = Vector3.Distance(hitpoint.transform.position, spellFlyGO.transform.position);
			if (!(fireDistance <= explosion_fireDistance) && depth > 0)
			{
				// Example: a distance of 30 at speed 100 gives 0.3 s. With walkSpeed 2 the lead is
				// 0.6, and it becomes -0.6 on x if the target is going forward. The lead is added
				// only while the target is moving.
				float someTime = fireDistance * 1f / (fireBallSpeed * 1f);
				npcGoDistanceWhileFireBallFly = someTime * ((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).walkSpeed * 1f;
				if (((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).isForwardGoing)
				{
					npcGoDistanceWhileFireBallFly *= -1f;
				}
				Hash flyArgs = new Hash();
				flyArgs.Add("x", hitpoint.transform.position.x + ((!((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).isMoving) ? 0 : npcGoDistanceWhileFireBallFly));
				flyArgs.Add("y", hitpoint.transform.position.y);
				flyArgs.Add("z", hitpoint.transform.position.z);
				flyArgs.Add("time", someTime);
				flyArgs.Add("delay", 0);
				flyArgs.Add("easetype", "linear");
				iTween.MoveTo(spellFlyGO, flyArgs);
				// Waits only two thirds of the flight time (0.2 s in the example) before
				// correcting again, so the course is updated before the target can drift far.
				yield return new WaitForSeconds(someTime / 1.5f);
				StartCoroutine(go_fire_effects(spellFlyGO, depth - 1, _aiCurrentTarget, _directionTarget));
			}
			else if (_aiCurrentTarget != null)
			{
				iTween.Stop(spellFlyGO);
				fireDistance = Vector3.Distance(hitpoint.transform.position, spellFlyGO.transform.position);
				// Same lead calculation as above, but the projectile flies the full time with no
				// further correction.
				npcGoDistanceWhileFireBallFly = fireDistance * 1f / (fireBallSpeed * 1f) * ((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).walkSpeed * 1f;
				if (((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).isForwardGoing)
				{
					npcGoDistanceWhileFireBallFly *= -1f;
				}
				Hash finalFlyArgs = new Hash();
				finalFlyArgs.Add("x", hitpoint.transform.position.x + ((!((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).isMoving) ? 0 : npcGoDistanceWhileFireBallFly));
				finalFlyArgs.Add("y", hitpoint.transform.position.y);
				finalFlyArgs.Add("z", hitpoint.transform.position.z);
				finalFlyArgs.Add("time", fireDistance * 1f / (fireBallSpeed * 1f));
				finalFlyArgs.Add("delay", 0);
				finalFlyArgs.Add("easetype", "linear");
				iTween.MoveTo(spellFlyGO, finalFlyArgs);
				// Waits the full flight time, so the hit lands when the tween arrives.
				yield return new WaitForSeconds(fireDistance * 1f / (fireBallSpeed * 1f));
				if (_aiCurrentTarget != null)
				{
					Global._playSound(gameObject, "tower_machinegun_hit");
					GameObject spellBumGO = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_machinegun_explosion"), new Vector3(_aiCurrentTarget.transform.position.x, _aiCurrentTarget.transform.position.y + 0.4f, _aiCurrentTarget.transform.position.z), Quaternion.identity);
					Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", spellBumGO }));
					// Damage is a random value between damage_MIN and damage_MAX, floored. It is
					// then passed through the call-to-arms, radar tower and paralysis modifiers,
					// in that order.
					int damage = Mathf.FloorToInt(UnityEngine.Random.Range(((s_CardParams)GetComponent(typeof(s_CardParams))).damage_MIN, ((s_CardParams)GetComponent(typeof(s_CardParams))).damage_MAX));
					damage = Global.increaseDamageForSpellCallToArms(damage);
					damage = Global.increaseDamageFromRadarTower(damage);
					damage = Global.increaseDamageFromParalizing(_aiCurrentTarget, damage);
					// The crit result uses the target's life before this hit is taken off.
					bool isCrit = Global._calculateCritHit(((s_CardParams)GetComponent(typeof(s_CardParams)))._chanceForCritToHealthNpc, ((s_CardParams)GetComponent(typeof(s_CardParams)))._chanceForCritToIllNpc, ((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR, ((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_MAX);
					((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR -= damage;
					Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new UnityScript.Lang.Array(new object[] { isCrit, _aiCurrentTarget }));
					// The projectile is cleared, and the direction re-armed, at the moment of the
					// hit, before the one-second wait for the explosion effect.
					destroyFireballSpellGOFast(spellFlyGO, _directionTarget);
					// After one second the explosion's emitters are switched off, and the object
					// is left to the delayed destroyer five seconds later.
					yield return new WaitForSeconds(1);
					if (spellBumGO != null)
					{
						Global.TurnOffEmittersHierarchy(spellBumGO.transform);
					}
					if (spellBumGO != null)
					{
						Global.WaiterDestroyer(spellBumGO, 5);
					}
				}
				else
				{
					destroyFireballSpellGOFast(spellFlyGO, _directionTarget);
				}
			}
			else
			{
				destroyFireballSpellGOFast(spellFlyGO, _directionTarget);
			}
		}
		else
		{
			destroyFireballSpellGOFast(spellFlyGO, _directionTarget);
		}
	}

	/// <summary>
	/// Fades out a projectile (emitters off, trail hidden, destroyed after 5 s). Then it restarts
	/// this direction's cooldown and marks the shot finished, so Update can re-arm it. A null
	/// projectile skips the visuals but still resets the flags. Its FX_MachinegunTrail child is
	/// looked up by name.
	/// </summary>
	private void destroyFireballSpellGO(GameObject spellFlyGO, int _directionTarget)
	{
		if (spellFlyGO != null)
		{
			Global.TurnOffEmittersHierarchy(spellFlyGO.transform);
		}
		if (spellFlyGO != null)
		{
			Global.setGameObjectInvisible(spellFlyGO.transform.Find("FX_MachinegunTrail").gameObject);
		}
		if (spellFlyGO != null)
		{
			Global.WaiterDestroyer(spellFlyGO, 5);
		}
		if (_directionTarget == 1)
		{
			creatureCanAttackTime_FORWARD = Time.time;
			_isCurrentAttackForTargetFinal_FORWARD = true;
		}
		else if (_directionTarget == 2)
		{
			creatureCanAttackTime_BACKWARD = Time.time;
			_isCurrentAttackForTargetFinal_BACKWARD = true;
		}
		else if (_directionTarget == 3)
		{
			creatureCanAttackTime_DOWN = Time.time;
			_isCurrentAttackForTargetFinal_DOWN = true;
		}
		else if (_directionTarget == 4)
		{
			creatureCanAttackTime_UP = Time.time;
			_isCurrentAttackForTargetFinal_UP = true;
		}
	}

	/// <summary>
	/// Same as destroyFireballSpellGO, except the projectile is destroyed after 0.3 s instead of 5
	/// s. go_fire_effects uses this version for every ending.
	/// </summary>
	private void destroyFireballSpellGOFast(GameObject spellFlyGO, int _directionTarget)
	{
		if (spellFlyGO != null)
		{
			Global.TurnOffEmittersHierarchy(spellFlyGO.transform);
		}
		if (spellFlyGO != null)
		{
			Global.setGameObjectInvisible(spellFlyGO.transform.Find("FX_MachinegunTrail").gameObject);
		}
		if (spellFlyGO != null)
		{
			Global.WaiterDestroyer(spellFlyGO, 0.3f);
		}
		if (_directionTarget == 1)
		{
			creatureCanAttackTime_FORWARD = Time.time;
			_isCurrentAttackForTargetFinal_FORWARD = true;
		}
		else if (_directionTarget == 2)
		{
			creatureCanAttackTime_BACKWARD = Time.time;
			_isCurrentAttackForTargetFinal_BACKWARD = true;
		}
		else if (_directionTarget == 3)
		{
			creatureCanAttackTime_DOWN = Time.time;
			_isCurrentAttackForTargetFinal_DOWN = true;
		}
		else if (_directionTarget == 4)
		{
			creatureCanAttackTime_UP = Time.time;
			_isCurrentAttackForTargetFinal_UP = true;
		}
	}

	/// <summary>
	/// Spawns the magic barrier effect at the tower and pushes it onto the shared
	/// Global._commonSpellMagicbarrierEffs collection.
	/// </summary>
	public virtual void s_AI_tower_ConcreteBunker_SPELL_spellmagicalbarrier()
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellmagicalbarrier"), base.transform.position, Quaternion.identity);
		Global._commonSpellMagicbarrierEffs.Push(gameObject);
	}

	/// <summary>
	/// Spawns the call-to-arms effect 4.5 units above the tower and pushes it onto
	/// Global._commonSpellCalltoarmsEffs.
	/// </summary>
	public virtual void s_AI_tower_ConcreteBunker_SPELL_spellcalltoarms()
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellcalltoarms"), base.transform.position, Quaternion.identity);
		gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 4.5f, gameObject.transform.position.z);
		Global._commonSpellCalltoarmsEffs.Push(gameObject);
	}

	/// <summary>
	/// Knocks a living tower down by setting its life to -10, and also the palisade object's life
	/// when isPaling is set. Nothing is removed here; Update's 0.2 s life check then starts
	/// getToDeath.
	/// </summary>
	public virtual void s_AI_tower_ConcreteBunker_command_BrakeBuilding()
	{
		if (!((s_CardParams)GetComponent(typeof(s_CardParams))).isDead)
		{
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
	}

	public virtual void Main()
	{
	}
}
