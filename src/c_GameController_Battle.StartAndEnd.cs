/*
 * Starts and tears down a battle through shared static state in Global and named messages sent
 * over Global.globalBus. A start begins in c_GameController_Battle_command_DownloadAndThanStart.
 * It picks a field bundle from the row number and the player level, loads that field additively,
 * and then runs c_GameController_Battle_command_LetStartNewBattle. That coroutine resets the
 * counters, builds the waves and the deck, spawns a decorative crowd and pans the camera.
 * c_GameController_Battle_command_LetStartRealBattleWithDeck then continues at once, or at user
 * level 0 first shows a base tutorial whose callback returns the camera and continues. The two
 * returnPlayer coroutines stop this component's coroutines and reset the selection and deck
 * cooldowns, and only the full one also replaces the battle tables, destroys the spawned groups
 * and unloads the field bundle.
 */
using System;
using System.Collections;
using UnityEngine;

public partial class c_GameController_Battle : MonoBehaviour
{

public virtual void c_GameController_Battle_cheetDisable()
{
}

public virtual void c_GameController_Battle_cheetManaEnable()
{
}

public virtual void c_GameController_Battle_cheetCooldownEnable()
{
}

public virtual void updateManaRepair()
{
}

/// <summary>
/// Pans the walker camera linearly over 4 seconds to 8 units right of
/// Global._major_X_camPosition(), at height 40 and depth -12. Its caller is not paused by the
/// 4-second wait, so LetStartNewBattle waits 5 seconds itself after starting this pan.
/// </summary>
private IEnumerator showUserBattleFieldBeforRealBattle()
{
Hashtable iTweenParams = new Hashtable();
iTweenParams.Add("x", Global._major_X_camPosition() + 8);
iTweenParams.Add("y", 40);
iTweenParams.Add("z", -12);
iTweenParams.Add("time", 4);
iTweenParams.Add("delay", 0);
iTweenParams.Add("easetype", "linear");
iTween.MoveTo(Global._walkerCamera, iTweenParams);
yield return new WaitForSeconds(4);
}

/// <summary>
/// Moves the camera to x 35 when the user level is 0 or below and to x 30 otherwise, over 1 second.
/// It waits 2 seconds before cleaning the newbattlefalsenpcs group, so the decorative crowd stays
/// until the camera has settled.
/// </summary>
public virtual IEnumerator returnCameraForRealBattleBegin()
{
Hashtable iTweenParams = new Hashtable();
iTweenParams.Add("x", Global._userLevel <= 0 ? 35 : 30);
iTweenParams.Add("y", 40);
iTweenParams.Add("z", -12);
iTweenParams.Add("time", 1);
iTweenParams.Add("delay", 0);
iTweenParams.Add("easetype", "easeOutQuad");
iTween.MoveTo(Global._walkerCamera, iTweenParams);
yield return new WaitForSeconds(2);
Global.globalBus.SendMessage("c_DestroyController_command_CLEAN_GROUP", "newbattlefalsenpcs");
}

/// <summary>
/// Tutorial version of the return move: a fixed x of 30 over 2 seconds, with no wait and no crowd
/// cleanup, because its caller waits the 2 seconds itself.
/// </summary>
private void returnCameraForTutorialBegin()
{
Hashtable iTweenParams = new Hashtable();
iTweenParams.Add("x", 30);
iTweenParams.Add("y", 40);
iTweenParams.Add("z", -12);
iTweenParams.Add("time", 2);
iTweenParams.Add("delay", 0);
iTweenParams.Add("easetype", "easeOutQuad");
iTween.MoveTo(Global._walkerCamera, iTweenParams);
}

/// <summary>
/// Counts each mob type across all waves, then spawns floor(count / 40) decorative NPCs per type,
/// with at least one. For example, 95 of one type give floor(2.375) = 2, while 10 give 0, which is
/// raised to 1.
/// </summary>
private void createRandomFalseCrowd()
{
Hashtable typeCounts = new Hashtable();
foreach (UnityScript.Lang.Array wave in Global._battleWaves)
{
foreach (Hashtable mob in wave)
{
// The first sighting of a type stores 1, and later sightings unbox and increment the stored count.
if (typeCounts.ContainsKey(mob["type"]))
{
int count = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(typeCounts[mob["type"]]);
typeCounts[mob["type"]] = count + 1;
}
else
{
typeCounts.Add(mob["type"], 1);
}
}
}
foreach (DictionaryEntry entry in typeCounts)
{
int total = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(entry.Value);
int crowdSize = Mathf.FloorToInt(total / 40f);
if (crowdSize < 1) crowdSize = 1;
for (int n = 1; n <= crowdSize; n++)
{
// The prefab name is npc_ followed by the type key, loaded from the Global.gass bundle and placed
// at a random x of 60 to 85 and z of 0 to 27.
AssetBundle bundle = Global.gass;
GameObject npc = (GameObject)UnityEngine.Object.Instantiate(bundle.Load((string)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "npc_", entry.Key), typeof(string))), new Vector3(UnityEngine.Random.Range(60f, 85f), 0, UnityEngine.Random.Range(0, 27f)), Quaternion.identity);
// Each listed type uses its own animation controller class. Any other type must carry
// s_CreatureAnimationController, or GetComponent returns null and the setStart call throws.
if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(entry.Key, "froggnome"))
((s_CreatureFrogAnimationController)npc.GetComponent(typeof(s_CreatureFrogAnimationController))).setStart();
else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(entry.Key, "dwarf"))
((s_CreatureDwarfAnimationController)npc.GetComponent(typeof(s_CreatureDwarfAnimationController))).setStart();
else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(entry.Key, "dreven"))
((s_CreatureDrevenAnimationController)npc.GetComponent(typeof(s_CreatureDrevenAnimationController))).setStart();
else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(entry.Key, "jackpumpkinhead"))
((s_CreatureJackPumpkinheadAnimationController)npc.GetComponent(typeof(s_CreatureJackPumpkinheadAnimationController))).setStart();
else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(entry.Key, "kinggnome"))
((s_CreatureKingGnomeAnimationController)npc.GetComponent(typeof(s_CreatureKingGnomeAnimationController))).setStart();
else
((s_CreatureAnimationController)npc.GetComponent(typeof(s_CreatureAnimationController))).setStart();
npc.transform.Rotate(0, 270, 0);
// Group registration lets returnCameraForRealBattleBegin and the full teardown destroy these NPCs
// by group name.
Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array("newbattlefalsenpcs", npc));
}
}
}

/// <summary>
/// Shows the loader, hides the common GUI and sends c_GameController_Battle_cheetDisable, then
/// waits 0.1 s so the interface switch takes effect before the download.
/// </summary>
public virtual IEnumerator c_GameController_Battle_command_DownloadAndThanStart(int rownum)
{
Global._labelComplicatedLoader = "Loading...";
Global._progressComplicatedLoader = 0;
Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "ComlicatedLoader");
Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "None");
Global.globalBus.SendMessage("c_GameController_Battle_cheetDisable");
yield return new WaitForSeconds(0.1f);
// Rows 1 and 3 map to fixed fields, and row 5 depends on the next level, Global._userCurrentLevel
// + 1. For example, current level 9 gives 10, which falls in 6 to 15 and selects 01_5. Any other
// row, or a next level outside 3 to 55, leaves the suffix empty.
string fieldSuffix = string.Empty;

if (rownum == 1)
{
fieldSuffix = "00_1";
}
if (rownum == 3)
{
fieldSuffix = "00_3";
}
if (rownum == 5)
{
// The ranges do not overlap, so at most one of these assignments takes effect.
if (Global._userCurrentLevel + 1 >= 3 & Global._userCurrentLevel + 1 <= 5) fieldSuffix = "00_5";
if (Global._userCurrentLevel + 1 >= 6 & Global._userCurrentLevel + 1 <= 15) fieldSuffix = "01_5";
if (Global._userCurrentLevel + 1 >= 16 & Global._userCurrentLevel + 1 <= 25) fieldSuffix = "02_5";
if (Global._userCurrentLevel + 1 >= 26 & Global._userCurrentLevel + 1 <= 34) fieldSuffix = "03_5";
if (Global._userCurrentLevel + 1 >= 35 & Global._userCurrentLevel + 1 <= 45) fieldSuffix = "04_5";
if (Global._userCurrentLevel + 1 >= 46 & Global._userCurrentLevel + 1 <= 55) fieldSuffix = "05_5";
}
getBattleFieldWWWInstance(fieldSuffix);
Global.isDownloadBattleField = true;
// Waits on Global.downloadBattleField, then keeps its asset bundle in Global.gbattlescene so the
// full teardown can unload it.
yield return Global.downloadBattleField;
Global.gbattlescene = Global.downloadBattleField.assetBundle;
// The level name is field followed by the suffix, loaded additively so the current scene stays.
// The download object is disposed only after a further 1-second wait.
Application.LoadLevelAdditive((string)Boo.Lang.Runtime.RuntimeServices.op_Addition("field", fieldSuffix));
yield return new WaitForSeconds(1);
Global.isDownloadBattleField = false;
Global.downloadBattleField.Dispose();
StartCoroutine_Auto(c_GameController_Battle_command_LetStartNewBattle());
yield return null;
}

/// <summary>
/// Resets the per-battle result counters and loss flags, and puts the camera at the minor x
/// position before any pan.
/// </summary>
public virtual IEnumerator c_GameController_Battle_command_LetStartNewBattle()
{
Global._allWavesHasGone = false;
Global._canWeCameraControll = false;
Global._fadeDownCounterForLooseBattleGame = 0;
Global._battleresult_gettingcredits = 0;
Global._battleresult_towerlost = 0;
Global._battleresult_unitlost = 0;
Global._isFadeDownCounterForLooseBattleGame = false;
Global._isGameWasJustLoose = false;
Global._walkerCamera.transform.position = new Vector3(Global._minor_X_camPosition(), 40, -12);
// Restores mana from the config value and passes the new value to Global._generateSecuritySignings
// under bmana.
Global._system_manacount = Global._system_manacount_from_config;
Global._generateSecuritySignings("bmana", Global._system_manacount.ToString());
Global.battleLastRandomRow = -1;
// Waves must exist before createRandomFalseCrowd, which reads Global._battleWaves to size the
// crowd.
generateBattleWaves();
generateAllCardsBattleDeck();
createRandomFalseCrowd();
setEmeraldsOnTheBattleField();
setEmptyEnemiesInTheEndOfRows();
// The battlefield root joins the newbattle group so that the full teardown destroys it.
Global.globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array("newbattle", GameObject.Find("common_battlefield")));
// Timeline after setup: 1 s, hide the loader; 1 s, show the readystart message; 1 s, start the
// 4-second pan; 5 s, open the deck GUI.
yield return new WaitForSeconds(1);
Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "None");
yield return new WaitForSeconds(1);
StartCoroutine_Auto(showBattleMessageForUser("readystart"));
yield return new WaitForSeconds(1);
StartCoroutine_Auto(showUserBattleFieldBeforRealBattle());
yield return new WaitForSeconds(5);
Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "GenerateDeckBattle");
_showAllNewCardsAndMobsInNewLevel();
yield return null;
}

public virtual IEnumerator c_GameController_Battle_command_LetStartRealBattleWithDeck()
{
Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "RealBattle");
// At user level 0 the continuation is deferred to onBaseTutorialDone, passed as the tutorial
// callback with a 4-second auto-advance. Other levels start the continuation directly.
if (Global._userLevel == 0)
{
returnCameraForTutorialBegin();
yield return new WaitForSeconds(2);
// The vertical position uses integer division, so a 768-pixel screen gives 192 - 84 = 108.
Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new Hashtable {
        {
            "text",
            "This is your base. Protect the flags and don't let the enemy to occupy them.\nIf you lose all you flags, you will lose."
        },
        {
            "vposition",
            Screen.height / 4 - 84
        },
        {
            "dark",
            false
        },
        {
            "autoNextByTimer",
            true} ,
        {
            "autoNextByTimerCount",
            4f
        },
        {
            "callbackfunc",
            new Action(onBaseTutorialDone)
        }
    });
}
else
{
StartCoroutine_Auto(c_GameController_Battle_command_LetStartRealBattleWithDeck_continue());
}
yield return null;
}

/// <summary>
/// Stops every coroutine on this component first, so that pending start sequences do not run
/// against the reset state.
/// </summary>
public virtual IEnumerator returnPlayerAfterBattleIsDone(int why)
{
Global._isBattleGoingRightNow = false;
StopAllCoroutines();
_unpauseAllMobsAndTowersAndTraps();
// Each table is cleared and then replaced by a new Hashtable, so any holder of the old reference
// sees it empty.
Global._battleEmeralds.Clear();
Global._battleEmeralds = new Hashtable();
Global._towers.Clear();
Global._towers = new Hashtable();
Global._traps.Clear();
Global._traps = new Hashtable();
Global._battleEmeraldBotles.Clear();
Global._battleEmeraldBotles = new Hashtable();
Global._battleEmeraldBotleHoverToons.Clear();
Global._battleEmeraldBotleHoverToons = new Hashtable();
Global._managenerator_manaproduct.Clear();
Global._managenerator_manaproduct = new Hashtable();
Global._drop_product.Clear();
Global._drop_product = new Hashtable();
Global._battleEmptyEnemy.Clear();
Global._battleEmptyEnemy = new Hashtable();
Global._mobs.Clear();
// Mobs are kept per row under the string keys 0 to 4, and the new table copies these five empty
// row tables.
Hashtable mobRows = new Hashtable {
    {
        "0",
        new Hashtable()
} ,
{
"1",
new Hashtable()
} ,
{
"2",
new Hashtable()
} ,
{
"3",
new Hashtable()
} ,
{
"4",
new Hashtable()
}
};
Global._mobs = new Hashtable(mobRows);
Global._isCurrentSelectedCard = false;
Global._isCurrentSelectedCardCatapult = false;
if (Global._currentSelectedCardCursorTransparentGO != null)
UnityEngine.Object.Destroy(Global._currentSelectedCardCursorTransparentGO);
if (Global._currentSelectedCardCursorGO != null)
UnityEngine.Object.Destroy(Global._currentSelectedCardCursorGO);
Global._currentSelectedCardHashtable = null;
Global._isFadeDownCounterForLooseBattleGame = false;
Global.globalBus.SendMessage("c_DestroyController_command_CLEAN_GROUP", "newbattlenpcs");
Global.globalBus.SendMessage("c_DestroyController_command_CLEAN_GROUP", "newbattleemerald");
Global.globalBus.SendMessage("c_DestroyController_command_CLEAN_GROUP", "newbattle");
Global.globalBus.SendMessage("c_DestroyController_command_CLEAN_GROUP", "newbattleeffects");
Global.globalBus.SendMessage("c_DestroyController_command_CLEAN_GROUP", "newbattlefalsenpcs");
Global._isMessageFinalWaveHasShowed = false;
// Unload(true) also destroys objects that were loaded from the field bundle.
if (Global.gbattlescene != null)
Global.gbattlescene.Unload(true);
// Running cooldowns are stored as strings, so each one is parsed to compare and written back as 0.
// Each card is then unset before the deck is emptied.
foreach (Hashtable card in Global._battleDeck)
{
if (int.Parse((string)Boo.Lang.Runtime.RuntimeServices.Coerce(card["currentcooldown"], typeof(string))) > 0)
{
card["currentcooldown"] = "0";
}
Global.globalBus.SendMessage("c_GameController_Battle_command_UnSetBattleCard", card);
}
Global._battleDeck.Clear();
Global._battleDeck.length = 0;
// The second UnloadUnusedAssets pass can release assets whose last references were dropped by the
// forced collection.
yield return Resources.UnloadUnusedAssets();
System.GC.Collect();
yield return Resources.UnloadUnusedAssets();
yield return null;
}

/// <summary>
/// Lighter teardown that repeats the coroutine stop, the selection reset and the deck cooldown
/// reset. It leaves the battle tables, the spawned groups and the field bundle in place.
/// </summary>
public virtual IEnumerator returnPlayerAfterBattleIsDoneSimple()
{
Global._isBattleGoingRightNow = false;
StopAllCoroutines();
_unpauseAllMobsAndTowersAndTraps();
Global._isCurrentSelectedCard = false;
Global._isCurrentSelectedCardCatapult = false;
if (Global._currentSelectedCardCursorTransparentGO != null)
UnityEngine.Object.Destroy(Global._currentSelectedCardCursorTransparentGO);
if (Global._currentSelectedCardCursorGO != null)
UnityEngine.Object.Destroy(Global._currentSelectedCardCursorGO);
Global._currentSelectedCardHashtable = null;
Global._isFadeDownCounterForLooseBattleGame = false;
Global._isMessageFinalWaveHasShowed = false;
foreach (Hashtable card in Global._battleDeck)
{
if (int.Parse((string)Boo.Lang.Runtime.RuntimeServices.Coerce(card["currentcooldown"], typeof(string))) > 0)
{
card["currentcooldown"] = "0";
}
Global.globalBus.SendMessage("c_GameController_Battle_command_UnSetBattleCard", card);
}
Global._battleDeck.Clear();
Global._battleDeck.length = 0;
yield return Resources.UnloadUnusedAssets();
System.GC.Collect();
yield return Resources.UnloadUnusedAssets();
yield return null;
}

public virtual void Main()
{
}

/// <summary>
/// Tutorial callback that returns the camera, continues the battle start and hides the tutorial,
/// each by a message to whatever handles that name on the bus.
/// </summary>
internal void onBaseTutorialDone()
{
Global.globalBus.SendMessage("returnCameraForRealBattleBegin");
Global.globalBus.SendMessage("c_GameController_Battle_command_LetStartRealBattleWithDeck_continue");
Global.globalBus.SendMessage("gui_command_HideTutorial");
}

/// <summary>
/// Makes the managenerator card the selected card by clearing any earlier selection and cursors and
/// spawning both cursor prefabs for its type at z -30, turned 90 degrees. With several such cards
/// the last one wins, because each match redoes the whole selection.
/// </summary>
internal void selectManaGeneratorCard()
{
foreach (Hashtable card in Global._battleDeck)
{
if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(card["type"], "managenerator"))
{
Global._isCurrentSelectedCard = false;
UnityEngine.Object.Destroy(Global._currentSelectedCardCursorTransparentGO);
UnityEngine.Object.Destroy(Global._currentSelectedCardCursorGO);
Global._currentSelectedCardHashtable = null;
Global._isCurrentSelectedCardCatapult = false;
Global._currentSelectedCardCatapultGO = null;
UnityEngine.Object.Destroy(Global._currentSelectedCardCatapultCursorGO);
Global._isSpellFiredWithOffsetByRow = false;
Global._isSpellFiredWithOffsetByCell = false;
Global._GAME_CURSOR = "select";
Global._currentSelectedCardHashtable = card;
AssetBundle cursorBundle = Global.gass;
GameObject cursor = ((GameObject)UnityEngine.Object.Instantiate(cursorBundle.Load((string)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "towers_cursor_", card["type"]), typeof(string))), new Vector3(0, 0, -30), Quaternion.identity));
Global._currentSelectedCardCursorGO = cursor;
AssetBundle transparentBundle = Global.gass;
GameObject transparentCursor = ((GameObject)UnityEngine.Object.Instantiate(transparentBundle.Load((string)Boo.Lang.Runtime.RuntimeServices.Coerce(Boo.Lang.Runtime.RuntimeServices.InvokeBinaryOperator("op_Addition", "towers_cursor_transparent_", card["type"]), typeof(string))), new Vector3(0, 0, -30), Quaternion.identity));
Global._currentSelectedCardCursorTransparentGO = transparentCursor;
Global._currentSelectedCardCursorGO.transform.Rotate(0, 90, 0);
Global._currentSelectedCardCursorTransparentGO.transform.Rotate(0, 90, 0);
Global._isCurrentSelectedCard = true;
Global._currentSelectedCardTime = Time.time;
}
}
// Sent whether or not a managenerator card was found.
Global.globalBus.SendMessage("c_GameController_Battle_command_LetStartRealBattleWithDeck_real_next_2");
}

internal void drawManaGeneratorHint()
{
// The 56-pixel icon sits 82 pixels above the screen bottom (89 - 7). A tooltip for the same rect
// shows the card's cname and descr from Global._fullCardsMap.
GUI.Box(new Rect(10, Screen.height - 89 + 7, 56, 56), string.Empty, Global.getCommonIconStyle("managenerator", 56));
UnityScript.Lang.Array tooltip = new UnityScript.Lang.Array();
tooltip.Push(new Rect(10, Screen.height - 89 + 7, 56, 56));
tooltip.Push((Global._fullCardsMap["managenerator"] as Hashtable)["cname"]);
tooltip.Push((Global._fullCardsMap["managenerator"] as Hashtable)["descr"]);
Global.globalBus.SendMessage("setTooltip_t", tooltip);
}

/// <summary>
/// Each tutorial handler hides the tutorial first, then continues the start sequence, asks the
/// start controller to save tutorial progress, or sets a flag.
/// </summary>
internal void onTutorialHiddenContinue()
{
Global.globalBus.SendMessage("gui_command_HideTutorial");
Global.globalBus.SendMessage("c_GameController_Battle_command_LetStartRealBattleWithDeck_continue_continue");
}

internal void onTutorialHiddenSaveProgress()
{
Global.globalBus.SendMessage("gui_command_HideTutorial");
Global.globalBus.SendMessage("c_StartController_command_SaveTutorialProgress");
}

internal void onTutorialHiddenSaveProgressAgain()
{
Global.globalBus.SendMessage("gui_command_HideTutorial");
Global.globalBus.SendMessage("c_StartController_command_SaveTutorialProgress");
}

internal void onTutorialHiddenEmeraldDropped()
{
Global.globalBus.SendMessage("gui_command_HideTutorial");
Global._isTutorial_hasDroppedEmerald_helper = true;
}

}
