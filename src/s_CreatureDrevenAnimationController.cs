/*
 * Uses the same two-track scheme as the creature controller, in a smaller form. The base-loop
 * methods for idle, idle-attack and walk only change state, and once setStart has configured the
 * "mesh" child's Animation, Update cross-fades to the named clips every frame. The action methods
 * for cast, attack, hit and short hit are public iterators, so each does nothing until a caller
 * passes it to StartCoroutine. The wait and the reset to None happen inside that same coroutine.
 * There is one "attack" clip with no up/down variants, no jump or destroy action, and no method
 * returns a clip length.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class s_CreatureDrevenAnimationController : MonoBehaviour
{
	/// <summary>
	/// setStart replaces this with the Animation on the "mesh" child.
	/// </summary>
	public Animation animationt;
	/// <summary>
	/// Update does nothing until setStart sets this.
	/// </summary>
	private  bool isAnimationScriptStarted;
	private  CreatureDrevenLoopAnimations _currentLoopAnimation;
	/// <summary>
	/// None means free. Attack, hit and short hit start only from None, and their coroutines set it
	/// back to None.
	/// </summary>
	private  CreatureDrevenAnimations _currentAnimation;
	
	public s_CreatureDrevenAnimationController()
	{
		_currentLoopAnimation = CreatureDrevenLoopAnimations.None;
		_currentAnimation = CreatureDrevenAnimations.None;
	}
	
	/// <summary>
	/// Without an "idle" clip the base state is left unchanged; the other base setters follow the
	/// same rule for their own clips.
	/// </summary>
	public  virtual void setIdleAnimation()
	{
		if (!RuntimeServices.EqualityOperator(animationt["idle"], null))
		{
			_currentLoopAnimation = CreatureDrevenLoopAnimations.Idle;
		}
	}
	
	public  virtual void setIdleAttackAnimation()
	{
		if (!RuntimeServices.EqualityOperator(animationt["idleattack"], null))
		{
			_currentLoopAnimation = CreatureDrevenLoopAnimations.IdleAttack;
		}
	}
	
	public  virtual void setWalkAnimation()
	{
		if (!RuntimeServices.EqualityOperator(animationt["walk"], null))
		{
			_currentLoopAnimation = CreatureDrevenLoopAnimations.Walk;
		}
	}
	
	/// <summary>
	/// Cast may start over any action except Death. After the wait, Death, Hit or Attack are kept
	/// and anything else becomes None.
	/// </summary>
	public  virtual IEnumerator setCastAnimation()
	{
		if (!RuntimeServices.EqualityOperator(animationt["cast"], null) && _currentAnimation != CreatureDrevenAnimations.Death)
		{
			animationt.Rewind("cast");
			_currentAnimation = CreatureDrevenAnimations.Cast;
			yield return new WaitForSeconds(animationt["cast"].length - 0.1f);
			if (_currentAnimation != CreatureDrevenAnimations.Death && _currentAnimation != CreatureDrevenAnimations.Hit && _currentAnimation != CreatureDrevenAnimations.Attack)
			{
				_currentAnimation = CreatureDrevenAnimations.None;
			}
		}
	}
	
	/// <summary>
	/// Starts only from None. Afterward it keeps Death, Hit or Cast, so a cast begun during the
	/// attack is not cut short by this reset.
	/// </summary>
	public  virtual IEnumerator setAttackAnimation()
	{
		if (!RuntimeServices.EqualityOperator(animationt["attack"], null) && _currentAnimation == CreatureDrevenAnimations.None)
		{
			animationt.Rewind("attack");
			_currentAnimation = CreatureDrevenAnimations.Attack;
			yield return new WaitForSeconds(animationt["attack"].length - 0.1f);
			if (_currentAnimation != CreatureDrevenAnimations.Death && _currentAnimation != CreatureDrevenAnimations.Hit && _currentAnimation != CreatureDrevenAnimations.Cast)
			{
				_currentAnimation = CreatureDrevenAnimations.None;
			}
		}
	}
	
	/// <summary>
	/// Starts only from None. Afterward it keeps Death, Attack or Cast.
	/// </summary>
	public  virtual IEnumerator setHitAnimation()
	{
		if (!RuntimeServices.EqualityOperator(animationt["hit"], null) && _currentAnimation == CreatureDrevenAnimations.None)
		{
			animationt.Rewind("hit");
			_currentAnimation = CreatureDrevenAnimations.Hit;
			yield return new WaitForSeconds(animationt["hit"].length - 0.1f);
			if (_currentAnimation != CreatureDrevenAnimations.Death && _currentAnimation != CreatureDrevenAnimations.Attack && _currentAnimation != CreatureDrevenAnimations.Cast)
			{
				_currentAnimation = CreatureDrevenAnimations.None;
			}
		}
	}
	
	public  virtual IEnumerator setHitShortAnimation()
	{
		if (!RuntimeServices.EqualityOperator(animationt["hitshort"], null) && _currentAnimation == CreatureDrevenAnimations.None)
		{
			animationt.Rewind("hitshort");
			_currentAnimation = CreatureDrevenAnimations.HitShort;
			// Uses a 0.07 s margin instead of 0.1 s; Update also fades this clip in over 0.09 s.
			yield return new WaitForSeconds(animationt["hitshort"].length - 0.07f);
			if (_currentAnimation != CreatureDrevenAnimations.Death && _currentAnimation != CreatureDrevenAnimations.Attack && _currentAnimation != CreatureDrevenAnimations.Cast)
			{
				_currentAnimation = CreatureDrevenAnimations.None;
			}
		}
	}
	
	/// <summary>
	/// Clears the action track even from Death. It is the only way out of Death, since every start
	/// method either needs None or excludes Death.
	/// </summary>
	public  virtual void setNoneAnimation()
	{
		_currentAnimation = CreatureDrevenAnimations.None;
	}
	
	/// <summary>
	/// Unlike the other set methods, it does not check that a "death" clip exists.
	/// </summary>
	public  virtual void setDeathAnimation()
	{
		_currentAnimation = CreatureDrevenAnimations.Death;
	}
	
	public  virtual void setStart()
	{
		// Needs a "mesh" child with an Animation component. When a walk clip exists, it also needs
		// an s_NpcParams component on this object for the walk speed.
		animationt = (Animation)gameObject.transform.Find("mesh").GetComponent(typeof(Animation));
		animationt.Stop();
		if (!RuntimeServices.EqualityOperator(animationt["attack"], null))
		{
			animationt["attack"].wrapMode = WrapMode.Once;
		}
		if (!RuntimeServices.EqualityOperator(animationt["cast"], null))
		{
			animationt["cast"].wrapMode = WrapMode.Once;
		}
		if (!RuntimeServices.EqualityOperator(animationt["hit"], null))
		{
			animationt["hit"].wrapMode = WrapMode.Once;
		}
		if (!RuntimeServices.EqualityOperator(animationt["hitshort"], null))
		{
			animationt["hitshort"].wrapMode = WrapMode.Once;
		}
		if (!RuntimeServices.EqualityOperator(animationt["death"], null))
		{
			animationt["death"].wrapMode = WrapMode.ClampForever;
		}
		if (!RuntimeServices.EqualityOperator(animationt["walk"], null))
		{
			animationt["walk"].wrapMode = WrapMode.Loop;
		}
		if (!RuntimeServices.EqualityOperator(animationt["walk"], null))
		{
			animationt["walk"].speed = ((s_NpcParams)GetComponent(typeof(s_NpcParams))).walkAnimationSpeed;
		}
		if (!RuntimeServices.EqualityOperator(animationt["idle"], null))
		{
			animationt["idle"].wrapMode = WrapMode.Loop;
		}
		if (!RuntimeServices.EqualityOperator(animationt["idleattack"], null))
		{
			animationt["idleattack"].wrapMode = WrapMode.Loop;
		}
		if (!RuntimeServices.EqualityOperator(animationt["attack"], null))
		{
			// Action clips go on layer 1, above the layer-0 idle, idle-attack and walk loops.
			animationt["attack"].layer = 1;
		}
		if (!RuntimeServices.EqualityOperator(animationt["cast"], null))
		{
			animationt["cast"].layer = 1;
		}
		if (!RuntimeServices.EqualityOperator(animationt["death"], null))
		{
			animationt["death"].layer = 1;
		}
		if (!RuntimeServices.EqualityOperator(animationt["hit"], null))
		{
			animationt["hit"].layer = 1;
		}
		if (!RuntimeServices.EqualityOperator(animationt["hitshort"], null))
		{
			animationt["hitshort"].layer = 1;
		}
		animationt.Stop();
		if (!RuntimeServices.EqualityOperator(animationt["idle"], null))
		{
			// A random start point keeps creatures started together out of step.
			animationt["idle"].time = UnityEngine.Random.Range(0f, animationt["idle"].length);
		}
		if (!RuntimeServices.EqualityOperator(animationt["idle"], null))
		{
			animationt.Play("idle");
		}
		setIdleAnimation();
		isAnimationScriptStarted = true;
	}
	
	/// <summary>
	/// Example: timeScale 2 gives speed 0.5, keeping clips at their normal real-time pace.
	/// </summary>
	public  virtual void setActualSpeedForAnimations()
	{
		var enumerator = UnityRuntimeServices.GetEnumerator(animationt);
		while (enumerator.MoveNext())
		{
			var current = enumerator.Current;
			if (!(current is AnimationState))
			{
				current = RuntimeServices.Coerce(current, typeof(AnimationState));
			}
			var animationState = (AnimationState)current;
			animationState.speed = 1f/Time.timeScale;
			UnityRuntimeServices.Update(enumerator, animationState);
		}
	}
	
	/// <summary>
	/// Replaces the walk speed taken from s_NpcParams in setStart.
	/// </summary>
	public  virtual void setSpeedForAnimations(float animspeed)
	{
		var enumerator = UnityRuntimeServices.GetEnumerator(animationt);
		while (enumerator.MoveNext())
		{
			var current = enumerator.Current;
			if (!(current is AnimationState))
			{
				current = RuntimeServices.Coerce(current, typeof(AnimationState));
			}
			var animationState = (AnimationState)current;
			animationState.speed = animspeed;
			UnityRuntimeServices.Update(enumerator, animationState);
		}
	}
	
	/// <summary>
	/// Runs every frame: it fades the base loop first, then the action clip; None on a track
	/// requests nothing for it.
	/// </summary>
	public  virtual void Update()
	{
		if (!isAnimationScriptStarted)
		{
			return;
		}
		switch (_currentLoopAnimation)
		{
		case CreatureDrevenLoopAnimations.Walk :
		{
			animationt.CrossFade("walk");
			break;
		}
		case CreatureDrevenLoopAnimations.Idle :
		{
			animationt.CrossFade("idle");
			break;
		}
		case CreatureDrevenLoopAnimations.IdleAttack :
		{
			animationt.CrossFade("idleattack");
			break;
		}
		}
		switch (_currentAnimation)
		{
		case CreatureDrevenAnimations.Attack :
		{
			animationt.CrossFade("attack");
			break;
		}
		case CreatureDrevenAnimations.Cast :
		{
			animationt.CrossFade("cast");
			break;
		}
		case CreatureDrevenAnimations.Hit :
		{
			animationt.CrossFade("hit");
			break;
		}
		case CreatureDrevenAnimations.HitShort :
		{
			// Fades in over 0.09 s instead of the default fade length.
			animationt.CrossFade("hitshort",0.09f);
			break;
		}
		case CreatureDrevenAnimations.Death :
		{
			animationt.CrossFade("death");
			break;
		}
		}
	}
	
	public  virtual void Main()
	{
	}
}
