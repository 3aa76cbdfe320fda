// Stand-in for UnityEngine.GameObject (Unity 4 engine API): a named node holding components, with
// its own active flag; components are found by type or by type name; messages reach scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool selfActive = true, template, keep;
		internal long order;
		readonly Transform trans;
		string objTag = "Untagged";

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			template = Runtime.templateDepth > 0;
			trans = (Transform)Attach(typeof(Transform));
			if (!template) Runtime.Register(this);
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is kept here, unlike Unity, which only accepts layers 0 to 31 and reports an
		/// error for others.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any tag string is accepted here, unlike Unity, which throws when the tag is not defined
		/// in the project.
		/// </summary>
		public string tag { get { return objTag; } set { objTag = value ?? "Untagged"; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get { return selfActive && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
		}
		internal bool Live { get { return !template && !destroyed; } }

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			bool was = activeInHierarchy;
			selfActive = value;
			Runtime.ActivityChanged(this, was);
		}

		internal Component Attach(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			comps.Add(c);
			return c;
		}
		public Component AddComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			Component c = Attach(t);
			Serializer.Defaults(c);
			if (Live) Runtime.Added(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type t)
		{
			foreach (Component c in comps) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponentInChildren(Type t)
		{
			var l = new List<Component>();
			Collect(t, l, true, false);
			return l.Count > 0 ? l[0] : null;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type t, bool includeInactive) { var l = new List<Component>(); Collect(t, l, true, includeInactive); return l.ToArray(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component { return Typed<T>(GetComponentsInChildren(typeof(T), includeInactive)); }

		internal void Collect(Type t, List<Component> into, bool deep, bool includeInactive)
		{
			if (destroyed || !includeInactive && !activeInHierarchy) return;
			foreach (Component c in comps) if (!c.destroyed && t.IsInstanceOfType(c)) into.Add(c);
			if (deep) foreach (Transform ch in trans.children) ch.gameObject.Collect(t, into, true, includeInactive);
		}
		internal static T[] Typed<T>(Component[] a) { var r = new T[a.Length]; for (int i = 0; i < a.Length; i++) r[i] = (T)(object)a[i]; return r; }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			// Debug.LogError is empty in this stub, so a message with no receiver and
			// RequireReceiver passes silently, unlike Unity, which logs an error.
			if (!Runtime.Message(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on '" + Runtime.PathOf(this) + "'");
		}

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Runtime.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				Transform t = go.trans;
				int i = parts.Length - 1;
				while (i > 0 && t.parent != null && t.parent.name == parts[i - 1]) { t = t.parent; i--; }
				if (i == 0 && (!rooted || t.parent == null)) return go;
			}
			return null;
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
