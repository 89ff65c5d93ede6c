// Stand-in for the Unity engine's physics and camera (UnityEngine: Rigidbody, Collider, BoxCollider, Physics,
// LayerMask, Camera), kept plain: bodies move by their velocity with no gravity and no drag, boxes are taken
// axis-aligned, and two rigid bodies that start to touch both stop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionZ = 8, FreezeRotationY = 32, FreezeRotationZ = 64 }

	public enum ForceMode { Force, Acceleration }

	public class Rigidbody : Component
	{
		const float mass = 1;
		Vector3 v, pushed;
		public RigidbodyConstraints constraints;

		// A frozen position axis keeps 0 velocity.
		public Vector3 velocity
		{
			get { return v; }
			set
			{
				v = value;
				if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
				if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			}
		}

		// A force acts over the next fixed step.
		void Push(Vector3 f, ForceMode mode) { pushed += (mode == ForceMode.Force ? f / mass : f) * Engine.Step; }

		internal void Move()
		{
			velocity += pushed;
			pushed = Vector3.zero;
			transform.position += velocity * Engine.Step;
		}

		public void AddRelativeForce(float x, float y, float z, ForceMode mode) { Push(transform.rotation * new Vector3(x, y, z), mode); }

		// Away from the explosion point lowered by upwardsModifier, falling linearly to 0 at the radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			float d = (transform.position - explosionPosition).magnitude;
			if (d >= explosionRadius) return;
			Vector3 dir = (transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized;
			Push(dir * explosionForce * (1 - d / explosionRadius), mode);
		}
	}

	public abstract class Collider : Component
	{
		public bool enabled = true, isTrigger;
		internal abstract void Box(out Vector3 min, out Vector3 max);
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;

		// The box scaled and turned with its transform, taken axis-aligned.
		internal override void Box(out Vector3 min, out Vector3 max)
		{
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(center + Vector3.Scale(size / 2, new Vector3(i % 2 * 2 - 1, i / 2 % 2 * 2 - 1, i / 4 * 2 - 1)));
				min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
				max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
			}
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int bits) { return new LayerMask { value = bits }; }
		public static int NameToLayer(string layerName) { return Engine.layers.TryGetValue(layerName, out int i) ? i : -1; }
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> Live(int mask)
		{
			return Engine.all.OfType<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy && (mask & 1 << c.gameObject.layer) != 0);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Live(layerMask).Where(c =>
			{
				c.Box(out Vector3 min, out Vector3 max);
				Vector3 near = new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
				return (near - position).magnitude <= radius;
			}).ToArray();
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = distance;
			bool found = false;
			foreach (Collider c in Live(layerMask))
			{
				c.Box(out Vector3 min, out Vector3 max);
				float enter = 0, exit = best;
				for (int a = 0; a < 3; a++)
				{
					float o = ray.origin[a], d = ray.direction[a];
					if (Math.Abs(d) < 1e-6f) { if (o < min[a] || o > max[a]) exit = -1; continue; }
					float t1 = (min[a] - o) / d, t2 = (max[a] - o) / d;
					enter = Math.Max(enter, Math.Min(t1, t2));
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter > exit) continue;
				best = enter;
				found = true;
				hitInfo.point = ray.origin + ray.direction * enter;
			}
			return found;
		}

		// After a fixed step: colliders of different bodies, one at least with a Rigidbody, that start or stop to
		// overlap get the trigger messages when either is a trigger, else the collision messages, each on its own object.
		internal static void Step()
		{
			List<Collider> cols = Live(-1).ToList();
			var boxes = cols.Select(c => { c.Box(out Vector3 min, out Vector3 max); return (min, max); }).ToList();
			List<Rigidbody> bodies = cols.Select(c => c.rigidbody).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
				{
					var (a, b) = (boxes[i], boxes[j]);
					if (bodies[i] != bodies[j] && a.min.x < b.max.x && b.min.x < a.max.x
						&& a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z)
						now.Add((cols[i], cols[j]));
				}
			foreach (var (a, b) in now.Except(touching).ToList())
				Touch(a, b, "Enter");
			foreach (var (a, b) in touching.Except(now).ToList())
				if (a && b) Touch(a, b, "Exit");
			touching = now;
		}

		static void Touch(Collider a, Collider b, string phase)
		{
			if (a.isTrigger || b.isTrigger)
			{
				a.SendMessage("OnTrigger" + phase, b);
				b.SendMessage("OnTrigger" + phase, a);
				return;
			}
			if (phase == "Enter" && a.rigidbody && b.rigidbody)
				a.rigidbody.velocity = b.rigidbody.velocity = Vector3.zero;
			a.SendMessage("OnCollision" + phase, new Collision { collider = b });
			b.SendMessage("OnCollision" + phase, new Collision { collider = a });
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5;

		// Orthographic: the ray starts on the camera's plane under the pixel and runs along its view.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			Vector3 offset = new Vector3((position.x / Screen.width * 2 - 1) * w, (position.y / Screen.height * 2 - 1) * h, 0);
			return new Ray(transform.position + transform.rotation * offset, transform.rotation * Vector3.forward);
		}
	}
}
