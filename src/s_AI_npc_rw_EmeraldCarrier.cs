using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class s_AI_npc_rw_EmeraldCarrier : MonoBehaviour
{
	public GameObject _someEmerald;

	/// <summary>
	/// Takes the row's flag from its stand at the castle: the stand and its flag are removed, the
	/// unit turns back and carries a new flag 6 units above itself.
	/// </summary>
	public virtual void makeEmeraldOnTopOfMob()
	{
		Hashtable emerald = (Hashtable)Global._battleEmeralds[GetComponent<s_NpcParams>().row.ToString()];
		emerald["exists"] = false;
		UnityEngine.Object.Destroy((GameObject)emerald["go"]);
		UnityEngine.Object.Destroy((GameObject)emerald["gostand"]);
		GetComponent<s_NpcParams>().isForwardGoing = false;
		GetComponent<s_NpcParams>().isEmerald = true;
		_someEmerald = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_emerald"), Vector3.zero, Quaternion.identity);
		_someEmerald.transform.parent = gameObject.transform;
		_someEmerald.transform.localPosition = new Vector3(0, 6, 0);
	}

	/// <summary>
	/// A carried flag is left on the ground where the unit stands, as a bottle of its row and cell
	/// that other units pick up and the player clicks back to its stand.
	/// </summary>
	public virtual void dropEmeraldIfAny()
	{
		if (GetComponent<s_NpcParams>().isEmerald)
		{
			GetComponent<s_NpcParams>().isEmerald = false;
			_someEmerald.transform.parent = null;
			_someEmerald.transform.position = new Vector3(gameObject.transform.position.x, 0, gameObject.transform.position.z);
			_someEmerald.transform.Find("mesh").GetComponent<s_EmeraldParams>().row = GetComponent<s_NpcParams>().row;
			_someEmerald.transform.Find("mesh").GetComponent<s_EmeraldParams>().cell = GetComponent<s_NpcParams>().cellForward;
			_someEmerald.transform.Find("mesh").collider.enabled = true;
			Global._battleEmeraldBotles[gameObject.name] = _someEmerald;
			Global._battleEmeraldBotleHoverToons[gameObject.name] = _someEmerald.transform.Find("mesh").GetComponent<s_EmeraldHoverToon>();
			Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleemerald", _someEmerald }));
			Global.globalBus.SendMessage("c_GameController_Battle_dropEmeraldTutorial", _someEmerald);
			_someEmerald = null;
		}
	}
}
