// Replacement for iTween (the tweening plugin): small working version written from the game's calls.
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

// Each running tween is an iTween component on the object it moves. It advances in Update with
// the scaled frame time, sends the "oncomplete" message when done and then removes itself.
// A new tween of the same sort (moving, rotating, shaking) on an object replaces the running one.
public class iTween : MonoBehaviour
{
	enum Kind { MoveTo, MoveAdd, RotateAdd, Shake }

	Kind kind;
	Hashtable args;
	float time = 1f;
	float delay;
	float elapsed;
	bool started;
	bool finished;
	/// <summary>
	/// The default ease is linear in this stub, while iTween's own default ease is easeOutExpo.
	/// </summary>
	string easeType = "linear";
	bool isLocal;
	Space space = Space.Self;
	Vector3 amount;
	float applied;
	Vector3 from;
	Vector3 to;
	Vector3[] points;
	float[] lengths;
	bool orientToPath;
	Vector3 shakeOffset;

	// ---- the calls the game makes ----

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.MoveTo, args);
	}

	public static void MoveAdd(GameObject target, Hashtable args)
	{
		Launch(target, Kind.MoveAdd, args);
	}

	public static void RotateAdd(GameObject target, Hashtable args)
	{
		Launch(target, Kind.RotateAdd, args);
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.Shake, Hash("amount", amount, "time", time));
	}

	// Removes the tweens running on target (they stop where they are).
	public static void Stop(GameObject target)
	{
		StopWhere(target, null);
	}

	// Eases current toward target: each frame covers speed * deltaTime of the distance left.
	public static float FloatUpdate(float current, float target, float speed)
	{
		float step = speed * Time.deltaTime;
		// Here the step is capped at 1, so a long frame lands exactly on target. iTween adds
		// (target - current) * speed * deltaTime with no cap and can overshoot.
		if (step > 1f)
			step = 1f;
		return current + (target - current) * step;
	}

	// A Hashtable from key, value, key, value...
	public static Hashtable Hash(params object[] args)
	{
		// An odd number of arguments throws here, while iTween logs an error and returns null
		// instead.
		if (args.Length % 2 != 0)
			throw new ArgumentException("iTween.Hash needs key/value pairs: got an odd number of arguments.");
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2)
			h[args[i]] = args[i + 1];
		return h;
	}

	// ---- setting up ----

	static bool SameSort(Kind a, Kind b)
	{
		bool moveA = a == Kind.MoveTo || a == Kind.MoveAdd, moveB = b == Kind.MoveTo || b == Kind.MoveAdd;
		return moveA ? moveB : a == b;
	}

	// Ends the tweens on target (all of them, or those of the same sort as a new one).
	static void StopWhere(GameObject target, Kind? sameSortAs)
	{
		if (target == null)
			return;
		foreach (Component c in target.GetComponents(typeof(iTween)))
		{
			iTween t = (iTween)c;
			if (t.finished || (sameSortAs.HasValue && !SameSort(t.kind, sameSortAs.Value)))
				continue;
			t.finished = true;
			Destroy(t);
		}
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if ((object)target == null)
			throw new ArgumentNullException("target", "iTween: no object to tween.");
		StopWhere(target, kind);
		iTween tween = target.AddComponent<iTween>();
		tween.Setup(kind, args ?? new Hashtable());
	}

	/// <summary>
	/// Only these keys are read. iTween keys such as looptype, onstart and onupdate are ignored in
	/// this stub.
	/// </summary>
	void Setup(Kind kind, Hashtable args)
	{
		this.kind = kind;
		this.args = args;
		if (args.ContainsKey("time"))
			time = RuntimeServices.UnboxSingle(args["time"]);
		if (args.ContainsKey("delay"))
			delay = RuntimeServices.UnboxSingle(args["delay"]);
		if (args["easetype"] != null)
			easeType = args["easetype"].ToString();
		if (args.ContainsKey("islocal"))
			isLocal = RuntimeServices.ToBool(args["islocal"]);
		if (args.ContainsKey("space"))
			space = (Space)args["space"];
		if (args.ContainsKey("orienttopath"))
			orientToPath = RuntimeServices.ToBool(args["orienttopath"]);
		if (args["amount"] is Vector3)
			amount = (Vector3)args["amount"];
		else
			amount = new Vector3(Axis("x", 0f), Axis("y", 0f), Axis("z", 0f));
	}

	float Axis(string key, float otherwise)
	{
		return args.ContainsKey(key) ? RuntimeServices.UnboxSingle(args[key]) : otherwise;
	}

	Vector3 Position
	{
		get { return isLocal ? transform.localPosition : transform.position; }
		set
		{
			if (isLocal)
				transform.localPosition = value;
			else
				transform.position = value;
		}
	}

	// Runs when the delay is over: reads where the object is now and where it goes.
	void Begin()
	{
		started = true;
		if (kind != Kind.MoveTo)
			return;
		from = Position;
		object path = args["path"];
		if (path != null)
		{
			List<Vector3> list = new List<Vector3>();
			list.Add(from);
			foreach (object p in (IEnumerable)path)
				list.Add(p is Transform ? (isLocal ? ((Transform)p).localPosition : ((Transform)p).position) : (Vector3)p);
			points = list.ToArray();
		}
		else
		{
			Vector3 goal = from;
			object position = args["position"];
			if (position is Transform)
				goal = isLocal ? ((Transform)position).localPosition : ((Transform)position).position;
			else if (position is Vector3)
				goal = (Vector3)position;
			to = new Vector3(Axis("x", goal.x), Axis("y", goal.y), Axis("z", goal.z));
			points = new Vector3[] { from, to };
		}
		lengths = new float[points.Length];
		for (int i = 1; i < points.Length; i++)
			lengths[i] = lengths[i - 1] + Vector3.Distance(points[i - 1], points[i]);
		if (!args.ContainsKey("time") && args.ContainsKey("speed"))
		{
			float speed = RuntimeServices.UnboxSingle(args["speed"]);
			time = speed > 0f ? lengths[lengths.Length - 1] / speed : 0f;
		}
	}

	// ---- running ----

	public void Update()
	{
		if (finished)
			return;
		float dt = Time.deltaTime;
		if (!started)
		{
			if (delay > 0f)
			{
				delay -= dt;
				if (delay > 0f)
					return;
			}
			Begin();
		}
		elapsed += dt;
		float t = (time <= 0f || elapsed + 0.0001f >= time) ? 1f : elapsed / time;
		Apply(t);
		if (t >= 1f)
			Complete();
	}

	void Apply(float t)
	{
		float e = t >= 1f ? 1f : Ease(easeType, t);
		switch (kind)
		{
			case Kind.MoveTo:
				MoveAlong(e);
				break;
			case Kind.MoveAdd:
			{
				float d = e - applied;
				transform.Translate(amount.x * d, amount.y * d, amount.z * d, space);
				applied = e;
				break;
			}
			case Kind.RotateAdd:
			{
				float d = e - applied;
				transform.Rotate(amount.x * d, amount.y * d, amount.z * d, space);
				applied = e;
				break;
			}
			case Kind.Shake:
			{
				float left = 1f - t;
				Vector3 offset = t >= 1f ? new Vector3(0f, 0f, 0f) : new Vector3(
					UnityEngine.Random.Range(-amount.x, amount.x) * left,
					UnityEngine.Random.Range(-amount.y, amount.y) * left,
					UnityEngine.Random.Range(-amount.z, amount.z) * left);
				transform.position = transform.position - shakeOffset + offset;
				shakeOffset = offset;
				break;
			}
		}
	}

	// Places the object at fraction e of the way along its points (by distance).
	void MoveAlong(float e)
	{
		float total = lengths[lengths.Length - 1];
		Vector3 here = PointAt(e * total);
		if (orientToPath && !isLocal)
		{
			Vector3 ahead = PointAt(Math.Min(total, e * total + 0.05f * Math.Max(total, 1f)));
			if (Vector3.Distance(ahead, here) > 0.0001f)
				transform.LookAt(ahead);
		}
		Position = here;
	}

	Vector3 PointAt(float distance)
	{
		int last = points.Length - 1;
		if (distance <= 0f || last == 0)
			return points[0];
		for (int i = 1; i <= last; i++)
		{
			if (distance <= lengths[i] || i == last)
			{
				float seg = lengths[i] - lengths[i - 1];
				float f = seg > 0f ? Math.Min(1f, (distance - lengths[i - 1]) / seg) : 1f;
				Vector3 a = points[i - 1], b = points[i];
				return new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
			}
		}
		return points[last];
	}

	void Complete()
	{
		finished = true;
		Destroy(this);
		string message = args["oncomplete"] as string;
		if (message != null)
		{
			GameObject receiver = args["oncompletetarget"] as GameObject;
			if ((object)receiver == null)
				receiver = gameObject;
			receiver.SendMessage(message, args["oncompleteparams"]);
		}
	}

	// Fraction of the change done at time fraction t (0..1).
	static float Ease(string name, float t)
	{
		switch (name)
		{
			case "easeInQuad": return t * t;
			case "easeOutQuad": return t * (2f - t);
			case "easeInOutQuad": return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case "easeInCubic": return t * t * t;
			case "easeOutCubic": return 1f - (1f - t) * (1f - t) * (1f - t);
			case "easeInOutCubic": return t < 0.5f ? 4f * t * t * t : 1f - 4f * (1f - t) * (1f - t) * (1f - t);
			case "easeInSine": return 1f - (float)Math.Cos(t * Math.PI / 2);
			case "easeOutSine": return (float)Math.Sin(t * Math.PI / 2);
			case "easeInOutSine": return (1f - (float)Math.Cos(t * Math.PI)) / 2f;
			case "easeInExpo": return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
			case "easeOutExpo": return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
			// Any other name, such as easeOutBounce or spring, moves linearly here, unlike iTween,
			// which has its own curves for them.
			default: return t;
		}
	}
}
