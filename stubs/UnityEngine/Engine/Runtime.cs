// Stand-in for the Unity player's core loop (Unity 4 engine internals, no public API): the live
// objects and scripts, the script messages (Awake, OnEnable, Start, Update, ...; private methods
// found by name as Unity does), coroutines, invokes, end-of-frame destroys and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> timedDestroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		internal static int templateDepth, frame;
		static long counter;

		class Invocation { public MonoBehaviour owner; public string method; public float time, repeat; }

		internal static void Reset()
		{
			foreach (GameObject go in objects) Mark(go);
			objects.Clear(); scripts.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); timedDestroys.Clear();
			templateDepth = 0; frame = 0;
		}
		static void Mark(GameObject go) { go.destroyed = true; foreach (Component c in go.comps) c.destroyed = true; }

		internal static void Register(GameObject go) { go.order = ++counter; objects.Add(go); }

		internal static string PathOf(GameObject go)
		{
			string p = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
			return p;
		}
		internal static void Report(string what) { Console.Error.WriteLine(what); }

		// ---- messages ----
		static MethodInfo[] Methods(Type type, string name)
		{
			lock (methods)
			{
				if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
				var l = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) l.Add(m);
				return methods[(type, name)] = l.ToArray();
			}
		}

		// Calls the method named so on target (one argument passed when it takes one); a returned
		// IEnumerator is started as a coroutine. False when there is no such method.
		internal static bool TryCall(object target, string name, object arg, out object result)
		{
			result = null;
			MethodInfo[] ms = Methods(target.GetType(), name);
			if (ms.Length == 0) return false;
			MethodInfo pick = null;
			if (arg != null) foreach (MethodInfo m in ms) if (m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) { pick = m; break; }
			if (pick == null) foreach (MethodInfo m in ms) if (m.GetParameters().Length == 0) { pick = m; break; }
			if (pick == null) pick = ms[0];
			ParameterInfo[] ps = pick.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			if (args != null && arg != null && !ps[0].ParameterType.IsInstanceOfType(arg))
			{
				Report("Failed to call function " + name + " of class " + target.GetType().Name + ": wrong parameter type " + arg.GetType().Name);
				return true;
			}
			try { result = pick.Invoke(target, args); }
			catch (TargetInvocationException e) { ReportException(target, name, e.InnerException ?? e); }
			if (result is IEnumerator en && target is MonoBehaviour mb) result = StartCoroutine(mb, en, name);
			return true;
		}
		internal static object Call(object target, string name, object arg) { TryCall(target, name, arg, out object r); return r; }

		internal static void ReportException(object target, string method, Exception e)
		{
			string where = target is Component c && c.go != null ? " on '" + PathOf(c.go) + "'" : "";
			var lines = new List<string>(e.ToString().Split('\n'));
			lines.RemoveAll(l => l.Contains(" System.Reflection.") || l.Contains("InvokeStub_"));
			Report("Exception in " + target.GetType().Name + "." + method + where + ": " + string.Join("\n", lines).TrimEnd());
		}

		internal static bool Message(GameObject go, string name, object value)
		{
			if (!go.Live || !go.activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in go.comps.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) any |= TryCall(mb, name, value, out _);
			return any;
		}

		// ---- life cycle ----
		internal static void Added(Component c)
		{
			if (!(c is MonoBehaviour mb)) { if (c.go.activeInHierarchy) Builtin(c); return; }
			scripts.Add(mb);
			if (mb.go.activeInHierarchy) Wake(mb);
		}
		// What engine components do when their object becomes active (play on awake).
		static void Builtin(Component c)
		{
			if (c is Behaviour b && !b.on) return;
			if (c is AudioSource a) a.OnAwake();
			else if (c is Animation an) an.OnAwake();
			else if (c is ParticleSystem p) p.OnAwake();
		}
		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake", null); }
			if (!mb.destroyed && mb.on && !mb.enableCalled && mb.go.activeInHierarchy) { mb.enableCalled = true; Call(mb, "OnEnable", null); }
		}
		static void Disable(MonoBehaviour mb)
		{
			if (!mb.enableCalled) return;
			mb.enableCalled = false;
			Call(mb, "OnDisable", null);
		}
		internal static void ActivityChanged(GameObject go, bool was)
		{
			if (!go.Live) return;
			bool now = go.activeInHierarchy;
			if (now && !was) Activate(go);
			else if (was && !now) Deactivate(go);
		}
		static void Activate(GameObject go)
		{
			foreach (Component c in go.comps.ToArray())
				if (c is MonoBehaviour mb) { if (!mb.destroyed && go.activeInHierarchy) Wake(mb); }
				else if (!c.destroyed) Builtin(c);
			foreach (Transform ch in go.transform.children.ToArray())
				if (ch.go.selfActive && go.activeInHierarchy) Activate(ch.go);
		}
		static void Deactivate(GameObject go)
		{
			foreach (Component c in go.comps.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed) { Disable(mb); StopCoroutines(mb, null); }
			foreach (Transform ch in go.transform.children.ToArray())
				if (ch.go.selfActive) Deactivate(ch.go);
		}
		internal static void EnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || mb.destroyed || !mb.go.Live || !mb.go.activeInHierarchy) return;
			if (mb.on) Wake(mb); else Disable(mb);
		}
		// Puts a template tree (a copy, or a tree built from JSON) into the scene and wakes it.
		internal static void MakeLive(GameObject root)
		{
			Enliven(root);
			if (root.activeInHierarchy) Activate(root);
		}
		static void Enliven(GameObject go)
		{
			go.template = false;
			Register(go);
			foreach (Component c in go.comps) if (c is MonoBehaviour mb) scripts.Add(mb);
			foreach (Transform ch in go.transform.children) Enliven(ch.go);
		}

		static bool Runnable(MonoBehaviour mb) { return !mb.destroyed && mb.on && mb.awoken && mb.go.Live && mb.go.activeInHierarchy; }
		internal static void Starts()
		{
			for (int pass = 0; pass < 8; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in scripts.ToArray())
					if (!mb.started && Runnable(mb)) { mb.started = any = true; Call(mb, "Start", null); }
				if (!any) return;
			}
		}
		internal static void Each(string message)
		{
			foreach (MonoBehaviour mb in scripts.ToArray())
				if (mb.started && Runnable(mb) && Methods(mb.GetType(), message).Length > 0) Call(mb, message, null);
		}
		internal static void All(string message, object arg)
		{
			foreach (MonoBehaviour mb in scripts.ToArray())
				if (!mb.destroyed && mb.go.Live && mb.go.activeInHierarchy) Call(mb, message, arg);
		}

		// ---- destroy ----
		internal static void DestroyLater(Object o, float t)
		{
			if (t <= 0f) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }
			else timedDestroys.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}
		internal static void EndOfFrameDestroys()
		{
			for (int i = timedDestroys.Count - 1; i >= 0; i--)
				if (timedDestroys[i].Value <= Time.time) { destroyQueue.Add(timedDestroys[i].Key); timedDestroys.RemoveAt(i); }
			while (destroyQueue.Count > 0)
			{
				Object[] q = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in q) DestroyNow(o);
			}
			scripts.RemoveAll(s => s.destroyed);
		}
		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				if (go.Live && go.activeInHierarchy) Deactivate(go);
				Kill(go);
				Transform t = go.transform;
				t.parentT?.children.Remove(t);
				t.parentT = null;
			}
			else if (o is Transform) Debug.LogError("Destroying the Transform component is not allowed.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour mb) Disable(mb);
				KillComponent(c);
				c.go.comps.Remove(c);
			}
			else o.destroyed = true;
		}
		static void Kill(GameObject go)
		{
			foreach (Transform ch in go.transform.children.ToArray()) Kill(ch.go);
			foreach (Component c in go.comps.ToArray()) KillComponent(c);
			go.destroyed = true;
			objects.Remove(go);
		}
		static void KillComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.awoken && mb.go.Live) Call(mb, "OnDestroy", null);
				StopCoroutines(mb, null);
				CancelInvoke(mb, null);
			}
			c.destroyed = true;
		}
		// Scene change: everything not kept by DontDestroyOnLoad goes.
		internal static void ClearScene()
		{
			EndOfFrameDestroys();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
			scripts.RemoveAll(s => s.destroyed);
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			var co = new Coroutine { owner = owner, method = method };
			if (owner.go.Live && !owner.go.activeInHierarchy)
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
			if (routine == null || owner.go.Live && !owner.go.activeInHierarchy) { co.done = true; return co; }
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}
		static void Advance(Coroutine co)
		{
			co.wait = null;
			while (!co.done)
			{
				if (co.stack.Count == 0) { co.done = true; break; }
				IEnumerator e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { ReportException(co.owner, co.method ?? "coroutine", ex); co.done = true; break; }
				if (co.done) break;
				if (!more) { co.stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = y;
				co.waitFrame = frame;
				if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
				return;
			}
			coroutines.Remove(co);
		}
		static bool Ready(Coroutine co)
		{
			object w = co.wait;
			if (w is Coroutine c) return c.done;
			if (w is AsyncOperation a) return a.isDone;
			if (w is WWW www) return www.isDone;
			if (w is WaitForSeconds) return frame > co.waitFrame && Time.time >= co.waitUntil;
			if (w is WaitForEndOfFrame) return false;
			return frame > co.waitFrame;
		}
		internal static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed) { co.done = true; coroutines.Remove(co); continue; }
				if (endOfFrame ? co.wait is WaitForEndOfFrame : Ready(co)) Advance(co);
			}
		}
		internal static void StopCoroutines(MonoBehaviour owner, string method)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == (object)owner && (method == null || co.method == method)) { co.done = true; coroutines.Remove(co); }
		}

		// ---- invokes ----
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == (object)owner && (method == null || i.method == method));
		}
		internal static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (inv.time > Time.time || !invokes.Contains(inv)) continue;
				if (inv.repeat > 0f) inv.time += inv.repeat; else invokes.Remove(inv);
				Call(inv.owner, inv.method, null);
			}
		}

		// ---- finding and copying ----
		internal static IEnumerable<Object> LiveObjects(Type type)
		{
			if (type == typeof(GameObject) || type == typeof(Object))
				foreach (GameObject go in objects.ToArray()) if (!go.destroyed && go.activeInHierarchy) yield return go;
			if (typeof(Component).IsAssignableFrom(type) || type == typeof(Object))
				foreach (GameObject go in objects.ToArray())
					if (!go.destroyed && go.activeInHierarchy)
						foreach (Component c in go.comps.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
		}

		internal static Object Instantiate(Object original, Vector3? pos, Quaternion? rot)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return Serializer.CloneAsset(original);
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject copy;
			templateDepth++;
			try { copy = CopyTree(src, map, pairs); }
			finally { templateDepth--; }
			foreach (var p in pairs) Serializer.CopyFields(p.Key, p.Value, map);
			copy.name = src.name + "(Clone)";
			Transform t = copy.transform;
			t.localScale = src.transform.localScale;
			t.position = pos ?? src.transform.position;
			t.rotation = rot ?? src.transform.rotation;
			MakeLive(copy);
			return original is Component oc ? (Object)map[oc] : copy;
		}
		static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
			go.selfActive = src.selfActive;
			map[src] = go;
			foreach (Component c in src.comps)
			{
				if (c.destroyed) continue;
				Component d = c is Transform ? go.transform : go.Attach(c.GetType());
				map[c] = d;
				if (c is Behaviour b) ((Behaviour)d).on = b.on;
				if (!(c is Transform)) pairs.Add(new KeyValuePair<Component, Component>(c, d));
			}
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Transform ch in src.transform.children)
			{
				if (ch.destroyed) continue;
				GameObject cc = CopyTree(ch.go, map, pairs);
				cc.transform.parentT = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}
	}
}
