using UnityEngine;
using System.Collections.Generic;  // To use Lists, include this

[System.Serializable]
public class s_EmeraldParams : MonoBehaviour {
	public int row;
	public int cell;

	/// <summary>
	/// -1 in both means the gem has no grid position yet.
	/// </summary>
	public s_EmeraldParams () {
		row = -1;
		cell = -1;
	}
}
