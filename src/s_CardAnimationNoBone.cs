/// <summary>
/// Plays animations built as separate prefabs, one per name in anims, loaded from Global.gass under
/// the key "towers_" + towername + "_a_" + name. setStart loads every prefab that exists as a
/// hidden child at local origin and stores it in towerAnimations by name; names without a prefab
/// are skipped. setAnimation and stopAnimation hide all loaded objects, show the requested one, and
/// rewind the Animation on its "mesh" child. They return the length of that child's "Take 001"
/// clip.
/// </summary>
[System.Serializable]
public class s_CardAnimationNoBone : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Part of every prefab key and must be set before setStart. For example, towername "gun" and
    /// name "idle" give the key "towers_gun_a_idle".
    /// </summary>
    public string towername;
    private System.Collections.Hashtable towerAnimations;
    /// <summary>
    /// Fixed list of names that are looked up at load and walked when hiding; any other name is
    /// never loaded.
    /// </summary>
    private UnityScript.Lang.Array anims;
    public s_CardAnimationNoBone()
    {
        towerAnimations = new System.Collections.Hashtable();
        anims = new UnityScript.Lang.Array(new string[]{"idle", "idleattack", "attack", "death", "death1", "death2", "create"});
    }
    public virtual void setStart()
    {
        s_CardAnimationNoBone self = this;
        self.loadAnimations();
    }

    private void loadAnimations()
    {
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(anims);
        while(enumerator.MoveNext())
        {
            string an = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof(string));
            // A null result means there is no prefab for this name; it is skipped, and later
            // requests for it return 0.
            if(Global.gass.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("towers_", towername), "_a_"), an)) != null)
            {
                UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(Global.gass.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition("towers_", towername), "_a_"), an)), UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity) as UnityEngine.GameObject;
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, an);
                // The child is named after the animation, for example "a_idle".
                gameObject.name = Boo.Lang.Runtime.RuntimeServices.op_Addition("a_", an);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, an);
                gameObject.transform.parent = this.gameObject.transform;
                gameObject.transform.localPosition = UnityEngine.Vector3.zero;
                // Hashtable.Add throws on an existing key, so a second load on the same component
                // fails at the first repeated name, after that name's copy has already been
                // instantiated.
                towerAnimations.Add(an, gameObject);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, an);
                // Every loaded animation starts hidden until setAnimation shows it.
                Global.setGameObjectInvisible(gameObject);
            }
        }
    }

    public virtual void hideAnimations()
    {
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(anims);
        while(enumerator.MoveNext())
        {
            string item = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof(string));
            if(towerAnimations.ContainsKey(item))
            {
                Global.setGameObjectInvisible(towerAnimations[item] as UnityEngine.GameObject);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
            }
        }
    }

    /// <summary>
    /// Hides every loaded animation first, so at most one is visible after the call.
    /// </summary>
    public virtual float setAnimation(string anim)
    {
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(anims);
        while(enumerator.MoveNext())
        {
            string item = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof(string));
            if(towerAnimations.ContainsKey(item))
            {
                Global.setGameObjectInvisible(towerAnimations[item] as UnityEngine.GameObject);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
            }
        }
        if(towerAnimations.ContainsKey(anim))
        {
            UnityEngine.GameObject gameObject = towerAnimations[anim] as UnityEngine.GameObject;
            Global.setGameObjectVisible(gameObject);
            // Each prefab needs a child "mesh" with an Animation component; Rewind followed by
            // Play restarts its default clip.
            UnityEngine.GameObject mesh = gameObject.transform.Find("mesh").gameObject;
            mesh.animation.Rewind();
            mesh.animation.Play();
            // For example, a 2 s "Take 001" clip returns 2, and a mesh with no clips returns 0.
            return mesh.animation.GetClipCount() <= 0 ? 0 : mesh.animation["Take 001"].length;
        }
        else {
            // The name is unknown, so every animation stays hidden and 0 is returned.
            return 0;
        }
    }

    /// <summary>
    /// Works like setAnimation but stops the rewound animation, so the chosen object stays visible
    /// without playing.
    /// </summary>
    public virtual float stopAnimation(string anim)
    {
        System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(anims);
        while(enumerator.MoveNext())
        {
            string item = (string)Boo.Lang.Runtime.RuntimeServices.Coerce(enumerator.Current, typeof(string));
            if(towerAnimations.ContainsKey(item))
            {
                Global.setGameObjectInvisible(towerAnimations[item] as UnityEngine.GameObject);
                UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
            }
        }
        if(towerAnimations.ContainsKey(anim))
        {
            UnityEngine.GameObject animObject = towerAnimations[anim] as UnityEngine.GameObject;
            Global.setGameObjectVisible(animObject);
            UnityEngine.GameObject mesh = animObject.transform.Find("mesh").gameObject;
            mesh.animation.Rewind();
            mesh.animation.Stop();
            return mesh.animation.GetClipCount() <= 0 ? 0 : mesh.animation["Take 001"].length;
        }
        else {
            return 0;
        }
    }

    /// <summary>
    /// True only for names whose prefab was found at load.
    /// </summary>
    public virtual bool isNoBoneAnimationExists(string animname)
    {
        return towerAnimations.ContainsKey(animname) ? true : false;
    }

    public virtual void Main()
    {
    }
}
