// Stand-in for Unity's physics, kept plain: every collider is a world axis-aligned box.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		public virtual Bounds bounds
		{
			get {
				var s = Vector3.Scale(transform.lossyScale, size);
				return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component
	{
		public bool isKinematic;
		public float mass = 1f;
		public Vector3 velocity;

		/// <summary>
		/// A push in Force mode: the force over one physics step.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			if (!isKinematic)
				velocity += force * (Time.fixedDeltaTime / mass);
		}

		void FixedUpdate()
		{
			if (!isKinematic)
				transform.position += velocity * Time.deltaTime;
		}
	}

	public class ControllerColliderHit
	{
		public CharacterController controller;
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public class CharacterController : Collider
	{
		public float height = 2f, radius = 0.5f;
		public bool isGrounded { get; private set; }

		public override Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, new Vector3(radius * 2, height, radius * 2))); }
		}

		/// <summary>
		/// Moves axis by axis; a solid box it would run into blocks that axis and is reported through
		/// OnControllerColliderHit.
		/// </summary>
		public void Move(Vector3 motion)
		{
			isGrounded = false;
			var solids = Physics.Colliders().Where(c => !c.isTrigger && !c.transform.IsChildOf(transform) && !c.bounds.Intersects(bounds)).ToList();
			var hits = new List<Collider>();
			for (int axis = 0; axis < 3; axis++) {
				if (motion[axis] == 0)
					continue;
				var before = transform.position;
				var p = before;
				p[axis] += motion[axis];
				transform.position = p;
				var hit = solids.FirstOrDefault(c => c.bounds.Intersects(bounds));
				if (hit != null) {
					transform.position = before;
					isGrounded |= axis == 1 && motion.y < 0;
					hits.Add(hit);
				}
			}
			foreach (var hit in hits)
				SendMessage("OnControllerColliderHit", new ControllerColliderHit { controller = this, collider = hit }, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static class Physics
	{
		internal static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

		internal static List<Collider> Colliders()
		{
			return Engine.LiveComponents().OfType<Collider>().Where(c => c.enabled).ToList();
		}

		/// <summary>
		/// The nearest box in front of the origin within maxDistance; a box holding the origin is passed over.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (var c in Colliders()) {
				var b = c.bounds;
				if (b.Contains(ray.origin))
					continue;
				float near = 0f, far = float.MaxValue;
				for (int i = 0; i < 3 && near <= far; i++) {
					if (Math.Abs(ray.direction[i]) < 1e-8f) {
						if (ray.origin[i] < b.min[i] || ray.origin[i] > b.max[i])
							near = float.MaxValue;
						continue;
					}
					float t1 = (b.min[i] - ray.origin[i]) / ray.direction[i], t2 = (b.max[i] - ray.origin[i]) / ray.direction[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near <= maxDistance && near < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = near, point = ray.GetPoint(near) };
			}
			return hitInfo.collider != null;
		}

		/// <summary>
		/// Once when two boxes begin to overlap and a Rigidbody or CharacterController is involved:
		/// OnTriggerEnter when either is a trigger, else OnCollisionEnter, to both objects.
		/// </summary>
		internal static void Contacts()
		{
			var all = Colliders();
			var now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					if (!(a.attachedRigidbody != null || b.attachedRigidbody != null || a is CharacterController || b is CharacterController) || !a.bounds.Intersects(b.bounds))
						continue;
					var pair = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(pair);
					if (touching.Contains(pair))
						continue;
					if (a.isTrigger || b.isTrigger) {
						a.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
						b.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
					}
					else {
						a.SendMessage("OnCollisionEnter", new Collision { collider = b }, SendMessageOptions.DontRequireReceiver);
						b.SendMessage("OnCollisionEnter", new Collision { collider = a }, SendMessageOptions.DontRequireReceiver);
					}
				}
			touching = now;
		}
	}
}

namespace UnityEngine.AI
{
	/// <summary>
	/// Stand-in for Unity's NavMeshAgent: walks straight over the ground plane to its destination.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		Vector3 target;
		public float speed = 3.5f;
		public bool autoBraking = true;
		public bool pathPending { get { return false; } }

		public Vector3 destination { get { return target; } set { target = value; } }

		public float remainingDistance
		{
			get { var d = target - transform.position; d.y = 0; return d.magnitude; }
		}

		void Update()
		{
			var d = target - transform.position;
			d.y = 0;
			float step = speed * Time.deltaTime;
			if (d.magnitude < 1e-4f)
				return;
			transform.rotation = Quaternion.LookRotation(d);
			transform.position += d.magnitude <= step ? d : d.normalized * step;
		}
	}
}
