/*
 * Drives a creature's legacy Animation component as two separate tracks. The first is a looping
 * base clip such as idle, walk or an idle-attack variant. The second is a one-shot action clip
 * such as jump, attack, hit, cast, destroy or death, which the set methods start and coroutines
 * later clear. setStart must run first, either from Start when _isAutoStartScriptOnPrefab is set
 * or from outside; it finds the "mesh" child's Animation, sets wrap modes and layers, and starts
 * idle. After that, Update cross-fades every frame to whatever the two state fields name, so
 * callers change state rather than playing clips. Most set methods return the chosen clip's length
 * in seconds, or 0 when the clip is missing or the request is refused.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;

[Serializable]
public class s_CreatureAnimationController : MonoBehaviour
{
	/// <summary>
	/// setStart overwrites this with the Animation on the "mesh" child, so a value assigned
	/// beforehand does not survive setStart.
	/// </summary>
	public Animation animationt;
	/// <summary>
	/// Stays false until setStart finishes, and Update does nothing before then.
	/// </summary>
	private  bool isAnimationScriptStarted;
	/// <summary>
	/// Picks the "down" or "up" clip variant in getRightAnimationName. Only setAttackAnimation
	/// changes it, so setIdleAttackAnimation follows the direction of the most recent attack, or
	/// "down" before any attack.
	/// </summary>
	private  bool _isDownAttack;
	/// <summary>
	/// Attack clip name resolved by setAttackAnimation, read by Update and
	/// setAttackAnimation_finish while the Attack state lasts.
	/// </summary>
	private  string _animname;
	private  string _idleAttackAnimname;
	/// <summary>
	/// When set, Start calls setStart itself, and setStart leaves the walk speed as it is instead
	/// of reading it from s_NpcParams.
	/// </summary>
	public  bool _isAutoStartScriptOnPrefab;
	/// <summary>
	/// Base-track state that Update maps to a looping clip; None makes Update request no base clip.
	/// </summary>
	private  CreatureLoopAnimations _currentLoopAnimation;
	/// <summary>
	/// Action-track state. None means the track is free: attack, attack-fire, hit and short hit
	/// start only from None, and the finish coroutines return it to None.
	/// </summary>
	private  CreatureAnimations _currentAnimation;
	
	public s_CreatureAnimationController()
	{
		_isDownAttack = true;
		_animname = string.Empty;
		_idleAttackAnimname = string.Empty;
		_currentLoopAnimation = CreatureLoopAnimations.None;
		_currentAnimation = CreatureAnimations.None;
	}
	
	public  virtual void Start()
	{
		if (_isAutoStartScriptOnPrefab)
		{
			setStart();
		}
	}
	
	/// <summary>
	/// Finds the existing variant of a clip family, preferring the direction in _isDownAttack, then
	/// the other direction, then the bare name. For "attack" with _isDownAttack true it tries
	/// "attackdown", "attackup", then "attack". The last check returns an empty string when none
	/// exists, and callers treat that as no clip.
	/// </summary>
	private  string getRightAnimationName(string @base)
	{
		var result = string.Empty;
		if (!RuntimeServices.EqualityOperator(animationt[@base + (_isDownAttack? "down" : "up")], null))
		{
			result = @base + (_isDownAttack? "down" : "up");
		}
		else if (!RuntimeServices.EqualityOperator(animationt[@base + (_isDownAttack? "up" : "down")], null))
		{
			result = @base + (_isDownAttack? "up" : "down");
		}
		else if (!RuntimeServices.EqualityOperator(animationt[@base], null))
		{
			result = @base;
		}
		else
		{
			result = @base + "up";
		}
		return RuntimeServices.EqualityOperator(animationt[result], null)? string.Empty : result;
	}
	
	/// <summary>
	/// The base track switches to idle on the next Update, and the return is the idle length.
	/// Without an "idle" clip the base state is left unchanged and 0 is returned.
	/// </summary>
	public  virtual float setIdleAnimation()
	{
		var num = default(float);
		if (!RuntimeServices.EqualityOperator(animationt["idle"], null))
		{
			_currentLoopAnimation = CreatureLoopAnimations.Idle;
			num = animationt["idle"].length;
		}
		else
		{
			num = 0;
		}
		return num;
	}
	
	public  virtual float setIdleAttackFiredAnimation()
	{
		var num = default(float);
		if (!RuntimeServices.EqualityOperator(animationt["idleattackfire"], null))
		{
			_currentLoopAnimation = CreatureLoopAnimations.IdleAttackFired;
			num = animationt["idleattackfire"].length;
		}
		else
		{
			num = 0;
		}
		return num;
	}
	
	/// <summary>
	/// Falls back to idle when no idle-attack variant exists, so the return is then the idle length
	/// or 0.
	/// </summary>
	public  virtual float setIdleAttackAnimation()
	{
		s_CreatureAnimationController script = this;
		var text = script.getRightAnimationName("idleattack");
		var num = default(float);
		if (text != string.Empty)
		{
			// Kept apart from the attack clip name, so starting an attack later keeps the
			// idle-attack name that Update cross-fades to.
			_idleAttackAnimname = text;
			_currentLoopAnimation = CreatureLoopAnimations.IdleAttack;
			num = animationt[_idleAttackAnimname].length;
		}
		else
		{
			num = setIdleAnimation();
		}
		return num;
	}
	
	public  virtual float setWalkAnimation()
	{
		var num = default(float);
		if (!RuntimeServices.EqualityOperator(animationt["walk"], null))
		{
			_currentLoopAnimation = CreatureLoopAnimations.Walk;
			num = animationt["walk"].length;
		}
		else
		{
			num = 0;
		}
		return num;
	}
	
	/// <summary>
	/// There is no separate run clip; running uses the walk loop.
	/// </summary>
	public  virtual float setRunAnimation()
	{
		return setWalkAnimation();
	}
	
	/// <summary>
	/// Jump may interrupt any action except Death, while attack and hit need a free track. Without
	/// a "jump" clip it switches the base track to walk and returns the walk length instead.
	/// </summary>
	public  virtual float setJumpAnimation()
	{
		s_CreatureAnimationController script = this;
		var result = default(float);
		if (!RuntimeServices.EqualityOperator(animationt["jump"], null))
		{
			if (_currentAnimation != CreatureAnimations.Death)
			{
				// Sets the clip back to time zero so the cross-fade in Update starts it from the
				// beginning.
				animationt.Rewind("jump");
				_currentAnimation = CreatureAnimations.Jump;
				StartCoroutine_Auto(script.setJumpAnimation_finish());
				result = animationt["jump"].length;
			}
			else
			{
				result = 0;
			}
		}
		else
		{
			result = setWalkAnimation();
		}
		return result;
	}
	
	private  IEnumerator setJumpAnimation_finish()
	{
		// Ends the Jump state 0.1 s before the clip finishes. Death, Hit or Attack are kept if one
		// holds the state at that moment; any other value, including a Jump restarted in the
		// meantime, becomes None.
		yield return new WaitForSeconds(animationt["jump"].length - 0.1f);
		if (_currentAnimation != CreatureAnimations.Death && _currentAnimation != CreatureAnimations.Hit && _currentAnimation != CreatureAnimations.Attack)
		{
			_currentAnimation = CreatureAnimations.None;
		}
	}
	
	/// <summary>
	/// Picks an attack direction at random and reports it to s_NpcParams. The attack starts only
	/// when the action track is free; the method returns 0 when no attack clip exists or another
	/// action is running.
	/// </summary>
	public  virtual float setAttackAnimation()
	{
		s_CreatureAnimationController script = this;
		s_CreatureAnimationController script2 = this;
		var num = default(int);
		// Range(0, 100) yields 0 to 99. The 49 values 51..99 give "up" and the 51 values 0..50
		// give "down".
		if (UnityEngine.Random.Range(0, 100) > 50)
		{
			num = 0;
		}
		else
		{
			num = 1;
		}
		script2._isDownAttack = num != 0;
		var text = script.getRightAnimationName("attack");
		var num2 = default(float);
		if (text != string.Empty)
		{
			// The s_NpcParams flag is written before the None check, so it changes even when the
			// attack is refused. A bare "attack" clip counts as not down.
			if (text == "attackdown")
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams)))._is_attack_animation_DOWN = true;
			}
			else
			{
				((s_NpcParams)GetComponent(typeof(s_NpcParams)))._is_attack_animation_DOWN = false;
			}
			// A refused attack leaves _animname at the previous attack, which a running finish
			// coroutine may still be measuring.
			if (_currentAnimation == CreatureAnimations.None)
			{
				_animname = text;
				animationt.Rewind(_animname);
				_currentAnimation = CreatureAnimations.Attack;
				StartCoroutine_Auto(script.setAttackAnimation_finish());
				num2 = animationt[_animname].length;
			}
		}
		return num2;
	}
	
	private  IEnumerator setAttackAnimation_finish()
	{
		// Uses _animname, so it waits on the variant this attack resolved to. Death or Hit are
		// kept; any other state is cleared.
		yield return new WaitForSeconds(animationt[_animname].length - 0.1f);
		if (_currentAnimation != CreatureAnimations.Death && _currentAnimation != CreatureAnimations.Hit)
		{
			_currentAnimation = CreatureAnimations.None;
		}
	}
	
	/// <summary>
	/// Needs an "attackfire" clip and a free action track, and returns 0 otherwise.
	/// </summary>
	public  virtual float setAttackFiredAnimation()
	{
		s_CreatureAnimationController script = this;
		var result = default(float);
		if (!RuntimeServices.EqualityOperator(animationt["attackfire"], null) && _currentAnimation == CreatureAnimations.None)
		{
			animationt.Rewind("attackfire");
			_currentAnimation = CreatureAnimations.AttackFired;
			StartCoroutine_Auto(script.setAttackFiredAnimation_finish());
			result = animationt["attackfire"].length;
		}
		else
		{
			result = 0;
		}
		return result;
	}
	
	private  IEnumerator setAttackFiredAnimation_finish()
	{
		yield return new WaitForSeconds(animationt["attackfire"].length - 0.1f);
		if (_currentAnimation != CreatureAnimations.Death && _currentAnimation != CreatureAnimations.Hit)
		{
			_currentAnimation = CreatureAnimations.None;
		}
	}
	
	/// <summary>
	/// An iterator: nothing happens until a caller runs it with StartCoroutine. Cast may start over
	/// any action except Death. When it ends, Death, Hit or Attack are kept and anything else
	/// becomes None.
	/// </summary>
	public  virtual IEnumerator setCastAnimation()
	{
		if (!RuntimeServices.EqualityOperator(animationt["cast"], null) && _currentAnimation != CreatureAnimations.Death)
		{
			animationt.Rewind("cast");
			_currentAnimation = CreatureAnimations.Cast;
			yield return new WaitForSeconds(animationt["cast"].length - 0.1f);
			if (_currentAnimation != CreatureAnimations.Death && _currentAnimation != CreatureAnimations.Hit && _currentAnimation != CreatureAnimations.Attack)
			{
				_currentAnimation = CreatureAnimations.None;
			}
		}
	}
	
	public  virtual float setHitAnimation()
	{
		s_CreatureAnimationController script = this;
		var result = default(float);
		// A hit is refused while any action, including another hit, is running.
		if (!RuntimeServices.EqualityOperator(animationt["hit"], null) && _currentAnimation == CreatureAnimations.None)
		{
			animationt.Rewind("hit");
			_currentAnimation = CreatureAnimations.Hit;
			StartCoroutine_Auto(script.setHitAnimation_finish());
			result = animationt["hit"].length;
		}
		else
		{
			result = 0;
		}
		return result;
	}
	
	private  IEnumerator setHitAnimation_finish()
	{
		yield return new WaitForSeconds(animationt["hit"].length - 0.1f);
		if (_currentAnimation != CreatureAnimations.Death && _currentAnimation != CreatureAnimations.Attack)
		{
			_currentAnimation = CreatureAnimations.None;
		}
	}
	
	/// <summary>
	/// Falls back to the full hit only when no "hitshort" clip exists. If the clip exists but
	/// another action is running, it returns 0 without falling back.
	/// </summary>
	public  virtual float setHitShortAnimation()
	{
		s_CreatureAnimationController script = this;
		var result = default(float);
		if (!RuntimeServices.EqualityOperator(animationt["hitshort"], null))
		{
			if (_currentAnimation == CreatureAnimations.None)
			{
				animationt.Rewind("hitshort");
				_currentAnimation = CreatureAnimations.HitShort;
				StartCoroutine_Auto(script.setHitShortAnimation_finish());
				result = animationt["hitshort"].length;
			}
			else
			{
				result = 0;
			}
		}
		else
		{
			result = setHitAnimation();
		}
		return result;
	}
	
	private  IEnumerator setHitShortAnimation_finish()
	{
		// Uses a 0.07 s margin instead of 0.1 s. Update also fades this clip in over a shorter
		// 0.09 s.
		yield return new WaitForSeconds(animationt["hitshort"].length - 0.07f);
		if (_currentAnimation != CreatureAnimations.Death && _currentAnimation != CreatureAnimations.Attack)
		{
			_currentAnimation = CreatureAnimations.None;
		}
	}
	
	/// <summary>
	/// Clears the action track even from Death. Once Death is set, only this method and
	/// setDestroyAnimation replace it, because every other start either needs None or excludes
	/// Death.
	/// </summary>
	public  virtual float setNoneAnimation()
	{
		_currentAnimation = CreatureAnimations.None;
		return 0;
	}
	
	/// <summary>
	/// Starts regardless of the current action. isSomeFrezzy &gt; 0 stretches the timing in the
	/// finish coroutine.
	/// </summary>
	public  virtual float setDestroyAnimation(int isSomeFrezzy)
	{
		s_CreatureAnimationController script = this;
		var result = default(float);
		if (!RuntimeServices.EqualityOperator(animationt["destroy"], null))
		{
			animationt.Rewind("destroy");
			_currentAnimation = CreatureAnimations.Destroy;
			StartCoroutine_Auto(script.setDestroyAnimation_finish(isSomeFrezzy));
			result = animationt["destroy"].length;
		}
		else
		{
			result = 0;
		}
		return result;
	}
	
	private  IEnumerator setDestroyAnimation_finish(int isSomeFrezzy)
	{
		// Example, not frozen, with a 1.5 s destroy clip: it waits 1.4 − 0.3 = 1.1 s, removes
		// "mesh/lefthand", waits 0.3 s more, and clears the state 1.4 s after the start. When
		// frozen, both the shortened length and the 0.3 s split go through
		// Global.addPercentOfNumber with Global._icetower_percentslowage.
		var realanimlength = animationt["destroy"].length - 0.1f;
		if (isSomeFrezzy > 0)
		{
			realanimlength = Global.addPercentOfNumber(realanimlength, Global._icetower_percentslowage);
		}
		yield return new WaitForSeconds(realanimlength - (isSomeFrezzy <= 0 ? 0.3f : Global.addPercentOfNumber(0.3f, Global._icetower_percentslowage)));
		if (gameObject.transform.Find("mesh/lefthand") != null)
		{
			UnityEngine.Object.Destroy(gameObject.transform.Find("mesh/lefthand").gameObject);
		}
		yield return new WaitForSeconds(isSomeFrezzy <= 0 ? 0.3f : Global.addPercentOfNumber(0.3f, Global._icetower_percentslowage));
		if (_currentAnimation != CreatureAnimations.Death)
		{
			_currentAnimation = CreatureAnimations.None;
		}
	}
	
	/// <summary>
	/// Death has no finish coroutine. Its clip is ClampForever, so it holds the last frame while
	/// Update keeps cross-fading to it.
	/// </summary>
	public  virtual float setDeathAnimation()
	{
		var num = default(float);
		if (!RuntimeServices.EqualityOperator(animationt["death"], null))
		{
			_currentAnimation = CreatureAnimations.Death;
			num = animationt["death"].length;
		}
		else
		{
			num = 0;
		}
		return num;
	}
	
	public  virtual void setStart()
	{
		// Needs a child named "mesh" that carries an Animation component.
		animationt = (Animation)gameObject.transform.Find("mesh").GetComponent(typeof(Animation));
		animationt.Stop();
		// Each clip is configured only if present, so a creature may have any subset of them.
		if (!RuntimeServices.EqualityOperator(animationt["cast"], null))
		{
			animationt["cast"].wrapMode = WrapMode.Once;
		}
		if (!RuntimeServices.EqualityOperator(animationt["attackfire"], null))
		{
			animationt["attackfire"].wrapMode = WrapMode.Once;
		}
		if (!RuntimeServices.EqualityOperator(animationt["attack"], null))
		{
			animationt["attack"].wrapMode = WrapMode.Once;
		}
		if (!RuntimeServices.EqualityOperator(animationt["jump"], null))
		{
			animationt["jump"].wrapMode = WrapMode.Once;
		}
		if (!RuntimeServices.EqualityOperator(animationt["attackdown"], null))
		{
			animationt["attackdown"].wrapMode = WrapMode.Once;
		}
		if (!RuntimeServices.EqualityOperator(animationt["attackup"], null))
		{
			animationt["attackup"].wrapMode = WrapMode.Once;
		}
		if (!RuntimeServices.EqualityOperator(animationt["hit"], null))
		{
			animationt["hit"].wrapMode = WrapMode.Once;
		}
		if (!RuntimeServices.EqualityOperator(animationt["hitshort"], null))
		{
			animationt["hitshort"].wrapMode = WrapMode.Once;
		}
		if (!RuntimeServices.EqualityOperator(animationt["destroy"], null))
		{
			animationt["destroy"].wrapMode = WrapMode.Once;
		}
		if (!RuntimeServices.EqualityOperator(animationt["death"], null))
		{
			animationt["death"].wrapMode = WrapMode.ClampForever;
		}
		if (!RuntimeServices.EqualityOperator(animationt["walk"], null))
		{
			animationt["walk"].wrapMode = WrapMode.Loop;
		}
		if (!_isAutoStartScriptOnPrefab && !RuntimeServices.EqualityOperator(animationt["walk"], null))
		{
			// Needs an s_NpcParams component on this object when the prefab is not auto-started
			// and has a walk clip.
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
		if (!RuntimeServices.EqualityOperator(animationt["idleattackfire"], null))
		{
			animationt["idleattackfire"].wrapMode = WrapMode.Loop;
		}
		if (!RuntimeServices.EqualityOperator(animationt["idleattackdown"], null))
		{
			animationt["idleattackdown"].wrapMode = WrapMode.Loop;
		}
		if (!RuntimeServices.EqualityOperator(animationt["idleattackup"], null))
		{
			animationt["idleattackup"].wrapMode = WrapMode.Loop;
		}
		if (!RuntimeServices.EqualityOperator(animationt["cast"], null))
		{
			// Action clips go on layer 1, above the layer-0 loops, so an action's weight is
			// applied before the base loop's. Idle, walk and the idle-attack variants stay on
			// layer 0.
			animationt["cast"].layer = 1;
		}
		if (!RuntimeServices.EqualityOperator(animationt["attackfire"], null))
		{
			animationt["attackfire"].layer = 1;
		}
		if (!RuntimeServices.EqualityOperator(animationt["attack"], null))
		{
			animationt["attack"].layer = 1;
		}
		if (!RuntimeServices.EqualityOperator(animationt["jump"], null))
		{
			animationt["jump"].layer = 1;
		}
		if (!RuntimeServices.EqualityOperator(animationt["attackdown"], null))
		{
			animationt["attackdown"].layer = 1;
		}
		if (!RuntimeServices.EqualityOperator(animationt["attackup"], null))
		{
			animationt["attackup"].layer = 1;
		}
		if (!RuntimeServices.EqualityOperator(animationt["destroy"], null))
		{
			animationt["destroy"].layer = 1;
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
			// A random start point keeps creatures that were started together out of step.
			animationt["idle"].time = UnityEngine.Random.Range(0f, animationt["idle"].length);
		}
		if (!RuntimeServices.EqualityOperator(animationt["idle"], null))
		{
			animationt.Play("idle");
		}
		// Also sets the base state so that Update keeps cross-fading to idle.
		setIdleAnimation();
		isAnimationScriptStarted = true;
	}
	
	/// <summary>
	/// For example, timeScale 2 gives speed 0.5, so clips keep their normal real-time pace while
	/// game time runs faster.
	/// </summary>
	public  virtual void setActualSpeedForAnimations()
	{
		var enumerator = UnityRuntimeServices.GetEnumerator(animationt);
		while (enumerator.MoveNext())
		{
			var current = enumerator.Current;
			if (!(current is AnimationState))
			{
				// Coerces enumerator items that are not already typed as AnimationState.
				current = RuntimeServices.Coerce(current, typeof(AnimationState));
			}
			var animationState = (AnimationState)current;
			animationState.speed = 1f/Time.timeScale;
			UnityRuntimeServices.Update(enumerator, animationState);
		}
	}
	
	/// <summary>
	/// Applies one speed to every clip, replacing the walk speed set in setStart.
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
	/// Runs every frame: it fades the base loop first, then the action clip. A None on either track
	/// requests nothing for that track.
	/// </summary>
	public  virtual void Update()
	{
		if (!isAnimationScriptStarted)
		{
			return;
		}
		switch (_currentLoopAnimation)
		{
		case CreatureLoopAnimations.Walk :
		{
			animationt.CrossFade("walk");
			break;
		}
		case CreatureLoopAnimations.Idle :
		{
			animationt.CrossFade("idle");
			break;
		}
		case CreatureLoopAnimations.IdleAttack :
		{
			animationt.CrossFade(_idleAttackAnimname);
			break;
		}
		case CreatureLoopAnimations.IdleAttackFired :
		{
			animationt.CrossFade("idleattackfire");
			break;
		}
		}
		switch (_currentAnimation)
		{
		case CreatureAnimations.Jump :
		{
			animationt.CrossFade("jump");
			break;
		}
		case CreatureAnimations.Attack :
		{
			animationt.CrossFade(_animname);
			break;
		}
		case CreatureAnimations.AttackFired :
		{
			animationt.CrossFade("attackfire");
			break;
		}
		case CreatureAnimations.Cast :
		{
			animationt.CrossFade("cast");
			break;
		}
		case CreatureAnimations.Hit :
		{
			animationt.CrossFade("hit");
			break;
		}
		case CreatureAnimations.HitShort :
		{
			// Fades in over 0.09 s instead of the default fade length.
			animationt.CrossFade("hitshort",0.09f);
			break;
		}
		case CreatureAnimations.Destroy :
		{
			animationt.CrossFade("destroy");
			break;
		}
		case CreatureAnimations.Death :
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
