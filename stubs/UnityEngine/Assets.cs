// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	// Blank placeholders: a texture is a name and a size, a clip a name and a length.
	public class Texture : Object
	{
		/// <summary>
		/// Unity takes a texture's size from its image data. Here any texture made without a given
		/// size is 64 by 64.
		/// </summary>
		public int width { get; set; } = 64;
		public int height { get; set; } = 64;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public sealed class AudioClip : Object
	{
		/// <summary>
		/// Unity has no public constructor for AudioClip, and its length is read-only and comes
		/// from the sound data. Here both the name and the length are set freely.
		/// </summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; set; }
	}

	// A movie plays for its length in scaled time.
	public sealed class MovieTexture : Texture
	{
		bool _playing;
		double _played, _since;

		public MovieTexture(string name, float length, bool ready)
		{
			this.name = name;
			this.length = length;
			isReadyToPlay = ready;
			audioClip = new AudioClip(name, length);
		}

		public float length { get; set; }
		public bool loop { get; set; }
		public bool isReadyToPlay { get; private set; }
		public AudioClip audioClip { get; private set; }

		double Played { get { return _playing ? _played + (Time.preciseTime - _since) : _played; } }

		public bool isPlaying { get { return _playing && (loop || Played < length); } }

		/// <summary>
		/// No frames are decoded: playing only advances the counted time. A finished movie that
		/// does not loop starts again from zero.
		/// </summary>
		public void Play()
		{
			if (_playing) return;
			if (!loop && _played >= length) _played = 0;
			_playing = true;
			_since = Time.preciseTime;
		}

		public void Pause()
		{
			if (!_playing) return;
			_played = Math.Min(Played, loop ? double.MaxValue : length);
			_playing = false;
		}
	}

	// A plain-text bundle (see "Stand-ins and replacements (stubs/)" in README.md and the .unity3d
	// files in data/): asset lines, each object followed by its child, component and set lines.
	public sealed class AssetBundle : Object
	{
		internal static readonly HashSet<string> loadedFiles = new HashSet<string>();

		readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		// A name the bundle gives to assets of several kinds (a sound and an effect): Load(name)
		// finds the first, Load(name, type) the first of that type.
		readonly List<Object> sameNamed = new List<Object>();
		readonly string file;
		bool unloaded;

		AssetBundle(string file)
		{
			this.file = file;
			name = Path.GetFileName(file);
		}

		public Object Load(string name)
		{
			Object o;
			if (unloaded || name == null || !assets.TryGetValue(name, out o) || !o) return null;
			return o;
		}

		public Object Load(string name, Type type)
		{
			Object o = Load(name);
			if (o != null && !type.IsInstanceOfType(o)) o = sameNamed.Find(x => x && x.name == name && type.IsInstanceOfType(x));
			return o != null && type.IsInstanceOfType(o) ? o : null;
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			if (unloaded) return;
			unloaded = true;
			loadedFiles.Remove(file);
			if (unloadAllLoadedObjects)
				foreach (Object o in assets.Values.Concat(sameNamed)) Engine.DestroyNow(o);
		}

		// ---- reading the bundle file ----

		internal static AssetBundle Read(string file, string text)
		{
			AssetBundle b = new AssetBundle(file);
			var deferred = new List<Action>();
			GameObject current = null;
			string[] lines = text.TrimStart('\uFEFF').Replace("\r", "").Split('\n');
			for (int n = 0; n < lines.Length; n++)
			{
				string line = lines[n].Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				string where = Path.GetFileName(file) + ":" + (n + 1) + ": ";
				try
				{
					string[] words = Words(line);
					switch (words[0])
					{
						case "asset":
							current = null;
							if (words.Length < 3) throw new FormatException("asset NAME KIND expected");
							var opts = Options(words, 3);
							if (b.assets.ContainsKey(words[1])) b.sameNamed.Add(b.MakeAsset(words[1], words[2], opts, out current));
							else b.assets[words[1]] = b.MakeAsset(words[1], words[2], opts, out current);
							break;
						case "child":
							if (current == null) throw new FormatException("child outside an object asset");
							if (words.Length < 2) throw new FormatException("child PATH expected");
							Transform c = MakePath(current.transform, words[1]);
							ApplyObjectOptions(c.gameObject, Options(words, 2));
							break;
						case "component":
						{
							if (current == null) throw new FormatException("component outside an object asset");
							if (words.Length < 2) throw new FormatException("component TYPE expected");
							Type t = FindType(words[1], true);
							if (t == null) throw new FormatException("no component type " + words[1]);
							Target(current, Options(words, 2)).AddComponent(t);
							break;
						}
						case "set":
							if (current == null) throw new FormatException("set outside an object asset");
							b.ParseSet(current, line.Substring(3).Trim(), where, deferred);
							break;
						default:
							throw new FormatException("unknown statement " + words[0]);
					}
				}
				catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
				{
					Engine.Error("bundle " + where + e.Message);
				}
			}
			foreach (Action a in deferred) a();
			return b;
		}

		// Words split at blanks; a name with blanks is quoted: child "a/b c" or at="a/b c".
		static string[] Words(string line)
		{
			var words = new List<string>();
			foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(line, "(?:[^\\s\"]+|\"[^\"]*\")+"))
				words.Add(m.Value.Replace("\"", ""));
			return words.ToArray();
		}

		static Dictionary<string, string> Options(string[] words, int from)
		{
			var d = new Dictionary<string, string>();
			for (int i = from; i < words.Length; i++)
			{
				int eq = words[i].IndexOf('=');
				if (eq <= 0) throw new FormatException("option KEY=VALUE expected, got " + words[i]);
				d[words[i].Substring(0, eq)] = words[i].Substring(eq + 1);
			}
			return d;
		}

		static float Num(Dictionary<string, string> opts, string key, float def)
		{
			string v;
			return opts.TryGetValue(key, out v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : def;
		}

		Object MakeAsset(string name, string kind, Dictionary<string, string> opts, out GameObject obj)
		{
			obj = null;
			switch (kind)
			{
				case "texture":
					Texture2D tex = new Texture2D((int)Num(opts, "width", 64), (int)Num(opts, "height", 64));
					tex.name = name;
					return tex;
				case "audio":
					return new AudioClip(name, Num(opts, "length", 1f));
				case "movie":
					return new MovieTexture(name, Num(opts, "length", 1f), true);
				case "object":
					obj = new GameObject(name, false);
					ApplyObjectOptions(obj, opts);
					return obj;
				default:
					throw new FormatException("unknown asset kind " + kind);
			}
		}

		static void ApplyObjectOptions(GameObject go, Dictionary<string, string> opts)
		{
			string v;
			if (opts.TryGetValue("tag", out v)) go.tag = v;
			if (opts.TryGetValue("layer", out v)) go.layer = int.Parse(v);
		}

		static Transform MakePath(Transform from, string path)
		{
			Transform t = from;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = t.Find(part);
				if (next == null)
				{
					next = new GameObject(part, false).transform;
					next.SetParentRaw(t);
				}
				t = next;
			}
			return t;
		}

		static GameObject Target(GameObject current, Dictionary<string, string> opts)
		{
			string at;
			if (!opts.TryGetValue("at", out at)) return current;
			Transform t = current.transform.Find(at);
			if (t == null) throw new FormatException("no child " + at + " under " + current.name);
			return t.gameObject;
		}

		// TYPE.MEMBER=VALUE [at=PATH]
		void ParseSet(GameObject current, string rest, string where, List<Action> deferred)
		{
			var opts = new Dictionary<string, string>();
			int atPos = rest.LastIndexOf(" at=", StringComparison.Ordinal);
			if (atPos > 0 && rest.IndexOf('=') < atPos)
			{
				opts["at"] = rest.Substring(atPos + 4).Trim().Trim('"');
				rest = rest.Substring(0, atPos).Trim();
			}
			int eq = rest.IndexOf('=');
			if (eq <= 0) throw new FormatException("set TYPE.MEMBER=VALUE expected");
			string left = rest.Substring(0, eq).Trim();
			string value = rest.Substring(eq + 1).Trim();
			int dot = left.LastIndexOf('.');
			if (dot <= 0) throw new FormatException("set TYPE.MEMBER=VALUE expected");
			string typeName = left.Substring(0, dot), member = left.Substring(dot + 1);

			GameObject go = Target(current, opts);
			object target;
			if (typeName == "GameObject" || typeName == "UnityEngine.GameObject") target = go;
			else
			{
				Type t = FindType(typeName, true);
				if (t == null) throw new FormatException("no component type " + typeName);
				Component comp = go.GetComponent(t);
				if (comp == null) throw new FormatException(go.name + " has no component " + typeName);
				target = comp;
			}
			Type memberType;
			Action<object> assign = Member(target, member, out memberType);
			if (assign == null) throw new FormatException(target.GetType().Name + " has no settable member " + member);

			// an asset named before it is defined is looked up when the whole file is read
			bool refersToLater = false;
			if (typeof(Object).IsAssignableFrom(memberType) || (memberType.IsArray && typeof(Object).IsAssignableFrom(memberType.GetElementType())))
			{
				foreach (string part in value.Trim('"').Split(memberType.IsArray ? (value.Contains(";") ? ';' : ',') : ';'))
				{
					string n = part.Trim();
					if (n.Length > 0 && n != "null" && !assets.ContainsKey(n.Split('/')[0]) && !assets.ContainsKey(n)) refersToLater = true;
				}
			}
			Action apply = () =>
			{
				try { assign(Convert(value, memberType)); }
				catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
				{
					Engine.Error("bundle " + where + e.Message);
				}
			};
			if (refersToLater) deferred.Add(apply);
			else apply();
		}

		static Action<object> Member(object target, string member, out Type memberType)
		{
			memberType = null;
			const System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public
				| System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly;
			for (Type t = target.GetType(); t != null; t = t.BaseType)
			{
				var f = t.GetField(member, flags);
				if (f != null && !f.IsInitOnly)
				{
					memberType = f.FieldType;
					return v => f.SetValue(target, v);
				}
				var p = t.GetProperty(member, flags);
				if (p != null && p.CanWrite && p.GetIndexParameters().Length == 0)
				{
					memberType = p.PropertyType;
					return v => p.SetValue(target, v);
				}
			}
			return null;
		}

		object Convert(string raw, Type type)
		{
			var inv = System.Globalization.CultureInfo.InvariantCulture;
			string s = raw;
			if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
			if (type == typeof(string)) return s;
			if (s == "null" && !type.IsValueType) return null;
			if (type == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
			if (type.IsEnum)
			{
				int iv;
				return int.TryParse(s, out iv) ? Enum.ToObject(type, iv) : Enum.Parse(type, s, true);
			}
			if (type.IsPrimitive) return System.Convert.ChangeType(double.Parse(s, inv), type, inv);
			if (type == typeof(LayerMask)) return (LayerMask)int.Parse(s, inv);
			if (type == typeof(Vector3) || type == typeof(Vector2) || type == typeof(Color) || type == typeof(Rect) || type == typeof(Quaternion))
			{
				string[] parts = s.Split(',');
				float[] f = new float[parts.Length];
				for (int i = 0; i < parts.Length; i++) f[i] = float.Parse(parts[i].Trim(), inv);
				float F(int i) { return i < f.Length ? f[i] : 0f; }
				if (type == typeof(Vector3)) return new Vector3(F(0), F(1), F(2));
				if (type == typeof(Vector2)) return new Vector2(F(0), F(1));
				if (type == typeof(Rect)) return new Rect(F(0), F(1), F(2), F(3));
				if (type == typeof(Quaternion)) return Quaternion.Euler(F(0), F(1), F(2));
				return new Color(F(0), F(1), F(2), f.Length > 3 ? f[3] : 1f);
			}
			if (type.IsArray)
			{
				Type et = type.GetElementType();
				bool compound = et == typeof(Vector3) || et == typeof(Vector2) || et == typeof(Color) || et == typeof(Rect) || et == typeof(Quaternion);
				string[] parts = s.Length == 0 ? new string[0] : (s.Contains(";") || compound ? s.Split(';') : s.Split(','));
				System.Array a = System.Array.CreateInstance(et, parts.Length);
				for (int i = 0; i < parts.Length; i++) a.SetValue(Convert(parts[i].Trim(), et), i);
				return a;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				// NAME of an asset of this bundle, or NAME/child/path inside an object asset
				string assetName = s, path = null;
				Object found;
				if (!assets.TryGetValue(assetName, out found))
				{
					int slash = s.IndexOf('/');
					if (slash > 0) { assetName = s.Substring(0, slash); path = s.Substring(slash + 1); }
					if (!assets.TryGetValue(assetName, out found)) throw new FormatException("no asset " + s + " in this bundle");
				}
				GameObject go = found as GameObject;
				if (go != null && path != null)
				{
					Transform t = go.transform.Find(path);
					if (t == null) throw new FormatException("no child " + path + " under " + assetName);
					go = t.gameObject;
					found = go;
				}
				if (type.IsInstanceOfType(found)) return found;
				if (go != null && typeof(Component).IsAssignableFrom(type))
				{
					Component c = go.GetComponent(type);
					if (c != null) return c;
				}
				throw new FormatException("asset " + s + " is not a " + type.Name);
			}
			throw new FormatException("cannot set a member of type " + type.Name);
		}

		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

		// A type by full or simple name, in any loaded assembly (UnityEngine types first).
		internal static Type FindType(string name, bool component)
		{
			Type found;
			if (typeCache.TryGetValue(name, out found)) return found;
			Type byName = null;
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); }
				catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
				{
					if (t == null || (component && !typeof(Component).IsAssignableFrom(t))) continue;
					if (t.FullName == name) { found = t; break; }
					if (t.Name == name && (byName == null || t.Namespace == "UnityEngine")) byName = t;
				}
				if (found != null) break;
			}
			found = found ?? byName;
			if (found != null) typeCache[name] = found;
			return found;
		}
	}

	// Reads local files at once: file://PATH (also file:PATH). Done as soon as it is made.
	public sealed class WWW : IDisposable
	{
		readonly string path;
		AssetBundle _bundle;
		bool _bundleRead;

		public WWW(string url)
		{
			this.url = url;
			string p = null;
			if (url.StartsWith("file://")) p = url.Substring(7);
			else if (url.StartsWith("file:")) p = url.Substring(5);
			// Only file URLs are read here. Any other scheme, such as http, sets error at once,
			// whereas Unity would fetch it over the network.
			if (p == null) { error = "Unsupported URL " + url; return; }
			if (!File.Exists(p) && File.Exists(Uri.UnescapeDataString(p))) p = Uri.UnescapeDataString(p);
			if (!File.Exists(p)) { error = "Couldn't open file " + p; return; }
			path = Path.GetFullPath(p);
			bytes = File.ReadAllBytes(path);
		}

		public string url { get; private set; }
		public string error { get; private set; }
		/// <summary>
		/// This is always 1 because the constructor has already read the whole file. Unity reports
		/// download progress from 0 up to 1.
		/// </summary>
		public float progress { get { return 1f; } }
		public byte[] bytes { get; private set; }
		public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }

		string BaseName { get { return Path.GetFileNameWithoutExtension(path); } }

		public AssetBundle assetBundle
		{
			get
			{
				if (_bundleRead) return _bundle;
				_bundleRead = true;
				if (bytes == null) return null;
				if (AssetBundle.loadedFiles.Contains(path))
				{
					Engine.Error("The asset bundle '" + url + "' can't be loaded because another asset bundle with the same files is already loaded.");
					return null;
				}
				_bundle = AssetBundle.Read(path, text);
				AssetBundle.loadedFiles.Add(path);
				return _bundle;
			}
		}

		// A blank texture named after the file; a PNG gives its real size.
		public Texture2D texture
		{
			get
			{
				if (bytes == null) return null;
				int w = 64, h = 64;
				// Pixels are never decoded. Only a PNG's width and height are read from its
				// header, big-endian at bytes 16 to 23. Any other image, such as a JPEG, gives a
				// blank 64 by 64 texture, whereas Unity decodes the image.
				if (bytes.Length >= 24 && bytes[0] == 0x89 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
				{
					w = (bytes[16] << 24) | (bytes[17] << 16) | (bytes[18] << 8) | bytes[19];
					h = (bytes[20] << 24) | (bytes[21] << 16) | (bytes[22] << 8) | bytes[23];
				}
				Texture2D t = new Texture2D(w, h);
				t.name = BaseName;
				return t;
			}
		}

		// A movie named after the file; a text placeholder may give "length=SECONDS" (1 s otherwise).
		public MovieTexture movie
		{
			get
			{
				if (bytes == null) return new MovieTexture("", 0f, false);
				float length = 1f;
				// Unity decodes a real movie file. Here the file is read as text and only a
				// length=SECONDS word is used; if there are several, the last valid one wins.
				foreach (string word in text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries))
				{
					float v;
					if (word.StartsWith("length=") && float.TryParse(word.Substring(7), System.Globalization.NumberStyles.Float,
						System.Globalization.CultureInfo.InvariantCulture, out v)) length = v;
				}
				return new MovieTexture(BaseName, length, true);
			}
		}

		/// <summary>
		/// Unity's Dispose aborts a running download and frees it. Here there is nothing to do,
		/// since the constructor reads the file at once.
		/// </summary>
		public void Dispose() { }
	}
}
