/*
 * Drives a radar tower card. switchOnRadar is called from outside; it turns the radar on, pushes
 * one entry onto Global._radarTowerArrayCounter, tints the mesh red and spawns a working effect.
 * Update switches the radar off speedAttack seconds later, popping the counter. After a further
 * activetime seconds it sets _is_canbe_start again and tints the mesh white. Update also polls
 * life every 0.1 s and runs the death coroutine when it reaches 0 or below. The death coroutine
 * pops the counter if the radar was still on, shows the destruction effect and removes the tower
 * from Global._towers.
 */
using UnityEngine;
using System.Collections;




[System.Serializable]
public class s_AI_tower_rw_Radar : MonoBehaviour
{
	private float deathCheckTime;
	private float workRadarTime;
	/// <summary>
	/// True between switchOnRadar and switchOffRadar; it guards the switch-off in Update so the
	/// counter is popped once per activation.
	/// </summary>
	public bool _is_radar_enabled;
	/// <summary>
	/// Starts true, is cleared on switch-on and is set again activetime seconds after the radar
	/// goes off.
	/// </summary>
	public bool _is_canbe_start;
	/// <summary>
	/// Cooldown after switch-off. With speedAttack 5 and activetime 10, the radar is on for 5 s and
	/// ready again 15 s after switch-on.
	/// </summary>
	public float activetime;
	/// <summary>
	/// Effect spawned by the latest switchOnRadar; it is stopped on switch-off or on death.
	/// </summary>
	private GameObject radarWorkEffect;
	
	//********************************************
	public s_AI_tower_rw_Radar()
	{
		_is_canbe_start = true;
		activetime = 10f;
		
	}
	
	//********************************************
	public virtual void Start()
	{
		deathCheckTime = Time.time;
		// Until the first switch-on only the readiness check reads this, and that check does
		// nothing while _is_canbe_start is still true.
		workRadarTime = Time.time;
	}
	
	//********************************************
	public virtual void s_AI_tower_Radar_command_BeginBeAutomaticBoy()
	{
		GetComponent<s_CardAnimationNoBone>().stopAnimation("idle");
	}
	
	//********************************************
	public virtual void s_AI_tower_Radar_command_StopBeAutomaticBoy()
	{
	}
	
	//********************************************
	public virtual void Update()
	{
		if (Global._tutorial_battle_stop)
			{
			return;
			}
		
		if (GetComponent<s_CardParams>().isDead)
			{
			return;
			}
		

		// Health is polled at most every 0.1 s rather than every frame.
		if (Time.time - deathCheckTime > 0.1f)
			{
			if (GetComponent<s_CardParams>().life_CUR <= 0)
				{
				// getToDeath sets isDead before its first yield, so the dead guard above keeps it
				// from being started twice.
				StartCoroutine_Auto(getToDeath());
				}
			
			deathCheckTime = Time.time;
			}
		

		if (Time.time - workRadarTime > GetComponent<s_CardParams>().speedAttack && _is_radar_enabled)
			{
			switchOffRadar();
			}
		

		if (Time.time - workRadarTime > GetComponent<s_CardParams>().speedAttack + activetime && !_is_canbe_start)
			{
			_is_canbe_start = true;
			transform.Find("a_idle/mesh/Rad_1").gameObject.GetComponent<s_SkinnedMeshRendererHoverToon>().selecterColor = Color.white;			
			transform.Find("a_idle/mesh/Rad_2").gameObject.GetComponent<s_SkinnedMeshRendererHoverToon>().selecterColor = Color.white;
			transform.Find("a_idle/mesh/Radar").gameObject.GetComponent<s_SkinnedMeshRendererHoverToon>().selecterColor = Color.white;
			}
		
	}
	
	//********************************************
	public virtual void switchOnRadar()
	{
		if (GetComponent<s_CardParams>().isDead)
			{
			return;
			}
		

		// Restarts both the switch-off timer and the readiness timer, which are measured from
		// workRadarTime.
		workRadarTime = Time.time;
		_is_canbe_start = false;
		_is_radar_enabled = true;
		// One push per activation, matched by a pop in switchOffRadar or, if the tower dies while
		// on, in getToDeath.
		Global._radarTowerArrayCounter.Push(true);
		transform.Find("a_idle/mesh/Rad_1").gameObject.GetComponent<s_SkinnedMeshRendererHoverToon>().selecterColor = Color.red;
		
		transform.Find("a_idle/mesh/Rad_2").gameObject.GetComponent<s_SkinnedMeshRendererHoverToon>().selecterColor = Color.red;
		transform.Find("a_idle/mesh/Radar").gameObject.GetComponent<s_SkinnedMeshRendererHoverToon>().selecterColor = Color.red;
		
		GetComponent<s_CardAnimationNoBone>().setAnimation("idle");
		
		Global._playSound(gameObject, "tower_radar_shot");
		
		radarWorkEffect = ((GameObject)Object.Instantiate(Global.gass.Load("spells_Radar"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 3.5f, gameObject.transform.position.z), Quaternion.identity));
		Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[]{ "newbattleeffects", radarWorkEffect }));
	}
	
	//********************************************
	public virtual void switchOffRadar()
	{
		if (radarWorkEffect != null)
			{
			Global.TurnOffEmittersHierarchy(radarWorkEffect.transform);
			}
		

		if (radarWorkEffect != null)
			{
			Global.WaiterDestroyer(radarWorkEffect, 0.5f);
			}
		

		_is_radar_enabled = false;
		
		// The length check keeps Pop from running on an empty counter.
		if (Global._radarTowerArrayCounter.length > 0)
			{
			Global._radarTowerArrayCounter.Pop();
			}
		

		GetComponent<s_CardAnimationNoBone>().stopAnimation("idle");
	}
	
	//********************************************
	private IEnumerator getToDeath()
	{
		Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", GetComponent<s_CardParams>().label);
		
		if (radarWorkEffect != null)
			{
			Global.TurnOffEmittersHierarchy(radarWorkEffect.transform);
			}
		

		if (radarWorkEffect != null)
			{
			Global.WaiterDestroyer(radarWorkEffect, 0.5f);
			}
		

		GetComponent<s_CardParams>().isDead = true;

		if (_is_radar_enabled)
			{
			if (Global._radarTowerArrayCounter.length > 0)
				{
				Global._radarTowerArrayCounter.Pop();
				}
			}
		

		

		
		Global._playSound(gameObject, "tower_destruction");
		GameObject spellDeathGO = ((GameObject)Object.Instantiate(Global.gass.Load("spells_towers_destroy"), new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z), Quaternion.identity));
		// Waits the value returned for the death animation plus one second before removing the
		// tower and its effect.
		yield return new WaitForSeconds(GetComponent<s_CardAnimationNoBone>().setAnimation("death") + 1);
		
		Object.Destroy(gameObject);
		
		if (spellDeathGO != null)
			{
			Object.Destroy(spellDeathGO);
			}
		

		// Destroy is deferred to the end of the frame, so the card's row and cell can still be
		// read to build the row_cell key.
		Global._towers.Remove(GetComponent<s_CardParams>().row + "_" + GetComponent<s_CardParams>().cell);
	}
	
	//********************************************
	public virtual void s_AI_tower_Radar_command_BrakeBuilding()
	{
		if (!GetComponent<s_CardParams>().isDead)
			{
			if (GetComponent<s_CardParams>().isPaling)
				{
				GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>().life_CUR = -10;
				GetComponent<s_CardParams>().life_CUR = -10;
				}
			else
				{
				GetComponent<s_CardParams>().life_CUR = -10;
				}
			}
		
	}
	
	//********************************************
	public virtual void Main()
	{
	}
	
}
