// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	// Plays a clip for its length in scaled time (a looping source plays until stopped).
	public class AudioSource : Behaviour
	{
		bool _playing;
		double _played, _since;

		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		/// <summary>
		/// Volume and mute are only stored, because this stub makes no sound. Unity applies them to
		/// the sound it plays.
		/// </summary>
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }

		double Played { get { return _playing ? _played + (Time.preciseTime - _since) : _played; } }

		public bool isPlaying { get { return _playing && clip != null && (loop || Played < clip.length); } }

		public void Play()
		{
			if (clip == null) return;
			if (!_playing && _played > 0 && (loop || _played < clip.length))
			{
				// resumes after Pause
				_playing = true;
				_since = Time.preciseTime;
				return;
			}
			_played = 0;
			_playing = true;
			_since = Time.preciseTime;
		}

		public void Pause()
		{
			if (!_playing) return;
			_played = Played;
			_playing = false;
		}

		public void Stop()
		{
			_playing = false;
			_played = 0;
		}
	}

	// The state of one clip: its time advances while it plays.
	public sealed class AnimationState
	{
		float _time, _speed = 1f;
		double _syncedAt;
		bool _enabled;

		internal AnimationState(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public string name { get; private set; }
		public float length { get; internal set; }
		public WrapMode wrapMode { get; set; }
		public int layer { get; set; }
		/// <summary>
		/// Weight is only stored, and no clip moves any transform here. Unity samples each clip and
		/// blends states by weight.
		/// </summary>
		public float weight { get; set; } = 1f;

		// Brings time up to now; a Once clip stops and rewinds at its end.
		void Sync()
		{
			if (_enabled)
			{
				_time += (float)(Time.preciseTime - _syncedAt) * _speed;
				if ((wrapMode == WrapMode.Once || wrapMode == WrapMode.Default) && (_speed >= 0 ? _time >= length : _time <= 0))
				{
					_enabled = false;
					_time = 0;
				}
			}
			_syncedAt = Time.preciseTime;
		}

		public float time
		{
			get { Sync(); return _time; }
			set { Sync(); _time = value; }
		}

		public float speed
		{
			get { return _speed; }
			set { Sync(); _speed = value; }
		}

		public bool enabled
		{
			get { Sync(); return _enabled; }
			set { Sync(); _enabled = value; }
		}

		internal AnimationState CopyState()
		{
			AnimationState s = new AnimationState(name, length);
			s.wrapMode = wrapMode;
			s.layer = layer;
			s.weight = weight;
			s._speed = _speed;
			return s;
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		public const float DefaultLength = 1f;

		readonly List<AnimationState> states = new List<AnimationState>();

		public WrapMode wrapMode { get; set; }

		// Stand-in extra for bundles and the host: declares clips and lengths, "name:seconds,name:seconds".
		public string clipLengths
		{
			get
			{
				var parts = new List<string>();
				foreach (AnimationState s in states) parts.Add(s.name + ":" + s.length.ToString(CultureInfo.InvariantCulture));
				return string.Join(",", parts);
			}
			set
			{
				foreach (string part in (value ?? "").Split(','))
				{
					if (part.Trim().Length == 0) continue;
					int colon = part.LastIndexOf(':');
					string n = colon < 0 ? part.Trim() : part.Substring(0, colon).Trim();
					float len = colon < 0 ? DefaultLength : float.Parse(part.Substring(colon + 1), CultureInfo.InvariantCulture);
					State(n).length = len;
				}
			}
		}

		/// <summary>
		/// Unlike Unity, where an unknown name has no state, any name used here makes a new state
		/// with DefaultLength and the component's wrap mode.
		/// </summary>
		AnimationState State(string name)
		{
			foreach (AnimationState s in states) if (s.name == name) return s;
			AnimationState ns = new AnimationState(name, DefaultLength);
			ns.wrapMode = wrapMode;
			states.Add(ns);
			return ns;
		}

		// Created on demand with the default length.
		public AnimationState this[string name] { get { return name == null ? null : State(name); } }

		public int GetClipCount() { return states.Count; }

		public IEnumerator GetEnumerator() { return states.ToArray().GetEnumerator(); }

		// The first clip is the default one.
		public bool Play()
		{
			if (states.Count == 0) return false;
			return Play(states[0].name);
		}

		/// <summary>
		/// This always returns true, because an unknown name gets a new state here. Unity returns
		/// false when there is no such clip to play.
		/// </summary>
		public bool Play(string animation)
		{
			AnimationState target = State(animation);
			foreach (AnimationState s in states)
				if (s != target && s.layer == target.layer) { s.enabled = false; s.time = 0; }
			if (!target.enabled) target.time = 0;
			target.enabled = true;
			return true;
		}

		public void CrossFade(string animation) { CrossFade(animation, 0.3f); }

		/// <summary>
		/// fadeLength is ignored. Other states on the target's layer stop at once and keep their
		/// time, whereas Unity fades their weights over fadeLength seconds.
		/// </summary>
		public void CrossFade(string animation, float fadeLength)
		{
			AnimationState target = State(animation);
			foreach (AnimationState s in states)
				if (s != target && s.layer == target.layer) s.enabled = false;
			if (!target.enabled) target.time = 0;
			target.enabled = true;
		}

		public void Rewind()
		{
			foreach (AnimationState s in states) s.time = 0;
		}

		public void Rewind(string name)
		{
			foreach (AnimationState s in states) if (s.name == name) s.time = 0;
		}

		public void Stop()
		{
			foreach (AnimationState s in states) { s.enabled = false; s.time = 0; }
		}

		internal override void CopyExtraTo(Component copy, Dictionary<Object, Object> map)
		{
			Animation a = (Animation)copy;
			a.states.Clear();
			foreach (AnimationState s in states) a.states.Add(s.CopyState());
		}
	}
}
