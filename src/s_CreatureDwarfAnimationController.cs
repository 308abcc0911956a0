/*
 * Plays a looping idle clip on the Animation of the child named mesh. setStart must run first,
 * because it assigns animationt and sets the flag without which Update does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class s_CreatureDwarfAnimationController : MonoBehaviour
{
	public Animation animationt;
	private bool isAnimationScriptStarted;
	private CreatureDwarfLoopAnimations _currentLoopAnimation = CreatureDwarfLoopAnimations.None;

	public virtual void setIdleAnimation()
	{
		if (animationt["idle"] != null)
		{
			_currentLoopAnimation = CreatureDwarfLoopAnimations.Idle;
		}
	}

	public virtual void setStart()
	{
		animationt = (Animation)gameObject.transform.Find("mesh").GetComponent(typeof(Animation));
		animationt.Stop();
		if (animationt["idle"] != null)
		{
			animationt["idle"].wrapMode = WrapMode.Loop;
			// A random start point, such as 1.2 s into a 3 s clip, keeps several creatures from
			// idling in step.
			animationt["idle"].time = UnityEngine.Random.Range(0f, animationt["idle"].length);
			animationt.Play("idle");
		}
		setIdleAnimation();
		isAnimationScriptStarted = true;
	}

	public virtual void Update()
	{
		if (isAnimationScriptStarted && _currentLoopAnimation == CreatureDwarfLoopAnimations.Idle)
		{
			animationt.CrossFade("idle");
		}
	}
}
