/*
 * Drives one infantry NPC on a battlefield of rows and cells. Update checks for death and, while
 * automatic mode is on, restarts the aiStateMashine coroutine after each randomized interval. Each
 * pass refreshes the NPC's cell from its position, picks a target, and then walks toward it with
 * iTween, starts an attack coroutine, or walks forward, backward or to a fixed point, depending on
 * the flags in the sibling s_NpcParams component. Hit, hand-drop, freeze and madness commands
 * interrupt this: they clear isMoving and stop automatic mode, wait out animation time, then
 * resume. Shared state lives in s_NpcParams and in Global hashtables keyed by row.ToString().
 */
using UnityEngine;
using System.Collections;
using Array = UnityScript.Lang.Array;

[System.Serializable]
public partial class s_AI_npc_rw_InfantryMan : s_AI_npc_rw_Freezable{
    //LOCAL PROPERTIES BLOCK
    public bool creatureCanAttack = true;
    /// <summary>
    /// Time the attack cooldown began. Update sets creatureCanAttack back to true once speedAttack
    /// plus the length of the "attackup" clip has passed since this time.
    /// </summary>
    private float creatureCanAttackTime;
    /// <summary>
    /// Lower bound of the random delay between automatic passes. With both bounds at 0.2,
    /// Random.Range always yields 0.2 seconds.
    /// </summary>
    public float automaticMashineIntervalMin = 0.2f;
    public float automaticMashineIntervalMax = 0.2f;
    /// <summary>
    /// Only gates whether Update schedules new aiStateMashine passes.
    /// s_AI_npc_command_runAutomaticForce can still start a pass while this is false.
    /// </summary>
    private bool isAutomaticMode = false;
    private float lastAutomaticMashineTime;
    /// <summary>
    /// Rolled again at the end of every aiStateMashine pass and in BeginBeAutomaticBoy, so the
    /// spacing between passes varies within the min and max bounds.
    /// </summary>
    private float automaticMashineIntervalReal;
    /// <summary>
    /// Chosen again on every pass and read later by the attack coroutine and attackRealTarget, so a
    /// later pass can change it between the start of an attack and the moment damage is applied.
    /// </summary>
    private GameObject _aiCurrentTarget = null;
    /// <summary>
    /// Throttles the life check in Update to one check per 0.2 seconds.
    /// </summary>
    private float deathCheckTime;
    public bool hasHand = true;
    /// <summary>
    /// Stays true for the whole hit reaction, including the tail wait, so any hit that arrives
    /// during that time is ignored.
    /// </summary>
    public bool isUnderStrike = false;

    private Shader someShader;

    /// <summary>
    /// Debug tile markers over the forward and backward cells. They are destroyed and recreated on
    /// each pass and destroyed at the end of death.
    /// </summary>
    private GameObject test_tile1;
    private GameObject test_tile2;
    /// <summary>
    /// Makes the pause handling in Update stop the tween and set the idle attack animation only
    /// once while the pause flag stays set.
    /// </summary>
    private bool isAnimationStarted;

    /// <summary>
    /// Runs one pass at once instead of waiting for Update's timer, then resets the timer so Update
    /// does not start a second pass right away. It does not turn automatic mode on.
    /// </summary>
    public virtual void s_AI_npc_command_runAutomaticForce(){

        StartCoroutine(aiStateMashine());
        lastAutomaticMashineTime = Time.time;
    }

    /// <summary>
    /// The new interval and the reset timestamp mean the first scheduled pass comes one full
    /// interval after this call.
    /// </summary>
    public virtual void s_AI_npc_InfantryMan_command_BeginBeAutomaticBoy(){
        this.automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin,automaticMashineIntervalMax);
        this.isAutomaticMode = true;
        this.lastAutomaticMashineTime = Time.time;
    }
    
    /// <summary>
    /// Only stops Update from scheduling passes. Tweens and coroutines that are already running
    /// keep going.
    /// </summary>
    public virtual void s_AI_npc_InfantryMan_command_StopBeAutomaticBoy(){
        this.isAutomaticMode = false;
        this.lastAutomaticMashineTime = Time.time;
    }

    /// <summary>
    /// One decision pass. It waits through the pause flag, refreshes cells, redraws the markers and
    /// picks a target, then takes the first matching branch: approach or attack, madness retreat,
    /// forward step, emerald handling, fixed-point approach, backward step, or leaving the field at
    /// cell -4.
    /// </summary>
    private IEnumerator aiStateMashine(){
        // While the pause flag is set, the pass waits one frame at a time and keeps stopping
        // tweens, then carries on once the flag clears.
        while (Global._tutorial_battle_stop){
            iTween.Stop(gameObject);
            yield return null;
        }
        // Checked after the pause wait because the NPC may have died while the pass was waiting.
        if (this.GetComponent<s_NpcParams>().isDead){yield break;}
        
        // Must run before the target lookup and the branch tests. They read cellForward and
        // isForwardGoing, and picking up an emerald in calculateCurrentCells sets isForwardGoing
        // to false.
        this.calculateCurrentCells();

        // Removing the old markers first keeps at most one pair alive per NPC.
        if (test_tile1 != null){DestroyImmediate(test_tile1);}
        if (test_tile2 != null){DestroyImmediate(test_tile2);}
        test_tile1 = Global.testDrawTileUnderNpc(((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row,((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward);
        test_tile2 = Global.testDrawTileUnderNpc(((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row,((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellBackward);

        // A scared NPC gets no target, so control falls through to the movement branches.
        if (this.GetComponent<s_NpcParams>().isScared){_aiCurrentTarget = null;}else{_aiCurrentTarget = this.getOnDistanceEnemyForDamaging();}

        if (_aiCurrentTarget != null){
            // Distance is measured from a point moved along x by xcenteroffset, subtracted when
            // going forward and added when going back. Example: x=10, offset 1, forward gives the
            // point x=9. A target at x=5 is 4 away, and with distanceAttack 3 the NPC steps toward
            // it instead of attacking.
            if (Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3( 
                this.gameObject.transform.position.x - ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).xcenteroffset ,
                this.gameObject.transform.position.y,
                this.gameObject.transform.position.z)) > ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).distanceAttack && ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isForwardGoing 
                || Vector3.Distance(_aiCurrentTarget.transform.position, new Vector3( 
                this.gameObject.transform.position.x + ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).xcenteroffset ,
                this.gameObject.transform.position.y,
                this.gameObject.transform.position.z)) > ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).distanceAttack && !((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isForwardGoing ) {

                    // Out of range. When isMoving is false, because the NPC is hit, frozen or
                    // attacking, it neither walks nor attacks on this pass.
                    if (((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMoving){this.makeStepToAttackingTarget();}

            }else{

                // In range. An attack starts only if the cooldown is open, no hand drop is running
                // and the NPC is moving. creatureCanAttack is cleared before the coroutine starts,
                // so passes during the cooldown take the else branch.
                if (this.creatureCanAttack && !isDroppingHand && ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMoving){
                    iTween.Stop(gameObject);
                    this.creatureCanAttackTime = Time.time;
                    this.creatureCanAttack = false;
                    this.gameObject.transform.LookAt(new Vector3( _aiCurrentTarget.transform.position.x ,this.gameObject.transform.position.y,_aiCurrentTarget.transform.position.z  ));
                    StartCoroutine(s_AI_npc_InfantryMan_command_makeDamageForCurrentTarget());
                }else{
                    // Stands still in range while the cooldown or the hand drop runs.
                    iTween.Stop(gameObject);
                }
            }
        }else if(((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward > -4  && ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMadness  && !((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isForwardGoing ){
                    //backward making step
            if (((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMoving){this.makeStepBackward();}
        }else if (((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward <= 8 &&  ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isForwardGoing ){
            // No target, going forward, cell at most 8: the NPC moves one tile ahead. The madness
            // branch above is tested first, so a maddened backward NPC never reaches this branch.
            if (((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMoving){this.makeStepForward();}
        }else if (Global._battleEmeralds.ContainsKey(((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row.ToString()) && System.Convert.ToBoolean(((Hashtable)Global._battleEmeralds[((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row.ToString()])["exists"]) && ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward > 8 ){
                if (((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMoving){this.makeEmeraldOnTopOfMob();}
        }else if (((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isForwardGoing){
                // Forward and beyond cell 8 with no existing emerald on the row: the NPC heads for
                // the fixed point.
                if (((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMoving){this.makeStepForwardToEmeraldCastle();}
        }else if (((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward > -4 && !((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isForwardGoing ){
            // Going backward but not yet at cell -4 or below: the NPC steps back one tile.
            if (((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMoving){this.makeStepBackward();}
        }else if (((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward <= -4 && !((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isForwardGoing ){
               
            // At cell -4 or lower while going backward, the NPC leaves the field. An emerald
            // carrier clears its row's "onthefield" flag, then the NPC is marked dead, destroyed
            // and removed from its row in _mobs.
            if (((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isEmerald){
                ((Hashtable)Global._battleEmeralds[((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row.ToString()])["onthefield"] = false;
            }
                ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMoving = false;
                // Stopping the tween before Destroy keeps iTween from moving the object during the
                // rest of the frame.
                iTween.Stop(gameObject);
                ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isDead = true;
                // Unity's Destroy takes effect after the current update, so GetComponent on the
                // next line still resolves this frame.
                Destroy(this.gameObject);

                ((Hashtable)Global._mobs[((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row.ToString()]).Remove(((Object)this.gameObject).name);
        }


        // After the branches: once an emerald carrier going backward reaches cell -1 or lower
        // while its row's "onthefield" flag is set, that flag is cleared.
        if (((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward <= -1 &&  !((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isForwardGoing && System.Convert.ToBoolean(((Hashtable)Global._battleEmeralds[((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row.ToString()])["onthefield"]) && ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isEmerald){
            ((Hashtable)Global._battleEmeralds[((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row.ToString()])["onthefield"] = false;            
        }
        // Rolled at the end of the pass so the next scheduled pass uses a fresh delay.
        automaticMashineIntervalReal = Random.Range(automaticMashineIntervalMin, automaticMashineIntervalMax);
    }


    /// <summary>
    /// Replaces any running tween with a straight, linear move to the target's current position.
    /// Time is distance over walkSpeed, which keeps speed constant: 6 units at walkSpeed 2 take 3
    /// seconds. Because a pass runs every interval, each pass restarts the tween from the current
    /// position toward the target's new position.
    /// </summary>
    private void makeStepToAttackingTarget(){
        this.GetComponent<s_NpcParams>().isMoving = true;
        iTween.Stop (this.gameObject);
        Vector3 targetPosition = _aiCurrentTarget.transform.position;
        float realDistance = Vector3.Distance(targetPosition,this.gameObject.transform.position); 
        // The NPC's own y is used so LookAt only turns it about the vertical axis.
        this.gameObject.transform.LookAt(new Vector3( targetPosition.x ,this.gameObject.transform.position.y,targetPosition.z));
        iTween.MoveTo(gameObject, new Hashtable(){
            {"x" , targetPosition.x},
            {"y" , targetPosition.y},
            {"z" , targetPosition.z},
            {"time" , realDistance*1 / ( ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).walkSpeed *1)},
            {"delay",0},
            {"easetype" ,"linear"}
        });

        // Dead NPCs keep their death animation instead of switching to walk.
        if (!this.GetComponent<s_NpcParams>().isDead){((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setWalkAnimation();}
        
    }

    /// <summary>
    /// While the row's emerald is "onthefield", the first call only stamps the time, clears the
    /// flag and asks the game controller to explode the emerald on this row, without moving. Later
    /// calls walk to the fixed point and may trigger the loss.
    /// </summary>
    private void makeStepForwardToEmeraldCastle(){
        if (System.Convert.ToBoolean(((Hashtable)Global._battleEmeralds[((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row.ToString()])["onthefield"])){

            // This timestamp starts the 4-second window checked below, so the loss cannot fire
            // right after the explosion.
            Global._letNotLooseBattleTime = Time.time;

            ((Hashtable)Global._battleEmeralds[((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row.ToString()])["onthefield"] = false;
            Global.globalBus.SendMessage("c_GameController_Battle_command_LetEmeraldExplodeOnBattleRow",((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row);
        }else{
            this.GetComponent<s_NpcParams>().isMoving = true;
            iTween.Stop (this.gameObject);
            Vector3 targetPosition;
            // Fixed world destination, the same for every row.
            targetPosition = new Vector3(-7.9429846f,0 ,15.65416f);


            float realDistance = Vector3.Distance(targetPosition,this.gameObject.transform.position); 
            this.gameObject.transform.LookAt(new Vector3( targetPosition.x ,this.gameObject.transform.position.y,targetPosition.z));
            iTween.MoveTo(gameObject, new Hashtable(){
                {"x" , targetPosition.x},
                {"y" , targetPosition.y},
                {"z" , targetPosition.z},
                {"time" , realDistance*1 / ( ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).walkSpeed *1)},
                {"delay",0},
                {"easetype" ,"linear"}
            });

            
            if (!this.GetComponent<s_NpcParams>().isDead){((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setWalkAnimation();}

            // The loss is requested only when no loss fade is running and more than 4 seconds have
            // passed since the last stamp. Example: explosion stamp at t=10, so the earliest pass
            // that sends it runs after t=14.
            if (!Global._isFadeDownCounterForLooseBattleGame &&  (Time.time - Global._letNotLooseBattleTime) > 4){
                Global.globalBus.SendMessage("c_GameController_Battle_command_LetLooseBattleGame");
            }
        }
    }


    /// <summary>
    /// Tweens to the tile at cellForward+1 on the NPC's row. A scared NPC gets offset 0 and moves
    /// to the center of its current tile instead.
    /// </summary>
    private void makeStepForward(){
        this.GetComponent<s_NpcParams>().isMoving = true;
         iTween.Stop (this.gameObject);
         Vector3 targetPosition = Global.getVector3OfTileByRowCol(((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row,((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward+((((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isScared)?0:1), false, false);
         float realDistance = Vector3.Distance(targetPosition,this.gameObject.transform.position); 
         this.gameObject.transform.LookAt(new Vector3( targetPosition.x ,this.gameObject.transform.position.y,targetPosition.z));
         iTween.MoveTo(gameObject, new Hashtable(){
            {"x" , targetPosition.x},
            {"y" , targetPosition.y},
            {"z" , targetPosition.z},
            {"time" , realDistance*1 / ( ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).walkSpeed *1)},
            {"delay",0},
            {"easetype" ,"linear"}
        });

        
        if (!this.GetComponent<s_NpcParams>().isDead){((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setWalkAnimation();}
    }

    /// <summary>
    /// Only turns the NPC toward the tile behind it without moving. Used by madness when the NPC is
    /// frozen or paralysed.
    /// </summary>
    private void makeLookBackward(){

         // Uses the same tile choice as makeStepBackward: cellForward-1, or the current cell when
         // scared.
         Vector3 targetPosition = Global.getVector3OfTileByRowCol(((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row,((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward-((((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isScared)?0:1), false, false);
         float realDistance = Vector3.Distance(targetPosition,this.gameObject.transform.position); 
         this.gameObject.transform.LookAt(new Vector3( targetPosition.x ,this.gameObject.transform.position.y,targetPosition.z));
        
    }



    /// <summary>
    /// Mirrors makeStepForward with the tile at cellForward-1, and uses the same timing by distance
    /// over walkSpeed.
    /// </summary>
    private void makeStepBackward(){
        this.GetComponent<s_NpcParams>().isMoving = true;
         iTween.Stop (this.gameObject);

        Vector3 targetPosition = Global.getVector3OfTileByRowCol(((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row,((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward-((((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isScared)?0:1), false, false);
         float realDistance = Vector3.Distance(targetPosition,this.gameObject.transform.position); 
         this.gameObject.transform.LookAt(new Vector3( targetPosition.x ,this.gameObject.transform.position.y,targetPosition.z));
         iTween.MoveTo(gameObject, new Hashtable(){
            {"x" , targetPosition.x},
            {"y" , targetPosition.y},
            {"z" , targetPosition.z},
            {"time" , realDistance*1 / ( ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).walkSpeed *1)},
            {"delay",0},
            {"easetype" ,"linear"}
        });
    
        if (!this.GetComponent<s_NpcParams>().isDead){((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setWalkAnimation();}
    }


    /// <summary>
    /// The front cell comes from the position moved by xcenteroffset along the heading. The factor
    /// -1 turns the subtraction into an addition when going backward. Example: x=10, offset 1.5,
    /// backward gives the cell of x=11.5.
    /// </summary>
    private void calculateCurrentCells(){
        int frontCell = Global.getCellByVector3(new Vector3(
            this.gameObject.transform.position.x - ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).xcenteroffset * ((int)((!((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isForwardGoing) ? -1 : 1)),
            this.gameObject.transform.position.y ,
            this.gameObject.transform.position.z),false);

        // Only a change of cell shifts the old front cell into cellBackward and checks for emerald
        // bottles. Otherwise cellForward is just written with the same value.
        if (frontCell != ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward){
            ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellBackward = ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward;

            // The first bottle in the same row and cell is picked up: the NPC turns back, becomes
            // an emerald carrier, gets an emerald model and the bottle object is destroyed.
            // Entries whose value is null or already destroyed are skipped by the null test.
            foreach (DictionaryEntry d in Global._battleEmeraldBotles){
                if ((GameObject)d.Value!=null && ((s_EmeraldParams)   ((GameObject) d.Value).transform.Find("mesh").GetComponent(typeof(s_EmeraldParams))   ).cell == frontCell && ((s_EmeraldParams)   ((GameObject) d.Value).transform.Find("mesh").GetComponent(typeof(s_EmeraldParams))   ).row == ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row){
                    ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward = frontCell;
                    ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isForwardGoing = false;
                    ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isEmerald = true;

                    // Parented to the NPC 6 units up in local space, so the emerald rides along
                    // with every later tween.
                    _someEmerald = (GameObject)Instantiate( Global.gass.Load("common_emerald"), Vector3.zero, Quaternion.identity );
                    _someEmerald.transform.parent = this.gameObject.transform;
                    _someEmerald.transform.localPosition = new Vector3(0,6,0);

                    ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward = frontCell;
                    
                    // Only the bottle object is destroyed. Its hashtable entry stays, and Unity's
                    // overloaded null test then treats it as null, so later scans skip it.
                    Destroy((Object)d.Value);

                    // This early return skips the final assignment below, which is harmless
                    // because cellForward was already set to frontCell above.
                    return;
                }
            }
        }

        ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward = frontCell;
    }




    /// <summary>
    /// Order each frame: pause handling, death polling, then pass scheduling and cooldown release.
    /// Both of the last two are skipped when automatic mode is off or a hand drop is running.
    /// </summary>
    void Update () {
        // The return keeps a paused NPC from polling death or scheduling passes.
        if (Global._tutorial_battle_stop){
            
            if (!isAnimationStarted){
                iTween.Stop (this.gameObject);
                isAnimationStarted = true;
                ((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setIdleAttackAnimation();
            }
            return;
        }
        // A dead NPC does nothing more in Update, and getToDeath runs its course.
        if (this.GetComponent<s_NpcParams>().isDead){
            return;
        }else if ((Time.time - deathCheckTime) > 0.2f){
            if (this.GetComponent<s_NpcParams>().life_CUR <= 0 ){ StartCoroutine(this.getToDeath());}
            deathCheckTime = Time.time;
        }

        // Because this returns first, the attack cooldown below also cannot expire while automatic
        // mode is off.
        if(!this.isAutomaticMode || this.isDroppingHand){return;}

        // Starts a new pass once more than the rolled interval has passed, for example after 0.2
        // seconds.
        if((Time.time - this.lastAutomaticMashineTime) > this.automaticMashineIntervalReal){
            this.StartCoroutine(this.aiStateMashine());
            this.lastAutomaticMashineTime = Time.time;
        }
        // Example: speedAttack 1.0 and an "attackup" clip of 0.5 seconds let the NPC attack again
        // 1.5 seconds after the attack started.
        if(!this.creatureCanAttack){
            if ((Time.time - creatureCanAttackTime) > ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).speedAttack + ((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).animationt["attackup"].length ){
                this.creatureCanAttack = true;
                this.creatureCanAttackTime = Time.time;
            }
        }
    }




    /// <summary>
    /// Hit reaction. It is ignored while frozen, paralysed, already reacting or dropping a hand. It
    /// stops movement and automatic mode, plays the hit sound and attaches blood sparks, waits out
    /// the animation, then resumes.
    /// </summary>
    public virtual IEnumerator s_AI_npc_InfantryMan_command_gethitstrike(bool isCrit) {
       if(!isFreezed && !isParalized && !isUnderStrike && !this.isDroppingHand){
            this.isUnderStrike = true;
            this.GetComponent<s_NpcParams>().isMoving = false;
            this.s_AI_npc_InfantryMan_command_StopBeAutomaticBoy();
            iTween.Stop(this.gameObject);

            Global._playSound(this.gameObject , "unit_infantryman_hit" );

            // The sparks are parented to the HITPOINT child and registered in the
            // "newbattleeffects" group of the destroy controller.
            GameObject hitpoint = Global.TraverseHierarchy(this.gameObject.transform,"HITPOINT");
            GameObject blood = (GameObject)Instantiate( Global.gass.Load("effs_BloodSparks"), hitpoint.transform.position, Quaternion.identity );
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new Array("newbattleeffects",blood));
            blood.transform.parent = hitpoint.transform;
            blood.transform.localPosition = Vector3.zero;
            blood.transform.localEulerAngles = Vector3.zero;
            blood.transform.localScale = new Vector3(1,1,1);

            // A crit plays the full hit animation and resumes 0.6 seconds before it ends. With a
            // non-empty freeze stack, the clip length and that lead are both raised by
            // _icetower_percentslowage percent. A normal hit waits the whole short clip.
            if(isCrit){
                var realanimlengthFULL = ((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setHitAnimation();
                if (someFreezeStack.length > 0) realanimlengthFULL = Global.addPercentOfNumber(realanimlengthFULL,Global._icetower_percentslowage);
                yield return new WaitForSeconds( realanimlengthFULL - ((someFreezeStack.length <= 0)? 0.6f : Global.addPercentOfNumber(0.6f,Global._icetower_percentslowage)));
            }else{
                var realanimlengthSHORT = ((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setHitShortAnimation();
                if (someFreezeStack.length > 0) realanimlengthSHORT = Global.addPercentOfNumber(realanimlengthSHORT,Global._icetower_percentslowage);
                yield return new WaitForSeconds( realanimlengthSHORT );
            }

            // Resumes automatic mode and forces an immediate pass. isMoving is restored only if no
            // freeze or paralysis began during the wait.
            this.s_AI_npc_InfantryMan_command_BeginBeAutomaticBoy();
            if(!isFreezed && !isParalized) ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMoving = true;

            this.s_AI_npc_command_runAutomaticForce();
            // A tail wait of 0.7 seconds, stretched by the freeze stack, before the sparks fade
            // and are destroyed 2 seconds later. isUnderStrike stays set through this wait.
            yield return new WaitForSeconds( (someFreezeStack.length<=0)? 0.7f : Global.addPercentOfNumber(0.7f,Global._icetower_percentslowage));
            if(blood!=null)Global.TurnOffEmittersHierarchy(blood.transform);
            if(blood!=null)Global.WaiterDestroyer(blood,2);
            // isMoving is set again after the tail wait, under the same freeze and paralysis test.
            if(!isFreezed && !isParalized) ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMoving = true;
            this.isUnderStrike = false;
        }
    }

    /// <summary>
    /// Permanent hand loss. It sets hasHand to false, and isDroppingHand blocks scheduling in
    /// Update, new attacks and hit reactions until the end. The wait is the "destroy" clip length
    /// less a 0.6-second lead, both stretched when the freeze stack is non-empty.
    /// </summary>
    public virtual IEnumerator s_AI_npc_InfantryMan_command_dropoffhand(){
        if(!isFreezed && !isParalized) {
            this.GetComponent<s_NpcParams>().isMoving = false;
            isDroppingHand = true;
            s_AI_npc_InfantryMan_command_StopBeAutomaticBoy();
            hasHand = false;
            iTween.Stop (this.gameObject);
            ((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setDestroyAnimation(someFreezeStack.length);
            var realanimlength = ((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).animationt["destroy"].length;
            if (someFreezeStack.length > 0) realanimlength = Global.addPercentOfNumber(realanimlength,Global._icetower_percentslowage);
            yield return new WaitForSeconds( realanimlength - ((someFreezeStack.length <= 0)? 0.6f : Global.addPercentOfNumber(0.6f,Global._icetower_percentslowage)));
            
            // Automatic mode is back on here, but Update schedules no pass until isDroppingHand
            // clears after the extra 0.7-second wait.
            this.s_AI_npc_InfantryMan_command_BeginBeAutomaticBoy();

            if(!isFreezed && !isParalized) ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMoving = true;
            yield return new WaitForSeconds((someFreezeStack.length<=0)? 0.7f : Global.addPercentOfNumber(0.7f,Global._icetower_percentslowage));
            if(!isFreezed && !isParalized) ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMoving = true;
            isDroppingHand = false;
        }
    }

    /// <summary>
    /// isDead is set first so Update and aiStateMashine stop acting. Loot drops, freeze flags
    /// clear, the death animation plays, blood appears near its end, and the NPC is removed from
    /// _mobs and destroyed on a timer.
    /// </summary>
    private IEnumerator getToDeath(){
        this.GetComponent<s_NpcParams>().isDead = true;
        this.GetComponent<s_NpcParams>().isMoving = false;

        // A maddened NPC already dropped its loot in s_AI_npc_InfantryMan_SPELL_spellmadness under
        // the same isCastedBySomeOne test, so between the two paths an NPC drops loot at most
        // once.
        if (!((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMadness && !((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isCastedBySomeOne){
                    Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething",
                        new Array( 
                            this.GetComponent<s_NpcParams>().label, this.gameObject.transform.position, this.GetComponent<s_NpcParams>().row
                        )
                    );
        }

        this.dropEmeraldIfAny();

        // Clearing the freeze flags and setting animation speed to 1 makes the death animation
        // play at normal speed even on a frozen NPC.
        if(this.gameObject!=null){
            isFreezed = false;
            isParalized = false;
            ((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(1);
        }
        iTween.Stop (this.gameObject);

        // setDeathAnimation returns the clip length, so the sound and blood come 0.2 seconds
        // before the clip ends.
        yield return new WaitForSeconds(((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setDeathAnimation() - 0.2f);


        Global._playSound(this.gameObject , "unit_infntryman_death" );

        GameObject hitpoint = Global.TraverseHierarchy(this.gameObject.transform,"HITPOINT");
        GameObject blood = (GameObject)Instantiate( Global.gass.Load("effs_Blood"), hitpoint.transform.position, Quaternion.identity );
        Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new Array("newbattleeffects",blood));
        blood.transform.parent = hitpoint.transform;
        blood.transform.localPosition = new Vector3(0.0f,0,-0.25f);
        blood.transform.localEulerAngles = Vector3.zero;
        blood.transform.localScale = new Vector3(1,1,1);

                    




        // Timeline after the blood: removal from _mobs after 1 second, emitters off 3 seconds
        // later, then delayed destruction of the NPC and removal of the debug markers.
        yield return new WaitForSeconds(1);
        ((Hashtable)Global._mobs[((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row.ToString()]).Remove(((Object)this.gameObject).name);

        yield return new WaitForSeconds(3);
        if(blood!=null)Global.TurnOffEmittersHierarchy(blood.transform);
        if(blood!=null)Global.WaiterDestroyer(blood,2);
        Global.AnimationDeathWaiterDestroyer(this.gameObject,5);

        if (test_tile1 != null){DestroyImmediate(test_tile1);}
        if (test_tile2 != null){DestroyImmediate(test_tile2);}
    }

    /// <summary>
    /// Returns nothing at cell -1 or lower. Otherwise it prefers the nearest enemy that Global
    /// finds on the road, then scans tower slots from cellForward in the direction of travel.
    /// </summary>
    public virtual GameObject getOnDistanceEnemyForDamaging(){
        if (((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward > -1){
            GameObject nearestCreature = Global._getNearestEnemyOnRoadOnDistance_forNPCs(this.gameObject);
            if (nearestCreature != null){return nearestCreature;}

            // Inclusive bound: distanceSquareAttack 2 checks 3 slots. Row 2, cell 5, going forward
            // gives keys "2_5", "2_6", "2_7", and going backward gives "2_5", "2_4", "2_3".
            for (int i = 0; i <= ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).distanceSquareAttack; i++) {

                string enemyTowerTag = ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).row.ToString()+"_"+(((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).cellForward+((((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isForwardGoing)? i : -1*i 
                ) ).ToString();
                if ( Global._towers.ContainsKey(enemyTowerTag) ){
                    GameObject _someGO = (GameObject)((Hashtable)Global._towers[enemyTowerTag])["go"];
                    if (_someGO != null){
                        // An object without s_CardParams counts only if it has a living
                        // s_NpcParams. A card counts if it is not dead. The first living match
                        // wins.
                        if (((s_CardParams)_someGO.GetComponent(typeof(s_CardParams))) == null){
                            if (((s_NpcParams)_someGO.GetComponent(typeof(s_NpcParams))) != null && !((s_NpcParams)_someGO.GetComponent(typeof(s_NpcParams))).isDead){
                                return _someGO;
                            }

                        }else{
                          if (!((s_CardParams)_someGO.GetComponent(typeof(s_CardParams))).isDead){
                                return _someGO;
                            }
                        }
                    }
                }

            }
        }
        // Null leads aiStateMashine to its movement branches.
        return null;
    }


    /// <summary>
    /// Attack. It stops movement, starts the attack animation, plays the shot sound and attaches
    /// the effect to the EFF1 child. After a quarter of the clip it applies damage if the target
    /// still exists and the NPC is not frozen or paralysed, then removes the effect 0.2 seconds
    /// later.
    /// </summary>
    public virtual IEnumerator s_AI_npc_InfantryMan_command_makeDamageForCurrentTarget(){
        if (_aiCurrentTarget!=null && !isFreezed && !isParalized){
            this.GetComponent<s_NpcParams>().isMoving = false;
            float animTime = ((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setAttackAnimation();
            ((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setIdleAttackAnimation();


            Global._playSound(this.gameObject , "unit_infntryman_shot" );

            GameObject spellEff1 =  (GameObject)Instantiate( Global.gass.Load("spells_infantryman_eff"), transform.position, Quaternion.identity);
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP",new Array("newbattleeffects",spellEff1));
            spellEff1.transform.parent = Global.TraverseHierarchy(this.gameObject.transform,"EFF1").transform;
            spellEff1.transform.localPosition = Vector3.zero;
            spellEff1.transform.localEulerAngles = Vector3.zero;
            spellEff1.transform.localScale = new Vector3(1,1,1);
            
            // animTime - 3*animTime/4 is a quarter of the clip: 0.8 seconds gives 0.2 seconds.
            yield return new WaitForSeconds(animTime - 3*animTime/4);
            if(!isFreezed && !isParalized) ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMoving = true;

            // Checked again because the target or the freeze state may have changed during the
            // wait.
            if (_aiCurrentTarget!=null && !isFreezed && !isParalized){
                // FloorToInt drops the fraction, so a roll of 7.8 deals 7 before any shield
                // reduction for the target.
                int damage = Mathf.FloorToInt(Random.Range(((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).damage_MIN,((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).damage_MAX));
                damage = Global.decreaseDamageForHedgehopperIfShield_foruserunit(_aiCurrentTarget,damage);
                attackRealTarget(damage);
            }

            yield return new WaitForSeconds(0.2f);
            if(spellEff1!=null)DestroyImmediate(spellEff1);
        }
    }

    /// <summary>
    /// Three cases. A target without s_CardParams is treated as an NPC: its life drops and a strike
    /// visual is requested. A card with isPaling passes the damage to the s_CardParams on its
    /// palingGO. Any other card takes the damage itself. Life is not clamped, and death checks
    /// elsewhere compare with zero or less.
    /// </summary>
    private void attackRealTarget(int damage){
        if (_aiCurrentTarget!=null){
            if (((s_CardParams)_aiCurrentTarget.GetComponent(typeof(s_CardParams))) == null){
                    ((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR = ((s_NpcParams)_aiCurrentTarget.GetComponent(typeof(s_NpcParams))).life_CUR - damage ;
                    Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWER_strikevisualty",new Array(false, _aiCurrentTarget));

            }else if (((s_CardParams)_aiCurrentTarget.GetComponent(typeof(s_CardParams))).isPaling){
                    ((s_CardParams)((s_CardParams)_aiCurrentTarget.GetComponent(typeof(s_CardParams))).palingGO.GetComponent(typeof(s_CardParams))).life_CUR = ((s_CardParams)((s_CardParams)_aiCurrentTarget.GetComponent(typeof(s_CardParams))).palingGO.GetComponent(typeof(s_CardParams))).life_CUR - damage ;
            }else{
                    ((s_CardParams)_aiCurrentTarget.GetComponent(typeof(s_CardParams))).life_CUR = ((s_CardParams)_aiCurrentTarget.GetComponent(typeof(s_CardParams))).life_CUR - damage ;
            }
        }
    }








    /// <summary>
    /// Freeze. It ignores dead NPCs, zeroes animation speed and halts movement and automatic mode
    /// for the spell's duration. Afterwards it restores only what sleep and paralysis allow, and
    /// the ice effect is faded and destroyed 10 seconds later.
    /// </summary>
    public virtual IEnumerator s_AI_npc_InfantryMan_SPELL_spellfreezing(Hashtable spellhash) {
        if (this.gameObject!=null && !this.GetComponent<s_NpcParams>().isDead){
            isFreezed = true;
            ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isFrozen = true;
            GameObject frezedGO = (GameObject)Instantiate(Global.gass.Load("spells_spellfreezing"), this.gameObject.transform.position, Quaternion.identity);
            frezedGO.transform.parent = Global.TraverseHierarchy(this.gameObject.transform,"HITPOINT").transform;
            frezedGO.transform.localPosition = Vector3.zero;
            frezedGO.transform.localEulerAngles = Vector3.zero;
            frezedGO.transform.localScale = new Vector3(1,1,1); 

            // Restored after the wait, so the animation resumes at the NPC's configured walk speed
            // rather than the speed it had before.
            float _walkAnimationSpeed = ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).walkAnimationSpeed;

            ((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(0);
            
            ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMoving = false;
            this.s_AI_npc_InfantryMan_command_StopBeAutomaticBoy();
            iTween.Stop(this.gameObject);
            // The duration is stored as a string and parsed with the invariant culture, so "2.5"
            // means 2.5 seconds under any system locale.
            yield return new WaitForSeconds(float.Parse ((string)spellhash["duration"], System.Globalization.CultureInfo.InvariantCulture));
            
            // A sleeping NPC stays stopped and keeps isFreezed set, while isFrozen is always
            // cleared.
            if (!((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isSlept){this.GetComponent<s_NpcParams>().isMoving = true;}
            if (this.gameObject!=null){
                if (!((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isSlept){isFreezed = false;}
                this.GetComponent<s_NpcParams>().isFrozen = false;
                // A paralysed NPC keeps animation speed 0 and automatic mode off until its own
                // effect ends.
                if (!isParalized){
                    ((s_CreatureAnimationController)this.GetComponent(typeof(s_CreatureAnimationController))).setSpeedForAnimations(_walkAnimationSpeed);
                    if (!((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isSlept){this.s_AI_npc_InfantryMan_command_BeginBeAutomaticBoy();}
                }
            }

            if(frezedGO!=null)Global.TurnOffEmittersHierarchy(frezedGO.transform);
            // Emitters stop first so particles already in the air can finish before the object is
            // removed after 10 seconds.
            if(frezedGO!=null)Global.WaiterDestroyer(frezedGO,10);
        } 
    }

    /// <summary>
    /// Forwards the command to the inherited paralysis coroutine under this class's command name.
    /// </summary>
    public virtual IEnumerator s_AI_npc_InfantryMan_SPELL_spellparalizing(Hashtable spellhash) { return SPELL_spellparalizing(spellhash); }

    public virtual IEnumerator s_AI_npc_InfantryMan_TOWER_somefreeze_from_laser(float duration) { return TOWER_somefreeze_from_laser(duration); }

    /// <summary>
    /// These overrides route the base class's stop and start hooks to this class's automatic-mode
    /// commands.
    /// </summary>
    public override void stopBeAutomaticBoy() { s_AI_npc_InfantryMan_command_StopBeAutomaticBoy(); }

    public override void beginBeAutomaticBoy() { s_AI_npc_InfantryMan_command_BeginBeAutomaticBoy(); }

    /// <summary>
    /// Madness applies only once, through the isMadness guard. It turns the NPC backward, drops
    /// loot unless the NPC was cast, and walks back, or only turns when frozen or paralysed. Later
    /// passes keep stepping back through the madness branch while cellForward stays above -4 and no
    /// target is found.
    /// </summary>
    public virtual void s_AI_npc_InfantryMan_SPELL_spellmadness(){
        if(this.gameObject!=null && !this.GetComponent<s_NpcParams>().isDead){
            if (!((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMadness){
                ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isForwardGoing = false;
                if(this.gameObject!=null && !this.GetComponent<s_NpcParams>().isDead){
                    ((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isMadness = true;
                    if (!((s_NpcParams)this.GetComponent(typeof(s_NpcParams))).isCastedBySomeOne){
                        Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_dropSomething",
                            new Array( 
                                this.GetComponent<s_NpcParams>().label, this.gameObject.transform.position, this.GetComponent<s_NpcParams>().row
                            )
                        );
                    }
                    this.dropEmeraldIfAny();

                    if (!isFreezed && !isParalized){
                        this.makeStepBackward();
                    }else{
                        this.makeLookBackward();
                    }
                }
            }
        }
    }


}
