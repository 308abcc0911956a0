/*
 * Static helpers on the partial Global class cover profile-name checks, full-screen black
 * overlays, decorative airplanes, audio, settings, resource lookups and damage modifiers. Audio
 * objects are made from the "sound_2d" prefab, parented to the camera or to a game object, and
 * registered by SendMessage to globalBus under a group name: "globalsound_s" for sounds and
 * "globalsound_m" for music. The mute, volume and fade helpers then walk _globalDestroyer_groups
 * by that group name. Volumes are stored as 0–100 integers and become 0–1 by dividing by 100.
 * Every coroutine here is started on globalBus's c_DestroyController component.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

public partial class Global
{
	/// <summary>
	/// Same test as _isProfileExistsWithTheSameName, but it skips the entry whose position in
	/// _profiles equals _selectedProfileNum, so keeping a profile's current name is not a clash.
	/// _selectedProfileNum is parsed on every pass, and a non-numeric value throws FormatException.
	/// </summary>
	public static bool _isProfileExistsWithTheSameName_for_rename(string pname)
	{
		// Position counter matching enumeration order; it must advance for every entry, including
		// the skipped one.
		int num = 0;
		foreach (Hashtable item in (IEnumerable)_profiles)
		{
			if (int.Parse(_selectedProfileNum) != num)
			{
				string text = (string)item["name"];
				// "|"[0] is the char '|', so "Alex|3" splits to ["Alex","3"] and only "Alex" is
				// compared; a name with no '|' is compared whole.
				string[] array = text.Split("|"[0]);
				if (array[0] == pname)
				{
					return true;
				}
			}
			num++;
		}
		return false;
	}

	/// <summary>
	/// True if any profile's name, up to its first '|', equals pname exactly (case-sensitive); an
	/// empty _profiles gives false.
	/// </summary>
	public static bool _isProfileExistsWithTheSameName(string pname)
	{
		foreach (Hashtable item in (IEnumerable)_profiles)
		{
			string text = (string)item["name"];
			string[] array = text.Split("|"[0]);
			if (array[0] == pname)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// GUI.Box is immediate-mode GUI, so this must run inside OnGUI; the box reaches 20 pixels past
	/// every screen edge.
	/// </summary>
	public static void setBlackSquareOnScreen(c_GuiCommonStyleController st)
	{
		GUI.Box(new Rect((float)(-20), (float)(-20), (float)(Screen.width + 40), (float)(Screen.height + 40)), string.Empty, st.cf_blackscreenelement);
	}

	/// <summary>
	/// Same overlay as setBlackSquareOnScreen, drawn with the tutorial style.
	/// </summary>
	public static void setBlackSquareOnScreenTutorial(c_GuiCommonStyleController st)
	{
		GUI.Box(new Rect((float)(-20), (float)(-20), (float)(Screen.width + 40), (float)(Screen.height + 40)), string.Empty, st.cf_blackscreenelement_tutor);
	}

	/// <summary>
	/// Picks a side by num in 0..99: 76–99 (24 values), 51–75 (25), 26–50 (25), 0–25 (26). The
	/// plane then gets a start and end point 220 units outside a 1920×1080 area, a heading in
	/// degrees, and a lifetime.
	/// </summary>
	public static void _addOneRandomAirPlane()
	{
		int num = UnityEngine.Random.Range(0, 100);
		int num2 = 0;
		int num3 = 0;
		int num4 = 0;
		int num5 = 0;
		int num6 = 0;
		int num7 = 0;
		// Fixed 28-degree offset added to every computed heading.
		float num8 = 28f;
		if (num > 75)
		{
			num2 = UnityEngine.Random.Range(0, 1920);
			num3 = -220;
			num4 = UnityEngine.Random.Range(0, 1920);
			num5 = 1300;
			// Atan returns radians, and 57.29578 (180/π) turns them into degrees. Example: x
			// 500→1500 and y -220→1300 give atan(1000/1520)≈33.35°, so the angle is
			// 28+180-33.35≈174.65.
			num8 += (float)(180.0 - 1.0 * (double)Mathf.Atan((float)(num4 - num2) * 1f / (float)(num5 - num3)) * 57.2957801818848);
		}
		else if (num > 50)
		{
			num2 = UnityEngine.Random.Range(0, 1920);
			num3 = 1300;
			num4 = UnityEngine.Random.Range(0, 1920);
			num5 = -220;
			// Here num5-num3 is -1520, so the same formula based at 0 gives the mirrored heading.
			num8 += (float)(0.0 - 1.0 * (double)Mathf.Atan((float)(num4 - num2) * 1f / (float)(num5 - num3)) * 57.2957801818848);
		}
		else if (num > 25)
		{
			num2 = -220;
			num3 = UnityEngine.Random.Range(0, 1080);
			num4 = 2140;
			num5 = UnityEngine.Random.Range(0, 1080);
			// Horizontal cases divide by num4-num2 (±2360) and vertical ones by ±1520, so the Atan
			// argument never divides by zero.
			num8 += (float)(90.0 + 1.0 * (double)Mathf.Atan((float)(num5 - num3) * 1f / (float)(num4 - num2)) * 57.2957801818848);
		}
		else
		{
			num2 = 2140;
			num3 = UnityEngine.Random.Range(0, 1080);
			num4 = -220;
			num5 = UnityEngine.Random.Range(0, 1080);
			num8 += (float)(270.0 + 1.0 * (double)Mathf.Atan((float)(num5 - num3) * 1f / (float)(num4 - num2)) * 57.2957801818848);
		}
		// cx/cy hold the current position and start at the origin; ix/iy are the offset travelled
		// so far; time is 10..19 seconds because the int Range excludes its maximum. helpvector
		// and matrix are not touched in this file.
		Hash hash = new Hash();
		hash.Add("isFly", true);
		hash.Add("x", num2);
		hash.Add("y", num3);
		hash.Add("cx", num2);
		hash.Add("cy", num3);
		hash.Add("tox", num4);
		hash.Add("toy", num5);
		hash.Add("time", UnityEngine.Random.Range(10, 20));
		hash.Add("helpvector", default(Vector2));
		hash.Add("ix", (float)0);
		hash.Add("iy", (float)0);
		hash.Add("dx", (float)0);
		hash.Add("dy", (float)0);
		hash.Add("stepX", (float)0);
		hash.Add("stepY", (float)0);
		hash.Add("angle", num8);
		hash.Add("matrix", default(Matrix4x4));
		Hashtable hashtable = new Hashtable(hash);
		// The key is the counter before the increment, and the coroutine receives _airplanes_plus
		// - 1, which is that same number, so it can remove its own entry.
		_airplanes.Add(_airplanes_plus.ToString(), hashtable);
		_airplanes_plus++;
		((c_DestroyController)globalBus.GetComponent(typeof(c_DestroyController))).StartCoroutine(_flywork_airplane(hashtable, _airplanes_plus - 1));
	}

	/// <summary>
	/// Moves the plane in a straight line. dx/dy are the total offset, and stepX/stepY are offset
	/// per second (offset/time). Each frame adds step*deltaTime to ix/iy and sets cx/cy to start
	/// plus offset. All values are boxed, so Boo RuntimeServices does the arithmetic. Example:
	/// dx=1000 and time=10 give stepX=100 per second, about 1.67 per frame at 60 fps.
	/// </summary>
	public static IEnumerator _flywork_airplane(Hashtable plane, int plus)
	{
		plane["dx"] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Multiply", 1f, plane["tox"]), plane["x"]);
		plane["dy"] = RuntimeServices.InvokeBinaryOperator("op_Subtraction", RuntimeServices.InvokeBinaryOperator("op_Multiply", 1f, plane["toy"]), plane["y"]);
		plane["stepX"] = RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", 1f, plane["dx"]), plane["time"]);
		plane["stepY"] = RuntimeServices.InvokeBinaryOperator("op_Division", RuntimeServices.InvokeBinaryOperator("op_Multiply", 1f, plane["dy"]), plane["time"]);
		// The loop continues while either axis's travelled distance has not passed its total in
		// absolute value, so the plane can overshoot by up to one frame's step.
		while (RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", RuntimeServices.Invoke(typeof(Mathf), "Abs", new object[] { plane["ix"] }), RuntimeServices.Invoke(typeof(Mathf), "Abs", new object[] { plane["dx"] }))) || RuntimeServices.ToBool(RuntimeServices.InvokeBinaryOperator("op_LessThanOrEqual", RuntimeServices.Invoke(typeof(Mathf), "Abs", new object[] { plane["iy"] }), RuntimeServices.Invoke(typeof(Mathf), "Abs", new object[] { plane["dy"] }))))
		{
			plane["ix"] = RuntimeServices.InvokeBinaryOperator("op_Addition", plane["ix"], RuntimeServices.InvokeBinaryOperator("op_Multiply", plane["stepX"], Time.deltaTime));
			plane["iy"] = RuntimeServices.InvokeBinaryOperator("op_Addition", plane["iy"], RuntimeServices.InvokeBinaryOperator("op_Multiply", plane["stepY"], Time.deltaTime));
			plane["cx"] = RuntimeServices.InvokeBinaryOperator("op_Addition", plane["x"], plane["ix"]);
			plane["cy"] = RuntimeServices.InvokeBinaryOperator("op_Addition", plane["y"], plane["iy"]);
			yield return (object)null;
		}
		// The plane is marked as no longer flying, but its entry stays in _airplanes for another 5
		// seconds before removal.
		plane["isFly"] = (object)false;
		yield return (object)new WaitForSeconds((float)5);
		plane = null;
		_airplanes.Remove(plus.ToString());
	}

	/// <summary>
	/// Writes "fullscreen|music|sound|cursor|showlife|high" to config.ut, with flags as "1"/"0",
	/// e.g. "1|80|60|0|1|1". The two volumes come from the arguments and the flags from the
	/// globals.
	/// </summary>
	public static void _saveGlobalOptions(int musicvolume, int soundvolume)
	{
		Persist.writeStringToFilePersistJust(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(_options_is_fullscreen ? "1" : "0", (object)"|"), (object)musicvolume.ToString()), (object)"|"), (object)soundvolume.ToString()), (object)"|"), _options_is_gamecursor ? "1" : "0"), (object)"|"), _options_is_showlife ? "1" : "0"), (object)"|"), _options_is_high ? "1" : "0"), "config.ut");
	}

	/// <summary>
	/// _p_muteGameSound already mutes _globalmapambient for "globalsound_s", so the next line only
	/// sets it again.
	/// </summary>
	public static void _game_OffSound()
	{
		_p_muteGameSound("globalsound_s", true);
		_globalmapambient.mute = true;
	}

	public static void _game_OnSound()
	{
		_p_muteGameSound("globalsound_s", false);
		_globalmapambient.mute = false;
	}

	public static void _game_OffMusic()
	{
		_p_muteGameSound("globalsound_m", true);
	}

	public static void _game_OnMusic()
	{
		_p_muteGameSound("globalsound_m", false);
	}

	/// <summary>
	/// Maps the 0–100 option to AudioSource's 0–1 range: 75 becomes 0.75.
	/// </summary>
	public static void _game_VolumeSound()
	{
		_p_volumeGameSound("globalsound_s", (float)_options_sound_volume / 100f * 1f);
	}

	public static void _game_VolumeMusic()
	{
		_p_volumeGameSound("globalsound_m", (float)_options_music_volume / 100f * 1f);
	}

	/// <summary>
	/// Saves the current volumes into the *_orig fields, then cuts both to a third rounded down (80
	/// → 26). It must be paired with the _OFF call, because a second call before it overwrites the
	/// saved values with the already reduced ones.
	/// </summary>
	public static void _game_makeAllSoundAndMusicSomeQuietForBigWaveSoundAndReturnItAgain()
	{
		_options_music_volume_orig = _options_music_volume;
		_options_sound_volume_orig = _options_sound_volume;
		_options_music_volume = Mathf.FloorToInt(_options_music_volume / 3f);
		_options_sound_volume = Mathf.FloorToInt(_options_sound_volume / 3f);
		_p_volumeGameSound("globalsound_s", (float)_options_sound_volume / 100f * 1f);
		_p_volumeGameSound("globalsound_m", (float)_options_music_volume / 100f * 1f);
	}

	/// <summary>
	/// Restores the volumes saved by the quieting call and reapplies them to both groups.
	/// </summary>
	public static void _game_makeAllSoundAndMusicSomeQuietForBigWaveSoundAndReturnItAgain_OFF()
	{
		_options_music_volume = _options_music_volume_orig;
		_options_sound_volume = _options_sound_volume_orig;
		_p_volumeGameSound("globalsound_s", (float)_options_sound_volume / 100f * 1f);
		_p_volumeGameSound("globalsound_m", (float)_options_music_volume / 100f * 1f);
	}

	/// <summary>
	/// Sets mute on every AudioSource in the group, plus the map ambient source for the sound
	/// group. Entries whose GameObject was destroyed compare equal to null under Unity's overload
	/// and are skipped. An unknown group changes nothing except, for "globalsound_s", the ambient
	/// source.
	/// </summary>
	public static void _p_muteGameSound(string wgroup, bool isMute)
	{
		if (wgroup == "globalsound_s")
		{
			_globalmapambient.mute = isMute;
		}
		if (_globalDestroyer_groups.ContainsKey(wgroup))
		{
			foreach (DictionaryEntry item in (IEnumerable)_globalDestroyer_groups[wgroup])
			{
				GameObject gameObject = item.Value as GameObject;
				if (gameObject != (UnityEngine.Object)null)
				{
					((AudioSource)gameObject.GetComponent(typeof(AudioSource))).mute = isMute;
				}
			}
		}
	}

	/// <summary>
	/// True only if some live object in the music group has an AudioSource that is currently
	/// playing; a missing or empty group gives false.
	/// </summary>
	public static bool _p_CheckIfMusicPlaying()
	{
		if (_globalDestroyer_groups.ContainsKey("globalsound_m"))
		{
			foreach (DictionaryEntry item in (IEnumerable)_globalDestroyer_groups["globalsound_m"])
			{
				GameObject gameObject = item.Value as GameObject;
				if (gameObject != (UnityEngine.Object)null && ((AudioSource)gameObject.GetComponent(typeof(AudioSource))).isPlaying)
				{
					return true;
				}
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Mirrors _p_muteGameSound but sets volume instead of mute, including on the map ambient
	/// source for the sound group.
	/// </summary>
	public static void _p_volumeGameSound(string wgroup, float vol)
	{
		if (wgroup == "globalsound_s")
		{
			_globalmapambient.volume = vol;
		}
		if (_globalDestroyer_groups.ContainsKey(wgroup))
		{
			foreach (DictionaryEntry item in (IEnumerable)_globalDestroyer_groups[wgroup])
			{
				GameObject gameObject = item.Value as GameObject;
				if (gameObject != (UnityEngine.Object)null)
				{
					((AudioSource)gameObject.GetComponent(typeof(AudioSource))).volume = vol;
				}
			}
		}
	}

	/// <summary>
	/// Starts a 3.5-second fade-out-and-destroy on every live music object, so only the track
	/// started next remains audible once the fades end.
	/// </summary>
	public static void _p_musicTakeSingle()
	{
		if (_globalDestroyer_groups.ContainsKey("globalsound_m"))
		{
			foreach (DictionaryEntry item in (IEnumerable)_globalDestroyer_groups["globalsound_m"])
			{
				GameObject gameObject = item.Value as GameObject;
				if (gameObject != (UnityEngine.Object)null)
				{
					((c_DestroyController)globalBus.GetComponent(typeof(c_DestroyController))).StartCoroutine(_p_FadeAudio_destroy(3.5f, "FadeOut", gameObject));
				}
			}
		}
	}

	/// <summary>
	/// Fades the object's volume between 0 and the music option, then destroys the object. i climbs
	/// by deltaTime/timer per frame and Lerp clamps it to 1, so with timer 3.5 the fade lasts about
	/// 3.5 s. The start level comes from _options_music_volume, not from the source's current
	/// volume.
	/// </summary>
	public static IEnumerator _p_FadeAudio_destroy(float timer, string fadeType, GameObject someobj)
	{
		if (someobj != (UnityEngine.Object)null)
		{
			// Only "FadeIn" fades upward; any other string fades from the music volume down to 0.
			float start = (fadeType == "FadeIn") ? 0f : ((float)_options_music_volume / 100f * 1f);
			float end = (fadeType == "FadeIn") ? ((float)_options_music_volume / 100f * 1f) : 0f;
			float i = 0f;
			float step = 1f / timer;
			while (i <= 1f)
			{
				i += step * Time.deltaTime;
				if (someobj != (UnityEngine.Object)null)
				{
					((AudioSource)someobj.GetComponent(typeof(AudioSource))).volume = Mathf.Lerp(start, end, i);
				}
				yield return (object)null;
			}
			// Reached only after the fade loop ends; the object is destroyed immediately instead
			// of at the end of the frame.
			UnityEngine.Object.DestroyImmediate(someobj);
		}
	}

	/// <summary>
	/// Same fade as _p_FadeAudio_destroy, but the object is kept afterwards.
	/// </summary>
	public static IEnumerator _p_FadeAudio(float timer, string fadeType, GameObject someobj)
	{
		if (someobj != (UnityEngine.Object)null)
		{
			float start = (fadeType == "FadeIn") ? 0f : ((float)_options_music_volume / 100f * 1f);
			float end = (fadeType == "FadeIn") ? ((float)_options_music_volume / 100f * 1f) : 0f;
			float i = 0f;
			float step = 1f / timer;
			while (i <= 1f)
			{
				i += step * Time.deltaTime;
				if (someobj != (UnityEngine.Object)null)
				{
					((AudioSource)someobj.GetComponent(typeof(AudioSource))).volume = Mathf.Lerp(start, end, i);
				}
				yield return (object)null;
			}
		}
	}

	/// <summary>
	/// Plays a one-shot clip at the camera. It does nothing if the camera is missing or the name is
	/// empty. While sound is off the clip is still created and registered, but muted.
	/// </summary>
	public static void _playUI(string whatsound)
	{
		if (!((UnityEngine.Object)_walkerCamera == (UnityEngine.Object)null) && !(whatsound == string.Empty))
		{
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(gass.Load("sound_2d"), _walkerCamera.transform.position, Quaternion.identity);
			gameObject.transform.parent = _walkerCamera.transform;
			gameObject.transform.localPosition = Vector3.zero;
			((AudioSource)gameObject.GetComponent(typeof(AudioSource))).clip = (AudioClip)gass.Load(whatsound);
			if (!_isSoundOn)
			{
				((AudioSource)gameObject.GetComponent(typeof(AudioSource))).mute = true;
			}
			((AudioSource)gameObject.GetComponent(typeof(AudioSource))).volume = (float)((!(whatsound == "sound_ui_bigwave")) ? ((float)_options_sound_volume / 100f * 1f) : ((float)_options_sound_volume_orig / 100f * 1f));
			((AudioSource)gameObject.GetComponent(typeof(AudioSource))).Stop();
			((AudioSource)gameObject.GetComponent(typeof(AudioSource))).Play();
			// Registering the object in the "globalsound_s" group lets later mute and volume calls
			// reach it.
			globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[2]
			{
				"globalsound_s",
				gameObject
			}));
		}
	}

	/// <summary>
	/// Same as _playUI, but the sound follows obj instead of the camera, and no clip gets special
	/// volume.
	/// </summary>
	public static void _playSound(GameObject obj, string whatsound)
	{
		if (!((UnityEngine.Object)obj == (UnityEngine.Object)null) && !(whatsound == string.Empty))
		{
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(gass.Load("sound_2d"), obj.transform.position, Quaternion.identity);
			gameObject.transform.parent = obj.transform;
			gameObject.transform.localPosition = Vector3.zero;
			((AudioSource)gameObject.GetComponent(typeof(AudioSource))).clip = (AudioClip)gass.Load(whatsound);
			if (!_isSoundOn)
			{
				((AudioSource)gameObject.GetComponent(typeof(AudioSource))).mute = true;
			}
			((AudioSource)gameObject.GetComponent(typeof(AudioSource))).volume = (float)_options_sound_volume / 100f * 1f;
			((AudioSource)gameObject.GetComponent(typeof(AudioSource))).Stop();
			((AudioSource)gameObject.GetComponent(typeof(AudioSource))).Play();
			globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[2]
			{
				"globalsound_s",
				gameObject
			}));
		}
	}

	/// <summary>
	/// Switches music: it fades out the current tracks, then plays the new clip, fading in over 4
	/// seconds to the music volume. The fade coroutine sets the volume from the first frame, so no
	/// volume is set here.
	/// </summary>
	public static void _playMusic(string whatsound)
	{
		if (!((UnityEngine.Object)_walkerCamera == (UnityEngine.Object)null) && !(whatsound == string.Empty))
		{
			_p_musicTakeSingle();
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(gass.Load("sound_2d"), _walkerCamera.transform.position, Quaternion.identity);
			gameObject.transform.parent = _walkerCamera.transform;
			gameObject.transform.localPosition = Vector3.zero;
			((AudioSource)gameObject.GetComponent(typeof(AudioSource))).clip = (AudioClip)gass.Load(whatsound);
			if (!_isMusicOn)
			{
				((AudioSource)gameObject.GetComponent(typeof(AudioSource))).mute = true;
			}
			((AudioSource)gameObject.GetComponent(typeof(AudioSource))).Stop();
			((AudioSource)gameObject.GetComponent(typeof(AudioSource))).Play();
			((c_DestroyController)globalBus.GetComponent(typeof(c_DestroyController))).StartCoroutine(_p_FadeAudio(4f, "FadeIn", gameObject));
			// The new object joins "globalsound_m" only after _p_musicTakeSingle ran, so it is not
			// among the tracks being faded out.
			globalBus.SendMessage("c_DestroyController_command_ADD_to_GROUP", new UnityScript.Lang.Array(new object[2]
			{
				"globalsound_m",
				gameObject
			}));
		}
	}

	/// <summary>
	/// Applies one setting pair. Values must be exactly "true" or "false"; unmatched pairs are
	/// ignored. "soundvolume" is parsed with int.Parse, which throws on a non-number.
	/// </summary>
	public static void _settings_apply(string kk, string vv)
	{
		if (kk == "showlife" && vv == "true")
		{
			_is_life_hints_on_screen = true;
			_is_life_hints_on_screen_enemy = true;
		}
		else if (kk == "showlife" && vv == "false")
		{
			_is_life_hints_on_screen = false;
			_is_life_hints_on_screen_enemy = false;
		}
		else if (kk == "soundmute" && vv == "false")
		{
			_isSoundOn = true;
			_game_OnSound();
		}
		else if (kk == "soundmute" && vv == "true")
		{
			_isSoundOn = false;
			_game_OffSound();
		}
		else if (kk == "musicmute" && vv == "false")
		{
			_isMusicOn = true;
			_game_OnMusic();
			// _guiLayers[0] names the current screen; after unmuting, that screen's music is
			// started again through globalBus.
			if (_guiLayers[0] == "Credits")
			{
				globalBus.SendMessage("_playCreditsMusic", false);
			}
			else if (_guiLayers[0] == "DeckFormation_army" || _guiLayers[0] == "DeckFormation_repair")
			{
				globalBus.SendMessage("_playDeckMusic", false);
			}
			if (_guiLayers[0] == "GlobalMap")
			{
				// The counter is raised to at least 10 here but never lowered, so a new plane cannot
				// reuse the key of one still in _airplanes.
				_airplanes_plus = Mathf.Max(_airplanes_plus, 10);
				globalBus.SendMessage("_playGlobalMapMusic", false);
			}
		}
		else if (kk == "musicmute" && vv == "true")
		{
			_isMusicOn = false;
			_game_OffMusic();
		}
		else if (kk == "soundvolume")
		{
			_options_sound_volume = int.Parse(vv);
			_game_VolumeSound();
		}
	}

	/// <summary>
	/// True only for these six exact labels.
	/// </summary>
	public static bool _isHiddenCards(string label)
	{
		return label == "towernpc_infantrymantraining" || label == "towernpc_lighttanktraining" || label == "unit_infantrymantraining" || label == "unit_lighttanktraining" || label == "infantrymantraining" || label == "lighttanktraining";
	}

	/// <summary>
	/// "credits", "instore" and "reals" read _system_RESOURCES by that key. "unit:tank" reads
	/// _system_RESOURCES_UNITS["tank"]. Any other prefix gives -1. A bare "unit" with no ':' part
	/// fails when reading array[1].
	/// </summary>
	public static int _get_count_of_money_by_type(string type)
	{
		UnityScript.Lang.Array array = (UnityScript.Lang.Array)type.Split(":"[0]);
		string text = (string)array[0];
		string text2 = string.Empty;
		if (text == "unit")
		{
			text2 = (string)array[1];
		}
		return (text == "credits" || text == "instore" || text == "reals") ? RuntimeServices.UnboxInt32(_system_RESOURCES[text]) : ((!(text == "unit")) ? (-1) : RuntimeServices.UnboxInt32(_system_RESOURCES_UNITS[text2]));
	}

	/// <summary>
	/// The prefixes "credit" (singular) and "unit" both return _systemCredits; any other prefix
	/// returns -1.
	/// </summary>
	public static int rw_get_count_of_money_by_type(string type, string label)
	{
		UnityScript.Lang.Array array = (UnityScript.Lang.Array)type.Split(":"[0]);
		string text = (string)array[0];
		string text2 = string.Empty;
		if (text == "unit")
		{
			text2 = label;
		}
		return (!(text == "credit")) ? ((!(text == "unit")) ? (-1) : _systemCredits) : _systemCredits;
	}

	/// <summary>
	/// Adds one to the matching lost counter; an unknown type changes nothing.
	/// </summary>
	public static void _setBattleLostStatistic(string stype)
	{
		if (stype == "towers")
		{
			_battleresult_towerlost = _battleresult_towerlost + 1;
		}
		if (stype == "traps")
		{
			_battleresult_traplost = _battleresult_traplost + 1;
		}
		if (stype == "spells")
		{
			_battleresult_spelllost = _battleresult_spelllost + 1;
		}
		if (stype == "army")
		{
			_battleresult_unitlost = _battleresult_unitlost + 1;
		}
	}

	/// <summary>
	/// Adds one to the matching built counter; an unknown type changes nothing.
	/// </summary>
	public static void _setBattleBuildStatistic(string stype)
	{
		if (stype == "towers")
		{
			_battleresult_towerbuilt = _battleresult_towerbuilt + 1;
		}
		if (stype == "traps")
		{
			_battleresult_trapbuilt = _battleresult_trapbuilt + 1;
		}
		if (stype == "spells")
		{
			_battleresult_spellbuilt = _battleresult_spellbuilt + 1;
		}
		if (stype == "army")
		{
			_battleresult_unitbuilt = _battleresult_unitbuilt + 1;
		}
	}

	/// <summary>
	/// Applies the bonus only while at least one radar tower is counted. The result is truncated:
	/// 41 damage with 25% is 41+10.25=51.25, which becomes 51.
	/// </summary>
	public static int increaseDamageFromRadarTower(int damage)
	{
		return (_radarTowerArrayCounter.length <= 0) ? damage : (int)(damage + damage * _increaseDamagePercent_radar * 1f / 100f);
	}

	/// <summary>
	/// The shield reduction is applied before the paralysis bonus: 100 damage with a 30% shield and
	/// a 50% plasma bonus becomes 70, then 105. Without s_NpcParams the damage is returned
	/// unchanged.
	/// </summary>
	public static int increaseDamageFromParalizing(GameObject mobgo, int damage)
	{
		if ((UnityEngine.Object)(s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams)) != (UnityEngine.Object)null)
		{
			damage = decreaseDamageForHedgehopperIfShield(mobgo, damage);
			if (((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).isParalized)
			{
				return (int)(damage + damage * _increaseDamagePercent_plazma * 1f / 100f);
			}
		}
		return damage;
	}

	/// <summary>
	/// Reduces damage only for an s_NpcParams labelled "hedgehopper" whose s_AI_npc_rw_HedgeHopper
	/// shield is enabled: 100 with a 30% shield becomes 70. Other objects keep the full damage.
	/// </summary>
	public static int decreaseDamageForHedgehopperIfShield(GameObject mobgo, int damage)
	{
		return (!((UnityEngine.Object)(s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams)) != (UnityEngine.Object)null) || !(((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "hedgehopper") || !((s_AI_npc_rw_HedgeHopper)mobgo.GetComponent(typeof(s_AI_npc_rw_HedgeHopper)))._is_shield_enabled) ? damage : (int)(damage - damage * ((s_AI_npc_rw_HedgeHopper)mobgo.GetComponent(typeof(s_AI_npc_rw_HedgeHopper))).shieldpercent * 1f / 100f);
	}

	/// <summary>
	/// Same rule as decreaseDamageForHedgehopperIfShield for the "towernpc_hedgehopper" label and
	/// its s_AI_towernpc_rw_HedgeHopper component.
	/// </summary>
	public static int decreaseDamageForHedgehopperIfShield_foruserunit(GameObject mobgo, int damage)
	{
		return (!((UnityEngine.Object)(s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams)) != (UnityEngine.Object)null) || !(((s_NpcParams)mobgo.GetComponent(typeof(s_NpcParams))).label == "towernpc_hedgehopper") || !((s_AI_towernpc_rw_HedgeHopper)mobgo.GetComponent(typeof(s_AI_towernpc_rw_HedgeHopper)))._is_shield_enabled) ? damage : (int)(damage - damage * ((s_AI_towernpc_rw_HedgeHopper)mobgo.GetComponent(typeof(s_AI_towernpc_rw_HedgeHopper))).shieldpercent * 1f / 100f);
	}

	/// <summary>
	/// Deducts only when the full count is available, so this call never drives _system_manacount
	/// below zero; on refusal it changes nothing.
	/// </summary>
	public static bool _spend_mana_to_repair(int count)
	{
		if (_system_manacount >= count)
		{
			_system_manacount -= count;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Checks affordability with the same type parsing as _get_count_of_money_by_type, without
	/// deducting anything; unknown prefixes give false.
	/// </summary>
	public static bool _try_virtual_spend_some_money_by_type(string type, int count)
	{
		UnityScript.Lang.Array array = (UnityScript.Lang.Array)type.Split(":"[0]);
		string text = (string)array[0];
		string text2 = string.Empty;
		if (text == "unit")
		{
			text2 = (string)array[1];
		}
		if (text == "credits" || text == "instore" || text == "reals")
		{
			int num = RuntimeServices.UnboxInt32(_system_RESOURCES[text]);
			return (num >= count) ? true : false;
		}
		if (text == "unit")
		{
			int num2 = RuntimeServices.UnboxInt32(_system_RESOURCES_UNITS[text2]);
			return (num2 >= count) ? true : false;
		}
		return false;
	}

	/// <summary>
	/// Nothing is deducted. "credit" answers whether _systemCredits covers count, "unit" is always
	/// true, and any other prefix is false.
	/// </summary>
	public static bool _shop_spend_money(string type, string label, int count)
	{
		UnityScript.Lang.Array array = (UnityScript.Lang.Array)type.Split(":"[0]);
		string text = (string)array[0];
		string text2 = string.Empty;
		return (text == "credit") ? ((_systemCredits >= count) ? true : false) : ((text == "unit") ? true : false);
	}
}
