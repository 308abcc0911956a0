using System;
using UnityEngine;

/// <summary>
/// Removes an effect by itself: it lives _timeOutA seconds, then originalAlpha runs down to 0 at
/// one unit per second and the effect is destroyed. Setting both to 0 removes it on the next frame.
/// </summary>
[Serializable]
public class ParticleAutoDestructor : MonoBehaviour
{
	public float _timeOutA = 10f;

	public float originalAlpha = 1f;

	public virtual void Update()
	{
		if (_timeOutA > 0f)
		{
			_timeOutA -= Time.deltaTime;
			return;
		}
		originalAlpha -= Time.deltaTime;
		if (originalAlpha <= 0f)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
