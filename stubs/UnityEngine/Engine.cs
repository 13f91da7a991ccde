// Stand-in for the Unity engine: the one class of this stand-in that Unity itself does not have.
// It runs frames at a fixed time step (Start, physics, clicks, Update, coroutines, destruction),
// loads the scenes that the host registered, and feeds keyboard and mouse input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame here moves game time on by exactly this fixed step, unlike Unity, where
		/// Time.deltaTime follows the real length of each frame.
		/// </summary>
		public const float deltaTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> destroyQueue = new List<Object> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static int frameCount;
		static bool loading;
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static string activeScene, pendingScene;
		static Dictionary<Tuple<Type, string, int>, MethodInfo> methods = new Dictionary<Tuple<Type, string, int>, MethodInfo> ();

		/// <summary>Clears the run: time, input, preferences, scenes and every object.</summary>
		public static void Reset ()
		{
			Clear ();
			scenes.Clear ();
			PlayerPrefs.ints.Clear ();
			Input.Clear ();
			frameCount = 0;
			Time.time = 0;
			Physics.gravity = new Vector3 (0, -9.81f, 0);
		}

		public static void AddScene (string name, Action build) { scenes [name] = build; }

		/// <summary>Builds the scene as the editor holds it, then wakes what is active in it.</summary>
		public static void LoadScene (string name)
		{
			Clear ();
			activeScene = name;
			loading = true;
			scenes [name] ();
			loading = false;
			foreach (var g in objects.Where (g => g.transform.parent == null).ToList ())
				Refresh (g);
		}

		static void Clear ()
		{
			destroyQueue.AddRange (objects.Where (g => g.transform.parent == null));
			Flush ();
			coroutines.Clear ();
			Physics.contacts.Clear ();
		}

		public static void Press (KeyCode key) { Input.keys.Add (key); }

		/// <summary>A left click at a screen point, in pixels from the bottom left.</summary>
		public static void Click (float x, float y)
		{
			Input.mouseDown = true;
			Input.mousePosition = new Vector3 (x, y, 0);
		}

		public static void Run (float seconds)
		{
			for (float t = 0; t < seconds - deltaTime / 2; t += deltaTime)
				Frame ();
		}

		public static void Frame ()
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			foreach (var b in Behaviours ())
				if (!b.started && b.enabled && b.gameObject.live) {
					b.started = true;
					Send (b, "Start");
				}
			// Physics takes one step of the frame's length per frame, so each Update here follows
			// exactly one physics step, while Unity may run no FixedUpdate step in a frame or
			// several.
			Physics.Step (deltaTime);
			RaycastHit hit;
			if (Input.mouseDown && Camera.main && Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hit))
				hit.collider.gameObject.SendMessage ("OnMouseDown");
			foreach (var b in Behaviours ())
				if (b.started && b.enabled && b.gameObject.live && !b.isDestroyed)
					Send (b, "Update");
			foreach (var c in coroutines.ToList ())
				if (coroutines.Contains (c) && frameCount >= c.resumeFrame && Time.time >= c.resumeTime)
					Resume (c);
			Flush ();
			Input.Clear ();
			if (pendingScene != null) {
				string name = pendingScene;
				pendingScene = null;
				LoadScene (name);
			}
		}

		static List<Behaviour> Behaviours ()
		{
			return objects.Where (g => g.live).SelectMany (g => g.components.OfType<Behaviour> ()).ToList ();
		}

		internal static void Resume (Coroutine c)
		{
			coroutines.Remove (c);
			if (!c.routine.MoveNext ())
				return;
			// Only WaitForSeconds delays a routine by time; any other yielded value, a Coroutine
			// or IEnumerator included, just resumes it next frame, unlike Unity, which waits for a
			// yielded Coroutine or IEnumerator to finish first.
			var wait = c.routine.Current as WaitForSeconds;
			c.resumeFrame = frameCount + 1;
			c.resumeTime = wait == null ? 0 : Time.time + wait.seconds;
			coroutines.Add (c);
		}

		/// <summary>Calls a script's message method, private ones too, if it has one.</summary>
		internal static void Send (Behaviour b, string name, params object[] args)
		{
			var key = Tuple.Create (b.GetType (), name, args.Length);
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) {
				for (Type t = b.GetType (); m == null && t != null; t = t.BaseType)
					m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length <= args.Length);
				methods [key] = m;
			}
			if (m == null)
				return;
			try {
				m.Invoke (b, args.Take (m.GetParameters ().Length).ToArray ());
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}

		internal static IEnumerable<GameObject> Tree (GameObject g)
		{
			yield return g;
			foreach (var child in g.transform.children.ToList ())
				foreach (var d in Tree (child.gameObject))
					yield return d;
		}

		/// <summary>Wakes or puts to sleep the scripts whose object came into or out of the active hierarchy.</summary>
		internal static void Refresh (GameObject g)
		{
			bool now = !loading && !g.isDestroyed && g.activeInHierarchy;
			if (now != g.live) {
				g.live = now;
				foreach (var c in g.components.ToList ())
					if (now)
						Wake (c);
					else
						Sleep (c);
			}
			foreach (var child in g.transform.children.ToList ())
				Refresh (child.gameObject);
		}

		internal static void Wake (Component c)
		{
			var b = c as Behaviour;
			if (b == null)
				return;
			if (!b.awoken) {
				b.awoken = true;
				Send (b, "Awake");
			}
			if (b.enabled)
				Send (b, "OnEnable");
		}

		static void Sleep (Component c)
		{
			var b = c as Behaviour;
			if (b != null && b.awoken && b.enabled)
				Send (b, "OnDisable");
			coroutines.RemoveAll (r => r.owner == c);
		}

		static void Flush ()
		{
			var queue = destroyQueue.ToList ();
			destroyQueue.Clear ();
			foreach (var o in queue.Where (o => !o.isDestroyed)) {
				var g = o as GameObject;
				if (g == null) {
					var c = (Component)o;
					if (c.gameObject.live)
						Sleep (c);
					c.gameObject.components.Remove (c);
					c.isDestroyed = true;
					continue;
				}
				if (g.transform.parent != null)
					g.transform.parent.children.Remove (g.transform);
				foreach (var d in Tree (g).ToList ()) {
					foreach (var c in d.components)
						if (d.live)
							Sleep (c);
					d.live = false;
					objects.Remove (d);
					d.isDestroyed = true;
					d.components.ForEach (c => c.isDestroyed = true);
				}
			}
		}

		internal static T Clone<T> (T original) where T : Object
		{
			Transform t = Source (original).transform;
			return Clone (original, t.position, t.rotation);
		}

		static GameObject Source (Object original)
		{
			return original as GameObject ?? ((Component)original).gameObject;
		}

		/// <summary>
		/// Copies the hierarchy with its scripts' serialised fields, the way Unity saves them;
		/// references into the copied hierarchy point at the copies.
		/// </summary>
		internal static T Clone<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = Source (original);
			var map = new Dictionary<Object, Object> ();
			GameObject copy = CopyTree (source, null, map);
			foreach (var pair in map.ToList ())
				if (pair.Key is Component)
					CopyFields (pair.Key, pair.Value, map);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			Refresh (copy);
			return (T)map [original];
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject (source.name) { tag = source.tag, active = source.activeSelf };
			map [source] = copy;
			map [source.transform] = copy.transform;
			if (parent != null) {
				copy.transform.parentTransform = parent;
				parent.children.Add (copy.transform);
			}
			foreach (var c in source.components.Where (c => !(c is Transform))) {
				var n = (Component)Activator.CreateInstance (c.GetType (), true);
				copy.Attach (n);
				map [c] = n;
			}
			foreach (var child in source.transform.children)
				CopyTree (child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields (object source, object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType (); t != null && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined (typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined (typeof(NonSerializedAttribute)) && Serialized (f.FieldType))
						f.SetValue (target, CopyValue (f.GetValue (source), map));
		}

		static bool Serialized (Type t)
		{
			if (t.IsArray)
				return Serialized (t.GetElementType ());
			if (t.IsGenericType && t.GetGenericTypeDefinition () == typeof(List<>))
				return Serialized (t.GetGenericArguments () [0]);
			// Any value type counts as serialised here, while Unity keeps a field of a
			// user-defined struct only when that struct is marked Serializable.
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom (t) || t.IsDefined (typeof(SerializableAttribute), false);
		}

		static object CopyValue (object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value == null || value is string || value.GetType ().IsValueType)
				return value;
			if (value is Object)
				return map.TryGetValue ((Object)value, out mapped) ? mapped : value;
			var list = value as IList;
			if (list != null) {
				var array = value as Array;
				IList copy = array != null ? Array.CreateInstance (array.GetType ().GetElementType (), array.Length) : (IList)Activator.CreateInstance (value.GetType ());
				for (int i = 0; i < list.Count; i++)
					if (array != null)
						copy [i] = CopyValue (list [i], map);
					else
						copy.Add (CopyValue (list [i], map));
				return copy;
			}
			object item = Activator.CreateInstance (value.GetType (), true);
			CopyFields (value, item, map);
			return item;
		}
	}
}
