/*
 * Runs the battle's timed tutorial and event sequences as hand-written generator state machines:
 * each generator class stores its arguments and the battle controller, and its GetEnumerator
 * builds a fresh enumerator from them. Each MoveNext switches on _state, where Yield(n, wait)
 * hands back a WaitForSeconds and resumes in case n on the next call, while YieldDefault(1)
 * followed by return false finishes the run, since no case handles state 1. The sequences share no
 * fields with one another; they coordinate only through static Global flags such as
 * _isBattleGoingRightNow and the per-tutorial "has shown" flags, and reach other controllers by
 * named messages on Global.globalBus. Three of the sequences pause all mobs, towers and traps
 * before a tutorial and unpause after a fixed wait, so those two calls must stay paired.
 */
using System.Collections;
using UnityEngine;

public partial class c_GameController_Battle : MonoBehaviour {

    internal sealed partial class ag : Boo.Lang.GenericGenerator<WaitForSeconds> {
        internal sealed partial class ah : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator {
            /// <summary>
            /// Start-of-battle sequence with two paths: a level 0 player goes from state 0 to state
            /// 2 (deck scan, ready message, 6 s wait, then the card tutorial), while any other
            /// level goes from state 0 to state 3 (camera return, 2 s wait, then either the level 1
            /// camera hint or the next battle-start coroutine).
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                    case 0: {
                        // Non-beginner levels skip the deck scan and the card tutorial entirely;
                        // the camera coroutine is only started here, and the 2 s wait runs
                        // alongside it.
                        if (Global._userLevel != 0) {
                            akf.StartCoroutine_Auto(akf.returnCameraForRealBattleBegin());
                            return Yield(3, new WaitForSeconds(2f));
                        }
                        // aka counts the cards and akb ends as the index of the last
                        // "managenerator" card, e.g. deck [tower, managenerator, trap] gives aka =
                        // 3 and akb = 1; with no such card akb stays 0, and with duplicates the
                        // later index overwrites the earlier one.
                        aka = 0;
                        akb = 0;
                        akd = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Global._battleDeck);
                        while (akd.MoveNext()) {
                            object card = akd.Current;
                            // Deck entries that are not already a Hashtable are coerced through
                            // the Boo runtime before the cast, so the cast on the next line sees a
                            // Hashtable.
                            if (!(card is Hashtable)) card = Boo.Lang.Runtime.RuntimeServices.Coerce(card, typeof(Hashtable));
                            akc = (Hashtable)card;
                            // EqualityOperator compares the boxed "type" value with the string at
                            // runtime, because the Hashtable lookup returns object.
                            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(akc["type"], "managenerator")) akb = aka;
                            aka++;
                        }
                        // The ready message runs as its own coroutine, and the 6 s wait gives it
                        // time to play before the card tutorial appears.
                        akf.StartCoroutine_Auto(akf.showBattleMessageForUser("readybuild"));
                        return Yield(2, new WaitForSeconds(6f));
                    }
                    case 2: {
                        // Camera control and the battle-running flag are switched on here, before
                        // the tutorial message is sent, so later sequences that check
                        // _isBattleGoingRightNow see the battle as started.
                        Global._canWeCameraControll = true;
                        Global._isBattleGoingRightNow = true;
                        Hashtable tutorial = new Hashtable();
                        tutorial.Add("text", "Click on a card to add it to the deck.");
                        // Integer division keeps the vertical position whole, e.g. a 768-pixel
                        // screen gives 768 / 4 - 84 = 108.
                        tutorial.Add("vposition", Screen.height / 4 - 84);
                        tutorial.Add("dark", true);
                        // The callback is handed to the GUI controller inside the message, which
                        // invokes it when the tutorial step closes.
                        tutorial.Add("callbackfunc", new System.Action(akf.aif));
                        Hashtable clickArea = new Hashtable();
                        ake = default(Rect);
                        clickArea.Add("rect", ake);
                        clickArea.Add("shape", "circle_iconcard");
                        // The clickable icon is placed 3 pixels from the left and 89 pixels above
                        // the bottom edge, e.g. y = 679 on a 768-pixel screen.
                        clickArea.Add("position", new Vector2(3f, (float)(Screen.height - 89)));
                        clickArea.Add("guiunderfunc", new System.Action(akf.aig));
                        Hashtable[] clickAreas = new Hashtable[] { clickArea };
                        // The click list is wrapped in a UnityScript Array holding the single
                        // click area.
                        tutorial.Add("click", new UnityScript.Lang.Array((IEnumerable)clickAreas));
                        Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", tutorial);
                        // Setting state 1 and returning false ends the sequence; later steps are
                        // driven by the tutorial callbacks, not by this enumerator.
                        YieldDefault(1);
                        return false;
                    }
                    case 3: {
                        Global._canWeCameraControll = true;
                        // State 3 is reached only when the level is not 0, so the else branch
                        // covers every other nonzero level and goes straight on to the
                        // battle-start continuation.
                        if (Global._userLevel == 1) {
                            Hashtable tutorial = new Hashtable();
                            tutorial.Add("text", "You can move the camera to the left and to the right with the keys \"A\" and \"D\",\n the cursor keys or by using the mouse.");
                            tutorial.Add("vposition", Screen.height / 4 - 84);
                            tutorial.Add("dark", false);
                            tutorial.Add("autoNextByTimer", true);
                            tutorial.Add("autoNextByTimerCount", 4f);
                            tutorial.Add("callbackfunc", new System.Action(akf.aih));
                            Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", tutorial);
                        } else akf.StartCoroutine_Auto(akf.c_GameController_Battle_command_LetStartRealBattleWithDeck_continue_continue());
                        YieldDefault(1);
                        return false;
                    }
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Generator that detonates one lane: it keeps the row and the battle controller and gives each
    /// enumeration a new ar, so every run starts at state 0.
    /// </summary>
    [System.Serializable]
    internal sealed class aq : Boo.Lang.GenericGenerator<WaitForSeconds> {
        internal int row;
        internal c_GameController_Battle battle;
        public aq(int row, c_GameController_Battle self_) {
            this.row = row;
            battle = self_;
        }
        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() => new c_GameController_Battle.aq.ar(row, battle);

        [System.Serializable]
        internal sealed class ar : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator {
            internal DictionaryEntry bottleEntry;
            internal GameObject bottle;
            internal IEnumerator bottleEnumerator;
            internal int column;
            internal Hashtable mobsInRow;
            internal DictionaryEntry mobEntry;
            internal bool isDead;
            internal bool isOzmonkey;
            internal bool isPumpkinhead;
            internal bool isGnome;
            internal IEnumerator mobEnumerator;
            internal int row;
            internal c_GameController_Battle battle;
            public ar(int row, c_GameController_Battle self_) {
                this.row = row;
                battle = self_;
            }
            /// <summary>
            /// Row explosion in states 0 → 2 → 3 → 4: remove the row's bottles and start the
            /// explosions, wait 0.5 s, kill the row's mobs, and only the first time show a paused
            /// tutorial for 8 s.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                    case 0: {
                        // Global._emeraldsSteps is keyed by the row number as a string, e.g. row 3
                        // becomes "3".
                        Global._emeraldsSteps[row.ToString()] = true;
                        bottleEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(Global._battleEmeraldBotles);
                        while (bottleEnumerator.MoveNext()) {
                            bottleEntry = (DictionaryEntry)bottleEnumerator.Current;
                            object value = bottleEntry.Value;
                            if (!(value is GameObject)) value = Boo.Lang.Runtime.RuntimeServices.Coerce(value, typeof(GameObject));
                            bottle = (GameObject)value;
                            // Each bottle is checked against the row of its own "mesh" child.
                            // Only bottles that are not null and match the exploded row are
                            // destroyed.
                            if (bottle != null && ((s_EmeraldParams)bottle.transform.Find("mesh").GetComponent(typeof(s_EmeraldParams))).row == row) UnityEngine.Object.Destroy(bottle);
                        }
                        // One explosion coroutine is started per column, from 9 down to 0, so ten
                        // cells of the row explode; they all start in this same frame.
                        column = 9;
                        for (; column >= 0; column--) battle.StartCoroutine_Auto(battle._makeExplosionOnOneRowOnTheField(row, column));
                        // The 0.5 s wait lets the explosions start before the mobs in the row are
                        // killed.
                        return Yield(2, new WaitForSeconds(0.5f));
                    }
                    case 2: {
                        // Global._mobs holds one Hashtable of mobs per row, keyed by the row
                        // number as a string; each entry's value is a Hashtable whose "go" holds
                        // the mob's GameObject.
                        object mobs = Global._mobs[row.ToString()];
                        if (!(mobs is Hashtable)) mobs = Boo.Lang.Runtime.RuntimeServices.Coerce(mobs, typeof(Hashtable));
                        mobsInRow = (Hashtable)mobs;
                        mobEnumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(mobsInRow);
                        while (mobEnumerator.MoveNext()) {
                            mobEntry = (DictionaryEntry)mobEnumerator.Current;
                            isDead = ((s_NpcParams)((mobEntry.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).isDead;
                            isOzmonkey = ((s_NpcParams)((mobEntry.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).label == "ozmonkey";
                            isPumpkinhead = ((s_NpcParams)((mobEntry.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).label == "jackpumpkinhead";
                            isGnome = ((s_NpcParams)((mobEntry.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).label == "kinggnome";
                            // Living mobs are killed by setting life_CUR to -10; mobs labelled
                            // "jackpumpkinhead" or "kinggnome" survive the explosion, as do mobs
                            // already dead.
                            if (!isDead && !isPumpkinhead && !isGnome) {
                                ((s_NpcParams)((mobEntry.Value as Hashtable)["go"] as GameObject).GetComponent(typeof(s_NpcParams))).life_CUR = -10;
                            }
                        }
                        // After the first explosion the tutorial is not shown again, so the
                        // sequence ends here without pausing anything.
                        if (Global._isTutorial_hasExplodedEmerald) {
                            YieldDefault(1);
                            return false;
                        }
                        return Yield(3, new WaitForSeconds(1f));
                    }
                    case 3: {
                        // The flag is set after pausing, so a second explosion during the 8 s wait
                        // ends at the check in state 2 instead of showing the tutorial again.
                        battle._pauseAllMobsAndTowersAndTraps();
                        Global._isTutorial_hasExplodedEmerald = true;
                        Hashtable tutorial = new Hashtable();
                        tutorial.Add("text", "The captured flag has exploded and destroyed the enemies, but now this lane is totally  unprotected! Be careful!");
                        tutorial.Add("vposition", Screen.height / 4 - 84);
                        tutorial.Add("dark", false);
                        tutorial.Add("autoNextByTimer", true);
                        tutorial.Add("autoNextByTimerCount", 4f);
                        tutorial.Add("callbackfunc", new System.Action(battle.ajb));
                        Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", tutorial);
                        // The 8 s wait outlasts the message's own 4 s auto-advance timer before
                        // state 4 unpauses the battle.
                        return Yield(4, new WaitForSeconds(8f));
                    }
                    case 4: {
                        battle._unpauseAllMobsAndTowersAndTraps();
                        YieldDefault(1);
                        return false;
                    }
                }
                return false;
            }
        }
    }

    /// <summary>
    /// Generator for a dropped flag marker: it keeps the marker object and the battle controller
    /// and gives each enumeration a new au built from them.
    /// </summary>
    [System.Serializable]
    internal sealed class at : Boo.Lang.GenericGenerator<WaitForSeconds> {
        internal GameObject crossGO;
        internal c_GameController_Battle battle;
        public at(GameObject crossGO, c_GameController_Battle self_) {
            this.crossGO = crossGO;
            battle = self_;
        }
        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() => new c_GameController_Battle.at.au(crossGO, battle);

        [System.Serializable]
        internal sealed class au : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator {
            internal Vector3 emeraldPosition;
            internal Vector3 screenPosition;
            internal int emeraldRow;
            internal GameObject newStand;
            internal GameObject newEmerald;
            internal GameObject crossGO;
            internal c_GameController_Battle battle;
            public au(GameObject crossGO, c_GameController_Battle self_) {
                this.crossGO = crossGO;
                battle = self_;
            }
            /// <summary>
            /// Dropped-flag sequence: state 0 pauses the battle and shows the hint, state 2 polls
            /// each frame until the hint is done, state 3 rebuilds the emerald and stand in the
            /// marker's row, and state 4 unpauses after 1 s.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                    case 0: {
                        // The sequence runs at most once per tutorial flag and never while no
                        // battle is running; in either case it ends without pausing.
                        if (Global._isTutorial_hasDroppedEmerald || !Global._isBattleGoingRightNow) {
                            YieldDefault(1);
                            return false;
                        }
                        battle._pauseAllMobsAndTowersAndTraps();
                        Global._isTutorial_hasDroppedEmerald = true;
                        // The marker's position is stored before the hint is shown, because state
                        // 3 may run after the marker has been destroyed by other code.
                        emeraldPosition = crossGO.transform.position;
                        return showDroppedFlagTutorialOrSave();
                    }
                    case 2:
                        // State 2 yields no wait, so it re-checks once per frame; once the helper
                        // flag is set or the battle stops, the helper call below takes its save
                        // path because its first condition is now false.
                        if (!Global._isTutorial_hasDroppedEmerald_helper && Global._isBattleGoingRightNow) return YieldDefault(2);
                        return showDroppedFlagTutorialOrSave();
                    case 3: {
                        // If the marker is gone by now, no emerald is rebuilt, but the 1 s wait
                        // and the unpause still run.
                        if (crossGO != null) {
                            emeraldRow = ((s_EmeraldParams)crossGO.transform.Find("mesh").GetComponent(typeof(s_EmeraldParams))).row;
                            // Lanes are 6 units apart along z, counted down from 27, e.g. row 0
                            // gives z = 27 and row 2 gives z = 15; the emerald sits 2.5 units
                            // above its stand.
                            newStand = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_emeraldstand"), new Vector3(0f, 0f, (float)(27 - emeraldRow * 6)), Quaternion.identity);
                            newEmerald = (GameObject)UnityEngine.Object.Instantiate(Global.gass.Load("common_emerald"), new Vector3(0f, 2.5f, (float)(27 - emeraldRow * 6)), Quaternion.identity);
                            Hashtable emerald = new Hashtable();
                            emerald.Add("exists", true);
                            emerald.Add("onthefield", true);
                            emerald.Add("go", newEmerald);
                            emerald.Add("gostand", newStand);
                            // The new entry replaces whatever was stored under the row's string
                            // key in Global._battleEmeralds.
                            Global._battleEmeralds[emeraldRow.ToString()] = emerald;
                            // Both new objects are registered in the destroy controller's
                            // "newbattleemerald" group.
                            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleemerald", newEmerald }));
                            Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[] { "newbattleemerald", newStand }));
                            UnityEngine.Object.Destroy(crossGO);
                        }
                        return Yield(4, new WaitForSeconds(1f));
                    }
                    case 4: {
                        battle._unpauseAllMobsAndTowersAndTraps();
                        YieldDefault(1);
                        return false;
                    }
                }
                return false;
            }

            /// <summary>
            /// Shared by states 0 and 2: shows the hint and parks the enumerator in state 2 while
            /// the helper flag is unset and the battle runs, otherwise saves tutorial progress and
            /// moves on to state 3 after 0.2 s.
            /// </summary>
            private bool showDroppedFlagTutorialOrSave() {
                if (!Global._isTutorial_hasDroppedEmerald_helper && Global._isBattleGoingRightNow) {
                    // The world point 2 units above the marker is projected to the screen, and y
                    // is flipped because screen coordinates count up from the bottom while GUI
                    // coordinates count down from the top.
                    screenPosition = Camera.main.WorldToScreenPoint(new Vector3(emeraldPosition.x, emeraldPosition.y + 2, emeraldPosition.z));
                    screenPosition.y = Screen.height - screenPosition.y;
                    Hashtable tutorial = new Hashtable();
                    tutorial.Add("text", "The enemy has dropped the stolen flag.\nClick on the flag to bring it back to its place.");
                    tutorial.Add("vposition", Screen.height / 4 - 84);
                    tutorial.Add("dark", false);
                    tutorial.Add("autoNextByTimer", true);
                    tutorial.Add("autoNextByTimerCount", 4f);
                    tutorial.Add("callbackfunc", new System.Action(battle.ajc));
                    Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", tutorial);
                    // Returns to state 2 on the next frame, which waits there without showing
                    // the hint again until the helper flag is set or the battle ends.
                    return YieldDefault(2);
                }
                // If the battle ended while the hint was up, the showing and helper flags are
                // cleared so that the next battle starts without a stale tutorial state.
                if (!Global._isBattleGoingRightNow) {
                    Global._isTutorialShowing = false;
                    Global._isTutorial_hasDroppedEmerald_helper = false;
                }
                // Progress is saved on both exit paths, after the dropped-flag flag was already
                // set in state 0.
                Global.globalBus.SendMessage("c_StartController_command_SaveTutorialProgress");
                return Yield(3, new WaitForSeconds(0.2f));
            }
        }
    }

    /// <summary>
    /// Generator for the huge-wave tutorial: it keeps only the battle controller and gives each
    /// enumeration a new bf.
    /// </summary>
    [System.Serializable]
    internal sealed class be : Boo.Lang.GenericGenerator<WaitForSeconds> {
        internal c_GameController_Battle battle;
        public be(c_GameController_Battle self_) => battle = self_;
        public override System.Collections.Generic.IEnumerator<WaitForSeconds> GetEnumerator() => new c_GameController_Battle.be.bf(battle);

        [System.Serializable]
        internal sealed class bf : Boo.Lang.GenericGeneratorEnumerator<WaitForSeconds>, IEnumerator {
            internal c_GameController_Battle battle;
            public bf(c_GameController_Battle self_) => battle = self_;
            /// <summary>
            /// Huge-wave tutorial: after a 3 s delay it pauses the battle, sets _tutorialHugeWave
            /// and shows the warning, then after 6 s unpauses and clears _tutorialHugeWave again.
            /// </summary>
            public override bool MoveNext() {
                switch (_state) {
                    case 0: {
                        // Once the tutorial has been used, it only logs a message and ends.
                        if (Global._isTutorial_hasUsedFlagHugeWave) {
                            Debug.Log("PUPA :(");
                            YieldDefault(1);
                            return false;
                        }
                        return Yield(2, new WaitForSeconds(3f));
                    }
                    case 2: {
                        // If the battle stopped during the 3 s delay, it returns without pausing
                        // or setting the used flag, so the warning can still be shown in a later
                        // battle.
                        if (!Global._isBattleGoingRightNow) return false;
                        Global._isTutorial_hasUsedFlagHugeWave = true;
                        battle._pauseAllMobsAndTowersAndTraps();
                        // _tutorialHugeWave stays true for the whole 6 s pause and is cleared in
                        // state 3 together with the unpause.
                        Global._tutorialHugeWave = true;
                        Hashtable tutorial = new Hashtable();
                        tutorial.Add("text", "A huge wave of enemies is approaching!\nBeware of huge waves!");
                        tutorial.Add("vposition", Screen.height / 4 - 84);
                        tutorial.Add("dark", false);
                        tutorial.Add("autoNextByTimer", true);
                        tutorial.Add("autoNextByTimerCount", 4f);
                        tutorial.Add("callbackfunc", new System.Action(battle.aii));
                        Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", tutorial);
                        return Yield(3, new WaitForSeconds(6f));
                    }
                    case 3: {
                        battle._unpauseAllMobsAndTowersAndTraps();
                        Global._tutorialHugeWave = false;
                        YieldDefault(1);
                        return false;
                    }
                }
                return false;
            }
        }
    }

    [System.Serializable]
    internal sealed partial class bk : Boo.Lang.GenericGenerator<object> {
        /// <summary>
        /// These four fields keep the constructor's arguments (mob Hashtable, fnm string, rows
        /// array, battle controller) so that every enumeration can be built from them.
        /// </summary>
        internal System.Collections.Hashtable amr;
        internal string ams;
        internal UnityScript.Lang.Array amt;
        internal c_GameController_Battle amu;
        public bk(System.Collections.Hashtable someMob, string fnm, UnityScript.Lang.Array rowsArray, c_GameController_Battle self_) {
            amr = someMob;
            ams = fnm;
            amt = rowsArray;
            amu = self_;
        }
        /// <summary>
        /// Each enumeration gets a new bl that is given the same four stored values.
        /// </summary>
        public override System.Collections.Generic.IEnumerator<object> GetEnumerator() => new c_GameController_Battle.bk.bl(amr, ams, amt, amu);

        [System.Serializable]
        internal sealed partial class bl : Boo.Lang.GenericGeneratorEnumerator<object>, System.Collections.IEnumerator {
            /// <summary>
            /// Of bl's fields, only anb, anc, ane and anf are set by the constructor, from the mob,
            /// fnm, rows array and battle controller passed in by bk.
            /// </summary>
            internal int amv;
            internal bool amw;
            internal int amx;
            internal UnityScript.Lang.Array amy;
            internal UnityEngine.Vector3 amz;
            internal UnityEngine.GameObject ana;
            internal System.Collections.Hashtable anb;
            internal string anc;
            internal UnityScript.Lang.Array ane;
            internal c_GameController_Battle anf;
            public bl(System.Collections.Hashtable someMob, string fnm, UnityScript.Lang.Array rowsArray, c_GameController_Battle self_) {
                anb = someMob;
                anc = fnm;
                ane = rowsArray;
                anf = self_;
            }
        }
    }
}
