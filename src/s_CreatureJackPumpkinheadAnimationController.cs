/*
 * Runs the idle loop for the mesh child's Animation. Call setStart before relying on Update, since
 * until then isAnimationScriptStarted is false and animationt may be unset.
 */
using System;
using UnityEngine;

[Serializable]
public class s_CreatureJackPumpkinheadAnimationController : MonoBehaviour
{
	public Animation animationt;
	private bool isAnimationScriptStarted;
	private CreatureJackPumpkinheadLoopAnimations _currentLoopAnimation = CreatureJackPumpkinheadLoopAnimations.None;

	public virtual void setIdleAnimation()
	{
		if (animationt["idle"] != null)
		{
			_currentLoopAnimation = CreatureJackPumpkinheadLoopAnimations.Idle;
		}
	}

	public virtual void setStart()
	{
		animationt = (Animation)gameObject.transform.Find("mesh").GetComponent(typeof(Animation));
		animationt.Stop();
		if (animationt["idle"] != null)
		{
			animationt["idle"].wrapMode = WrapMode.Loop;
			// Each instance starts at a random time in the clip, anywhere from 0 to 2 s of a 2 s
			// clip, so identical creatures don't move together.
			animationt["idle"].time = UnityEngine.Random.Range(0f, animationt["idle"].length);
			animationt.Play("idle");
		}
		setIdleAnimation();
		isAnimationScriptStarted = true;
	}

	public virtual void Update()
	{
		if (isAnimationScriptStarted && _currentLoopAnimation == CreatureJackPumpkinheadLoopAnimations.Idle)
		{
			animationt.CrossFade("idle");
		}
	}
}
