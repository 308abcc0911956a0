/// <summary>
/// A mine on the board that waits until its card's speedAttack delay has run out after it appears,
/// then blows up and damages enemies around it. Start spawns a flashing ready effect and records
/// the start time. Update checks that time each frame and launches the explosion coroutine, which
/// sets isStartAttack so the explosion runs only once. The coroutine swaps the flash for a blast
/// effect, rolls damage from the card's range and passes it through the global bonus helpers, then
/// hits the 3x3 block of rows and cells around the mine. It finishes by marking the card dead,
/// destroying the mine and dropping its "row_cell" key from Global._traps.
/// </summary>
[System.Serializable]
public class s_AI_tower_rw_Mine : UnityEngine.MonoBehaviour
{

  /// <summary>
  /// Time.time when Start ran; Update measures the arming delay from it.
  /// </summary>
  private float creatureCanAttackTime;
  /// <summary>
  /// Set by the explosion coroutine before its first yield; once it is true, Update returns at
  /// once.
  /// </summary>
  private bool isStartAttack;
  /// <summary>
  /// Ready flash spawned in Start; the coroutine checks it against null before each use.
  /// </summary>
  private UnityEngine.GameObject bombreadyEffect;

  public virtual void Start()
  {
    this.creatureCanAttackTime = UnityEngine.Time.time;
    this.bombreadyEffect = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(Global.gass.Load("spells_MineFlash"), new UnityEngine.Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y, this.gameObject.transform.position.z), UnityEngine.Quaternion.identity)));
    // Hands the flash to the destroy controller under the "newbattleeffects" group, the same way
    // the blast effect is handed over later.
    Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new System.Object[]{"newbattleeffects", this.bombreadyEffect}));
  }

  /// <summary>
  /// Empty handlers: these message names are accepted and do nothing.
  /// </summary>
  public virtual void s_AI_tower_Mine_command_BeginBeAutomaticBoy()
  {
  }

  public virtual void s_AI_tower_Mine_command_StopBeAutomaticBoy()
  {
  }

  public virtual void Update()
  {
    s_AI_tower_rw_Mine mine = this;
    if (this.isStartAttack)
    {
      return;
    }
    // Fires once more than speedAttack seconds have passed since Start. For example, with Start at
    // 10 s and speedAttack 3, it fires on the first frame after 13 s; at exactly 3 s it still
    // waits.
    if (!((UnityEngine.Time.time - this.creatureCanAttackTime <= ((float)(((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).speedAttack)))))
    {
      // Acts as a plain if: while the tutorial stop flag is set, the mine stays armed and the
      // check repeats next frame.
      while (Global._tutorial_battle_stop)
      {
        return;
      }
      // StartCoroutine runs the coroutine up to its first yield at once, so isStartAttack is
      // already true when the next frame's Update runs.
      this.StartCoroutine_Auto(mine.s_AI_tower_Mine_command_wideExplosion());
    }
  }

  private System.Collections.IEnumerator s_AI_tower_Mine_command_wideExplosion()
  {
    // The death notice for the card's label goes out first, before any delay.
    Global.globalBus.SendMessage("c_GameController_Battle_DeathUserCard", ((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).label);
    this.isStartAttack = true;
    // Waits the distance between the value setAnimation returns for "attack" and 0.8 s. For
    // example, 1.2 gives 0.4 s and 0.5 gives 0.3 s, so the wait is never negative.
    yield return new UnityEngine.WaitForSeconds(((float)(UnityEngine.Mathf.Abs(((float)(((s_CardAnimationDistribution)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardAnimationDistribution)))).setAnimation("attack")) - 0.8f)))));
    // The flash is faded out in three steps: emitters off, destruction after 0.2 s, then a light
    // fade. Each step is guarded, since a destroyed Unity object compares equal to null.
    if (((UnityEngine.Object)(this.bombreadyEffect)) != ((UnityEngine.Object)(null)))
    {
      Global.TurnOffEmittersHierarchy(this.bombreadyEffect.transform);
    }
    if (((UnityEngine.Object)(this.bombreadyEffect)) != ((UnityEngine.Object)(null)))
    {
      Global.WaiterDestroyer(this.bombreadyEffect, 0.2f);
    }
    if (((UnityEngine.Object)(this.bombreadyEffect)) != ((UnityEngine.Object)(null)))
    {
      Global._p_FadeOutLight(0.1f, this.bombreadyEffect, 3f);
    }
    // The blast spawns 0.4 units above the mine and then gets a sound, destroy-controller
    // registration and a light fade.
    UnityEngine.GameObject spellBumGO = ((UnityEngine.GameObject)(UnityEngine.Object.Instantiate(Global.gass.Load("spells_BigGunExplosion"), new UnityEngine.Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.4f, this.gameObject.transform.position.z), UnityEngine.Quaternion.identity)));
    Global._playSound(spellBumGO, "trap_mine_explosion");
    Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new System.Object[]{"newbattleeffects", spellBumGO}));
    if (((UnityEngine.Object)(spellBumGO)) != ((UnityEngine.Object)(null)))
    {
      Global._p_FadeOutLight(0.3f, spellBumGO, 5f);
    }
    // Base damage is a random roll between damage_MIN and damage_MAX, floored to an int. It is
    // then passed through the two global bonus helpers in order before the area hit.
    int damage = UnityEngine.Mathf.FloorToInt(((float)(UnityEngine.Random.Range(((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).damage_MIN, ((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).damage_MAX))));
    damage = Global.increaseDamageForSpellCallToArms(damage);
    damage = Global.increaseDamageFromRadarTower(damage);
    setDamageToNpcsUnderAttacked(damage);
    // After 0.1 s the card is marked dead and the blast's emitters stop, with the blast object
    // destroyed 5 s later; after another 0.1 s the mine itself is destroyed.
    yield return new UnityEngine.WaitForSeconds(0.1f);
    ((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).isDead = true;
    if (((UnityEngine.Object)(spellBumGO)) != ((UnityEngine.Object)(null)))
    {
      Global.TurnOffEmittersHierarchy(spellBumGO.transform);
    }
    if (((UnityEngine.Object)(spellBumGO)) != ((UnityEngine.Object)(null)))
    {
      Global.WaiterDestroyer(spellBumGO, 5);
    }
    yield return new UnityEngine.WaitForSeconds(0.1f);
    // Destroy takes effect after the current frame, so the GetComponent calls on the next line
    // still reach the card parameters to build the key. For example, row 2 and cell 5 give "2_5".
    UnityEngine.Object.Destroy(this.gameObject);
    Global._traps.Remove(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).row.ToString(), "_"), ((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).cell.ToString()));
  }

  /// <summary>
  /// Hits every living enemy whose forward or backward cell lies within one column of the mine, in
  /// the mine's row and the rows just above and below it. Global._mobs is keyed by row number as
  /// text, and each row holds a table whose values carry the enemy object under "go".
  /// </summary>
  private void setDamageToNpcsUnderAttacked(int damage)
  {
    {
      // i runs over the row offsets -1, 0 and 1; a row missing from Global._mobs is skipped.
      int i = -1;
      for (; i <= 1; i++)
      {
        if (Global._mobs.ContainsKey((((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).row + i).ToString()))
        {
          System.Collections.Hashtable mobs;
          {
            System.Object mobsValue = Global._mobs[(((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).row + i).ToString()];
            if (!(mobsValue is System.Collections.Hashtable))
            {
              mobsValue = Boo.Lang.Runtime.RuntimeServices.Coerce(mobsValue, typeof(System.Collections.Hashtable));
            }
            mobs = ((System.Collections.Hashtable)(mobsValue));
          }
          // hitNpcs is made anew for each row, so the once-per-enemy rule holds within a row.
          System.Collections.Hashtable hitNpcs = new System.Collections.Hashtable();
          {
            int j = -1;
            // For each column offset the whole row table is walked again, but an enemy whose
            // forward and backward cells both fall in the 3x3 block takes damage only once.
            for (; j <= 1; j++)
            {
              System.Collections.IEnumerator mobsEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(mobs);
              while (mobsEnumerator.MoveNext())
              {
                System.Collections.DictionaryEntry mobsV;
                System.Object current = mobsEnumerator.Current;
                {
                  mobsV = ((System.Collections.DictionaryEntry)(current));
                }
                UnityEngine.GameObject npcGO;
                {
                  System.Object goValue = (((System.Collections.Hashtable)(mobsV.Value)))["go"];
                  if (!(goValue is UnityEngine.GameObject))
                  {
                    goValue = Boo.Lang.Runtime.RuntimeServices.Coerce(goValue, typeof(UnityEngine.GameObject));
                  }
                  npcGO = ((UnityEngine.GameObject)(goValue));
                }
                UnityScript.Lang.UnityRuntimeServices.Update(mobsEnumerator, mobsV);
                int cell1 = ((s_NpcParams)(((s_NpcParams)(npcGO.GetComponent(typeof(s_NpcParams)))))).cellForward;
                int cell2 = ((s_NpcParams)(((s_NpcParams)(npcGO.GetComponent(typeof(s_NpcParams)))))).cellBackward;
                // Dead enemies are skipped before any damage or visual message.
                if (((s_NpcParams)(((s_NpcParams)(npcGO.GetComponent(typeof(s_NpcParams)))))).isDead)
                {
                  continue;
                }
                // An enemy counts as being in a column if either its forward or its backward cell
                // matches; an enemy spanning two cells is hit from the first of them only.
                if (!((cell1 == (((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).cell + j)) || (cell2 == (((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).cell + j))) || hitNpcs.ContainsKey(npcGO))
                {
                  continue;
                }
                hitNpcs[npcGO] = true;
                // The paralysis bonus goes into this enemy's own damage, so it does not carry
                // into the hits on enemies matched after it.
                int npcDamage = Global.increaseDamageFromParalizing(npcGO, damage);
                // isCrit is used only for the strike visual message sent below; the life change
                // does not depend on it.
                bool isCrit = Global._calculateCritHit(((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams))))))._chanceForCritToHealthNpc, ((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams))))))._chanceForCritToIllNpc, ((s_NpcParams)(((s_NpcParams)(npcGO.GetComponent(typeof(s_NpcParams)))))).life_CUR, ((s_NpcParams)(((s_NpcParams)(npcGO.GetComponent(typeof(s_NpcParams)))))).life_MAX);
                // Full damage applies only in the mine's own row when either of the enemy's cells
                // equals the mine's cell. Every other hit takes half, floored; for example,
                // npcDamage 9 gives 4 to a neighbour.
                if ((i == 0) && ((cell1 == (((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).cell)) || (cell2 == (((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).cell))))
                {
                  ((s_NpcParams)(((s_NpcParams)(npcGO.GetComponent(typeof(s_NpcParams)))))).life_CUR = ((((s_NpcParams)(((s_NpcParams)(npcGO.GetComponent(typeof(s_NpcParams)))))).life_CUR) - npcDamage);
                }
                else
                {
                  ((s_NpcParams)(((s_NpcParams)(npcGO.GetComponent(typeof(s_NpcParams)))))).life_CUR = ((((s_NpcParams)(((s_NpcParams)(npcGO.GetComponent(typeof(s_NpcParams)))))).life_CUR) - ((UnityEngine.Mathf.FloorToInt(((float)(npcDamage / 2f))))));
                }
                // The visual message is sent for each hit enemy, whichever damage branch ran.
                Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new UnityScript.Lang.Array(new System.Object[]{isCrit, npcGO}));
              }
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Only acts while the card is alive. It sets life_CUR to -10 on this card and, when isPaling is
  /// set, also on the card reached through palingGO.
  /// </summary>
  public virtual void s_AI_tower_Mine_command_BrakeBuilding()
  {
    if (!(((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).isDead))
    {
      if (((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).isPaling)
      {
        ((s_CardParams)(((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).palingGO.GetComponent(typeof(s_CardParams)))).life_CUR = -10;
        ((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).life_CUR = -10;
      }
      else
      {
        ((s_CardParams)(((s_CardParams)(((UnityEngine.Component)(this)).GetComponent(typeof(s_CardParams)))))).life_CUR = -10;
      }
    }
  }

  /// <summary>
  /// Marks the card dead and removes its "row_cell" key from Global._towers.
  /// </summary>
  public virtual void s_AI_tower_Mine_command_GotMonkey()
  {
    ((s_CardParams)GetComponent(typeof(s_CardParams))).isDead = true;
    Global._towers.Remove(((s_CardParams)GetComponent(typeof(s_CardParams))).row + "_" + ((s_CardParams)GetComponent(typeof(s_CardParams))).cell);
  }

  public virtual void Main()
  {
  }
}
