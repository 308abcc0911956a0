/*
 * Drives the legacy Animation component on the "mesh" child as two layers of state: a looping base
 * clip (idle, walk, run) and a one-shot action clip (jump, attack, hit, destroy, death). setStart
 * must run first; it configures wrap modes, speeds and layers, and until it finishes Update does
 * nothing. The set* methods only change the two state fields, and Update turns them into CrossFade
 * or Play calls on every frame. The coroutines set an action, wait about the clip's length, then
 * return it to None, unless a state they must not override has replaced it meanwhile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class s_CreaturePumpkinAnimationController : MonoBehaviour
{
	public Animation animationt;

	
	/// <summary>
	/// Set true only at the end of setStart, so Update never touches animationt before the
	/// component has been found and configured.
	/// </summary>
	bool isAnimationScriptStarted = false;
	
	/// <summary>
	/// Clip that Update cross-fades for the Walk state; setDestroyAnimation switches it to
	/// "walkafterdestroy", and nothing here switches it back.
	/// </summary>
	string walkanimname = "walk";
	string runanimname = "run";
	
	
	/// <summary>
	/// Base loop state, re-applied by Update on every frame; each setter leaves it unchanged when
	/// its clip is missing.
	/// </summary>
	CreaturePumpkinLoopAnimations _currentLoopAnimation = CreaturePumpkinLoopAnimations.None;
	/// <summary>
	/// One-shot action state, played over the loop; Death is set only by setDeathAnimation, and no
	/// coroutine here clears it.
	/// </summary>
	CreaturePumpkinAnimations _currentAnimation = CreaturePumpkinAnimations.None;
	
	public s_CreaturePumpkinAnimationController () { }
	
	public virtual void setIdleAnimation ()
	{
		if (animationt["idle"] != null)
			_currentLoopAnimation = CreaturePumpkinLoopAnimations.Idle;
	}
	
	public virtual void setIdleAttackAnimation ()
	{
		if (animationt["idleattack"] != null)
			_currentLoopAnimation = CreaturePumpkinLoopAnimations.IdleAttack;
	}
	
	public virtual void setWalkAnimation ()
	{
		if (animationt[walkanimname] != null)
			_currentLoopAnimation = CreaturePumpkinLoopAnimations.Walk;
	}
	
	public virtual void setRunAnimation ()
	{
		if (animationt[runanimname] != null)
			_currentLoopAnimation = CreaturePumpkinLoopAnimations.Run;
	}
	
	/// <summary>
	/// Rewind restarts the clip even if it is already playing. The wait is 0.1 s shorter than the
	/// clip, so for a 1.0 s clip the state returns to None after 0.9 s, just before the Once clip
	/// ends; only Death blocks that reset. Jump has no None check, so it can replace any running
	/// action.
	/// </summary>
	public virtual IEnumerator setJumpAnimation ()
	{
		if (animationt["jump"] != null)
		{
			animationt.Rewind("jump");
			
			_currentAnimation = CreaturePumpkinAnimations.Jump;
			
			yield return new WaitForSeconds(animationt["jump"].length - 0.1f);
			
			if (_currentAnimation != CreaturePumpkinAnimations.Death)
			_currentAnimation = CreaturePumpkinAnimations.None;
		}
	}
	
	public virtual IEnumerator setAttackAnimation ()
	{
		// For label "ozmonkey" an attack restarts even over another action; other labels start one
		// only from None. After the wait the state is reset only if Death, Destroy, Hit or Jump
		// has not taken over, so those keep playing.
		if (animationt["attack"] != null)
			if (((s_NpcParams)GetComponent(typeof(s_NpcParams))).label == "ozmonkey" || (((s_NpcParams)GetComponent(typeof(s_NpcParams))).label != "ozmonkey" && _currentAnimation == CreaturePumpkinAnimations.None))
		{
			animationt.Rewind("attack");
			
			_currentAnimation = CreaturePumpkinAnimations.Attack;
			
			yield return new WaitForSeconds(animationt["attack"].length - 0.1f);
			
			
			if (_currentAnimation != CreaturePumpkinAnimations.Death && _currentAnimation != CreaturePumpkinAnimations.Destroy && _currentAnimation != CreaturePumpkinAnimations.Hit && _currentAnimation != CreaturePumpkinAnimations.Jump)
			_currentAnimation = CreaturePumpkinAnimations.None;
		}
	}
	
	public virtual IEnumerator setHitAnimation ()
	{
		// Starts only when no action is running, so a hit never interrupts another action. The
		// reset skips Attack and Jump because both can start on top of a hit and must keep their
		// state.
		if (animationt["hit"] != null && _currentAnimation == CreaturePumpkinAnimations.None)
		{
			animationt.Rewind("hit");
			
			_currentAnimation = CreaturePumpkinAnimations.Hit;
			
			yield return new WaitForSeconds(animationt["hit"].length - 0.1f);
			
			if (_currentAnimation != CreaturePumpkinAnimations.Death && _currentAnimation != CreaturePumpkinAnimations.Destroy && _currentAnimation != CreaturePumpkinAnimations.Attack && _currentAnimation != CreaturePumpkinAnimations.Jump)
			_currentAnimation = CreaturePumpkinAnimations.None;
		}
	}
	
	public virtual IEnumerator setHitShortAnimation ()
	{
		if (animationt["hitshort"] != null && _currentAnimation == CreaturePumpkinAnimations.None)
		{
			animationt.Rewind("hitshort");
			
			_currentAnimation = CreaturePumpkinAnimations.HitShort;
			// Waits 0.07 s less than the clip instead of 0.1 s, and Update cross-fades this clip
			// with a shorter 0.09 s fade.
			yield return new WaitForSeconds(animationt["hitshort"].length - 0.07f);
			
			if (_currentAnimation != CreaturePumpkinAnimations.Death && _currentAnimation != CreaturePumpkinAnimations.Destroy && _currentAnimation != CreaturePumpkinAnimations.Attack && _currentAnimation != CreaturePumpkinAnimations.Jump)
			_currentAnimation = CreaturePumpkinAnimations.None;
		}
	}
	
	/// <summary>
	/// Clears any action at once, Death included.
	/// </summary>
	public virtual void setNoneAnimation ()
	{
		_currentAnimation = CreaturePumpkinAnimations.None;
	}
	
	/// <summary>
	/// When isSomeFrezzy &gt; 0, each wait is stretched through Global.addPercentOfNumber with
	/// _icetower_percentslowage. Unfrozen, a 1.1 s clip gives a first wait of 0.7 s, then the hand
	/// is removed, then 0.3 s more, so the state resets after 1.0 s.
	/// </summary>
	public virtual IEnumerator setDestroyAnimation (int isSomeFrezzy)
	{
		if (animationt["destroy"] != null)
		{
			animationt.Rewind("destroy");
			
			_currentAnimation = CreaturePumpkinAnimations.Destroy;
			
			float realanimlength = animationt["destroy"].length - 0.1f;
			
			if (isSomeFrezzy > 0)
				realanimlength = Global.addPercentOfNumber(realanimlength, Global._icetower_percentslowage);
				
			yield return new WaitForSeconds(realanimlength - (isSomeFrezzy <= 0 ? 0.3f : Global.addPercentOfNumber(0.3f, Global._icetower_percentslowage)));
			
			
			// Find runs again for Destroy because the first call only tests that the child exists.
			if (gameObject.transform.Find("mesh/lefthand") != null)
				UnityEngine.Object.Destroy(gameObject.transform.Find("mesh/lefthand").gameObject);
			
			// From here on the Walk state uses this clip for the rest of the object's life.
			walkanimname = "walkafterdestroy";
			
			if (isSomeFrezzy > 0)
				yield return new WaitForSeconds(Global.addPercentOfNumber(0.3f, Global._icetower_percentslowage));
			else
			{
				yield return new WaitForSeconds(0.3f);
				if (isSomeFrezzy > 0)
					yield return new WaitForSeconds(0.3f * Global._icetower_percentslowage * 1f / 100f);
			}
			
			if (_currentAnimation != CreaturePumpkinAnimations.Death)
			_currentAnimation = CreaturePumpkinAnimations.None;
		}
	}
	
	/// <summary>
	/// Death is never reset by the coroutines, and with ClampForever the clip holds its last frame
	/// while Update keeps cross-fading to it.
	/// </summary>
	public virtual void setDeathAnimation ()
	{
		_currentAnimation = CreaturePumpkinAnimations.Death;
	}
	
	
	
	/// <summary>
	/// Actions use Once so they stop after one pass, and loops use Loop. Walk-type clips take their
	/// speed from s_NpcParams.walkAnimationSpeed.
	/// </summary>
	public virtual void setStart ()
	{
		animationt = (Animation)gameObject.transform.Find("mesh").GetComponent(typeof(Animation));
		
		animationt.Stop();
		
		if (animationt["attack"] != null)
			animationt["attack"].wrapMode = WrapMode.Once;
		
		if (animationt["destroy"] != null)
			animationt["destroy"].wrapMode = WrapMode.Once;
		
		if (animationt["hit"] != null)
			animationt["hit"].wrapMode = WrapMode.Once;
		
		if (animationt["hitshort"] != null)
			animationt["hitshort"].wrapMode = WrapMode.Once;
		
		if (animationt["jump"] != null)
			animationt["jump"].wrapMode = WrapMode.Once;
		
		if (animationt["death"] != null)
			animationt["death"].wrapMode = WrapMode.ClampForever;
		
		
		if (animationt["run"] != null)
			animationt["run"].wrapMode = WrapMode.Loop;
		
		if (animationt["run"] != null)
			animationt["run"].speed = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkAnimationSpeed;
		
		if (animationt["walk"] != null)
			animationt["walk"].wrapMode = WrapMode.Loop;
		
		if (animationt["walk"] != null)
			animationt["walk"].speed = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkAnimationSpeed;
		
		if (animationt["walkafterdestroy"] != null)
			animationt["walkafterdestroy"].wrapMode = WrapMode.Loop;
		
		if (animationt["walkafterdestroy"] != null)
			animationt["walkafterdestroy"].speed = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkAnimationSpeed;
		
		
		if (animationt["idle"] != null)
			animationt["idle"].wrapMode = WrapMode.Loop;
		
		if (animationt["idleattack"] != null)
			animationt["idleattack"].wrapMode = WrapMode.Loop;
		
		
		// Layer 1 lets these actions override the layer-0 loop clips while they play.
		if (animationt["attack"] != null)
			animationt["attack"].layer = 1;
		
		if (animationt["death"] != null)
			animationt["death"].layer = 1;
		
		if (animationt["hit"] != null)
			animationt["hit"].layer = 1;
		
		if (animationt["hitshort"] != null)
			animationt["hitshort"].layer = 1;
		
		if (animationt["destroy"] != null)
			animationt["destroy"].layer = 1;
		
		
		animationt.Stop();
		
		
		// A random start time keeps many creatures from idling in step.
		if (animationt["idle"] != null)
			animationt["idle"].time = UnityEngine.Random.Range(0, animationt["idle"].length);
		
		if (animationt["idle"] != null)
			animationt.Play("idle");
		
		setIdleAnimation();
		
		isAnimationScriptStarted = true;
	}
	
	
	/// <summary>
	/// Cancels out Time.timeScale on every clip; with timeScale 2 the speed becomes 0.5, so clips
	/// run at real-time rate.
	/// </summary>
	public virtual void setActualSpeedForAnimations ()
	{
		foreach (AnimationState state in animationt)
		{
			state.speed = 1f / Time.timeScale;
		}
	}
	
	/// <summary>
	/// Overwrites every clip's speed, including the walk and run speeds set in setStart.
	/// </summary>
	public virtual void setSpeedForAnimations (float animspeed)
	{
		foreach (AnimationState state in animationt)
		{
			state.speed = animspeed;
		}
	}
	
	
	// Update is called once per frame
	public virtual void Update ()
	{
		if (!isAnimationScriptStarted) return;
		
		
		if (_currentLoopAnimation == CreaturePumpkinLoopAnimations.Walk)
		{
			animationt.CrossFade(walkanimname);
		}
		else if (_currentLoopAnimation == CreaturePumpkinLoopAnimations.Run)
		{
			
			animationt.CrossFade(runanimname);
		}
		else if (_currentLoopAnimation == CreaturePumpkinLoopAnimations.Idle)
		{
			animationt.CrossFade("idle");
		}
		else if (_currentLoopAnimation == CreaturePumpkinLoopAnimations.IdleAttack)
		{
			animationt.CrossFade("idleattack");
		}
		else
		{
		}
		
		// Jump and Attack use Play and switch at once; the other actions blend in with CrossFade.
		if (_currentAnimation == CreaturePumpkinAnimations.Jump)
		{
			animationt.Play("jump");
		}
		else if (_currentAnimation == CreaturePumpkinAnimations.Attack)
		{
			animationt.Play("attack");
		}
		else if (_currentAnimation == CreaturePumpkinAnimations.Destroy)
		{
			animationt.CrossFade("destroy");
		}
		else if (_currentAnimation == CreaturePumpkinAnimations.Hit)
		{
			animationt.CrossFade("hit");
		}
		else if (_currentAnimation == CreaturePumpkinAnimations.HitShort)
		{
			animationt.CrossFade("hitshort", 0.09f);
		}
		else if (_currentAnimation == CreaturePumpkinAnimations.Death)
		{
			animationt.CrossFade("death");
		}
		else
		{
			
		}
	}
}
