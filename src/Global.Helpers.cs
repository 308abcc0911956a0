/*
 * Static helpers on the partial Global class cover several jobs: spending credits, resources and
 * units from shared hashtables; picking a target NPC in a row of the battle grid; stopping trails,
 * lights and emitters under a GameObject; turning numbers and seconds into short strings; and
 * scaling damage by active bonuses. They also convert between world positions and the 5-by-9 grid,
 * cache GUI styles by image name and keep a stack of open interface names. All state is held in
 * static fields of Global, so every caller sees the same resources, mobs, style cache and
 * interface stack.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Object=UnityEngine.Object;
using Array=UnityScript.Lang.Array;

public partial class Global
{
	/// <summary>
	/// Only the part of type before the first ':' picks the branch, and the unit key comes from
	/// label. "credit" takes count from _systemCredits: with 120 credits and count 50 the balance
	/// becomes 70 and true is returned; with 30 credits nothing changes and false is returned.
	/// "unit" also takes count from _systemCredits, then adds the integer parsed from
	/// _shop_angar_onehash["_repair_count"] to _system_RESOURCES_UNITS[label]. Any other kind
	/// returns false.
	/// </summary>
	public static bool rw_spend_some_money_by_type(string type, string label, int count)
	{
		Array array = (Array) (System.Array) type.Split(":"[0]);
		object obj = array[0];
		if (!(obj is string)) obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(string));
		string text = (string) obj;
		string text2 = string.Empty;
		if (text == "unit")
		{
			text2 = label;
		}
		int num = _systemCredits;
		int result;
		if (text == "credit")
		{
			if (num >= count)
			{
				_systemCredits = num - count;
				result = 1;
			}
			else
			{
				result = 0;
			}
		}
		else if (text == "unit")
		{
			// The unit amount is read before the credit check, so label must already be a key
			// holding an int in _system_RESOURCES_UNITS.
			int num2 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(_system_RESOURCES_UNITS[text2]);
			if (num >= count)
			{
				_systemCredits = num - count;
				Hashtable system_RESOURCES_UNITS = _system_RESOURCES_UNITS;
				string key = text2;
				int num3 = num2;
				object obj2 = _shop_angar_onehash["_repair_count"];
				if (!(obj2 is string)) obj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(string));
				system_RESOURCES_UNITS[key] = num3 + int.Parse((string) obj2);
				result = 1;
			}
			else
			{
				result = 0;
			}
		}
		else
		{
			result = 0;
		}
		return (byte) result != 0;
	}

	/// <summary>
	/// Unlike the method above, this one takes the amount from the resource that is named, and it
	/// leaves _systemCredits alone. "credits", "instore" and "reals" are keys of _system_RESOURCES;
	/// the singular "credit" falls through and returns false. "unit:tank" takes count from
	/// _system_RESOURCES_UNITS["tank"]. When the amount is at least count it is reduced and true is
	/// returned; otherwise nothing changes.
	/// </summary>
	public static bool _spend_some_money_by_type(string type, int count)
	{
		Array array = (Array) (System.Array) type.Split(":"[0]);
		object obj = array[0];
		if (!(obj is string)) obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(string));
		string text = (string) obj;
		string text2 = string.Empty;
		if (text == "unit")
		{
			object obj2 = array[1];
			if (!(obj2 is string)) obj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(string));
			text2 = (string) obj2;
		}
		int result;
		if (text == "credits" || text == "instore" || text == "reals")
		{
			int num = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(_system_RESOURCES[text]);
			if (num >= count)
			{
				_system_RESOURCES[text] = num - count;
				result = 1;
			}
			else
			{
				result = 0;
			}
		}
		else if (text == "unit")
		{
			int num2 = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(_system_RESOURCES_UNITS[text2]);
			if (num2 >= count)
			{
				_system_RESOURCES_UNITS[text2] = num2 - count;
				result = 1;
			}
			else
			{
				result = 0;
			}
		}
		else
		{
			result = 0;
		}
		return (byte) result != 0;
	}

	/// <summary>
	/// Candidates come from the mob table of the row that who stands in. Each must be alive, have a
	/// different name from who, and be on the other side of the madness split: a sane NPC only
	/// targets mad ones, and a mad NPC only targets sane ones. They must also lie within
	/// distanceSquareAttack cells ahead in who's direction of travel, with both cell indexes at
	/// least 0. Of these, the one with the largest cellForward is returned, or null when there are
	/// none.
	/// </summary>
	public static GameObject _getNearestEnemyOnRoadOnDistance_forNPCs(GameObject who)
	{
		Array array = new Array();
		object obj = _mobs[((s_NpcParams) who.GetComponent(typeof(s_NpcParams))).row.ToString()];
		if (!(obj is Hashtable)) obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Hashtable));
		Hashtable hashtable = (Hashtable) obj;
		// flag is true when who is sane. The test below then accepts only isMadness == true, and
		// when who is mad it accepts only isMadness == false.
		bool flag = !((s_NpcParams) who.GetComponent(typeof(s_NpcParams))).isMadness;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(hashtable);
		while (enumerator.MoveNext())
		{
			DictionaryEntry dictionaryEntry = (DictionaryEntry) enumerator.Current;
			GameObject gameObject = (dictionaryEntry.Value as Hashtable)["go"] as GameObject;
			UnityRuntimeServices.Update(enumerator, dictionaryEntry);
			if (!(gameObject != null)) continue;
			
			int cellForward = ((s_NpcParams) gameObject.GetComponent(typeof(s_NpcParams))).cellForward;
			bool isDead = ((s_NpcParams) gameObject.GetComponent(typeof(s_NpcParams))).isDead;
			bool isMadness = ((s_NpcParams) gameObject.GetComponent(typeof(s_NpcParams))).isMadness;
			string name = ((Object)gameObject).name;
			string name2 = ((Object)who).name;
			if (!(name != name2)) continue;
			
			// num gives the direction of the window. If who is moving forward at cell 3 with
			// distance 2, cells 3 to 5 qualify; if who is moving back, cells 1 to 3 qualify.
			int num = 1;
			if (!((s_NpcParams) who.GetComponent(typeof(s_NpcParams))).isForwardGoing)
			{
				num = -1;
			}
			if (!isDead)
			{
				if ((flag && isMadness != false) || (!flag && !isMadness))
				{
					if ((num > 0 && !(cellForward > ((s_NpcParams) who.GetComponent(typeof(s_NpcParams))).cellForward + ((s_NpcParams) who.GetComponent(typeof(s_NpcParams))).distanceSquareAttack) && cellForward >= ((s_NpcParams) who.GetComponent(typeof(s_NpcParams))).cellForward) || (num < 0 && !(cellForward < ((s_NpcParams) who.GetComponent(typeof(s_NpcParams))).cellForward - ((s_NpcParams) who.GetComponent(typeof(s_NpcParams))).distanceSquareAttack) && cellForward <= ((s_NpcParams) who.GetComponent(typeof(s_NpcParams))).cellForward))
					{
						if ((cellForward > -1) && (((s_NpcParams) who.GetComponent(typeof(s_NpcParams))).cellForward > -1))
						{
								array.Push(gameObject);
						}
					}
				}
			}
		}
		// num2 starts at -10, below any cell that can qualify, so the first candidate always sets
		// num3 and indexing the array below is in range whenever it is non-empty. The comparison
		// is strict, so on a tie the earlier candidate is kept.
		int num2 = -10;
		int num3 = -10;
		int num4 = 0;
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(array);
		while (enumerator2.MoveNext())
		{
			object obj2 = enumerator2.Current;
			if (!(obj2 is GameObject)) obj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(GameObject));
			GameObject gameObject2 = (GameObject) obj2;
			if (((s_NpcParams) gameObject2.GetComponent(typeof(s_NpcParams))).cellForward > num2)
			{
				num2 = ((s_NpcParams) gameObject2.GetComponent(typeof(s_NpcParams))).cellForward;
				UnityRuntimeServices.Update(enumerator2, gameObject2);
				num3 = num4;
			}
			num4++;
		}
		GameObject result;
		if (array.length > 0)
		{
			object obj3 = array[num3];
			if (!(obj3 is GameObject)) obj3 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj3, typeof(GameObject));
			result = (GameObject) obj3;
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// This variant reads the given row rather than who's own row. It accepts only live, sane NPCs
	/// whose name differs from who's, lying from distanceSquareAttack cells behind who up to who's
	/// own cell and at cell 0 or above. For example, if who is at cell 6 with distance 3, cells 3
	/// to 6 qualify. Among those, the one with the highest cellForward wins; this is the one
	/// closest to who.
	/// </summary>
	public static GameObject _getNearestEnemyOnRoadOnDistance(int row, GameObject who)
	{
		Array array = new Array();
		object obj = _mobs[row.ToString()];
		if (!(obj is Hashtable)) obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Hashtable));
		Hashtable hashtable = (Hashtable) obj;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(hashtable);
		while (enumerator.MoveNext())
		{
			DictionaryEntry dictionaryEntry = (DictionaryEntry) enumerator.Current;
			GameObject gameObject = (dictionaryEntry.Value as Hashtable)["go"] as GameObject;
			UnityRuntimeServices.Update(enumerator, dictionaryEntry);
			if ((gameObject != null))
			{
				int cellForward = ((s_NpcParams) gameObject.GetComponent(typeof(s_NpcParams))).cellForward;
				bool isDead = ((s_NpcParams) gameObject.GetComponent(typeof(s_NpcParams))).isDead;
				bool isMadness = ((s_NpcParams) gameObject.GetComponent(typeof(s_NpcParams))).isMadness;
				string name = ((Object)gameObject).name;
				string name2 = ((Object)who).name;
				if ((name != name2 && !isDead && !isMadness && !(cellForward < ((s_NpcParams) who.GetComponent(typeof(s_NpcParams))).cellForward - ((s_NpcParams) who.GetComponent(typeof(s_NpcParams))).distanceSquareAttack) && cellForward <= ((s_NpcParams) who.GetComponent(typeof(s_NpcParams))).cellForward ) && cellForward >= 0)
				{
					array.Push(gameObject);
				}
			}
		}
		// The -10 start and the strict > follow the same rules as the search above: the first
		// qualifying NPC always replaces the seed, and on ties the earlier one in enumeration
		// order wins.
		int num = -10;
		int num2 = -10;
		int num3 = 0;
		IEnumerator enumerator2 = UnityRuntimeServices.GetEnumerator(array);
		while (enumerator2.MoveNext())
		{
			object obj2 = enumerator2.Current;
			if (!(obj2 is GameObject)) obj2 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj2, typeof(GameObject));
			GameObject gameObject2 = (GameObject) obj2;
			if (((s_NpcParams) gameObject2.GetComponent(typeof(s_NpcParams))).cellForward > num)
			{
				num = ((s_NpcParams) gameObject2.GetComponent(typeof(s_NpcParams))).cellForward;
				UnityRuntimeServices.Update(enumerator2, gameObject2);
				num2 = num3;
			}
			num3++;
		}
		GameObject result;
		if (array.length > 0)
		{
			object obj3 = array[num2];
			if (!(obj3 is GameObject)) obj3 = Boo.Lang.Runtime.RuntimeServices.Coerce(obj3, typeof(GameObject));
			result = (GameObject) obj3;
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Enumerating a Transform yields only its direct children. Trail renderers on someobj itself
	/// are never touched; those on each child and its descendants are destroyed at once, and then
	/// the method recurses into that child. A null someobj does nothing.
	/// </summary>
	public static void _p_StopTrailRenderers(GameObject someobj)
	{
		if (someobj != null)
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(someobj.transform);
			while (enumerator.MoveNext())
			{
				object obj = enumerator.Current;
				if (!(obj is Transform)) obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform));
				Transform transform = (Transform) obj;
				Component[] componentsInChildren = ((Component)transform).gameObject.GetComponentsInChildren(typeof(TrailRenderer));
				UnityRuntimeServices.Update(enumerator, transform);
				int num = 0;
				Component[] array = componentsInChildren;
				int length = ((System.Array) array).Length;
				while (num < length)
				{
					// DestroyImmediate removes the component within this frame rather than at the
					// end of it.
					Object.DestroyImmediate((TrailRenderer) array[num]);
					num++;
				}
				_p_StopTrailRenderers(((Component)transform).gameObject);
				UnityRuntimeServices.Update(enumerator, transform);
			}
		}
	}

	/// <summary>
	/// For every Light found under each direct child, a fade coroutine is started. The coroutines
	/// run on the c_DestroyController of globalBus, so the fade continues even if someobj is
	/// destroyed; the helper checks the light for null on every frame. Lights on someobj itself are
	/// not included.
	/// </summary>
	public static void _p_FadeOutLight(float timer, GameObject someobj, float fromvalue)
	{
		if (someobj != null)
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(someobj.transform);
			while (enumerator.MoveNext())
			{
				object obj = enumerator.Current;
				if (!(obj is Transform)) obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform));
				Transform transform = (Transform) obj;
				Component[] componentsInChildren = ((Component)transform).gameObject.GetComponentsInChildren(typeof(Light));
				UnityRuntimeServices.Update(enumerator, transform);
				int num = 0;
				Component[] array = componentsInChildren;
				int length = ((System.Array) array).Length;
				while (num < length)
				{
					((c_DestroyController) globalBus.GetComponent(typeof(c_DestroyController))).StartCoroutine(_p_FadeOutLight_helperyield(timer, (Light) array[num], fromvalue));
					num++;
				}
				_p_FadeOutLight(timer, ((Component)transform).gameObject, fromvalue);
				UnityRuntimeServices.Update(enumerator, transform);
			}
		}
	}

	/// <summary>
	/// i rises by deltaTime/timer on each frame, so the intensity moves linearly from fromvalue to
	/// 0 over about timer seconds. For example, with timer 2 and fromvalue 8, the intensity is
	/// about 4 after one second. Mathf.Lerp clamps i to 1, so the last frame sets the intensity to
	/// exactly 0 before the loop ends.
	/// </summary>
	public static IEnumerator _p_FadeOutLight_helperyield(float timer, Light someobj, float fromvalue)
	{
		float start = fromvalue;
		float end = 0;
		float i = 0;
		float step = 1f / timer;
		while (i <= 1f)
		{
			i += step * Time.deltaTime;
			if (someobj != null)
			{
				someobj.intensity = Mathf.Lerp(start, end, i);
			}
			yield return null;
		}
	}

	/// <summary>
	/// The field has rows 0 to 4 and columns 0 to 8, both ends included. For example, (4, 8) is
	/// inside and (5, 0) is outside.
	/// </summary>
	public static bool _isFieldContains(int rr, int cc)
	{
		int result;
		if (rr < 0 || cc < 0 || rr > 4 || cc > 8)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return (byte) result != 0;
	}

	/// <summary>
	/// Names that are not in the lookup table come back unchanged, so callers can pass in any name.
	/// </summary>
	public static string _getUserUnitNameByUnitPveName(string inname)
	{
		string result;
		if (_getUserUnitNameByUnitPveName_hash.ContainsKey(inname))
		{
			object obj = _getUserUnitNameByUnitPveName_hash[inname];
			if (!(obj is string)) obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(string));
			result = (string) obj;
		}
		else
		{
			result = inname;
		}
		return result;
	}

	/// <summary>
	/// This is the reverse lookup through the _back table. Unknown names are also returned
	/// unchanged.
	/// </summary>
	public static string _getUnitPveNameByUserUnitName(string inname)
	{
		string result;
		if (_getUserUnitNameByUnitPveName_hash_back.ContainsKey(inname))
		{
			object obj = _getUserUnitNameByUnitPveName_hash_back[inname];
			if (!(obj is string)) obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(string));
			result = (string) obj;
		}
		else
		{
			result = inname;
		}
		return result;
	}

	/// <summary>
	/// The eight new-year labels get the unique sub-icon whatever their shoptype, because they are
	/// checked first. Among the other cards, traps get the trap icon, except tower_demotivator,
	/// which gets no icon; spells and army get their own icons; and any other shoptype gets
	/// GUIStyle.none. Every icon is a 16-pixel square taken from the shared style cache.
	/// </summary>
	public static GUIStyle _cardtypesubicon(Hashtable pt)
	{
		GUIStyle result;
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["cardlabel"], "towernpc_paratrooper_newyear") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["cardlabel"], "unit_paratrooper_newyear") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["cardlabel"], "paratrooper_newyear") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["cardlabel"], "towernpc_battletank_newyear") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["cardlabel"], "unit_battletank_newyear") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["cardlabel"], "battletank_newyear") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["cardlabel"], "spell_plasmabeam_newyear") || Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["cardlabel"], "plasmabeam_newyear"))
		{
			result = getCommonIconStyle("common_unique_subicon", 16);
		} else {
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["shoptype"], "traps"))
			{
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["cardlabel"], "tower_demotivator"))
				{
					result = GUIStyle.none;
				}
				else
				{
					result = getCommonIconStyle("common_trap_subicon", 16);
				}
			} else {
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["shoptype"], "spells"))
				{
					result = getCommonIconStyle("common_spell_subicon", 16);
				}
				else
				{
					if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["shoptype"], "army"))
					{
						result = getCommonIconStyle("common_unit_subicon", 16);
					}
					else
					{
						result = GUIStyle.none;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// pt is not read, so every card gets the credits style.
	/// </summary>
	public static GUIStyle _new_shop_get_card_price_style(Hashtable pt, c_GuiCommonStyleController gstyle_common)
	{
		return gstyle_common.rw_maf_res_credits;
	}

	/// <summary>
	/// Towers and spells share the mana style and units use the back style; isDown picks the _down
	/// variant of each. Any other pricetype returns null, so callers must handle a null style.
	/// </summary>
	public static GUIStyle _shop_get_card_price_style(Hashtable pt, c_GuiCommonStyleController gstyle_common, bool isDown)
	{
		GUIStyle result;
		if (isDown)
		{
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["pricetype"], "tower"))
			{
				result = gstyle_common.rw_maf_res_mana_down;
			} else {
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["pricetype"], "spell"))
				{
					result = gstyle_common.rw_maf_res_mana_down;
				}
				else
				{
					if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["pricetype"], "unit"))
					{
						result = gstyle_common.rw_maf_res_back_down;
					}
					else
					{
						result = null;
					}
				}
			}
		}
		else
		{
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["pricetype"], "tower"))
			{
				result = gstyle_common.rw_maf_res_mana;
			}
			else
			{
				if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["pricetype"], "spell"))
				{
					result = gstyle_common.rw_maf_res_mana;
				}
				else
				{
					if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(pt["pricetype"], "unit"))
					{
						result = gstyle_common.rw_maf_res_back;
					}
					else
					{
						result = null;
					}
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Values under 1000, including every negative value, are printed in full. The others are
	/// floored into K, M or B units. For example, 1500 becomes "1K", 999999 becomes "999K", 2500000
	/// becomes "2M" and 2147483647 becomes "2B". An int never reaches 10^12, so the last full-print
	/// branch is never taken.
	/// </summary>
	public static string _makeShortDigitAll(int digit)
	{
		string result;
		if (digit / 1000f >= 1f)
		{
			if (digit / 1000f >= 1000f)
			{
				if (digit / 1000000f >= 1000)
				{
					if (digit / 1000000000f >= 1000)
					{
						result = digit.ToString();
						return result;
					}
					else
					{
						result = Boo.Lang.Runtime.RuntimeServices.op_Addition(Mathf.FloorToInt(digit / 1000000000f).ToString(), "B");
						return result;
					}
				}
				else
				{
					result = Boo.Lang.Runtime.RuntimeServices.op_Addition(Mathf.FloorToInt(digit / 1000000f).ToString(), "M");
					return result;
				}
			}
			else
			{
				result = Boo.Lang.Runtime.RuntimeServices.op_Addition(Mathf.FloorToInt(digit / 1000f).ToString(), "K");
				return result;
			}
		}
		else
		{
			result = digit.ToString();
		}
		return result;
	}

	/// <summary>
	/// This works like _makeShortDigitAll, but values up to 99999 are printed in full. For example,
	/// 99999 stays as is, while 100000 becomes "100K" and 1234567 becomes "1M".
	/// </summary>
	public static string _makeShortDigit(int digit)
	{
		string result;
		if (digit > 99999)
		{
			if (digit / 1000f >= 1f)
			{
				if (digit / 1000f >= 1000f)
				{
					if (digit / 1000000f >= 1000)
					{
						if (digit / 1000000000f >= 1000)
						{
							result = digit.ToString();
							return result;
						}
						else
						{
							result = Boo.Lang.Runtime.RuntimeServices.op_Addition(Mathf.FloorToInt(digit / 1000000000f).ToString(), "B");
							return result;
						}
					}
					else
					{
						result = Boo.Lang.Runtime.RuntimeServices.op_Addition(Mathf.FloorToInt(digit / 1000000f).ToString(), "M");
						return result;
					}
				}
				else
				{
					result = Boo.Lang.Runtime.RuntimeServices.op_Addition(Mathf.FloorToInt(digit / 1000f).ToString(), "K");
					return result;
				}
			}
			else
			{
				result = digit.ToString();
				return result;
			}
		}
		else
		{
			result = digit.ToString();
		}
		return result;
	}

	/// <summary>
	/// The threshold is 9999. For example, 9999 prints in full, 10000 becomes "10K" and 12345678
	/// becomes "12M".
	/// </summary>
	public static string _makeShortDigit4(int digit)
	{
		string result;
		if (digit > 9999)
		{
			if (digit / 1000f >= 1f)
			{
				if (digit / 1000f >= 1000f)
				{
					if (digit / 1000000f >= 1000)
					{
						if (digit / 1000000000f >= 1000)
						{
							result = digit.ToString();
							return result;
						}
						else
						{
							result = Boo.Lang.Runtime.RuntimeServices.op_Addition(Mathf.FloorToInt(digit / 1000000000f).ToString(), "B");
							return result;
						}
					}
					else
					{
						result = Boo.Lang.Runtime.RuntimeServices.op_Addition(Mathf.FloorToInt(digit / 1000000f).ToString(), "M");
						return result;
					}
				}
				else
				{
					result = Boo.Lang.Runtime.RuntimeServices.op_Addition(Mathf.FloorToInt(digit / 1000f).ToString(), "K");
					return result;
				}
			}
			else
			{
				result = digit.ToString();
				return result;
			}
		}
		else
		{
			result = digit.ToString();
		}
		return result;
	}

	/// <summary>
	/// The split uses only the first character of separator. With ":", "a:b" checks hash["a"]["b"].
	/// When the first key is missing, the &amp;&amp; stops before the inner lookup and false is
	/// returned; when it is present, its value must be a Hashtable.
	/// </summary>
	public static bool _containskeys(Hashtable hash, string keys, string separator)
	{
		Array array = (Array) (System.Array) keys.Split(separator[0]);
		return (byte)(((bool) hash.ContainsKey(array[0])) && (bool) (hash[array[0]] as Hashtable).ContainsKey(array[1]) ? 1 : 0) != 0;
	}

	/// <summary>
	/// There is no existence check here, so calling _containskeys first with the same arguments
	/// avoids a null inner table. The value comes back untyped, as duck-typed object.
	/// </summary>
	[Boo.Lang.DuckTypedAttribute]
	public static object _getValueByKeys(Hashtable hash, string keys, string separator)
	{
		Array array = (Array) (System.Array) keys.Split(separator[0]);
		return (hash[array[0]] as Hashtable)[array[1]];
	}

	/// <summary>
	/// Above half of npcLifeMax the chance chI is used, and at or below half chH is used. For
	/// example, life 60 of 100 is above 50, so chI applies. Random.Range(0, 100) returns an int
	/// from 0 to 99, so a chance of 25 succeeds on 25 of the 100 rolls, and 100 or more always
	/// succeeds.
	/// </summary>
	public static bool _calculateCritHit(float chH, float chI, int npcLife, int npcLifeMax)
	{
		return (byte) ((npcLife > npcLifeMax / 2f) ? (UnityEngine.Random.Range(0, 100) >= chI ? 0 : 1) : (UnityEngine.Random.Range(0, 100) >= chH ? 0 : 1)) != 0;
	}

	/// <summary>
	/// For example, num 200 and percent 15 give 230. A negative percent lowers the value.
	/// </summary>
	public static float addPercentOfNumber(float num, float percent)
	{
		return num + num * percent * 1f / 100f;
	}

	/// <summary>
	/// The bonus applies if any drummer is alive, and the result is truncated to an int. For
	/// example, damage 45 with a 10 percent bonus gives 49.5, which becomes 49.
	/// </summary>
	public static int addDamageBonusFromDrummer(int damage)
	{
		int result;
		if (_drummersLive.length <= 0)
		{
			result = damage;
		}
		else
		{
			result = (int) (damage + damage * _drummerDamagePercentBonus * 1f / 100f);
		}
		return result;
	}

	/// <summary>
	/// For example, damage 45 with 30 percent absorbed gives 31.5, which truncates to 31. Damage is
	/// returned unchanged while the barrier is inactive.
	/// </summary>
	public static int absorbDamageForSpellMagicBarrier(int damage)
	{
		int result;
		if (!_isSpellMagicbarrier)
		{
			result = damage;
		}
		else
		{
			result = (int) (damage - damage * _absorbDamagePercent_spellmagicbarrier * 1f / 100f);
		}
		return result;
	}

	/// <summary>
	/// While the spell is active, damage 45 with a 20 percent increase gives exactly 54. Fractions
	/// are truncated toward zero.
	/// </summary>
	public static int increaseDamageForSpellCallToArms(int damage)
	{
		int result;
		if (!_isSpellCalltoarms)
		{
			result = damage;
		}
		else
		{
			result = (int) (damage + damage * _increaseDamagePercent_spellcalltoarms * 1f / 100f);
		}
		return result;
	}

	/// <summary>
	/// rr and cc are not read. Each call adds a new empty GameObject to the scene and returns it.
	/// </summary>
	public static GameObject testDrawTileUnderNpc(int rr, int cc)
	{
		return new GameObject();
	}

	/// <summary>
	/// Columns are 6.1 units wide and the index rises as x falls. For example, the column 0 tile
	/// centre at x 55.8 gives floor(9 - 51.8/6.1) = floor(0.508) = 0, and x 7.0 gives column 8.
	/// isOffset moves x by half a column, 3.05, before the division.
	/// </summary>
	public static int getCellByVector3(Vector3 pos, bool isOffset)
	{
		return Mathf.FloorToInt(9f - (pos.x - 4f + (!isOffset ? 0 : 3.05f)) / 6.1f);
	}

	public static int getRowByVector3(Vector3 pos, bool isOffset)
	{
		// Rows are 6 units deep and the index rises as z falls. For example, z 27 gives floor(5 -
		// 28/6) = 0 and z 3 gives floor(5 - 4/6) = 4. isOffset adds 3 to z before the division.
		return Mathf.FloorToInt(5f - (pos.z + 1f + (!isOffset ? 0 : 3f)) / 6f);
	}

	/// <summary>
	/// The x of 62 lies past column 0 at the high-x end of the field. z matches the tile centres,
	/// so row 2 starts at z 15.
	/// </summary>
	public static Vector3 getStartVector3OfRow(int r)
	{
		return new Vector3((float) 62, (float) 0, 27f - r * 6f);
	}

	/// <summary>
	/// This gives a tile centre, the inverse of the two converters above. For example, r 1 and c 2
	/// give (43.6, 0, 21), which map back to column 2 and row 1.
	/// </summary>
	public static Vector3 getVector3OfTileByRowCol(int r, int c, bool isOffsetR, bool isOffsetC)
	{
		return new Vector3(55.8f - c * 6.1f, 0, 27f - r * 6f);
	}

	public static bool notInterface(Vector3 mv)
	{
		return true;
	}

	/// <summary>
	/// This wraps Rect.Contains and so uses the same rules for points on the edges.
	/// </summary>
	public static bool isPointInRect(Rect place, Vector2 mv)
	{
		return (byte) ((!place.Contains(mv)) ? 0 : 1) != 0;
	}

	/// <summary>
	/// The box extends 20 pixels past every screen edge, so its border is never seen. Like all GUI
	/// calls it must run inside OnGUI, and its look comes from the active skin's box style.
	/// </summary>
	public static void setBlackSquareOnScreen()
	{
		GUI.Box(new Rect(-20, -20, Screen.width + 40, Screen.height + 40), string.Empty);
	}

	/// <summary>
	/// Eight shadow copies are drawn one pixel away in every direction, and then the front copy is
	/// drawn last so that it sits on top of them as an outline.
	/// </summary>
	public static void GUILabelStroke(Rect rct, string stext, GUIStyle shadow, GUIStyle front)
	{
		GUI.Label(new Rect(rct.x, rct.y + 1, rct.width, rct.height), stext, shadow);
		GUI.Label(new Rect(rct.x + 1, rct.y, rct.width, rct.height), stext, shadow);
		GUI.Label(new Rect(rct.x, rct.y - 1, rct.width, rct.height), stext, shadow);
		GUI.Label(new Rect(rct.x - 1, rct.y, rct.width, rct.height), stext, shadow);
		GUI.Label(new Rect(rct.x + 1, rct.y + 1, rct.width, rct.height), stext, shadow);
		GUI.Label(new Rect(rct.x - 1, rct.y - 1, rct.width, rct.height), stext, shadow);
		GUI.Label(new Rect(rct.x - 1, rct.y + 1, rct.width, rct.height), stext, shadow);
		GUI.Label(new Rect(rct.x + 1, rct.y - 1, rct.width, rct.height), stext, shadow);
		GUI.Label(new Rect(rct.x, rct.y, rct.width, rct.height), stext, front);
	}

	/// <summary>
	/// Styles are cached by image name only. The first call for an image fixes its width and
	/// height, and later calls with other sizes get that first style back.
	/// </summary>
	public static GUIStyle generate_CommonStyles(string img, int sideW, int sideH)
	{
		if (!(bool) _commonStyles_store.ContainsKey(img))
		{
			GUIStyle gUIStyle = new GUIStyle();
			gUIStyle.stretchWidth = false;
			gUIStyle.fixedWidth = (float) sideW;
			gUIStyle.fixedHeight = (float) sideH;
			gUIStyle.normal.background = (Texture2D) gass.Load(img);
			_commonStyles_store.Add(img, gUIStyle);
		}
		object obj = _commonStyles_store[img];
		if (!(obj is GUIStyle)) obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(GUIStyle));
		return (GUIStyle) obj;
	}

	/// <summary>
	/// This is a square style: side is used for both width and height.
	/// </summary>
	public static GUIStyle getCommonIconStyle(string icon, int side)
	{
		return generate_CommonStyles(icon, side, side);
	}

	public static GUIStyle getCommonImgStyle(string img, int sideW, int sideH)
	{
		return generate_CommonStyles(img, sideW, sideH);
	}

	public static GUIStyle getCommonIconStyleNoSqare(string img, int sideW, int sideH)
	{
		return generate_CommonStyles(img, sideW, sideH);
	}

	public static int _minor_X_camPosition()
	{
		return 10;
	}

	public static int _major_X_camPosition()
	{
		return 45;
	}

	/// <summary>
	/// This replaces the top interface. For example, with the pointer at 2, closing drops it to 1
	/// and adding writes what into slot 2. On an empty stack the close does nothing and this simply
	/// pushes.
	/// </summary>
	public static void _gui_ChangeInterface(string what)
	{
		_gui_CloseInterface();
		_gui_AddInterface(what);
	}

	/// <summary>
	/// _guiLayersPointer indexes the top slot. A push writes one above it, so slot 10 is the
	/// highest ever filled, and pushes made once the pointer reaches 10 are dropped without notice.
	/// </summary>
	public static void _gui_AddInterface(string what)
	{
		if (_guiLayersPointer < 10)
		{
			_guiLayers[_guiLayersPointer + 1] = what;
			_guiLayersPointer++;
		}
	}

	/// <summary>
	/// Both the layer name and its matching _guiLayersNoBlack entry are cleared. The pointer check
	/// keeps it from going below -1.
	/// </summary>
	public static void _gui_CloseInterface()
	{
		if (_guiLayersPointer >= 0)
		{
			_guiLayersPointer--;
			_guiLayersNoBlack[_guiLayersPointer + 1] = string.Empty;
			_guiLayers[_guiLayersPointer + 1] = string.Empty;
		}
	}

	/// <summary>
	/// This is a depth-first search in which each child's name is tested before its subtree is
	/// searched. The first match is returned, root itself is never tested, and null means no
	/// descendant has that name.
	/// </summary>
	public static GameObject TraverseHierarchy(Transform root, string findObjName)
	{
		GameObject result;
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(root);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			if (!(obj is Transform)) obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform));
			Transform transform = (Transform) obj;
			if (findObjName == ((Object)transform).name)
			{
				result = ((Component)transform).gameObject;
				return result;
			}
			else
			{
				GameObject gameObject = TraverseHierarchy(transform, findObjName);
				UnityRuntimeServices.Update(enumerator, transform);
				if (((Object) gameObject) != ((Object) null))
				{
					result = gameObject;
					return result;
				}
			}
		}
		result = null;
		return result;
	}

	/// <summary>
	/// For every descendant of root, any legacy ParticleEmitter found stops emitting new particles,
	/// while particles already alive play out. Root's own emitter is left alone.
	/// </summary>
	public static void TurnOffEmittersHierarchy(Transform root)
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(root);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			if (!(obj is Transform)) obj = Boo.Lang.Runtime.RuntimeServices.Coerce(obj, typeof(Transform));
			Transform transform = (Transform) obj;
			if (((Object) transform) != ((Object) null) && ((Object) ((Component)transform).gameObject) != ((Object) null))
			{
				ParticleEmitter particleEmitter = (ParticleEmitter) ((Component)transform).gameObject.GetComponent(typeof(ParticleEmitter));
				UnityRuntimeServices.Update(enumerator, transform);
				if (((Object) particleEmitter) != ((Object) null))
				{
					particleEmitter.emit = false;
				}
				TurnOffEmittersHierarchy(transform);
				UnityRuntimeServices.Update(enumerator, transform);
			}
		}
	}

	/// <summary>
	/// The object is destroyed dtime seconds from now. A null object does nothing.
	/// </summary>
	public static void WaiterDestroyer(GameObject someObj, float dtime)
	{
		if (((Object) someObj) != ((Object) null))
		{
			Object.Destroy(someObj, dtime);
		}
	}

	/// <summary>
	/// iTween sinks the object 6 units straight down over dtime seconds at a linear pace. The
	/// destroy is delayed one second past the end of the move.
	/// </summary>
	public static void AnimationDeathWaiterDestroyer(GameObject someObj, float dtime)
	{
		GameObject target = someObj;
		Hashtable tweenArgs = (Hashtable) new Boo.Lang.Hash();
		tweenArgs.Add("x", someObj.transform.position.x);
		tweenArgs.Add("y", someObj.transform.position.y - 6);
		tweenArgs.Add("z", someObj.transform.position.z);
		tweenArgs.Add("time", dtime);
		tweenArgs.Add("delay", 0);
		tweenArgs.Add("easetype", "linear");
		Hashtable args = (Hashtable) tweenArgs;
		iTween.MoveTo(target, args);
		if (((Object) someObj) != ((Object) null))
		{
			Object.Destroy(someObj, dtime + 1);
		}
	}

	/// <summary>
	/// Parts are padded to two digits and joined with sep; days appear only when there is at least
	/// one. For example, 90061 seconds with ":" gives "01:01:01:01" and 3725 gives "01:02:05". With
	/// isJustMinutes, days and hours are left out instead of being folded into minutes, so 3725
	/// gives "02:05".
	/// </summary>
	public static string seconds2DHMS(int nSeconds, string sep, bool isJustMinutes)
	{
		Array array = new Array();
		int days = Mathf.FloorToInt(nSeconds / 86400);
		nSeconds %= 86400;
		int hours = Mathf.FloorToInt(nSeconds / 3600);
		nSeconds %= 3600;
		int minutes = Mathf.FloorToInt(nSeconds / 60);
		nSeconds %= 60;
		checked
		{
			if (!isJustMinutes)
			{
				if (days > 0)
				{
					array.Push((days >= 10 ? days.ToString() : Boo.Lang.Runtime.RuntimeServices.op_Addition("0", days.ToString())));
				}
				array.Push((hours >= 10 ? hours.ToString() : Boo.Lang.Runtime.RuntimeServices.op_Addition("0", hours.ToString())));
			}
			array.Push((minutes >= 10 ? minutes.ToString() : Boo.Lang.Runtime.RuntimeServices.op_Addition("0", minutes.ToString())));
			array.Push((nSeconds >= 10 ? nSeconds.ToString() : Boo.Lang.Runtime.RuntimeServices.op_Addition("0", nSeconds.ToString())));
			return array.Join(sep);
		}
	}

	/// <summary>
	/// This counts entries by enumerating them one by one, so it walks the whole table. The checked
	/// block makes an overflow throw.
	/// </summary>
	public static int getHashLength(Hashtable hh)
	{
		int result = 0;
		checked
		{
			IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(hh);
			while (enumerator.MoveNext())
			{
				object current = enumerator.Current;
				result++;
			}
			return result;
		}
	}
}
