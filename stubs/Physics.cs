// Stand-in for the Unity engine's physics, not a physics engine: boxes around transforms, a ray
// test, gravity and stacking.
using System.Linq;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 center, extents;

		public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size / 2; }

		// Boxes that only touch don't overlap.
		internal bool Overlaps(Bounds o)
		{
			Vector3 d = center - o.center, e = extents + o.extents;
			return System.Math.Abs(d.x) < e.x - 1e-4f && System.Math.Abs(d.y) < e.y - 1e-4f && System.Math.Abs(d.z) < e.z - 1e-4f;
		}
	}

	// The box around its transform: centre at its position, size its scale.
	public class Collider : Component
	{
		public Bounds bounds { get { return new Bounds(transform.position, transform.localScale); } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;
		internal Vector3 force;

		// Mass 1: the force is spent on the next physics step.
		public void AddForce(Vector3 force) { this.force += force; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		static Collider[] Active() { return Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.collider).Where(c => c != null).ToArray(); }

		// The nearest box that the ray enters.
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in Active())
			{
				Bounds b = c.bounds;
				float enter = float.MinValue, leave = float.MaxValue;
				for (int axis = 0; axis < 3; axis++)
				{
					float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis), lo = Axis(b.center - b.extents, axis), hi = Axis(b.center + b.extents, axis);
					if (d == 0)
					{
						if (o < lo || o > hi) leave = float.MinValue;
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					enter = System.Math.Max(enter, System.Math.Min(t1, t2));
					leave = System.Math.Min(leave, System.Math.Max(t1, t2));
				}
				if (enter <= leave && enter >= 0 && enter < nearest)
				{
					nearest = enter;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}

		static float Axis(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		// Gravity and forces move each free body; one that sinks into lower boxes sits on the highest.
		internal static void Step()
		{
			Collider[] colliders = Active();
			Bounds[] boxes = colliders.Select(c => c.bounds).ToArray();
			foreach (Rigidbody body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.rigidbody).Where(r => r != null && !r.isKinematic).ToList())
			{
				if (body.useGravity) body.velocity.y -= 9.81f * Engine.dt;
				body.velocity += body.force * Engine.dt;
				body.force = Vector3.zero;
				body.transform.position += body.velocity * Engine.dt;
				int own = System.Array.IndexOf(colliders, body.collider);
				if (own < 0) continue;
				Bounds box = boxes[own] = colliders[own].bounds;
				float top = float.MinValue;
				for (int i = 0; i < boxes.Length; i++)
					if (i != own && boxes[i].center.y < box.center.y && box.Overlaps(boxes[i])) top = System.Math.Max(top, boxes[i].center.y + boxes[i].extents.y);
				if (top == float.MinValue) continue;
				Vector3 at = body.transform.position;
				at.y = top + box.extents.y;
				body.transform.position = at;
				body.velocity.y = 0;
				boxes[own] = colliders[own].bounds;
			}
		}
	}
}
