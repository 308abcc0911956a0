using System;
using UnityEngine;

/// <summary>
/// Keeps the lightning effect aimed at target, e.g. the HITPOINT of the Demotivator's victim.
/// </summary>
[Serializable]
public class s_LightningEmmiter : MonoBehaviour
{
	public Transform target;

	public virtual void Update()
	{
		if (target != null)
		{
			transform.LookAt(target);
		}
	}
}
