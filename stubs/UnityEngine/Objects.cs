// Stand-in for the Unity engine: the object model (objects, game objects, components, transforms,
// behaviours, coroutines). Not Unity's code; a plain version that runs the game's scripts here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute {}

	public class Object
	{
		internal bool isDestroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.isDestroyed; }
		public static implicit operator bool (Object o) { return !IsNull (o); }
		/// <summary>As in Unity, a destroyed object equals null.</summary>
		public static bool operator == (Object a, Object b) { return IsNull (a) || IsNull (b) ? IsNull (a) && IsNull (b) : ReferenceEquals (a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static T Instantiate<T> (T original) where T : Object { return Engine.Clone (original); }

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return Engine.Clone (original, position, rotation);
		}

		/// <summary>The object goes at the end of the frame.</summary>
		public static void Destroy (Object obj) { Engine.destroyQueue.Add (obj); }

		/// <summary>An array of exactly that type, so it can be cast to it.</summary>
		public static Object[] FindObjectsOfType (Type type)
		{
			// Only components are searched, so asking for GameObject gives an empty array, unlike
			// Unity, which returns the active game objects.
			var found = Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).Where (c => type.IsInstanceOfType (c)).ToArray ();
			var result = (Object[])Array.CreateInstance (type, found.Length);
			Array.Copy (found, result, found.Length);
			return result;
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		[SerializeField] internal bool active = true;
		internal List<Component> components = new List<Component> ();
		internal bool live;
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			Attach (transform);
			// A GameObject made with new joins the object list but stays asleep: its scripts get
			// no Awake, Start or Update until SetActive, a parent change or a scene load calls
			// Engine.Refresh on it, unlike Unity, where a new object is active at once.
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			active = value;
			Engine.Refresh (this);
		}

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add (c);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			Attach (c);
			if (live)
				Engine.Wake (c);
			return c;
		}

		public T GetComponent<T> () where T : class
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponentsInChildren<T> () where T : class
		{
			return Engine.Tree (this).Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
		}

		public T GetComponentInChildren<T> () where T : class
		{
			return GetComponentsInChildren<T> ().FirstOrDefault ();
		}

		/// <summary>Calls the named method on every script of this object.</summary>
		public void SendMessage (string methodName, object value = null)
		{
			// A message that no script handles is ignored silently here, while Unity by default
			// logs an error when a SendMessage finds no receiver.
			foreach (var b in components.OfType<Behaviour> ().ToList ())
				Engine.Send (b, methodName, value == null ? new object[0] : new [] { value });
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return FindGameObjectsWithTag (tag).FirstOrDefault ();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			return Engine.objects.Where (g => g.tag == tag && g.activeInHierarchy).ToArray ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : class { return gameObject.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () where T : class { return gameObject.GetComponentsInChildren<T> (); }
	}

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
				position = p;
				rotation = r;
				Engine.Refresh (gameObject);
			}
		}

		public void LookAt (Vector3 worldPosition)
		{
			rotation = Quaternion.LookRotation (worldPosition - position);
		}

		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
	}

	public class Behaviour : Component
	{
		[SerializeField] bool isEnabled = true;
		internal bool awoken, started;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (gameObject.live && awoken)
					Engine.Send (this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Runs the routine to its first yield at once; the engine resumes it after Update.</summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			var c = new Coroutine { routine = routine, owner = this };
			Engine.Resume (c);
			return c;
		}

		/// <summary>
		/// As in Unity, this stops only routines started by name through StartCoroutine(string);
		/// nothing here starts one that way, so there is nothing for it to stop.
		/// </summary>
		public void StopCoroutine (string methodName) {}

		public static void print (object message) { Debug.Log (message); }
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal int resumeFrame;
		internal float resumeTime;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static int GetInt (string key, int defaultValue = 0) { int v; return ints.TryGetValue (key, out v) ? v : defaultValue; }
		public static void SetInt (string key, int value) { ints [key] = value; }
	}
}
