/*
 * Keeps named groups of game objects in Global._globalDestroyer_groups so that a whole group can
 * be destroyed at once. ADD takes a [group, object] array, and CLEAN destroys the group's live
 * objects and empties it, keeping the group's key.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class c_DestroyController : MonoBehaviour
{
	/// <summary>
	/// One counter keys entries across all groups of this component, so adding to one group never
	/// overwrites an entry in another.
	/// </summary>
	private int added;

	public virtual void c_DestroyController_command_ADD_to_GROUP(UnityScript.Lang.Array arr)
	{
		string group = (string)arr[0];
		if (!Global._globalDestroyer_groups.ContainsKey(group))
		{
			Global._globalDestroyer_groups[group] = new Hashtable();
		}
		((Hashtable)Global._globalDestroyer_groups[group])[added++] = arr[1] as GameObject;
	}

	public virtual void c_DestroyController_command_CLEAN_GROUP(string group)
	{
		if (Global._globalDestroyer_groups.ContainsKey(group))
		{
			foreach (DictionaryEntry item in (Hashtable)Global._globalDestroyer_groups[group])
			{
				GameObject gameObject = item.Value as GameObject;
				// Unity objects that are already destroyed compare equal to null here, so they are
				// skipped.
				if (gameObject != (UnityEngine.Object)null)
				{
					UnityEngine.Object.Destroy(gameObject);
				}
			}
			((Hashtable)Global._globalDestroyer_groups[group]).Clear();
		}
	}
}
