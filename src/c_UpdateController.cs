/*
 * Drives much of the per-frame game logic by reading and writing the shared static state in
 * Global. Update first matches the fullscreen option to the real screen once a second. Once the
 * game is loaded, it advances tutorial and credits timers, repeats held shop buttons and turns
 * mouse or first-touch input into screen positions. It then raycasts into the board to hover and
 * click emeralds, missile towers and radars, and to place, aim or fire the selected card on a
 * row/cell grid. Later in the same frame it counts battle seconds, detects a win or a loss, ticks
 * deck cooldowns and spawns global-map airplanes. The placement helpers spend mana or units,
 * instantiate prefabs, apply config overrides and register objects in Global._towers or
 * Global._traps under "row_cell" keys, while the coroutines at the end age mana and drop bubbles
 * until they are removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Hashtable = System.Collections.Hashtable;

/// <summary>
/// A MonoBehaviour whose work is almost all done on Global's shared state; its own fields are only
/// two layer masks and three timestamps.
/// </summary>
[Serializable]
public class c_UpdateController : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Layer mask for the board and emerald raycast; its hit point (hitPE) feeds every tile
    /// calculation, and a miss leaves hitPE at zero, which lies outside every board range.
    /// </summary>
    public LayerMask layerMaskSquare;
    /// <summary>
    /// Layer mask for the raycast that finds objects tagged "CATAPULT", the missile-tower and radar
    /// parts used for hover and click.
    /// </summary>
    public LayerMask layerMaskSquareCatapult;
    /// <summary>
    /// Time of the last fullscreen and resolution check; Update repeats that check only when more
    /// than one second has passed.
    /// </summary>
    private float _someAutoAltEnterTime;
    /// <summary>
    /// Time the last global-map airplane was added; it starts at 0, so the first airplane comes as
    /// soon as Time.time exceeds Global._airplanesCastTime.
    /// </summary>
    private float lastAirplaneNewTime;
    /// <summary>
    /// Time of the last battle-seconds tick; starting at 0 means the first tick happens on the
    /// first battle frame.
    /// </summary>
    private float lastBattleMeashureLongTime;

    /// <summary>
    /// Stamps three Global timers with the current time, so the outgoing-npc counter, the
    /// all-waves-gone check and the deck-cooldown tick each wait their full interval after start
    /// instead of firing on the first frame. It also primes the screen-check timer, so the first
    /// fullscreen check comes about one second in.
    /// </summary>
    public virtual void Start()
    {
        Global._currentOutGoingNpcsFromWavesScreenTime = Time.time;
        Global._allWavesHasGoneTimer = Time.time;
        Global._battleDeckCooldownTime = Time.time;
        _someAutoAltEnterTime = Time.time;
    }

    /// <summary>
    /// Runs in a fixed order each frame: the screen check, then, only if Global.isGameLoaded,
    /// timers, input, world interaction and battle bookkeeping. Two early returns matter. A game
    /// that is not loaded stops after the screen check. A missing Camera.main while the pointer is
    /// inside the window stops before the download progress, battle counters, win and loss checks,
    /// deck cooldowns and airplanes, so none of those advance in that frame.
    /// </summary>
    public virtual void Update()
    {
        // Starts as the zero vector; on mobile builds, a frame without a began, moved or ended
        // touch keeps it there, so the point (0,0) still passes the in-window test below and is
        // raycast from the bottom-left corner.
        Vector3 mousePosition = default(Vector3);
        // Runs at most once a second. The stored option and Screen.fullScreen disagree when the
        // screen mode changed outside the options screen, and each branch sets the option to the
        // real state.
        if (Time.time - _someAutoAltEnterTime > 1f)
        {
            if (Global._options_is_fullscreen && !Screen.fullScreen)
            {
                Global._options_is_fullscreen = false;
                // Leaving fullscreen always falls back to a 1024x768 window, which is also the
                // smallest size the check below accepts.
                Screen.SetResolution(1024, 768, false);
                // The global map and camera are fitted again after any resolution change, through
                // messages sent to the bus object.
                Global.globalBus.SendMessage("_normalize_global_map");
                Global.globalBus.SendMessage("_setCameraToCurrentLevel");
                // Saves options with 0 for a muted channel, so a saved volume of 0 means off; both
                // branches end with the same call.
                Global._saveGlobalOptions(Global._isMusicOn ? Global._options_music_volume : 0, Global._isSoundOn ? Global._options_sound_volume : 0);
            }
            else if (!Global._options_is_fullscreen && Screen.fullScreen)
            {
                Global._options_is_fullscreen = true;
                // Entering fullscreen uses the monitor's current resolution rather than a fixed
                // size.
                Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
                Global.globalBus.SendMessage("_normalize_global_map");
                Global.globalBus.SendMessage("_setCameraToCurrentLevel");
                Global._saveGlobalOptions(Global._isMusicOn ? Global._options_music_volume : 0, Global._isSoundOn ? Global._options_sound_volume : 0);
            }
            // A display smaller than 1024x768 in either dimension switches to the error interface;
            // this repeats every second while the condition holds.
            if (Screen.currentResolution.width < 1024 || Screen.currentResolution.height < 768)
            {
                Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "BaseBack");
                Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "DisplayError");
            }
            // Reset after every check, whether or not anything changed.
            _someAutoAltEnterTime = Time.time;
        }
        // Everything below needs a loaded game.
        if (!Global.isGameLoaded) return;
        if (Global._isTutorialShowing && Global._isTutorialTimerAutoNextByTimer)
        {
            // Sets the end flag once the tutorial timer has run longer than _isTutorialTimerCount
            // seconds; nothing in this method clears it again.
            if (Time.time - Global._isTutorialTimer > Global._isTutorialTimerCount) Global._isTutorialTimerEnd = true;
            // Counts tutorial seconds by adding one whenever more than a second has passed since
            // the last stamp; the stamp resets to the current time, so a single 2.5 s frame gap
            // still adds only one.
            if (Time.time - Global._isTutorialTimerSecs > 1f)
            {
                Global._isTutorialTimerSecs = Time.time;
                Global._isTutorialTimerSecsCount++;
            }
        }

        // Credits scroll a fixed 0.6 units per frame, so their speed depends on frame rate:
        // starting from 0, passing -1750 takes 2917 frames, about 48.6 s at 60 fps. Crossing that
        // point stops the scroll, restarts the main-menu music and returns to the base interface,
        // once.
        if (Global._is_CreditRotating)
        {
            Global._creditRotatorY -= 0.6f;
            if (Global._creditRotatorY < -1750)
            {
                Global._is_CreditRotating = false;
                Global.globalBus.SendMessage("_playMainMenuMusic", false);
                Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "Base");
            }
        }

        // Hold-to-repeat for the shop's left button: while the flag stays set, the repair count
        // drops by one every 0.1 s. Counts are stored as strings and parsed again at each step,
        // and a step happens only if the result stays positive, so "3" becomes "2", then "1", and
        // stays at "1".
        if (Global._repeatbutton_justclicked_shop_left && Time.time > Global._repeatbutton_justclicked_shop_left_time)
        {
            Global._repeatbutton_justclicked_shop_left_time = Time.time + 0.1f;
            var cur = Global._shop_angar_onehash["_repair_count"] is string ? (string)Global._shop_angar_onehash["_repair_count"] : Convert.ToString(Global._shop_angar_onehash["_repair_count"]);
            if (int.Parse(cur) - 1 > 0)
            {
                Global._shop_angar_onehash["_repair_count"] = (int.Parse(Global._shop_angar_onehash["_repair_count"] is string ? (string)Global._shop_angar_onehash["_repair_count"] : Convert.ToString(Global._shop_angar_onehash["_repair_count"])) - 1).ToString();
            }
        }

        // Hold-to-repeat for the right button: raises the repair count every 0.1 s up to the value
        // in "val", inclusive; with val "5", a count of "5" stays at "5" because 6 > 5.
        if (Global._repeatbutton_justclicked_shop_right && Time.time > Global._repeatbutton_justclicked_shop_right_time)
        {
            Global._repeatbutton_justclicked_shop_right_time = Time.time + 0.1f;
            var cur = Global._shop_angar_onehash["_repair_count"] is string ? (string)Global._shop_angar_onehash["_repair_count"] : Convert.ToString(Global._shop_angar_onehash["_repair_count"]);
            var next = int.Parse(cur) + 1;
            var limit = Global._shop_angar_onehash["val"] is string ? (string)Global._shop_angar_onehash["val"] : Convert.ToString(Global._shop_angar_onehash["val"]);
            if (next <= int.Parse(limit))
            {
                Global._shop_angar_onehash["_repair_count"] = (int.Parse(Global._shop_angar_onehash["_repair_count"] is string ? (string)Global._shop_angar_onehash["_repair_count"] : Convert.ToString(Global._shop_angar_onehash["_repair_count"])) + 1).ToString();
            }
        }

        // Touch input is used only when the runtime platform is iPhone or Android and a matching
        // build flag is set; everywhere else the mouse position is used. Only the first touch is
        // read.
        if ((Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) && (Global.isIPhoneBuild || Global.isAndroidBuild))
        {
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // A new touch arms a tap: nothing is clicked yet and the touch may still count as
                // a click.
                Global._isIphoneTouchHasClicked = false;
                Global._isIphoneTouchCanClick = true;
                Vector2 raw = Input.GetTouch(0).position;
                mousePosition = new Vector3(raw.x, raw.y, 0);
            }
            else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                Vector2 raw = Input.GetTouch(0).position;
                mousePosition = new Vector3(raw.x, raw.y, 0);
                // Lifting the finger marks a click; the click checks below accept it only if the
                // touch never moved.
                Global._isIphoneTouchHasClicked = true;
            }
            else if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                // Any movement cancels the tap, so dragging across the board never places or fires
                // anything.
                Global._isIphoneTouchCanClick = false;
                Vector2 raw = Input.GetTouch(0).position;
                mousePosition = new Vector3(raw.x, raw.y, 0);
            }
        }
        else
        {
            mousePosition = Input.mousePosition;
        }

        // gmPos is in GUI coordinates with the origin at the top-left, realmPos in screen
        // coordinates with the origin at the bottom-left; at a screen height of 768, a mouse y of
        // 700 gives gmPos.y 68.
        Global.gmPos = new Vector2(mousePosition.x, Screen.height - mousePosition.y);
        Global.realmPos = new Vector2(mousePosition.x, mousePosition.y);

        // Adds elapsed seconds toward the next wave and stops once the value reaches 100; the last
        // step can push it past 100 by up to one frame's deltaTime.
        if (Global._nextTimeToNewWaveCUR < 100) Global._nextTimeToNewWaveCUR += Time.deltaTime;

        // World interaction only runs while the pointer is inside the window.
        if (mousePosition.x >= 0 && mousePosition.x <= Screen.width && mousePosition.y >= 0 && mousePosition.y <= Screen.height)
        {
            // Returning here skips every later step of this frame, battle bookkeeping included.
            if (Camera.main == null) return;
            Ray mray = Camera.main.ScreenPointToRay(mousePosition);
            RaycastHit hit = default(RaycastHit);
            RaycastHit hitEmerald = default(RaycastHit);
            Vector3 hitPE = default(Vector3);
            // GUI-space copy of the pointer for the interface and mana-bubble hit tests, which use
            // the same top-left coordinates as gmPos.
            Vector3 gmPosCheck = mousePosition;
            gmPosCheck.y = Screen.height - gmPosCheck.y;

            // Clears the hover highlight on every emerald each frame before the raycasts below set
            // it again, so a highlight lasts only while the pointer stays on the object.
            foreach (DictionaryEntry kv in Global._battleEmeraldBotleHoverToons)
            {
                if (kv.Value != null)
                {
                    (kv.Value as s_EmeraldHoverToon).mouseExitOnIt();
                }
            }
            // Same reset for missile towers and radars; each value is the three-renderer array
            // stored by setCardGOOnTheBattleField, and all three slots are reset.
            foreach (DictionaryEntry kv in Global._battleCatapultHoverToons)
            {
                if (kv.Value != null)
                {
                    var arr = kv.Value as UnityScript.Lang.Array;
                    (arr[0] as s_SkinnedMeshRendererHoverToon).mouseExitOnIt();
                    (arr[1] as s_SkinnedMeshRendererHoverToon).mouseExitOnIt();
                    (arr[2] as s_SkinnedMeshRendererHoverToon).mouseExitOnIt();
                }
            }

            // The board reacts only when no interface lock is set and Global.notInterface reports
            // that the GUI-space point is off the GUI.
            if (!Global.lockInterface && !Global.lockMessageInterface && !Global.lockCommonInterface && !Global.lockWindowInterface && Global.notInterface(gmPosCheck))
            {
                // Towers can be hovered and clicked only during a battle with no card selected.
                if (Global._isBattleGoingRightNow && !Global._isCurrentSelectedCard)
                {
                    // A pointer over a visible mana bubble belongs to the bubble, and the check
                    // below ignores clicks within 0.2 s of a mana click, so collecting mana never
                    // triggers a tower underneath.
                    if (catapultIsNotUnderMana(gmPosCheck))
                    {
                        if (Time.time - Global._someManaHasClickedTime > 0.2f)
                        {
                            // Raycast up to 100 units on the catapult layers only.
                            if (Physics.Raycast(mray, out hit, 100, layerMaskSquareCatapult.value))
                            {
                                GameObject hitGO = hit.transform.gameObject;
                                // Hovering and clicking a tower are ignored while a missile tower
                                // is already being aimed.
                                if (hitGO.CompareTag("CATAPULT") && !Global._isCurrentSelectedCard && !Global._isCurrentSelectedCardCatapult)
                                {
                                    (hitGO.GetComponent(typeof(s_SkinnedMeshRendererHoverToon)) as s_SkinnedMeshRendererHoverToon).mouseEnterOnIt();
                                    // The part named "Radar" also highlights its two sibling
                                    // dishes; any other hit part is treated as a missile tower and
                                    // highlights its rocket and tower meshes, all found by name
                                    // under the hit object's parent.
                                    if (hitGO.name == "Radar")
                                    {
                                        (hitGO.transform.parent.Find("Rad_1").gameObject.GetComponent(typeof(s_SkinnedMeshRendererHoverToon)) as s_SkinnedMeshRendererHoverToon).mouseEnterOnIt();
                                        (hitGO.transform.parent.Find("Rad_2").gameObject.GetComponent(typeof(s_SkinnedMeshRendererHoverToon)) as s_SkinnedMeshRendererHoverToon).mouseEnterOnIt();
                                    }
                                    else
                                    {
                                        (hitGO.transform.parent.Find("Missile tower_ROcet_waiting").gameObject.GetComponent(typeof(s_SkinnedMeshRendererHoverToon)) as s_SkinnedMeshRendererHoverToon).mouseEnterOnIt();
                                        (hitGO.transform.parent.Find("Missile tower_waiting").gameObject.GetComponent(typeof(s_SkinnedMeshRendererHoverToon)) as s_SkinnedMeshRendererHoverToon).mouseEnterOnIt();
                                    }
                                    // A click is a released, unmoved touch on iPhone builds and a
                                    // left-button release otherwise, and it only counts more than
                                    // 0.2 s after the last catapult selection.
                                    if ((Global.isIPhoneBuild ? Global._isIphoneTouchHasClicked && Global._isIphoneTouchCanClick : Input.GetMouseButtonUp(0)) && Time.time - Global._currentSelectedCardCatapultOneTime > 0.2f)
                                    {
                                        // Consumes the tap so later branches in this frame do not
                                        // act on it again.
                                        if (Global.isIPhoneBuild) Global._isIphoneTouchHasClicked = false;
                                        if (hitGO.name == "Radar")
                                        {
                                            // A radar that can start is switched on, and all three
                                            // selection timers are stamped so the same click does
                                            // not also count in the placement branches; otherwise
                                            // a denial sound plays. The flag is read from the root
                                            // object's component, and switchOnRadar is called on
                                            // the component three parents above the hit part.
                                            if ((hitGO.transform.root.gameObject.GetComponent(typeof(s_AI_tower_rw_Radar)) as s_AI_tower_rw_Radar)._is_canbe_start)
                                            {
                                                Global._currentSelectedCardCatapultTime = Time.time;
                                                Global._currentSelectedCardCatapultOneTime = Time.time;
                                                Global._currentSelectedCardTime = Time.time;
                                                (hitGO.transform.parent.parent.parent.GetComponent(typeof(s_AI_tower_rw_Radar)) as s_AI_tower_rw_Radar).switchOnRadar();
                                            }
                                            else if (!(hitGO.transform.root.gameObject.GetComponent(typeof(s_AI_tower_rw_Radar)) as s_AI_tower_rw_Radar)._is_canbe_start)
                                            {
                                                Global._playSound(gameObject, "tower_missiletower_denied");
                                            }
                                        }
                                        else
                                        {
                                            // A missile tower that can attack enters aiming mode:
                                            // its root object is stored, a tile cursor is built
                                            // and the game cursor shows "attack", so from the next
                                            // frame the aiming branch below follows the pointer. A
                                            // tower that cannot attack only plays the denial
                                            // sound.
                                            if ((hitGO.transform.root.gameObject.GetComponent(typeof(s_AI_tower_rw_MissileTower)) as s_AI_tower_rw_MissileTower).canStartAttack)
                                            {
                                                Global._currentSelectedCardCatapultTime = Time.time;
                                                Global._currentSelectedCardCatapultOneTime = Time.time;
                                                Global._currentSelectedCardTime = Time.time;
                                                Global._isCurrentSelectedCardCatapult = true;
                                                Global._currentSelectedCardCatapultGO = hitGO.transform.root.gameObject;
                                                // A 3 by 3 cursor, whose tiles are named
                                                // tilespell_00 to tilespell_22, the names the
                                                // edge-hiding steps below look up.
                                                Global._currentSelectedCardCatapultCursorGO = this.generateCatapultCursor(new Vector2(3, 3));
                                                Global._GAME_CURSOR = "attack";
                                            }
                                            else if (!(hitGO.transform.root.gameObject.GetComponent(typeof(s_AI_tower_rw_MissileTower)) as s_AI_tower_rw_MissileTower).canStartAttack)
                                            {
                                                Global._playSound(gameObject, "tower_missiletower_denied");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Second raycast, for the board and emeralds; its point hitPE is reused by all
                // three battle branches below. When nothing is hit, hitPE stays zero, and an x of
                // 0 fails every board range, so no tile work is done.
                if (Physics.Raycast(mray, out hitEmerald, 100, layerMaskSquare.value))
                {
                    hitPE = hitEmerald.point;
                    GameObject goE = hitEmerald.transform.gameObject;
                    // Clicking an emerald placeholder replaces it with a real emerald and stand in
                    // the same row, registers both with the destroy controller under the
                    // "newbattleemerald" group and destroys the placeholder's parent.
                    if (goE.CompareTag("EMERALD"))
                    {
                        (goE.GetComponent(typeof(s_EmeraldHoverToon)) as s_EmeraldHoverToon).mouseEnterOnIt();
                        if (Global.isIPhoneBuild ? Global._isIphoneTouchHasClicked && Global._isIphoneTouchCanClick : Input.GetMouseButtonUp(0))
                        {
                            if (Global.isIPhoneBuild) Global._isIphoneTouchHasClicked = false;
                            // The row number comes from the clicked object's s_EmeraldParams and
                            // becomes the key in _battleEmeralds.
                            int emeraldRow = (goE.GetComponent(typeof(s_EmeraldParams)) as s_EmeraldParams).row;
                            // Row emeraldRow is placed at z = 27 - 6*emeraldRow: row 0 at z 27, row 4 at z 3.
                            GameObject emSt = (GameObject)Instantiate((GameObject)Global.gass.Load("common_emeraldstand"), new Vector3(0, 0, 27 - emeraldRow * 6), Quaternion.identity);
                            // The emerald sits 2.5 units above its stand at the same z.
                            GameObject emGo = (GameObject)Instantiate((GameObject)Global.gass.Load("common_emerald"), new Vector3(0, 2.5f, 27 - emeraldRow * 6), Quaternion.identity);
                            // Overwrites any earlier entry for that row; the win check later
                            // counts the rows whose "exists" is true.
                            Global._battleEmeralds[emeraldRow.ToString()] = new Hashtable(new Hash { { "exists", true }, { "onthefield", true }, { "go", emGo }, { "gostand", emSt } });
                            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array("newbattleemerald", emGo));
                            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array("newbattleemerald", emSt));
                            Destroy(goE.transform.parent.gameObject);
                        }
                    }
                }

                // Exactly one of three branches runs in battle, picked by the selection flags:
                // nothing selected (hover repair), a missile tower being aimed, or a card
                // selected.
                if (Global._isBattleGoingRightNow && !Global._isCurrentSelectedCard && !Global._isCurrentSelectedCardCatapult)
                {
                    // Board bounds by row count: x from 4 to 58 for all, z from -1 to 29 for 5
                    // rows, 5 to 23 for 3 rows and 11 to 17 for 1 row, a 6-unit band per row
                    // centred on z 14. Any other mapRows value matches nothing.
                    if ((Global.mapRows == 5 && hitPE.x >= 4 && hitPE.x <= 58 && hitPE.z >= -1 && hitPE.z <= 29) ||
                        (Global.mapRows == 3 && hitPE.x >= 4 && hitPE.x <= 58 && hitPE.z >= 5 && hitPE.z <= 23) ||
                        (Global.mapRows == 1 && hitPE.x >= 4 && hitPE.x <= 58 && hitPE.z >= 11 && hitPE.z <= 17))
                    {
                        // Tile indices come from the hit point, using the same offset flags as the
                        // tile position below, so the cursor and the action agree.
                        int cell = Global.getCellByVector3(hitPE, Global._isSpellFiredWithOffsetByCell);
                        int row = Global.getRowByVector3(hitPE, Global._isSpellFiredWithOffsetByRow);
                        Vector3 pos = Global.getVector3OfTileByRowCol(row, cell, Global._isSpellFiredWithOffsetByRow, Global._isSpellFiredWithOffsetByCell);
                        // The repair highlight follows the hovered tile only while a repair
                        // context exists.
                        if (Global._currentSelectedCardCursorTransparentGO_krepair != null)
                        {
                            // The repair highlight sits at y 0.3, while the card and aiming tile
                            // cursors sit at 0.05.
                            Global._currentSelectedCardCursorTransparentGO_krepair.transform.position = new Vector3(pos.x, 0.3f, pos.z);
                        }
                        // Moving to a new tile drops the old repair context and tries to open one
                        // for the new tile. Staying on a tile whose target is damaged while no
                        // repair context is open resets the remembered tile to -1, so the next
                        // frame treats it as new and tries again; this picks up a target that
                        // became damaged, or repair that became affordable, while the pointer
                        // rests.
                        if (Global._currentSelectedCardTime_krepair_row != row || Global._currentSelectedCardTime_krepair_cell != cell)
                        {
                            Global._currentSelectedCardTime_krepair_row = row;
                            Global._currentSelectedCardTime_krepair_cell = cell;
                            c_UpdateController_command_UnSetRepairSelectionKontekst();
                            c_UpdateController_command_SetRepairSelectionKontekst(pos, row, cell);
                        }
                        else if (c_UpdateController_command_CheckForRepairKontekst(row, cell) && !Global._isCurrentSelectedCard_krepair)
                        {
                            Global._currentSelectedCardTime_krepair_row = -1;
                            Global._currentSelectedCardTime_krepair_cell = -1;
                        }

                        // A click repairs only if it comes more than 0.18 s after the repair
                        // context opened, and only if the context card is the system repair card
                        // built by c_UpdateController_command_SetRepairSelectionKontekst.
                        if ((Global.isIPhoneBuild ? Global._isIphoneTouchHasClicked && Global._isIphoneTouchCanClick : Input.GetMouseButtonUp(0)) && Time.time - Global._currentSelectedCardTime_krepair > 0.18f)
                        {
                            if (Global._currentSelectedCardHashtable_krepair != null && Equals(Global._currentSelectedCardHashtable_krepair["cardtype"], "system") && Equals(Global._currentSelectedCardHashtable_krepair["cardlabel"], "systemrepair"))
                            {
                                // Stamps the selection timers so the card and aiming branches
                                // ignore this click.
                                Global._currentSelectedCardTime = Time.time;
                                Global._currentSelectedCardCatapultOneTime = Time.time;
                                repairCardGOOnTheBattleField(pos, row, cell);
                                // Closes the context and forgets the tile, so the next frame
                                // checks again whether the target still needs repair.
                                c_UpdateController_command_UnSetRepairSelectionKontekst();
                                Global._currentSelectedCardTime_krepair_row = -1;
                                Global._currentSelectedCardTime_krepair_cell = -1;
                            }
                        }
                    }
                    else
                    {
                        // Off the board, the repair context is closed and the tile forgotten.
                        c_UpdateController_command_UnSetRepairSelectionKontekst();
                        Global._currentSelectedCardTime_krepair_row = -1;
                        Global._currentSelectedCardTime_krepair_cell = -1;
                    }
                }
                else if (Global._isBattleGoingRightNow && !Global._isCurrentSelectedCard && Global._isCurrentSelectedCardCatapult)
                {
                    // Same board bounds as the hover branch.
                    if ((Global.mapRows == 5 && hitPE.x >= 4 && hitPE.x <= 58 && hitPE.z >= -1 && hitPE.z <= 29) ||
                        (Global.mapRows == 3 && hitPE.x >= 4 && hitPE.x <= 58 && hitPE.z >= 5 && hitPE.z <= 23) ||
                        (Global.mapRows == 1 && hitPE.x >= 4 && hitPE.x <= 58 && hitPE.z >= 11 && hitPE.z <= 17))
                    {
                        int cell = Global.getCellByVector3(hitPE, Global._isSpellFiredWithOffsetByCell);
                        int row = Global.getRowByVector3(hitPE, Global._isSpellFiredWithOffsetByRow);
                        // The column is capped at 8 for the aim point; the row is used as
                        // computed.
                        if (cell > 8) cell = 8;
                        // Tile centre without offsets, since generateCatapultCursor cleared both
                        // offset flags.
                        Vector3 pos = Global.getVector3OfTileByRowCol(row, cell, false, false);
                        Global._currentSelectedCardCatapultCursorGO.transform.position = new Vector3(pos.x, 0.05f, pos.z);
                        // Shows all nine cursor tiles, then hides those that fall off the board:
                        // row < 1 hides the three with second index 2, row > 3 those with second
                        // index 0, cell < 1 those with first index 2, and cell > 7 those with
                        // first index 0. At row 0, cell 8, five tiles are hidden and four stay
                        // visible.
                        this._activateAllTilesOnCatapultCursor();
                        if (row < 1)
                        {
                            this._deactivateTileOnCatapultCursor(0, 2);
                            this._deactivateTileOnCatapultCursor(1, 2);
                            this._deactivateTileOnCatapultCursor(2, 2);
                        }
                        if (row > 3)
                        {
                            this._deactivateTileOnCatapultCursor(0, 0);
                            this._deactivateTileOnCatapultCursor(1, 0);
                            this._deactivateTileOnCatapultCursor(2, 0);
                        }
                        if (cell < 1)
                        {
                            this._deactivateTileOnCatapultCursor(2, 0);
                            this._deactivateTileOnCatapultCursor(2, 1);
                            this._deactivateTileOnCatapultCursor(2, 2);
                        }
                        if (cell > 7)
                        {
                            this._deactivateTileOnCatapultCursor(0, 0);
                            this._deactivateTileOnCatapultCursor(0, 1);
                            this._deactivateTileOnCatapultCursor(0, 2);
                        }

                        // A click after the 0.2 s debounce fires: aiming ends, the cursor is
                        // destroyed, the target row and cell are written into the tower's
                        // s_CardParams, and the attack coroutine starts on the tower's own
                        // component, so it runs with the tower rather than with this controller.
                        if ((Global.isIPhoneBuild ? Global._isIphoneTouchHasClicked && Global._isIphoneTouchCanClick : Input.GetMouseButtonUp(0)) && Time.time - Global._currentSelectedCardCatapultTime > 0.2f)
                        {
                            if (Global.isIPhoneBuild) Global._isIphoneTouchHasClicked = false;
                            Global._currentSelectedCardCatapultTime = Time.time;
                            Global._currentSelectedCardCatapultOneTime = Time.time;
                            Global._currentSelectedCardTime = Time.time;
                            Global._isCurrentSelectedCardCatapult = false;
                            // DestroyImmediate removes the aiming cursor at once, so later
                            // GameObject.Find lookups for its tiles find nothing.
                            DestroyImmediate(Global._currentSelectedCardCatapultCursorGO);
                            (Global._currentSelectedCardCatapultGO.GetComponent(typeof(s_CardParams)) as s_CardParams).damagerow = row;
                            (Global._currentSelectedCardCatapultGO.GetComponent(typeof(s_CardParams)) as s_CardParams).damagecell = cell;
                            (Global._currentSelectedCardCatapultGO.GetComponent(typeof(s_AI_tower_rw_MissileTower)) as s_AI_tower_rw_MissileTower).StartCoroutine_Auto((Global._currentSelectedCardCatapultGO.GetComponent(typeof(s_AI_tower_rw_MissileTower)) as s_AI_tower_rw_MissileTower).s_AI_tower_MissileTower_command_attackSelectedTargetTile());
                            // The game cursor returns to "select" once the shot is given.
                            Global._GAME_CURSOR = "select";
                        }
                    }
                }
                else if (Global._isBattleGoingRightNow && Global._isCurrentSelectedCard && !Global._isCurrentSelectedCardCatapult)
                {
                    // The card's own cursor follows the raw hit point every frame, on or off the
                    // board; only the transparent tile cursor below snaps to tiles.
                    Global._currentSelectedCardCursorGO.transform.position = new Vector3(hitPE.x, 0.3f, hitPE.z);
                    if ((Global.mapRows == 5 && hitPE.x >= 4 && hitPE.x <= 58 && hitPE.z >= -1 && hitPE.z <= 29) ||
                        (Global.mapRows == 3 && hitPE.x >= 4 && hitPE.x <= 58 && hitPE.z >= 5 && hitPE.z <= 23) ||
                        (Global.mapRows == 1 && hitPE.x >= 4 && hitPE.x <= 58 && hitPE.z >= 11 && hitPE.z <= 17))
                    {
                        int cell = Global.getCellByVector3(hitPE, Global._isSpellFiredWithOffsetByCell);
                        int row = Global.getRowByVector3(hitPE, Global._isSpellFiredWithOffsetByRow);
                        // Spell cards clamp their target tile to the area each spell may hit; the
                        // "type" value picks the rule.
                        if (Equals(Global._currentSelectedCardHashtable["cardtype"], "spell"))
                        {
                            if (Equals(Global._currentSelectedCardHashtable["type"], "spell_nuclearexplosion"))
                            {
                                // Nuclear explosion stays within rows 0 to 3 and cells 0 to 7, so
                                // a hit at row 4, cell 8 aims at row 3, cell 7.
                                if (row > 3) row = 3;
                                if (row < 0) row = 0;
                                if (cell < 0) cell = 0;
                                if (cell > 7) cell = 7;
                            }
                            else if (Equals(Global._currentSelectedCardHashtable["type"], "spell_bombing"))
                            {
                                // Bombing always targets row 2 and clamps the cell to 0 to 7.
                                row = 2;
                                if (cell < 0) cell = 0;
                                if (cell > 7) cell = 7;
                            }
                            else if (Equals(Global._currentSelectedCardHashtable["type"], "spell_poisongas"))
                            {
                                // Poison gas stays within rows 1 to 3 and cells 1 to 7, so row 4,
                                // cell 0 becomes row 3, cell 1.
                                if (row > 3) row = 3;
                                if (row < 1) row = 1;
                                if (cell < 1) cell = 1;
                                if (cell > 7) cell = 7;
                            }
                            else if (Equals(Global._currentSelectedCardHashtable["type"], "spell_napalm"))
                            {
                                // Napalm always targets cell 4 and keeps the hovered row.
                                cell = 4;
                            }
                            else if (Equals(Global._currentSelectedCardHashtable["type"], "spell_plasmabeam"))
                            {
                                // Plasma beam only caps the cell at 8.
                                if (cell > 8) cell = 8;
                            }
                        }
                        // Tile centre for the clamped row and cell, used both by the transparent
                        // cursor and by whatever the click places or fires.
                        Vector3 pos = Global.getVector3OfTileByRowCol(row, cell, Global._isSpellFiredWithOffsetByRow, Global._isSpellFiredWithOffsetByCell);
                        Global._currentSelectedCardCursorTransparentGO.transform.position = new Vector3(pos.x, 0.05f, pos.z);

                        // A click counts only 0.2 s after the card was selected, so the click that
                        // picked the card does not also place it.
                        if ((Global.isIPhoneBuild ? Global._isIphoneTouchHasClicked && Global._isIphoneTouchCanClick : Input.GetMouseButtonUp(0)) && Time.time - Global._currentSelectedCardTime > 0.2f)
                        {
                            if (Global.isIPhoneBuild) Global._isIphoneTouchHasClicked = false;
                            // All three timers are stamped so the other branches ignore this
                            // click.
                            Global._currentSelectedCardCatapultTime = Time.time;
                            Global._currentSelectedCardCatapultOneTime = Time.time;
                            Global._currentSelectedCardTime = Time.time;
                            // System cards dispatch on "type" for break and on "cardlabel" for
                            // repair, matching the hashtables built by
                            // c_UpdateController_command_SetBrakeSelection and
                            // c_UpdateController_command_SetRepairSelection.
                            if (Equals(Global._currentSelectedCardHashtable["cardtype"], "system"))
                            {
                                if (Equals(Global._currentSelectedCardHashtable["type"], "systembreak"))
                                {
                                    breakCardGOOnTheBattleField(pos, row, cell);
                                }
                                else if (Equals(Global._currentSelectedCardHashtable["cardlabel"], "systemrepair"))
                                {
                                    repairCardGOOnTheBattleField(pos, row, cell);
                                }
                            }
                            else if (Equals(Global._currentSelectedCardHashtable["cardtype"], "spell"))
                            {
                                // Spells go to the bus with the card, tile centre, row and cell;
                                // this branch does not clear the selection itself.
                                Global.globalBus.SendMessage("c_GameController_BattleSpells_command_SPELLFIRE", new UnityScript.Lang.Array(Global._currentSelectedCardHashtable, pos, row, cell));
                            }
                            else if (Equals(Global._currentSelectedCardHashtable["cardtype"], "tower"))
                            {
                                // Tile key in the "row_cell" form used by _towers, _traps and
                                // _fireball_craters.
                                string sCoords = row.ToString() + "_" + cell.ToString();
                                // For an occupied tile, add takes the standing tower's isPaling,
                                // so a tower that already carries a paling refuses another trench;
                                // it stays true for an empty tile.
                                bool add = true;
                                if (Global._towers.ContainsKey(sCoords))
                                {
                                    add = (((Global._towers[sCoords] as Hashtable)["go"] as GameObject).GetComponent(typeof(s_CardParams)) as s_CardParams).isPaling;
                                }
                                // Ordinary towers and traps need a tile with no tower, no trap and
                                // no crater. A trench goes only on top of a real tower that is not
                                // an obstacle and has no paling yet. A trench on an empty tile, or
                                // any other tower on an occupied tile, does nothing and leaves the
                                // card selected.
                                if (!Global._towers.ContainsKey(sCoords) && !Global._traps.ContainsKey(sCoords) && !this.isCraterOnThisPlace(sCoords) && !Equals(Global._currentSelectedCardHashtable["type"], "tower_trench"))
                                {
                                    this.setCardGOOnTheBattleField(pos, row, cell);
                                }
                                else if (Global._towers.ContainsKey(sCoords) && this.isThisRealTower(sCoords) && !this.isThisRealObstacle(sCoords) && Equals(Global._currentSelectedCardHashtable["type"], "tower_trench") && !add)
                                {
                                    this.setCardGOOnTheBattleField_paling(pos, row, cell);
                                }
                            }
                            else if (Equals(Global._currentSelectedCardHashtable["pricetype"], "unit"))
                            {
                                // Unit cards (pricetype "unit") need the same free tile as towers;
                                // this branch is reached only when cardtype is none of system,
                                // spell or tower.
                                string sCoords = row.ToString() + "_" + cell.ToString();
                                if (!Global._towers.ContainsKey(sCoords) && !Global._traps.ContainsKey(sCoords) && !this.isCraterOnThisPlace(sCoords))
                                {
                                    this.setCardGOOnTheBattleField_unit(pos, row, cell);
                                }
                            }
                        }
                    }
                }
            }
        }

        // Download progress from 0 to 1 becomes an integer percentage for the loader.
        if (Global.isDownloadBattleField && Global.downloadBattleField != null) Global._progressComplicatedLoader = UnityScript.Lang.UnityBuiltins.parseInt(Global.downloadBattleField.progress * 100);

        if (Global._isBattleGoingRightNow)
        {
            // Battle seconds grow by one whenever more than a second has passed; as with the
            // tutorial counter, one long frame still adds only one.
            if (Time.time - lastBattleMeashureLongTime > 1)
            {
                Global._isBattleGoingRightNowSeconds++;
                lastBattleMeashureLongTime = Time.time;
            }
        }

        if (Global._isBattleGoingRightNow)
        {
            // Win check, run at most once a second after all waves have left: a win needs every
            // mob in the five wave tables to be dead or in madness.
            if (Global._allWavesHasGone)
            {
                if (Time.time - Global._allWavesHasGoneTimer > 1)
                {
                    if (isDeathAllMobsInWaves())
                    {
                        // Clearing _allWavesHasGone makes the win path run once.
                        Global._battleresult_gettingcredits_gostars = false;
                        Global._allWavesHasGone = false;
                        // Award amounts for the current level, read from keys such as
                        // "award_gold_7" for level 7.
                        int _bronze = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Global._system_MissionsAwards["award_bronze_" + Global._userCurrentLevel]);
                        int _silver = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Global._system_MissionsAwards["award_silver_" + Global._userCurrentLevel]);
                        int _gold = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(Global._system_MissionsAwards["award_gold_" + Global._userCurrentLevel]);

                        // Stars by board size: on 1 row, 3 if the emerald in row 2 survives, else
                        // 0; on 3 rows, one per surviving emerald in rows 1 to 3; on 5 rows, all
                        // five give 3, three or four give 2, one or two give 1 and none gives 0.
                        // These are the rows inside each board's z range, since emerald row r sits
                        // at z 27 - 6r.
                        if (Global.mapRows == 1)
                        {
                            if (RuntimeServices.ToBool((Global._battleEmeralds["2"] as Hashtable)["exists"])) Global._levelRatingStars_num = 3; else Global._levelRatingStars_num = 0;
                        }
                        else if (Global.mapRows == 3)
                        {
                            Global._levelRatingStars_num = 0;
                            for (int ce_1 = 1; ce_1 <= 3; ce_1++) if (RuntimeServices.ToBool((Global._battleEmeralds[ce_1.ToString()] as Hashtable)["exists"])) Global._levelRatingStars_num++;
                        }
                        else if (Global.mapRows == 5)
                        {
                            Global._levelRatingStars_num = 0;
                            int emeraldsExists = 0;
                            for (int ce_2 = 0; ce_2 <= 4; ce_2++) if (RuntimeServices.ToBool((Global._battleEmeralds[ce_2.ToString()] as Hashtable)["exists"])) emeraldsExists++;
                            if (emeraldsExists == 5) { Global._levelRatingStars_num = 3; }
                            if (emeraldsExists >= 3 && emeraldsExists < 5) { Global._levelRatingStars_num = 2; }
                            if (emeraldsExists <= 2 && emeraldsExists >= 1) { Global._levelRatingStars_num = 1; }
                        }

                        // Each star count pays one award to both the battle result and the
                        // player's credits, and zero stars pays nothing; four of five emeralds
                        // give 2 stars and add the silver amount.
                        if (Global._levelRatingStars_num == 1)
                        {
                            Global._battleresult_gettingcredits += _bronze;
                            Global._systemCredits += _bronze;
                        }
                        else if (Global._levelRatingStars_num == 2)
                        {
                            Global._battleresult_gettingcredits += _silver;
                            Global._systemCredits += _silver;
                        }
                        else if (Global._levelRatingStars_num == 3)
                        {
                            Global._battleresult_gettingcredits += _gold;
                            Global._systemCredits += _gold;
                        }
                        (Global.globalBus.GetComponent(typeof(c_DestroyController)) as c_DestroyController).StartCoroutine(Global._p_FadeNumbers_ForWinBattleWindow(0.9f, "credits"));
                        Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "WinMessage");
                        // Unlocks the next level only when level saving is enabled for this build
                        // and the finished level is the highest reached. The saved value is
                        // _userLevel + 1 after the increment: finishing level 4 at _userLevel 4
                        // gives _userLevel 5 and saves 6, as plain text in game-designer builds
                        // and otherwise base64 of _cryptLevel's result.
                        if (Global.isGameDesignerBuildButWithLevelSave && Global._userCurrentLevel >= Global._userLevel)
                        {
                            Global._userLevel++;
                            if (Global.isGameDesignerBuild) Persist.writeStringToFilePersist((Global._userLevel + 1).ToString(), Global._globalLevelSaveFileName);
                            else Persist.writeStringToFilePersist(CommonUtils.base64encode(Global._cryptLevel(Global._userLevel + 1).ToString()), Global._globalLevelSaveFileName);
                        }
                        Global.globalBus.SendMessage("c_GameController_Base_command_SetLoopCycleGrayCamera");
                    }
                    // The timer resets every second whether or not a win was found.
                    Global._allWavesHasGoneTimer = Time.time;
                }
            }

            // The on-screen count of outgoing npcs catches up with the real count in random steps
            // of 1 to 3, at random intervals between 0.05 and 0.5 s, and never overshoots: at 8 of
            // 10, a step of 3 would give 11, so it is set to 10.
            if (Global._currentOutGoingNpcsFromWavesScreen != Global._currentOutGoingNpcsFromWaves && Time.time - Global._currentOutGoingNpcsFromWavesScreenTime > UnityEngine.Random.Range(0.05f, 0.5f))
            {
                int rr = UnityEngine.Random.Range(1, 4);
                if (Global._currentOutGoingNpcsFromWavesScreen + rr > Global._currentOutGoingNpcsFromWaves) { Global._currentOutGoingNpcsFromWavesScreen = Global._currentOutGoingNpcsFromWaves; }
                else { Global._currentOutGoingNpcsFromWavesScreen += rr; }
                Global._currentOutGoingNpcsFromWavesScreenTime = Time.time;
            }

            // Once a loss starts, the counter rises every 0.3 s. At 10, about 3 s later, the
            // battle ends, the game is unpaused, any selection cursor goes, the loss is reported,
            // the loss message shows and the camera turns gray. The < 10 guard stops further
            // steps, so this runs once.
            if (Global._isFadeDownCounterForLooseBattleGame && Global._fadeDownCounterForLooseBattleGame < 10 && Time.time - Global._fadeDownCounterForLooseBattleGameTime > 0.3f)
            {
                Global._fadeDownCounterForLooseBattleGame++;
                if (Global._fadeDownCounterForLooseBattleGame == 10)
                {
                    // Clearing the battle flag stops this whole battle block from the next frame
                    // on, the win check included.
                    Global._isBattleGoingRightNow = false;
                    Global.globalBus.SendMessage("c_GameController_Base_command_unsetGamePauseInAllMode");
                    Global.globalBus.SendMessage("_justDestroyCursorForBreak");
                    Global.globalBus.SendMessage("c_GameController_Battle_LostGame");
                    Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "LooseMessage");
                    Global._GAME_CURSOR = "select";
                    Global.globalBus.SendMessage("c_GameController_Base_command_SetLoopCycleGrayCamera");
                }
                Global._fadeDownCounterForLooseBattleGameTime = Time.time;
            }

            // Once a second, each deck card's currentcooldown, stored as a string, goes down by
            // one until it reaches 0, so "3" becomes "2".
            if (Time.time - Global._battleDeckCooldownTime > 1)
            {
                foreach (var kv in Global._battleDeck)
                {
                    Hashtable row = (Hashtable)kv;
                    if (int.Parse(row["currentcooldown"] is string ? (string)row["currentcooldown"] : Convert.ToString(row["currentcooldown"])) > 0)
                    {
                        row["currentcooldown"] = (int.Parse(row["currentcooldown"] is string ? (string)row["currentcooldown"] : Convert.ToString(row["currentcooldown"])) - 1).ToString();
                    }
                }
                Global._battleDeckCooldownTime = Time.time;
            }
        }

        // On the global map, one airplane is added every _airplanesCastTime seconds.
        if (Global._isGlobalMapRuned && Time.time - lastAirplaneNewTime > Global._airplanesCastTime)
        {
            lastAirplaneNewTime = Time.time;
            Global._addOneRandomAirPlane();
        }
    }

    /// <summary>
    /// Reports whether tile "r_c" holds a live target below full life. The tower entry is tried
    /// first, and the trap entry only if no tower object was found. A live card counts if its
    /// paling is alive and damaged or the card itself is damaged; when the card component is absent
    /// or dead, the object's s_NpcParams is tested instead.
    /// </summary>
    public virtual bool c_UpdateController_command_CheckForRepairKontekst(int r, int c)
    {
        GameObject targetGo = null;
        if (Global._towers.ContainsKey(r + "_" + c))
        {
            var hash = Global._towers[r + "_" + c] as Hashtable;
            object go = hash["go"];
            targetGo = go as GameObject;
        }
        if (targetGo == null && Global._traps.ContainsKey(r + "_" + c))
        {
            var hash = Global._traps[r + "_" + c] as Hashtable;
            object go = hash["go"];
            targetGo = go as GameObject;
        }

        if (targetGo != null)
        {
            var card = targetGo.GetComponent(typeof(s_CardParams)) as s_CardParams;
            if (card != null && !card.isDead)
            {
                if (card.isPaling && card.palingGO != null && card.palingGO.GetComponent(typeof(s_CardParams)))
                {
                    var paling = card.palingGO.GetComponent(typeof(s_CardParams)) as s_CardParams;
                    if (!paling.isDead && paling.life_CUR < paling.life_MAX)
                    {
                        return true;
                    }
                }
                if (card.life_CUR < card.life_MAX)
                {
                    return true;
                }
            }
            else
            {
                var npc = targetGo.GetComponent(typeof(s_NpcParams)) as s_NpcParams;
                if (npc != null && !npc.isDead && npc.life_CUR < npc.life_MAX)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Opens a repair context for the hovered tile when repairing is affordable and no other
    /// selection, including an open repair context, is active. It repeats the damage test of
    /// c_UpdateController_command_CheckForRepairKontekst. For a damaged target it builds the system
    /// repair card, an empty cursor object and a single-tile highlight, stamps the time and sets
    /// the "repair" cursor; otherwise it closes any context.
    /// </summary>
    public virtual void c_UpdateController_command_SetRepairSelectionKontekst(Vector3 pos, int r, int c)
    {
        if (Global._isEnoughMoneyForRepairing && !Global._isCurrentSelectedCardCatapult && !Global._isCurrentSelectedCard && !Global._isCurrentSelectedCard_krepair)
        {
            GameObject targetGo = null;
            if (Global._towers.ContainsKey(r + "_" + c))
            {
                var hash = Global._towers[r + "_" + c] as Hashtable;
                object go = hash["go"];
                targetGo = go as GameObject;
            }
            if (targetGo == null && Global._traps.ContainsKey(r + "_" + c))
            {
                var hash = Global._traps[r + "_" + c] as Hashtable;
                object go = hash["go"];
                targetGo = go as GameObject;
            }

            if (targetGo != null)
            {
                bool is_damaged = false;
                var card = targetGo.GetComponent(typeof(s_CardParams)) as s_CardParams;
                if (card != null && !card.isDead)
                {
                    if (card.isPaling && card.palingGO != null && card.palingGO.GetComponent(typeof(s_CardParams)))
                    {
                        var paling = card.palingGO.GetComponent(typeof(s_CardParams)) as s_CardParams;
                        if (!paling.isDead && paling.life_CUR < paling.life_MAX) is_damaged = true;
                    }
                    if (card.life_CUR < card.life_MAX) is_damaged = true;
                }
                else
                {
                    var npc = targetGo.GetComponent(typeof(s_NpcParams)) as s_NpcParams;
                    if (npc != null && !npc.isDead && npc.life_CUR < npc.life_MAX) is_damaged = true;
                }

                if (is_damaged)
                {
                    // Same card shape that c_UpdateController_command_SetRepairSelection builds,
                    // so Update's click test on cardtype and cardlabel accepts it.
                    Global._currentSelectedCardHashtable_krepair = new Hashtable(new Hash { { "cardlabel", "systemrepair" }, { "cardtype", "system" } });
                    Global._currentSelectedCardCursorGO_krepair = new GameObject();
                    // generateBrakeCursor also clears both offset flags, so opening a repair
                    // context resets them.
                    Global._currentSelectedCardCursorTransparentGO_krepair = this.generateBrakeCursor();
                    Global._isCurrentSelectedCard_krepair = true;
                    Global._currentSelectedCardTime_krepair = Time.time;
                    Global._GAME_CURSOR = "repair";
                }
                else
                {
                    this.c_UpdateController_command_UnSetRepairSelectionKontekst();
                }
            }
            else
            {
                this.c_UpdateController_command_UnSetRepairSelectionKontekst();
            }
        }
    }

    /// <summary>
    /// Closes the repair context. It does nothing while a card or missile tower is selected, or
    /// when no repair context is open; otherwise it destroys the two cursor objects, drops the card
    /// and resets the cursor to "select".
    /// </summary>
    public virtual void c_UpdateController_command_UnSetRepairSelectionKontekst()
    {
        if (!Global._isCurrentSelectedCardCatapult && !Global._isCurrentSelectedCard)
        {
            if (Global._isCurrentSelectedCard_krepair)
            {
                Global._isCurrentSelectedCard_krepair = false;
                Destroy(Global._currentSelectedCardCursorTransparentGO_krepair);
                Destroy(Global._currentSelectedCardCursorGO_krepair);
                Global._currentSelectedCardHashtable_krepair = null;
                Global._GAME_CURSOR = "select";
            }
        }
    }

    /// <summary>
    /// Picks up to three distinct paid cards at random into Global._randomPaidCards. The pool is
    /// rebuilt from the library in its stored order, and each paid entry gets "type" from
    /// _fullCardsMap and "cname" set to its key, which changes the library hashtables in place.
    /// Each pick removes its entry from the pool, so a pool of two yields two cards and an empty
    /// pool yields none.
    /// </summary>
    public virtual void _getRandomPaidCardsForLooser()
    {
        // Both lists are emptied first, so each call replaces the previous pick.
        Global._forRandomAllPaidCards.Clear();
        Global._randomPaidCards.Clear();
        foreach (var keyObj in Global._fullCardsMapForLibraryArrayOrder)
        {
            var key = keyObj is string ? (string)keyObj : Convert.ToString(keyObj);
            var resKVn = Global._fullCardsMapForLibrary[key];
            Hashtable resKV = (Hashtable)resKVn;
            // Only library entries whose ptype is "paid" join the pool.
            if (Equals(resKV["ptype"], "paid"))
            {
                resKV["type"] = (Global._fullCardsMap[key] as Hashtable)["type"];
                resKV["cname"] = key;
                Global._forRandomAllPaidCards.Push(resKV);
            }
        }
        for (var ri = 0; ri <= 2; ri++)
        {
            if (Global._forRandomAllPaidCards.length > 0)
            {
                // Floors a random float across the pool size to pick an index.
                var rand = UnityEngine.Mathf.FloorToInt(UnityEngine.Random.Range(0f, Global._forRandomAllPaidCards.length * 1f));
                Global._randomPaidCards.Push(Global._forRandomAllPaidCards[rand]);
                Global._forRandomAllPaidCards.RemoveAt(rand);
            }
        }
    }

    /// <summary>
    /// Tests whether a GUI-space point lies outside every visible mana bubble. Each bubble's world
    /// position, raised 2 units, is projected to the screen, flipped to GUI space and given a 100
    /// by 100 box starting 30 pixels up and left of it, moved by the bubble's xshift and yshift. A
    /// bubble projected to (200, 300) with no shift covers x 170 to 270 and y 270 to 370.
    /// </summary>
    private bool catapultIsNotUnderMana(Vector3 mv)
    {
        foreach (DictionaryEntry kv in Global._managenerator_manaproduct)
        {
            // Bubbles marked as gone are ignored, including during the frame before their removal.
            if (RuntimeServices.ToBool((kv.Value as Hashtable)["isExists"]))
            {
                Vector3 pos = (Vector3)(kv.Value as Hashtable)["pos"];
                Vector3 screenPos = UnityEngine.Camera.main.WorldToScreenPoint(new Vector3(pos.x, pos.y + 2, pos.z));
                // Screen y is flipped so the box uses the same top-left coordinates as the tested
                // point.
                screenPos.y = Screen.height - screenPos.y;
                float xshift = System.Convert.ToSingle((kv.Value as Hashtable)["xshift"]);
                float yshift = System.Convert.ToSingle((kv.Value as Hashtable)["yshift"]);
                if (new Rect(screenPos.x - 30 + xshift, screenPos.y - 30 + yshift, 100, 100).Contains(mv))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Switches to the break tool: plays a click, cancels missile-tower aiming and any selected
    /// card, destroys their cursors and installs a system card of type "systembreak" with a
    /// single-tile cursor. The time stamp makes Update ignore clicks for 0.2 s.
    /// </summary>
    public virtual void c_UpdateController_command_SetBrakeSelection()
    {
        Global._playUI("sound_ui_click");
        Global._isCurrentSelectedCardCatapult = false;
        // DestroyImmediate removes the aiming cursor at once, while the card cursors go through
        // Destroy at the end of the frame.
        DestroyImmediate(Global._currentSelectedCardCatapultCursorGO);
        Global._isCurrentSelectedCard = false;
        Destroy(Global._currentSelectedCardCursorTransparentGO);
        Destroy(Global._currentSelectedCardCursorGO);
        Global._currentSelectedCardHashtable = null;
        Global._currentSelectedCardHashtable = new Hashtable(new Hash { { "type", "systembreak" }, { "cardtype", "system" } });
        Global._currentSelectedCardCursorGO = new GameObject();
        Global._currentSelectedCardCursorTransparentGO = this.generateBrakeCursor();
        Global._isCurrentSelectedCard = true;
        Global._currentSelectedCardTime = Time.time;
    }

    /// <summary>
    /// Same as c_UpdateController_command_SetBrakeSelection, without the click sound and with a
    /// "systemrepair" card label, which Update sends to repairCardGOOnTheBattleField.
    /// </summary>
    public virtual void c_UpdateController_command_SetRepairSelection()
    {
        Global._isCurrentSelectedCardCatapult = false;
        DestroyImmediate(Global._currentSelectedCardCatapultCursorGO);
        Global._isCurrentSelectedCard = false;
        Destroy(Global._currentSelectedCardCursorTransparentGO);
        Destroy(Global._currentSelectedCardCursorGO);
        Global._currentSelectedCardHashtable = null;
        Global._currentSelectedCardHashtable = new Hashtable(new Hash { { "cardlabel", "systemrepair" }, { "cardtype", "system" } });
        Global._currentSelectedCardCursorGO = new GameObject();
        Global._currentSelectedCardCursorTransparentGO = this.generateBrakeCursor();
        Global._isCurrentSelectedCard = true;
        Global._currentSelectedCardTime = Time.time;
    }

    /// <summary>
    /// Builds the single-tile highlight used by break, repair and the repair context. It clears
    /// both offset flags so later tile positions are computed without offsets, and parks the empty
    /// parent at y 100 until Update moves it onto a tile. A ping-pong fade on the child "box443" is
    /// started through the c_DestroyController on the bus object.
    /// </summary>
    private GameObject generateBrakeCursor()
    {
        Global._isSpellFiredWithOffsetByRow = false;
        Global._isSpellFiredWithOffsetByCell = false;
        GameObject brakecursor = new GameObject();
        brakecursor.transform.position = new Vector3(0, 100, 0);
        GameObject brakeframe = (GameObject) Instantiate((GameObject) Global.gass.Load("common_selectcube"), Vector3.zero, Quaternion.identity);
        brakeframe.transform.parent = brakecursor.transform;
        brakeframe.transform.localPosition = new Vector3(0, 0.2f, 0);
        brakeframe.transform.localEulerAngles = Vector3.zero;
        brakeframe.transform.localScale = new Vector3(1, 1, 1);
        (Global.globalBus.GetComponent(typeof(c_DestroyController)) as c_DestroyController).StartCoroutine(Global._p_FadeAlphaOnSelectCube_pingpong(0.8f, "FadeOut", brakeframe.transform.Find("box443").gameObject));
        return brakecursor;
    }

    /// <summary>
    /// Turns every tile of the missile-tower cursor back on; tiles are looked up by name with
    /// GameObject.Find across the whole scene, and nothing happens when no cursor exists or a tile
    /// is not found.
    /// </summary>
    private void _activateAllTilesOnCatapultCursor()
    {
        if (Global._currentSelectedCardCatapultCursorGO != null)
        {
            for (int fir = 0; fir < 3; fir++)
            {
                for (int sec = 0; sec < 3; sec++)
                {
                    GameObject tfind = UnityEngine.GameObject.Find("tilespell_" + fir.ToString() + sec.ToString() + "/box443");
                    if (tfind != null) (tfind.GetComponent(typeof(MeshRenderer)) as MeshRenderer).enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Hides one cursor tile by turning off its renderer; the index pair (r, c) maps to the name
    /// tilespell_ followed by r and c.
    /// </summary>
    private void _deactivateTileOnCatapultCursor(int r, int c)
    {
        if (Global._currentSelectedCardCatapultCursorGO != null)
        {
            GameObject tfind = UnityEngine.GameObject.Find("tilespell_" + r.ToString() + c.ToString() + "/box443");
            if (tfind != null) (tfind.GetComponent(typeof(MeshRenderer)) as MeshRenderer).enabled = false;
        }
    }

    /// <summary>
    /// Builds a grid cursor of vv.x by vv.y select cubes under an empty parent parked at y 100,
    /// after clearing both offset flags. Tiles are 6.1 units apart along x and 6 along z, centred
    /// on the parent: for a 3 by 3 grid the first index gives x -6.1, 0 and 6.1, and the second
    /// gives z -6, 0 and 6. Each tile is named tilespell_ plus both indices, the names the activate
    /// and deactivate helpers look up, and each box443 child gets its own fade.
    /// </summary>
    private GameObject generateCatapultCursor(Vector2 vv)
    {
        Global._isSpellFiredWithOffsetByRow = false;
        Global._isSpellFiredWithOffsetByCell = false;
        int firCount = (int) vv.x;
        int secCount = (int) vv.y;
        GameObject brakecursor = new GameObject();
        brakecursor.transform.position = new Vector3(0, 100, 0);
        for (int fir = 0; fir < firCount; fir++)
        {
            for (int sec = 0; sec < secCount; sec++)
            {
                GameObject brakeframe = (GameObject) Instantiate((GameObject) Global.gass.Load("common_selectcube"), Vector3.zero, Quaternion.identity);
                brakeframe.name = "tilespell_" + fir.ToString() + sec.ToString();
                brakeframe.transform.parent = brakecursor.transform;
                brakeframe.transform.localPosition = new Vector3(fir * 6.1f - firCount * 6.1f / 2 + 3.05f, 0.2f, sec * 6.0f - secCount * 6.0f / 2 + 3.0f);
                brakeframe.transform.localEulerAngles = Vector3.zero;
                brakeframe.transform.localScale = new Vector3(1, 1, 1);
                (Global.globalBus.GetComponent(typeof(c_DestroyController)) as c_DestroyController).StartCoroutine(Global._p_FadeAlphaOnSelectCube_pingpong(0.8f, "FadeOut", brakeframe.transform.Find("box443").gameObject));
            }
        }
        return brakecursor;
    }

    /// <summary>
    /// True when the tower on tile "some" has one of fifteen labels, including "managenerator",
    /// "lodgemunchkins" and "trap_emittingdot"; any other label, or no tower entry, gives false.
    /// Update requires this before a trench can go on a tower.
    /// </summary>
    private bool isThisRealTower(string some)
    {
        if (Global._towers.ContainsKey(some))
        {
            var hash = Global._towers[some] as Hashtable;
            string lab = ((hash["go"] as GameObject).GetComponent(typeof(s_CardParams)) as s_CardParams).label;
            if (lab == "managenerator" || lab == "lodgemunchkins" || lab == "tower_lasergun" || lab == "tower_machinegun" || lab == "tower_flamethrower" || lab == "tower_concretebunker" || lab == "tower_earthenbunker" || lab == "tower_bigobstacle" || lab == "tower_fortifiedbunker" || lab == "tower_plasmagun" || lab == "tower_trench" || lab == "tower_demotivator" || lab == "tower_missiletower" || lab == "tower_radar" || lab == "trap_emittingdot") return true;
        }
        return false;
    }

    /// <summary>
    /// True for three obstacle labels; a trench cannot go on these even though isThisRealTower
    /// accepts them.
    /// </summary>
    private bool isThisRealObstacle(string some)
    {
        if (Global._towers.ContainsKey(some))
        {
            var hash = Global._towers[some] as Hashtable;
            string lab = ((hash["go"] as GameObject).GetComponent(typeof(s_CardParams)) as s_CardParams).label;
            if (lab == "trap_emittingdot" || lab == "tower_demotivator" || lab == "tower_bigobstacle") return true;
        }
        return false;
    }

    /// <summary>
    /// Decides whether setCardGOOnTheBattleField files the new object in _traps or _towers: true
    /// for the five listed trap types, false for any other type or when no card is selected.
    /// trap_emittingdot is not among them, so it is stored as a tower.
    /// </summary>
    private bool isThisTrap()
    {
        return Global._currentSelectedCardHashtable != null && (Equals(Global._currentSelectedCardHashtable["type"], "trap_hedgehog") || Equals(Global._currentSelectedCardHashtable["type"], "trap_mine") || Equals(Global._currentSelectedCardHashtable["type"], "trap_minestretching") || Equals(Global._currentSelectedCardHashtable["type"], "trap_plasmareactor") || Equals(Global._currentSelectedCardHashtable["type"], "trap_nitrogenbomb"));
    }

    /// <summary>
    /// Name test for six trap names: the five of isThisTrap plus trap_emittingdot.
    /// </summary>
    private bool isThisRealShopTrap(string name)
    {
        return name == "trap_emittingdot" || name == "trap_hedgehog" || name == "trap_mine" || name == "trap_minestretching" || name == "trap_plasmareactor" || name == "trap_nitrogenbomb";
    }

    /// <summary>
    /// A crater blocks building while its stored count is above 0; "0" or a missing key means the
    /// tile is free.
    /// </summary>
    private bool isCraterOnThisPlace(string sCoords)
    {
        if (Global._fireball_craters.ContainsKey(sCoords))
        {
            var v = Global._fireball_craters[sCoords];
            // The stored count may be a string or a number; either way it is parsed from its text.
            return (int.Parse(v is string ? (string)v : Convert.ToString(v)) > 0);
        }
        return false;
    }

    /// <summary>
    /// True when no live mob remains in the five wave tables keyed "0" to "4". An entry counts as
    /// alive only if its object still exists and its s_NpcParams is neither dead nor in madness;
    /// the first live one returns false.
    /// </summary>
    private bool isDeathAllMobsInWaves()
    {
        for (int i = 0; i < 5; i++)
        {
            Hashtable wave = (Hashtable)Global._mobs[i.ToString()];
            foreach (DictionaryEntry kv in wave)
            {
                GameObject mg = (kv.Value as Hashtable)["go"] as GameObject;
                if (mg != null && !(mg.GetComponent(typeof(s_NpcParams)) as s_NpcParams).isDead && !(mg.GetComponent(typeof(s_NpcParams)) as s_NpcParams).isMadness)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Reads "towername:param" from _configBUILDS as a colon-separated key path and returns it as a
    /// string. An absent key gives the empty string, which callers take as "keep the prefab's
    /// value".
    /// </summary>
    private string _getConfigBuildsParamHelper(string towername, string param)
    {
        if (Global._containskeys(Global._configBUILDS, towername + ":" + param, ":"))
        {
            var val = Global._getValueByKeys(Global._configBUILDS, towername + ":" + param, ":");
            return val is string ? (string)val : Convert.ToString(val);
        }
        return string.Empty;
    }

    /// <summary>
    /// Breaks whatever occupies tile "r_c": a live card goes to BrakeBuilding, otherwise a live npc
    /// goes to BrakeTowerNpcBuilding, with the tower entry preferred over the trap entry. The
    /// selection and both cursors are cleared even when the tile is empty, and an active tutorial
    /// records that a build action happened.
    /// </summary>
    private void breakCardGOOnTheBattleField(Vector3 pos, int r, int c)
    {
        GameObject targetGo = null;
        if (Global._towers.ContainsKey(r + "_" + c))
        {
            var hash = Global._towers[r + "_" + c] as Hashtable;
            object go = hash["go"];
            targetGo = go as GameObject;
        }
        if (targetGo == null && Global._traps.ContainsKey(r + "_" + c))
        {
            var hash = Global._traps[r + "_" + c] as Hashtable;
            object go = hash["go"];
            targetGo = go as GameObject;
        }
        if (targetGo != null)
        {
            // A dead card falls through to the npc test.
            if ((targetGo.GetComponent(typeof(s_CardParams)) as s_CardParams) != null && !(targetGo.GetComponent(typeof(s_CardParams)) as s_CardParams).isDead)
            {
                Global.globalBus.SendMessage("c_GameController_CardClassDistribution_command_BrakeBuilding", targetGo);
            }
            else if ((targetGo.GetComponent(typeof(s_NpcParams)) as s_NpcParams) != null && !(targetGo.GetComponent(typeof(s_NpcParams)) as s_NpcParams).isDead)
            {
                Global.globalBus.SendMessage("c_GameController_CardClassDistribution_command_BrakeTowerNpcBuilding", targetGo);
            }
        }
        this._justDestroyCursorForBreak();
        if (Global._isTutorialShowing) Global._isTutorialBuildHasSet = true;
    }

    /// <summary>
    /// Repairs the target on tile "r_c" by Global._REPAIR_HEALTH for Global._REPAIR_COST mana. The
    /// mana is taken only if its stored signature matches the current count, and the new count is
    /// signed again; a mismatch returns at once with the selection still active. A damaged live
    /// paling is healed before its host, and life never goes above its maximum: 80 of 100 plus 30
    /// ends at 100.
    /// </summary>
    private void repairCardGOOnTheBattleField(Vector3 pos, int r, int c)
    {
        GameObject targetGo = null;
        if (Global._towers.ContainsKey(r + "_" + c))
        {
            var hash = Global._towers[r + "_" + c] as Hashtable;
            object go = hash["go"];
            targetGo = go as GameObject;
        }
        if (targetGo == null && Global._traps.ContainsKey(r + "_" + c))
        {
            var hash = Global._traps[r + "_" + c] as Hashtable;
            object go = hash["go"];
            targetGo = go as GameObject;
        }
        // Without a target, or with mana below the cost, nothing is spent and only the selection
        // is cleared below.
        if (targetGo != null && Global._system_manacount >= Global._REPAIR_COST)
        {
            if (Global._getSecuritySigning("bmana") == Global._calculateSecuritySigning("bmana", Global._system_manacount.ToString()))
            {
                Global._system_manacount -= Global._REPAIR_COST;
                Global._playSound(Global._walkerCamera, "sound_ui_repair");
                Global._generateSecuritySignings("bmana", Global._system_manacount.ToString());
            }
            else { return; }

            var card = targetGo.GetComponent(typeof(s_CardParams)) as s_CardParams;
            if (card != null && !card.isDead)
            {
                // The paling is looked up only when the card is marked as having one.
                var paling = card.isPaling && card.palingGO != null ? card.palingGO.GetComponent(typeof(s_CardParams)) as s_CardParams : null;
                if (paling != null && !paling.isDead && paling.life_CUR < paling.life_MAX)
                {
                    paling.life_CUR = paling.life_CUR + Global._REPAIR_HEALTH;
                    if (paling.life_CUR > paling.life_MAX) paling.life_CUR = paling.life_MAX;
                }
                else
                {
                    card.life_CUR = card.life_CUR + Global._REPAIR_HEALTH;
                    if (card.life_CUR > card.life_MAX) card.life_CUR = card.life_MAX;
                }
            }
            else
            {
                // Without a live card, the tile's object is treated as an npc unit.
                var npc = targetGo.GetComponent(typeof(s_NpcParams)) as s_NpcParams;
                if (npc != null && !npc.isDead)
                {
                    npc.life_CUR = npc.life_CUR + Global._REPAIR_HEALTH;
                    if (npc.life_CUR > npc.life_MAX) npc.life_CUR = npc.life_MAX;
                }
            }
        }
        this._justDestroyCursorForBreak();
        if (Global._isTutorialShowing) Global._isTutorialBuildHasSet = true;
    }

    /// <summary>
    /// Places a unit card on tile "r_c". A "unit" card spends one unit of "unit:&lt;type&gt;" and,
    /// on success, lowers that type's count in _backs_towernpc_to_dec by one, not below 0; other
    /// cards spend their manacost. On success it instantiates prefab "towers_&lt;type&gt;" 0.3
    /// units above the tile, applies config overrides to its s_NpcParams, registers it in _towers
    /// and starts its automatic behaviour. The selection is cleared whether or not the purchase
    /// succeeded.
    /// </summary>
    private void setCardGOOnTheBattleField_unit(Vector3 pos, int r, int c)
    {
        bool buyflag = false;
        // The card's type names the prefab, the unit price key and the config section.
        string currwtype = Global._currentSelectedCardHashtable["type"] is string ? (string)Global._currentSelectedCardHashtable["type"] : Convert.ToString(Global._currentSelectedCardHashtable["type"]);
        if (Equals(Global._currentSelectedCardHashtable["pricetype"], "unit"))
        {
            buyflag = Global._spend_some_money_by_type(((Global._currentSelectedCardHashtable["pricetype"] is string ? (string)Global._currentSelectedCardHashtable["pricetype"] : Convert.ToString(Global._currentSelectedCardHashtable["pricetype"]))) + ":" + ((currwtype)), 1);
            if (buyflag)
            {
                if (Convert.ToInt32(Global._backs_towernpc_to_dec[currwtype]) > 0) Global._backs_towernpc_to_dec[currwtype] = Convert.ToInt32(Global._backs_towernpc_to_dec[currwtype]) - 1;
            }
        }
        else
        {
            buyflag = Global._spend_some_money_by_type(Global._currentSelectedCardHashtable["pricetype"] is string ? (string)Global._currentSelectedCardHashtable["pricetype"] : Convert.ToString(Global._currentSelectedCardHashtable["pricetype"]), Int32.Parse(((Global._currentSelectedCardHashtable["manacost"]) is string ? (string)(Global._currentSelectedCardHashtable["manacost"]) : Convert.ToString(Global._currentSelectedCardHashtable["manacost"]))));
        }
        if (buyflag)
        {
            Global._setBattleBuildStatistic(Global._currentSelectedCardHashtable["cardtype"] is string ? (string)Global._currentSelectedCardHashtable["cardtype"] : Convert.ToString(Global._currentSelectedCardHashtable["cardtype"]));
            // Starts the card's deck cooldown at its full value and flags it bright; the battle
            // loop counts it down once a second.
            Global._currentSelectedCardHashtable["currentcooldown"] = Global._currentSelectedCardHashtable["cooldown"];
            Global._currentSelectedCardHashtable["brightflag"] = true;
            Global.globalBus.SendMessage("c_StartController_command_spendSomeCard", currwtype);
            GameObject towertype = (GameObject)Instantiate((GameObject)Global.gass.Load("towers_" + currwtype), new Vector3(pos.x, pos.y + 0.3f, pos.z), Quaternion.identity);
            // Health sets both maximum and current life, so a new unit starts at full life.
            if (_getConfigBuildsParamHelper(currwtype, "health") != string.Empty) { (towertype.GetComponent(typeof(s_NpcParams)) as s_NpcParams).life_MAX = int.Parse(_getConfigBuildsParamHelper(currwtype, "health")); (towertype.GetComponent(typeof(s_NpcParams)) as s_NpcParams).life_CUR = (towertype.GetComponent(typeof(s_NpcParams)) as s_NpcParams).life_MAX; }
            if (_getConfigBuildsParamHelper(currwtype, "armor") != string.Empty) (towertype.GetComponent(typeof(s_NpcParams)) as s_NpcParams).armor = int.Parse(_getConfigBuildsParamHelper(currwtype, "armor"));
            if (_getConfigBuildsParamHelper(currwtype, "damagemin") != string.Empty) (towertype.GetComponent(typeof(s_NpcParams)) as s_NpcParams).damage_MIN = int.Parse(_getConfigBuildsParamHelper(currwtype, "damagemin"));
            if (_getConfigBuildsParamHelper(currwtype, "damagemax") != string.Empty) (towertype.GetComponent(typeof(s_NpcParams)) as s_NpcParams).damage_MAX = int.Parse(_getConfigBuildsParamHelper(currwtype, "damagemax"));
            // Floats are parsed with the invariant culture, so "1.5" reads the same on every
            // locale; integers use int.Parse.
            if (_getConfigBuildsParamHelper(currwtype, "rechargetime") != string.Empty) (towertype.GetComponent(typeof(s_NpcParams)) as s_NpcParams).speedAttack = float.Parse(_getConfigBuildsParamHelper(currwtype, "rechargetime"), System.Globalization.CultureInfo.InvariantCulture);
            if (_getConfigBuildsParamHelper(currwtype, "speed") != string.Empty) (towertype.GetComponent(typeof(s_NpcParams)) as s_NpcParams).walkSpeed = float.Parse(_getConfigBuildsParamHelper(currwtype, "speed"), System.Globalization.CultureInfo.InvariantCulture);
            if (_getConfigBuildsParamHelper(currwtype, "animspeed") != string.Empty) (towertype.GetComponent(typeof(s_NpcParams)) as s_NpcParams).walkAnimationSpeed = float.Parse(_getConfigBuildsParamHelper(currwtype, "animspeed"), System.Globalization.CultureInfo.InvariantCulture);
            if (_getConfigBuildsParamHelper(currwtype, "xcenteroffset") != string.Empty) (towertype.GetComponent(typeof(s_NpcParams)) as s_NpcParams).xcenteroffset = float.Parse(_getConfigBuildsParamHelper(currwtype, "xcenteroffset"), System.Globalization.CultureInfo.InvariantCulture);
            if (_getConfigBuildsParamHelper(currwtype, "hcabove50") != string.Empty) (towertype.GetComponent(typeof(s_NpcParams)) as s_NpcParams)._chanceForCritToHealthNpc = float.Parse(_getConfigBuildsParamHelper(currwtype, "hcabove50"), System.Globalization.CultureInfo.InvariantCulture);
            if (_getConfigBuildsParamHelper(currwtype, "hcunder50") != string.Empty) (towertype.GetComponent(typeof(s_NpcParams)) as s_NpcParams)._chanceForCritToIllNpc = float.Parse(_getConfigBuildsParamHelper(currwtype, "hcunder50"), System.Globalization.CultureInfo.InvariantCulture);
            // Extra config only for hedgehopper shields and flamethrower-man explosion damage.
            if (currwtype == "towernpc_hedgehopper")
            {
                if (_getConfigBuildsParamHelper(currwtype, "shieldtime") != string.Empty) (towertype.GetComponent(typeof(s_AI_towernpc_rw_HedgeHopper)) as s_AI_towernpc_rw_HedgeHopper).shieldtime = float.Parse(_getConfigBuildsParamHelper(currwtype, "shieldtime"), System.Globalization.CultureInfo.InvariantCulture);
                if (_getConfigBuildsParamHelper(currwtype, "shieldrechargetime") != string.Empty) (towertype.GetComponent(typeof(s_AI_towernpc_rw_HedgeHopper)) as s_AI_towernpc_rw_HedgeHopper).shieldrechargetime = float.Parse(_getConfigBuildsParamHelper(currwtype, "shieldrechargetime"), System.Globalization.CultureInfo.InvariantCulture);
                if (_getConfigBuildsParamHelper(currwtype, "shieldpercent") != string.Empty) (towertype.GetComponent(typeof(s_AI_towernpc_rw_HedgeHopper)) as s_AI_towernpc_rw_HedgeHopper).shieldpercent = float.Parse(_getConfigBuildsParamHelper(currwtype, "shieldpercent"), System.Globalization.CultureInfo.InvariantCulture);
            }
            else if (currwtype == "towernpc_flamethrowerman")
            {
                if (_getConfigBuildsParamHelper(currwtype, "explodedamagemin") != string.Empty) (towertype.GetComponent(typeof(s_AI_towernpc_rw_FlameThrowerMan)) as s_AI_towernpc_rw_FlameThrowerMan).explodedamagemin = float.Parse(_getConfigBuildsParamHelper(currwtype, "explodedamagemin"), System.Globalization.CultureInfo.InvariantCulture);
                if (_getConfigBuildsParamHelper(currwtype, "explodedamagemax") != string.Empty) (towertype.GetComponent(typeof(s_AI_towernpc_rw_FlameThrowerMan)) as s_AI_towernpc_rw_FlameThrowerMan).explodedamagemax = float.Parse(_getConfigBuildsParamHelper(currwtype, "explodedamagemax"), System.Globalization.CultureInfo.InvariantCulture);
            }
            (towertype.GetComponent(typeof(s_NpcParams)) as s_NpcParams).cell = c;
            (towertype.GetComponent(typeof(s_NpcParams)) as s_NpcParams).cellForward = c;
            (towertype.GetComponent(typeof(s_NpcParams)) as s_NpcParams).row = r;
            // A random name built from three numbers between 1111 and 9998;
            // setCardGOOnTheBattleField also uses this name as the key in
            // _battleCatapultHoverToons.
            towertype.name = "tower_rpc_" + UnityEngine.Random.Range(1111, 9999) + "_" + UnityEngine.Random.Range(1111, 9999) + "_" + UnityEngine.Random.Range(1111, 9999);
            // Hashtable.Add throws on an existing key, so the caller must have checked that the
            // tile is free.
            Global._towers.Add(r + "_" + c, new Hashtable(new Hash { { "go", towertype }, { "hash", Global._currentSelectedCardHashtable }, { "isTower", true } }));
            (towertype.GetComponent(typeof(s_CreatureAnimationController)) as s_CreatureAnimationController).setStart();
            // Turned 90 degrees about y after spawning.
            towertype.transform.Rotate(0, 90, 0);
            Global.globalBus.SendMessage("c_GameController_NpcClassDistribution_command_TOWERNPC_BeginBeAutomaticBoy", towertype);
            // Registered with the destroy controller's "newbattle" group.
            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array("newbattle", towertype));
        }
        Global._isCurrentSelectedCard = false;
        Destroy(Global._currentSelectedCardCursorTransparentGO);
        Destroy(Global._currentSelectedCardCursorGO);
        Global._currentSelectedCardHashtable = null;
        Global._selectedCardName = string.Empty;
        if (Global._isTutorialShowing) Global._isTutorialBuildHasSet = true;
    }

    /// <summary>
    /// Places a tower or trap card on tile "r_c". Unit-priced cards spend one unit without checking
    /// the result; other cards spend their manacost after the mana signature check, and a mismatch
    /// returns with the selection still active. It then instantiates prefab "towers_&lt;type&gt;",
    /// applies config overrides and per-type extras to its components, files it in _traps or
    /// _towers, and starts its setStart coroutine. Active barrier and call-to-arms spells are
    /// applied to it, its behaviour starts, and finally the selection and offset flags are cleared.
    /// </summary>
    private void setCardGOOnTheBattleField(Vector3 pos, int r, int c)
    {
        string currwtype = Global._currentSelectedCardHashtable["type"] is string ? (string)Global._currentSelectedCardHashtable["type"] : Convert.ToString(Global._currentSelectedCardHashtable["type"]);
        if (Equals(Global._currentSelectedCardHashtable["pricetype"], "unit"))
        {
            Global._spend_some_money_by_type(((Global._currentSelectedCardHashtable["pricetype"] is string ? (string)Global._currentSelectedCardHashtable["pricetype"] : Convert.ToString(Global._currentSelectedCardHashtable["pricetype"]))) + ":" + ((Global._currentSelectedCardHashtable["type"]) is string ? (string)(Global._currentSelectedCardHashtable["type"]) : Convert.ToString(Global._currentSelectedCardHashtable["type"])), 1);
        }
        else
        {
            // The mana count changes only when its stored signature matches the current value, and
            // a new signature is made for the new count.
            if (Global._getSecuritySigning("bmana") == Global._calculateSecuritySigning("bmana", Global._system_manacount.ToString()))
            {
                Global._system_manacount = Global._system_manacount - Int32.Parse(((Global._currentSelectedCardHashtable["manacost"]) is string ? (string)(Global._currentSelectedCardHashtable["manacost"]) : Convert.ToString(Global._currentSelectedCardHashtable["manacost"])));
                Global._generateSecuritySignings("bmana", Global._system_manacount.ToString());
            }
            else { return; }
        }

        Global._setBattleBuildStatistic(Global._currentSelectedCardHashtable["cardtype"] is string ? (string)Global._currentSelectedCardHashtable["cardtype"] : Convert.ToString(Global._currentSelectedCardHashtable["cardtype"]));
        Global._currentSelectedCardHashtable["currentcooldown"] = Global._currentSelectedCardHashtable["cooldown"];
        Global._currentSelectedCardHashtable["brightflag"] = true;
        Global.globalBus.SendMessage("c_StartController_command_spendSomeCard", currwtype);
        GameObject towertype = (GameObject)Instantiate((GameObject)Global.gass.Load("towers_" + currwtype), new Vector3(pos.x, pos.y + 0.3f, pos.z), Quaternion.identity);
        // Health sets both maximum and current life, so a new building starts at full life.
        if (_getConfigBuildsParamHelper(currwtype, "health") != string.Empty) { (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).life_MAX = int.Parse(_getConfigBuildsParamHelper(currwtype, "health")); (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).life_CUR = (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).life_MAX; }
        if (_getConfigBuildsParamHelper(currwtype, "armor") != string.Empty) (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).armor = int.Parse(_getConfigBuildsParamHelper(currwtype, "armor"));
        if (_getConfigBuildsParamHelper(currwtype, "damagemin") != string.Empty) (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).damage_MIN = int.Parse(_getConfigBuildsParamHelper(currwtype, "damagemin"));
        if (_getConfigBuildsParamHelper(currwtype, "damagemax") != string.Empty) (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).damage_MAX = int.Parse(_getConfigBuildsParamHelper(currwtype, "damagemax"));
        if (_getConfigBuildsParamHelper(currwtype, "rechargetime") != string.Empty) (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).speedAttack = float.Parse(_getConfigBuildsParamHelper(currwtype, "rechargetime"), System.Globalization.CultureInfo.InvariantCulture);
        if (_getConfigBuildsParamHelper(currwtype, "hcabove50") != string.Empty) (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams)._chanceForCritToHealthNpc = float.Parse(_getConfigBuildsParamHelper(currwtype, "hcabove50"), System.Globalization.CultureInfo.InvariantCulture);
        if (_getConfigBuildsParamHelper(currwtype, "hcunder50") != string.Empty) (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams)._chanceForCritToIllNpc = float.Parse(_getConfigBuildsParamHelper(currwtype, "hcunder50"), System.Globalization.CultureInfo.InvariantCulture);
        if (currwtype == "tower_machinegun")
        {
            if (_getConfigBuildsParamHelper(currwtype, "seconddamagepercent") != string.Empty) (towertype.GetComponent(typeof(s_AI_tower_rw_MachineGun)) as s_AI_tower_rw_MachineGun)._seconddamagepercent = float.Parse(_getConfigBuildsParamHelper(currwtype, "seconddamagepercent"), System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (currwtype == "trap_plasmareactor")
        {
            // Plasma reactor, nitrogen bomb, hedgehog and stretching mine store their activatetime
            // in speedAttack.
            if (_getConfigBuildsParamHelper(currwtype, "paralysistime") != string.Empty) (towertype.GetComponent(typeof(s_AI_tower_rw_PlasmaReactor)) as s_AI_tower_rw_PlasmaReactor).paralysistime = float.Parse(_getConfigBuildsParamHelper(currwtype, "paralysistime"), System.Globalization.CultureInfo.InvariantCulture);
            if (_getConfigBuildsParamHelper(currwtype, "activatetime") != string.Empty) (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).speedAttack = float.Parse(_getConfigBuildsParamHelper(currwtype, "activatetime"), System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (currwtype == "tower_plasmagun")
        {
            if (_getConfigBuildsParamHelper(currwtype, "paralysistime") != string.Empty) (towertype.GetComponent(typeof(s_AI_tower_rw_PlasmaGun)) as s_AI_tower_rw_PlasmaGun).paralysistime = float.Parse(_getConfigBuildsParamHelper(currwtype, "paralysistime"), System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (currwtype == "tower_demotivator")
        {
            if (_getConfigBuildsParamHelper(currwtype, "charges") != string.Empty) (towertype.GetComponent(typeof(s_AI_tower_rw_Demotivator)) as s_AI_tower_rw_Demotivator).chargesFear = int.Parse(_getConfigBuildsParamHelper(currwtype, "charges"));
        }
        else if (currwtype == "trap_emittingdot")
        {
            if (_getConfigBuildsParamHelper(currwtype, "charges") != string.Empty) (towertype.GetComponent(typeof(s_AI_tower_rw_EmittingDot)) as s_AI_tower_rw_EmittingDot).chargesFear = int.Parse(_getConfigBuildsParamHelper(currwtype, "charges"));
        }
        else if (currwtype == "trap_nitrogenbomb")
        {
            if (_getConfigBuildsParamHelper(currwtype, "freeztime") != string.Empty) (towertype.GetComponent(typeof(s_AI_tower_rw_NitrogenBomb)) as s_AI_tower_rw_NitrogenBomb).freeztime = float.Parse(_getConfigBuildsParamHelper(currwtype, "freeztime"), System.Globalization.CultureInfo.InvariantCulture);
            if (_getConfigBuildsParamHelper(currwtype, "activatetime") != string.Empty) (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).speedAttack = float.Parse(_getConfigBuildsParamHelper(currwtype, "activatetime"), System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (currwtype == "tower_radar")
        {
            if (_getConfigBuildsParamHelper(currwtype, "activetime") != string.Empty) (towertype.GetComponent(typeof(s_AI_tower_rw_Radar)) as s_AI_tower_rw_Radar).activetime = float.Parse(_getConfigBuildsParamHelper(currwtype, "activetime"), System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (currwtype == "trap_hedgehog")
        {
            if (_getConfigBuildsParamHelper(currwtype, "activatetime") != string.Empty) (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).speedAttack = float.Parse(_getConfigBuildsParamHelper(currwtype, "activatetime"), System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (currwtype == "trap_minestretching")
        {
            if (_getConfigBuildsParamHelper(currwtype, "activatetime") != string.Empty) (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).speedAttack = float.Parse(_getConfigBuildsParamHelper(currwtype, "activatetime"), System.Globalization.CultureInfo.InvariantCulture);
        }
        (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).cell = c;
        (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).row = r;
        towertype.name = "tower_rpc_" + UnityEngine.Random.Range(1111, 9999) + "_" + UnityEngine.Random.Range(1111, 9999) + "_" + UnityEngine.Random.Range(1111, 9999);
        // The five trap types go to _traps with isTower false; everything else, trap_emittingdot
        // included, goes to _towers with isTower true.
        if (this.isThisTrap())
        {
            Global._traps.Add(r + "_" + c, new Hashtable(new Hash { { "go", towertype }, { "hash", Global._currentSelectedCardHashtable }, { "isTower", false } }));
        }
        else
        {
            Global._towers.Add(r + "_" + c, new Hashtable(new Hash { { "go", towertype }, { "hash", Global._currentSelectedCardHashtable }, { "isTower", true } }));
        }
        (towertype.GetComponent(typeof(s_CardAnimationDistribution)) as s_CardAnimationDistribution).StartCoroutine_Auto((towertype.GetComponent(typeof(s_CardAnimationDistribution)) as s_CardAnimationDistribution).setStart());
        // A building placed while a magic barrier or call to arms is active receives it as well.
        if (Global._isSpellMagicbarrier) Global.globalBus.SendMessage("c_GameController_CardClassDistribution_command_SPELL_spellmagicalbarrier", towertype);
        if (Global._isSpellCalltoarms) Global.globalBus.SendMessage("c_GameController_CardClassDistribution_command_SPELL_spellcalltoarms", towertype);
        Global.globalBus.SendMessage("c_GameController_CardClassDistribution_command_BeginBeAutomaticBoy", towertype);
        Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array("newbattle", towertype));
        // Missile towers and radars store their three hover renderers under the object's name;
        // Update resets them each frame by slots 0 to 2.
        if ((towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).label == "tower_missiletower")
            Global._battleCatapultHoverToons.Add(towertype.name, new UnityScript.Lang.Array(
                towertype.transform.Find("a_idle/mesh/Missile tower_baza_waiting").gameObject.GetComponent(typeof(s_SkinnedMeshRendererHoverToon)) as s_SkinnedMeshRendererHoverToon,
                towertype.transform.Find("a_idle/mesh/Missile tower_ROcet_waiting").gameObject.GetComponent(typeof(s_SkinnedMeshRendererHoverToon)) as s_SkinnedMeshRendererHoverToon,
                towertype.transform.Find("a_idle/mesh/Missile tower_waiting").gameObject.GetComponent(typeof(s_SkinnedMeshRendererHoverToon)) as s_SkinnedMeshRendererHoverToon));
        else if ((towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).label == "tower_radar")
            Global._battleCatapultHoverToons.Add(towertype.name, new UnityScript.Lang.Array(
                towertype.transform.Find("a_idle/mesh/Rad_1").gameObject.GetComponent(typeof(s_SkinnedMeshRendererHoverToon)) as s_SkinnedMeshRendererHoverToon,
                towertype.transform.Find("a_idle/mesh/Rad_2").gameObject.GetComponent(typeof(s_SkinnedMeshRendererHoverToon)) as s_SkinnedMeshRendererHoverToon,
                towertype.transform.Find("a_idle/mesh/Radar").gameObject.GetComponent(typeof(s_SkinnedMeshRendererHoverToon)) as s_SkinnedMeshRendererHoverToon));
        Global._isCurrentSelectedCard = false;
        Destroy(Global._currentSelectedCardCursorTransparentGO);
        Destroy(Global._currentSelectedCardCursorGO);
        Global._currentSelectedCardHashtable = null;
        // Offset flags are cleared so the next selection starts without tile offsets.
        Global._isSpellFiredWithOffsetByRow = false;
        Global._isSpellFiredWithOffsetByCell = false;
        Global._selectedCardName = string.Empty;
        if (Global._isTutorialShowing) Global._isTutorialBuildHasSet = true;
    }

    /// <summary>
    /// Lays a trench (paling) on top of the tower at tile "r_c". The sound, tutorial flag and
    /// cleared card name come before the mana signature check, so they happen even when the check
    /// fails and returns. The new object is configured from "life" and "speedattack" keys, unlike
    /// "health" and "rechargetime" in the other placement methods, then linked to the host's
    /// s_CardParams through isPaling and palingGO. It is not added to _towers, so it is reached
    /// only through palingGO.
    /// </summary>
    private void setCardGOOnTheBattleField_paling(Vector3 pos, int r, int c)
    {
        Global._playUI("sound_ui_build");
        string currwtype = Global._currentSelectedCardHashtable["type"] is string ? (string)Global._currentSelectedCardHashtable["type"] : Convert.ToString(Global._currentSelectedCardHashtable["type"]);
        if (Global._isTutorialShowing) Global._isTutorialBuildHasSet = true;
        Global._selectedCardName = string.Empty;

        if (Global._getSecuritySigning("bmana") == Global._calculateSecuritySigning("bmana", Global._system_manacount.ToString()))
        {
            Global._system_manacount = Global._system_manacount - Int32.Parse(((Global._currentSelectedCardHashtable["manacost"]) is string ? (string)(Global._currentSelectedCardHashtable["manacost"]) : Convert.ToString(Global._currentSelectedCardHashtable["manacost"])));
            Global._generateSecuritySignings("bmana", Global._system_manacount.ToString());
        }
        else { return; }

        Global._currentSelectedCardHashtable["currentcooldown"] = Global._currentSelectedCardHashtable["cooldown"];
        Global._currentSelectedCardHashtable["brightflag"] = true;
        Global.globalBus.SendMessage("c_StartController_command_spendSomeCard", currwtype);
        // Spawned at the tile centre, without the 0.3 lift the other placements use.
        GameObject towertype = (GameObject)Instantiate((GameObject)Global.gass.Load("towers_" + currwtype), pos, Quaternion.identity);
        if (_getConfigBuildsParamHelper(currwtype, "life") != string.Empty) { (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).life_MAX = int.Parse(_getConfigBuildsParamHelper(currwtype, "life")); (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).life_CUR = (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).life_MAX; }
        if (_getConfigBuildsParamHelper(currwtype, "damagemin") != string.Empty) (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).damage_MIN = int.Parse(_getConfigBuildsParamHelper(currwtype, "damagemin"));
        if (_getConfigBuildsParamHelper(currwtype, "damagemax") != string.Empty) (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).damage_MAX = int.Parse(_getConfigBuildsParamHelper(currwtype, "damagemax"));
        if (_getConfigBuildsParamHelper(currwtype, "speedattack") != string.Empty) (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).speedAttack = float.Parse(_getConfigBuildsParamHelper(currwtype, "speedattack"), System.Globalization.CultureInfo.InvariantCulture);
        if (_getConfigBuildsParamHelper(currwtype, "hcabove50") != string.Empty) (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams)._chanceForCritToHealthNpc = float.Parse(_getConfigBuildsParamHelper(currwtype, "hcabove50"), System.Globalization.CultureInfo.InvariantCulture);
        if (_getConfigBuildsParamHelper(currwtype, "hcunder50") != string.Empty) (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams)._chanceForCritToIllNpc = float.Parse(_getConfigBuildsParamHelper(currwtype, "hcunder50"), System.Globalization.CultureInfo.InvariantCulture);
        (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).cell = c;
        (towertype.GetComponent(typeof(s_CardParams)) as s_CardParams).row = r;
        (((Global._towers[r + "_" + c] as Hashtable)["go"] as GameObject).GetComponent(typeof(s_CardParams)) as s_CardParams).isPaling = true;
        (((Global._towers[r + "_" + c] as Hashtable)["go"] as GameObject).GetComponent(typeof(s_CardParams)) as s_CardParams).palingGO = towertype;
        // Parented under the host, so it moves with it and Unity destroys it together with the
        // host.
        towertype.transform.parent = ((Global._towers[r + "_" + c] as Hashtable)["go"] as GameObject).transform;
        Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array("newbattle", towertype));
        Global._isCurrentSelectedCard = false;
        Destroy(Global._currentSelectedCardCursorTransparentGO);
        Destroy(Global._currentSelectedCardCursorGO);
        Global._currentSelectedCardHashtable = null;
    }

    /// <summary>
    /// Clears the card and missile-tower selections, destroys their cursors and resets the cursor
    /// to "select"; the repair context is left alone. The loss path in Update sends a message with
    /// this name to the bus.
    /// </summary>
    public virtual void _justDestroyCursorForBreak()
    {
        Global._isCurrentSelectedCard = false;
        Destroy(Global._currentSelectedCardCursorTransparentGO);
        Destroy(Global._currentSelectedCardCursorGO);
        Global._currentSelectedCardHashtable = null;
        Global._isCurrentSelectedCardCatapult = false;
        Global._currentSelectedCardCatapultGO = null;
        Destroy(Global._currentSelectedCardCatapultCursorGO);
        Global._GAME_CURSOR = "select";
    }

    /// <summary>
    /// Ages the mana bubble "mbname": at 0.3 s it switches to the repeating animation, at
    /// _managenerator_manabubble_hidetime - 0.3 s it switches to the finish animation and fades
    /// out, 0.5 s later it is marked gone, and one frame after that the entry is removed. With a
    /// hide time of 5, the steps fall at 0.3, 4.7 and 5.2 s. Each step checks the key first, so a
    /// bubble removed early ends the sequence quietly.
    /// </summary>
    public virtual IEnumerator c_UpdateController_command_setManaBubbleOnTimer(string mbname)
    {
        yield return new WaitForSeconds(0.3f);
        if (Global._managenerator_manaproduct.ContainsKey(mbname) && RuntimeServices.ToBool((Global._managenerator_manaproduct[mbname] as Hashtable)["isExists"]))
        {
            (Global._managenerator_manaproduct[mbname] as Hashtable)["animnum"] = "repeat";
            (Global._managenerator_manaproduct[mbname] as Hashtable)["animvector"] = new Vector2();
        }
        yield return new WaitForSeconds(Global._managenerator_manabubble_hidetime - 0.6f);
        if (Global._managenerator_manaproduct.ContainsKey(mbname) && RuntimeServices.ToBool((Global._managenerator_manaproduct[mbname] as Hashtable)["isExists"]))
        {
            (Global._managenerator_manaproduct[mbname] as Hashtable)["animnum"] = "finish";
            (Global._managenerator_manaproduct[mbname] as Hashtable)["animvector"] = new Vector2();
            (Global._managenerator_manaproduct[mbname] as Hashtable)["fadein"] = false;
            (Global._managenerator_manaproduct[mbname] as Hashtable)["fadeout"] = true;
        }
        yield return new WaitForSeconds(0.5f);
        // For one frame the entry stays with isExists false before removal, so code that tests
        // isExists skips it first.
        if (Global._managenerator_manaproduct.ContainsKey(mbname)) (Global._managenerator_manaproduct[mbname] as Hashtable)["isExists"] = false;
        yield return null;
        if (Global._managenerator_manaproduct.ContainsKey(mbname)) Global._managenerator_manaproduct.Remove(mbname);
    }

    /// <summary>
    /// 0.6 s after a drop appears, it may be collected while still flying, if it still exists.
    /// </summary>
    private IEnumerator c_UpdateController_command_setDropBubbleOnTimer_SetCanTakeOnFly(string mbname)
    {
        yield return new WaitForSeconds(0.6f);
        if (Global._drop_product.ContainsKey(mbname) && RuntimeServices.ToBool((Global._drop_product[mbname] as Hashtable)["isExists"])) (Global._drop_product[mbname] as Hashtable)["canTakeOnFly"] = true;
    }

    /// <summary>
    /// Runs the same timeline as the mana bubble for drop "mbname" and also starts the 0.6 s
    /// fly-collect timer. A drop still present at the end of its life is credited automatically:
    /// its "value" is added to _system_RESOURCES under its "restype", so 25 on top of 100 gives
    /// 125. A drop already marked as gone earns nothing here.
    /// </summary>
    public virtual IEnumerator c_UpdateController_command_setDropBubbleOnTimer(string mbname)
    {
        // Started alongside this coroutine rather than awaited, so the fly-collect flag is set at
        // 0.6 s while this timeline goes on.
        StartCoroutine_Auto(this.c_UpdateController_command_setDropBubbleOnTimer_SetCanTakeOnFly(mbname));
        yield return new WaitForSeconds(0.3f);
        if (Global._drop_product.ContainsKey(mbname) && RuntimeServices.ToBool((Global._drop_product[mbname] as Hashtable)["isExists"]))
        {
            (Global._drop_product[mbname] as Hashtable)["animnum"] = "repeat";
            (Global._drop_product[mbname] as Hashtable)["animvector"] = new Vector2();
        }
        yield return new WaitForSeconds(Global._drop_product_hidetime - 0.6f);
        if (Global._drop_product.ContainsKey(mbname) && RuntimeServices.ToBool((Global._drop_product[mbname] as Hashtable)["isExists"]))
        {
            (Global._drop_product[mbname] as Hashtable)["animnum"] = "finish";
            (Global._drop_product[mbname] as Hashtable)["animvector"] = new Vector2();
            (Global._drop_product[mbname] as Hashtable)["fadein"] = false;
            (Global._drop_product[mbname] as Hashtable)["fadeout"] = true;
        }
        yield return new WaitForSeconds(0.5f);
        if (Global._drop_product.ContainsKey(mbname) && RuntimeServices.ToBool((Global._drop_product[mbname] as Hashtable)["isExists"]))
        {
            (Global._drop_product[mbname] as Hashtable)["isExists"] = false;
            var restypeKey = (Global._drop_product[mbname] as Hashtable)["restype"];
            var resTypeVal = Global._system_RESOURCES[restypeKey];
            // Convert.ToInt32 of a missing (null) resource gives 0, so a new resource type starts
            // from 0.
            int curValueOfResType = Convert.ToInt32(resTypeVal);
            Global._system_RESOURCES[restypeKey] = curValueOfResType + int.Parse((Global._drop_product[mbname] as Hashtable)["value"] is string ? (string)(Global._drop_product[mbname] as Hashtable)["value"] : Convert.ToString((Global._drop_product[mbname] as Hashtable)["value"]));
        }
        yield return null;
        // Removal waits one frame after the credit, matching the mana bubble's sequence.
        if (Global._drop_product.ContainsKey(mbname)) Global._drop_product.Remove(mbname);
    }
}
