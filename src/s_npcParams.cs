/*
 * Holds per-NPC stats, grid position and status flags that other components read; the animation
 * controller, for example, reads label and walkAnimationSpeed from here. Its one coroutine clears
 * the scared flag after a delay that shrinks as walk speed grows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class s_NpcParams : MonoBehaviour
{
	public string label = "woodsoldier";
	public string name = "build name";
	
	public int armor = 0;
	public int life_CUR = 100;
	public int life_MAX = 100;
	public int damage_MIN = 1;
	public int damage_MAX = 10;
	
	public float walkSpeed = 1;
	public float etalonWalkSpeed = 1;
	public float someFreezeWalkSpeed = 1;
	
	public float walkAnimationSpeed = 0.4f;
	public float etalonWalkAnimationSpeed = 0.4f;
	public float someFreezeWalkAnimationSpeed = 0.4f;
	
	public float speedAttack = 2;
	public float distanceAttack = 3;
	public float distanceSquareAttack = 1;
	
	public int cell = -1;
	public int cellForward = -1;
	public int cellBackward = -1;
	public int row = -1;
	
	public bool isForwardGoing = true;
	
	public bool isMoving;
	public bool isEmerald;
	public bool isDead;
	
	public bool isMadness;
	public bool isPoisoned;
	
	public float xcenteroffset;
	public bool isScared;
	
	public bool isSlept;
	public bool isFrozen;
	public bool isParalized;
	
	public bool isCastedBySomeOne; //is casted by some hero
	
	public bool isCreature;
	public float y_eye_Offset;
	public float hover_Y;
	
	public bool _is_attack_animation_DOWN;//!особый флаг на случай когда аттака с дистанции внезапно изменилась...
	
	
	public float _chanceForCritToHealthNpc = 15f;
	public float _chanceForCritToIllNpc = 30f;
	
	
	/// <summary>
	/// Waits 5.4 / walkSpeed + 0.1 s, so walkSpeed 2 gives 2.8 s, then clears isScared only if the
	/// NPC is still alive. The death check is repeated because the NPC may die during the wait.
	/// </summary>
	public virtual IEnumerator setNpsNotScared ()
	{
		if (this.gameObject != null && !isDead)
		{
			yield return new WaitForSeconds(5.4f / walkSpeed * 1f + 0.1f);
			if (this.gameObject != null && !isDead)
				isScared = false;
		}
	}
}
