/*
 * Acts on the s_CardParams of the same GameObject and on Global. Breaking sets life_CUR to -10,
 * GotMonkey marks the card dead and unregisters it, and each spell instantiates its prefab and
 * pushes it on a global stack.
 */
using System;
using UnityEngine;

// Commands shared by the earlier tower set; each s_AI_tower_<Name> exposes them under the names the distributor calls.
[Serializable]
public class s_AI_tower_LegacyBase : MonoBehaviour
{
	protected void BrakeBuilding()
	{
		s_CardParams card = GetComponent<s_CardParams>();
		if (!card.isDead)
		{
			if (card.isPaling)
			{
				card.palingGO.GetComponent<s_CardParams>().life_CUR = -10;
			}
			card.life_CUR = -10;
		}
	}

	protected void SPELL_spellmagicalbarrier()
	{
		Global._commonSpellMagicbarrierEffs.Push(Instantiate(Global.gass.Load("spells_spellmagicalbarrier"), transform.position, Quaternion.identity));
	}

	protected void SPELL_spellcalltoarms()
	{
		Global._commonSpellCalltoarmsEffs.Push(Instantiate(Global.gass.Load("spells_spellcalltoarms"), new Vector3(transform.position.x, transform.position.y + 4.5f, transform.position.z), Quaternion.identity));
	}

	protected void GotMonkey()
	{
		s_CardParams card = GetComponent<s_CardParams>();
		card.isDead = true;
		// The key joins row and cell with an underscore, so row 2, cell 5 gives "2_5".
		Global._towers.Remove(card.row + "_" + card.cell);
	}
}
