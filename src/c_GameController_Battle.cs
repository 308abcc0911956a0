/*
 * Runs the battle lifecycle through static Global state and messages sent over Global.globalBus.
 * Loading picks a battlefield asset bundle from the row count and the next level, loads its scene
 * additively, then starts the battle-start coroutine. Closing stops coroutines, empties and
 * replaces the battle tables, destroys cursor objects, unloads the bundle, resets deck cooldowns
 * and frees assets; getaway does a lighter version. Other methods count tower units returned to
 * the deck, record lost cards, list cards and mobs new to the current level, and drive the first
 * tutorial step.
 */
using System;
using Boo.Lang;
using System.Collections;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
public partial class c_GameController_Battle : MonoBehaviour
{
	private float lastStartMusic;
	
	private int lastRandomMusic;

	public c_GameController_Battle()
	{
		lastRandomMusic = -1;
	}

	/// <summary>
	/// Adds one to the return counter for this label, and adds one resource unit for each deck card
	/// of that type, so two such cards add two. The label must already be a key: the (int) cast of
	/// a missing entry's null throws, and c_GameController_Battle_LostGame seeds the accepted keys.
	/// </summary>
	public virtual void c_GameController_Battle_backTowerUnitToDeck(string label){
		Global._backs_towernpc_to_dec[label] = (int)Global._backs_towernpc_to_dec[label] + 1;
		foreach(Hashtable card in Global._battleDeck){
			if(object.Equals(card["type"], label)){
				Global._system_RESOURCES_UNITS[label] = (int)Global._system_RESOURCES_UNITS[label] + 1;
			}
		}
	}

	/// <summary>
	/// The pve label is mapped to the user unit name, which is the key into _fullCardsMap. A
	/// pricetype of exactly "unit" takes the consumable path; any other value, or no value, takes
	/// the other path. Both paths record the shoptype as a lost card.
	/// </summary>
	public virtual void c_GameController_Battle_DeathUserCard(string label){
		if(object.Equals(((Hashtable)Global._fullCardsMap[Global._getUserUnitNameByUnitPveName(label)])["pricetype"], "unit")){
			c_GameController_Battle_DeathConsumables(label);
			Global._setBattleLostStatistic((string)((Hashtable)Global._fullCardsMap[Global._getUserUnitNameByUnitPveName(label)])["shoptype"]);
		}
		else{
			c_GameController_Battle_DeathUnConsumables(label);
			Global._setBattleLostStatistic((string)((Hashtable)Global._fullCardsMap[Global._getUserUnitNameByUnitPveName(label)])["shoptype"]);
		}
	}
	
	/// <summary>
	/// Exact, case-sensitive match against six trap names.
	/// </summary>
	private bool isThisRealShopTrap(string name){
		return (name == "trap_emittingdot" || name == "trap_hedgehog" || name == "trap_mine" || name == "trap_minestretching" || name == "trap_plasmareactor" || name == "trap_nitrogenbomb");
	}

	public virtual void c_GameController_Battle_DeathConsumables(string label){
		if(!this.isThisRealShopTrap(Global._getUnitPveNameByUserUnitName(label))){
		}
	}
	
	public virtual void c_GameController_Battle_DeathUnConsumables(string label){
	}
	
	/// <summary>
	/// Resets the return counters to zero for eleven tower NPC types. These are the only keys
	/// c_GameController_Battle_backTowerUnitToDeck can increment without throwing.
	/// </summary>
	public virtual void c_GameController_Battle_LostGame(){
		Global._backs_towernpc_to_dec = new Hashtable(new Hash{
			{"towernpc_infantryman", 0},
			{"towernpc_battletank", 0},
			{"towernpc_battletank_newyear", 0},
			{"towernpc_bigdestroyer", 0},
			{"towernpc_droidhunter", 0},
			{"towernpc_flamethrowerman", 0},
			{"towernpc_hedgehopper", 0},
			{"towernpc_lighttank", 0},
			{"towernpc_paratrooper", 0},
			{"towernpc_paratrooper_newyear", 0},
			{"towernpc_walkingtank", 0}
		});
	}
	
	/// <summary>
	/// This coroutine shows the loader and hides the common interface, then waits 0.1 s before
	/// starting the heavy bundle load.
	/// </summary>
	public virtual IEnumerator c_GameController_Battle_command_LoadBattleLevel(int rownum){
		Global._labelComplicatedLoader = "Loading...";
		Global._progressComplicatedLoader = 0;
		Global.globalBus.SendMessage("c_GuiMessageController_command_SetInterface", "ComlicatedLoader");
		Global.globalBus.SendMessage("c_GuiCommonController_command_SetInterface", "None");
		Global.globalBus.SendMessage("c_GameController_Battle_cheetDisable");
		yield return new WaitForSeconds(0.1f);
		
		// Row counts 1 and 3 map straight to a suffix. Row count 5 picks by the next level
		// (_userCurrentLevel + 1): for example, a current level of 19 gives 20, which falls in
		// 16–25 and yields "02_5", so field02_5.unity3d is loaded. Any other row count, or a next
		// level outside 3–55, leaves the suffix empty and loads "field".
		string endfix = string.Empty;
		if(rownum == 1){
			endfix = "00_1";
		}
		if(rownum == 3){
			endfix = "00_3";
		}
		if(rownum == 5){
			if(Global._userCurrentLevel + 1 >= 3 && Global._userCurrentLevel + 1 <= 5){
				endfix = "00_5";
			}
			if(Global._userCurrentLevel + 1 >= 6 && Global._userCurrentLevel + 1 <= 15){
				endfix = "01_5";
			}
			if(Global._userCurrentLevel + 1 >= 16 && Global._userCurrentLevel + 1 <= 25){
				endfix = "02_5";
			}
			if(Global._userCurrentLevel + 1 >= 26 && Global._userCurrentLevel + 1 <= 34){
				endfix = "03_5";
			}
			if(Global._userCurrentLevel + 1 >= 35 && Global._userCurrentLevel + 1 <= 45){
				endfix = "04_5";
			}
			if(Global._userCurrentLevel + 1 >= 46 && Global._userCurrentLevel + 1 <= 55){
				endfix = "05_5";
			}
		}
		
		// The bundle is kept in Global.gbattlescene so
		// c_GameController_Battle_command_LetCloseNewBattle can unload it later. The scene name
		// must match the bundle suffix.
		getBattleFieldWWWInstance(endfix);
		Global.isDownloadBattleField = true;
		yield return Global.downloadBattleField;
		Global.gbattlescene = Global.downloadBattleField.assetBundle;
		Application.LoadLevelAdditive("field" + endfix);
		
		// After one second only the WWW wrapper is disposed; the bundle stays referenced through
		// gbattlescene.
		yield return new WaitForSeconds(1);
		Global.isDownloadBattleField = false;
		Global.downloadBattleField.Dispose();
		StartCoroutine(c_GameController_Battle_command_LetStartNewBattle());
	}

	/// <summary>
	/// Builds a local file URL for each platform: standalone players and iOS read next to dataPath,
	/// the editor reads one folder above it, and Android uses a jar:file URL into the package's
	/// assets. On any other platform the field is not reassigned and keeps whatever it held before.
	/// </summary>
	private void getBattleFieldWWWInstance(string endfix){
		if(Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.WindowsPlayer){
			Global.downloadBattleField = new WWW("file://" + Application.dataPath + "/field" + endfix + ".unity3d");
		}
		else if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor){
			Global.downloadBattleField = new WWW("file://" + Application.dataPath + "/../field" + endfix + ".unity3d");
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer){
			Global.downloadBattleField = new WWW("file://" + Application.dataPath + "/field" + endfix + ".unity3d");
		}
		else if(Application.platform == RuntimePlatform.Android){
			Global.downloadBattleField = new WWW("jar:file://" + Application.dataPath + "!/assets/field" + endfix + ".unity3d");
		}
	}
	
	/// <summary>
	/// Each battle table is cleared before being replaced, so any code still holding the old
	/// instance sees it empty. _mobs is rebuilt with five empty tables keyed "0" to "4".
	/// </summary>
	public virtual IEnumerator c_GameController_Battle_command_LetCloseNewBattle(){
		Global._isBattleGoingRightNow = false;
		StopAllCoroutines();
		_unpauseAllMobsAndTowersAndTraps();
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
		Global._mobs = new Hashtable(new Hash{
			{"0", new Hashtable()},
			{"1", new Hashtable()},
			{"2", new Hashtable()},
			{"3", new Hashtable()},
			{"4", new Hashtable()}
		});
		Global._isCurrentSelectedCard = false;
		Global._isCurrentSelectedCardCatapult = false;
		if(Global._currentSelectedCardCursorTransparentGO != null){
			Destroy(Global._currentSelectedCardCursorTransparentGO);
		}
		if(Global._currentSelectedCardCursorGO != null){
			Destroy(Global._currentSelectedCardCursorGO);
		}
		Global._currentSelectedCardHashtable = null;
		Global._isFadeDownCounterForLooseBattleGame = false;
		Global.globalBus.SendMessage("c_DestroyController_command_CLEAN_GROUP", "newbattlenpcs");
		Global.globalBus.SendMessage("c_DestroyController_command_CLEAN_GROUP", "newbattleemerald");
		Global.globalBus.SendMessage("c_DestroyController_command_CLEAN_GROUP", "newbattle");
		Global.globalBus.SendMessage("c_DestroyController_command_CLEAN_GROUP", "newbattleeffects");
		Global.globalBus.SendMessage("c_DestroyController_command_CLEAN_GROUP", "newbattlefalsenpcs");
		Global._isMessageFinalWaveHasShowed = false;
		// Unload(true) also destroys objects already loaded from the battlefield bundle.
		if(Global.gbattlescene != null){
			Global.gbattlescene.Unload(true);
		}
		// currentcooldown is stored as a string. int.Parse throws if it is not an integer, and
		// only positive values are reset to "0". Each card is sent to be unset before the deck is
		// emptied.
		foreach(Hashtable oneCardOfDeck in Global._battleDeck){
			if(int.Parse((string)oneCardOfDeck["currentcooldown"]) > 0){
				oneCardOfDeck["currentcooldown"] = "0";
			}
			Global.globalBus.SendMessage("c_GameController_Battle_command_UnSetBattleCard", oneCardOfDeck);
		}
		((CollectionBase)Global._battleDeck).Clear();
		Global._battleDeck.length = 0;
		// Unloads unused assets, collects garbage, then unloads again, so assets whose last
		// references went away in the collection are freed too.
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Same reset as c_GameController_Battle_command_LetCloseNewBattle, except that the battle
	/// tables, the destroy groups and the battlefield bundle are left untouched.
	/// </summary>
	public virtual IEnumerator c_GameController_Battle_command_GetawayBattle(){
		Global._isBattleGoingRightNow = false;
		StopAllCoroutines();
		_unpauseAllMobsAndTowersAndTraps();
		Global._isCurrentSelectedCard = false;
		Global._isCurrentSelectedCardCatapult = false;
		if(Global._currentSelectedCardCursorTransparentGO != null){
			Destroy(Global._currentSelectedCardCursorTransparentGO);
		}
		if(Global._currentSelectedCardCursorGO != null){
			Destroy(Global._currentSelectedCardCursorGO);
		}
		Global._currentSelectedCardHashtable = null;
		Global._isFadeDownCounterForLooseBattleGame = false;
		Global._isMessageFinalWaveHasShowed = false;
		foreach(Hashtable oneCardOfDeck in Global._battleDeck){
			if(int.Parse((string)oneCardOfDeck["currentcooldown"]) > 0){
				oneCardOfDeck["currentcooldown"] = "0";
			}
			Global.globalBus.SendMessage("c_GameController_Battle_command_UnSetBattleCard", oneCardOfDeck);
		}
		((CollectionBase)Global._battleDeck).Clear();
		Global._battleDeck.length = 0;
		yield return Resources.UnloadUnusedAssets();
		System.GC.Collect();
		yield return Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// Merges the ttype table of every level from 0 to _userCurrentLevel - 1, keyed by level number
	/// as a string. On a duplicate key the first level's value is kept, and level 0 returns an
	/// empty table. A missing level entry makes the cast yield null and the loop throw.
	/// </summary>
	private Hashtable _getAllFromLevelsBefore_BYTYPE(string ttype){
		Hashtable readyList = new Hashtable();
		if(Global._userCurrentLevel > 0){
			for(int i = 0; i < Global._userCurrentLevel; i++){
				Hashtable _unitsList = (Hashtable)((Hashtable)Global._gameLevels[i.ToString()])[ttype];
				foreach (DictionaryEntry _unitInfoEntry in _unitsList){
					if(readyList.ContainsKey(_unitInfoEntry.Key) == false){
						readyList.Add(_unitInfoEntry.Key, _unitInfoEntry.Value);
					}
				}
			}
		}
		return readyList;
	}
	
	/// <summary>
	/// A mob or card counts as new when the current level lists it and no earlier level does. For
	/// example, at level 2 a mob absent from levels 0 and 1 is pushed. The window opens only if
	/// something is new and the current level is not below _userLevel.
	/// </summary>
	private void _showAllNewCardsAndMobsInNewLevel(){
		c_GameController_Battle _gc_b = this;
		((CollectionBase)Global._noticeCardsAndMobs).Clear();
		Hashtable _waveshashes = _gc_b._getAllFromLevelsBefore_BYTYPE("waveshash");
		Hashtable _cards = _gc_b._getAllFromLevelsBefore_BYTYPE("cards");
		Hashtable _waveshashNow = (Hashtable)((Hashtable)Global._gameLevels[Global._userCurrentLevel.ToString()])["waveshash"];
		Hashtable _cards_Now = (Hashtable)((Hashtable)Global._gameLevels[Global._userCurrentLevel.ToString()])["cards"];
		foreach (DictionaryEntry entry in _waveshashNow){
			string _mobNameNow = (string)entry.Key;
			if(_waveshashes.ContainsKey(_mobNameNow) == false){
				Global._noticeCardsAndMobs.Push(_mobNameNow);
			}
		}
		foreach (DictionaryEntry entry2 in _cards_Now){
			string _cardNameNow = (string)entry2.Key;
			if(_cards.ContainsKey(_cardNameNow) == false){
				Global._noticeCardsAndMobs.Push(_cardNameNow);
			}
		}
		if(Global._noticeCardsAndMobs.length > 0 && Global._userCurrentLevel >= Global._userLevel){
			Global.globalBus.SendMessage("_createOneNewMobOrCardInLevelForShow");
			Global.globalBus.SendMessage("c_GuiWindowController_command_SetInterface", "NewCardsAndMobs");
		}
	}
	
	/// <summary>
	/// Sends only the first tower_lasergun card found in the full card list.
	/// </summary>
	public virtual void c_GameController_Battle_command_letsetTowerToDeckFromTutorial(){
		foreach(Hashtable card in Global._battleDeckWithAllCards){
			if(object.Equals(card["type"], "tower_lasergun")){
				Global.globalBus.SendMessage("c_GameController_Battle_command_SetBattleCard", card);
				break;
			}
		}
	}
	
	/// <summary>
	/// Runs only for user level 0. When clicked, the callback sends every tower_lasergun card, with
	/// no break, so each copy is sent, and then moves on to the next tutorial step.
	/// </summary>
	public virtual void c_GameController_Battle_command_LetStartNewBattle_tutorial_1_0(){
		if(Global._userLevel == 0){
			Global.globalBus.SendMessage("c_GuiMessageController_command_ShowTutorial", new Hashtable(new Hash{
				{"text", "Click on a card to add it to the deck."},
				{"vposition", Screen.height / 2 + 5},
				{"dark", true},
				{"callbackfunc", (System.Action)delegate (){
					foreach(Hashtable card in Global._battleDeckWithAllCards){
						if(object.Equals(card["type"], "tower_lasergun")){
							Global.globalBus.SendMessage("c_GameController_Battle_command_SetBattleCard", card);
						}
					}
					Global.globalBus.SendMessage("c_GameController_Battle_command_LetStartNewBattle_tutorial_1");
				}},
				{"click", new UnityScript.Lang.Array((IEnumerable)new Hashtable[]{
					new Hashtable(new Hash{
						{"rect", new Rect()},
						{"shape", "circle_iconcard"},
						{"position", new Vector2(108, 49)},
						{"guiunderfunc", (System.Action)delegate (){
							// Draws the laser gun icon inside the highlighted circle and sets a
							// tooltip over the same 56×56 rect, using the card's cname and descr.
							GUI.Box(new Rect(115, 56, 56, 56), string.Empty, Global.getCommonIconStyle("towers_icons_tower_lasergun", 56));
							UnityScript.Lang.Array _dataArray8 = new UnityScript.Lang.Array();
							_dataArray8.Push(new Rect(115, 56, 56, 56));
							_dataArray8.Push(((Hashtable)Global._fullCardsMap["tower_lasergun"])["cname"]);
							_dataArray8.Push(((Hashtable)Global._fullCardsMap["tower_lasergun"])["descr"]);
							Global.globalBus.SendMessage("setTooltip_t", _dataArray8);
						}}
					})
				})}
			}));
		}
	}
}
