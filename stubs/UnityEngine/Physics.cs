// Stand-in for the Unity engine: plain physics. Bodies fall with Physics.gravity, are pushed out
// of solid boxes that have no moving body, and the frame two boxes start to touch sends
// OnTriggerEnter or OnCollisionEnter to both. Boxes are tested by their world-aligned bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
		public float mass = 1;
		/// <summary>
		/// This stub only stores solverIterationCount and steps each body once per call, whereas in
		/// Unity it sets how many solver iterations resolve the body's contacts and joints.
		/// </summary>
		public int solverIterationCount = 6;
		internal Vector3 force;

		/// <summary>Pushes for one physics step, as a continuous force does.</summary>
		public void AddForce (Vector3 force) { this.force += force; }

		internal bool moving { get { return !isKinematic && gameObject.live; } }

		/// <summary>
		/// This stub moves bodies by position only and has no angular velocity, so the
		/// FreezeRotation flags change nothing here; Unity also integrates rotation.
		/// </summary>
		internal void Step (float dt)
		{
			if (isKinematic) {
				force = Vector3.zero;
				return;
			}
			velocity += ((useGravity ? Physics.gravity : Vector3.zero) + force / mass) * dt;
			force = Vector3.zero;
			for (int axis = 0; axis < 3; axis++)
				if (((int)constraints & (2 << axis)) != 0)
					velocity [axis] = 0;
			transform.position += velocity * dt;
		}
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;
		[SerializeField] bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public abstract Bounds bounds { get; }

		internal Rigidbody body { get { return GetComponent<Rigidbody> (); } }

		/// <summary>Tests this collider alone.</summary>
		public bool Raycast (Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = new RaycastHit ();
			Bounds b = bounds;
			float near = 0, far = maxDistance;
			for (int i = 0; i < 3; i++) {
				if (Math.Abs (ray.direction [i]) < 1e-6f) {
					if (ray.origin [i] < b.min [i] || ray.origin [i] > b.max [i])
						return false;
					continue;
				}
				float t1 = (b.min [i] - ray.origin [i]) / ray.direction [i], t2 = (b.max [i] - ray.origin [i]) / ray.direction [i];
				near = Math.Max (near, Math.Min (t1, t2));
				far = Math.Min (far, Math.Max (t1, t2));
			}
			if (near > far)
				return false;
			hit = new RaycastHit { point = ray.GetPoint (near), distance = near, collider = this };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>The world-aligned box around the turned box.</summary>
		public override Bounds bounds {
			// Unity's BoxCollider bounds include the transform's scale, but this stub builds them
			// from size alone and ignores scale.
			get {
				Quaternion r = transform.rotation;
				Vector3 e = Vector3.zero;
				for (int i = 0; i < 3; i++) {
					Vector3 axis = Vector3.zero;
					axis [i] = size [i] / 2;
					axis = r * axis;
					e += new Vector3 (Math.Abs (axis.x), Math.Abs (axis.y), Math.Abs (axis.z));
				}
				return new Bounds (transform.position + r * center, e * 2);
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);
		const float skin = 0.01f, friction = 0.6f;
		internal static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>> ();

		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = Mathf.Infinity };
			foreach (var c in Colliders ()) {
				RaycastHit h;
				if (c.Raycast (ray, out h, hit.distance))
					hit = h;
			}
			return hit.collider != null;
		}

		static List<Collider> Colliders ()
		{
			return Engine.objects.Where (g => g.live).SelectMany (g => g.components.OfType<Collider> ()).Where (c => c.enabled).ToList ();
		}

		internal static void Step (float dt)
		{
			foreach (var body in Engine.objects.Where (g => g.live).SelectMany (g => g.components.OfType<Rigidbody> ()).ToList ())
				body.Step (dt);
			var all = Colliders ();
			var touching = new HashSet<Tuple<Collider, Collider>> ();
			foreach (var a in all.Where (c => c.body))
				foreach (var b in all) {
					if (a == b || a.gameObject == b.gameObject || (b.body && touching.Contains (Tuple.Create (b, a))))
						continue;
					if (!a.isTrigger && !b.isTrigger && a.body.moving && !(b.body && b.body.moving))
						PushOut (a, b);
					if (Overlap (a.bounds, b.bounds, skin))
						touching.Add (Tuple.Create (a, b));
				}
			foreach (var pair in touching.Where (p => !contacts.Contains (p) && !contacts.Contains (Tuple.Create (p.Item2, p.Item1))).ToList ())
				Enter (pair.Item1, pair.Item2);
			contacts = touching;
		}

		static bool Overlap (Bounds a, Bounds b, float margin)
		{
			for (int i = 0; i < 3; i++)
				if (a.min [i] > b.max [i] + margin || b.min [i] > a.max [i] + margin)
					return false;
			return true;
		}

		/// <summary>
		/// Moves the body out of the box along the shallowest way and stops it going in; friction
		/// (0.6, as the default material) slows its sliding by that share of the stopped speed.
		/// </summary>
		static void PushOut (Collider a, Collider b)
		{
			Bounds ab = a.bounds, bb = b.bounds;
			if (!Overlap (ab, bb, 0))
				return;
			int axis = -1;
			float push = 0;
			for (int i = 0; i < 3; i++) {
				float up = bb.max [i] - ab.min [i], down = ab.max [i] - bb.min [i];
				float p = up < down ? up : -down;
				if (axis < 0 || Math.Abs (p) < Math.Abs (push)) {
					axis = i;
					push = p;
				}
			}
			Vector3 move = Vector3.zero;
			move [axis] = push;
			a.transform.position += move;
			Rigidbody body = a.body;
			float stopped = body.velocity [axis];
			if (stopped * push < 0) {
				Vector3 v = body.velocity;
				v [axis] = 0;
				float slide = v.magnitude;
				body.velocity = slide > 0 ? v * Math.Max (0, 1 - friction * Math.Abs (stopped) / slide) : v;
			}
		}

		/// <summary>
		/// Messages go out only on the first touching frame. Unity also sends OnTriggerStay,
		/// OnTriggerExit, OnCollisionStay and OnCollisionExit, which this stub never sends.
		/// </summary>
		static void Enter (Collider a, Collider b)
		{
			if (a.isTrigger || b.isTrigger) {
				a.gameObject.SendMessage ("OnTriggerEnter", b);
				b.gameObject.SendMessage ("OnTriggerEnter", a);
				return;
			}
			a.gameObject.SendMessage ("OnCollisionEnter", Hit (b, a));
			b.gameObject.SendMessage ("OnCollisionEnter", Hit (a, b));
		}

		static Collision Hit (Collider other, Collider self)
		{
			Bounds o = other.bounds;
			Vector3 c = self.bounds.center, p = Vector3.zero;
			for (int i = 0; i < 3; i++)
				p [i] = Mathf.Clamp (c [i], o.min [i], o.max [i]);
			return new Collision { collider = other, contacts = new [] { new ContactPoint { point = p } } };
		}
	}
}
