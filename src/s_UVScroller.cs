/*
 * Scrolls the mesh material's textures: each frame both offsets follow elapsed time times
 * scrollSpeed, at the same vertical rate.
 */
using System;

[Serializable]
public class s_UVScroller : UnityEngine.MonoBehaviour
{
    public float scrollSpeed;
    
    private UnityEngine.MeshRenderer _renderer;
    
    public s_UVScroller() : base()
    {
        scrollSpeed = 0.1f;
    }
    public virtual void Start()
    {
        _renderer = (UnityEngine.MeshRenderer)((UnityEngine.MeshRenderer)GetComponent(typeof(UnityEngine.MeshRenderer))).renderer;
    }
    public virtual void Update()
    {
        // At time 10 and speed 0.1 the offset is 1, giving bump (-1/7, 1) and main (0.1, 1).
        float offset = UnityEngine.Time.time * scrollSpeed;
        _renderer.material.SetTextureOffset("_BumpMap", new UnityEngine.Vector2(offset / -7, offset));
        _renderer.material.SetTextureOffset("_MainTex", new UnityEngine.Vector2(offset / 10, offset));
    }
    public virtual void Main()
    {
    }
}
