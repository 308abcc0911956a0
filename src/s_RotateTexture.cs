/*
 * Steps the material's main texture through texAnimArray once more than 0.09 s have passed, at
 * most once per frame, wrapping to index 0 after the last entry.
 */
using UnityEngine;
using System.Collections.Generic;  // To use Lists, include this

[System.Serializable]
public class s_RotateTexture : MonoBehaviour {
	public Texture[] texAnimArray;
	int animIndex = 0;
	int animArrLength;
	float lasTime;
	Material curMaterial;
	
	public s_RotateTexture () {}

	public virtual void Start () {
		animArrLength = texAnimArray.Length;
		
		lasTime = Time.time;
		
		// sharedMaterial is the asset itself, so every renderer using it changes texture together.
		curMaterial = ((MeshRenderer)gameObject.GetComponent(typeof(MeshRenderer))).sharedMaterial;
	}
	
	public virtual void Update () {
		if (Time.time - lasTime > 0.09f)
		{
			lasTime = Time.time;
			
			curMaterial.mainTexture = texAnimArray[animIndex];

			if (animIndex >= animArrLength - 1)
				animIndex = 0;
			else
				animIndex++;
        }
	}
}
