public partial class Global {
	/// <summary>
	/// Draws one cell of a sprite sheet laid out in rows of cols cells and advances the animation.
	/// helper.x holds the current frame and helper.y the seconds left before the next frame, so the
	/// caller must keep the returned vector and pass it back on the next GUI call.
	/// </summary>
	public static UnityEngine.Vector2 GUIAniTexture (UnityEngine.Rect r, UnityEngine.Texture img, int frameCount, int cols, float rate, UnityEngine.Vector2 helper, bool oneShot)
	{
		helper.y = helper.y - UnityEngine.Time.deltaTime;
		// When the countdown runs out it is reloaded with rate and the frame moves on. A looping
		// animation wraps to frame 0 once it reaches frameCount; with oneShot set the frame is not
		// wrapped.
		if (!(helper.y > 0)) {
			helper.y = rate;
			helper.x = helper.x + 1;
			if (!(helper.x < frameCount) && !oneShot) helper.x = 0;
}
		// Frame index to grid cell: with cols = 4 and helper.x = 6, row = 6 / 4 = 1 and col = 6 -
		// 4 = 2.
		int row = UnityEngine.Mathf.FloorToInt(helper.x) / cols;
		int col = UnityEngine.Mathf.FloorToInt(helper.x) - row * cols;
		// The group clips drawing to r, and the whole sheet is drawn at its pixel size shifted
		// left by col cells and up by row cells, so only the chosen cell shows. This relies on
		// each cell being exactly r.width by r.height pixels.
		UnityEngine.GUI.BeginGroup(r);
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(-col * r.width, -row * r.height, (float)img.width, (float)img.height), img);
		UnityEngine.GUI.EndGroup();
		return helper;
}
	/// <summary>
	/// Serializes a flat table as a single JSON object with one property per entry, in the table's
	/// enumeration order rather than insertion order.
	/// </summary>
	public static string sj (System.Collections.Hashtable ht)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		LitJson.JsonWriter writer = new LitJson.JsonWriter(sb);
		writer.WriteObjectStart();
		{
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator((ht));
			while (enumerator.MoveNext()) {
				System.Collections.DictionaryEntry ent = ((System.Collections.DictionaryEntry)(enumerator.Current));
				// Keys are cast to string, so a table with a non-string key throws
				// InvalidCastException here.
				writer.WritePropertyName((((string)(ent.Key))));
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (ent));
				// The value is passed on with an as-string cast, so an entry holding a number,
				// bool or other non-string value is passed as null.
				writer.Write((ent.Value) as string);
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (ent));
			}
		}
		writer.WriteObjectEnd();
		return sb.ToString();
}
	/// <summary>
	/// Produces the same object as sj, wrapped in brackets so the result is a JSON array holding
	/// that one object, the shape sjread turns back into a single table.
	/// </summary>
	public static string sjplus (System.Collections.Hashtable ht)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		LitJson.JsonWriter writer = new LitJson.JsonWriter(sb);
		writer.WriteObjectStart();
		{
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator((ht));
			while (enumerator.MoveNext()) {
				System.Collections.DictionaryEntry ent = ((System.Collections.DictionaryEntry)(enumerator.Current));
				writer.WritePropertyName((((string)(ent.Key))));
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (ent));
				writer.Write((ent.Value) as string);
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (ent));
			}
		}
		writer.WriteObjectEnd();
		string end = sb.ToString();
		return (("[" + end) + "]");
}
	/// <summary>
	/// Parses JSON into a list of flat tables. Each property name is paired with the value of the
	/// token right after it, and every object end pushes the pairs gathered so far as one
	/// Hashtable.
	/// </summary>
	public static UnityScript.Lang.Array sjread (string str)
	{
		UnityScript.Lang.Array arr = new UnityScript.Lang.Array();
		string json = str;
		LitJson.JsonReader reader = new LitJson.JsonReader(json);
		System.Collections.Hashtable rr = new System.Collections.Hashtable();
		while (reader.Read()) {
			// Copying into stemp before starting a fresh rr keeps each pushed table separate from
			// the one filled next. For [{"a":"1"},{"b":"2"}] the result is two tables, {a:1} and
			// {b:2}.
			if ((reader.Token == LitJson.JsonToken.ObjectEnd)) {
				System.Collections.Hashtable stemp = new System.Collections.Hashtable();
				{
					System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator((rr));
					while (enumerator.MoveNext()) {
						System.Collections.DictionaryEntry entry = ((System.Collections.DictionaryEntry)(enumerator.Current));
						stemp[(entry.Key)] = entry.Value;
						UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (entry));
					}
				}
				arr.Push((stemp));
				rr.Clear();
				rr = new System.Collections.Hashtable();
				continue;
			} else {
				if ((reader.Token == LitJson.JsonToken.PropertyName)) {
					string lp = (((string)(reader.Value)));
					// Reads the value token. For a nested object or array this is its start token,
					// not its content.
					reader.Read();
					// Hashtable.Add throws ArgumentException if the same property name appears
					// twice within one object.
					rr.Add((lp), (reader.Value));
					continue;
				}
			}
		}
		return arr;
}
	/// <summary>
	/// Makes a shallow copy: keys and values are the same object references as in wantclone, so
	/// changing a mutable value through either table affects both.
	/// </summary>
	public static System.Collections.Hashtable cloneHashtable (System.Collections.Hashtable wantclone)
	{
		System.Collections.Hashtable returntable = new System.Collections.Hashtable();
		{
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator((wantclone));
			while (enumerator.MoveNext()) {
				System.Collections.DictionaryEntry entry = ((System.Collections.DictionaryEntry)(enumerator.Current));
				returntable.Add((entry.Key), (entry.Value));
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (entry));
			}
		}
		return returntable;
}
	/// <summary>
	/// Merges wantconcat into original in place. Existing keys take the incoming value and new keys
	/// are added, so afterwards original[k] equals wantconcat[k] for every key k of wantconcat;
	/// wantconcat itself is not changed.
	/// </summary>
	public static void concatHashtable (System.Collections.Hashtable original, System.Collections.Hashtable wantconcat)
	{
		{
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator((wantconcat));
			while (enumerator.MoveNext()) {
				System.Collections.DictionaryEntry itemenm = ((System.Collections.DictionaryEntry)(enumerator.Current));
				if (original.ContainsKey((itemenm.Key))) {
					original[(itemenm.Key)] = itemenm.Value;
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (itemenm));
				} else {
					original.Add((itemenm.Key), (itemenm.Value));
					UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (itemenm));
				}
			}
		}
}
	/// <summary>
	/// Hides the object and its children by disabling their Renderer components. The objects stay
	/// active, so their scripts and colliders keep running; setGameObjectVisible undoes it.
	/// </summary>
	public static void setGameObjectInvisible (UnityEngine.GameObject one)
	{
		// GetComponentsInChildren skips inactive children by default, so renderers on those keep
		// their current state.
		UnityScript.Lang.Array tagmesh = (UnityScript.Lang.Array)(one.GetComponentsInChildren(typeof(UnityEngine.Renderer)));
		{
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator((tagmesh));
			while (enumerator.MoveNext()) {
				UnityEngine.Renderer renderer = ((UnityEngine.Renderer)(enumerator.Current));
				renderer.enabled = false;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (renderer));
			}
		}
}
	/// <summary>
	/// Counterpart of setGameObjectInvisible. It re-enables every renderer found, including ones
	/// that were switched off for other reasons.
	/// </summary>
	public static void setGameObjectVisible (UnityEngine.GameObject one)
	{
		UnityScript.Lang.Array tagmesh = (UnityScript.Lang.Array)(one.GetComponentsInChildren(typeof(UnityEngine.Renderer)));
		{
			System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator((tagmesh));
			while (enumerator.MoveNext()) {
				UnityEngine.Renderer renderer = ((UnityEngine.Renderer)(enumerator.Current));
				renderer.enabled = true;
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, (renderer));
			}
		}
}
	/// <summary>
	/// Encodes a level as 2·(lvl² + 5) + 4; for lvl = 3 that is (9 + 5)·2 + 4 = 32. Because lvl is
	/// squared, -3 encodes the same as 3, and for lvl above 32767 the int arithmetic wraps.
	/// </summary>
	public static int _cryptLevel (int lvl)
	{
		return ((lvl * lvl + 5) * 2 + 4);
}
	public static int _uncryptLevel (int crypt)
	{
		// Inverse of _cryptLevel: 32 gives (32 - 4) / 2 = 14, minus 5 is 9, square root 3. Integer
		// division and the truncating cast round down values that _cryptLevel did not produce, and
		// crypt below 14 gives a negative argument to the square root.
		return (((int)(UnityEngine.Mathf.Sqrt(((((crypt - 4) / 2) - 5)))))) ;
}
	public static string _calculateSecuritySigning (string somekey, string somevalue)
	{
		// Hashes key + "ab" + value + device id + "cd" + value with CommonUtils.Md5.
		// SystemInfo.deviceUniqueIdentifier is part of the input, so a signing made on one device
		// does not match the same key and value on another.
		return CommonUtils.Md5((((((somekey + (("ab"))) + somevalue) + UnityEngine.SystemInfo.deviceUniqueIdentifier) + (("cd"))) + somevalue));
}
	public static void _generateSecuritySignings (string somekey, string somevalue)
	{
		// Stores the signing under somekey + "@hash" in _security_hash and replaces any earlier
		// entry, so only the signing of the latest value is kept.
		string signing = _calculateSecuritySigning(somekey, somevalue);
		if (_security_hash.ContainsKey((((somekey + (("@hash"))))))) {
			_security_hash[(((somekey + (("@hash")))))] = (signing);
		} else {
			_security_hash.Add((((somekey + (("@hash"))))), (signing));
}
}
	public static string _getSecuritySigning (string somekey)
	{
		// Returns the signing last stored for somekey by _generateSecuritySignings, or
		// string.Empty when none has been stored.
		if (_security_hash.ContainsKey((((somekey + (("@hash"))))))) {
			return ((string)(_security_hash[(somekey + "@hash")]));
		} else {
			return string.Empty;
}
}
	public static bool notInterfaceOnGlobalMap (UnityEngine.Vector3 mv)
	{
		// Returns false when the point lies in any of nine fixed-size rectangles and true
		// otherwise. The rectangles are placed from Screen.width and Screen.height, so they follow
		// the screen's edges and centre when the resolution changes; only the point's x and y are
		// tested.
		if (new UnityEngine.Rect((UnityEngine.Screen.width - 128 + 0), (UnityEngine.Screen.height - 233 + 193), 20, 40).Contains(mv) || new UnityEngine.Rect((UnityEngine.Screen.width - 128 + 20), (UnityEngine.Screen.height - 233 + 130), 70, 103).Contains(mv) || new UnityEngine.Rect((UnityEngine.Screen.width - 128 + 90), (UnityEngine.Screen.height - 233 + 40), 38, 193).Contains(mv)) {
			return false;
		}
		if (new UnityEngine.Rect((UnityEngine.Screen.width / 2 - 380 + 10), 0, 740, 40).Contains(mv) || new UnityEngine.Rect((UnityEngine.Screen.width / 2 - 380 + 195), 40, 170, 20).Contains(mv) || new UnityEngine.Rect(0, (UnityEngine.Screen.height - 94 + 0), 110, 94).Contains(mv)) {
			return false;
		}
		if (new UnityEngine.Rect(110, (UnityEngine.Screen.height - 94 + 60), 22, 34).Contains(mv) || new UnityEngine.Rect((UnityEngine.Screen.width / 2 - 168 + 0), (UnityEngine.Screen.height - 45 + 0), 335, 45).Contains(mv) || new UnityEngine.Rect((UnityEngine.Screen.width - 47 + 0), 80, 47, 235).Contains(mv)) {
			return false;
		}
		return true;
}
	public static System.Collections.IEnumerator _p_FadeAlphaOnSelectCube_pingpong (float timer, string fadeType, UnityEngine.GameObject someobj)
	{
		// Pulses the _TintColor alpha of someobj's material between 0.1 and 0.6, taking timer
		// seconds for each half-cycle. At the end it restarts itself with the opposite fadeType on
		// globalBus's c_DestroyController, so the pulse repeats while someobj exists. Any fadeType
		// other than "FadeIn" behaves as a fade-out.
		if (someobj)
		{
			float start = ((fadeType == (("FadeIn")))) ? (((((float)(0.1f))))) : (((((float)(0.6f)))));
			float end = ((fadeType == (("FadeIn")))) ? (((((float)(0.6f))))) : (((((float)(0.1f)))));
			float i = 0;
			// i grows by deltaTime / timer each frame, so a pass lasts about timer seconds; with
			// timer = 2 at 60 frames a second, that is about 120 frames. Lerp clamps i, so the
			// last frame sets exactly end.
			float step = 1f / timer;
			while (i <= 1f)
			{
				i += step * UnityEngine.Time.deltaTime;
				// someobj is checked every frame because it can be destroyed while the coroutine
				// waits. Once it is gone, the loop still runs out its time and the restarted
				// coroutine stops at its first check.
				if (someobj) ((UnityEngine.MeshRenderer)(someobj.GetComponent(typeof(UnityEngine.MeshRenderer)))).material.SetColor("_TintColor", new UnityEngine.Color(0.47843137f, 0.47843137f, 0.47843137f, UnityEngine.Mathf.Lerp(start, end, i)));
				yield return (null);
			}
			((c_DestroyController)(globalBus.GetComponent(typeof(c_DestroyController)))).StartCoroutine(_p_FadeAlphaOnSelectCube_pingpong(timer, (fadeType == "FadeIn") ? "FadeOut" : "FadeIn", someobj));
}
}
	public static bool _isEncyclopediaShowIt (string label)
	{
		// These are exact, case-sensitive matches against the only eight labels that are hidden;
		// any other label, null included, is shown.
		if (label == ((("towernpc_paratrooper_newyear")))) return false;
		if (label == ((("unit_paratrooper_newyear")))) return false;
		if (label == ((("paratrooper_newyear")))) return false;
		if (label == ((("towernpc_battletank_newyear")))) return false;
		if (label == ((("unit_battletank_newyear")))) return false;
		if (label == ((("battletank_newyear")))) return false;
		if (label == ((("spell_plasmabeam_newyear")))) return false;
		if (label == ((("plasmabeam_newyear")))) return false;
		return true;
}
	public static string seconds2StringForWinWindow (int nSeconds)
	{
		UnityScript.Lang.Array date = new UnityScript.Lang.Array();
		// Splits the count with integer division and remainder. Hours are printed only when
		// nonzero, but minutes and seconds always appear: 125 gives "2 minutes 5 seconds" and 0
		// gives "0 minutes 0 seconds".
		int days = ((int)(UnityEngine.Mathf.FloorToInt(((nSeconds / 86400)))));
		nSeconds = nSeconds % 86400;
		int hours = ((int)(UnityEngine.Mathf.FloorToInt(((nSeconds / 3600)))));
		nSeconds = nSeconds % 3600;
		int minutes = ((int)(UnityEngine.Mathf.FloorToInt(((nSeconds / 60)))));
		nSeconds = nSeconds % 60;
		if (hours > 0) date.Push(((hours.ToString()) + (((((" " + (("ч"))))) + (".")))));
		date.Push((minutes.ToString()) + " minutes");
		date.Push((nSeconds.ToString()) + " seconds");
		return ((string)(date.Join((((" ")))))) ;
}
	public static System.Collections.IEnumerator _p_FadeNumbers_ForWinBattleWindow (float timer, string what)
	{
		float start = 0;
		float end = 0;
		float i = 0;
		float step = 1f / timer;
		// Only "credits" does anything; for any other value the coroutine ends at once without
		// yielding.
		if (what == ((("credits"))))
		{
			// Counts _battleresult_gettingcredits_copy up from 0 to _battleresult_gettingcredits
			// over about timer seconds, one update per frame, then raises
			// _battleresult_gettingcredits_gostars.
			_battleresult_gettingcredits_copy = 0;
			end = _battleresult_gettingcredits;
			while (i <= 1f)
			{
				i += step * UnityEngine.Time.deltaTime;
				// FloorToInt keeps the displayed number whole, and Lerp clamps i at 1, so the last
				// frame reaches the full target.
				_battleresult_gettingcredits_copy = UnityEngine.Mathf.FloorToInt(UnityEngine.Mathf.Lerp(start, end, i));
				yield return (null);
			}
			_battleresult_gettingcredits_gostars = true;
			yield break;
		}
}
	public virtual void Main () {
}
	public static System.Collections.Hashtable _icetower_names_AND_times = new System.Collections.Hashtable();
	public static System.Collections.Hashtable _hardData = new System.Collections.Hashtable();
	/// <summary>
	/// Keys of _hardData are "group:name", as in the config tables.
	/// </summary>
	public static string getfromGROUPBYname (string group, string name)
	{
		// For group "tower" and name "cannon" the key is "tower:cannon". A colon inside group or
		// name is not escaped, so ("a:b", "c") and ("a", "b:c") give the same key.
		return ((group + ":") + name);
}
	/// <summary>
	/// Counterpart of TurnOffEmittersHierarchy: every emitter under someobj emits again.
	/// </summary>
	public static void _p_StartPsEmitting (UnityEngine.GameObject someobj)
	{
		// GetComponentsInChildren finds only emitters on active objects, so inactive children keep
		// their current emit setting.
		foreach (UnityEngine.ParticleEmitter emitter in someobj.GetComponentsInChildren(typeof(UnityEngine.ParticleEmitter))) {
			emitter.emit = true;
		}
}
}
