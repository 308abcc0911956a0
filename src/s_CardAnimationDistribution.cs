/// <summary>
/// Sends each animation request to whichever of the two animation components on this GameObject has
/// it. It checks the prefab-based s_CardAnimationNoBone first and the bone-based
/// s_CardAnimationController second, and hides the other component's visuals so only one form
/// shows. setStart initializes both components, then plays "create". If the clip has a length, it
/// plays one sound, waits and switches to idle. If not, it plays another sound and goes to idle at
/// once. All three card components must be on the same object.
/// </summary>
[System.Serializable]
public class s_CardAnimationDistribution : UnityEngine.MonoBehaviour
{
    public s_CardAnimationDistribution()
    {
    }
    public virtual System.Collections.IEnumerator setStart()
    {
        ((s_CardAnimationController)this.GetComponent(typeof(s_CardAnimationController))).setStart();
        ((s_CardAnimationNoBone)this.GetComponent(typeof(s_CardAnimationNoBone))).setStart();
        // A result of 0 means neither component has a "create" clip, or the bone controller took
        // it, since its setAnimation has no case for that name.
        float createTime = setAnimation("create");
        if(createTime == 0)
        {
            Global._playSound(this.gameObject, "tower_set");
            setAnimation("idle");
        }
        else {
            Global._playSound(this.gameObject, "tower_machinegun_start");
            // Waits out the create clip. If the card died meanwhile, idle is skipped so it does
            // not replace the death animation.
            yield return new UnityEngine.WaitForSeconds(createTime);
            if(!((s_CardParams)this.GetComponent(typeof(s_CardParams))).isDead) setAnimation("idle");
        }
    }
    public virtual float setAnimation(string anim)
    {
        float result;
        // A name found in both components goes to the no-bone prefabs, and the bone mesh is
        // hidden.
        if(((s_CardAnimationNoBone)this.GetComponent(typeof(s_CardAnimationNoBone))).isNoBoneAnimationExists(anim))
        {
            ((s_CardAnimationController)this.GetComponent(typeof(s_CardAnimationController))).hideAnimations();
            result = ((s_CardAnimationNoBone)this.GetComponent(typeof(s_CardAnimationNoBone))).setAnimation(anim);
        }
        else if(((s_CardAnimationController)this.GetComponent(typeof(s_CardAnimationController))).isBoneAnimationExists(anim))
        {
            ((s_CardAnimationNoBone)this.GetComponent(typeof(s_CardAnimationNoBone))).hideAnimations();
            result = ((s_CardAnimationController)this.GetComponent(typeof(s_CardAnimationController))).setAnimation(anim);
        }
        else {
            // Neither component has the name, so nothing is shown or hidden and 0 is returned.
            result = 0;
        }
        return result;
    }
    /// <summary>
    /// Routes the request like setAnimation, with the same priority and hiding, but stops the
    /// animation instead of playing it.
    /// </summary>
    public virtual float stopAnimation(string anim)
    {
        float result;
        if(((s_CardAnimationNoBone)this.GetComponent(typeof(s_CardAnimationNoBone))).isNoBoneAnimationExists(anim))
        {
            ((s_CardAnimationController)this.GetComponent(typeof(s_CardAnimationController))).hideAnimations();
            result = ((s_CardAnimationNoBone)this.GetComponent(typeof(s_CardAnimationNoBone))).stopAnimation(anim);
        }
        else if(((s_CardAnimationController)this.GetComponent(typeof(s_CardAnimationController))).isBoneAnimationExists(anim))
        {
            ((s_CardAnimationNoBone)this.GetComponent(typeof(s_CardAnimationNoBone))).hideAnimations();
            result = ((s_CardAnimationController)this.GetComponent(typeof(s_CardAnimationController))).stopAnimation(anim);
        }
        else {
            result = 0;
        }
        return result;
    }
    public virtual void Main()
    {
    }
}
