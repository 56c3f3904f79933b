// Stand-in for Unity's physics (UnityEngine): every collider is a sphere at its object; rays, simple
// rigid bodies and collision-enter events, with only the members that the game and the host use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
	}

	public class Collider : Component
	{
		bool on = true;

		/// <summary>Switching a collider off drops the collisions it was set to ignore, as in Unity.</summary>
		public bool enabled
		{
			get { return on; }
			set { if (!value) Physics.Forget(this); on = value; }
		}

		internal virtual float Radius { get { return 0.5f * Scale(); } }

		internal float Scale()
		{
			Vector3 s = transform.lossyScale;
			return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}

		internal bool Live { get { return this && enabled && gameObject.activeInHierarchy; } }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius * Scale(); } }
	}

	public class Rigidbody : Component
	{
		public bool useGravity = true;
		/// <summary>
		/// Never read in this stub; bodies here are never rotated by physics, whatever its value.
		/// </summary>
		public bool freezeRotation;
		internal Vector3 velocity;

		/// <summary>Adds the force, taken for a mass of 1, to the velocity at once.</summary>
		public void AddForce(Vector3 force) { velocity += force; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public static class Physics
	{
		const int DefaultRaycastLayers = ~(1 << 2);
		static readonly HashSet<Tuple<Collider, Collider>> ignored = new HashSet<Tuple<Collider, Collider>>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		public static void IgnoreCollision(Collider a, Collider b)
		{
			ignored.Add(Tuple.Create(a, b));
			ignored.Add(Tuple.Create(b, a));
		}

		internal static void Forget(Collider c)
		{
			ignored.RemoveWhere(pair => pair.Item1 == c || pair.Item2 == c);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			return Raycast(origin, direction, out hit, float.PositiveInfinity, DefaultRaycastLayers);
		}

		/// <summary>The nearest collider in the mask along the ray; those around the origin are skipped.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float nearest = maxDistance;
			foreach (Collider c in Colliders())
			{
				Vector3 oc = c.transform.position - origin;
				float r = c.Radius, along = Vector3.Dot(oc, d), off2 = Vector3.Dot(oc, oc) - along * along;
				if ((layerMask & (1 << c.gameObject.layer)) == 0 || oc.magnitude <= r || off2 > r * r)
					continue;
				float t = along - (float)Math.Sqrt(r * r - off2);
				if (t >= 0 && t <= nearest)
				{
					nearest = t;
					hit.collider = c;
					hit.point = origin + d * t;
				}
			}
			return hit.collider != null;
		}

		static List<Collider> Colliders()
		{
			List<Collider> all = new List<Collider>();
			foreach (GameObject o in Engine.objects)
				foreach (Collider c in o.GetComponents<Collider>())
					if (c.Live)
						all.Add(c);
			return all;
		}

		internal static void Step()
		{
			float dt = Time.deltaTime;
			foreach (GameObject o in Engine.objects.ToArray())
			{
				Rigidbody body = o.GetComponent<Rigidbody>();
				if (body == null || !o.activeInHierarchy)
					continue;
				if (body.useGravity)
					body.velocity += new Vector3(0, -9.81f * dt, 0);
				// Bodies pass through each other: a contact here only sends OnCollisionEnter, with
				// no push or change of velocity as in Unity. Motion uses the frame's deltaTime
				// rather than a fixed step.
				o.transform.position += body.velocity * dt;
			}
			List<Collider> all = Colliders();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Tuple<Collider, Collider> pair = Tuple.Create(a, b);
					if (a.gameObject == b.gameObject || ignored.Contains(pair)
						|| (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null)
						|| Vector3.Distance(a.transform.position, b.transform.position) >= a.Radius + b.Radius)
						continue;
					now.Add(pair);
					if (!touching.Contains(pair))
					{
						a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
						b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			touching = now;
		}

		internal static void Clear()
		{
			ignored.Clear();
			touching.Clear();
		}
	}
}
