using UnityEngine;
using System.Collections.Generic;  // To use Lists, include this

[System.Serializable]
public class s_CustomRenderSettings : MonoBehaviour 
{
	/// <summary>
	/// Start and end distances matter only in linear mode, and density only in the exponential
	/// modes.
	/// </summary>
	public bool _Fog;
	
	//the fog's color
	public Color _FogColor;
	
	//the fog mode
	public FogMode _FogMode;
	
	//the density of the exponential (and exponential squared) fog
	public float _FogDensity;
	
	//the start distance of the linear fog
	public float _LinearFogStart;
	
	//the end distance of the linear fog
	public float _LinearFogEnd;
	
	//the color of the ambient light
	public Color _AmbientLight;
	
	//the skybox used (note that if you're using the skybox shader,
	// it should be attached to something)
	public Material _SkyboxMaterial;
	
	public s_CustomRenderSettings () {}
	
	/// <summary>
	/// Runs in Awake, so the scene's fog, ambient light and skybox are set before any Start runs,
	/// replacing whatever RenderSettings held.
	/// </summary>
	public virtual void Awake ()
	{
	    RenderSettings.fog = _Fog;
	    RenderSettings.fogColor = _FogColor;
	    RenderSettings.fogMode = _FogMode;
	    RenderSettings.fogDensity = _FogDensity;
	    RenderSettings.fogStartDistance = _LinearFogStart;
	    RenderSettings.fogEndDistance = _LinearFogEnd;
	
		RenderSettings.ambientLight = _AmbientLight;
	
	    RenderSettings.skybox = _SkyboxMaterial;
	}
}
