/*
 * Holds the game's shared runtime state as public static fields of one class, so every script
 * reads and writes the same values for the whole run, across scene loads. There are no methods:
 * data moves by one script assigning a field and another reading it later, so the callers set the
 * order, and reference fields without an initializer stay null until some script fills them. The
 * fields cover build flags, profile and option values, shop and library paging, battle counters,
 * spell, repair and tutorial state, loaded bundles, and GUI layer and lock flags. Lookup data sits
 * in untyped Hashtable and UnityScript Array containers, so entries come back as object and need a
 * cast before use as their real type.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public partial class Global
{
	/// <summary>
	/// Every field here is static, so [NonSerialized] changes nothing in practice: statics are
	/// never part of an instance's serialized data, and the class has no instance fields, so
	/// serializing a Global instance carries none of this state. Bool fields without an
	/// initializer, like these build flags, start false.
	/// </summary>
	[NonSerialized] public static bool isAndroidBuild;
	
	[NonSerialized] public static bool isIPhoneBuild;
	
	[NonSerialized] public static bool isGameDesignerBuild;
	
	[NonSerialized] public static bool isGameDesignerBuildButWithLevelSave;
	
	[NonSerialized] public static bool isEditorRunning;
	
	/// <summary>
	/// No initializer, so this and the splash image file name below stay null until assigned;
	/// calling string methods on them before then throws NullReferenceException.
	/// </summary>
	[NonSerialized] public static String _globalLevelSaveFileName;
	
	[NonSerialized] public static String _globalSplashScreenImagesFileName;
	
	/// <summary>
	/// Initialized from the int literal 3 and stored as 3.0f.
	/// </summary>
	[NonSerialized] public static float _imageSplashChangeTime = 3;
	
	[NonSerialized] public static String _globalSplashScreenVideoFileName = "Splash/PressToPlayMale/PressToPlayMaleToon2";
	
	[NonSerialized] public static bool _letStartWithComics = false;
	
	/// <summary>
	/// Twenty-seven entries. Index 0 holds the empty string and indices 1 to 26 hold the lowercase
	/// letters, one each, in keyboard-row order from q, so index 1 is q, index 11 is a and index 26
	/// is m. Elements come back as object, so a read needs a cast or ToString before string use.
	/// </summary>
	[NonSerialized] public static UnityScript.Lang.Array _symbols = new UnityScript.Lang.Array(
		"",
		"q",
		"w",
		"e",
		"r",
		"t",
		"y",
		"u",
		"i",
		"o",
		"p",
		"a",
		"s",
		"d",
		"f",
		"g",
		"h",
		"j",
		"k",
		"l",
		"z",
		"x",
		"c",
		"v",
		"b",
		"n",
		"m"		
	);
	
	/// <summary>
	/// Profile name and number are both held as strings starting at "1", not as ints, so they
	/// compare by text and any numeric use needs parsing first.
	/// </summary>
	[NonSerialized] public static String _selectedProfileName = "1";
	
	[NonSerialized] public static String _selectedProfileName_Copy = "";
	
	[NonSerialized] public static String _selectedProfileName_Rename = "";
	
	[NonSerialized] public static String _selectedProfileAvatar = "dec_avatar_01";
		
	[NonSerialized] public static String _selectedProfileNum = "1";
		
	/// <summary>
	/// Starts as the empty string, so it differs from _selectedProfileNum ("1") at launch and an
	/// equality test between the two is false until this is assigned.
	/// </summary>
	[NonSerialized] public static String _selectedProfileNumLoaded = "";
	
	/// <summary>
	/// No initializer, so the profile list is null until assigned, unlike the arrays created inline
	/// further down.
	/// </summary>
	[NonSerialized] public static UnityScript.Lang.Array _profiles;
	
	/// <summary>
	/// A mode held as text that starts at "create"; code testing it must compare exact strings,
	/// case included.
	/// </summary>
	[NonSerialized] public static String _profile_create_or_rename = "create";
	
	[NonSerialized] public static float _clouds_1x = 0.1f;

	/// <summary>
	/// Created once, when the class is first used, so the same table instance lasts the whole run
	/// and its entries stay until removed or cleared. _airplanes_plus and _airplanesCastTime beside
	/// it start at 0.
	/// </summary>
	[NonSerialized] public static Hashtable _airplanes = new Hashtable();

	[NonSerialized] public static int _airplanes_plus = 0;
	
	[NonSerialized] public static float _airplanesCastTime = 0.00f;
	
	[NonSerialized] public static bool _pauseAllWaves = false;
	
	[NonSerialized] public static float _mouseX_pos_for_library_slide_off = 0;
	
	/// <summary>
	/// Null until filled. Hashtable returns null for a missing key instead of throwing, so an
	/// unboxing cast such as (int)table[key] on an absent key throws NullReferenceException.
	/// </summary>
	[NonSerialized] public static Hashtable _system_cardsnum; // в словаре значения по строковным ключам будут целочисленными
	
	[NonSerialized] public static Hashtable _system_cardsnum_str; // а в этом наоборот
	
	/// <summary>
	/// Both _orig volumes start at -2000, while the working volumes _options_music_volume and
	/// _options_sound_volume have no initializer and start at 0, so the two pairs differ at launch.
	/// </summary>
	[NonSerialized] public static int _options_music_volume_orig = -2000;
	
	[NonSerialized] public static int _options_sound_volume_orig = -2000;
	
	[NonSerialized] public static int _options_music_volume;
	
	[NonSerialized] public static int _options_sound_volume;
	
	[NonSerialized] public static bool _options_is_fullscreen;
	
	[NonSerialized] public static bool _options_is_gamecursor;
	
	[NonSerialized] public static bool _options_is_male;
	
	[NonSerialized] public static bool _options_is_showlife;
	
	[NonSerialized] public static bool _options_is_high;
	
	[NonSerialized] public static bool _is_life_hints_on_screen;
	
	[NonSerialized] public static bool _is_life_hints_on_screen_enemy;
	
	[NonSerialized] public static bool _isGameFinished;
	
	/// <summary>
	/// Null until assigned; the mission progress array is not created inline.
	/// </summary>
	[NonSerialized] public static UnityScript.Lang.Array _missionProgress;
	
	[NonSerialized] public static string _selectedCardName;
	
	[NonSerialized] public static bool _isTutorial_hasUsedSpell;
	
	[NonSerialized] public static bool _isTutorial_hasUsedTrap;
	
	[NonSerialized] public static bool _isTutorial_hasUsedWall;

	[NonSerialized] public static bool _isTutorial_hasUsedBreak;
	
	[NonSerialized] public static bool _isTutorial_hasUsedFlagHugeWave;
	
	[NonSerialized] public static bool _isTutorial_hasDroppedEmerald;
	
	[NonSerialized] public static bool _isTutorial_hasDroppedEmerald_helper;
	
	[NonSerialized] public static bool _isTutorial_hasExplodedEmerald;
	
	[NonSerialized] public static bool _isTutorial_woodsoldier_stop;
	
	/// <summary>
	/// Both mana tutorial flags start false, like the other _isTutorial_ flags above, which take
	/// false by default.
	/// </summary>
	[NonSerialized] public static bool _isTutorialManaHasTaken = false;
	
	[NonSerialized] public static bool _isTutorialManaHasTakenForCheck = false;
	
	[NonSerialized] public static String _GAME_CURSOR = "SimpleCursor"; // other: HardCursor
	
	[NonSerialized] public static bool _isSoundOn = true; //always
	
	[NonSerialized] public static bool _isMusicOn = true;
	
	/// <summary>
	/// Holds a Unity AudioSource reference. Once the object that owns it is destroyed, Unity's
	/// overloaded == makes it compare equal to null even though the static still holds the
	/// reference.
	/// </summary>
	[NonSerialized]  public static AudioSource _globalmapambient;
	
	/// <summary>
	/// Starts at 0 with rotation off.
	/// </summary>
	[NonSerialized] public static float _creditRotatorY = 0;
	
	[NonSerialized] public static bool _is_CreditRotating = false;
	
	/// <summary>
	/// The music and sound slide positions have no initializer and start at 0, the same value the
	/// explicitly initialized _off and volume-slide fields below are given.
	/// </summary>
	[NonSerialized] public static int _mouseX_pos_for_music_slide;
	
	[NonSerialized] public static int _mouseX_pos_for_sound_slide;
	
	[NonSerialized] public static int _mouseX_pos_for_music_slide_off = 0;
	
	[NonSerialized] public static int _music_volume_slide = 0;
	
	[NonSerialized] public static int _sound_volume_slide = 0;
	
	/// <summary>
	/// Starts false; _settings_hash and its copy below are null until built.
	/// </summary>
	[NonSerialized] public static bool _is_settings_saving = false;
	
	[NonSerialized] public static Hashtable _settings_hash;
	
	[NonSerialized] public static Hashtable _settings_hash_copy;
	
	[NonSerialized] public static UnityScript.Lang.Array _hotkeys;
	
	[NonSerialized] public static Hashtable _system_MissionsDialogs;
	
	/// <summary>
	/// Created empty, so _briefingDescriptionArrayIndex at 0 names no entry until at least one
	/// entry is added.
	/// </summary>
	[NonSerialized] public static UnityScript.Lang.Array _briefingDescriptionArray = new UnityScript.Lang.Array();
			
	[NonSerialized] public static int _briefingDescriptionArrayIndex = 0;
	
	[NonSerialized] public static String _briefingDescription_TEXT = "";
	
	[NonSerialized] public static String _briefingDescription_CHARIMG = "";
	
	[NonSerialized] public static Hashtable _briefing_npcs;
	
	[NonSerialized] public static Hashtable _briefing_enemy_npcs;
	
	/// <summary>
	/// The letter pause starts at 0 and _currentWord starts empty rather than null.
	/// </summary>
	[NonSerialized] public static float _letterPause = 0;
			
	[NonSerialized] public static String _currentWord = "";
	
	/// <summary>
	/// The ten intro text slots, _introText00 to _introText09, all start as the empty string rather
	/// than null, so they can be measured or concatenated before being filled.
	/// </summary>
	[NonSerialized] public static string _introText00 = "";

	[NonSerialized] public static string _introText01 = "";

	[NonSerialized] public static string _introText02 = "";

	[NonSerialized] public static string _introText03 = "";

	[NonSerialized] public static string _introText04 = "";
			
	[NonSerialized] public static string _introText05 = "";
			
	[NonSerialized] public static string _introText06 = "";

	[NonSerialized] public static string _introText07 = "";

	[NonSerialized] public static string _introText08 = "";

	[NonSerialized] public static string _introText09 = "";
	
	/// <summary>
	/// Both flags start false.
	/// </summary>
	[NonSerialized] public static bool _isCheetManaDisabled = false;
	
	[NonSerialized] public static bool _isCheetCooldownDisabled = false;
	
	/// <summary>
	/// The x offsets have no initializer and start at 0; the y offsets and library deck height
	/// start at the fixed values given, with no scaling applied here.
	/// </summary>
	[NonSerialized] public static int _deck_offset_x;
	
	[NonSerialized] public static int _deck_offset_y = -620;

	[NonSerialized] public static int _library_deck_offset_x;
	
	[NonSerialized] public static int _library_deck_offset_y = -570;
	
	/// <summary>
	/// Initialized from the int literal 530 and stored as 530.0f.
	/// </summary>
	[NonSerialized] public static float _library_deck_height = 530 ;
	
	/// <summary>
	/// The selected library card's fields start empty; mana is kept as a string like the others, so
	/// arithmetic on it needs parsing.
	/// </summary>
	[NonSerialized] public static string _library_selected_cardname = "";
	
	[NonSerialized] public static string _library_selected_icon = "";
	
	[NonSerialized] public static string _library_selected_name = "";

	[NonSerialized] public static string _library_selected_desc = "";

	[NonSerialized] public static string _library_selected_mana = "";

	[NonSerialized] public static string _profile_selected_avatar = "";
	
	/// <summary>
	/// Starts false, as does _isGlobalMapRuned below.
	/// </summary>
	[NonSerialized] public static bool _isGenerateDeckRuned = false;		
	
	[NonSerialized]
	public static int _mobile_width_battledeck = 20;
	
	[NonSerialized] public static bool _isGlobalMapRuned = false;
	
	// jackpumpkinhead config
	[NonSerialized] public static int _jackpumpkinhead_numberattack_config = 0;
	
	/// <summary>
	/// Both pause bounds start at 0, so the range they give is empty until assigned;
	/// _jackpumpkinhead_numberattack_config above also starts at 0.
	/// </summary>
	[NonSerialized] public static float _jackpumpkinhead_pauseOutMin_config = 0;
	
	[NonSerialized] public static float _jackpumpkinhead_pauseOutMax_config = 0;
	
	// kinggnom config
	[NonSerialized] public static float _kinggnome_pauseOutMin_config = 0;
	
	/// <summary>
	/// Starts at 0 like the min bound above.
	/// </summary>
	[NonSerialized] public static float _kinggnome_pauseOutMax_config = 0;
	
	/// <summary>
	/// Names separated by a comma and a space: String.Split(',') gives "dec_bug_01", " dec_rat_01"
	/// and " dec_slug_01", so the last two carry a leading space unless trimmed.
	/// </summary>
	[NonSerialized] public static string _kinggnome_mobsrandom_config = "dec_bug_01, dec_rat_01, dec_slug_01";
	
	/// <summary>
	/// Starts at 0.
	/// </summary>
	[NonSerialized] public static float _kinggnome_tankdestroypercent_config = 0;
	
	// сюда приписывать адрес стрелки игрока
	[NonSerialized] public static float _coordsArrowX;
	
	/// <summary>
	/// Arrow coordinates and the animation offset have no initializer and start at 0; the _up flag
	/// starts false.
	/// </summary>
	[NonSerialized] public static float _coordsArrowY;
	
	[NonSerialized] public static float _offsetArrowAnimY;
	
	[NonSerialized] public static bool _offsetArrowAnimY_up;
	
	/// <summary>
	/// No initializer, so it reads 0 until the config value is copied in.
	/// </summary>
	[NonSerialized] public static float _system_pausebeforestartwave_from_config;	
	
	/// <summary>
	/// The two touch flags start in opposite states: nothing has clicked yet and clicking is
	/// allowed.
	/// </summary>
	[NonSerialized]
	public static bool _isIphoneTouchHasClicked = false;
	
	[NonSerialized]
	public static bool _isIphoneTouchCanClick = true;

	/// <summary>
	/// Starts at -2.5.
	/// </summary>
	[NonSerialized]
	public static float _offset_shell_charge = -2.5f;

	// главный список пустых врагов
	[NonSerialized]
	public static Hashtable _battleEmptyEnemy = new Hashtable();	
	
	/// <summary>
	/// Created empty at class load, so it is never null, unlike most tables here.
	/// </summary>
	[NonSerialized]
	public static Hashtable _emeraldsSteps = new Hashtable();
	
	/// <summary>
	/// Both timestamps start at 0.
	/// </summary>
	[NonSerialized]
	public static float _someManaHasClickedTime = 0;
	
	[NonSerialized]
	public static float _letNotLooseBattleTime = 0;
	
	[NonSerialized]
	public static UnityScript.Lang.Array _flagsWaves;
	
	/// <summary>
	/// No initializer, so it starts at 0.
	/// </summary>
	[NonSerialized]
	public static float _managenerator_manabubble_hidetime;
	
	// нужны для подсвечивания клеток выделения, для продажи и других красивостей
	[NonSerialized]
	public static Hashtable _configSPELLS;
	
	[NonSerialized]
	public static Hashtable _configBUILDS;
	
	[NonSerialized]
	public static Hashtable _configNPCS;
	
	[NonSerialized]
	public static Hashtable _configCOOLDOWNS;

	// next - config only for user unit
	[NonSerialized]
	public static Hashtable _configNPCS_drop;
	
	[NonSerialized]
	public static Hashtable _drop_product; // {icon, position}, проверяется в Update всегда
	
	/// <summary>
	/// Starts at 0.
	/// </summary>
	[NonSerialized]
	public static float _drop_product_hidetime = 0;
	
	/// <summary>
	/// Global map config is kept as both a table and an array; both are null until filled, and
	/// nothing here keeps the two in step.
	/// </summary>
	[NonSerialized]
	public static Hashtable _configGlobalMap;
	
	[NonSerialized]
	public static UnityScript.Lang.Array _configGlobalMapArr;
	
	/// <summary>
	/// Both map offsets have no initializer and start at 0.
	/// </summary>
	[NonSerialized]
	public static int _global_map_offset_x;
	
	[NonSerialized]
	public static int _global_map_offset_y;
	
	[NonSerialized]
	public static Hashtable _system_DROP_CONTROL_TABLE;
	
	[NonSerialized]
	public static Hashtable _mapFormation;
	
	[NonSerialized]
	public static Hashtable _mapSomething;
	
	/// <summary>
	/// The avatar order array and its selector table are null until built, as are the library slot
	/// pair that follows.
	/// </summary>
	[NonSerialized] public static UnityScript.Lang.Array _fullAvatarsMapForProfileArrayOrder;
	
	[NonSerialized] public static Hashtable _firstSelectorForAvatars;
	
	[NonSerialized] public static UnityScript.Lang.Array _fullCardsMapForLibraryArrayOrder;
	
	[NonSerialized] public static Hashtable _firstSelectorForLibrarySlots;	
	
	/// <summary>
	/// Null until filled; the current notice fields below start null, except the is_mob flag, which
	/// starts false.
	/// </summary>
	[NonSerialized] public static UnityScript.Lang.Array _noticeCardsAndMobs;

	[NonSerialized] public static string _currentNoticeCardOrMob_cname;

	[NonSerialized] public static string _currentNoticeCardOrMob_name;

	[NonSerialized] public static string _currentNoticeCardOrMob_desc;

	/// <summary>
	/// Mana cost is held as a string, so arithmetic on it needs parsing first.
	/// </summary>
	[NonSerialized] public static string _currentNoticeCardOrMob_manacost;

	[NonSerialized] public static string _currentNoticeCardOrMob_iconame;
	
	[NonSerialized] public static bool _currentNoticeCardOrMob_is_mob = false;
	
	/// <summary>
	/// Both paid-card arrays are null until filled.
	/// </summary>
	[NonSerialized] public static UnityScript.Lang.Array _randomPaidCards;
	
	[NonSerialized] public static UnityScript.Lang.Array _forRandomAllPaidCards;

	// fullMap
	[NonSerialized] public static Hashtable _fullCardsMapForLibrary;
	
	[NonSerialized] public static Hashtable _fullCardsPackMapForShop;
	
	[NonSerialized] public static UnityScript.Lang.Array _fullCardsMap_arr;
	
	[NonSerialized] public static Hashtable _fullCardsMap;
	
	[NonSerialized] public static Hashtable _isCardCanBeRepaired;
	
	[NonSerialized] public static Hashtable _getUserUnitNameByUnitPveName_hash;
	
	[NonSerialized] public static Hashtable _getUserUnitNameByUnitPveName_hash_back;
	
	/// <summary>
	/// These three tables are created at class load and are never null. The same instances last
	/// through every scene, so entries added in one battle are still there in the next unless
	/// removed.
	/// </summary>
	[NonSerialized] public static Hashtable _system_RESOURCES_UNITS = new Hashtable ();
		
	[NonSerialized] public static Hashtable _system_AVAIBLE_CARDS = new Hashtable (); //SPELL + TRAPS + BUILDS!!!

	[NonSerialized] public static Hashtable _system_RESOURCES_change_icons = new Hashtable ();
	
	[NonSerialized] public static Hashtable _backs_towernpc_to_dec;
	
	// counters
	[NonSerialized] public static int _battleresult_taskdone;
	
	[NonSerialized] public static int _battleresult_taskmax;

	[NonSerialized] public static int _battleresult_tasklengthtextmax;

	[NonSerialized] public static int _battleresult_towerbuilt;

	[NonSerialized] public static int _battleresult_trapbuilt;

	[NonSerialized] public static int _battleresult_spellbuilt;

	[NonSerialized] public static int _battleresult_unitbuilt;

	[NonSerialized] public static int _battleresult_enemykilled;
	
	[NonSerialized] public static int _battleresult_gettingcredits;

	[NonSerialized] public static int _battleresult_gettinginstore;

	[NonSerialized] public static int _battleresult_gettingexp;
	
	[NonSerialized] public static int _battleresult_towerlost;
	
	[NonSerialized] public static int _battleresult_unitlost;
	
	[NonSerialized] public static int _battleresult_traplost;
	
	[NonSerialized] public static int _battleresult_spelllost;
	
	/// <summary>
	/// The left and right repeat flags start false; their time fields have no initializer and start
	/// at 0.
	/// </summary>
	[NonSerialized]
	public static bool _repeatbutton_justclicked_shop_left = false;
	
	[NonSerialized]
	public static float _repeatbutton_justclicked_shop_left_time;
	
	[NonSerialized]
	public static bool _repeatbutton_justclicked_shop_right = false;
	
	[NonSerialized]
	public static float _repeatbutton_justclicked_shop_right_time;
	
	/// <summary>
	/// Null until assigned.
	/// </summary>
	[NonSerialized]
	public static Hashtable _shop_angar_onehash;			

	/// <summary>
	/// Null until assigned; the two increase-damage percentages below start at 0.
	/// </summary>
	[NonSerialized]
	public static UnityScript.Lang.Array _radarTowerArrayCounter;
	
	[NonSerialized]
	public static float _increaseDamagePercent_radar;	
	
	[NonSerialized]
	public static float _increaseDamagePercent_plazma;
		
	/// <summary>
	/// Current and max wave times both start at 0.
	/// </summary>
	[NonSerialized]
	public static float _nextTimeToNewWaveCUR = 0;
	
	[NonSerialized]
	public static float _nextTimeToNewWaveMAX = 0;
	
	/// <summary>
	/// _systemSLOTS and mapRows both start at 12 but are separate fields, so changing one leaves
	/// the other unchanged.
	/// </summary>
	[NonSerialized]
	public static int _systemSLOTS = 12;

	[NonSerialized]
	public static int mapRows = 12;

	/// <summary>
	/// Reals, credits and supply are ints that start at 0; _system_RESOURCES below is null until
	/// filled.
	/// </summary>
	[NonSerialized]
	public static int _systemReals;

	[NonSerialized]
	public static int _systemCredits;

	[NonSerialized]
	public static int _systemSupply;

	[NonSerialized]
	public static Hashtable _system_RESOURCES;

	/// <summary>
	/// Both click blocks start false.
	/// </summary>
	[NonSerialized]
	public static bool _system_BlockGoBattleClick;

	[NonSerialized]
	public static bool _system_BlockResurgentUnitClick;

	/// <summary>
	/// Starts at 0.
	/// </summary>
	[NonSerialized]
	public static int _systemCollpoints;
	//facebook NN
	[NonSerialized]
	public static float is_facebook_logining_time = 0;
	[NonSerialized]
	public static bool is_facebook_logining = false;
	[NonSerialized]
	public static bool is_facebook_logedin = false;
	
	[NonSerialized]
	public static String _facebook_session;
	/// <summary>
	/// An int that starts at 0.
	/// </summary>
	[NonSerialized]
	public static int _facebook_expires;
	[NonSerialized]
	public static String _facebook_access_token;
	[NonSerialized]
	public static String _facebook_USERID;
	/// <summary>
	/// Null until a GUIStyle is built for it.
	/// </summary>
	[NonSerialized]
	public static GUIStyle facebook_picstyle;
    [NonSerialized]
	public static string facebook_pic = "";
	[NonSerialized]
	public static string facebook_uid = "";
	[NonSerialized]
	public static string facebook_name = "";
	
	// new
	[NonSerialized]
	public static Hashtable _gameLevels;

	[NonSerialized]
	public static Hashtable _battleRightDeck; // database for deck in battle
	
	/// <summary>
	/// User levels and EXP values are ints that start at 0, so _systemEXP_MIN and _systemEXP_MAX
	/// are equal at launch and any ratio over their difference is undefined until they are set.
	/// </summary>
	[NonSerialized]
	public static int _userLevel;

	[NonSerialized]
	public static int _userCurrentLevel;
	
	[NonSerialized]
	public static int _systemEXP;

	[NonSerialized]
	public static int _systemEXP_MIN;
	
	[NonSerialized]
	public static int _systemEXP_MAX;
	
	// new for loading battle field on other server
	[NonSerialized]
	public static WWW downloadBattleField;
	
	[NonSerialized]
	public static bool isDownloadBattleField;
	
	/// <summary>
	/// Starts at 0, which is indistinguishable from a real value of 0.
	/// </summary>
	[NonSerialized]
	public static int battleLastRandomRow;
	
	// for spells effects
	[NonSerialized]
	public static UnityScript.Lang.Array _commonSpellMagicbarrierEffs = new UnityScript.Lang.Array();
	
	[NonSerialized]
	public static UnityScript.Lang.Array _commonSpellCalltoarmsEffs = new UnityScript.Lang.Array();
	
	[NonSerialized]
	public static bool _isSpellMagicbarrier = false;
	
	[NonSerialized]
	public static bool _isSpellCalltoarms = false;
	
	[NonSerialized]
	public static float _absorbDamagePercent_spellmagicbarrier;
	
	[NonSerialized]
	public static float _increaseDamagePercent_spellcalltoarms;
	
	/// <summary>
	/// Created empty at class load and kept for the whole run.
	/// </summary>
	[NonSerialized]
	public static Hashtable _fireball_craters = new Hashtable ();

	/// <summary>
	/// Duration and percentage both start at 0.
	/// </summary>
	[NonSerialized]
	public static float _icetower_durationslowage;
	
	[NonSerialized]
	public static float _icetower_percentslowage;
	
	/// <summary>
	/// The bonus starts at 0; _drummersLive is created empty.
	/// </summary>
	[NonSerialized]
	public static float _drummerDamagePercentBonus;
	
	[NonSerialized]
	public static UnityScript.Lang.Array _drummersLive = new UnityScript.Lang.Array();
	
	// autocenter shooritng
	[NonSerialized]
	public static bool _isSpellFiredWithOffsetByRow;
	
	[NonSerialized]
	public static bool _isSpellFiredWithOffsetByCell;	
	
	// battle uimessage
	[NonSerialized]
	public static bool _isBattleMessageFadeOut;
	
	[NonSerialized]
	public static bool _isBattleMessageFadeIn;
	
	[NonSerialized]
	public static float _battleMessageFade;
	
	/// <summary>
	/// The mana, bottle and catapult hover tables are null until filled.
	/// </summary>
	[NonSerialized]
	public static Hashtable _managenerator_manaproduct;
	
	[NonSerialized]
	public static Hashtable _battleEmeraldBotleHoverToons;
	
	[NonSerialized]
	public static Hashtable _battleCatapultHoverToons;
	
	[NonSerialized]
	public static Hashtable _battleEmeraldBotles;
	
	// tmp & buffer
	[NonSerialized]
	public static bool _isCurrentSelectedCardCatapult;

	[NonSerialized]
	public static GameObject _currentSelectedCardCatapultGO;

	[NonSerialized]
	public static float _currentSelectedCardCatapultTime = 0.0f;

	[NonSerialized]
	public static float _currentSelectedCardCatapultOneTime;
	
	[NonSerialized]
	public static GameObject _currentSelectedCardCatapultCursorGO;

	/// <summary>
	/// The normal card selection starts off, with a null table, null cursor objects and time 0.0.
	/// </summary>
	[NonSerialized]
	public static bool _isCurrentSelectedCard;

	[NonSerialized]
	public static Hashtable _currentSelectedCardHashtable;

	[NonSerialized]
	public static GameObject _currentSelectedCardCursorGO;

	[NonSerialized]
	public static GameObject _currentSelectedCardCursorTransparentGO;

	[NonSerialized]
	public static float _currentSelectedCardTime = 0.0f;
	
	[NonSerialized]
	public static bool _isMessageFinalWaveHasShowed;
	
	/// <summary>
	/// Both texture and face names start empty rather than null.
	/// </summary>
	[NonSerialized]
	public static String _textureMsgTypeCurrent = "";
	
	[NonSerialized]
	public static String _messageFaceBeforePause = "";
	
	/// <summary>
	/// The lose fade counter and its time start at 0, and both flags start false.
	/// </summary>
	[NonSerialized]
	public static int _fadeDownCounterForLooseBattleGame;

	[NonSerialized]
	public static bool _isFadeDownCounterForLooseBattleGame;

	[NonSerialized]
	public static bool _isGameWasJustLoose = false;
	
	[NonSerialized]
	public static float _fadeDownCounterForLooseBattleGameTime;
	
	/// <summary>
	/// Timer starts at 0.0 and the flag starts false.
	/// </summary>
	[NonSerialized]
	public static float _allWavesHasGoneTimer = 0.0f;

	[NonSerialized]
	public static bool _allWavesHasGone = false;
	
	/// <summary>
	/// Emerald, tower, trap and mob tables are null until a battle fills them.
	/// </summary>
	[NonSerialized]
	public static Hashtable _battleEmeralds;
	
	[NonSerialized]
	public static Hashtable _towers;

	[NonSerialized]
	public static Hashtable _traps;

	[NonSerialized]
	public static Hashtable _mobs;
		// mana
	[NonSerialized]
	public static int _system_manacount;

	[NonSerialized]
	public static int _system_manacount_from_config;

	// counter out npcs
	[NonSerialized]
	public static int _currentOutGoingNpcsFromWaves;

	[NonSerialized]
	public static int _currentOutGoingNpcsFromWavesScreen;

	[NonSerialized]
	public static float _currentOutGoingNpcsFromWavesScreenTime;

	[NonSerialized]
	public static int _maxNpcsInWaves;

	[NonSerialized]
	public static int _levelRatingStars_num;

	/// <summary>
	/// The wave and deck arrays and the deck table are null until filled; the cooldown time starts
	/// at 0.
	/// </summary>
	[NonSerialized]
	public static UnityScript.Lang.Array _battleWaves;

	[NonSerialized]
	public static UnityScript.Lang.Array _battleDeckWithAllCards; // for elevation

	[NonSerialized]
	public static UnityScript.Lang.Array _battleDeck;
	
	[NonSerialized]
	public static Hashtable _battleDeckHash;

	[NonSerialized]
	public static float _battleDeckCooldownTime;

	/// <summary>
	/// All four shop page fields start at 0.
	/// </summary>
	[NonSerialized]
	public static int shopPAGE;

	[NonSerialized]
	public static int shopTOTALPAGE;

	[NonSerialized]
	public static int shopRealPAGE;

	[NonSerialized]
	public static int shopRealTOTALPAGE;
	
	[NonSerialized]
	public static bool _isShopCardCurrentBuyingNow;

	/// <summary>
	/// Null until set; the tab array and names table below are null too.
	/// </summary>
	[NonSerialized]
	public static String _shopTabsCurrent;
	
	[NonSerialized]
	public static UnityScript.Lang.Array _shopTabs;
	
	[NonSerialized]
	public static Hashtable _shopTabsNames;

	/// <summary>
	/// The pause, battle and focus flags all start false, so the game reads as unfocused until
	/// focus is first set; the seconds count and focus loss time start at 0.
	/// </summary>
	[NonSerialized]
	public static bool _isPausedByInterface;
	
	[NonSerialized]
	public static bool _isBattleGoingRightNow;
	
	[NonSerialized]
	public static int _isBattleGoingRightNowSeconds;
	
	[NonSerialized]
	public static bool _isGameFocused;
	
	[NonSerialized]
	public static bool _isGamePaused;
	
	[NonSerialized]
	public static float _gameFocusLooseTime;
	
	/// <summary>
	/// Starts false.
	/// </summary>
	[NonSerialized]
	public static bool _canWeCameraControll;
	
	/// <summary>
	/// Starts at Vector3.zero.
	/// </summary>
	[NonSerialized]
	public static Vector3 realmPos; // for background scene
	
	[NonSerialized]
	public static Hashtable _commonStyles_store;

	/// <summary>
	/// Loader progress starts at 0 with an empty label.
	/// </summary>
	[NonSerialized]
	public static int _progressComplicatedLoader = 0;
	
	[NonSerialized]
	public static string _labelComplicatedLoader = "";
	
	/// <summary>
	/// Both destroyer tables are null until created.
	/// </summary>
	[NonSerialized]
	public static Hashtable _globalDestroyer;

	[NonSerialized]
	public static Hashtable _globalDestroyer_groups;
	
	// for bundles and remote assets
	[NonSerialized]
public static AssetBundle gbattlescene;
	[NonSerialized]
public static AssetBundle gmainscene;
	[NonSerialized]
public static AssetBundle gass;
	
	[NonSerialized] 
	public static GameObject _walkerCamera; //shared camera for globalmap and settlement
	
	[NonSerialized] 
	public static bool isGameLoaded = false; // для того чтобы не цеплялись классы ремота на стадии копилирования сцен
	
	/// <summary>
	/// A scene object is destroyed with its scene unless kept alive, after which this reference
	/// compares equal to null under Unity's overloaded ==; the same holds for _walkerCamera above.
	/// </summary>
	[NonSerialized] 
	public static GameObject globalBus; //шиныы скриптов глобала
	
	// замена для того чтобы не городить аднан поселения
	[NonSerialized]
	public static Vector2 gmPos; //terrain mono x, y
	
	/// <summary>
	/// These Vector2 fields have no initializer and start at (0, 0), like gmPos above.
	/// </summary>
	[NonSerialized]
	public static Vector2 gmrPos; //remote terrain terrain mono x, y
	
	[NonSerialized]
	public static Vector2 ngmPos; //non primary monon resources
	
	// repair mode in battle (role stones)
	[NonSerialized]
	public static int _REPAIR_COST;
	
	[NonSerialized]
	public static int _REPAIR_HEALTH;
	
	/// <summary>
	/// The repair selection fields mirror the normal card selection fields with a _krepair suffix
	/// and add a row and cell; the flag starts false, references start null and the ints start at
	/// 0.
	/// </summary>
	[NonSerialized]
	public static bool _isCurrentSelectedCard_krepair;
	
	[NonSerialized]
	public static Hashtable _currentSelectedCardHashtable_krepair;
	
	[NonSerialized]
	public static GameObject _currentSelectedCardCursorGO_krepair;
	
	[NonSerialized]
	public static GameObject _currentSelectedCardCursorTransparentGO_krepair;
	
	[NonSerialized]
	public static float _currentSelectedCardTime_krepair;
	
	[NonSerialized]
	public static int _currentSelectedCardTime_krepair_row;
	
	[NonSerialized]
	public static int _currentSelectedCardTime_krepair_cell;
	
	/// <summary>
	/// Starts false.
	/// </summary>
	[NonSerialized]
	public static bool _isEnoughMoneyForRepairing; // used for checkign OnMouseDown on BattleCell
	
	/// <summary>
	/// Starts false.
	/// </summary>
	[NonSerialized]
	public static bool lockInterface; // блокиратор интерфейса - как в основании так и в глобале
	
	/// <summary>
	/// All three disable face colors start as Color.white.
	/// </summary>
	[NonSerialized] 
	public static Color guiCommonDisableFaceColor = Color.white;
				
	[NonSerialized]
	public static Color guiWindowDisableFaceColor = Color.white;
	
	[NonSerialized]
	public static Color guiMessageDisableFaceColor = Color.white;
				
	/// <summary>
	/// The three lock flags and the three disable face flags start false, while
	/// _is_global_show_interface starts true.
	/// </summary>
	[NonSerialized]
	public static bool lockCommonInterface = false;
	
	[NonSerialized]
	public static bool lockWindowInterface = false;
	
	[NonSerialized]
	public static bool lockMessageInterface = false;
	
	[NonSerialized] 
	public static bool isGUICommonDisableFace = false;
	
	[NonSerialized] 
	public static bool isGUIWindowDisableFace = false;
	
	[NonSerialized] 
	public static bool isGUIMessageDisableFace = false;
	
	[NonSerialized]
	public static bool _is_global_show_interface = true;
	
	/// <summary>
	/// Both pointers start at -6, equal to each other and below zero, so neither is a usable index
	/// into _guiLayers until changed; indexing with one in that state throws
	/// IndexOutOfRangeException.
	/// </summary>
	[NonSerialized]
	public static int _guiLayersPointer_current = -6; 
	
	[NonSerialized]
	public static int _guiLayersPointer = -6;
	
	/// <summary>
	/// Forty-seven fixed names at indices 0 to 46. Indices 7 to 25 hold "black" and "2black" to
	/// "19black", 19 entries in all. "dog6" appears twice, at 29 and 36, so Array.IndexOf finds
	/// only 29.
	/// </summary>
	[NonSerialized]
	public static string[] _guiLayers = new String[] 
	{
		"2WindowLayer5PointsAddOnsSprite->Number25",
		"1WindowLayer4WindowBackgrounds->Number15",
		"31WindowLayer3WindowButtons09->Number09",
		"2WindowLayer3WindowButtons02->Number07",
		"2WindowLayer2WindowContent->Number10",
		"2WindowLayer1WindowInterface->Number13",		
		"1WindowLayer0->Number16",
		"black",
		"2black",
		"3black",
		"4black",
		"5black",
		"6black",
		"7black",
		"8black",
		"9black",
		"10black",
		"11black",
		"12black",
		"13black",
		"14black",
		"15black",
		"16black",
		"17black",
		"18black",
		"19black",
		"2WindowLayer77WindowInterface23->Number35",
		"32WindowLayer1WindowInterface->Number39",
		"32WindowLayer0->Number31",
		"dog6",
		"star",
		"dog002",
		"dog001",		
		"dog0",
		"32WindowLayer1WindowInterface31->Number33",
		"dog1",
		"dog6",
		"dog2002",
		"dog2001",		
		"dog2",
		"1WindowCounter2->Number37",		
		"1WindowCounter->Number03",
		"9->Number09",
		"7->Number07",
		"15->Number15",
		"13->Number13",		
		"16->Number16"
	};
	
	/// <summary>
	/// Null until assigned; it is not derived automatically from _guiLayers.
	/// </summary>
	[NonSerialized]
	public static string[] _guiLayersNoBlack;
	
	/// <summary>
	/// Null until filled.
	/// </summary>
	[NonSerialized]
	public static Hashtable _guiFuncs;
			
	[NonSerialized]
	public static Hashtable _security_hash; // сделан для сверки IM
	
	/// <summary>
	/// Null until set, like the library tab array and names table below.
	/// </summary>
	[NonSerialized]
	public static String _libraryTabsCurrent;

	[NonSerialized]
	public static UnityScript.Lang.Array _libraryTabs;

	[NonSerialized]
	public static Hashtable _libraryTabsNames;
	
	/// <summary>
	/// Both wave numbers start at 0.
	/// </summary>
	[NonSerialized]
	public static int _battle_GLBWAVENUM;

	[NonSerialized]
	public static int _battle_WAVENUM;
	
	/// <summary>
	/// Mission text, order, label and award tables are null until loaded, and
	/// _system_mission_lastplay is null.
	/// </summary>
	[NonSerialized] 
	public static Hashtable _system_MissionsTexts;
	
	[NonSerialized] 
	public static String _system_mission_lastplay;
	
	[NonSerialized] 
	public static Hashtable _system_missions_by_order; //labels
	
	[NonSerialized] 
	public static Hashtable _system_missions_by_label; //labels
	
	[NonSerialized] 
	public static Hashtable _system_MissionsAwards;

	// GAME DESIGN DEPED
	[NonSerialized] 
	public static int _basic_addon_credits_award_for_first_mission;
	
	/// <summary>
	/// Starts false.
	/// </summary>
	[NonSerialized] 
	public static bool _stopTutorialAboutSilverStarIfAny = false;
		
	// tooltip
	[NonSerialized] public static bool _tooltip_is_tooltip;
	[NonSerialized] public static bool _tooltip_is_tooltip_small;
	[NonSerialized] public static bool _tooltip_is_tooltip_small_for_friends;
	[NonSerialized] public static string _tooltip_title = "";	
	[NonSerialized] public static string _tooltip_content = "";
	[NonSerialized] public static string _tooltip_cooldown = "";
	[NonSerialized] public static Rect _tooltip_hrect = new Rect(0, 0, 0, 0);
	[NonSerialized] public static bool _tooltip_bottom_green = true;
	
	// new buffs and effs array containing sizes to render in expanded form
	[NonSerialized] public static UnityScript.Lang.Array _effsIconsSizes = new UnityScript.Lang.Array(2f, 2.5f, 3.5f, 4.5f, 5.5f, 6f);
	
	// life hints position
	[NonSerialized] public static UnityScript.Lang.Array _lifeHintsPositions = new UnityScript.Lang.Array(60);
		
	/// <summary>
	/// Null until assigned.
	/// </summary>
	[NonSerialized] public static c_GuiCommonStyleController _gstyle_common;
	
	
	// -------------------------- TUTORIAL -------------------------------------- //
		
	[NonSerialized] public static Vector2 _tutorial_someVector = new Vector2(-50, -30);
		
	/// <summary>
	/// _tutorial_someVector and _tutorial_beforeCurrentMissionPosition both start at (-50, -30),
	/// while this starts at (0, -50), so the current and previous positions differ at launch.
	/// </summary>
	[NonSerialized] public static Vector2 _tutorial_currentMissionPosition = new Vector2(0, -50);
	
	[NonSerialized] public static Vector2 _tutorial_beforeCurrentMissionPosition = new Vector2(-50, -30);
		
	/// <summary>
	/// All tutorial step flags in this group start false.
	/// </summary>
	[NonSerialized] public static bool _tutorial_battle_stop = false;
	
	[NonSerialized] public static bool _tutorial_manaNeedToBeTaken = false;
	
	[NonSerialized] public static bool _tutorial_activate_repair = false;
	
	[NonSerialized] public static bool _tutorial_HasRepaired = false;

	[NonSerialized] public static bool _tutorial_needSetBuild = false;

	[NonSerialized] public static bool _tutorial_needSetBuild_anywhere = false;
	
	[NonSerialized] public static bool _isTutorialBuildHasSet = false;
	
	// stelka in tutorial
	[NonSerialized] public static float _tutorial_coordsArrowX;
	
	/// <summary>
	/// The tutorial arrow fields are stored apart from the battle arrow fields above, so moving one
	/// arrow leaves the other unchanged; coordinates start at 0 and the _up flag starts false.
	/// </summary>
	[NonSerialized] public static float _tutorial_coordsArrowY;
	
	[NonSerialized] public static float _tutorial_offsetArrowAnimY;
	
	[NonSerialized] public static bool _tutorial_offsetArrowAnimY_up;
	
	[NonSerialized] public static bool _tutorialHugeWave = false;	

	/// <summary>
	/// Both auto-next flags start false.
	/// </summary>
	[NonSerialized] public static bool _isTutorialTimerAutoNextByTimer_real = false;

	[NonSerialized] public static bool _isTutorialTimerAutoNextByTimer = false;
	
	[NonSerialized] public static float _isTutorialTimer;
	
	[NonSerialized] public static float _isTutorialTimerCount = 0;

	[NonSerialized] public static bool _isTutorialTimerEnd = false;

	/// <summary>
	/// A float with no initializer, while its counter _isTutorialTimerSecsCount is an int starting
	/// at 0; comparing the two converts the int to float.
	/// </summary>
	[NonSerialized] public static float _isTutorialTimerSecs;

	[NonSerialized] public static int _isTutorialTimerSecsCount = 0;

	[NonSerialized] public static bool _isTutorialShowing = false;

	/// <summary>
	/// Null until filled.
	/// </summary>
	[NonSerialized] public static Hashtable _tutorial_hs;

	[NonSerialized] public static bool _tutorial_tower_lusergun_canbetaken = false;
	
	/// <summary>
	/// The three click shape tables are created empty and stay the same instances for the whole
	/// run.
	/// </summary>
	[NonSerialized] public static Hashtable _tutorial_clickshaperects = new Hashtable ();

	[NonSerialized] public static Hashtable _tutorial_clickshapeframescols = new Hashtable ();
		
	[NonSerialized] public static Hashtable _tutorial_clickshaperate = new Hashtable ();
	
	// encyclopedia
	[NonSerialized]
	public static string _current_encyclopedia_card_ICON;

	/// <summary>
	/// The four encyclopedia strings are null until a card's values are assigned.
	/// </summary>
	[NonSerialized]
	public static string _current_encyclopedia_card_NAME;

	[NonSerialized]
	public static string _current_encyclopedia_card_DESC;

	[NonSerialized]
	public static string _current_encyclopedia_card_CARDLABEL;
	
	/// <summary>
	/// The copy starts at 0 and the gostars flag starts false.
	/// </summary>
	[NonSerialized]
	public static int _battleresult_gettingcredits_copy;
	
	[NonSerialized]
	public static bool _battleresult_gettingcredits_gostars;
}
