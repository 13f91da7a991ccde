// Stand-in for the Unity engine: camera, input, and plain recorders for animation, sound, lights,
// renderers, particles, the navigation agent, UI text and scene loading. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		internal const float width = 800, height = 600;

		/// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main {
			get { return Engine.objects.Where (g => g.live && g.tag == "MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c && c.enabled); }
		}

		/// <summary>A perspective ray through a screen point, in pixels from the bottom left of an 800 by 600 screen.</summary>
		public Ray ScreenPointToRay (Vector3 position)
		{
			float t = (float)Math.Tan (fieldOfView * Mathf.Deg2Rad / 2);
			var d = new Vector3 ((position.x / width * 2 - 1) * t * width / height, (position.y / height * 2 - 1) * t, 1);
			return new Ray (transform.position, transform.rotation * d);
		}
	}

	public enum KeyCode { None = 0, Space = 32, UpArrow = 273, RightArrow = 275, LeftArrow = 276 }

	/// <summary>Holds what the engine fed for this frame.</summary>
	public static class Input
	{
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static bool mouseDown;
		public static Vector3 mousePosition { get; internal set; }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key); }
		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }

		internal static void Clear ()
		{
			keys.Clear ();
			mouseDown = false;
		}
	}

	/// <summary>Records parameters and the state set by Play; it has no controller of its own.</summary>
	public class Animator : Behaviour
	{
		public float speed = 1;
		Dictionary<string, object> parameters = new Dictionary<string, object> ();
		int state;

		public static int StringToHash (string name)
		{
			int h = 17;
			foreach (char c in name)
				h = unchecked (h * 31 + c);
			return h;
		}

		public void SetBool (string name, bool value) { parameters [name] = value; }
		public void SetTrigger (string name) { parameters [name] = true; }
		public void ResetTrigger (string name) { parameters [name] = false; }
		public void SetInteger (string name, int value) { parameters [name] = value; }
		public void SetFloat (string name, float value) { parameters [name] = value; }
		public bool GetBool (string name) { return Get (name, false); }
		public int GetInteger (string name) { return Get (name, 0); }
		public float GetFloat (string name) { return Get (name, 0f); }
		T Get<T> (string name, T none) { object v; return parameters.TryGetValue (name, out v) ? (T)v : none; }

		public void Play (string stateName) { Play (StringToHash (stateName)); }
		public void Play (int stateNameHash) { state = stateNameHash; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layerIndex) { return new AnimatorStateInfo { hash = state }; }
	}

	public struct AnimatorStateInfo
	{
		internal int hash;
		public bool IsName (string name) { return hash == Animator.StringToHash (name) || hash == Animator.StringToHash ("BaseLayer." + name); }
	}

	public class AnimationState
	{
		public float speed = 1;
	}

	/// <summary>Records the clip that was last faded in.</summary>
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState> ();
		string playing;

		public AnimationState this [string name] {
			get {
				if (!states.ContainsKey (name))
					states [name] = new AnimationState ();
				return states [name];
			}
		}

		public void CrossFade (string animation, float fadeLength) { playing = animation; }
		public bool IsPlaying (string name) { return playing == name; }
	}

	public class AudioClip : Object {}

	/// <summary>Records the clips it played.</summary>
	public class AudioSource : Behaviour
	{
		internal List<AudioClip> played = new List<AudioClip> ();
		public void PlayOneShot (AudioClip clip) { played.Add (clip); }
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows = LightShadows.Soft;
	}

	public class Texture : Object {}

	public class Material : Object
	{
		Dictionary<string, Texture> textures = new Dictionary<string, Texture> ();
		public void SetTexture (string name, Texture value) { textures [name] = value; }
		public Texture GetTexture (string name) { Texture t; return textures.TryGetValue (name, out t) ? t : null; }
	}

	public class Renderer : Component
	{
		[SerializeField] bool isEnabled = true;
		Material instance;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		/// <summary>This renderer's own material.</summary>
		public Material material { get { return instance ?? (instance = new Material ()); } }
	}

	public class MeshRenderer : Renderer {}

	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[2];
		public void SetPosition (int index, Vector3 position) { positions [index] = position; }
		public Vector3 GetPosition (int index) { return positions [index]; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
	}

	/// <summary>Walks straight to its destination at its speed; there is no navigation mesh.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 destination;
		bool hasPath;

		public bool isOnOffMeshLink { get { return false; } }
		public float remainingDistance { get { return hasPath ? Vector3.Distance (transform.position, destination) : 0; } }

		public bool SetDestination (Vector3 target)
		{
			destination = target;
			hasPath = true;
			return true;
		}

		void Update ()
		{
			if (hasPath)
				transform.position = Vector3.MoveTowards (transform.position, destination, speed * Time.deltaTime);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	/// <summary>Loads the scenes that the host registered with the engine, at the end of the frame.</summary>
	public static class SceneManager
	{
		public static Scene GetActiveScene () { return new Scene { name = Engine.activeScene }; }
		public static void LoadScene (string sceneName) { Engine.pendingScene = sceneName; }
	}
}
