/*
 * Adds an outline when the pointer is over the object and removes it when the pointer leaves.
 * Start caches the renderer's original shader. mouseEnterOnIt swaps in "Outlined/Diffuse" with a
 * white outline, and mouseExitOnIt restores the cached shader. isEnteredJustNow makes repeated
 * enter or exit calls do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class s_EmeraldHoverToon : MonoBehaviour
{
	Shader someShader;
	
	public bool isEnteredJustNow = false;
	
	public s_EmeraldHoverToon ()
	{
		
	}
	
	// Use this for initialization
	public virtual void Start ()
	{
		isEnteredJustNow = false;
		
		// Renderer.material gives this renderer its own material instance, so swapping shaders
		// affects only this object.
		someShader = ((MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer))).material.shader;
	}
	
	public virtual void mouseEnterOnIt ()
	{
		if (isEnteredJustNow) return;
		
		isEnteredJustNow = true;
		
		((MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer))).material.shader = Shader.Find ("Outlined/Diffuse");
		((MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer))).material.SetColor("_OutlineColor", Color.white);
		
		((MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer))).material.SetFloat("_Outline", 0.005f);
	}
	
	public virtual void mouseExitOnIt ()
	{
		if (!isEnteredJustNow) return;
		
		isEnteredJustNow = false;
		
		if (this != null)
		((MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer))).material.shader = someShader;
	}
	
	public virtual void mouseDownOnIt ()
	{
		
	}
}
