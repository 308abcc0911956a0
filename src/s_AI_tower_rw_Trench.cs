/*
 * Watches a trench card's health every 0.1 s. When it reaches 0 or below, the card reports its
 * death, plays the crash sound and clears isPaling on the card stored in Global._towers under the
 * same row_cell key. The object is then destroyed after its death animation.
 */
using UnityEngine;
using System.Collections;




[System.Serializable]
public class s_AI_tower_rw_Trench : MonoBehaviour
{
	private float deathCheckTime;
		
	//********************************************
	public s_AI_tower_rw_Trench()
	{
	}
		
	//********************************************
	public virtual void Start()
	{
		deathCheckTime = Time.time;
	}
		
	//********************************************
	public virtual void Update()
	{
		if (((s_CardParams)(object)GetComponent(typeof(s_CardParams))).isDead)
			{
			return;
			}
		

		if (Time.time - deathCheckTime > 0.1f)
			{
			if (((s_CardParams)(object)GetComponent(typeof(s_CardParams))).life_CUR <= 0)
				{
				// getToDeath sets isDead synchronously, so the guard at the top of Update keeps it
				// from running twice.
				getToDeath();
				}
			

			deathCheckTime = Time.time;
			}
		
	}
		
	//********************************************
	private void  getToDeath()
	{
		Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", ((s_CardParams)(object)GetComponent(typeof(s_CardParams))).label);
		((s_CardParams)(object)GetComponent(typeof(s_CardParams))).isDead = true;
			
		Global._playSound(gameObject, "tower_trench_crash");
			
		// Looks up the object stored under this card's row_cell key. Its isPaling flag is what the
		// towers' BrakeBuilding methods check before they also damage palingGO.
		GameObject NEW_trenchGO = (GameObject)(((Hashtable)Global._towers[((s_CardParams)(object)GetComponent(typeof(s_CardParams))).row + "_" + ((s_CardParams)(object)GetComponent(typeof(s_CardParams))).cell])["go"]);
		((s_CardParams)(object)NEW_trenchGO.GetComponent(typeof(s_CardParams))).isPaling = false;
			
		Global.AnimationDeathWaiterDestroyer(gameObject, 2);
	}
		
	//********************************************
	public virtual void Main()
	{
	}
		
}
