// Stand-in for the Unity engine (UnityEngine): a plain working replacement so the game's scripts run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject attachedTo;

		public GameObject gameObject { get { return attachedTo; } }
		public Transform transform { get { return attachedTo == null ? null : attachedTo.transform; } }

		// A component is named after its object.
		public override string name
		{
			get { return attachedTo == null ? base.name : attachedTo.name; }
			set { if (attachedTo == null) base.name = value; else attachedTo.name = value; }
		}

		public Component GetComponent(Type type) { return attachedTo.GetComponent(type); }
		public T GetComponent<T>() { return attachedTo.GetComponent<T>(); }

		// Unity 4 shortcuts
		public AudioSource audio { get { return attachedTo.audio; } }
		public Renderer renderer { get { return attachedTo.renderer; } }
		public Collider collider { get { return attachedTo.collider; } }
		public GUITexture guiTexture { get { return attachedTo.guiTexture; } }

		// Instantiate: engine components copy state that is not a plain field here.
		internal virtual void CopyExtraTo(Component copy, Dictionary<Object, Object> map) { }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}
}
