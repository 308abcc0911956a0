/*
 * Sets the starting value of each static that Global's static constructor assigns: flags,
 * counters, empty tables and lists, and fixed catalogues for shop cards, library cards, unit
 * names, unit stock, awards and tutorial highlight shapes. Each shop and library card entry is a
 * Hashtable filled with Add, and the entries are then gathered into two catalogues keyed by card
 * label. List data is wrapped in UnityScript Arrays, and table literals are built as Boo.Lang.Hash
 * and copied into Hashtables. Many tables share keys, so a renamed key has to change in each table
 * that uses it. Host.Start resets Global's writable statics to their type defaults and runs this
 * constructor again, so these values come back at every start of the player.
 */
using System.Collections;
using System.Runtime.InteropServices;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
public partial class Global
{
    /// <summary>
    /// Static constructor: it runs once, before Global is first used, and sets only starting
    /// defaults. Anything loaded later from profiles or config overwrites these values, so changing
    /// a default here changes only a fresh or unloaded state.
    /// </summary>
    static Global()
    {
        // Held in a local until it is stored in _letterPause further down. Nothing else in the
        // constructor reads it, so the 0.2 written here is the only source of that field's
        // starting value.
        var letterPauseTime = .2f;
        // Both flags are set true here, and nothing else in this constructor depends on them. A
        // change made to them at run time lasts only until the constructor runs again, which
        // Host.Start does on every start.
        isGameDesignerBuildButWithLevelSave = true;
        isEditorRunning = true;
        // sl.ini, splashimages.cfg and splashvideo.cfg are bare file names with no folder part.
        // The image change time of 5 between them is written as a float literal, not an integer.
        _globalLevelSaveFileName = "sl.ini";
        _globalSplashScreenImagesFileName = "splashimages.cfg";
        _imageSplashChangeTime = 5f;
        _globalSplashScreenVideoFileName = "splashvideo.cfg";
        _letStartWithComics = true;
        // Symbols list, covering line breaks, space and punctuation.
        _symbols = new Array(((System.Collections.IEnumerable)new[] { "\n", "\r", " ", "|", "/", "?", "\\", "!", "@", "#", "$", "%", "^", "&", "*", "(", ")", ";", ",", "±", "_", "+", "=", "}", "{", "\"", ":", ">", "<", "§", "~", "`", "'", "]", "[", "-", ".", "№" }));
        // The six profile selection strings all start as string.Empty rather than null, so calls
        // such as Length or Equals on them are valid before any profile has been chosen or loaded.
        _selectedProfileName = string.Empty;
        _selectedProfileName_Copy = string.Empty;
        _selectedProfileName_Rename = string.Empty;
        _selectedProfileAvatar = string.Empty;
        _selectedProfileNum = string.Empty;
        _selectedProfileNumLoaded = string.Empty;
        _profiles = new Array();
        _profile_create_or_rename = string.Empty;
        // Written as floats: 896 here and the airplane cast time of 4 two lines below. The
        // airplane table between them starts with no entries.
        _clouds_1x = 896f;
        _airplanes = new Hashtable();
        _airplanesCastTime = 4f;
        // The card count table and its _str twin are created as two distinct objects. Filling one
        // leaves the other empty until code writes to it as well.
        _system_cardsnum = new Hashtable();
        _system_cardsnum_str = new Hashtable();
        // The five option flags and the two life hint flags below all start true, so each of these
        // settings is on after a fresh start. The sound and music flags a few lines down start on
        // as well.
        _options_is_fullscreen = true;
        _options_is_gamecursor = true;
        _options_is_male = true;
        _options_is_showlife = true;
        _options_is_high = true;
        _is_life_hints_on_screen = true;
        _is_life_hints_on_screen_enemy = true;
        _missionProgress = new Array();
        _selectedCardName = string.Empty;
        // The cursor starts as the string "select". It is a name, so code that tests it compares
        // strings, and a misspelled value matches nothing.
        _GAME_CURSOR = "select";
        _isSoundOn = true;
        _isMusicOn = true;
        // All three slider positions start at the same 184, while music and sound volume start at
        // 60 and 70. Nothing in this constructor derives a position from a volume, so changing a
        // volume default here leaves its slider position unchanged.
        _mouseX_pos_for_music_slide = 184;
        _mouseX_pos_for_sound_slide = 184;
        _mouseX_pos_for_music_slide_off = 184;
        _music_volume_slide = 60;
        _sound_volume_slide = 70;
        // Two distinct empty tables. The copy is its own object, so it mirrors _settings_hash only
        // after code copies entries into it or assigns one table to the other.
        _settings_hash = new Hashtable();
        _settings_hash_copy = new Hashtable();
        // Hotkey help rows in display order. The ten deck slots are bound to the keys 1 to 9 and
        // then 0, matching the 10 deck slots set by _systemSLOTS.
        Boo.Lang.Hash[] hotkeyRows = new Boo.Lang.Hash[] { 
            new Boo.Lang.Hash { { "name", "Strength of troops in combat On/Off" }, { "hotkey", "Ctrl+Shift+V" } }, new Boo.Lang.Hash { { "name", "Interface On/Off" }, { "hotkey", "Alt+I" } }, new Boo.Lang.Hash { { "name", "First slot of the combat deck" }, { "hotkey", "1" } }, new Boo.Lang.Hash { { "name", "Second slot of the combat deck" }, { "hotkey", "2" } }, new Boo.Lang.Hash { { "name", "Third slot of the combat deck" }, { "hotkey", "3" } }, new Boo.Lang.Hash { { "name", "Fourth slot of the combat deck" }, { "hotkey", "4" } }, new Boo.Lang.Hash { { "name", "Fifth slot of the combat deck" }, { "hotkey", "5" } }, new Boo.Lang.Hash { { "name", "Sixth slot of the combat deck" }, { "hotkey", "6" } }, new Boo.Lang.Hash { { "name", "Seventh slot of the combat deck" }, { "hotkey", "7" } }, new Boo.Lang.Hash { { "name", "Eighth slot of the combat deck" }, { "hotkey", "8" } }, new Boo.Lang.Hash { { "name", "Ninth slot of the combat deck" }, { "hotkey", "9" } }, new Boo.Lang.Hash { { "name", "Tenth slot of the combat deck" }, { "hotkey", "0" } }, new Boo.Lang.Hash { { "name", "Repair" }, { "hotkey", "R" } }, new Boo.Lang.Hash { { "name", "Clear cursor" }, { "hotkey", "E" } }, 
            new Boo.Lang.Hash { { "name", "Dismantle/Remove troops in the stocks" }, { "hotkey", "-" } }, new Boo.Lang.Hash { { "name", "Retreat" }, { "hotkey", "-" } }, new Boo.Lang.Hash { { "name", "Pause during combat" }, { "hotkey", "Пробел" } }
         };
        // Wraps the hotkey rows in a UnityScript Array so that they can be indexed the same way as
        // the other lists.
        _hotkeys = new Array((IEnumerable)hotkeyRows);
        // The mission dialog table and the briefing list start empty, and the briefing text and
        // character image strings below them start empty as well.
        _system_MissionsDialogs = new Hashtable();
        _briefingDescriptionArray = new Array();
        _briefingDescription_TEXT = string.Empty;
        _briefingDescription_CHARIMG = string.Empty;
        // Briefing display names keyed by character id. The enemy table below repeats some people
        // under "enemy_" keys, so renaming a person means updating both tables.
        _briefing_npcs = new Hashtable(new Boo.Lang.Hash { { "character_default", "Lorem Ipsum" }, { "character_serjant", "Sergeant Grotski" }, { "character_janna", "Jeanne Fourier" }, { "character_major", "Major Gorin" }, { "character_general", "General Carlos" }, { "character_yusurmac", "Yusur Mac" }, { "character_cvolk", "Colonel Volkov" }, { "character_admiral", "Admiral Fenchzhi" }, { "character_capitan", "Captain Nielson" }, { "character_bguk", "Armor-master Zhuchevsky" }, { "character_angel", "Olga Angelova" }, { "character_raskin", "Resident Raskin" }, { "character_plotke", "Commandant Plotko" }, { "character_orlo", "Commander Orlovsky" }, { "character_mark", "General Markach" }, { "character_shem", "Lieutenant Shemyakin" }, { "character_shin", "Colonel Sheen" }, { "character_ues", "Wes Callahan" }, { "character_berkova", "Lieutenant Berkova" }, { "character", "Я" } });
        // The enemy briefing names hold 17 entries, all keyed with the "enemy_" prefix, while the
        // table above uses "character_" keys plus a bare "character" key. A key meant for one
        // table finds nothing in the other, and the Hashtable indexer returns null for it.
        _briefing_enemy_npcs = new Hashtable(new Boo.Lang.Hash { { "enemy_default", "Lorem Ipsum" }, { "enemy_serjant", "Sergeant Grotski" }, { "enemy_alier", "Captain Alier" }, { "enemy_hungon", "Jay Hungon" }, { "enemy_karch", "General Karch" }, { "enemy_ney", "Admiral Ney" }, { "enemy_osmal", "Osman Qasr" }, { "enemy_tarvenk", "Major Tarvenk" }, { "enemy_usur", "Yusur Mac" }, { "enemy_har", "Jalal Har" }, { "enemy_raskin", "Resident Raskin" }, { "enemy_mark", "General Markach" }, { "enemy_shem", "Lieutenant Shemyakin" }, { "enemy_ues", "Wes Callahan" }, { "enemy_gor", "Colonel Gore" }, { "enemy_monro", "General Monroe" }, { "enemy_major", "Major Gorin" }
         });
        // Takes the 0.2 stored in the local at the top rather than a literal written here.
        _letterPause = letterPauseTime;
        _currentWord = string.Empty;
        // The intro is held as ten separate fields, 00 to 09, rather than as a list, so each field
        // is a single unit of text. Only 05 is built by joining strings; the other nine are plain
        // literals.
        _introText00 = "CONTOSO INTERACTIVE PRESENTS";
        _introText01 = "Mankind has come to the stars. But inside we are still the same.";
        _introText02 = "People are still worried about the simple things.";
        _introText03 = "Love, friendship and...";
        _introText04 = "POWER";
        // Two intro sentences joined by a line break so that they show as two lines.
        _introText05 = RuntimeServices.op_Addition(RuntimeServices.op_Addition("On the planet Praymos were found the largest neonium supplies in the galaxy.", "\n"), "It was a small peaceful planet with a backward civilization. But who cared?");
        _introText06 = "Neonium was needed for the construction of the starship and battle droids. For this was worth fighting for.";
        _introText07 = "Solar Union and Trade Confederation went to war for the right to have a source of invaluable resource.";
        _introText08 = "They fought a life-and-death.";
        _introText09 = "And the ROBO WARS began...";
        // Both cheat flags start true. Like every field here, they return to true whenever this
        // constructor runs again.
        _isCheetManaDisabled = true;
        _isCheetCooldownDisabled = true;
        // The library deck height starts at the float 1. The five library selection strings that
        // follow start empty, as does the profile avatar string.
        _library_deck_height = 1f;
        _library_selected_cardname = string.Empty;
        _library_selected_icon = string.Empty;
        _library_selected_name = string.Empty;
        _library_selected_desc = string.Empty;
        _library_selected_mana = string.Empty;
        _profile_selected_avatar = string.Empty;
        _kinggnome_mobsrandom_config = string.Empty;
        // Pause of 20 before each wave, used until config replaces it.
        _system_pausebeforestartwave_from_config = 20f;
        _offset_shell_charge = 4;
        // Three empty battle containers, two Hashtables and one UnityScript Array, each a fresh
        // object.
        _battleEmptyEnemy = new Hashtable();
        _emeraldsSteps = new Hashtable();
        _flagsWaves = new Array();
        // The mana bubble hide time is the float literal 5f, while the drop product hide time a
        // few lines down is the integer literal 5.
        _managenerator_manabubble_hidetime = 5f;
        // Five config tables created empty and distinct. Until something fills them, every lookup
        // in them returns null, so code that reads a spell, build, NPC or cooldown setting before
        // config is loaded gets null rather than a number.
        _configSPELLS = new Hashtable();
        _configBUILDS = new Hashtable();
        _configNPCS = new Hashtable();
        _configCOOLDOWNS = new Hashtable();
        _configNPCS_drop = new Hashtable();
        _drop_product = new Hashtable();
        _drop_product_hidetime = 5;
        // The global map is held twice, as an empty Hashtable and an empty Array, each its own
        // object, so filling one leaves the other empty.
        _configGlobalMap = new Hashtable();
        _configGlobalMapArr = new Array();
        // Per-enemy drop settings for credits and resources. Every percent and skip value starts
        // at 0.
        _system_DROP_CONTROL_TABLE = new Hashtable(new Boo.Lang.Hash { 
            { "infantrymantraining", new Boo.Lang.Hash { 
                { "credits", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } }, { "resource", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } }
             } }, { "lighttanktraining", new Boo.Lang.Hash { { "credits", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } }, { "resource", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } } } }, { "infantryman", new Boo.Lang.Hash { { "credits", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } }, { "resource", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } } } }, { "battletank", new Boo.Lang.Hash { { "credits", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } }, { "resource", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } } } }, { "bigdestroyer", new Boo.Lang.Hash { { "credits", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } }, { "resource", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } } } }, { "droidhunter", 
                new Boo.Lang.Hash { { "credits", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } }, { "resource", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } } } }, { "flamethrowerman", new Boo.Lang.Hash { { "credits", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } }, { "resource", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } } } }, { "hedgehopper", new Boo.Lang.Hash { { "credits", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } }, { "resource", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } } } }, { "lighttank", new Boo.Lang.Hash { { "credits", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } }, { "resource", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } } } }, { "paratrooper", new Boo.Lang.Hash { { "credits", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } }, { "resource", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } } } }, { "walkingtank", new Boo.Lang.Hash { { "credits", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } }, { "resource", new Boo.Lang.Hash { { "percent", 0 }, { "skip", 0 } } } } }
         });
        // Wave formation names keyed by the digits "0" to "7" as strings, so integer keys will not
        // match.
        _mapFormation = new Hashtable(new Boo.Lang.Hash { { "0", "simple" }, { "1", "suicide" }, { "2", "1_random_wave" }, { "3", "2_random_wave" }, { "4", "3_random_wave" }, { "5", "2_near_wave" }, { "6", "3_near_wave" }, { "7", "full_random_except_suicide" } });
        _mapSomething = new Hashtable();
        // Four avatar ids in display order, hero_01 to hero_04. The selector table on the next
        // line names hero_01 under "avatars", which is the first id in this list, so the two need
        // to change together if the list is reordered.
        _fullAvatarsMapForProfileArrayOrder = new Array(((System.Collections.IEnumerable)new[] { "hero_01", "hero_02", "hero_03", "hero_04" }));
        _firstSelectorForAvatars = new Hashtable(new Boo.Lang.Hash { { "avatars", "hero_01" } });
        // Library display order. Cards are shown in this sequence regardless of the order of the
        // catalogue Hashtable, which does not keep the order in which keys were added.
        _fullCardsMapForLibraryArrayOrder = new Array(((System.Collections.IEnumerable)new[] { 
            "managenerator", "lodgemunchkins", "towermunchkins", "icetowermunchkins", "balista", "catapult", "flamethrower", "forpost", "multiarrow", "startower", "spellflashing", "spellfreezing", "spellpoisonouscloud", "spellmadness", "spellfireball", "spellfirewall", "spellarmageddon", "spellmagicalbarrier", "spellcalltoarms", "paling", 
            "bomb", "mine", "poppylawn", "scaredowl", "spike", "simplewall", "superwall", "kustarium", "woodsoldier", "woodcapral", "wooddrummer", "woodgeneral", "sabertoothedtiger", "froggnome", "ozmonkey", "dwarf", "dreven", "mushroom", "jackpumpkinhead", "kinggnome"
         }));
        // Card selected first on each library tab, keyed by tab id. Its values are names from the
        // library order list above.
        _firstSelectorForLibrarySlots = new Hashtable(new Boo.Lang.Hash { { "towers", "managenerator" }, { "enemies", "woodsoldier" }, { "spells", "spellflashing" }, { "traps", "bomb" }, { "gains", "paling" } });
        // The notice list starts empty, and the five strings that describe the current notice card
        // or mob start empty too.
        _noticeCardsAndMobs = new Array();
        _currentNoticeCardOrMob_cname = string.Empty;
        _currentNoticeCardOrMob_name = string.Empty;
        _currentNoticeCardOrMob_desc = string.Empty;
        _currentNoticeCardOrMob_manacost = string.Empty;
        _currentNoticeCardOrMob_iconame = string.Empty;
        // Both random paid card lists start as separate empty Arrays.
        _randomPaidCards = new Array();
        _forRandomAllPaidCards = new Array();
        // Shop entry fields: "pricecollect" and "pricereal" hold the names of price settings, not
        // amounts. "cardlabel" repeats the catalogue key.
        var manageneratorShop = new Hashtable();
        // The reactor's shop entry has only seven keys. Every other shop entry also sets
        // "lvlopen", "pricetype", "cost", "shoptype" and the "t_*" fields, but this one does not,
        // so reading any of those keys on it returns null rather than a string.
        manageneratorShop.Add("avaible", "1");
        manageneratorShop.Add("pricecollect", "manasourcecollprice");
        manageneratorShop.Add("pricereal", "manasourcerealprice");
        manageneratorShop.Add("cardlabel", "managenerator");
        // The shop text sits under "cname" and "descr", and the library entry below keeps its own
        // text under "name" and "desc". For the reactor the two differ, "Neonium reactor" against
        // "Reactor", so the shop and the library can show different titles for one card.
        manageneratorShop.Add("cname", "Neonium reactor");
        manageneratorShop.Add("descr", "The reactor produces neonium for the needs of your troops.");
        manageneratorShop.Add("type", "towers");
        // Library entry fields: "libtype" selects the library tab, and "ptype" is "free" or
        // "paid".
        var manageneratorLibrary = new Hashtable();
        // Each library entry in this constructor, player card or enemy alike, sets "manacost" to
        // the string "0".
        manageneratorLibrary.Add("manacost", "0");
        manageneratorLibrary.Add("name", "Reactor");
        manageneratorLibrary.Add("desc", "Reactors produce neonium to build towers.");
        manageneratorLibrary.Add("libtype", "towers");
        // In these defaults, each card whose shop "avaible" is "0" has library "ptype" "paid", and
        // each card with "1" or "3" has "free". The reactor, at "1", is "free".
        manageneratorLibrary.Add("ptype", "free");
        // "lvlopen" is the level at which the card opens. "t_*" fields are the stat labels shown
        // on the card, and an empty string means that stat is not shown.
        var laserGunShop = new Hashtable();
        // "lvlopen" is a string, so it must be parsed before it is compared with a level. Compared
        // as strings, "10" sorts before "2", because the first characters '1' and '2' decide the
        // order.
        laserGunShop.Add("lvlopen", "2");
        laserGunShop.Add("avaible", "1");
        // Every shop entry except the reactor names the same two price settings,
        // "bowwinkiescollprice" and "bowwinkiesrealprice". A card's own price therefore sits in
        // "cost", not in these two fields.
        laserGunShop.Add("pricecollect", "bowwinkiescollprice");
        laserGunShop.Add("pricereal", "bowwinkiesrealprice");
        laserGunShop.Add("cardlabel", "tower_lasergun");
        laserGunShop.Add("type", "towers");
        // "pricetype" is "credit" for each tower and spell entry and "unit" for each unit and trap
        // entry.
        laserGunShop.Add("pricetype", "credit");
        laserGunShop.Add("cost", "20");
        laserGunShop.Add("cname", "Laser Gun");
        laserGunShop.Add("descr", "Inflicts damage to the enemy force and slows their movement on the battlefield.");
        // Across all shop entries, only "t_adist", "t_aarea" and "t_effect" ever hold text.
        // "t_gdefence", "t_adamage" and "t_charges" are empty in every entry that has them.
        laserGunShop.Add("t_adist", "всё поле");
        laserGunShop.Add("t_aarea", "");
        laserGunShop.Add("t_gdefence", "");
        laserGunShop.Add("t_adamage", "");
        laserGunShop.Add("t_charges", "");
        laserGunShop.Add("t_effect", "замедление");
        // The shop tab comes from "shoptype", which is separate from "type". Here both are
        // "towers", but the trench and the trap entries below keep "type" as "towers" while
        // "shoptype" is "gains" or "traps".
        laserGunShop.Add("shoptype", "towers");
        var laserGunLibrary = new Hashtable();
        laserGunLibrary.Add("manacost", "0");
        // The library name and description repeat the shop "cname" and "descr" word for word, as
        // they do for every card except the reactor. Changing a card's text therefore means
        // editing both entries.
        laserGunLibrary.Add("name", "Laser Gun");
        laserGunLibrary.Add("desc", "Inflicts damage to the enemy force and slows their movement on the battlefield.");
        laserGunLibrary.Add("libtype", "towers");
        laserGunLibrary.Add("ptype", "free");
        var machineGunShop = new Hashtable();
        // The machine gun costs "10000" against the laser gun's "20". As strings, "10000" sorts
        // before "20", so costs must be parsed before they are compared or used in arithmetic.
        machineGunShop.Add("lvlopen", "6");
        machineGunShop.Add("avaible", "1");
        machineGunShop.Add("pricecollect", "bowwinkiescollprice");
        machineGunShop.Add("pricereal", "bowwinkiesrealprice");
        machineGunShop.Add("cardlabel", "tower_machinegun");
        machineGunShop.Add("type", "towers");
        machineGunShop.Add("pricetype", "credit");
        machineGunShop.Add("cost", "10000");
        machineGunShop.Add("cname", "Machine gun tower");
        machineGunShop.Add("descr", "Causes damage to more than one enemy in the line of fire. Protect it!");
        machineGunShop.Add("t_adist", "всё поле");
        machineGunShop.Add("t_aarea", "");
        machineGunShop.Add("t_gdefence", "");
        machineGunShop.Add("t_adamage", "");
        machineGunShop.Add("t_charges", "");
        machineGunShop.Add("t_effect", "");
        machineGunShop.Add("shoptype", "towers");
        var machineGunLibrary = new Hashtable();
        machineGunLibrary.Add("manacost", "0");
        machineGunLibrary.Add("name", "Machine gun tower");
        machineGunLibrary.Add("desc", "Causes damage to more than one enemy in the line of fire. Protect it!");
        machineGunLibrary.Add("libtype", "towers");
        machineGunLibrary.Add("ptype", "free");
        var flamethrowerTowerShop = new Hashtable();
        // The first card with shop "avaible" "0" and library "ptype" "paid". The matching
        // _system_AVAIBLE_CARDS entry further down is also "0".
        flamethrowerTowerShop.Add("lvlopen", "11");
        flamethrowerTowerShop.Add("avaible", "0");
        flamethrowerTowerShop.Add("pricecollect", "bowwinkiescollprice");
        flamethrowerTowerShop.Add("pricereal", "bowwinkiesrealprice");
        flamethrowerTowerShop.Add("cardlabel", "tower_flamethrower");
        flamethrowerTowerShop.Add("type", "towers");
        flamethrowerTowerShop.Add("pricetype", "credit");
        flamethrowerTowerShop.Add("cost", "30");
        flamethrowerTowerShop.Add("cname", "Flamethrower tower");
        flamethrowerTowerShop.Add("descr", "Attacks the enemy with a wave of searing flames with a size of 1x3 cells ahead.");
        flamethrowerTowerShop.Add("t_adist", "");
        flamethrowerTowerShop.Add("t_aarea", "2x3");
        flamethrowerTowerShop.Add("t_gdefence", "");
        flamethrowerTowerShop.Add("t_adamage", "");
        flamethrowerTowerShop.Add("t_charges", "");
        flamethrowerTowerShop.Add("t_effect", "");
        flamethrowerTowerShop.Add("shoptype", "towers");
        var flamethrowerTowerLibrary = new Hashtable();
        flamethrowerTowerLibrary.Add("manacost", "0");
        flamethrowerTowerLibrary.Add("name", "Flamethrower tower");
        flamethrowerTowerLibrary.Add("desc", "Attacks the enemy with a wave of searing flames with a size of 1x3 cells ahead.");
        flamethrowerTowerLibrary.Add("libtype", "towers");
        flamethrowerTowerLibrary.Add("ptype", "paid");
        // The concrete pillbox is available at "1" and costs "15" credits, the same availability
        // that _system_AVAIBLE_CARDS gives "tower_concretebunker".
        var concreteBunkerShop = new Hashtable();
        concreteBunkerShop.Add("lvlopen", "12");
        concreteBunkerShop.Add("avaible", "1");
        concreteBunkerShop.Add("pricecollect", "bowwinkiescollprice");
        concreteBunkerShop.Add("pricereal", "bowwinkiesrealprice");
        concreteBunkerShop.Add("cardlabel", "tower_concretebunker");
        concreteBunkerShop.Add("type", "towers");
        concreteBunkerShop.Add("pricetype", "credit");
        concreteBunkerShop.Add("cost", "15");
        concreteBunkerShop.Add("cname", "Concrete pillbox");
        concreteBunkerShop.Add("descr", "Fires at enemy troops in four directions simultaneously.");
        concreteBunkerShop.Add("t_adist", "всё поле");
        concreteBunkerShop.Add("t_aarea", "");
        concreteBunkerShop.Add("t_gdefence", "");
        concreteBunkerShop.Add("t_adamage", "");
        concreteBunkerShop.Add("t_charges", "");
        concreteBunkerShop.Add("t_effect", "");
        concreteBunkerShop.Add("shoptype", "towers");
        var concreteBunkerLibrary = new Hashtable();
        concreteBunkerLibrary.Add("manacost", "0");
        concreteBunkerLibrary.Add("name", "Concrete pillbox");
        concreteBunkerLibrary.Add("desc", "Fires at enemy troops in four directions simultaneously.");
        concreteBunkerLibrary.Add("libtype", "towers");
        concreteBunkerLibrary.Add("ptype", "free");
        // Opens at "14", the same "lvlopen" as the poison gas spell, so two cards in different
        // tabs share one level value.
        var missileTowerShop = new Hashtable();
        missileTowerShop.Add("lvlopen", "14");
        missileTowerShop.Add("avaible", "0");
        missileTowerShop.Add("pricecollect", "bowwinkiescollprice");
        missileTowerShop.Add("pricereal", "bowwinkiesrealprice");
        missileTowerShop.Add("cardlabel", "tower_missiletower");
        missileTowerShop.Add("type", "towers");
        missileTowerShop.Add("pricetype", "credit");
        missileTowerShop.Add("cost", "10000");
        missileTowerShop.Add("cname", "Missile tower");
        missileTowerShop.Add("descr", "Throws a missile on the enemy in any area of the battlefield!");
        missileTowerShop.Add("t_adist", "всё поле");
        missileTowerShop.Add("t_aarea", "3x3");
        missileTowerShop.Add("t_gdefence", "");
        missileTowerShop.Add("t_adamage", "");
        missileTowerShop.Add("t_charges", "");
        missileTowerShop.Add("t_effect", "");
        missileTowerShop.Add("shoptype", "towers");
        var missileTowerLibrary = new Hashtable();
        missileTowerLibrary.Add("manacost", "0");
        missileTowerLibrary.Add("name", "Missile tower");
        missileTowerLibrary.Add("desc", "Throws a missile on the enemy in any area of the battlefield!");
        missileTowerLibrary.Add("libtype", "towers");
        missileTowerLibrary.Add("ptype", "paid");
        // The radar entry carries no bonus amount. The damage increase is set apart, in
        // _increaseDamagePercent_radar further down, so changing the bonus does not touch this
        // entry.
        var radarShop = new Hashtable();
        radarShop.Add("lvlopen", "7");
        radarShop.Add("avaible", "0");
        radarShop.Add("pricecollect", "bowwinkiescollprice");
        radarShop.Add("pricereal", "bowwinkiesrealprice");
        radarShop.Add("cardlabel", "tower_radar");
        radarShop.Add("type", "towers");
        radarShop.Add("pricetype", "credit");
        radarShop.Add("cost", "4500");
        radarShop.Add("cname", "Radar");
        radarShop.Add("descr", "Increases the damage of towers.");
        radarShop.Add("t_adist", "");
        radarShop.Add("t_aarea", "");
        radarShop.Add("t_gdefence", "");
        radarShop.Add("t_adamage", "");
        radarShop.Add("t_charges", "");
        radarShop.Add("t_effect", "увеличение урона");
        radarShop.Add("shoptype", "towers");
        var radarLibrary = new Hashtable();
        radarLibrary.Add("manacost", "0");
        radarLibrary.Add("name", "Radar");
        radarLibrary.Add("desc", "Increases the damage of towers.");
        radarLibrary.Add("libtype", "towers");
        radarLibrary.Add("ptype", "paid");
        // The ground dot opens at "10", is available at "1" and costs "20" credits, the same cost
        // as the laser gun.
        var earthenBunkerShop = new Hashtable();
        earthenBunkerShop.Add("lvlopen", "10");
        earthenBunkerShop.Add("avaible", "1");
        earthenBunkerShop.Add("pricecollect", "bowwinkiescollprice");
        earthenBunkerShop.Add("pricereal", "bowwinkiesrealprice");
        earthenBunkerShop.Add("cardlabel", "tower_earthenbunker");
        earthenBunkerShop.Add("type", "towers");
        earthenBunkerShop.Add("pricetype", "credit");
        earthenBunkerShop.Add("cost", "20");
        earthenBunkerShop.Add("cname", "Ground dot");
        earthenBunkerShop.Add("descr", "Fires at enemy troops with a large-caliber gun.");
        earthenBunkerShop.Add("t_adist", "всё поле");
        earthenBunkerShop.Add("t_aarea", "");
        earthenBunkerShop.Add("t_gdefence", "");
        earthenBunkerShop.Add("t_adamage", "");
        earthenBunkerShop.Add("t_charges", "");
        earthenBunkerShop.Add("t_effect", "");
        earthenBunkerShop.Add("shoptype", "towers");
        var earthenBunkerLibrary = new Hashtable();
        earthenBunkerLibrary.Add("manacost", "0");
        earthenBunkerLibrary.Add("name", "Ground dot");
        earthenBunkerLibrary.Add("desc", "Fires at enemy troops with a large-caliber gun.");
        earthenBunkerLibrary.Add("libtype", "towers");
        earthenBunkerLibrary.Add("ptype", "free");
        // The fortified bunker opens at "16", as do the big obstacle below and the droid hunter
        // unit, so several cards share this "lvlopen" value.
        var fortifiedBunkerShop = new Hashtable();
        fortifiedBunkerShop.Add("lvlopen", "16");
        fortifiedBunkerShop.Add("avaible", "0");
        fortifiedBunkerShop.Add("pricecollect", "bowwinkiescollprice");
        fortifiedBunkerShop.Add("pricereal", "bowwinkiesrealprice");
        fortifiedBunkerShop.Add("cardlabel", "tower_fortifiedbunker");
        fortifiedBunkerShop.Add("type", "towers");
        fortifiedBunkerShop.Add("pricetype", "credit");
        fortifiedBunkerShop.Add("cost", "12000");
        fortifiedBunkerShop.Add("cname", "Flamethrower dot");
        fortifiedBunkerShop.Add("descr", "Shoots a wave of fire four cells to the front.");
        fortifiedBunkerShop.Add("t_adist", "4 кл.");
        fortifiedBunkerShop.Add("t_aarea", "");
        fortifiedBunkerShop.Add("t_gdefence", "");
        fortifiedBunkerShop.Add("t_adamage", "");
        fortifiedBunkerShop.Add("t_charges", "");
        fortifiedBunkerShop.Add("t_effect", "");
        fortifiedBunkerShop.Add("shoptype", "towers");
        var fortifiedBunkerLibrary = new Hashtable();
        fortifiedBunkerLibrary.Add("manacost", "0");
        fortifiedBunkerLibrary.Add("name", "Flamethrower dot");
        fortifiedBunkerLibrary.Add("desc", "Shoots a wave of fire four cells to the front.");
        fortifiedBunkerLibrary.Add("libtype", "towers");
        fortifiedBunkerLibrary.Add("ptype", "paid");
        var bigObstacleShop = new Hashtable();
        // Hashtable.Add throws ArgumentException for a key that is already present. Adding a field
        // twice to one entry would make this static constructor throw, so an existing value has to
        // be replaced through the indexer.
        bigObstacleShop.Add("lvlopen", "16");
        bigObstacleShop.Add("avaible", "1");
        bigObstacleShop.Add("pricecollect", "bowwinkiescollprice");
        bigObstacleShop.Add("pricereal", "bowwinkiesrealprice");
        bigObstacleShop.Add("cardlabel", "tower_bigobstacle");
        bigObstacleShop.Add("type", "towers");
        bigObstacleShop.Add("pricetype", "credit");
        bigObstacleShop.Add("cost", "10");
        bigObstacleShop.Add("cname", "Dragon's teeth");
        bigObstacleShop.Add("descr", "Strong obstacle for enemy troops.");
        bigObstacleShop.Add("t_adist", "");
        bigObstacleShop.Add("t_aarea", "");
        bigObstacleShop.Add("t_gdefence", "");
        bigObstacleShop.Add("t_adamage", "");
        bigObstacleShop.Add("t_charges", "");
        bigObstacleShop.Add("t_effect", "");
        bigObstacleShop.Add("shoptype", "towers");
        var bigObstacleLibrary = new Hashtable();
        bigObstacleLibrary.Add("manacost", "0");
        bigObstacleLibrary.Add("name", "Dragon's teeth");
        bigObstacleLibrary.Add("desc", "Strong obstacle for enemy troops.");
        bigObstacleLibrary.Add("libtype", "towers");
        bigObstacleLibrary.Add("ptype", "free");
        var demotivatorShop = new Hashtable();
        // The demotivator opens at "17", the same level as the plasma reactor trap.
        demotivatorShop.Add("lvlopen", "17");
        demotivatorShop.Add("avaible", "1");
        demotivatorShop.Add("pricecollect", "bowwinkiescollprice");
        demotivatorShop.Add("pricereal", "bowwinkiesrealprice");
        demotivatorShop.Add("cardlabel", "tower_demotivator");
        demotivatorShop.Add("type", "towers");
        demotivatorShop.Add("pricetype", "credit");
        demotivatorShop.Add("cost", "26");
        demotivatorShop.Add("cname", "Demotivator");
        demotivatorShop.Add("descr", "Makes an enemy unit to move in the opposite direction and attack its allies.");
        demotivatorShop.Add("t_adist", "3 кл.");
        demotivatorShop.Add("t_aarea", "");
        demotivatorShop.Add("t_gdefence", "");
        demotivatorShop.Add("t_adamage", "");
        demotivatorShop.Add("t_charges", "");
        demotivatorShop.Add("t_effect", "гипноз");
        demotivatorShop.Add("shoptype", "towers");
        var demotivatorLibrary = new Hashtable();
        demotivatorLibrary.Add("manacost", "0");
        demotivatorLibrary.Add("name", "Demotivator");
        demotivatorLibrary.Add("desc", "Makes an enemy unit to move in the opposite direction and attack its allies.");
        demotivatorLibrary.Add("libtype", "towers");
        demotivatorLibrary.Add("ptype", "free");
        // Like the radar, the plasma gun entry carries no bonus amount.
        // _increaseDamagePercent_plazma further down holds that number on its own.
        var plasmaGunShop = new Hashtable();
        plasmaGunShop.Add("lvlopen", "19");
        plasmaGunShop.Add("avaible", "0");
        plasmaGunShop.Add("pricecollect", "bowwinkiescollprice");
        plasmaGunShop.Add("pricereal", "bowwinkiesrealprice");
        plasmaGunShop.Add("cardlabel", "tower_plasmagun");
        plasmaGunShop.Add("type", "towers");
        plasmaGunShop.Add("pricetype", "credit");
        plasmaGunShop.Add("cost", "15000");
        plasmaGunShop.Add("cname", "Plasma gun");
        plasmaGunShop.Add("descr", "Damages enemies on three adjacent lanes and temporarily paralyze them.");
        plasmaGunShop.Add("t_adist", "всё поле");
        plasmaGunShop.Add("t_aarea", "");
        plasmaGunShop.Add("t_gdefence", "");
        plasmaGunShop.Add("t_adamage", "");
        plasmaGunShop.Add("t_charges", "");
        plasmaGunShop.Add("t_effect", "парализация");
        plasmaGunShop.Add("shoptype", "towers");
        var plasmaGunLibrary = new Hashtable();
        plasmaGunLibrary.Add("manacost", "0");
        plasmaGunLibrary.Add("name", "Plasma gun");
        plasmaGunLibrary.Add("desc", "Damages enemies on three adjacent lanes and temporarily paralyze them.");
        plasmaGunLibrary.Add("libtype", "towers");
        plasmaGunLibrary.Add("ptype", "paid");
        var trenchShop = new Hashtable();
        // The trench is the one tower-type card whose "shoptype" and "libtype" are both "gains".
        // Its "type" is still "towers", so code that picks a tab from "type" would file it under
        // towers.
        trenchShop.Add("lvlopen", "13");
        trenchShop.Add("avaible", "0");
        trenchShop.Add("pricecollect", "bowwinkiescollprice");
        trenchShop.Add("pricereal", "bowwinkiesrealprice");
        trenchShop.Add("cardlabel", "tower_trench");
        trenchShop.Add("type", "towers");
        trenchShop.Add("pricetype", "credit");
        trenchShop.Add("cost", "8000");
        trenchShop.Add("cname", "Trench");
        trenchShop.Add("descr", "Provides with extra protection when built around the towers.");
        trenchShop.Add("t_adist", "");
        trenchShop.Add("t_aarea", "");
        trenchShop.Add("t_gdefence", "");
        trenchShop.Add("t_adamage", "");
        trenchShop.Add("t_charges", "");
        trenchShop.Add("t_effect", "");
        trenchShop.Add("shoptype", "gains");
        var trenchLibrary = new Hashtable();
        trenchLibrary.Add("manacost", "0");
        trenchLibrary.Add("name", "Trench");
        trenchLibrary.Add("desc", "Provides with extra protection when built around the towers.");
        trenchLibrary.Add("libtype", "gains");
        trenchLibrary.Add("ptype", "paid");
        // Unit entries use "type" "units", "pricetype" "unit" and "shoptype" "army", while their
        // library entries use "libtype" "towers". A unit therefore shows in the shop's army tab
        // and in the library's towers tab.
        var infantrymanShop = new Hashtable();
        infantrymanShop.Add("lvlopen", "1");
        infantrymanShop.Add("avaible", "3");
        infantrymanShop.Add("pricecollect", "bowwinkiescollprice");
        infantrymanShop.Add("pricereal", "bowwinkiesrealprice");
        infantrymanShop.Add("cardlabel", "towernpc_infantryman");
        infantrymanShop.Add("type", "units");
        infantrymanShop.Add("pricetype", "unit");
        infantrymanShop.Add("cost", "800");
        infantrymanShop.Add("cname", "Infantry");
        infantrymanShop.Add("descr", "Brave soldiers that attack the enemy with their automatic weapons.");
        infantrymanShop.Add("t_adist", "3 кл.");
        infantrymanShop.Add("t_aarea", "");
        infantrymanShop.Add("t_gdefence", "");
        infantrymanShop.Add("t_adamage", "");
        infantrymanShop.Add("t_charges", "");
        infantrymanShop.Add("t_effect", "");
        infantrymanShop.Add("shoptype", "army");
        var infantrymanLibrary = new Hashtable();
        infantrymanLibrary.Add("manacost", "0");
        infantrymanLibrary.Add("name", "Infantry");
        infantrymanLibrary.Add("desc", "Brave soldiers that attack the enemy with their automatic weapons.");
        infantrymanLibrary.Add("libtype", "towers");
        infantrymanLibrary.Add("ptype", "free");
        var battleTankShop = new Hashtable();
        battleTankShop.Add("lvlopen", "7");
        battleTankShop.Add("avaible", "3");
        battleTankShop.Add("pricecollect", "bowwinkiescollprice");
        battleTankShop.Add("pricereal", "bowwinkiesrealprice");
        battleTankShop.Add("cardlabel", "towernpc_battletank");
        battleTankShop.Add("type", "units");
        battleTankShop.Add("pricetype", "unit");
        battleTankShop.Add("cost", "2500");
        battleTankShop.Add("cname", "Assault tank");
        battleTankShop.Add("descr", "Heavy armoured tank with a powerful cannon.");
        battleTankShop.Add("t_adist", "4 кл.");
        battleTankShop.Add("t_aarea", "");
        battleTankShop.Add("t_gdefence", "");
        battleTankShop.Add("t_adamage", "");
        battleTankShop.Add("t_charges", "");
        battleTankShop.Add("t_effect", "");
        battleTankShop.Add("shoptype", "army");
        var battleTankLibrary = new Hashtable();
        battleTankLibrary.Add("manacost", "0");
        battleTankLibrary.Add("name", "Assault tank");
        battleTankLibrary.Add("desc", "Heavy armoured tank with a powerful cannon.");
        battleTankLibrary.Add("libtype", "towers");
        battleTankLibrary.Add("ptype", "free");
        var lightTankShop = new Hashtable();
        // Opens at "5", the same level as the paratrooper below, and both start available at "3".
        lightTankShop.Add("lvlopen", "5");
        lightTankShop.Add("avaible", "3");
        lightTankShop.Add("pricecollect", "bowwinkiescollprice");
        lightTankShop.Add("pricereal", "bowwinkiesrealprice");
        lightTankShop.Add("cardlabel", "towernpc_lighttank");
        lightTankShop.Add("type", "units");
        lightTankShop.Add("pricetype", "unit");
        // The light tank is the only shop entry with a "price" key, here "770" beside its "cost"
        // of "1500". On any other card a lookup of "price" returns null.
        lightTankShop.Add("price", "770");
        lightTankShop.Add("cost", "1500");
        lightTankShop.Add("cname", "Light tank");
        lightTankShop.Add("descr", "Fast combat vehicle, armed with a quick-firing gun.");
        lightTankShop.Add("t_adist", "3 кл.");
        lightTankShop.Add("t_aarea", "");
        lightTankShop.Add("t_gdefence", "");
        lightTankShop.Add("t_adamage", "");
        lightTankShop.Add("t_charges", "");
        lightTankShop.Add("t_effect", "");
        lightTankShop.Add("shoptype", "army");
        var lightTankLibrary = new Hashtable();
        lightTankLibrary.Add("manacost", "0");
        lightTankLibrary.Add("name", "Light tank");
        lightTankLibrary.Add("desc", "Fast combat vehicle, armed with a quick-firing gun.");
        lightTankLibrary.Add("libtype", "towers");
        lightTankLibrary.Add("ptype", "free");
        var paratrooperShop = new Hashtable();
        paratrooperShop.Add("lvlopen", "5");
        paratrooperShop.Add("avaible", "3");
        paratrooperShop.Add("pricecollect", "bowwinkiescollprice");
        paratrooperShop.Add("pricereal", "bowwinkiesrealprice");
        paratrooperShop.Add("cardlabel", "towernpc_paratrooper");
        paratrooperShop.Add("type", "units");
        paratrooperShop.Add("pricetype", "unit");
        paratrooperShop.Add("cost", "1200");
        paratrooperShop.Add("cname", "Paratrooper");
        paratrooperShop.Add("descr", "Avoids the first enemy on its way. Armed with powerful robotic arms for melee combat.");
        paratrooperShop.Add("t_adist", "3 кл.");
        paratrooperShop.Add("t_aarea", "");
        paratrooperShop.Add("t_gdefence", "");
        paratrooperShop.Add("t_adamage", "");
        paratrooperShop.Add("t_charges", "");
        paratrooperShop.Add("t_effect", "");
        paratrooperShop.Add("shoptype", "army");
        var paratrooperLibrary = new Hashtable();
        paratrooperLibrary.Add("manacost", "0");
        paratrooperLibrary.Add("name", "Paratrooper");
        paratrooperLibrary.Add("desc", "Avoids the first enemy on its way. Armed with powerful robotic arms for melee combat.");
        paratrooperLibrary.Add("libtype", "towers");
        paratrooperLibrary.Add("ptype", "free");
        // The key and label say hedgehopper while the shown name is "Striker". Keys and display
        // names are independent, so a rename of the text leaves every lookup key unchanged.
        var hedgehopperShop = new Hashtable();
        hedgehopperShop.Add("lvlopen", "10");
        hedgehopperShop.Add("avaible", "3");
        hedgehopperShop.Add("pricecollect", "bowwinkiescollprice");
        hedgehopperShop.Add("pricereal", "bowwinkiesrealprice");
        hedgehopperShop.Add("cardlabel", "towernpc_hedgehopper");
        hedgehopperShop.Add("type", "units");
        hedgehopperShop.Add("pricetype", "unit");
        hedgehopperShop.Add("cost", "2000");
        hedgehopperShop.Add("cname", "Striker");
        hedgehopperShop.Add("descr", "Light combat droid that attacks the enemy with explosive charges. Uses a protective field.");
        hedgehopperShop.Add("t_adist", "3 кл.");
        hedgehopperShop.Add("t_aarea", "");
        hedgehopperShop.Add("t_gdefence", "");
        hedgehopperShop.Add("t_adamage", "");
        hedgehopperShop.Add("t_charges", "");
        hedgehopperShop.Add("t_effect", "");
        hedgehopperShop.Add("shoptype", "army");
        var hedgehopperLibrary = new Hashtable();
        hedgehopperLibrary.Add("manacost", "0");
        hedgehopperLibrary.Add("name", "Striker");
        hedgehopperLibrary.Add("desc", "Light combat droid that attacks the enemy with explosive charges. Uses a protective field.");
        hedgehopperLibrary.Add("libtype", "towers");
        hedgehopperLibrary.Add("ptype", "free");
        // "towernpc_flamethrowerman" is a unit, distinct from the "tower_flamethrower" tower,
        // though their shown names differ only by the word "tower". The prefix decides which
        // catalogue entry a label resolves to.
        var flamethrowermanShop = new Hashtable();
        flamethrowermanShop.Add("lvlopen", "13");
        flamethrowermanShop.Add("avaible", "3");
        flamethrowermanShop.Add("pricecollect", "bowwinkiescollprice");
        flamethrowermanShop.Add("pricereal", "bowwinkiesrealprice");
        flamethrowermanShop.Add("cardlabel", "towernpc_flamethrowerman");
        flamethrowermanShop.Add("type", "units");
        flamethrowermanShop.Add("pricetype", "unit");
        flamethrowermanShop.Add("cost", "3000");
        flamethrowermanShop.Add("cname", "Flamethrower");
        flamethrowermanShop.Add("descr", "Light combat droid armed with a flamethrower. It self-destructs upon destruction, damaging those around.");
        flamethrowermanShop.Add("t_adist", "");
        flamethrowermanShop.Add("t_aarea", "3x2");
        flamethrowermanShop.Add("t_gdefence", "");
        flamethrowermanShop.Add("t_adamage", "");
        flamethrowermanShop.Add("t_charges", "");
        flamethrowermanShop.Add("t_effect", "");
        flamethrowermanShop.Add("shoptype", "army");
        var flamethrowermanLibrary = new Hashtable();
        flamethrowermanLibrary.Add("manacost", "0");
        flamethrowermanLibrary.Add("name", "Flamethrower");
        flamethrowermanLibrary.Add("desc", "Light combat droid armed with a flamethrower. It self-destructs upon destruction, damaging those around.");
        flamethrowermanLibrary.Add("libtype", "towers");
        flamethrowermanLibrary.Add("ptype", "free");
        var droidHunterShop = new Hashtable();
        droidHunterShop.Add("lvlopen", "16");
        droidHunterShop.Add("avaible", "3");
        droidHunterShop.Add("pricecollect", "bowwinkiescollprice");
        droidHunterShop.Add("pricereal", "bowwinkiesrealprice");
        droidHunterShop.Add("cardlabel", "towernpc_droidhunter");
        droidHunterShop.Add("type", "units");
        droidHunterShop.Add("pricetype", "unit");
        droidHunterShop.Add("cost", "4500");
        droidHunterShop.Add("cname", "Droid hunter");
        droidHunterShop.Add("descr", "A robot that attacks the enemy using military engineered lasers.");
        droidHunterShop.Add("t_adist", "3 кл.");
        droidHunterShop.Add("t_aarea", "");
        droidHunterShop.Add("t_gdefence", "");
        droidHunterShop.Add("t_adamage", "");
        droidHunterShop.Add("t_charges", "");
        droidHunterShop.Add("t_effect", "");
        droidHunterShop.Add("shoptype", "army");
        var droidHunterLibrary = new Hashtable();
        droidHunterLibrary.Add("manacost", "0");
        droidHunterLibrary.Add("name", "Droid hunter");
        droidHunterLibrary.Add("desc", "A robot that attacks the enemy using military engineered lasers.");
        droidHunterLibrary.Add("libtype", "towers");
        droidHunterLibrary.Add("ptype", "free");
        var walkingTankShop = new Hashtable();
        // The walking tank opens at "30". Only the large destroyer, at "35", has a higher
        // "lvlopen" in the shop.
        walkingTankShop.Add("lvlopen", "30");
        walkingTankShop.Add("avaible", "3");
        walkingTankShop.Add("pricecollect", "bowwinkiescollprice");
        walkingTankShop.Add("pricereal", "bowwinkiesrealprice");
        walkingTankShop.Add("cardlabel", "towernpc_walkingtank");
        walkingTankShop.Add("type", "units");
        walkingTankShop.Add("pricetype", "unit");
        walkingTankShop.Add("cost", "20000");
        walkingTankShop.Add("cname", "Walking tank");
        walkingTankShop.Add("descr", "Might heavy combat droid that strafes the enemy with plasma discharges.");
        walkingTankShop.Add("t_adist", "4 кл.");
        walkingTankShop.Add("t_aarea", "");
        walkingTankShop.Add("t_gdefence", "");
        walkingTankShop.Add("t_adamage", "");
        walkingTankShop.Add("t_charges", "");
        walkingTankShop.Add("t_effect", "");
        walkingTankShop.Add("shoptype", "army");
        var walkingTankLibrary = new Hashtable();
        walkingTankLibrary.Add("manacost", "0");
        walkingTankLibrary.Add("name", "Walking tank");
        walkingTankLibrary.Add("desc", "Might heavy combat droid that strafes the enemy with plasma discharges.");
        walkingTankLibrary.Add("libtype", "towers");
        walkingTankLibrary.Add("ptype", "free");
        // The large destroyer has the highest "lvlopen" in the shop, "35", and the highest unit
        // cost, "25000".
        var bigDestroyerShop = new Hashtable();
        bigDestroyerShop.Add("lvlopen", "35");
        bigDestroyerShop.Add("avaible", "3");
        bigDestroyerShop.Add("pricecollect", "bowwinkiescollprice");
        bigDestroyerShop.Add("pricereal", "bowwinkiesrealprice");
        bigDestroyerShop.Add("cardlabel", "towernpc_bigdestroyer");
        bigDestroyerShop.Add("type", "units");
        bigDestroyerShop.Add("pricetype", "unit");
        bigDestroyerShop.Add("cost", "25000");
        bigDestroyerShop.Add("cname", "Large destroyer");
        bigDestroyerShop.Add("descr", "Elite robo-fighter. Burns the enemies with fire rockets and flamethrowers.");
        bigDestroyerShop.Add("t_adist", "4 кл.");
        bigDestroyerShop.Add("t_aarea", "");
        bigDestroyerShop.Add("t_gdefence", "");
        bigDestroyerShop.Add("t_adamage", "");
        bigDestroyerShop.Add("t_charges", "");
        bigDestroyerShop.Add("t_effect", "");
        bigDestroyerShop.Add("shoptype", "army");
        var bigDestroyerLibrary = new Hashtable();
        bigDestroyerLibrary.Add("manacost", "0");
        bigDestroyerLibrary.Add("name", "Large destroyer");
        bigDestroyerLibrary.Add("desc", "Elite robo-fighter. Burns the enemies with fire rockets and flamethrowers.");
        bigDestroyerLibrary.Add("libtype", "towers");
        bigDestroyerLibrary.Add("ptype", "free");
        // Every spell entry sets "damagemin" "100" and "damagemax" "110" as strings, so a damage
        // range has to be parsed from both before any roll or comparison.
        var plasmaBeamShop = new Hashtable();
        plasmaBeamShop.Add("lvlopen", "3");
        plasmaBeamShop.Add("avaible", "1");
        plasmaBeamShop.Add("pricecollect", "bowwinkiescollprice");
        plasmaBeamShop.Add("pricereal", "bowwinkiesrealprice");
        plasmaBeamShop.Add("cardlabel", "spell_plasmabeam");
        plasmaBeamShop.Add("type", "spells");
        plasmaBeamShop.Add("pricetype", "credit");
        plasmaBeamShop.Add("cost", "20");
        plasmaBeamShop.Add("damagemin", "100");
        plasmaBeamShop.Add("damagemax", "110");
        plasmaBeamShop.Add("cname", "Plasma beam");
        plasmaBeamShop.Add("descr", "Causes heavy damage to every enemy within a single cell.");
        plasmaBeamShop.Add("t_adist", "");
        plasmaBeamShop.Add("t_aarea", "1x1");
        plasmaBeamShop.Add("t_gdefence", "");
        plasmaBeamShop.Add("t_adamage", "");
        plasmaBeamShop.Add("t_charges", "");
        plasmaBeamShop.Add("t_effect", "");
        plasmaBeamShop.Add("shoptype", "spells");
        var plasmaBeamLibrary = new Hashtable();
        plasmaBeamLibrary.Add("manacost", "0");
        plasmaBeamLibrary.Add("name", "Plasma beam");
        plasmaBeamLibrary.Add("desc", "Causes heavy damage to every enemy within a single cell.");
        plasmaBeamLibrary.Add("libtype", "spells");
        plasmaBeamLibrary.Add("ptype", "free");
        // Poison gas opens at "14", starts at availability "0" and costs "8000" credits.
        var poisonGasShop = new Hashtable();
        poisonGasShop.Add("lvlopen", "14");
        poisonGasShop.Add("avaible", "0");
        poisonGasShop.Add("pricecollect", "bowwinkiescollprice");
        poisonGasShop.Add("pricereal", "bowwinkiesrealprice");
        poisonGasShop.Add("cardlabel", "spell_poisongas");
        poisonGasShop.Add("type", "spells");
        poisonGasShop.Add("pricetype", "credit");
        poisonGasShop.Add("cost", "8000");
        poisonGasShop.Add("damagemin", "100");
        poisonGasShop.Add("damagemax", "110");
        // Poison gas is the only card with both "duration" and "pausebetweendamage". These values
        // are strings and must be parsed as floats.
        poisonGasShop.Add("duration", "8.0");
        poisonGasShop.Add("pausebetweendamage", "2.0");
        poisonGasShop.Add("cname", "Poison gas");
        poisonGasShop.Add("descr", "Deals damage to the enemy troops while they are inside of the poisonous cloud.");
        poisonGasShop.Add("t_adist", "");
        poisonGasShop.Add("t_aarea", "3x3");
        poisonGasShop.Add("t_gdefence", "");
        poisonGasShop.Add("t_adamage", "");
        poisonGasShop.Add("t_charges", "");
        poisonGasShop.Add("t_effect", "отравление");
        poisonGasShop.Add("shoptype", "spells");
        var poisonGasLibrary = new Hashtable();
        poisonGasLibrary.Add("manacost", "0");
        poisonGasLibrary.Add("name", "Poison gas");
        poisonGasLibrary.Add("desc", "Deals damage to the enemy troops while they are inside of the poisonous cloud.");
        poisonGasLibrary.Add("libtype", "spells");
        poisonGasLibrary.Add("ptype", "paid");
        // Napalm covers "1x9", the longest area string among the spells. It starts at availability
        // "0", with library "ptype" "paid".
        var napalmShop = new Hashtable();
        napalmShop.Add("lvlopen", "8");
        napalmShop.Add("avaible", "0");
        napalmShop.Add("pricecollect", "bowwinkiescollprice");
        napalmShop.Add("pricereal", "bowwinkiesrealprice");
        napalmShop.Add("cardlabel", "spell_napalm");
        napalmShop.Add("type", "spells");
        napalmShop.Add("pricetype", "credit");
        napalmShop.Add("cost", "4500");
        napalmShop.Add("damagemin", "100");
        napalmShop.Add("damagemax", "110");
        napalmShop.Add("cname", "Napalm");
        napalmShop.Add("descr", "A wall of flames that burns the enemy troops on the lane.");
        napalmShop.Add("t_adist", "");
        napalmShop.Add("t_aarea", "1x9");
        napalmShop.Add("t_gdefence", "");
        napalmShop.Add("t_adamage", "");
        napalmShop.Add("t_charges", "");
        napalmShop.Add("t_effect", "");
        napalmShop.Add("shoptype", "spells");
        var napalmLibrary = new Hashtable();
        napalmLibrary.Add("manacost", "0");
        napalmLibrary.Add("name", "Napalm");
        napalmLibrary.Add("desc", "A wall of flames that burns the enemy troops on the lane.");
        napalmLibrary.Add("libtype", "spells");
        napalmLibrary.Add("ptype", "paid");
        // Bombing opens at "20", the highest "lvlopen" among the spells except the nuclear
        // explosion, at "25".
        var bombingShop = new Hashtable();
        bombingShop.Add("lvlopen", "20");
        bombingShop.Add("avaible", "0");
        bombingShop.Add("pricecollect", "bowwinkiescollprice");
        bombingShop.Add("pricereal", "bowwinkiesrealprice");
        bombingShop.Add("cardlabel", "spell_bombing");
        bombingShop.Add("type", "spells");
        bombingShop.Add("pricetype", "credit");
        bombingShop.Add("cost", "15000");
        bombingShop.Add("damagemin", "100");
        bombingShop.Add("damagemax", "110");
        bombingShop.Add("cname", "Bombing");
        bombingShop.Add("descr", "Throws a powerful bomb attack over the enemies in a 5x2 area.");
        bombingShop.Add("t_adist", "");
        bombingShop.Add("t_aarea", "5x2");
        bombingShop.Add("t_gdefence", "");
        bombingShop.Add("t_adamage", "");
        bombingShop.Add("t_charges", "");
        bombingShop.Add("t_effect", "");
        bombingShop.Add("shoptype", "spells");
        var bombingLibrary = new Hashtable();
        bombingLibrary.Add("manacost", "0");
        bombingLibrary.Add("name", "Bombing");
        bombingLibrary.Add("desc", "Throws a powerful bomb attack over the enemies in a 5x2 area.");
        bombingLibrary.Add("libtype", "spells");
        bombingLibrary.Add("ptype", "paid");
        var nuclearExplosionShop = new Hashtable();
        nuclearExplosionShop.Add("lvlopen", "25");
        nuclearExplosionShop.Add("avaible", "0");
        nuclearExplosionShop.Add("pricecollect", "bowwinkiescollprice");
        nuclearExplosionShop.Add("pricereal", "bowwinkiesrealprice");
        nuclearExplosionShop.Add("cardlabel", "spell_nuclearexplosion");
        nuclearExplosionShop.Add("type", "spells");
        nuclearExplosionShop.Add("pricetype", "credit");
        nuclearExplosionShop.Add("cost", "12000");
        nuclearExplosionShop.Add("damagemin", "100");
        nuclearExplosionShop.Add("damagemax", "110");
        // The nuclear explosion sets "duration" but not "pausebetweendamage", so a read of the
        // pause key on this entry returns null while the same read on poison gas returns "2.0".
        nuclearExplosionShop.Add("duration", "8.0");
        nuclearExplosionShop.Add("cname", "Nuclear explosion");
        nuclearExplosionShop.Add("descr", "Inflicts fatal damage to almost every enemy on the battlefield! The ground zero will be temporarily unavailable for tower construction.");
        nuclearExplosionShop.Add("t_adist", "");
        nuclearExplosionShop.Add("t_aarea", "2x2");
        nuclearExplosionShop.Add("t_gdefence", "");
        nuclearExplosionShop.Add("t_adamage", "");
        nuclearExplosionShop.Add("t_charges", "");
        nuclearExplosionShop.Add("t_effect", "");
        nuclearExplosionShop.Add("shoptype", "spells");
        var nuclearExplosionLibrary = new Hashtable();
        nuclearExplosionLibrary.Add("manacost", "0");
        nuclearExplosionLibrary.Add("name", "Nuclear explosion");
        nuclearExplosionLibrary.Add("desc", "Inflicts fatal damage to almost every enemy on the battlefield! The ground zero will be temporarily unavailable for tower construction.");
        nuclearExplosionLibrary.Add("libtype", "spells");
        nuclearExplosionLibrary.Add("ptype", "paid");
        // Trap entries use "type" "towers", "pricetype" "unit", "shoptype" "traps" and library
        // "libtype" "traps", and each starts available at "3".
        var emittingDotShop = new Hashtable();
        emittingDotShop.Add("lvlopen", "9");
        emittingDotShop.Add("avaible", "3");
        emittingDotShop.Add("pricecollect", "bowwinkiescollprice");
        emittingDotShop.Add("pricereal", "bowwinkiesrealprice");
        emittingDotShop.Add("cardlabel", "trap_emittingdot");
        emittingDotShop.Add("type", "towers");
        emittingDotShop.Add("pricetype", "unit");
        emittingDotShop.Add("cost", "100");
        emittingDotShop.Add("cname", "Emitter");
        emittingDotShop.Add("descr", "Disorients the enemy and forces it to go to the adjacent lane.");
        emittingDotShop.Add("t_adist", "3 кл.");
        emittingDotShop.Add("t_aarea", "");
        emittingDotShop.Add("t_gdefence", "");
        emittingDotShop.Add("t_adamage", "");
        emittingDotShop.Add("t_charges", "");
        emittingDotShop.Add("t_effect", "испуг");
        emittingDotShop.Add("shoptype", "traps");
        var emittingDotLibrary = new Hashtable();
        emittingDotLibrary.Add("manacost", "0");
        emittingDotLibrary.Add("name", "Emitter");
        emittingDotLibrary.Add("desc", "Disorients the enemy and forces it to go to the adjacent lane.");
        emittingDotLibrary.Add("libtype", "traps");
        emittingDotLibrary.Add("ptype", "free");
        var hedgehogShop = new Hashtable();
        hedgehogShop.Add("lvlopen", "8");
        hedgehogShop.Add("avaible", "3");
        hedgehogShop.Add("pricecollect", "bowwinkiescollprice");
        hedgehogShop.Add("pricereal", "bowwinkiesrealprice");
        hedgehogShop.Add("cardlabel", "trap_hedgehog");
        hedgehogShop.Add("type", "towers");
        hedgehogShop.Add("pricetype", "unit");
        hedgehogShop.Add("cost", "70");
        hedgehogShop.Add("cname", "Hedgehog");
        hedgehogShop.Add("descr", "Inflicts damage to enemy force with electrical arcs.");
        hedgehogShop.Add("t_adist", "");
        hedgehogShop.Add("t_aarea", "");
        hedgehogShop.Add("t_gdefence", "");
        hedgehogShop.Add("t_adamage", "");
        hedgehogShop.Add("t_charges", "");
        hedgehogShop.Add("t_effect", "");
        hedgehogShop.Add("shoptype", "traps");
        var hedgehogLibrary = new Hashtable();
        hedgehogLibrary.Add("manacost", "0");
        hedgehogLibrary.Add("name", "Hedgehog");
        hedgehogLibrary.Add("desc", "Inflicts damage to enemy force with electrical arcs.");
        hedgehogLibrary.Add("libtype", "traps");
        hedgehogLibrary.Add("ptype", "free");
        // The key and label say mine while the shown name is "Dynamite", and the neutron mine
        // below is keyed "trap_nitrogenbomb". Lookups always go by the key, never by the shown
        // name.
        var mineShop = new Hashtable();
        mineShop.Add("lvlopen", "18");
        mineShop.Add("avaible", "3");
        mineShop.Add("pricecollect", "bowwinkiescollprice");
        mineShop.Add("pricereal", "bowwinkiesrealprice");
        mineShop.Add("cardlabel", "trap_mine");
        mineShop.Add("type", "towers");
        mineShop.Add("pricetype", "unit");
        mineShop.Add("cost", "100");
        mineShop.Add("cname", "Dynamite");
        mineShop.Add("descr", "Explodes short after placing it on the battlefield and deals damage to the enemy.");
        mineShop.Add("t_adist", "");
        mineShop.Add("t_aarea", "");
        mineShop.Add("t_gdefence", "");
        mineShop.Add("t_adamage", "");
        mineShop.Add("t_charges", "");
        mineShop.Add("t_effect", "");
        mineShop.Add("shoptype", "traps");
        var mineLibrary = new Hashtable();
        mineLibrary.Add("manacost", "0");
        mineLibrary.Add("name", "Dynamite");
        mineLibrary.Add("desc", "Explodes short after placing it on the battlefield and deals damage to the enemy.");
        mineLibrary.Add("libtype", "traps");
        mineLibrary.Add("ptype", "free");
        // The tripwire is the cheapest trap, at "50". It is also the only trap given a starting
        // stock, 5, in _system_RESOURCES_UNITS further down.
        var mineStretchingShop = new Hashtable();
        mineStretchingShop.Add("lvlopen", "4");
        mineStretchingShop.Add("avaible", "3");
        mineStretchingShop.Add("pricecollect", "bowwinkiescollprice");
        mineStretchingShop.Add("pricereal", "bowwinkiesrealprice");
        mineStretchingShop.Add("cardlabel", "trap_minestretching");
        mineStretchingShop.Add("type", "towers");
        mineStretchingShop.Add("pricetype", "unit");
        mineStretchingShop.Add("cost", "50");
        mineStretchingShop.Add("cname", "Tripwire");
        mineStretchingShop.Add("descr", "Explodes on contact with the enemy. Needs time to activate.");
        mineStretchingShop.Add("t_adist", "");
        mineStretchingShop.Add("t_aarea", "");
        mineStretchingShop.Add("t_gdefence", "");
        mineStretchingShop.Add("t_adamage", "");
        mineStretchingShop.Add("t_charges", "");
        mineStretchingShop.Add("t_effect", "");
        mineStretchingShop.Add("shoptype", "traps");
        var mineStretchingLibrary = new Hashtable();
        mineStretchingLibrary.Add("manacost", "0");
        mineStretchingLibrary.Add("name", "Tripwire");
        mineStretchingLibrary.Add("desc", "Explodes on contact with the enemy. Needs time to activate.");
        mineStretchingLibrary.Add("libtype", "traps");
        mineStretchingLibrary.Add("ptype", "free");
        var nitrogenBombShop = new Hashtable();
        nitrogenBombShop.Add("lvlopen", "19");
        nitrogenBombShop.Add("avaible", "3");
        nitrogenBombShop.Add("pricecollect", "bowwinkiescollprice");
        nitrogenBombShop.Add("pricereal", "bowwinkiesrealprice");
        nitrogenBombShop.Add("cardlabel", "trap_nitrogenbomb");
        nitrogenBombShop.Add("type", "towers");
        nitrogenBombShop.Add("pricetype", "unit");
        nitrogenBombShop.Add("cost", "150");
        nitrogenBombShop.Add("cname", "Neutron mine");
        nitrogenBombShop.Add("descr", "Freezes and damages the enemy. Needs time to activate.");
        nitrogenBombShop.Add("t_adist", "");
        nitrogenBombShop.Add("t_aarea", "");
        nitrogenBombShop.Add("t_gdefence", "");
        nitrogenBombShop.Add("t_adamage", "");
        nitrogenBombShop.Add("t_charges", "");
        nitrogenBombShop.Add("t_effect", "заморозка");
        nitrogenBombShop.Add("shoptype", "traps");
        var nitrogenBombLibrary = new Hashtable();
        nitrogenBombLibrary.Add("manacost", "0");
        nitrogenBombLibrary.Add("name", "Neutron mine");
        nitrogenBombLibrary.Add("desc", "Freezes and damages the enemy. Needs time to activate.");
        nitrogenBombLibrary.Add("libtype", "traps");
        nitrogenBombLibrary.Add("ptype", "free");
        // The plasma reactor is the most expensive trap, at "200", and opens at "17".
        var plasmaReactorShop = new Hashtable();
        plasmaReactorShop.Add("lvlopen", "17");
        plasmaReactorShop.Add("avaible", "3");
        plasmaReactorShop.Add("pricecollect", "bowwinkiescollprice");
        plasmaReactorShop.Add("pricereal", "bowwinkiesrealprice");
        plasmaReactorShop.Add("cardlabel", "trap_plasmareactor");
        plasmaReactorShop.Add("type", "towers");
        plasmaReactorShop.Add("pricetype", "unit");
        plasmaReactorShop.Add("cost", "200");
        plasmaReactorShop.Add("cname", "Plasma reactor");
        plasmaReactorShop.Add("descr", "Explodes after placing it on the battlefield and paralyzes every enemy unit.");
        plasmaReactorShop.Add("t_adist", "всё поле");
        plasmaReactorShop.Add("t_aarea", "");
        plasmaReactorShop.Add("t_gdefence", "");
        plasmaReactorShop.Add("t_adamage", "");
        plasmaReactorShop.Add("t_charges", "");
        plasmaReactorShop.Add("t_effect", "парализация");
        plasmaReactorShop.Add("shoptype", "traps");
        var plasmaReactorLibrary = new Hashtable();
        plasmaReactorLibrary.Add("manacost", "0");
        plasmaReactorLibrary.Add("name", "Plasma reactor");
        plasmaReactorLibrary.Add("desc", "Explodes after placing it on the battlefield and paralyzes every enemy unit.");
        plasmaReactorLibrary.Add("libtype", "traps");
        plasmaReactorLibrary.Add("ptype", "free");
        // Enemy entries have library fields only and no shop entry. They are keyed by bare unit
        // names such as "infantrymantraining", while the "towernpc_" forms of the two training
        // units appear only in the name, stock and icon tables further down.
        var enemyInfantrymanTraining = new Hashtable();
        enemyInfantrymanTraining.Add("manacost", "0");
        enemyInfantrymanTraining.Add("name", "Training target");
        enemyInfantrymanTraining.Add("desc", "Enemy soldiers that attack you with their automatic weapons.");
        enemyInfantrymanTraining.Add("libtype", "enemies");
        enemyInfantrymanTraining.Add("ptype", "free");
        var enemyLightTankTraining = new Hashtable();
        enemyLightTankTraining.Add("manacost", "0");
        enemyLightTankTraining.Add("name", "Training tank");
        enemyLightTankTraining.Add("desc", "Fast training vehicle, armed with a quick-firing gun.");
        enemyLightTankTraining.Add("libtype", "enemies");
        enemyLightTankTraining.Add("ptype", "free");
        // The enemy infantry keeps its own description, which differs from the player unit's,
        // while the enemy light tank reuses the player light tank's text word for word.
        var enemyInfantryman = new Hashtable();
        enemyInfantryman.Add("manacost", "0");
        enemyInfantryman.Add("name", "Infantry");
        enemyInfantryman.Add("desc", "Enemy soldiers that attack you with their automatic weapons.");
        enemyInfantryman.Add("libtype", "enemies");
        enemyInfantryman.Add("ptype", "free");
        var enemyLightTank = new Hashtable();
        enemyLightTank.Add("manacost", "0");
        enemyLightTank.Add("name", "Light tank");
        enemyLightTank.Add("desc", "Fast combat vehicle, armed with a quick-firing gun.");
        enemyLightTank.Add("libtype", "enemies");
        enemyLightTank.Add("ptype", "free");
        var enemyParatrooper = new Hashtable();
        enemyParatrooper.Add("manacost", "0");
        enemyParatrooper.Add("name", "Paratrooper");
        enemyParatrooper.Add("desc", "Avoids the first enemy on its way. Armed with powerful robotic arms for melee combat.");
        enemyParatrooper.Add("libtype", "enemies");
        enemyParatrooper.Add("ptype", "free");
        var enemyBattleTank = new Hashtable();
        enemyBattleTank.Add("manacost", "0");
        enemyBattleTank.Add("name", "Assault tank");
        enemyBattleTank.Add("desc", "Heavy armoured tank with a powerful cannon.");
        enemyBattleTank.Add("libtype", "enemies");
        enemyBattleTank.Add("ptype", "free");
        var enemyHedgehopper = new Hashtable();
        enemyHedgehopper.Add("manacost", "0");
        enemyHedgehopper.Add("name", "Striker");
        enemyHedgehopper.Add("desc", "Light combat droid that attacks the enemy with explosive charges. Uses a protective field.");
        enemyHedgehopper.Add("libtype", "enemies");
        enemyHedgehopper.Add("ptype", "free");
        var enemyFlamethrowerman = new Hashtable();
        enemyFlamethrowerman.Add("manacost", "0");
        enemyFlamethrowerman.Add("name", "Flamethrower");
        enemyFlamethrowerman.Add("desc", "Light combat droid armed with a flamethrower. It self-destructs upon destruction, damaging those around.");
        enemyFlamethrowerman.Add("libtype", "enemies");
        enemyFlamethrowerman.Add("ptype", "free");
        var enemyDroidHunter = new Hashtable();
        enemyDroidHunter.Add("manacost", "0");
        enemyDroidHunter.Add("name", "Droid hunter");
        enemyDroidHunter.Add("desc", "A robot that attacks the enemy using military engineered lasers.");
        enemyDroidHunter.Add("libtype", "enemies");
        enemyDroidHunter.Add("ptype", "free");
        var enemyWalkingTank = new Hashtable();
        enemyWalkingTank.Add("manacost", "0");
        enemyWalkingTank.Add("name", "Walking tank");
        enemyWalkingTank.Add("desc", "Might heavy combat droid that strafes the enemy with plasma discharges.");
        enemyWalkingTank.Add("libtype", "enemies");
        enemyWalkingTank.Add("ptype", "free");
        var enemyBigDestroyer = new Hashtable();
        enemyBigDestroyer.Add("manacost", "0");
        enemyBigDestroyer.Add("name", "Large destroyer");
        enemyBigDestroyer.Add("desc", "Elite robo-fighter. Burns the enemies with fire rockets and flamethrowers.");
        enemyBigDestroyer.Add("libtype", "enemies");
        enemyBigDestroyer.Add("ptype", "free");
        // Encyclopedia catalogue. The player cards use the same cardlabel keys as the shop, while
        // enemy cards use bare unit names such as "infantryman". The same unit can therefore have
        // two entries, one with libtype "towers" and one with libtype "enemies".
        _fullCardsMapForLibrary = new Hashtable(new Boo.Lang.Hash { 
            { "managenerator", manageneratorLibrary }, { "tower_lasergun", laserGunLibrary }, { "tower_machinegun", machineGunLibrary }, { "tower_radar", radarLibrary }, { "tower_earthenbunker", earthenBunkerLibrary }, { "tower_flamethrower", flamethrowerTowerLibrary }, { "tower_concretebunker", concreteBunkerLibrary }, { "tower_missiletower", missileTowerLibrary }, { "tower_fortifiedbunker", fortifiedBunkerLibrary }, { "tower_bigobstacle", bigObstacleLibrary }, { "tower_demotivator", demotivatorLibrary }, { "tower_plasmagun", plasmaGunLibrary }, { "tower_trench", trenchLibrary }, 
            { "towernpc_infantryman", infantrymanLibrary }, { "towernpc_lighttank", lightTankLibrary }, { "towernpc_paratrooper", paratrooperLibrary }, { "towernpc_battletank", battleTankLibrary }, { "towernpc_hedgehopper", hedgehopperLibrary }, { "towernpc_flamethrowerman", flamethrowermanLibrary }, { "towernpc_droidhunter", droidHunterLibrary }, { "towernpc_walkingtank", walkingTankLibrary }, { "towernpc_bigdestroyer", bigDestroyerLibrary }, 
            { "spell_plasmabeam", plasmaBeamLibrary }, { "spell_napalm", napalmLibrary }, { "spell_poisongas", poisonGasLibrary }, { "spell_bombing", bombingLibrary }, { "spell_nuclearexplosion", nuclearExplosionLibrary }, 
            { "trap_minestretching", mineStretchingLibrary }, { "trap_hedgehog", hedgehogLibrary }, { "trap_emittingdot", emittingDotLibrary }, { "trap_plasmareactor", plasmaReactorLibrary }, { "trap_mine", mineLibrary }, { "trap_nitrogenbomb", nitrogenBombLibrary }, 
            { "infantrymantraining", enemyInfantrymanTraining }, { "lighttanktraining", enemyLightTankTraining }, { "infantryman", enemyInfantryman }, { "lighttank", enemyLightTank }, { "paratrooper", enemyParatrooper }, { "battletank", enemyBattleTank }, { "hedgehopper", enemyHedgehopper }, { "flamethrowerman", enemyFlamethrowerman }, { "droidhunter", enemyDroidHunter }, { "walkingtank", enemyWalkingTank }, { "bigdestroyer", enemyBigDestroyer }
             }
         );
        // Both start empty, unlike the shop and library catalogues that are filled from the
        // entries built above.
        _fullCardsPackMapForShop = new Hashtable();
        _fullCardsMap_arr = new Array();
        // Shop catalogue, keyed by cardlabel. Its keys match those of the library catalogue for
        // the same card, so a card added here needs a matching library entry. All values are
        // strings, including "cost", "lvlopen" and "avaible", so callers must parse them before
        // doing arithmetic.
        _fullCardsMap = new Hashtable(new Boo.Lang.Hash { { "managenerator", manageneratorShop }, { "tower_lasergun", laserGunShop }, { "tower_machinegun", machineGunShop }, { "tower_flamethrower", flamethrowerTowerShop }, { "tower_concretebunker", concreteBunkerShop }, { "tower_earthenbunker", earthenBunkerShop }, { "tower_bigobstacle", bigObstacleShop }, { "tower_fortifiedbunker", fortifiedBunkerShop }, { "tower_plasmagun", plasmaGunShop }, { "tower_trench", trenchShop }, { "tower_demotivator", demotivatorShop }, { "tower_missiletower", missileTowerShop }, { "tower_radar", radarShop }, { "towernpc_infantryman", infantrymanShop }, { "towernpc_battletank", battleTankShop }, { "towernpc_lighttank", lightTankShop }, { "towernpc_paratrooper", paratrooperShop }, { "towernpc_hedgehopper", hedgehopperShop }, { "towernpc_flamethrowerman", flamethrowermanShop }, { "towernpc_droidhunter", droidHunterShop }, { "towernpc_bigdestroyer", bigDestroyerShop }, { "towernpc_walkingtank", walkingTankShop }, 
            { "spell_plasmabeam", plasmaBeamShop }, { "spell_poisongas", poisonGasShop }, { "spell_napalm", napalmShop }, { "spell_bombing", bombingShop }, { "spell_nuclearexplosion", nuclearExplosionShop }, { "trap_emittingdot", emittingDotShop }, { "trap_hedgehog", hedgehogShop }, { "trap_mine", mineShop }, { "trap_minestretching", mineStretchingShop }, { "trap_nitrogenbomb", nitrogenBombShop }, { "trap_plasmareactor", plasmaReactorShop }
         });
        // Only the units listed here count as repairable. Any other key, such as infantry or the
        // light tank, is absent, so its lookup yields null rather than false.
        _isCardCanBeRepaired = new Hashtable(new Boo.Lang.Hash { { "unit_droidhunter", true }, { "unit_battletank", true }, { "unit_flamethrowerman", true }, { "unit_hedgehopper", true }, { "unit_paratrooper", true }, { "unit_walkingtank", true }, { "unit_bigdestroyer", true }, { "towernpc_droidhunter", true }, { "towernpc_battletank", true }, { "towernpc_flamethrowerman", true }, { "towernpc_hedgehopper", true }, { "towernpc_paratrooper", true }, { "towernpc_walkingtank", true }, { "towernpc_bigdestroyer", true } });
        // Each unit appears here twice, once with the "unit_" prefix and once as a bare name, and
        // both forms map to the same "towernpc_" label. Either spelling can therefore be looked
        // up.
        _getUserUnitNameByUnitPveName_hash = new Hashtable(new Boo.Lang.Hash { 
            { "unit_infantrymantraining", "towernpc_infantrymantraining" }, { "unit_lighttanktraining", "towernpc_lighttanktraining" }, { "unit_infantryman", "towernpc_infantryman" }, { "unit_battletank", "towernpc_battletank" }, { "unit_bigdestroyer", "towernpc_bigdestroyer" }, { "unit_droidhunter", "towernpc_droidhunter" }, { "unit_flamethrowerman", "towernpc_flamethrowerman" }, { "unit_hedgehopper", "towernpc_hedgehopper" }, { "unit_lighttank", "towernpc_lighttank" }, { "unit_paratrooper", "towernpc_paratrooper" }, { "unit_walkingtank", "towernpc_walkingtank" }, 
            { "infantrymantraining", "towernpc_infantrymantraining" }, { "lighttanktraining", "towernpc_lighttanktraining" }, { "infantryman", "towernpc_infantryman" }, { "battletank", "towernpc_battletank" }, { "bigdestroyer", "towernpc_bigdestroyer" }, { "droidhunter", "towernpc_droidhunter" }, { "flamethrowerman", "towernpc_flamethrowerman" }, { "hedgehopper", "towernpc_hedgehopper" }, { "lighttank", "towernpc_lighttank" }, { "paratrooper", "towernpc_paratrooper" }, { "walkingtank", "towernpc_walkingtank" }
         });
        // The reverse map sends both the "towernpc_" name and the bare name to "unit_". For bare
        // names it is not the inverse of the map above, so a round trip through both maps does not
        // return the original string.
        _getUserUnitNameByUnitPveName_hash_back = new Hashtable(new Boo.Lang.Hash { 
            { "towernpc_infantrymantraining", "unit_infantrymantraining" }, { "towernpc_lighttanktraining", "unit_lighttanktraining" }, { "towernpc_infantryman", "unit_infantryman" }, { "towernpc_battletank", "unit_battletank" }, { "towernpc_bigdestroyer", "unit_bigdestroyer" }, { "towernpc_droidhunter", "unit_droidhunter" }, { "towernpc_flamethrowerman", "unit_flamethrowerman" }, { "towernpc_hedgehopper", "unit_hedgehopper" }, { "towernpc_lighttank", "unit_lighttank" }, { "towernpc_paratrooper", "unit_paratrooper" }, { "towernpc_walkingtank", "unit_walkingtank" }, 
            { "infantrymantraining", "unit_infantrymantraining" }, { "lighttanktraining", "unit_lighttanktraining" }, { "infantryman", "unit_infantryman" }, { "battletank", "unit_battletank" }, { "bigdestroyer", "unit_bigdestroyer" }, { "droidhunter", "unit_droidhunter" }, { "flamethrowerman", "unit_flamethrowerman" }, { "hedgehopper", "unit_hedgehopper" }, { "lighttank", "unit_lighttank" }, { "paratrooper", "unit_paratrooper" }, { "walkingtank", "unit_walkingtank" }
         });
        // Starting stock counts per unit or trap, stored as ints, unlike the string values of the
        // availability table. The training units start at 555, infantry at 5, light tanks at 3 and
        // tripwires at 5. Every other entry starts at 0.
        _system_RESOURCES_UNITS = new Hashtable(new Boo.Lang.Hash { 
            { "towernpc_infantrymantraining", 555 }, { "towernpc_lighttanktraining", 555 }, { "towernpc_infantryman", 5 }, { "towernpc_battletank", 0 }, { "towernpc_bigdestroyer", 0 }, { "towernpc_droidhunter", 0 }, { "towernpc_flamethrowerman", 0 }, { "towernpc_hedgehopper", 0 }, { "towernpc_lighttank", 3 }, { "towernpc_paratrooper", 0 }, { "towernpc_walkingtank", 0 }, { "trap_emittingdot", 0 }, { "trap_hedgehog", 0 }, { "trap_mine", 0 }, { "trap_minestretching", 5 }, { "trap_nitrogenbomb", 0 }, 
            { "trap_plasmareactor", 0 }
         });
        // Starting availability per cardlabel, stored as strings. It holds the same values as each
        // shop entry's "avaible" field ("0", "1" or "3"), so the two must be kept in step when a
        // card's state changes.
        _system_AVAIBLE_CARDS = new Hashtable(new Boo.Lang.Hash { 
            { "managenerator", "1" }, { "tower_lasergun", "1" }, { "tower_machinegun", "1" }, { "tower_flamethrower", "0" }, { "tower_concretebunker", "1" }, { "tower_earthenbunker", "1" }, { "tower_bigobstacle", "1" }, { "tower_fortifiedbunker", "0" }, { "tower_plasmagun", "0" }, { "tower_trench", "0" }, { "tower_demotivator", "1" }, { "tower_missiletower", "0" }, { "tower_radar", "0" }, { "towernpc_infantryman", "3" }, { "towernpc_battletank", "3" }, 
            { "towernpc_bigdestroyer", "3" }, { "towernpc_droidhunter", "3" }, { "towernpc_flamethrowerman", "3" }, { "towernpc_hedgehopper", "3" }, { "towernpc_lighttank", "3" }, { "towernpc_paratrooper", "3" }, { "towernpc_walkingtank", "3" }, { "trap_minestretching", "3" }, { "trap_emittingdot", "3" }, { "trap_hedgehog", "3" }, { "trap_mine", "3" }, 
            { "trap_nitrogenbomb", "3" }, { "trap_plasmareactor", "3" }, { "spell_plasmabeam", "1" }, { "spell_poisongas", "0" }, { "spell_napalm", "0" }, { "spell_bombing", "0" }, { "spell_nuclearexplosion", "0" }
         });
        // Icon names keyed by card. This includes "_newyear" variants that are not in the shop or
        // library catalogues, so an icon lookup can succeed for a card those catalogues cannot
        // resolve.
        _system_RESOURCES_change_icons = new Hashtable(new Boo.Lang.Hash { 
            { "towernpc_infantrymantraining", "npc_icons_towernpc_infantryman" }, { "towernpc_lighttanktraining", "npc_icons_towernpc_lighttank" }, { "towernpc_infantryman", "npc_icons_towernpc_infantryman" }, { "towernpc_battletank", "npc_icons_towernpc_battletank" }, { "towernpc_battletank_newyear", "npc_icons_towernpc_battletank_newyear" }, { "towernpc_bigdestroyer", "npc_icons_towernpc_bigdestroyer" }, { "towernpc_droidhunter", "npc_icons_towernpc_droidhunter" }, { "towernpc_flamethrowerman", "npc_icons_towernpc_flamethrowerman" }, { "towernpc_hedgehopper", "npc_icons_towernpc_hedgehopper" }, { "towernpc_lighttank", "npc_icons_towernpc_lighttank" }, { "towernpc_paratrooper", "npc_icons_towernpc_paratrooper" }, { "towernpc_paratrooper_newyear", "npc_icons_towernpc_paratrooper_newyear" }, { "towernpc_walkingtank", "npc_icons_towernpc_walkingtank" }, { "trap_emittingdot", "towers_icons_trap_emittingdot" }, 
            { "trap_hedgehog", "towers_icons_trap_hedgehog" }, { "trap_mine", "towers_icons_trap_mine" }, { "trap_minestretching", "towers_icons_trap_minestretching" }, { "trap_nitrogenbomb", "towers_icons_trap_nitrogenbomb" }, { "trap_plasmareactor", "towers_icons_trap_plasmareactor" }, { "spell_plasmabeam", "spells_icons_spell_plasmabeam" }, { "spell_plasmabeam_newyear", "spells_icons_spell_plasmabeam_newyear" }, { "spell_poisongas", "spells_icons_spell_poisongas" }, { "spell_napalm", "spells_icons_spell_napalm" }, { "spell_bombing", "spells_icons_spell_bombing" }, { "spell_nuclearexplosion", "spells_icons_spell_nuclearexplosion" }
         });
        // Holds one counter per towernpc card, including the "_newyear" variants, and every
        // counter starts at 0.
        _backs_towernpc_to_dec = new Hashtable(new Boo.Lang.Hash { { "towernpc_infantryman", 0 }, { "towernpc_battletank", 0 }, { "towernpc_battletank_newyear", 0 }, { "towernpc_bigdestroyer", 0 }, { "towernpc_droidhunter", 0 }, { "towernpc_flamethrowerman", 0 }, { "towernpc_hedgehopper", 0 }, { "towernpc_lighttank", 0 }, { "towernpc_paratrooper", 0 }, { "towernpc_paratrooper_newyear", 0 }, { "towernpc_walkingtank", 0 } });
        // The battle result task maximum is the integer 3.
        _battleresult_taskmax = 3;
        // The hangar table and the radar tower counter list start empty, each a fresh object.
        _shop_angar_onehash = new Hashtable();
        _radarTowerArrayCounter = new Array();
        // Radar and plasma damage bonuses, each 50 percent, so a base hit of 100 becomes 150.
        _increaseDamagePercent_radar = 50;
        // The plasma bonus is a field of its own, so it can be tuned apart from the radar bonus
        // even though both start at 50.
        _increaseDamagePercent_plazma = 50;
        // Ten deck slots, one for each of the number hotkeys.
        _systemSLOTS = 10;
        // Reals start at 10, credits at 1500 and supply at 100, all as integers.
        _systemReals = 10;
        _systemCredits = 1500;
        _systemSupply = 100;
        // Resource table starting with credits at 1. This is separate from _systemCredits, which
        // is set to 1500.
        _system_RESOURCES = new Hashtable(new Boo.Lang.Hash { { "credits", 1 } });
        // The three session and user strings start empty. facebook_picstyle gets a fresh GUIStyle
        // rather than null, so its members can be read before any picture is set.
        _facebook_session = string.Empty;
        _facebook_access_token = string.Empty;
        _facebook_USERID = string.Empty;
        facebook_picstyle = new GUIStyle();
        facebook_pic = string.Empty;
        facebook_uid = string.Empty;
        facebook_name = string.Empty;
        // The level table and the right battle deck start with no entries.
        _gameLevels = new Hashtable();
        _battleRightDeck = new Hashtable();
        // Experience starts at the minimum of 1, and the cap is 55.
        _systemEXP = 1;
        _systemEXP_MIN = 1;
        _systemEXP_MAX = 55;
        // A value of -1 means that no row has been drawn yet, so any first random row differs from
        // it.
        battleLastRandomRow = -1;
        // The two spell effect lists and the crater table start empty, each its own object.
        _commonSpellMagicbarrierEffs = new Array();
        _commonSpellCalltoarmsEffs = new Array();
        _fireball_craters = new Hashtable();
        _icetower_durationslowage = 5f;
        // Slow settings: 30 percent for 5 seconds.
        _icetower_percentslowage = 30;
        // Drummer bonus of 20 percent, so a base hit of 100 becomes 120.
        _drummerDamagePercentBonus = 20;
        // The list of living drummers starts empty, and the message fade starts at the integer 1.
        _drummersLive = new Array();
        _battleMessageFade = 1;
        // Five battle tables for mana output, hover targets, bottles and the selected card, each
        // created empty.
        _managenerator_manaproduct = new Hashtable();
        _battleEmeraldBotleHoverToons = new Hashtable();
        _battleCatapultHoverToons = new Hashtable();
        _battleEmeraldBotles = new Hashtable();
        _currentSelectedCardHashtable = new Hashtable();
        // Both message fields start as strings. "None" is a literal string value, not null, so a
        // null check on it does not detect that no face is set.
        _textureMsgTypeCurrent = "readystart";
        _messageFaceBeforePause = "None";
        // Emerald, tower and trap tables start empty. Unlike _mobs below, they are not split into
        // groups.
        _battleEmeralds = new Hashtable();
        _towers = new Hashtable();
        _traps = new Hashtable();
        // Mobs are grouped under the string keys "0" to "4", and each group starts as an empty
        // table. Lookups must pass the key as a string, because the Hashtable treats the integer 0
        // and the string "0" as different keys.
        _mobs = new Hashtable(new Boo.Lang.Hash { 
            { 
                "0", new Hashtable()
             }, {
                "1", new Hashtable()
             }, {
                "2", new Hashtable()
             }, {
                "3", new Hashtable()
             }, {
                "4", new Hashtable()
             }
         }
     );
        // The mana count and its config copy start equal at 25, so a reset can restore the first
        // from the second.
        _system_manacount = 25;
        _system_manacount_from_config = 25;
        // At most 10 NPCs per wave to start, and the level rating starts at 1 star.
        _maxNpcsInWaves = 10;
        _levelRatingStars_num = 1;
        // Four battle deck containers, three Arrays and one Hashtable, all empty and separate.
        _battleWaves = new Array();
        _battleDeckWithAllCards = new Array();
        _battleDeck = new Array();
        _battleDeckHash = new Hashtable();
        // Both shop page totals start at 1.
        shopTOTALPAGE = 1;
        shopRealTOTALPAGE = 1;
        // The current shop tab starts as "army". It is the first id in _shopTabs, and
        // _shopTabsNames shows it as "Units".
        _shopTabsCurrent = "army";
        // Shop tab order, which is the order the tabs appear in. The current tab "army" is one of
        // these ids, and each id has a display name in the table below.
        _shopTabs = new Array(((System.Collections.IEnumerable)new[] { "army", "gains", "traps", "spells", "towers" }));
        // Display names keyed by shop tab id. Every id in the tab list needs an entry here.
        _shopTabsNames = new Hashtable(new Boo.Lang.Hash { { "towers", "Towers" }, { "spells", "Air-attack" }, { "traps", "Traps" }, { "gains", "Buffs" }, { "army", "Units" } });
        // The game counts as focused from the start.
        _isGameFocused = true;
        // The realm position starts at the world origin (0,0,0).
        var realmOrigin = new Vector3();
        realmPos = realmOrigin;
        // The style store, the loader label and both destroyer tables start empty.
        _commonStyles_store = new Hashtable();
        _labelComplicatedLoader = string.Empty;
        _globalDestroyer = new Hashtable();
        _globalDestroyer_groups = new Hashtable();
        // Repair costs 10 and restores 15 health.
        _REPAIR_COST = 10;
        _REPAIR_HEALTH = 15;
        // The repair selection table starts empty, matching the row and cell of -1 set just below.
        _currentSelectedCardHashtable_krepair = new Hashtable();
        // A row and cell of -1 mean that no grid position is selected for repair.
        _currentSelectedCardTime_krepair_row = -1;
        _currentSelectedCardTime_krepair_cell = -1;
        // The interface starts shown.
        _is_global_show_interface = true;
        _guiLayersPointer_current = -1;
        _guiLayersPointer = -1;
        // Fixed stacks of 10 GUI layer slots. A pointer value of -1, set just above, means the
        // stack is empty.
        _guiLayers = new string[10];
        _guiLayersNoBlack = new string[10];
        // The GUI function table and the security table start with no entries.
        _guiFuncs = new Hashtable();
        _security_hash = new Hashtable();
        // The current library tab starts as "towers". It is the first id in _libraryTabs, and its
        // first selected card in _firstSelectorForLibrarySlots is "managenerator".
        _libraryTabsCurrent = "towers";
        // Library tab ids in display order. Each id needs a display name in the table below and a
        // first selection in the library slot table.
        _libraryTabs = new Array(((System.Collections.IEnumerable)new[] { "towers", "enemies", "spells", "traps", "gains" }));
        // All five library tab ids have a name here. "spells" shows as "Air-attack" and "gains" as
        // "Buffs", the same names the shop tab table uses for those ids.
        _libraryTabsNames = new Hashtable(new Boo.Lang.Hash { { "towers", "Towers" }, { "enemies", "Enemies" }, { "spells", "Air-attack" }, { "traps", "Traps" }, { "gains", "Buffs" } });
        // Both wave counters start at 1, not 0.
        _battle_GLBWAVENUM = 1;
        _battle_WAVENUM = 1;
        // The mission text table and both mission lookup tables start empty, and the last played
        // mission string starts empty.
        _system_MissionsTexts = new Hashtable();
        _system_mission_lastplay = string.Empty;
        _system_missions_by_order = new Hashtable();
        _system_missions_by_label = new Hashtable();
        // Mission award table. Keys are built as "award_" + tier + "_" + index, with tiers bronze,
        // silver and gold and indices 0 to 54. Every index needs all three tiers, because a key
        // built for a missing tier or index finds no entry in the Hashtable and yields null.
        // Within one index the values rise from bronze to gold, for example 100, 200, 300 at index
        // 0 and 96167, 114729, 133292 at index 54.
        _system_MissionsAwards = new Hashtable(
            new Boo.Lang.Hash 
                { { "award_bronze_0", 100 }, 
                { "award_silver_0", 200 }, 
                { "award_gold_0", 300 }, 
                { "award_bronze_1", 138 }, 
                { "award_silver_1", 250 }, 
                { "award_gold_1", 363 }, 
                { "award_bronze_2", 180 }, 
                { "award_silver_2", 306 }, 
                { "award_gold_2", 433 }, 
                { "award_bronze_3", 227 }, 
                { "award_silver_3", 370 }, 
                { "award_gold_3", 512 }, 
                { "award_bronze_4", 281 }, 
                { "award_silver_4", 441 }, 
                { "award_gold_4", 601 }, 
                { "award_bronze_5", 341 }, 
                { "award_silver_5", 521 }, 
                { "award_gold_5", 701 }, 
                { "award_bronze_6", 408 }, 
                { "award_silver_6", 611 }, 
                { "award_gold_6", 814 }, 
                { "award_bronze_7", 484 }, 
                { "award_silver_7", 712 }, 
                { "award_gold_7", 940 }, 
                { "award_bronze_8", 570 }, 
                { "award_silver_8", 826 }, 
                { "award_gold_8", 1083 }, 
                { "award_bronze_9", 665 }, 
                { "award_silver_9", 955 }, 
                { "award_gold_9", 1243 }, 
                { "award_bronze_10", 774 }, 
                { "award_silver_10", 1099 }, 
                { "award_gold_10", 1424 }, 
                { "award_bronze_11", 896 }, 
                { "award_silver_11", 1261 }, 
                { "award_gold_11", 1627 }, 
                { "award_bronze_12", 1033 }, 
                { "award_silver_12", 1444 }, 
                { "award_gold_12", 1855 }, 
                { "award_bronze_13", 1187 }, 
                { "award_silver_13", 1649 }, 
                { "award_gold_13", 2112 }, 
                { "award_bronze_14", 1360 }, 
                { "award_silver_14", 1881 }, 
                { "award_gold_14", 2401 }, 
                { "award_bronze_15", 1556 }, 
                { "award_silver_15", 2141 }, 
                { "award_gold_15", 2726 }, 
                { "award_bronze_16", 1775 }, 
                { "award_silver_16", 2433 }, 
                { "award_gold_16", 3092 }, 
                { "award_bronze_17", 2022 }, 
                { "award_silver_17", 2762 }, 
                { "award_gold_17", 3503 }, 
                { "award_bronze_18", 2300 }, 
                { "award_silver_18", 3133 }, 
                { "award_gold_18", 3966 }, 
                { "award_bronze_19", 2612 }, 
                { "award_silver_19", 3549 }, 
                { "award_gold_19", 4487 }, 
                { "award_bronze_20", 2964 }, 
                { "award_silver_20", 4018 }, 
                { "award_gold_20", 5073 }, 
                { "award_bronze_21", 3359 }, 
                { "award_silver_21", 4545 }, 
                { "award_gold_21", 5732 }, 
                { "award_bronze_22", 3804 }, 
                { "award_silver_22", 5138 }, 
                { "award_gold_22", 6473 }, 
                { "award_bronze_23", 4304 }, 
                { "award_silver_23", 5806 }, 
                { "award_gold_23", 7307 }, 
                { "award_bronze_24", 4867 }, 
                { "award_silver_24", 6556 }, 
                { "award_gold_24", 8246 }, 
                { "award_bronze_25", 5501 }, 
                { "award_silver_25", 7401 }, 
                { "award_gold_25", 9301 }, 
                { "award_bronze_26", 6213 }, 
                { "award_silver_26", 8351 }, 
                { "award_gold_26", 10489 }, 
                { "award_bronze_27", 7015 }, 
                { "award_silver_27", 9420 }, 
                { "award_gold_27", 11825 }, 
                { "award_bronze_28", 7917 }, 
                { "award_silver_28", 10623 }, 
                { "award_gold_28", 13328 }, 
                { "award_bronze_29", 8932 }, 
                { "award_silver_29", 11975 }, 
                { "award_gold_29", 15019 }, 
                { "award_bronze_30", 9626 }, 
                { "award_silver_30", 12899 }, 
                { "award_gold_30", 16171 }, 
                { "award_bronze_31", 10373 }, 
                { "award_silver_31", 13891 }, 
                { "award_gold_31", 17408 }, 
                { "award_bronze_32", 11176 }, 
                { "award_silver_32", 14958 }, 
                { "award_gold_32", 18739 }, 
                { "award_bronze_33", 12040 }, 
                { "award_silver_33", 16105 }, 
                { "award_gold_33", 20170 }, 
                { "award_bronze_34", 12968 }, 
                { "award_silver_34", 17337 }, 
                { "award_gold_34", 21707 }, 
                { "award_bronze_35", 13965 }, 
                { "award_silver_35", 18663 }, 
                { "award_gold_35", 23360 }, 
                { "award_bronze_36", 15038 }, 
                { "award_silver_36", 20087 }, 
                { "award_gold_36", 25137 }, 
                { "award_bronze_37", 16190 }, 
                { "award_silver_37", 21619 }, 
                { "award_gold_37", 27048 }, 
                { "award_bronze_38", 17430 }, 
                { "award_silver_38", 23265 }, 
                { "award_gold_38", 29101 }, 
                { "award_bronze_39", 18762 }, 
                { "award_silver_39", 25035 }, 
                { "award_gold_39", 31309 }, 
                { "award_bronze_40", 20194 }, 
                { "award_silver_40", 26938 }, 
                { "award_gold_40", 33682 }, 
                { "award_bronze_41", 21734 }, 
                { "award_silver_41", 28983 }, 
                { "award_gold_41", 36233 }, 
                { "award_bronze_42", 23389 }, 
                { "award_silver_42", 31182 }, 
                { "award_gold_42", 38976 }, 
                { "award_bronze_43", 25168 }, 
                { "award_silver_43", 33546 }, 
                { "award_gold_43", 41924 }, 
                { "award_bronze_44", 27080 }, 
                { "award_silver_44", 36087 }, 
                { "award_gold_44", 45093 }, 
                { "award_bronze_45", 29136 }, 
                { "award_silver_45", 38818 }, 
                { "award_gold_45", 48500 }, 
                { "award_bronze_46", 31347 }, 
                { "award_silver_46", 41755 }, 
                { "award_gold_46", 52163 }, 
                { "award_bronze_47", 33723 }, 
                { "award_silver_47", 44911 }, 
                { "award_gold_47", 56100 }, 
                { "award_bronze_48", 36277 }, 
                { "award_silver_48", 48304 }, 
                { "award_gold_48", 60332 }, 
                { "award_bronze_49", 39023 }, 
                { "award_silver_49", 51952 }, 
                { "award_gold_49", 64882 }, 
                { "award_bronze_50", 41974 }, 
                { "award_silver_50", 55874 }, 
                { "award_gold_50", 69773 }, 
                { "award_bronze_51", 45147 }, 
                { "award_silver_51", 60089 }, 
                { "award_gold_51", 75031 }, 
                { "award_bronze_52", 68558 }, 
                { "award_silver_52", 84621 }, 
                { "award_gold_52", 100684 }, 
                { "award_bronze_53", 82225 }, 
                { "award_silver_53", 99493 }, 
                { "award_gold_53", 106760 }, 
                { "award_bronze_54", 96167 }, 
                { "award_silver_54", 114729 }, 
                { "award_gold_54", 133292 }
             }
         );
        // The extra credits for the first mission are the integer 10, separate from the award
        // table above.
        _basic_addon_credits_award_for_first_mission = 10;
        // The three tooltip strings start empty.
        _tooltip_title = string.Empty;
        _tooltip_content = string.Empty;
        _tooltip_cooldown = string.Empty;
        // Five icon sizes, growing from 36x41 up to 44x49. An index of 5 or more falls outside the
        // list.
        _effsIconsSizes = new Array(((System.Collections.IEnumerable)new[] { new Vector2(36f, 41f), new Vector2(38f, 43f), new Vector2(40f, 44f), new Vector2(42f, 47f), new Vector2(44f, 49f) }));
        // Life hint offsets, arranged by count. Index n holds the offsets for n+1 hints, so index
        // 2 gives three points: (-16,4), (16,4) and (0,-4). Hint count 0 is not covered, and a
        // count above 6 has no row.
        _lifeHintsPositions = new Array(((System.Collections.IEnumerable)new[] { new Array(((System.Collections.IEnumerable)new[] { new Vector2(0f, 0f) })), new Array(((System.Collections.IEnumerable)new[] { new Vector2(0f, 0f), new Vector2(0f, 8f) })), new Array(((System.Collections.IEnumerable)new[] { new Vector2(-16f, 4f), new Vector2(16f, 4f), new Vector2(0f, -4f) })), new Array(((System.Collections.IEnumerable)new[] { new Vector2(-16f, 0f), new Vector2(16f, 0f), new Vector2(0f, -8f), new Vector2(0f, 8f) })), new Array(((System.Collections.IEnumerable)new[] { new Vector2(-16f, 0f), new Vector2(16f, 0f), new Vector2(-16f, -8f), new Vector2(16f, -8f), new Vector2(0f, 8f) })), new Array(((System.Collections.IEnumerable)new[] { new Vector2(-16f, 0f), new Vector2(16f, 0f), new Vector2(-16f, -8f), new Vector2(16f, -8f), new Vector2(-16f, 8f), new Vector2(16f, 8f) })) }));
        // The three tutorial positions start at (0,0). Vector2 is a struct, so each field holds
        // its own value and changing one leaves the others at zero.
        _tutorial_someVector = new Vector2(0f, 0f);
        _tutorial_currentMissionPosition = new Vector2(0f, 0f);
        _tutorial_beforeCurrentMissionPosition = new Vector2(0f, 0f);
        // The tutorial starts with the mana flag set and a timer count of the float 5.
        _tutorial_manaNeedToBeTaken = true;
        _isTutorialTimerCount = 5f;
        // Click-highlight sizes by shape name, with the origin always at zero. The same set of
        // keys must appear in the frame table and the rate table that follow. "empty" is a
        // zero-size entry.
        _tutorial_clickshaperects = new Hashtable(new Boo.Lang.Hash { 
            { "circle_beginbattleonmap", new Rect(0f, 0f, 177f, 44f) }, { "circle_btngobattle", new Rect(0f, 0f, 117f, 44f) }, { "circle_btnnumgoods", new Rect(0f, 0f, 27f, 30f) }, { "circle_btnrezerv", new Rect(0f, 0f, 44f, 44f) }, { "circle_btnshoponmap", new Rect(0f, 0f, 70f, 70f) }, { "circle_cardshop", new Rect(0f, 0f, 81f, 126f) }, { "circle_drop", new Rect(0f, 0f, 129f, 129f) }, { "circle_iconcard", new Rect(0f, 0f, 70f, 70f) }, { "circle_pause_fullscreen", new Rect(0f, 0f, 40f, 40f) }, { "circle_quest", new Rect(0f, 0f, 184f, 38f) }, 
                { "circle_repair", new Rect(0f, 0f, 50f, 50f) }, { "circle_volna", new Rect(0f, 0f, 185f, 51f) }, { "circle_questkoloda", new Rect(0f, 0f, 330f, 51f) }, { "circle_energy", new Rect(0f, 0f, 197f, 59f) }, { "circle_mission", new Rect(0f, 0f, 40f, 44f) }, { "empty", new Rect(0f, 0f, 0f, 0f) }
             }
         );
        // One Vector2 per highlight shape. The keys must match the rectangle table exactly, and
        // "empty" uses (0,0).
        _tutorial_clickshapeframescols = new Hashtable(new Boo.Lang.Hash { 
            { "circle_beginbattleonmap", new Vector2(28f, 7f) }, { "circle_btngobattle", new Vector2(28f, 7f) }, { "circle_btnnumgoods", new Vector2(28f, 7f) }, { "circle_btnrezerv", new Vector2(28f, 7f) }, { "circle_btnshoponmap", new Vector2(28f, 7f) }, { "circle_cardshop", new Vector2(14f, 7f) }, { "circle_drop", new Vector2(21f, 7f) }, { "circle_iconcard", new Vector2(28f, 7f) }, { "circle_pause_fullscreen", new Vector2(21f, 7f) }, { "circle_quest", new Vector2(15f, 5f) }, 
                { "circle_repair", new Vector2(21f, 7f) }, { "circle_volna", new Vector2(15f, 5f) }, { "circle_questkoloda", new Vector2(16f, 4f) }, { "circle_energy", new Vector2(15f, 5f) }, { "circle_mission", new Vector2(21f, 7f) }, { "empty", new Vector2(0f, 0f) }
             }
         );
        // One float per highlight shape, with the same keys as the two tables above. "empty" still
        // carries 0.1 so that a lookup on it yields a number.
        _tutorial_clickshaperate = new Hashtable(new Boo.Lang.Hash { 
            { "circle_beginbattleonmap", .14f }, { "circle_btngobattle", .14f }, { "circle_btnnumgoods", .14f }, { "circle_btnrezerv", .14f }, { "circle_btnshoponmap", .14f }, { "circle_cardshop", .08f }, { "circle_drop", .1f }, { "circle_iconcard", .14f }, { "circle_pause_fullscreen", .1f }, { "circle_quest", .07f }, 
                { "circle_repair", .1f }, { "circle_volna", .1f }, { "circle_questkoloda", .07f }, { "circle_energy", .07f }, { "circle_mission", .1f }, { "empty", .1f }
             }
         );
        // The four strings for the current encyclopedia card start empty, so no card is shown
        // there until code fills them.
        _current_encyclopedia_card_ICON = string.Empty;
        _current_encyclopedia_card_NAME = string.Empty;
        _current_encyclopedia_card_DESC = string.Empty;
        _current_encyclopedia_card_CARDLABEL = string.Empty;
    }
}
