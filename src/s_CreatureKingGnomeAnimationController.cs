/*
 * Starts the idle clip on the child mesh's Animation in setStart, then keeps cross-fading to it
 * from Update once started.
 */
using System;
using UnityEngine;

[Serializable]
public class s_CreatureKingGnomeAnimationController : MonoBehaviour
{
	public Animation animationt;
	private bool isAnimationScriptStarted;
	private CreatureKingGnomeLoopAnimations _currentLoopAnimation = CreatureKingGnomeLoopAnimations.None;

	public virtual void setIdleAnimation()
	{
		if (animationt["idle"] != null)
		{
			_currentLoopAnimation = CreatureKingGnomeLoopAnimations.Idle;
		}
	}

	public virtual void setStart()
	{
		// The object needs a direct child named mesh with an Animation, since Transform.Find
		// returns null otherwise and this line throws.
		animationt = (Animation)gameObject.transform.Find("mesh").GetComponent(typeof(Animation));
		animationt.Stop();
		if (animationt["idle"] != null)
		{
			animationt["idle"].wrapMode = WrapMode.Loop;
			animationt["idle"].time = UnityEngine.Random.Range(0f, animationt["idle"].length);
			animationt.Play("idle");
		}
		setIdleAnimation();
		isAnimationScriptStarted = true;
	}

	public virtual void Update()
	{
		if (isAnimationScriptStarted && _currentLoopAnimation == CreatureKingGnomeLoopAnimations.Idle)
		{
			animationt.CrossFade("idle");
		}
	}
}
