// Stand-in for the Unity player loop: keeps the scene's objects, runs Awake/OnEnable/Start/Update, coroutines and
// Invoke each frame, loads scenes and prefabs from their text descriptions (see Description.cs) and clones objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static List<GameObject> objects = new List<GameObject>();
		static List<MonoBehaviour> awaitingStart = new List<MonoBehaviour>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Object> toDestroy = new List<Object>();
		class Invocation { public MonoBehaviour owner; public string method; public float at; }
		static List<Invocation> invokes = new List<Invocation>();
		internal static bool CreatingAsset;
		static string pendingLevel;

		/// <summary>Folder of the scene descriptions (NAME.scene) that LoadLevel reads.</summary>
		public static string ScenesPath = "Scenes";
		/// <summary>Assemblies searched for component types named in descriptions.</summary>
		public static List<Assembly> Assemblies = new List<Assembly> { typeof(Engine).Assembly };
		/// <summary>Seconds of game time a frame lasts.</summary>
		public static float FrameTime = 0.02f;
		/// <summary>Set by Application.Quit; the host ends the program.</summary>
		public static bool QuitRequested;

		/// <summary>Drops every object and all engine state, as a fresh start of the player.</summary>
		public static void Reset()
		{
			objects.Clear(); Errors.Clear(); awaitingStart.Clear(); startedOnce.Clear(); coroutines.Clear(); toDestroy.Clear(); invokes.Clear();
			pendingLevel = null; QuitRequested = false;
			Time.Reset();
			Input.Clear();
			Resources.ClearCache();
			Application.loadedLevelName = "";
		}

		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.destroyed).ToList(); }

		internal static void Register(GameObject go) { objects.Add(go); }

		public static Type FindType(string name)
		{
			foreach (Assembly a in Assemblies.Concat(AppDomain.CurrentDomain.GetAssemblies()).Distinct())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null)
					return t;
			}
			throw new ArgumentException("no component type " + name);
		}

		internal static Component AddComponent(GameObject go, Type type, bool wake)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = go;
			go.components.Add(c);
			if (wake && !go.isAsset && go.activeInHierarchy)
				Wake(c);
			return c;
		}

		static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null)
				return;
			CallMessage(mb, "Awake", null, false);
			if (mb.enabled && !mb.destroyed)
				CallMessage(mb, "OnEnable", null, false);
			if (!awaitingStart.Contains(mb))
				awaitingStart.Add(mb);
		}

		// Awake and OnEnable for every behaviour of a new tree, after the whole tree exists.
		internal static void WakeTree(GameObject root)
		{
			List<Component> all = new List<Component>();
			Collect(root, all);
			foreach (Component c in all)
				if (!c.destroyed && c.gameObject.activeInHierarchy)
					Wake(c);
		}

		static void Collect(GameObject go, List<Component> into)
		{
			into.AddRange(go.components);
			foreach (Transform child in go.transform)
				Collect(child.gameObject, into);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			List<Component> all = new List<Component>();
			Collect(go, all);
			foreach (Component c in all)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				// A disabled behaviour gets neither Awake nor OnEnable here when its object
				// becomes active; Unity runs Awake on activation whatever the behaviour's enabled
				// flag is.
				if (mb == null || !mb.enabled || c.gameObject.activeInHierarchy != nowActive)
					continue;
				if (nowActive)
				{
					if (!awaitingStart.Contains(mb) && !startedOnce.Contains(mb))
					{
						CallMessage(mb, "Awake", null, false);
						awaitingStart.Add(mb);
					}
					CallMessage(mb, "OnEnable", null, false);
				}
				else
				{
					CallMessage(mb, "OnDisable", null, false);
					coroutines.RemoveAll(co => co.owner == mb);
				}
			}
		}
		static HashSet<MonoBehaviour> startedOnce = new HashSet<MonoBehaviour>();

		public static MethodInfo FindMethod(Type type, string name, object value)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name)
						continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 0 || (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))))
						return m;
				}
			}
			return null;
		}

		/// <summary>Calls a message method by name, as the engine does for lifecycle messages and SendMessage.</summary>
		internal static bool CallMessage(Component c, string name, object value, bool withValue)
		{
			MethodInfo m = FindMethod(c.GetType(), name, value);
			if (m == null)
				return false;
			object r;
			try
			{
				r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			catch (TargetInvocationException e)
			{
				Report(c.GetType().Name + "." + name, e.InnerException);
				return true;
			}
			if (r is IEnumerator && c is MonoBehaviour)
				StartCoroutine((MonoBehaviour)c, (IEnumerator)r, name);
			return true;
		}

		/// <summary>Exceptions thrown by the game's scripts; the engine logs them and goes on, as Unity does.</summary>
		public static List<Exception> Errors = new List<Exception>();

		static void Report(string where, Exception e)
		{
			Errors.Add(e);
			Console.Error.WriteLine("Exception in " + where + ": " + e);
		}

		/// <summary>Runs what the host hands the game (a tap, an alert button) as the player loop would: a script's exception is logged.</summary>
		public static void Guard(string what, Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Report(what, e);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, methodName = name };
			co.stack.Push(routine);
			coroutines.Add(co);
			Resume(co);
			return co;
		}

		static void Resume(Coroutine co)
		{
			co.waitFor = null;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					co.done = true;
					coroutines.Remove(co);
					Report(co.owner.GetType().Name + " coroutine", e);
					return;
				}
				if (!more)
				{
					co.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					co.stack.Push((IEnumerator)y);
					continue;
				}
				if (y is WaitForSeconds)
					co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				else
					co.waitFor = y;
				return;
			}
			co.done = true;
			coroutines.Remove(co);
		}

		static bool Ready(Coroutine co)
		{
			if (co.resumeAt > Time.time)
				return false;
			if (co.waitFor is WWW)
				return ((WWW)co.waitFor).isDone;
			if (co.waitFor is Coroutine)
				return ((Coroutine)co.waitFor).done;
			return true;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			coroutines.RemoveAll(co => co.owner == owner && (name == null || co.methodName == name));
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Any(i => i.owner == owner && i.method == method);
		}

		internal static void Destroy(Object obj)
		{
			if (!ReferenceEquals(obj, null) && !toDestroy.Contains(obj))
				toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null && obj is Component && !(obj is Transform))
			{
				Component c = (Component)obj;
				// OnDisable is sent here even to a behaviour that is already disabled; Unity sends
				// OnDisable on destroy only to a behaviour that was enabled.
				if (c is MonoBehaviour && c.gameObject.activeInHierarchy)
				{
					CallMessage(c, "OnDisable", null, false);
					CallMessage(c, "OnDestroy", null, false);
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			if (go == null)
				return;
			foreach (Transform child in go.transform)
				DestroyNow(child.gameObject);
			bool wasActive = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				if (c is MonoBehaviour && wasActive && ((MonoBehaviour)c).enabled)
					CallMessage(c, "OnDisable", null, false);
				// OnDestroy goes to each behaviour here, even on an object that was never active;
				// Unity calls OnDestroy only for objects that have previously been active.
				if (c is MonoBehaviour)
					CallMessage(c, "OnDestroy", null, false);
				c.destroyed = true;
			}
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			go.destroyed = true;
			objects.Remove(go);
		}

		/// <summary>Runs one frame: Start, Update, Invoke, coroutines, then pending destroys and level loads.</summary>
		public static void Step()
		{
			Time.Advance(FrameTime);
			Input.BeginFrame();
			foreach (MonoBehaviour mb in awaitingStart.ToArray())
			{
				if (mb.destroyed || !mb.enabled || !mb.gameObject.activeInHierarchy)
					continue;
				awaitingStart.Remove(mb);
				startedOnce.Add(mb);
				CallMessage(mb, "Start", null, false);
			}
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.destroyed && mb.enabled && go.activeInHierarchy && startedOnce.Contains(mb))
						CallMessage(mb, "Update", null, false);
				}
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.at > Time.time || !invokes.Contains(i))
					continue;
				invokes.Remove(i);
				if (!i.owner.destroyed)
					CallMessage(i.owner, i.method, null, false);
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner.destroyed || !coroutines.Contains(co))
				{
					coroutines.Remove(co);
					continue;
				}
				if (Ready(co))
					Resume(co);
			}
			while (toDestroy.Count > 0)
			{
				Object[] batch = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in batch)
					DestroyNow(o);
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadNow(level);
			}
		}

		/// <summary>Runs frames until the given seconds of unscaled time have passed.</summary>
		public static void Run(float seconds)
		{
			float end = Time.realtimeSinceStartup + seconds;
			while (Time.realtimeSinceStartup < end - 1e-4f && !QuitRequested)
				Step();
		}

		internal static void RequestLevel(string name) { pendingLevel = name; }

		/// <summary>Drops the scene's objects (but those kept with DontDestroyOnLoad) and builds the named scene.</summary>
		public static void LoadNow(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.transform.root.gameObject.keepOnLoad)
					DestroyNow(go);
			awaitingStart.RemoveAll(mb => mb.destroyed);
			Application.loadedLevelName = name;
			string path = Path.Combine(ScenesPath, name + ".scene");
			List<GameObject> roots = Description.Build(File.ReadAllText(path), false);
			foreach (GameObject root in roots)
				WakeTree(root);
			int index = Array.IndexOf(Levels, name);
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && !c.destroyed)
						CallMessage(c, "OnLevelWasLoaded", index, true);
		}

		/// <summary>The scenes in the build's order, for their level index.</summary>
		public static string[] Levels = { "Preloader", "MainMenu", "Ground" };

		public static GameObject Find(string path)
		{
			string[] parts = path.TrimStart('/').Split('/');
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || go.name != parts[0] || !go.activeInHierarchy)
					continue;
				if (parts.Length == 1)
					return go;
				Transform t = go.transform.Find(string.Join("/", parts.Skip(1)));
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}

		/// <summary>Instantiate: copies an object tree with its components; references inside the tree point into the copy.</summary>
		internal static Object Clone(Object original)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original is Component ? ((Component)original).gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			WakeTree(copy);
			return original is Component ? map[original] : copy;
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfFlag = src.activeSelfFlag;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.localEulerAngles = src.transform.localEulerAngles;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform)
					continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType());
				nc.gameObject = go;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.transform)
				CopyTree(child.gameObject, map).transform.Attach(go.transform);
			return go;
		}

		static bool IsStubType(Type t) { return t.Assembly == typeof(Engine).Assembly || t.Namespace == "UnityEngine"; }

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
			{
				bool stub = IsStubType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = f.IsPublic ? !f.IsNotSerialized : f.IsDefined(typeof(SerializeField), false);
					if (!(stub || serialized) || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			System.Array arr = value as System.Array;
			if (arr != null)
			{
				System.Array copy = (System.Array)arr.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
					list.Add(Remap(item, map));
				return list;
			}
			// Instances of [Serializable] classes and other reference values are shared by the
			// original and the clone here; Unity's Instantiate gives the clone its own copies of
			// serialized class instances.
			return value;
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
