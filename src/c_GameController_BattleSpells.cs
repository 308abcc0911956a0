/*
 * Casts battle spells onto a grid of rows and cells. Picking a spell card goes through SPELL,
 * which uses the global bus to reach SPELLCURRENTSELECT. That handler stores the card in shared
 * Global fields and builds a cursor shaped like the spell's area. SPELLFIRE later checks and
 * spends mana, restarts the cooldown, hands the spell to its own coroutine through the bus, and
 * then clears the selection fields and cursors. Each spell coroutine spawns effects, waits, and
 * applies damage through takeDamageForOneMob, which scans every group in Global._mobs for mobs
 * standing on a given row and cell.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable]
public class c_GameController_BattleSpells : MonoBehaviour
{
    /// <summary>
    /// Cursor footprint for each spell type, as (cells across, rows deep). generateSpellCursor
    /// reads x as its column count and y as its row count. The footprints match the damage areas
    /// below: poison gas 3x3 around the target, napalm a full row of 9, bombing 2 cells by 5 rows.
    /// </summary>
    private Hashtable spellSizes = new Hashtable { { "spell_plasmabeam", new Vector2(1f, 1f) }, { "spell_poisongas", new Vector2(3f, 3f) }, { "spell_nuclearexplosion", new Vector2(2f, 2f) }, { "spell_napalm", new Vector2(9f, 1f) }, { "spell_bombing", new Vector2(2f, 5f) } };

  /// <summary>
  /// Starts spell targeting. It selects the card, switches the cursor to "attack", and clears the
  /// selected card name, so the next click fires the spell instead of building something.
  /// </summary>
  public virtual void c_GameController_BattleSpells_command_SPELL(Hashtable spellhash)
  {
    // SendMessage calls SPELLCURRENTSELECT on each component of the bus object that defines it.
    // The selection flags and cursor are therefore ready before this method returns.
    Global.globalBus.SendMessage("c_GameController_BattleSpells_command_SPELLCURRENTSELECT", spellhash);
    if (Global._isTutorialShowing)
      Global._isTutorialBuildHasSet = true;
    Global._GAME_CURSOR = "attack";
    Global._selectedCardName = string.Empty;
  }

  /// <summary>
  /// Fires the selected spell at a tile. Each of the five known types runs the same steps in order:
  /// verify and spend mana, re-sign the new mana count, report the card as spent, restart its
  /// cooldown, and send the spell coroutine its arguments. After that, every path that is not cut
  /// short by a failed mana check runs the shared cleanup at the end.
  /// </summary>
  public virtual IEnumerator c_GameController_BattleSpells_command_SPELLFIRE(Array arr)
  {
    // arr holds the spell hashtable, the target world position, the target row and the target
    // cell, in that order. Each spell coroutine receives the same four items repackaged in a new
    // Array.
    object obj1 = arr[0];
    if (!(obj1 is Hashtable))
      obj1 = RuntimeServices.Coerce(obj1, typeof (Hashtable));
    Hashtable spellhash = (Hashtable) obj1;
    Vector3 posv = (Vector3) arr[1];
    int posr = RuntimeServices.UnboxInt32(arr[2]);
    int posc = RuntimeServices.UnboxInt32(arr[3]);
    if (RuntimeServices.EqualityOperator(spellhash["type"], "spell_plasmabeam"))
    {
      // Mana is spent only when the stored signature for "bmana" matches one recomputed from the
      // current mana count. On a mismatch, yield break ends the coroutine at once. The cleanup
      // below is then skipped, so the card stays selected and the cursor objects remain.
      if(Global._getSecuritySigning("bmana") == Global._calculateSecuritySigning("bmana", Global._system_manacount.ToString()))
				Global._system_manacount -= int.Parse((obj1 = spellhash["manacost"]).ToString());
			else
				yield break;
      // The signature is regenerated after the subtraction so that the next check compares against
      // the new count. For example, mana 10 with manacost "4" becomes 6, and "6" is what gets
      // signed.
      Global._generateSecuritySignings("bmana", Global._system_manacount.ToString());
      Global.globalBus.SendMessage("c_StartController_command_spendSomeCard", spellhash["type"]);
      // Setting currentcooldown back to the full cooldown value starts the card's cooldown over,
      // directly in the shared spell hashtable.
      spellhash["currentcooldown"] = spellhash["cooldown"];
      Global.globalBus.SendMessage("c_GameController_BattleSpells_command_spell_plasmabeam", new Array(new object[4]
      {
        spellhash,
        posv,
        posr,
        posc
      }));
      // The camera shake waits 0.3 seconds, so it lines up with the impact rather than the cast.
      // Larger spells wait longer and shake harder: the nuke shakes at 1.5 for 1.3 s, and bombing
      // at 2.1 for 2.5 s.
      yield return new WaitForSeconds(0.3f);

      iTween.ShakePosition(Global._walkerCamera, new Vector3(0.6f, 0.6f, 0.6f), 0.9f);
    }
    else if (RuntimeServices.EqualityOperator(spellhash["type"], "spell_nuclearexplosion"))
    {
      if(Global._getSecuritySigning("bmana") == Global._calculateSecuritySigning("bmana", Global._system_manacount.ToString()))
				Global._system_manacount -= int.Parse((obj1 = spellhash["manacost"]).ToString());
			else
				yield break;
      Global._generateSecuritySignings("bmana", Global._system_manacount.ToString());
      Global.globalBus.SendMessage("c_StartController_command_spendSomeCard", spellhash["type"]);
      spellhash["currentcooldown"] = spellhash["cooldown"];
      Global.globalBus.SendMessage("c_GameController_BattleSpells_command_spell_nuclearexplosion", new Array(new object[4]
      {
        spellhash,
        posv,
        posr,
        posc
      }));
      yield return new WaitForSeconds(0.5f);

      iTween.ShakePosition(Global._walkerCamera, new Vector3(1.5f, 1.5f, 1.5f), 1.3f);
    }
    else if (RuntimeServices.EqualityOperator(spellhash["type"], "spell_bombing"))
    {
      if(Global._getSecuritySigning("bmana") == Global._calculateSecuritySigning("bmana", Global._system_manacount.ToString()))
				Global._system_manacount -= int.Parse((obj1 = spellhash["manacost"]).ToString());
			else
				yield break;
      Global._generateSecuritySignings("bmana", Global._system_manacount.ToString());
      Global.globalBus.SendMessage("c_StartController_command_spendSomeCard", spellhash["type"]);
      spellhash["currentcooldown"] = spellhash["cooldown"];
      Global.globalBus.SendMessage("c_GameController_BattleSpells_command_spell_bombing", new Array(new object[4]
      {
        spellhash,
        posv,
        posr,
        posc
      }));
      yield return new WaitForSeconds(0.5f);

      iTween.ShakePosition(Global._walkerCamera, new Vector3(2.1f, 2.1f, 2.1f), 2.5f);
    }
    else if (RuntimeServices.EqualityOperator(spellhash["type"], "spell_poisongas"))
    {
      if(Global._getSecuritySigning("bmana") == Global._calculateSecuritySigning("bmana", Global._system_manacount.ToString()))
				Global._system_manacount -= int.Parse((obj1 = spellhash["manacost"]).ToString());
			else
				yield break;
      Global._generateSecuritySignings("bmana", Global._system_manacount.ToString());
      Global.globalBus.SendMessage("c_StartController_command_spendSomeCard", spellhash["type"]);
      spellhash["currentcooldown"] = spellhash["cooldown"];
      Global.globalBus.SendMessage("c_GameController_BattleSpells_command_spell_poisongas", new Array(new object[4]
      {
        spellhash,
        posv,
        posr,
        posc
      }));
    }
    else if (RuntimeServices.EqualityOperator(spellhash["type"], "spell_napalm"))
    {
      if(Global._getSecuritySigning("bmana") == Global._calculateSecuritySigning("bmana", Global._system_manacount.ToString()))
				Global._system_manacount -= int.Parse((obj1 = spellhash["manacost"]).ToString());
			else
				yield break;
      Global._generateSecuritySignings("bmana", Global._system_manacount.ToString());
      Global.globalBus.SendMessage("c_StartController_command_spendSomeCard", spellhash["type"]);
      spellhash["currentcooldown"] = spellhash["cooldown"];
      Global.globalBus.SendMessage("c_GameController_BattleSpells_command_spell_napalm", new Array(new object[4]
      {
        spellhash,
        posv,
        posr,
        posc
      }));
    }
    // This tail runs for every type, including one that matches no branch. In that case no mana is
    // spent, but the statistic is still recorded and the selection is still cleared.
    spellhash["brightflag"] = true;
    object obj2 = spellhash["cardtype"];
    if (!(obj2 is string))
      obj2 = RuntimeServices.Coerce(obj2, typeof (string));
    Global._setBattleBuildStatistic((string) obj2);
    Global._isCurrentSelectedCard = false;
    // Both cursor objects built by SPELLCURRENTSELECT are destroyed here, and the shared hashtable
    // reference is dropped. Global then describes no selected card.
    UnityEngine.Object.Destroy(Global._currentSelectedCardCursorTransparentGO);
    UnityEngine.Object.Destroy(Global._currentSelectedCardCursorGO);
    Global._currentSelectedCardHashtable = null;
    Global._GAME_CURSOR = "select";
    if (Global._isTutorialShowing)
      Global._isTutorialBuildHasSet = true;
    Global._selectedCardName = string.Empty;
  }

  /// <summary>
  /// Prepares targeting for a spell. It sets the two offset flags, records the spell as the current
  /// card, builds the cursors, and timestamps the selection with Time.time.
  /// </summary>
  public virtual void c_GameController_BattleSpells_command_SPELLCURRENTSELECT(Hashtable spellhash)
  {
    if (RuntimeServices.EqualityOperator(spellhash["type"], "spell_nuclearexplosion"))
    {
      // The nuke uses both offsets. Bombing offsets only by cell, and every other spell uses
      // neither. generateSpellCursor reads these flags when it places its cubes.
      Global._isSpellFiredWithOffsetByRow = true;
      Global._isSpellFiredWithOffsetByCell = true;
    }
    else if (RuntimeServices.EqualityOperator(spellhash["type"], "spell_bombing"))
    {
      Global._isSpellFiredWithOffsetByRow = false;
      Global._isSpellFiredWithOffsetByCell = true;
    }
    else
    {
      Global._isSpellFiredWithOffsetByRow = false;
      Global._isSpellFiredWithOffsetByCell = false;
    }
    // The hashtable and flags must be stored before generateSpellCursor runs, because it reads
    // both _currentSelectedCardHashtable["type"] and the offset flags.
    Global._currentSelectedCardHashtable = spellhash;
    Global._currentSelectedCardCursorGO = new GameObject();
    // A type missing from spellSizes makes the lookup return null, and the unboxing cast to
    // Vector2 then throws.
    Global._currentSelectedCardCursorTransparentGO = this.generateSpellCursor((Vector2) this.spellSizes[spellhash["type"]]);
    Global._isCurrentSelectedCard = true;
    Global._currentSelectedCardTime = Time.time;
  }

  /// <summary>
  /// Builds the transparent cursor: one select cube per footprint tile under a new root object,
  /// which starts at y 100. Tiles are 6.1 units apart across and 6 units apart in depth, and are
  /// placed relative to the root.
  /// </summary>
  private GameObject generateSpellCursor(Vector2 vv)
  {
    int cols = (int) vv.x;
    int rows = (int) vv.y;
    GameObject gameObject = new GameObject();
    gameObject.transform.position = new Vector3(0.0f, 100f, 0.0f);
    // Outside bombing, x is index1*6.1 - cols*6.1/2, plus 3.05 unless row offset is set. z follows
    // the same pattern with 6 and 3. For napalm (9x1, no offsets), x runs from -24.4 to 24.4 and z
    // is 0, centred on the root. For the nuke (2x2, both offsets), x is -6.1 or 0 and z is -6 or
    // 0, so the root sits at a corner.
    for (int index1 = 0; index1 < cols; ++index1)
    {
      for (int index2 = 0; index2 < rows; ++index2)
      {
        GameObject cube = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_selectcube"), Vector3.zero, Quaternion.identity);
        cube.transform.parent = gameObject.transform;
        // Bombing ignores the flags, adding no shift in x and +3 in z. Its 2x5 grid gets x of -6.1
        // or 0 and z of -12, -6, 0, 6, 12. That matches its damage area of cells posc..posc+1 over
        // rows posr-2..posr+2.
        if (RuntimeServices.EqualityOperator(Global._currentSelectedCardHashtable["type"], "spell_bombing"))
			cube.transform.localPosition = new Vector3((float) index1 * 6.1f - (float) cols * 6.1f / 2f, 0.2f, (float) index2 * 6f - (float) rows * 6f / 2f + 3f);
        else
			cube.transform.localPosition = new Vector3((float) index1 * 6.1f - (float) cols * 6.1f / 2f + (!Global._isSpellFiredWithOffsetByRow ? 3.05f : 0.0f), 0.2f, (float) index2 * 6f - (float) rows * 6f / 2f + (!Global._isSpellFiredWithOffsetByCell ? 3f : 0.0f));
        cube.transform.localEulerAngles = Vector3.zero;
        // Each cube's "box443" child gets a ping-pong fade at 0.8. The fade runs as a coroutine on
        // the bus's c_DestroyController, not on this component.
        cube.transform.localScale = new Vector3(1f, 1f, 1f);
        ((c_DestroyController) Global.globalBus.GetComponent(typeof (c_DestroyController))).StartCoroutine(Global._p_FadeAlphaOnSelectCube_pingpong(0.8f, "FadeOut", ((Component) cube.transform.Find("box443")).gameObject));
      }
    }
    return gameObject;
  }

  /// <summary>
  /// Napalm burns the whole target row. posc is not read, so every cell from 0 to 8 in row posr is
  /// hit after a 0.5-second delay.
  /// </summary>
  public virtual IEnumerator c_GameController_BattleSpells_command_spell_napalm(Array arr)
  {
    c_GameController_BattleSpells controllerBattleSpells = this;
    object obj = arr[0];
    if (!(obj is Hashtable))
      obj = RuntimeServices.Coerce(obj, typeof (Hashtable));
    Hashtable spellhash = (Hashtable) obj;
    int posr = RuntimeServices.UnboxInt32(arr[2]);
    controllerBattleSpells.gen_spell_napalm_effs(posr);
    yield return new WaitForSeconds(0.5f);
    // One hitMobs table covers all nine cells, so each mob is damaged at most once per cast.
    Hashtable hitMobs = new Hashtable();
    for (int index = 0; index <= 8; ++index)
    {
      // A mob whose forward and backward cells are both in this row is matched twice, but takes
      // damage only once.
      controllerBattleSpells.takeDamageForOneMob(spellhash, posr, index, false, false, false, hitMobs);
      controllerBattleSpells.testDrawSpellPlacesWhereDamageCanBe(posr, index, 1.5f);
    }
  }

  /// <summary>
  /// Starts one fire-wall coroutine per cell of the row. That is nine coroutines, all running in
  /// parallel.
  /// </summary>
  private void gen_spell_napalm_effs(int posr)
  {
    c_GameController_BattleSpells controllerBattleSpells = this;
    for (int cell = 0; cell <= 8; ++cell)
      controllerBattleSpells.StartCoroutine_Auto(controllerBattleSpells.gen_spell_napalm_effs_one(Global.getVector3OfTileByRowCol(posr, cell, false, false)));
  }

  /// <summary>
  /// The fire wall is placed at ground level (y 0) and plays its own sound, so a full row plays
  /// nine sounds. After 1.5 seconds its emitters stop, and the object is destroyed 5 seconds later.
  /// </summary>
  private IEnumerator gen_spell_napalm_effs_one(Vector3 posv)
  {
    posv.y = 0.0f;
    GameObject someFX = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellfirewall"), posv, Quaternion.identity);
    Global._playSound(((Component) this).gameObject, "spell_napalm_fire");
    yield return new WaitForSeconds(1.5f);
    if (someFX != null)
      Global.TurnOffEmittersHierarchy(someFX.transform);
    if (someFX != null)
      Global.WaiterDestroyer(someFX, 5);
  }

  /// <summary>
  /// Poison gas damages the 3x3 block around (posr, posc) in repeated ticks and marks each hit mob
  /// as poisoned. Damage starts 0.5 seconds after the cloud appears.
  /// </summary>
  public virtual IEnumerator c_GameController_BattleSpells_command_spell_poisongas(Array arr)
  {
    object obj = arr[0];
    if (!(obj is Hashtable))
      obj = RuntimeServices.Coerce(obj, typeof (Hashtable));
    Hashtable spellhash = (Hashtable) obj;
    Vector3 posv = (Vector3) arr[1];
    int posr =  RuntimeServices.UnboxInt32(arr[2]);
    int posc =  RuntimeServices.UnboxInt32(arr[3]);
    this.StartCoroutine_Auto(this.gen_spell_poisongas_effs(posv, spellhash));
    yield return new WaitForSeconds(0.5f);
    object obj1 = spellhash["duration"];
    if (!(obj1 is string))
      obj1 = RuntimeServices.Coerce(obj1, typeof (string));
    float duration = float.Parse((string) obj1, CultureInfo.InvariantCulture);
    object obj2 = spellhash["pausebetweendamage"];
    if (!(obj2 is string))
      obj2 = RuntimeServices.Coerce(obj2, typeof (string));
    // The tick count is floor(duration / pausebetweendamage), with both values parsed with the
    // invariant culture. For example, "6" and "1.5" give 4 ticks. A duration shorter than the
    // pause gives 0 ticks, and no damage is dealt.
    int ticks = Mathf.FloorToInt(duration / float.Parse((string) obj2, CultureInfo.InvariantCulture));
    for (int k = 0; k < ticks; ++k)
    {
      // A fresh hitMobs table each tick lets a mob take damage once per tick. A mob covering two
      // cells of the block is still hit only once in that tick.
      Hashtable hitMobs = new Hashtable();
      for (int rr = -1; rr <= 1; ++rr)
      {
        for (int cc = -1; cc <= 1; ++cc)
        {
          takeDamageForOneMob(spellhash, posr + rr, posc + cc, false, false, true, hitMobs);
          testDrawSpellPlacesWhereDamageCanBe(posr + rr, posc + cc, 1);
        }
      }
      object obj3 = spellhash["pausebetweendamage"];
      if (!(obj3 is string))
        obj3 = RuntimeServices.Coerce(obj3, typeof (string));
      // The pause is read again from the hashtable on each tick and waited after every tick,
      // including the last. With the example above, damage lands at 0.5, 2.0, 3.5 and 5.0 seconds,
      // and the cleanup follows at 6.5.
      yield return new WaitForSeconds(float.Parse((string) obj3, CultureInfo.InvariantCulture));
    }
    // When the gas ends, isPoisoned is cleared on every mob in Global._mobs, not only on those
    // this cast hit.
    foreach(DictionaryEntry npcGoupPairEntry1 in Global._mobs)
    {
      Hashtable npcGroupPairHashtable = (Hashtable) npcGoupPairEntry1.Value;
      foreach(DictionaryEntry npcGoupPairEntry2 in npcGroupPairHashtable)
      {
        GameObject npcGameObject = (npcGoupPairEntry2.Value as Hashtable)["go"] as GameObject;
        if (npcGameObject != null && npcGameObject.GetComponent(typeof (s_NpcParams)) != null)
          ((s_NpcParams) npcGameObject.GetComponent(typeof (s_NpcParams))).isPoisoned = false;
      }
    }
  }

  /// <summary>
  /// The cloud floats 2.5 units above the target and lasts duration seconds from its creation. Its
  /// emitters are then stopped, and the object is destroyed 10 seconds later.
  /// </summary>
  private IEnumerator gen_spell_poisongas_effs(Vector3 posv, Hashtable spellhash)
  {
    posv.y += 2.5f;
    GameObject someFX = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellpoisonouscloud"), posv, Quaternion.identity);
    Global._playSound(((Component) this).gameObject, "spell_poisongas");
    object obj = spellhash["duration"];
    if (!(obj is string))
      obj = RuntimeServices.Coerce(obj, typeof (string));
    yield return new WaitForSeconds(float.Parse((string) obj, CultureInfo.InvariantCulture));
    if (someFX != null)
      Global.TurnOffEmittersHierarchy(someFX.transform);
    if (someFX != null)
      Global.WaiterDestroyer(someFX, 10);
  }

  /// <summary>
  /// Bombing drops ten fireballs over rows posr-2..posr+2 and cells posc..posc+1, spawning them 0.1
  /// seconds apart.
  /// </summary>
  public virtual IEnumerator c_GameController_BattleSpells_command_spell_bombing(Array arr)
  {
    object obj = arr[0];
    if (!(obj is Hashtable))
      obj = RuntimeServices.Coerce(obj, typeof (Hashtable));
    Hashtable spellhash = (Hashtable) obj;
    Vector3 posv = (Vector3) arr[1];
    int posr = RuntimeServices.UnboxInt32(arr[2]);
    int posc = RuntimeServices.UnboxInt32(arr[3]);
    for (int index1 = -2; index1 <= 2; ++index1)
    {
      for (int index2 = 0; index2 <= 1; ++index2)
      {
        this.StartCoroutine_Auto(this.gen_spell_bombing_effs(Global.getVector3OfTileByRowCol(posr + index1, posc + index2, false, false)));
        // Because of the staggering, spawning takes 1 second in total. Damage is applied only
        // after the last wait.
        yield return new WaitForSeconds(0.1f);
      }
    }
    // All ten cells share one hitMobs table, so a mob is damaged once per bombing. Damage for
    // every cell is applied together, in one pass.
    Hashtable hitMobs = new Hashtable();
    for (int index1 = -2; index1 <= 2; ++index1)
    {
      for (int index2 = 0; index2 <= 1; ++index2)
      {
        this.takeDamageForOneMob(spellhash, posr + index1, posc + index2, true, false, false, hitMobs);
        this.testDrawSpellPlacesWhereDamageCanBe(posr + index1, posc + index2, 4f);
      }
    }
  }

  /// <summary>
  /// A fireball starts 45 units above the tile and is tilted -90 degrees about x. Its sound plays
  /// on the walker camera, not on the tile.
  /// </summary>
  private IEnumerator gen_spell_bombing_effs(Vector3 posv)
  {
    posv.y += 45f;
    GameObject someFX = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_fireball_fly_another"), posv, Quaternion.identity);
    someFX.transform.Rotate(-90f, 0.0f, 0.0f);
    Global._playSound(Global._walkerCamera, "spell_bombing_attack");
    // The fireball falls to y 0 in 0.5 seconds. The explosion spawns at y 0.4 when the wait ends.
    // The fireball is destroyed 0.8 seconds later, and the explosion's light fades while its
    // emitters stop 2 seconds on.
    iTween.MoveTo(someFX, new Hashtable { { "x", posv.x }, { "y", 0 }, { "z", posv.z }, { "time", 0.5f }, { "delay", 0 }, { "easetype", "easeOutQuad" } });
    yield return new WaitForSeconds(0.5f);
    GameObject someFXExp = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_BombExplosion"), new Vector3(posv.x, 0.4f, posv.z), Quaternion.identity);
    if (someFX != null)
      Global.TurnOffEmittersHierarchy(someFX.transform);
    if (someFX != null)
      Global.WaiterDestroyer(someFX, 0.8f);
    if (someFXExp != null)
      Global._p_FadeOutLight(0.3f, someFXExp, 5);
    yield return new WaitForSeconds(2f);
    if (someFXExp != null)
      Global.TurnOffEmittersHierarchy(someFXExp.transform);
    if (someFXExp != null)
      Global.WaiterDestroyer(someFXExp, 5);
    yield break;
  }

  /// <summary>
  /// The nuke damages the 2x2 block from (posr, posc) to (posr+1, posc+1), 0.5 seconds after
  /// launch, with one shared hitMobs table. It then leaves a timed crater on each of the four
  /// tiles.
  /// </summary>
  public virtual IEnumerator c_GameController_BattleSpells_command_spell_nuclearexplosion(Array arr)
  {
    object obj1 = arr[0];
    if (!(obj1 is Hashtable))
      obj1 = RuntimeServices.Coerce(obj1, typeof (Hashtable));
    Hashtable spellhash = (Hashtable) obj1;
    Vector3 posv = (Vector3) arr[1];
    int posr = RuntimeServices.UnboxInt32(arr[2]);
    int posc = RuntimeServices.UnboxInt32(arr[3]);
    this.StartCoroutine_Auto(this.gen_spell_nuclearexplosion_effs(posv));
    yield return new WaitForSeconds(0.5f);
    Hashtable hitMobs = new Hashtable();
    for (int index1 = 0; index1 <= 1; ++index1)
    {
      for (int index2 = 0; index2 <= 1; ++index2)
      {
        this.takeDamageForOneMob(spellhash, posr + index1, posc + index2, true, false, false, hitMobs);
        this.testDrawSpellPlacesWhereDamageCanBe(posr + index1, posc + index2, 4f);
      }
    }
    // Global._fireball_craters counts the active craters per tile, stored as strings under the key
    // "row_cell". Each new crater adds one here, and its coroutine subtracts one when it expires.
    // Overlapping nukes on the same tile can therefore stack, for example "2" while two craters
    // are active.
    for (int index1 = 0; index1 <= 1; ++index1)
    {
      for (int index2 = 0; index2 <= 1; ++index2)
      {
        Hashtable fireball_craters;
        string key;
        // With posr 3, posc 4, index1 1 and index2 0, the key is "4_4". A tile seen for the first
        // time is added with "1".
        if (Global._fireball_craters.ContainsKey((posr + index1).ToString() + "_" + (index2 + posc).ToString()))
        {
          fireball_craters = Global._fireball_craters;
          key = (posr + index1).ToString() + "_" + (index2 + posc).ToString();
          object obj2 = Global._fireball_craters[(posr + index1).ToString() + "_" + (index2 + posc).ToString()];
          if (!(obj2 is string))
            obj2 = RuntimeServices.Coerce(obj2, typeof (string));
          fireball_craters[key] = (int.Parse((string) obj2) + 1).ToString();
        }
        else
          Global._fireball_craters.Add((posr + index1).ToString() + "_" + (index2 + posc).ToString(), "1");
        c_GameController_BattleSpells controllerBattleSpells = this;
        Vector3 vector3 = Global.getVector3OfTileByRowCol(posr + index1, posc + index2, false, false);
        object obj2_1 = spellhash["duration"];
        if (!(obj2_1 is string))
          obj2_1 = RuntimeServices.Coerce(obj2_1, typeof (string));
        double duration = (double) float.Parse((string) obj2_1, CultureInfo.InvariantCulture);
        int rr = posr + index1;
        int cc = posc + index2;
        controllerBattleSpells.StartCoroutine_Auto(controllerBattleSpells.gen_spell_nuclearexplosion_effs_crater(vector3, (float) duration, rr, cc));
      }
    }
  }

  /// <summary>
  /// Shows a flattened crater (scale 0.35, 1, 0.35) 0.4 units above the tile for duration seconds.
  /// It then releases its count in _fireball_craters and destroys the object after 0.3 seconds.
  /// </summary>
  private IEnumerator gen_spell_nuclearexplosion_effs_crater(Vector3 posv, float duration, int rr, int cc)
  {
    posv.y += 0.4f;
    GameObject someFX = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellfireball_crater"), posv, Quaternion.identity);
    someFX.transform.localScale = new Vector3(0.35f, 1f, 0.35f);
    yield return new WaitForSeconds(duration);
    Hashtable fireball_craters = Global._fireball_craters;
    string key2 = rr.ToString() + "_" + cc.ToString();
    object obj2 = Global._fireball_craters[rr.ToString() + "_" + cc.ToString()];
    if (!(obj2 is string))
      obj2 = RuntimeServices.Coerce(obj2, typeof (string));
    // The count is decremented but the key is never removed. A tile whose craters have all expired
    // keeps "0".
    fireball_craters[key2] = (int.Parse((string) obj2) - 1).ToString();
    if (someFX != null)
      Global.TurnOffEmittersHierarchy(someFX.transform);
    if (someFX != null)
      Global.WaiterDestroyer(someFX, 0.3f);
    yield break;
  }

  /// <summary>
  /// Drops the bomb from 45 units up, shifted 2 units toward negative x and z, over a 0.4-second
  /// tween. The mushroom spawns at 0.25 s and the blast wave, with the hit sound, at 0.35 s. Both
  /// are at y 0.4 under the drop point. Their lights fade over 1.2 s and 0.3 s, and all effects are
  /// stopped and destroyed 2 seconds later.
  /// </summary>
  private IEnumerator gen_spell_nuclearexplosion_effs(Vector3 posv)
  {
    posv.y += 45f;
    posv.x -= 2f;
    posv.z -= 2f;
    GameObject someFX = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_BombAtom"), posv, Quaternion.identity);
    someFX.transform.Rotate(-90f, 0.0f, 0.0f);
    iTween.MoveTo(someFX, new Hashtable { { "x", posv.x }, { "y", 0 }, { "z", posv.z }, { "time", 0.4f }, { "delay", 0 }, { "easetype", "easeOutQuad" } });
    yield return new WaitForSeconds(0.25f);
    GameObject someFXExpMush = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_NuclearBlastExplosion"), new Vector3(posv.x, 0.4f, posv.z), Quaternion.identity);
    
    yield return new WaitForSeconds(0.1f);
    GameObject someFXExp = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("effs_NuclearBlastWave"), new Vector3(posv.x, 0.4f, posv.z), Quaternion.identity);
    Global._playSound(someFXExp, "spell_nuclearexplosion_hit");
    if (someFX != null)
      Global.TurnOffEmittersHierarchy(someFX.transform);
    if (someFX != null)
      Global.WaiterDestroyer(someFX, 0.7f);
    if (someFXExp != null)
      Global._p_FadeOutLight(0.3f, someFXExp, 5);
    if (someFXExpMush != null)
      Global._p_FadeOutLight(1.2f, someFXExpMush, 5);
    yield return new WaitForSeconds(2f);
    if (someFXExp != null)
      Global.TurnOffEmittersHierarchy(someFXExp.transform);
    if (someFXExp != null)
      Global.WaiterDestroyer(someFXExp, 5);
    if (someFXExpMush != null)
      Global.TurnOffEmittersHierarchy(someFXExpMush.transform);
    if (someFXExpMush != null)
      Global.WaiterDestroyer(someFXExpMush, 5);
    yield break;
  }

  /// <summary>
  /// Maddens at most one mob on the given row and cell through takeMadnessForOneMob. It runs
  /// synchronously and uses the same four-item argument layout as the spell coroutines.
  /// </summary>
  public virtual void c_GameController_BattleSpells_command_spellmadness(Array arr)
  {
    c_GameController_BattleSpells controllerBattleSpells = this;
    object obj = arr[0];
    if (!(obj is Hashtable))
      obj = RuntimeServices.Coerce(obj, typeof (Hashtable));
    Hashtable spellhash = (Hashtable) obj;
    Vector3 posv = (Vector3) arr[1];
    int posr = RuntimeServices.UnboxInt32(arr[2]);
    int posc = RuntimeServices.UnboxInt32(arr[3]);
    controllerBattleSpells.takeMadnessForOneMob(spellhash, posr, posc);
    controllerBattleSpells.testDrawSpellPlacesWhereDamageCanBe(posr, posc, 4f);
  }

  /// <summary>
  /// The plasma beam hits one tile. A flash plays first, and after 0.6 seconds the explosion spawns
  /// and the damage lands. The flash is destroyed 1 second after cleanup, and the explosion 10
  /// seconds after.
  /// </summary>
  public virtual IEnumerator c_GameController_BattleSpells_command_spell_plasmabeam(Array arr)
  {
    object obj = arr[0];
    if (!(obj is Hashtable))
      obj = RuntimeServices.Coerce(obj, typeof (Hashtable));
    Hashtable spellhash = (Hashtable) obj;
    Vector3 posv = (Vector3) arr[1];
    int posr = RuntimeServices.UnboxInt32(arr[2]);
    int posc = RuntimeServices.UnboxInt32(arr[3]);
    posv.y += 0.1f;
    Global._playSound(((Component) this).gameObject, "spell_plasmabeam");
    GameObject someFX = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_plasma_flash"), posv, Quaternion.identity);

    yield return new WaitForSeconds(0.6f);


    GameObject someBumFX = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("spells_PlasmaExplosion"), posv, Quaternion.identity);
    someBumFX.transform.Rotate(-90f, 0.0f, 0.0f);
    // A new, empty hitMobs table is enough because a single tile is damaged only once.
    takeDamageForOneMob(spellhash, posr, posc, true, false, false, new Hashtable());
    testDrawSpellPlacesWhereDamageCanBe(posr, posc, 4f);
    yield return new WaitForSeconds(0.4f);
    if (someFX != null)
      Global.TurnOffEmittersHierarchy(someFX.transform);
    if (someFX != null)
      Global.WaiterDestroyer(someFX, 1);
    if (someBumFX != null)
      Global.TurnOffEmittersHierarchy(someBumFX.transform);
    if (someBumFX != null)
      Global.WaiterDestroyer(someBumFX, 10);
    if (someBumFX != null)
      Global._p_FadeOutLight(0.1f, someBumFX, 5);
    yield break;
  }

  private void testDrawSpellPlacesWhereDamageCanBe(int rr, int cc, float dtime)
  {
  }

  /// <summary>
  /// Gathers every live mob on row posr whose forward or backward cell is posc and that is not
  /// already maddened. It then sends one of them, chosen at random, to the madness handler. With no
  /// match it does nothing.
  /// </summary>
  private void takeMadnessForOneMob(Hashtable spellhash, int posr, int posc)
  {
    Array array = new Array();
    foreach (DictionaryEntry npcGoupPairEntry in Global._mobs)
    {
      object obj1 = npcGoupPairEntry.Value;
      if (!(obj1 is Hashtable))
        obj1 = RuntimeServices.Coerce(obj1, typeof (Hashtable));
      Hashtable npcGroupPairHashtable = (Hashtable) obj1;
      foreach (DictionaryEntry npcGoupPairEntry2 in npcGroupPairHashtable)
      {
        GameObject go = (npcGoupPairEntry2.Value as Hashtable)["go"] as GameObject;
        if (!(go == null) && (((s_NpcParams) go.GetComponent(typeof (s_NpcParams))).cellForward == posc || ((s_NpcParams) go.GetComponent(typeof (s_NpcParams))).cellBackward == posc))
        {
          int num1 = (int) ((s_NpcParams) go.GetComponent(typeof (s_NpcParams))).row;
          int num2 = posr;
          if (num1 == num2 && !((s_NpcParams) go.GetComponent(typeof (s_NpcParams))).isMadness && !((s_NpcParams) go.GetComponent(typeof (s_NpcParams))).isDead)
            array.Push(go);
        }
      }
    }
    if (array.length <= 0)
      return;
    // Random.Range(0, n*100) returns 0..n*100-1, and integer division by 101 turns that into an
    // index. For n = 3, values 0–100 give 0, 101–201 give 1, and 202–299 give 2.
    Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_SPELL_spellmadness", array[Mathf.FloorToInt((float) (UnityEngine.Random.Range(0, array.length * 100) / 101))]);
  }

  /// <summary>
  /// Damages every mob in Global._mobs that stands on the given tile, is alive, is not maddened,
  /// and is not yet in hitMobs. Each group in _mobs is a hashtable of entries whose "go" holds the
  /// mob object.
  /// </summary>
  private void takeDamageForOneMob(Hashtable spellhash, int posr, int posc, bool canDamageOzMonkey, bool canDamageDwarfBottom, bool isPoison, Hashtable hitMobs)
  {
    foreach (DictionaryEntry npcGoupPairEntry in Global._mobs)
    {
      object obj1 = npcGoupPairEntry.Value;
      if (!(obj1 is Hashtable))
        obj1 = RuntimeServices.Coerce(obj1, typeof (Hashtable));
      Hashtable npcGroupPairHashtable = (Hashtable) obj1;
      foreach (DictionaryEntry npcGoupPairEntry2 in npcGroupPairHashtable)
      {
        GameObject go = (npcGoupPairEntry2.Value as Hashtable)["go"] as GameObject;
        // A mob spans two cells, so it matches when either its forward or its backward cell equals
        // posc, provided its row equals posr.
        if (!(go == null) && (((s_NpcParams) go.GetComponent(typeof (s_NpcParams))).cellForward == posc || ((s_NpcParams) go.GetComponent(typeof (s_NpcParams))).cellBackward == posc))
        {
          int num1 = (int) ((s_NpcParams) go.GetComponent(typeof (s_NpcParams))).row;
          int num2 = posr;
          // Maddened and dead mobs take no damage, nor a mob this spell has already hit.
          if (num1 == num2 && !((s_NpcParams) go.GetComponent(typeof (s_NpcParams))).isMadness && !((s_NpcParams) go.GetComponent(typeof (s_NpcParams))).isDead && !hitMobs.ContainsKey(go))
          {
            // The mob is recorded in hitMobs before damage is applied. Callers that reuse the
            // table across cells rely on this to skip it on later cells.
            hitMobs[go] = true;
            object obj2 = spellhash["damagemin"];
            if (!(obj2 is string))
              obj2 = RuntimeServices.Coerce(obj2, typeof (string));
            int damagemin = int.Parse((string) obj2);
            object obj3 = spellhash["damagemax"];
            if (!(obj3 is string))
              obj3 = RuntimeServices.Coerce(obj3, typeof (string));
            // Random.Range with int bounds excludes the maximum. For example, "10" and "20" give
            // 10 to 19 damage, and equal bounds always give that value.
            int damage = Mathf.FloorToInt((float) UnityEngine.Random.Range(damagemin, int.Parse((string) obj3)));
            ((s_NpcParams) go.GetComponent(typeof (s_NpcParams))).life_CUR = ((s_NpcParams) go.GetComponent(typeof (s_NpcParams))).life_CUR - damage;
            // After life_CUR is reduced, the hit is reported through the bus with [true, mob] so
            // the strike can be shown. Poison spells also flag the mob as poisoned.
            Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new Array(new object[2]
            {
              true,
              go
            }));
            if (isPoison)
              ((s_NpcParams) go.GetComponent(typeof (s_NpcParams))).isPoisoned = true;
          }
        }
      }
    }
  }
}
