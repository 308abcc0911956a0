/*
 * Drives a grid-walking NPC that moves along one battle row, fires three laser beams at towers,
 * cards or other NPCs within reach, picks up emerald bottles and carries them back. Update is the
 * clock: it checks life every 0.2 s, and in automatic mode it starts the aiStateMashine coroutine
 * once per interval, releases the attack cooldown and keeps the three LineRenderer beams either
 * collapsed at their muzzles or stretched to the current target. Each aiStateMashine tick
 * recomputes the unit's cells, chooses a target, then either attacks, steps toward the target,
 * steps along the row or removes the unit. Hit, hand-drop, freeze and paralysis coroutines pause
 * the unit through StopBeAutomaticBoy and clearing isMoving, and the first three later resume it
 * through BeginBeAutomaticBoy. The state shared by all of these is the s_NpcParams component (row,
 * cellForward, isMoving, isForwardGoing, isDead) and the Global tables _mobs, _battleEmeralds and
 * _towers, keyed by row.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public partial class s_AI_npc_rw_DroidHunter : s_AI_npc_rw_Freezable
{
    /// <summary>
    /// Attack cooldown gate: aiStateMashine clears it when a shot starts, and Update sets it again
    /// once speedAttack plus the "attackup" clip length has passed since creatureCanAttackTime.
    /// </summary>
    public bool creatureCanAttack;
    /// <summary>
    /// Time the current attack started, or the time the cooldown was last released; Update measures
    /// the cooldown from it.
    /// </summary>
    private float creatureCanAttackTime;
    /// <summary>
    /// Lower bound for the random tick interval; with the default min and max both at 0.2 the
    /// interval is a fixed 0.2 s.
    /// </summary>
    public float automaticMashineIntervalMin;
    public float automaticMashineIntervalMax;
    /// <summary>
    /// Gate for Update's automatic work (ticks, cooldown release, beam positions); Begin sets it,
    /// Stop clears it.
    /// </summary>
    private bool isAutomaticMode;
    /// <summary>
    /// Time of the last tick or of the last mode change; Update starts a new tick once more than
    /// automaticMashineIntervalReal has passed since then.
    /// </summary>
    private float lastAutomaticMashineTime;
    /// <summary>
    /// Current tick interval, re-rolled between min and max at the end of every tick and whenever
    /// automatic mode begins.
    /// </summary>
    private float automaticMashineIntervalReal;
    /// <summary>
    /// Target picked on each tick, or null; the damage coroutine checks it again after every wait
    /// because a later tick can replace or clear it in the meantime.
    /// </summary>
    private UnityEngine.GameObject _aiCurrentTarget;
    /// <summary>
    /// Throttles the life check in Update to about once every 0.2 s.
    /// </summary>
    private float deathCheckTime;
    /// <summary>
    /// Cleared for good by s_AI_npc_DroidHunter_command_dropoffhand; nothing in this class sets it
    /// back.
    /// </summary>
    public bool hasHand;
    /// <summary>
    /// Re-entry guard for the hit coroutine; it stays set until that coroutine's last wait ends, so
    /// hits that land in between are ignored.
    /// </summary>
    public bool isUnderStrike;
    private UnityEngine.Shader someShader;
    /// <summary>
    /// First of the three persistent beam objects, one per muzzle EFF1 to EFF3; Update repositions
    /// their LineRenderers every automatic frame, and getToDeath fades and destroys them.
    /// </summary>
    private UnityEngine.GameObject _spellFlyGO1;
    private UnityEngine.GameObject _spellFlyGO2;
    private UnityEngine.GameObject _spellFlyGO3;
    /// <summary>
    /// True from the start of a shot until its damage is applied; while it is set and a target
    /// exists, Update draws the beams to the target.
    /// </summary>
    private bool _is_current_attacking_now;
    /// <summary>
    /// Marker tile drawn under the unit's cellForward; it is redrawn on each tick and destroyed at
    /// the end of getToDeath.
    /// </summary>
    private UnityEngine.GameObject test_tile1;
    /// <summary>
    /// Marker tile drawn under cellBackward, handled the same way as test_tile1.
    /// </summary>
    private UnityEngine.GameObject test_tile2;
    /// <summary>
    /// Latch that makes the tutorial-stop branch of Update stop tweening and switch to the
    /// idle-attack animation only on its first frame.
    /// </summary>
    private bool isAnimationStarted;
    /// <summary>
    /// Defaults: the unit may attack at once, ticks are 0.2 s apart and the hand is present.
    /// </summary>
    public s_AI_npc_rw_DroidHunter()
    {
        this.creatureCanAttack = true;
        this.automaticMashineIntervalMin = 0.2f;
        this.automaticMashineIntervalMax = 0.2f;
        this.hasHand = true;
    }

    // The three beams start collapsed at their muzzles EFF1-EFF3, as the player's droid hunter's do.
    public virtual void Start()
    {
        // Update reads the LineRenderer of all three beams on every automatic frame, so these
        // instances must exist before automatic mode begins.
        this._spellFlyGO1 = (GameObject)Instantiate(Global.gass.Load("spells_fx_laser"), Global.TraverseHierarchy(this.gameObject.transform, "EFF1").transform.position, Quaternion.identity);
        this._spellFlyGO2 = (GameObject)Instantiate(Global.gass.Load("spells_fx_laser"), Global.TraverseHierarchy(this.gameObject.transform, "EFF2").transform.position, Quaternion.identity);
        this._spellFlyGO3 = (GameObject)Instantiate(Global.gass.Load("spells_fx_laser"), Global.TraverseHierarchy(this.gameObject.transform, "EFF3").transform.position, Quaternion.identity);
        // Each beam is registered under the "newbattleeffects" group with the destroy controller,
        // as every effect this class spawns is.
        Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", this._spellFlyGO1 }));
        Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", this._spellFlyGO2 }));
        Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", this._spellFlyGO3 }));
    }

    /// <summary>
    /// Runs one tick right away, whether or not automatic mode is on, and restarts the interval
    /// timer so Update does not start a second tick just after it.
    /// </summary>
    public virtual void s_AI_npc_command_runAutomaticForce()
    {
        s_AI_npc_rw_DroidHunter self_ = this;
        StartCoroutine(self_.aiStateMashine());
        this.lastAutomaticMashineTime = Time.time;
    }

    /// <summary>
    /// Re-rolls the interval and restarts the timer, so the first automatic tick after resuming
    /// comes one full interval later, not at once.
    /// </summary>
    public virtual void s_AI_npc_DroidHunter_command_BeginBeAutomaticBoy()
    {
        this.automaticMashineIntervalReal = UnityEngine.Random.Range(this.automaticMashineIntervalMin, this.automaticMashineIntervalMax);
        this.isAutomaticMode = true;
        this.lastAutomaticMashineTime = Time.time;
    }

    /// <summary>
    /// Once this is cleared, Update's else branch returns early, so ticks, cooldown release and
    /// beam repositioning all stop and the beams keep their last positions.
    /// </summary>
    public virtual void s_AI_npc_DroidHunter_command_StopBeAutomaticBoy()
    {
        this.isAutomaticMode = false;
        this.lastAutomaticMashineTime = Time.time;
    }

    /// <summary>
    /// One decision per call. While the tutorial stop flag is set, it halts tweening every frame
    /// and waits, then makes the decision once the flag clears.
    /// </summary>
    private System.Collections.IEnumerator aiStateMashine()
    {
        while (Global._tutorial_battle_stop)
        {
            iTween.Stop(this.gameObject);
            yield return null;
        }
        s_NpcParams npcParams = this.GetComponent<s_NpcParams>();
        // A unit that died while this coroutine waited makes no decision.
        if (npcParams.isDead)
        {
            yield break;
        }
        // Must come first: every branch below reads cellForward and isForwardGoing, and picking up
        // a bottle here can turn the unit around.
        this.calculateCurrentCells();
        if (this.test_tile1 != null)
        {
            UnityEngine.Object.DestroyImmediate(this.test_tile1);
        }
        if (this.test_tile2 != null)
        {
            UnityEngine.Object.DestroyImmediate(this.test_tile2);
        }
        // Redraws both marker tiles from the cells just computed; the old ones were destroyed
        // above, so at most one pair exists.
        this.test_tile1 = Global.testDrawTileUnderNpc(npcParams.row, npcParams.cellForward);
        this.test_tile2 = Global.testDrawTileUnderNpc(npcParams.row, npcParams.cellBackward);
        // A scared unit picks no target, so it falls through to the movement branches.
        if (npcParams.isScared)
        {
            this._aiCurrentTarget = null;
        }
        else
        {
            this._aiCurrentTarget = this.getOnDistanceEnemyForDamaging();
        }
        // Row key for the per-row Global tables _battleEmeralds and _mobs.
        string rowKey = npcParams.row.ToString();
        if (this._aiCurrentTarget != null)
        {
            Vector3 ownPosition = this.gameObject.transform.position;
            Vector3 targetPosition = this._aiCurrentTarget.transform.position;
            // Range is measured from a point shifted by xcenteroffset against the unit's x (minus
            // when going forward, plus when going back), and only the flag for the current
            // direction can be true. Example: x = 10, xcenteroffset = 1, going forward, target 2.5
            // from (9, y, z), distanceAttack 3: both flags are false, so the attack branch is
            // tried.
            bool outOfRangeForward = !(Vector3.Distance(targetPosition, new Vector3(ownPosition.x - npcParams.xcenteroffset, ownPosition.y, ownPosition.z)) <= npcParams.distanceAttack) && npcParams.isForwardGoing;
            bool outOfRangeBackward = !(Vector3.Distance(targetPosition, new Vector3(ownPosition.x + npcParams.xcenteroffset, ownPosition.y, ownPosition.z)) <= npcParams.distanceAttack) && !npcParams.isForwardGoing;
            if (outOfRangeForward || outOfRangeBackward)
            {
                // Out of range: the unit tweens straight at the target's current position, but
                // only while movement is allowed.
                if (npcParams.isMoving)
                {
                    this.makeStepToAttackingTarget();
                }
            }
            else if (this.creatureCanAttack && !this.isDroppingHand && npcParams.isMoving)
            {
                iTween.Stop(this.gameObject);
                this.creatureCanAttackTime = Time.time;
                this.creatureCanAttack = false;
                this.gameObject.transform.LookAt(new Vector3(targetPosition.x, this.gameObject.transform.position.y, targetPosition.z));
                StartCoroutine(this.s_AI_npc_DroidHunter_command_makeDamageForCurrentTarget());
            }
            else
            {
                // In range but unable to fire: the tween is stopped so the unit stands still
                // instead of walking into the target.
                iTween.Stop(this.gameObject);
            }
        }
        else if (npcParams.cellForward > -4 && npcParams.isMadness && !npcParams.isForwardGoing)
        {
            if (npcParams.isMoving)
            {
                this.makeStepBackward();
            }
        }
        else if (npcParams.cellForward <= 8 && npcParams.isForwardGoing)
        {
            if (npcParams.isMoving)
            {
                this.makeStepForward();
            }
        }
        else if (Global._battleEmeralds.ContainsKey(rowKey) && RuntimeServices.ToBool((Global._battleEmeralds[rowKey] as Hashtable)["exists"]) && npcParams.cellForward > 8)
        {
            if (npcParams.isMoving)
            {
                this.makeEmeraldOnTopOfMob();
            }
        }
        else if (npcParams.isForwardGoing)
        {
            if (npcParams.isMoving)
            {
                this.makeStepForwardToEmeraldCastle();
            }
        }
        else if (npcParams.cellForward > -4 && !npcParams.isForwardGoing)
        {
            if (npcParams.isMoving)
            {
                this.makeStepBackward();
            }
        }
        else if (npcParams.cellForward <= -4 && !npcParams.isForwardGoing)
        {
            // A backward unit at cell -4 or below leaves the battle: it clears its row's
            // "onthefield" flag if it carries an emerald, is marked dead and stopped, and is taken
            // out of its row's Global._mobs table. Unity destroys objects only at the end of the
            // frame, so gameObject.name can still be read on the line after Destroy.
            if (npcParams.isEmerald)
            {
                (Global._battleEmeralds[rowKey] as Hashtable)["onthefield"] = false;
            }
            npcParams.isMoving = false;
            iTween.Stop(this.gameObject);
            npcParams.isDead = true;
            UnityEngine.Object.Destroy(this.gameObject);
            (Global._mobs[rowKey] as Hashtable).Remove(this.gameObject.name);
        }
        // A carrying unit that is going backward clears the row's "onthefield" flag once it
        // reaches cell -1 or below.
        if (npcParams.cellForward <= -1 && !npcParams.isForwardGoing && RuntimeServices.ToBool((Global._battleEmeralds[rowKey] as Hashtable)["onthefield"]) && npcParams.isEmerald)
        {
            (Global._battleEmeralds[rowKey] as Hashtable)["onthefield"] = false;
        }
        // A fresh interval for the next tick; with equal min and max it stays the same.
        this.automaticMashineIntervalReal = UnityEngine.Random.Range(this.automaticMashineIntervalMin, this.automaticMashineIntervalMax);
    }

    /// <summary>
    /// Tween duration is distance divided by walkSpeed, so the speed stays the same whatever the
    /// distance: a target 6 units away at walkSpeed 2 takes 3 s, linear. Any running tween is
    /// stopped first so two tweens do not pull at the unit at once.
    /// </summary>
    private void makeStepToAttackingTarget()
    {
        this.GetComponent<s_NpcParams>().isMoving = true;
        iTween.Stop(this.gameObject);
        Vector3 pos = _aiCurrentTarget.transform.position;
        var distanceCur = Vector3.Distance(pos, gameObject.transform.position);
        gameObject.transform.LookAt(new Vector3(pos.x, gameObject.transform.position.y, pos.z));
        iTween.MoveTo(gameObject, new Hash{{"x", pos.x}, {"y", pos.y}, {"z", pos.z}, {"time", distanceCur * 1f / (GetComponent<s_NpcParams>().walkSpeed * 1f)}, {"delay", 0}, {"easetype", "linear"}});
        // A dead unit keeps its death animation instead of switching to the walk clip.
        if (!GetComponent<s_NpcParams>().isDead)
            GetComponent<s_CreatureAnimationController>().setWalkAnimation();
    }

    /// <summary>
    /// If the row's emerald is still on the field, the unit does not move this tick. It stamps
    /// _letNotLooseBattleTime, clears the flag and asks the game controller to explode the emerald
    /// on this row. Otherwise it walks to a fixed world point.
    /// </summary>
    private void makeStepForwardToEmeraldCastle()
    {
        if (RuntimeServices.ToBool((Global._battleEmeralds[this.GetComponent<s_NpcParams>().row.ToString()] as Hashtable)["onthefield"]))
        {
            Global._letNotLooseBattleTime = Time.time;
            (Global._battleEmeralds[this.GetComponent<s_NpcParams>().row.ToString()] as Hashtable)["onthefield"] = false;
            Global.globalBus.SendMessage("c_GameController_Battle_command_LetEmeraldExplodeOnBattleRow", this.GetComponent<s_NpcParams>().row);
        }
        else
        {
            this.GetComponent<s_NpcParams>().isMoving = true;
            iTween.Stop(this.gameObject);
            // Fixed destination point for every row.
            Vector3 pos = new Vector3(-7.9429846f, 0f, 15.65416f);
            var distanceCur = Vector3.Distance(pos, gameObject.transform.position);
            gameObject.transform.LookAt(new Vector3(pos.x, gameObject.transform.position.y, pos.z));
            iTween.MoveTo(gameObject, new Hash{{"x", pos.x}, {"y", pos.y}, {"z", pos.z}, {"time", distanceCur * 1f / (GetComponent<s_NpcParams>().walkSpeed * 1f)}, {"delay", 0}, {"easetype", "linear"}});
            if (!GetComponent<s_NpcParams>().isDead)
                GetComponent<s_CreatureAnimationController>().setWalkAnimation();
            // The lose-battle command is sent only if no fade-down is running and more than 4 s
            // have passed since the last emerald explosion. Example: explosion at t = 100; at t =
            // 103 no message is sent, at t = 104.5 it is.
            if (!Global._isFadeDownCounterForLooseBattleGame && !((Time.time - Global._letNotLooseBattleTime) <= 4))
                Global.globalBus.SendMessage("c_GameController_Battle_command_LetLooseBattleGame");
        }
    }

    /// <summary>
    /// Target tile is cellForward + 1 on the same row, or the current tile when the unit is scared,
    /// so a scared unit only settles onto its own tile. Example: row 2, cell 5, not scared: tile
    /// (2, 6).
    /// </summary>
    private void makeStepForward()
    {
        this.GetComponent<s_NpcParams>().isMoving = true;
        iTween.Stop(this.gameObject);
        int row = this.GetComponent<s_NpcParams>().row;
        int cellforw = this.GetComponent<s_NpcParams>().cellForward;
        int num = (!this.GetComponent<s_NpcParams>().isScared) ? 1 : 0;
        Vector3 pos = Global.getVector3OfTileByRowCol(row, cellforw + num, false, false);
        var distanceCur = Vector3.Distance(pos, gameObject.transform.position);
        gameObject.transform.LookAt(new Vector3(pos.x, gameObject.transform.position.y, pos.z));
        iTween.MoveTo(gameObject, new Hash{{"x", pos.x}, {"y", pos.y}, {"z", pos.z}, {"time", distanceCur * 1f / (GetComponent<s_NpcParams>().walkSpeed * 1f)}, {"delay", 0}, {"easetype", "linear"}});
        if (!GetComponent<s_NpcParams>().isDead)
            GetComponent<s_CreatureAnimationController>().setWalkAnimation();
    }

    /// <summary>
    /// Only turns the unit to face the tile behind it, without moving or changing isMoving; used by
    /// madness when the unit is frozen or paralysed.
    /// </summary>
    private void makeLookBackward()
    {
        int row = this.GetComponent<s_NpcParams>().row;
        int cellforw = this.GetComponent<s_NpcParams>().cellForward;
        int num = (!this.GetComponent<s_NpcParams>().isScared) ? 1 : 0;
        Vector3 pos = Global.getVector3OfTileByRowCol(row, cellforw - num, false, false);
        var distanceCur = Vector3.Distance(pos, gameObject.transform.position);
        gameObject.transform.LookAt(new Vector3(pos.x, gameObject.transform.position.y, pos.z));
    }

    /// <summary>
    /// Mirror of makeStepForward: it targets cellForward - 1, or the current tile when scared, with
    /// the same distance/walkSpeed timing.
    /// </summary>
    private void makeStepBackward()
    {
        this.GetComponent<s_NpcParams>().isMoving = true;
        iTween.Stop(this.gameObject);
        int row = this.GetComponent<s_NpcParams>().row;
        int cellforw = this.GetComponent<s_NpcParams>().cellForward;
        int num = (!this.GetComponent<s_NpcParams>().isScared) ? 1 : 0;
        Vector3 pos = Global.getVector3OfTileByRowCol(row, cellforw - num, false, false);
        var distanceCur = Vector3.Distance(pos, gameObject.transform.position);
        gameObject.transform.LookAt(new Vector3(pos.x, gameObject.transform.position.y, pos.z));
        iTween.MoveTo(gameObject, new Hash{{"x", pos.x}, {"y", pos.y}, {"z", pos.z}, {"time", distanceCur * 1f / (GetComponent<s_NpcParams>().walkSpeed * 1f)}, {"delay", 0}, {"easetype", "linear"}});
        if (!GetComponent<s_NpcParams>().isDead)
            GetComponent<s_CreatureAnimationController>().setWalkAnimation();
    }

    /// <summary>
    /// The cell is sampled at a point shifted back by xcenteroffset against the direction of
    /// travel, the same shift as the range test in aiStateMashine. Example: x = 10, xcenteroffset =
    /// 1, going backward (direction -1): the sample x is 11.
    /// </summary>
    private void calculateCurrentCells()
    {
        float direction = (!this.GetComponent<s_NpcParams>().isForwardGoing) ? -1f : 1f;
        int cellByVector3 = Global.getCellByVector3(new Vector3(this.gameObject.transform.position.x - this.GetComponent<s_NpcParams>().xcenteroffset * direction, this.gameObject.transform.position.y, this.gameObject.transform.position.z), false);
        DictionaryEntry current;
        // Runs only when the cell changes. The old cellForward becomes cellBackward, then every
        // bottle in Global._battleEmeraldBotles is checked; a bottle whose "mesh" child has an
        // s_EmeraldParams with the new cell and this row is picked up.
        if (cellByVector3 != this.GetComponent<s_NpcParams>().cellForward)
        {
            this.GetComponent<s_NpcParams>().cellBackward = this.GetComponent<s_NpcParams>().cellForward;
            System.Collections.IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(Global._battleEmeraldBotles);
            while (enumerator.MoveNext())
            {
                current = (DictionaryEntry) enumerator.Current;
                if (!RuntimeServices.EqualityOperator(current.Value, null) && ((cellByVector3 == ((s_EmeraldParams) ((current.Value as GameObject).transform.Find("mesh") as Component).GetComponent<s_EmeraldParams>()).cell) && (this.GetComponent<s_NpcParams>().row == ((s_EmeraldParams) ((current.Value as GameObject).transform.Find("mesh") as Component).GetComponent<s_EmeraldParams>()).row)))
                {
                    // Pickup: the unit turns back, is flagged isEmerald, gets a "common_emerald"
                    // child 6 units above its origin, and the bottle object is destroyed. The
                    // method returns after the first match, so one step picks up at most one
                    // bottle.
                    this.GetComponent<s_NpcParams>().cellForward = cellByVector3;
                    this.GetComponent<s_NpcParams>().isForwardGoing = false;
                    this.GetComponent<s_NpcParams>().isEmerald = true;
                    this._someEmerald = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Global.gass.Load("common_emerald"), Vector3.zero, Quaternion.identity);
                    this._someEmerald.transform.parent = this.gameObject.transform;
                    this._someEmerald.transform.localPosition = new Vector3(0f, 6f, 0f);
                    this.GetComponent<s_NpcParams>().cellForward = cellByVector3;
                    UnityEngine.Object.Destroy(current.Value as UnityEngine.Object);
                    UnityRuntimeServices.Update(enumerator, current);
                    return;
                }
            }
        }
        // No cell change, or no matching bottle: only the new cell is stored.
        this.GetComponent<s_NpcParams>().cellForward = cellByVector3;
    }

    public virtual void Update()
    {
        s_AI_npc_rw_DroidHunter self_ = this;
        // The tutorial stop takes priority over everything else, including the death check, so a
        // unit at 0 life does not die until the stop flag clears.
        if (Global._tutorial_battle_stop)
        {
            if (!this.isAnimationStarted)
            {
                iTween.Stop(this.gameObject);
                this.isAnimationStarted = true;
                this.GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();
            }
        }
        else if (!this.GetComponent<s_NpcParams>().isDead)
        {
            // Death is checked about every 0.2 s. getToDeath sets isDead before its first yield,
            // so later frames skip this branch and the coroutine starts only once.
            if ((Time.time - this.deathCheckTime) > 0.2f)
            {
                if (this.GetComponent<s_NpcParams>().life_CUR <= 0)
                {
                    StartCoroutine(self_.getToDeath());
                }
                this.deathCheckTime = Time.time;
            }
            // A hand drop pauses ticks here even while automatic mode is on.
            if (this.isAutomaticMode && !this.isDroppingHand)
            {
                if ((Time.time - this.lastAutomaticMashineTime) > this.automaticMashineIntervalReal)
                {
                    StartCoroutine(self_.aiStateMashine());
                    this.lastAutomaticMashineTime = Time.time;
                }
                // Cooldown release. Example: speedAttack 1.5 and an "attackup" clip of 0.5 s:
                // attacking is allowed again 2 s after the shot started. The release is only
                // checked while this branch runs, so it waits while the unit is paused.
                if (!this.creatureCanAttack && (((Time.time - this.creatureCanAttackTime) > (this.GetComponent<s_NpcParams>().speedAttack + this.GetComponent<s_CreatureAnimationController>().animationt["attackup"].length))))
                {
                    this.creatureCanAttack = true;
                    this.creatureCanAttackTime = Time.time;
                }
                // Each frame the beams are first collapsed to zero length at their muzzles, then
                // stretched to the target only while a shot is in progress.
                GameObject effPoint1 = Global.TraverseHierarchy(this.gameObject.transform, "EFF1");
                GameObject effPoint2 = Global.TraverseHierarchy(this.gameObject.transform, "EFF2");
                GameObject effPoint3 = Global.TraverseHierarchy(this.gameObject.transform, "EFF3");
                (this._spellFlyGO1.GetComponent(typeof(LineRenderer)) as LineRenderer).SetPosition(0, effPoint1.transform.position);
                (this._spellFlyGO1.GetComponent(typeof(LineRenderer)) as LineRenderer).SetPosition(1, effPoint1.transform.position);
                (this._spellFlyGO2.GetComponent(typeof(LineRenderer)) as LineRenderer).SetPosition(0, effPoint2.transform.position);
                (this._spellFlyGO2.GetComponent(typeof(LineRenderer)) as LineRenderer).SetPosition(1, effPoint2.transform.position);
                (this._spellFlyGO3.GetComponent(typeof(LineRenderer)) as LineRenderer).SetPosition(0, effPoint3.transform.position);
                (this._spellFlyGO3.GetComponent(typeof(LineRenderer)) as LineRenderer).SetPosition(1, effPoint3.transform.position);
                if ((this._aiCurrentTarget != null) && this._is_current_attacking_now)
                {
                    (this._spellFlyGO1.GetComponent(typeof(LineRenderer)) as LineRenderer).SetPosition(0, effPoint1.transform.position);
                    (this._spellFlyGO1.GetComponent(typeof(LineRenderer)) as LineRenderer).SetPosition(1, this._aiCurrentTarget.transform.position);
                    (this._spellFlyGO2.GetComponent(typeof(LineRenderer)) as LineRenderer).SetPosition(0, effPoint2.transform.position);
                    (this._spellFlyGO2.GetComponent(typeof(LineRenderer)) as LineRenderer).SetPosition(1, this._aiCurrentTarget.transform.position);
                    (this._spellFlyGO3.GetComponent(typeof(LineRenderer)) as LineRenderer).SetPosition(0, effPoint3.transform.position);
                    (this._spellFlyGO3.GetComponent(typeof(LineRenderer)) as LineRenderer).SetPosition(1, this._aiCurrentTarget.transform.position);
                }
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// Ignored while frozen, paralysed, already struck or dropping the hand. It stops movement and
    /// automatic mode, plays the full hit clip for a critical hit or the short one otherwise, and
    /// lengthens clips and waits by _icetower_percentslowage while someFreezeStack is not empty.
    /// </summary>
    public virtual System.Collections.IEnumerator s_AI_npc_DroidHunter_command_gethitstrike(bool isCrit)
    {
        if (!this.isFreezed && !this.isParalized && !this.isUnderStrike && !this.isDroppingHand)
        {
            this.isUnderStrike = true;
            this.GetComponent<s_NpcParams>().isMoving = false;
            this.s_AI_npc_DroidHunter_command_StopBeAutomaticBoy();
            iTween.Stop(this.gameObject);
            if (isCrit)
            {
                float fullAnimLength = this.GetComponent<s_CreatureAnimationController>().setHitAnimation();
                if (this.someFreezeStack.length > 0)
                {
                    fullAnimLength = Global.addPercentOfNumber(fullAnimLength, Global._icetower_percentslowage);
                }
                // A critical hit waits 0.6 s (stretched when slowed) less than its clip, so
                // control returns before the clip ends. Example: a 1.2 s clip with no slow waits
                // 0.6 s.
                yield return new WaitForSeconds(fullAnimLength - (this.someFreezeStack.length <= 0 ? 0.6f : Global.addPercentOfNumber(0.6f, Global._icetower_percentslowage)));
            }
            else
            {
                float shortAnimLength = this.GetComponent<s_CreatureAnimationController>().setHitShortAnimation();
                if (this.someFreezeStack.length > 0)
                {
                    shortAnimLength = Global.addPercentOfNumber(shortAnimLength, Global._icetower_percentslowage);
                }
                yield return new WaitForSeconds(shortAnimLength);
            }
            // On resuming, a tick is forced at once, so the unit reacts right away instead of
            // waiting one interval.
            this.s_AI_npc_DroidHunter_command_BeginBeAutomaticBoy();
            if (!this.isFreezed && !this.isParalized)
            {
                this.GetComponent<s_NpcParams>().isMoving = true;
            }
            this.s_AI_npc_command_runAutomaticForce();
            // isUnderStrike stays set for this extra 0.7 s (stretched when slowed), so a new hit
            // cannot restart the sequence until it ends; movement is allowed again afterwards
            // unless frozen or paralysed.
            yield return new WaitForSeconds(this.someFreezeStack.length <= 0 ? 0.7f : Global.addPercentOfNumber(0.7f, Global._icetower_percentslowage));
            if (!this.isFreezed && !this.isParalized)
            {
                this.GetComponent<s_NpcParams>().isMoving = true;
            }
            this.isUnderStrike = false;
        }
    }

    /// <summary>
    /// Plays the "destroy" clip while isDroppingHand blocks ticks, attacks and hits. The clip is
    /// started through a reflective call that passes the freeze stack length, and the wait is the
    /// clip length less 0.6 s, both stretched when slowed. Unlike a hit, no tick is forced
    /// afterwards, so the first tick comes one interval after resuming.
    /// </summary>
    public virtual System.Collections.IEnumerator s_AI_npc_DroidHunter_command_dropoffhand()
    {
        if (!this.isFreezed && !this.isParalized)
        {
            this.GetComponent<s_NpcParams>().isMoving = false;
            this.isDroppingHand = true;
            this.s_AI_npc_DroidHunter_command_StopBeAutomaticBoy();
            this.hasHand = false;
            iTween.Stop(this.gameObject);
            UnityRuntimeServices.Invoke(this.GetComponent<s_CreatureAnimationController>(), "setDestroyAnimation", new object[] { this.someFreezeStack.length }, typeof(MonoBehaviour));
            float animLength = this.GetComponent<s_CreatureAnimationController>().animationt["destroy"].length;
            if (this.someFreezeStack.length > 0)
            {
                animLength = Global.addPercentOfNumber(animLength, Global._icetower_percentslowage);
            }
            yield return new WaitForSeconds(animLength - (this.someFreezeStack.length <= 0 ? 0.6f : Global.addPercentOfNumber(0.6f, Global._icetower_percentslowage)));
            this.s_AI_npc_DroidHunter_command_BeginBeAutomaticBoy();
            if (!this.isFreezed && !this.isParalized)
            {
                this.GetComponent<s_NpcParams>().isMoving = true;
            }
            // isDroppingHand stays set for this extra 0.7 s (stretched when slowed), so ticks and
            // attacks stay blocked until the wait ends.
            yield return new WaitForSeconds(this.someFreezeStack.length <= 0 ? 0.7f : Global.addPercentOfNumber(0.7f, Global._icetower_percentslowage));
            if (!this.isFreezed && !this.isParalized)
            {
                this.GetComponent<s_NpcParams>().isMoving = true;
            }
            this.isDroppingHand = false;
        }
    }

    /// <summary>
    /// isDead is set before the first yield, so Update and aiStateMashine stop driving the unit in
    /// the same frame.
    /// </summary>
    private System.Collections.IEnumerator getToDeath()
    {
        s_NpcParams npcParams = this.GetComponent<s_NpcParams>();
        npcParams.isDead = true;
        npcParams.isMoving = false;
        // Loot drops only for a unit that is neither mad nor cast by someone. Madness sends the
        // same drop at cast time only when the unit is not cast by someone, so these two paths
        // drop at most once between them.
        if (!npcParams.isMadness && !npcParams.isCastedBySomeOne)
        {
            Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething", new UnityScript.Lang.Array(new object[] { npcParams.label, this.gameObject.transform.position, npcParams.row }));
        }
        UnityEngine.GameObject hitpoint = Global.TraverseHierarchy(this.gameObject.transform, "HITPOINT");
        Global._playSound(this.gameObject, "unit_droidhunter_death");
        // The explosion is placed at the HITPOINT child and its light fades; the flame effect is
        // placed just above the unit's feet, at +0.1 y.
        UnityEngine.GameObject explosionGO = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Global.gass.Load("spells_TechDeathExplosion"), hitpoint.transform.position, Quaternion.identity);
        if (explosionGO != null)
        {
            Global._p_FadeOutLight(0.2f, explosionGO, 5f);
        }
        Global._playSound(this.gameObject, "tower_flamethrower_fire");
        UnityEngine.GameObject flameGO = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Global.gass.Load("spells_TechDeathFlame"), new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 0.1f, this.gameObject.transform.position.z), Quaternion.identity);
        Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", flameGO }));
        // Each beam's emitters are switched off before the beam is destroyed 1 s later.
        if (this._spellFlyGO1 != null)
        {
            Global.TurnOffEmittersHierarchy(this._spellFlyGO1.transform);
        }
        if (this._spellFlyGO1 != null)
        {
            Global.WaiterDestroyer(this._spellFlyGO1, 1);
        }
        if (this._spellFlyGO2 != null)
        {
            Global.TurnOffEmittersHierarchy(this._spellFlyGO2.transform);
        }
        if (this._spellFlyGO2 != null)
        {
            Global.WaiterDestroyer(this._spellFlyGO2, 1);
        }
        if (this._spellFlyGO3 != null)
        {
            Global.TurnOffEmittersHierarchy(this._spellFlyGO3.transform);
        }
        if (this._spellFlyGO3 != null)
        {
            Global.WaiterDestroyer(this._spellFlyGO3, 1);
        }
        this.dropEmeraldIfAny();
        if (this.gameObject != null)
        {
            // Clears freeze and paralysis and restores animation speed 1, so the death clip plays
            // at normal speed even if the unit was paused.
            this.isFreezed = false;
            this.isParalized = false;
            this.GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(1f);
        }
        iTween.Stop(this.gameObject);
        // Waits the death clip length plus 1 s before taking the unit out of its row's
        // Global._mobs table, then 3 s more before handing the object to
        // AnimationDeathWaiterDestroyer and fading the effects.
        yield return new WaitForSeconds(this.GetComponent<s_CreatureAnimationController>().setDeathAnimation() + 1);
        (Global._mobs[this.GetComponent<s_NpcParams>().row.ToString()] as Hashtable).Remove(this.gameObject.name);
        yield return new WaitForSeconds(3f);
        Global.AnimationDeathWaiterDestroyer(this.gameObject, 5);
        if (flameGO != null)
        {
            Global.TurnOffEmittersHierarchy(flameGO.transform);
        }
        if (flameGO != null)
        {
            Global.WaiterDestroyer(flameGO, 10);
        }
        if (flameGO != null)
        {
            Global._p_FadeOutLight(0.8f, flameGO, 3f);
        }
        if (explosionGO != null)
        {
            Global.TurnOffEmittersHierarchy(explosionGO.transform);
        }
        if (explosionGO != null)
        {
            Global.WaiterDestroyer(explosionGO, 1);
        }
        if (this.test_tile1 != null)
        {
            UnityEngine.Object.DestroyImmediate(this.test_tile1);
        }
        if (this.test_tile2 != null)
        {
            UnityEngine.Object.DestroyImmediate(this.test_tile2);
        }
    }

    /// <summary>
    /// Only a unit at cell 0 or above looks for a target. The Global nearest-enemy lookup is asked
    /// first; if it finds nothing, Global._towers is scanned for keys "row_cell", starting at the
    /// current cell and going distanceSquareAttack cells in the direction of travel, both ends
    /// included.
    /// </summary>
    public virtual UnityEngine.GameObject getOnDistanceEnemyForDamaging()
    {
        if (this.GetComponent<s_NpcParams>().cellForward > -1)
        {
            UnityEngine.GameObject nearestEnemy = Global._getNearestEnemyOnRoadOnDistance_forNPCs(this.gameObject);
            if (nearestEnemy != null)
            {
                return nearestEnemy;
            }
            for (int i = 0; i <= this.GetComponent<s_NpcParams>().distanceSquareAttack; i++)
            {
                // Example: row 3, cell 5, going backward, distanceSquareAttack 2: the keys "3_5",
                // "3_4" and "3_3" are tried in that order, so the nearest tower wins.
                string key = ((this.GetComponent<s_NpcParams>().row + "_") + (this.GetComponent<s_NpcParams>().cellForward + ((!this.GetComponent<s_NpcParams>().isForwardGoing) ? (-1 * i) : i))).ToString();
                if (Global._towers.ContainsKey(key))
                {
                    UnityEngine.GameObject towerGO = (Global._towers[key] as Hashtable)["go"] as UnityEngine.GameObject;
                    if (towerGO != null)
                    {
                        // An entry with no s_CardParams counts only if it has an s_NpcParams that
                        // is not dead; a card counts only if it is not dead.
                        if (null == (towerGO.GetComponent(typeof(s_CardParams)) as s_CardParams))
                        {
                            if (((towerGO.GetComponent(typeof(s_NpcParams)) as s_NpcParams) != null) && !(towerGO.GetComponent(typeof(s_NpcParams)) as s_NpcParams).isDead)
                            {
                                return towerGO;
                            }
                        }
                        else if (!(towerGO.GetComponent(typeof(s_CardParams)) as s_CardParams).isDead)
                        {
                            return towerGO;
                        }
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Runs only with a target and while neither frozen nor paralysed. Damage lands after half the
    /// attack clip plus 0.1 s: with a 1.0 s clip, about 0.6 s after the shot starts. isMoving stays
    /// false until then, which keeps aiStateMashine from starting another attack.
    /// </summary>
    public virtual System.Collections.IEnumerator s_AI_npc_DroidHunter_command_makeDamageForCurrentTarget()
    {
        if (this._aiCurrentTarget != null && !this.isFreezed && !this.isParalized)
        {
            this._is_current_attacking_now = true;
            this.GetComponent<s_NpcParams>().isMoving = false;
            float animTime = this.GetComponent<s_CreatureAnimationController>().setAttackAnimation();
            this.GetComponent<s_CreatureAnimationController>().setIdleAttackAnimation();

            Global._playSound(this.gameObject, "unit_droidhunter_shot");
            UnityEngine.GameObject laserStartPoint1 = Global.TraverseHierarchy(this.gameObject.transform, "EFF1");
            UnityEngine.GameObject shotEffect1 = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Global.gass.Load("effs_LaserGunShot"), laserStartPoint1.transform.position, Quaternion.identity);
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", shotEffect1 }));
            // Each muzzle flash is parented to its muzzle and pushed 1.3 units along local x, so
            // it moves with the model while it plays.
            shotEffect1.transform.parent = laserStartPoint1.transform;
            shotEffect1.transform.localPosition = Vector3.zero;
            Vector3 localPos1 = shotEffect1.transform.localPosition;
            localPos1.x = 1.3f;
            shotEffect1.transform.localPosition = localPos1;

            Global._playSound(this.gameObject, "unit_droidhunter_shot");
            UnityEngine.GameObject laserStartPoint2 = Global.TraverseHierarchy(this.gameObject.transform, "EFF2");
            UnityEngine.GameObject shotEffect2 = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Global.gass.Load("effs_LaserGunShot"), laserStartPoint2.transform.position, Quaternion.identity);
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", shotEffect2 }));
            shotEffect2.transform.parent = laserStartPoint2.transform;
            shotEffect2.transform.localPosition = Vector3.zero;
            Vector3 localPos2 = shotEffect2.transform.localPosition;
            localPos2.x = 1.3f;
            shotEffect2.transform.localPosition = localPos2;

            Global._playSound(this.gameObject, "unit_droidhunter_shot");
            UnityEngine.GameObject laserStartPoint3 = Global.TraverseHierarchy(this.gameObject.transform, "EFF3");
            UnityEngine.GameObject shotEffect3 = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Global.gass.Load("effs_LaserGunShot"), laserStartPoint3.transform.position, Quaternion.identity);
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", shotEffect3 }));
            shotEffect3.transform.parent = laserStartPoint3.transform;
            shotEffect3.transform.localPosition = Vector3.zero;
            Vector3 localPos3 = shotEffect3.transform.localPosition;
            localPos3.x = 1.3f;
            shotEffect3.transform.localPosition = localPos3;

            yield return new WaitForSeconds(animTime / 2f);

            UnityEngine.GameObject hitExplosion = null;
            // The target may have been replaced or cleared during the wait, so the hit explosion
            // (0.4 above the target) is spawned only if one is still set.
            if (this._aiCurrentTarget != null)
            {
                Global._playSound(this.gameObject, "unit_droidhunter_hit");
                Vector3 targetPosition = this._aiCurrentTarget.transform.position;
                hitExplosion = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Global.gass.Load("effs_LaserExplosion"), new Vector3(targetPosition.x, targetPosition.y + 0.4f, targetPosition.z), Quaternion.identity);
                Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleeffects", hitExplosion }));
                if (hitExplosion != null)
                {
                    Global._p_FadeOutLight(0.2f, hitExplosion, 4f);
                }
            }
            yield return new WaitForSeconds(0.1f);

            if (!this.isFreezed && !this.isParalized)
            {
                this.GetComponent<s_NpcParams>().isMoving = true;
            }
            // Damage is applied only if the target still exists and the unit was not frozen or
            // paralysed during the waits. The rolled value is floored, reduced by the shield check
            // for user units, and then applied.
            if (this._aiCurrentTarget != null && !this.isFreezed && !this.isParalized)
            {
                int damage = Mathf.FloorToInt((float) UnityEngine.Random.Range(this.GetComponent<s_NpcParams>().damage_MIN, this.GetComponent<s_NpcParams>().damage_MAX));
                damage = Global.decreaseDamageForHedgehopperIfShield_foruserunit(this._aiCurrentTarget, damage);
                this.attackRealTarget(damage);
            }
            // Clearing the flag lets Update collapse the beams back to the muzzles from the next
            // frame on.
            this._is_current_attacking_now = false;
            if (shotEffect1 != null)
            {
                Global.TurnOffEmittersHierarchy(shotEffect1.transform);
            }
            if (shotEffect1 != null)
            {
                Global.WaiterDestroyer(shotEffect1, 0.5f);
            }
            if (shotEffect2 != null)
            {
                Global.TurnOffEmittersHierarchy(shotEffect2.transform);
            }
            if (shotEffect2 != null)
            {
                Global.WaiterDestroyer(shotEffect2, 0.5f);
            }
            if (shotEffect3 != null)
            {
                Global.TurnOffEmittersHierarchy(shotEffect3.transform);
            }
            if (shotEffect3 != null)
            {
                Global.WaiterDestroyer(shotEffect3, 0.5f);
            }
            // The hit explosion outlives the shot: its emitters are switched off 1 s after the
            // muzzle flashes, and it is destroyed 3 s after that.
            yield return new WaitForSeconds(1f);

            if (hitExplosion != null)
            {
                Global.TurnOffEmittersHierarchy(hitExplosion.transform);
            }
            if (hitExplosion != null)
            {
                Global.WaiterDestroyer(hitExplosion, 3);
            }
        }
    }

    /// <summary>
    /// A target without s_CardParams is treated as an NPC: its life is reduced and a strike visual
    /// is requested. A card with isPaling passes the damage to its palingGO's card; any other card
    /// takes the damage itself.
    /// </summary>
    private void attackRealTarget(int damage)
    {
        if (this._aiCurrentTarget != null)
        {
            if (this._aiCurrentTarget.GetComponent<s_CardParams>() == null)
            {
                this._aiCurrentTarget.GetComponent<s_NpcParams>().life_CUR -= damage;
                Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty", new UnityScript.Lang.Array(new object[] { false, this._aiCurrentTarget }));
            }
            else if (this._aiCurrentTarget.GetComponent<s_CardParams>().isPaling)
            {
                (this._aiCurrentTarget.GetComponent<s_CardParams>().palingGO.GetComponent<s_CardParams>() as s_CardParams).life_CUR -= damage;
            }
            else
            {
                this._aiCurrentTarget.GetComponent<s_CardParams>().life_CUR -= damage;
            }
        }
    }

    /// <summary>
    /// Freezes the unit for spellhash["duration"] seconds. The value is turned into a string and
    /// parsed with the invariant culture, so "2.5" means 2.5 s in any locale. Animations are paused
    /// by setting their speed to 0, and walkAnimationSpeed is saved to restore them later.
    /// </summary>
    public virtual System.Collections.IEnumerator s_AI_npc_DroidHunter_SPELL_spellfreezing(Hashtable spellhash)
    {
        if (this.gameObject != null && !this.GetComponent<s_NpcParams>().isDead)
        {
            this.isFreezed = true;
            this.GetComponent<s_NpcParams>().isFrozen = true;
            UnityEngine.GameObject freezeEffect = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellfreezing"), this.transform.position, Quaternion.identity);
            freezeEffect.transform.parent = Global.TraverseHierarchy(this.transform, "HITPOINT").transform;
            freezeEffect.transform.localPosition = Vector3.zero;
            freezeEffect.transform.localEulerAngles = Vector3.zero;
            freezeEffect.transform.localScale = new Vector3(1f, 1f, 1f);
            float savedAnimationSpeed = this.GetComponent<s_NpcParams>().walkAnimationSpeed;
            this.GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(0f);
            this.GetComponent<s_NpcParams>().isMoving = false;
            this.s_AI_npc_DroidHunter_command_StopBeAutomaticBoy();
            iTween.Stop(this.gameObject);
            object duration = spellhash["duration"];
            if (!(duration is string))
            {
                duration = RuntimeServices.Coerce(duration, typeof(string));
            }
            yield return new WaitForSeconds(float.Parse((string) duration, System.Globalization.CultureInfo.InvariantCulture));

            // A sleeping unit stays still and stays frozen after the wait; isFrozen is cleared in
            // either case.
            if (!this.GetComponent<s_NpcParams>().isSlept)
            {
                this.GetComponent<s_NpcParams>().isMoving = true;
            }
            if (this.gameObject != null)
            {
                if (!this.GetComponent<s_NpcParams>().isSlept)
                {
                    this.isFreezed = false;
                }
                this.GetComponent<s_NpcParams>().isFrozen = false;
                // While paralysed, the animations stay paused and automatic mode stays off.
                // Otherwise the saved speed comes back, and automatic mode resumes unless the unit
                // is sleeping.
                if (!this.isParalized)
                {
                    this.GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(savedAnimationSpeed);
                    if (!this.GetComponent<s_NpcParams>().isSlept)
                    {
                        this.s_AI_npc_DroidHunter_command_BeginBeAutomaticBoy();
                    }
                }
            }
            if (freezeEffect != null)
            {
                Global.TurnOffEmittersHierarchy(freezeEffect.transform);
            }
            if (freezeEffect != null)
            {
                Global.WaiterDestroyer(freezeEffect, 10);
            }
        }
    }

    /// <summary>
    /// Gives the base-class laser freeze coroutine this class's command name.
    /// </summary>
    public virtual IEnumerator s_AI_npc_DroidHunter_TOWER_somefreeze_from_laser(float duration) { return TOWER_somefreeze_from_laser(duration); }

    /// <summary>
    /// Maps the base class's generic stop and begin calls onto this class's automatic-mode
    /// commands.
    /// </summary>
    public override void stopBeAutomaticBoy() { s_AI_npc_DroidHunter_command_StopBeAutomaticBoy(); }

    public override void beginBeAutomaticBoy() { s_AI_npc_DroidHunter_command_BeginBeAutomaticBoy(); }

    /// <summary>
    /// Refused while dead, already paralysed or frozen, going by the s_NpcParams flags. It sets
    /// both paralysis flags, pauses animations and movement, and records the end time; it clears
    /// nothing itself. Example: cast at t = 50 with duration "3" gives paralizeEndTime 53.
    /// </summary>
    public virtual System.Collections.IEnumerator s_AI_npc_DroidHunter_SPELL_spellparalizing(Hashtable spellhash)
    {
        if (this.gameObject != null && !this.GetComponent<s_NpcParams>().isDead && !this.GetComponent<s_NpcParams>().isParalized && !this.GetComponent<s_NpcParams>().isFrozen)
        {
            this.isParalized = true;
            this.GetComponent<s_NpcParams>().isParalized = true;
            this.paralizeEndTime = float.Parse(spellhash["duration"].ToString(), System.Globalization.CultureInfo.InvariantCulture) + Time.time;
            UnityEngine.GameObject paralizeEffect = (UnityEngine.GameObject) UnityEngine.Object.Instantiate(Global.gass.Load("spells_spellparalizing", typeof(UnityEngine.GameObject)), this.gameObject.transform.position, Quaternion.identity);
            paralizeEffect.transform.parent = Global.TraverseHierarchy(this.gameObject.transform, "HITPOINT").transform;
            paralizeEffect.transform.localPosition = Vector3.zero;
            paralizeEffect.transform.localEulerAngles = Vector3.zero;
            paralizeEffect.transform.localScale = new Vector3(1f, 1f, 1f);
            this.GetComponent<s_CreatureAnimationController>().setSpeedForAnimations(0f);
            this.GetComponent<s_NpcParams>().isMoving = false;
            this.s_AI_npc_DroidHunter_command_StopBeAutomaticBoy();
            iTween.Stop(this.gameObject);
        }
        yield break;
    }

    /// <summary>
    /// Refused while dead or already mad. The unit turns backward for good, drops loot unless cast
    /// by someone, and drops any emerald it carries. It then steps back, or, while frozen or
    /// paralysed, only turns to face backward. On later ticks aiStateMashine keeps a target-less
    /// mad unit retreating while cellForward is above -4.
    /// </summary>
    public virtual void s_AI_npc_DroidHunter_SPELL_spellmadness()
    {
        s_AI_npc_rw_DroidHunter self_ = this;
        if ((this.gameObject != null) && !this.GetComponent<s_NpcParams>().isDead && !this.GetComponent<s_NpcParams>().isMadness)
        {
            this.GetComponent<s_NpcParams>().isForwardGoing = false;
            if ((this.gameObject != null) && !this.GetComponent<s_NpcParams>().isDead)
            {
                this.GetComponent<s_NpcParams>().isMadness = true;
                if (!this.GetComponent<s_NpcParams>().isCastedBySomeOne)
                {
                    Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething", new UnityScript.Lang.Array(new object[] { this.GetComponent<s_NpcParams>().label, this.gameObject.transform.position, this.GetComponent<s_NpcParams>().row }));
                }
                self_.dropEmeraldIfAny();
                if (!this.isFreezed && !this.isParalized)
                {
                    self_.makeStepBackward();
                }
                else
                {
                    self_.makeLookBackward();
                }
            }
        }
    }
}
