/// <summary>
/// Drives a card's bone-animated child "mesh" through Unity's legacy Animation component. The set
/// methods only record one of two states: a looping one (idle or digest) and a one-shot one
/// (attack, down or death). Update turns those states into CrossFade calls each frame. setStart
/// must run first: it finds the Animation, sets wrap modes and layers, starts idle and enables
/// Update. Attack and down run as coroutines that clear their state shortly before the clip ends,
/// unless death has replaced it.
/// </summary>
[System.Serializable]
public class s_CardAnimationController : UnityEngine.MonoBehaviour
{
    public UnityEngine.Animation animationt;
    private bool isAnimationScriptStarted;
    /// <summary>
    /// Looping state, Idle or Digest. Update crossfades to the matching clip every frame while it
    /// is set.
    /// </summary>
    private CardLoopAnimations _currentLoopAnimation;
    /// <summary>
    /// One-shot state, Attack, Down or Death. Update handles it after the loop state, so its
    /// crossfade is issued last; the attack and down coroutines never clear Death.
    /// </summary>
    private CardAnimations _currentAnimation;
    public s_CardAnimationController()
    {
        _currentLoopAnimation = CardLoopAnimations.None;
        _currentAnimation = CardAnimations.None;
    }
    /// <summary>
    /// Ignores anim and clears both states, so Update stops issuing crossfades; clips already
    /// playing are not stopped here. Always returns 0.
    /// </summary>
    public virtual float stopAnimation(string anim)
    {
        _currentLoopAnimation = CardLoopAnimations.None;
        _currentAnimation = CardAnimations.None;
        return 0;
    }
    /// <summary>
    /// Returns the clip length in seconds so the caller can wait for it. Any name outside these
    /// five, "create" included, gives 0. Attack and down start coroutines; the others only set
    /// state.
    /// </summary>
    public virtual float setAnimation(string anim)
    {
        float length;
        if(anim == "idle")
        {
            setIdleAnimation();
            length = animationt["idle"].length;
        }
        else if(anim == "attack")
        {
            StartCoroutine_Auto(setAttackAnimation());
            length = animationt["attack"].length;
        }
        else if(anim == "death")
        {
            setDeathAnimation();
            length = animationt["death"].length;
        }
        else if(anim == "digest")
        {
            setDigestAnimation();
            length = animationt["digest"].length;
        }
        else if(anim == "down")
        {
            StartCoroutine_Auto(setDownAnimation());
            length = animationt["down"].length;
        }
        else {
            length = 0;
        }
        return length;
    }
    public virtual void setIdleAnimation()
    {
        if(animationt["idle"] != null)
        {
            showAnimations();
            _currentLoopAnimation = CardLoopAnimations.Idle;
        }
    }
    public virtual void setDigestAnimation()
    {
        if(animationt["digest"] != null)
        {
            showAnimations();
            _currentLoopAnimation = CardLoopAnimations.Digest;
        }
    }
    public virtual System.Collections.IEnumerator setAttackAnimation()
    {
        if(animationt["attack"] != null)
        {
            showAnimations();
            _currentAnimation = CardAnimations.Attack;
            // For example, an attack clip of 1.2 s clears the state after 1.1 s of scaled time, so
            // Update returns to the loop clip just before the one-shot clip finishes.
            yield return new UnityEngine.WaitForSeconds(animationt["attack"].length - 0.1f);
            // Death may have been set during the wait; it is kept so the card stays on its death
            // clip.
            if(_currentAnimation != CardAnimations.Death) _currentAnimation = CardAnimations.None;
        }
    }
    public virtual System.Collections.IEnumerator setDownAnimation()
    {
        if(animationt["down"] != null)
        {
            showAnimations();
            _currentAnimation = CardAnimations.Down;
            yield return new UnityEngine.WaitForSeconds(animationt["down"].length - 0.1f);
            if(_currentAnimation != CardAnimations.Death) _currentAnimation = CardAnimations.None;
        }
    }
    public virtual void setDeathAnimation()
    {
        if(animationt["death"] != null)
        {
            showAnimations();
            _currentAnimation = CardAnimations.Death;
        }
    }
    public virtual void setStart()
    {
        hideAnimations();
        // Needs a child named "mesh" with an Animation component; hideAnimations and
        // showAnimations toggle the same child.
        animationt = (UnityEngine.Animation)this.gameObject.transform.Find("mesh").GetComponent(typeof(UnityEngine.Animation));
        animationt.Stop();
        // Once plays attack a single time, ClampForever holds the last frame of death, and Loop
        // repeats idle.
        if(animationt["attack"] != null) animationt["attack"].wrapMode = UnityEngine.WrapMode.Once;
        if(animationt["death"] != null) animationt["death"].wrapMode = UnityEngine.WrapMode.ClampForever;
        if(animationt["idle"] != null) animationt["idle"].wrapMode = UnityEngine.WrapMode.Loop;
        // Layer 1 outranks idle on layer 0, so attack and death take over while they play.
        if(animationt["attack"] != null) animationt["attack"].layer = 1;
        if(animationt["death"] != null) animationt["death"].layer = 1;
        animationt.Stop();
        // Starts idle at a random point between 0 and its length, so several cards do not loop in
        // step.
        if(animationt["idle"] != null) animationt["idle"].time = UnityEngine.Random.Range(0f, animationt["idle"].length);
        if(animationt["idle"] != null) animationt.Play("idle");
        // Until this flag is set, Update does nothing, so set calls made earlier only record
        // state.
        isAnimationScriptStarted = true;
    }
    public virtual void setActualSpeedForAnimations()
    {
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(animationt);
        while(enumerator.MoveNext())
        {
            UnityEngine.AnimationState item = (UnityEngine.AnimationState)Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof(UnityEngine.AnimationState));
            // Cancels Time.timeScale for every clip: with timeScale 2 the speed becomes 0.5, so
            // the clips keep their real-time pace.
            item.speed = 1f / UnityEngine.Time.timeScale;
            UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
        }
    }
    public virtual bool isBoneAnimationExists(string animname)
    {
        // Returns false before setStart assigns animationt, or when the clip name is absent.
        return (animationt == null ? false : animationt[animname] != null) ? true : false;
    }
    public virtual void hideAnimations()
    {
        Global.setGameObjectInvisible(this.gameObject.transform.Find("mesh").gameObject);
    }
    public virtual void showAnimations()
    {
        Global.setGameObjectVisible(this.gameObject.transform.Find("mesh").gameObject);
    }

    public virtual void Update()
    {
        if(!isAnimationScriptStarted)
        {
            return;
        }
        CardLoopAnimations key1 = _currentLoopAnimation;
        // CrossFade is issued on every frame while the state holds, not only when the state
        // changes.
        if(key1 == CardLoopAnimations.Idle) animationt.CrossFade("idle");
        else if(key1 == CardLoopAnimations.Digest) animationt.CrossFade("digest");
        CardAnimations key2 = _currentAnimation;
        if(key2 == CardAnimations.Down) animationt.CrossFade("down");
        else if(key2 == CardAnimations.Attack) animationt.CrossFade("attack");
        else if(key2 == CardAnimations.Death) animationt.CrossFade("death");
    }

    public virtual void Main()
    {
    }
}
