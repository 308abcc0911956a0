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

		public string tag
		{
			get { return attachedTo.tag; }
			set { attachedTo.tag = value; }
		}

		public bool CompareTag(string tag) { return attachedTo.CompareTag(tag); }

		public Component GetComponent(Type type) { return attachedTo.GetComponent(type); }
		public T GetComponent<T>() { return attachedTo.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return attachedTo.GetComponents(type); }
		public Component[] GetComponentsInChildren(Type type) { return attachedTo.GetComponentsInChildren(type); }
		public T[] GetComponentsInChildren<T>() { return attachedTo.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { attachedTo.SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) { attachedTo.SendMessage(methodName, value); }

		// Unity 4 shortcuts
		public Animation animation { get { return attachedTo.animation; } }
		public AudioSource audio { get { return attachedTo.audio; } }
		public Renderer renderer { get { return attachedTo.renderer; } }
		public Camera camera { get { return attachedTo.camera; } }
		public Light light { get { return attachedTo.light; } }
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
