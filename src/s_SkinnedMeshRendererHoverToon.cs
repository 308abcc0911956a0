/*
 * Gives a rendered object a hover outline. mouseEnterOnIt switches its material to the
 * "Outlined/Diffuse" shader with selecterColor and an outline width of 0.005, and mouseExitOnIt
 * puts back the shader saved in Start.
 */
using System;
using UnityEngine;

[Serializable]
public class s_SkinnedMeshRendererHoverToon : MonoBehaviour
{
	private Shader someShader;

	public bool isEnteredJustNow;

	public Color selecterColor;

	public s_SkinnedMeshRendererHoverToon()
	{
		this.selecterColor = Color.white;
	}

	/// <summary>
	/// The shader is saved at Start so that mouse exit can restore it. Start needs a Renderer
	/// on this object.
	/// </summary>
	public virtual void Start()
	{
		this.isEnteredJustNow = false;
		this.someShader = ((Renderer)this.gameObject.GetComponent(typeof(Renderer))).material.shader;
	}

	public virtual void mouseEnterOnIt()
	{
		// isEnteredJustNow makes a repeated enter or exit a no-op, so an exit restores the shader
		// only after a matching enter.
		if (this.isEnteredJustNow)
		{
			return;
		}
		this.isEnteredJustNow = true;
		((Renderer)this.gameObject.GetComponent(typeof(Renderer))).material.shader = Shader.Find("Outlined/Diffuse");
		((Renderer)this.gameObject.GetComponent(typeof(Renderer))).material.SetColor("_OutlineColor", this.selecterColor);
		((Renderer)this.gameObject.GetComponent(typeof(Renderer))).material.SetFloat("_Outline", 0.005f);
	}

	public virtual void mouseExitOnIt()
	{
		if (!(this.isEnteredJustNow))
		{
			return;
		}
		this.isEnteredJustNow = false;
		if (this != null)
		{
			((Renderer)this.gameObject.GetComponent(typeof(Renderer))).material.shader = this.someShader;
		}
	}

	public virtual void mouseDownOnIt()
	{
	}

	public virtual void Main()
	{
	}
}
