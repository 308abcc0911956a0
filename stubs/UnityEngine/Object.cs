// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
#pragma warning disable SYSLIB0050 // the NotSerialized / Serializable flags are what Unity's serialiser reads
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// Base of everything the engine owns. A wasDestroyed Object compares equal to null, as in Unity.
	public class Object
	{
		string _name = "";
		internal bool wasDestroyed;

		public virtual string name
		{
			get { return _name; }
			set { _name = value ?? ""; }
		}

		internal static bool IsAlive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.wasDestroyed;
		}

		public static implicit operator bool(Object exists) { return IsAlive(exists); }

		public static bool operator ==(Object x, Object y)
		{
			bool xa = IsAlive(x), ya = IsAlive(y);
			if (!xa || !ya) return xa == ya;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public override bool Equals(object other)
		{
			if (other == null) return !IsAlive(this);
			Object o = other as Object;
			return !ReferenceEquals(o, null) && this == o;
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// ---- Destroy ----

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		// Takes effect at the end of the frame, or after t seconds of scaled time.
		public static void Destroy(Object obj, float t)
		{
			if (!IsAlive(obj)) return;
			if (obj is Transform)
			{
				Engine.Error("Can't destroy Transform component of '" + obj.name + "'. Destroy the GameObject instead.");
				return;
			}
			Engine.ScheduleDestroy(obj, t);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsAlive(obj)) return;
			if (obj is Transform)
			{
				Engine.Error("Can't destroy Transform component of '" + obj.name + "'. Destroy the GameObject instead.");
				return;
			}
			Engine.DestroyNow(obj);
		}

		// ---- Instantiate ----

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, position, rotation);
		}

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!IsAlive(original)) throw new ArgumentException("The thing you want to instantiate is null.");
			GameObject srcGo = original as GameObject;
			if (ReferenceEquals(srcGo, null) && original is Component) srcGo = ((Component)original).gameObject;
			if (ReferenceEquals(srcGo, null))
			{
				// Objects that are neither GameObjects nor components get a shallow
				// MemberwiseClone here. A cloned Material therefore shares its colour, float,
				// texture and offset dictionaries with the original, so a Set call on one shows on
				// both, while Unity's Instantiate gives an independent material.
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(srcGo, null, map);
			root.name = srcGo.name + "(Clone)";
			if (position.HasValue) root.transform.localPosition = position.Value;
			else root.transform.localPosition = srcGo.transform.position;
			if (rotation.HasValue) root.transform.localRotation = rotation.Value;
			else root.transform.localRotation = srcGo.transform.rotation;

			foreach (var pair in map)
			{
				Component src = pair.Key as Component;
				if (src == null || src is Transform) continue;
				CopyFields(src, (Component)pair.Value, map);
			}
			root.Activate();
			if (original is Component) return map[original];
			return root;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, true);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfFlag = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			Transform t = go.transform;
			t.SetParentRaw(parent);
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				go.AttachRaw(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform.children)
				CopyTree(child.gameObject, t, map);
			return go;
		}

		// Copies the component's field values by reflection. References to objects of the copied tree
		// point to the copies; other engine objects are kept. Collections the engine cannot serialise
		// (Hashtable, UnityScript Array...) keep the value the new instance's constructor gave them.
		// As in Unity, a script's private fields are not copied from a live object (only from a
		// template, whose private values can only come from its bundle).
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			bool template = !src.gameObject.inScene;
			for (Type t = src.GetType(); t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				if (t == typeof(MonoBehaviour)) continue;
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
					if (!f.IsPublic && !engineType && !template && !f.IsDefined(typeof(SerializeField), true)) continue;
					object value = f.GetValue(src);
					bool ok;
					object copied = CopyValue(value, f.FieldType, map, 0, out ok);
					if (ok) f.SetValue(dst, copied);
				}
			}
			src.CopyExtraTo(dst, map);
		}

		internal static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth, out bool ok)
		{
			ok = true;
			if (value == null) return null;
			if (value is Object)
			{
				Object mapped;
				if (map.TryGetValue((Object)value, out mapped)) return mapped;
				return value;
			}
			Type vt = value.GetType();
			if (vt.IsValueType || value is string) return value;
			if (depth > 8) { ok = false; return null; }
			if (value is System.Array)
			{
				System.Array a = (System.Array)value;
				Type et = vt.GetElementType();
				if (a.Rank != 1) { ok = false; return null; }
				System.Array na = System.Array.CreateInstance(et, a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					bool eok;
					object e = CopyValue(a.GetValue(i), et, map, depth + 1, out eok);
					if (eok) na.SetValue(e, i);
				}
				return na;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(vt);
				Type et = vt.GetGenericArguments()[0];
				foreach (object e in (IList)value)
				{
					bool eok;
					object ce = CopyValue(e, et, map, depth + 1, out eok);
					nl.Add(eok ? ce : null);
				}
				return nl;
			}
			// Plain [Serializable] classes of the game are copied member by member, as Unity serialises them.
			if ((vt.Attributes & TypeAttributes.Serializable) != 0 && !IsLibraryType(vt) && !typeof(Delegate).IsAssignableFrom(vt) && vt.GetConstructor(Type.EmptyTypes) != null)
			{
				object nv = Activator.CreateInstance(vt);
				for (Type t = vt; t != null && t != typeof(object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly) continue;
						bool fok;
						object fv = CopyValue(f.GetValue(value), f.FieldType, map, depth + 1, out fok);
						if (fok) f.SetValue(nv, fv);
					}
				}
				return nv;
			}
			ok = false;
			return null;
		}

		static bool IsLibraryType(Type t)
		{
			string ns = t.Namespace ?? "";
			return ns.StartsWith("System") || ns.StartsWith("Microsoft") || ns.StartsWith("UnityEngine")
				|| ns.StartsWith("Boo") || ns.StartsWith("UnityScript") || t.Assembly == typeof(object).Assembly;
		}
	}
}
