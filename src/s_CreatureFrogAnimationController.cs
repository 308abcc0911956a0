/*
 * Loops the idlefrog clip of the mesh child's Animation. setStart fetches the component, restarts
 * it and enables Update, which then cross-fades to idlefrog every frame while the state is
 * IdleFrog.
 */
using System;
using UnityEngine;

[Serializable]
public class s_CreatureFrogAnimationController : MonoBehaviour
{
	public Animation animationt;
	private bool isAnimationScriptStarted;
	private CreatureFrogLoopAnimations _currentLoopAnimation = CreatureFrogLoopAnimations.None;

	public virtual void setIdleAnimation()
	{
		if (animationt["idlefrog"] != null)
		{
			_currentLoopAnimation = CreatureFrogLoopAnimations.IdleFrog;
		}
	}

	public virtual void setStart()
	{
		animationt = (Animation)gameObject.transform.Find("mesh").GetComponent(typeof(Animation));
		animationt.Stop();
		// If the clip is missing, nothing plays and setIdleAnimation leaves the state at None, so
		// Update never cross-fades.
		if (animationt["idlefrog"] != null)
		{
			animationt["idlefrog"].wrapMode = WrapMode.Loop;
			animationt["idlefrog"].time = UnityEngine.Random.Range(0f, animationt["idlefrog"].length);
			animationt.Play("idlefrog");
		}
		setIdleAnimation();
		isAnimationScriptStarted = true;
	}

	public virtual void Update()
	{
		if (isAnimationScriptStarted && _currentLoopAnimation == CreatureFrogLoopAnimations.IdleFrog)
		{
			animationt.CrossFade("idlefrog");
		}
	}
}
