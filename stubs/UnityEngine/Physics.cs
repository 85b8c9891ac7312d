// Stand-in for the Unity engine's physics and navigation: every collider is a sphere at its transform's world
// position, trigger contacts follow Unity's rules, a Rigidbody moves by its velocity, and a NavMeshAgent walks
// straight to its destination.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		internal virtual float Radius { get { return 0.5f; } }

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

		/// <summary>
		/// The Rigidbody on this object or the nearest parent, as Unity attaches it.
		/// </summary>
		internal Rigidbody Body
		{
			get
			{
				for (Transform t = transform; !(t is null); t = t.parent)
				{
					Rigidbody rb = t.GetComponent<Rigidbody>();
					if (rb != null)
						return rb;
				}
				return null;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius; } }
	}

	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		internal override float Radius { get { return radius; } }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;

		public Quaternion rotation { get { return transform.rotation; } }

		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

		/// <summary>
		/// Taken as a change of velocity.
		/// </summary>
		public void AddForce(Vector3 force) { velocity += force; }
	}

	public static class Physics
	{
		static HashSet<(int, int)> ignored = new HashSet<(int, int)>();
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static void Reset()
		{
			ignored.Clear();
			contacts.Clear();
		}

		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignored.Add((layer1, layer2));
			ignored.Add((layer2, layer1));
		}

		static List<T> OnActive<T>() where T : Component
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
		}

		static List<Collider> LiveColliders()
		{
			return OnActive<Collider>().Where(c => c.enabled).ToList();
		}

		static bool Overlap(Collider a, Vector3 center, float radius)
		{
			return Vector3.Distance(a.transform.position, center) <= a.Radius + radius;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return LiveColliders().Where(c => (layerMask >> c.gameObject.layer & 1) != 0 && Overlap(c, position, radius)).ToArray();
		}

		/// <summary>
		/// One fixed step: bodies and agents move, then OnTriggerEnter and OnTriggerExit reach both objects of
		/// each pair that starts or stops touching. A pair touches when one is a trigger, one has a Rigidbody,
		/// they are not on the same body and their layers may collide. A pair that ends because a collider was
		/// turned off or removed sends nothing, as in Unity.
		/// </summary>
		internal static void Step()
		{
			foreach (Rigidbody rb in OnActive<Rigidbody>())
			{
				rb.transform.position += rb.velocity * Time.deltaTime;
				rb.velocity = rb.velocity * System.Math.Max(0f, 1f - rb.drag * Time.deltaTime);
			}
			foreach (NavMeshAgent agent in OnActive<NavMeshAgent>())
				agent.Move();

			List<Collider> live = LiveColliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
			{
				for (int j = i + 1; j < live.Count; j++)
				{
					Collider a = live[i], b = live[j];
					Rigidbody ra = a.Body, rb = b.Body;
					if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null) && ra != rb
						&& !ignored.Contains((a.gameObject.layer, b.gameObject.layer)) && Overlap(a, b.transform.position, b.Radius))
						now.Add((a, b));
				}
			}
			foreach ((Collider a, Collider b) in now.Where(p => !contacts.Contains(p)).ToList())
				Touch("OnTriggerEnter", a, b);
			foreach ((Collider a, Collider b) in contacts.Where(p => !now.Contains(p) && p.Item1.Live && p.Item2.Live).ToList())
				Touch("OnTriggerExit", a, b);
			contacts = now;
		}

		/// <summary>
		/// Trigger messages reach disabled behaviours too, as in Unity.
		/// </summary>
		static void Touch(string message, Collider a, Collider b)
		{
			foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList())
				Engine.Send(m, message, b);
			foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().Where(m => m.awoken).ToList())
				Engine.Send(m, message, a);
		}
	}

	/// <summary>
	/// Walks straight toward its destination at its speed while enabled and not stopped, facing where it goes.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 destination;
		bool hasDestination, stopped;

		public bool SetDestination(Vector3 target)
		{
			destination = target;
			hasDestination = true;
			return true;
		}

		public void Stop() { stopped = true; }
		public void Resume() { stopped = false; }

		internal void Move()
		{
			if (!enabled || stopped || !hasDestination)
				return;
			Vector3 way = destination - transform.position;
			way.y = 0;
			float step = speed * Time.deltaTime;
			if (way.magnitude <= step)
			{
				transform.position += way;
				return;
			}
			transform.rotation = Quaternion.LookRotation(way);
			transform.position += way.normalized * step;
		}
	}
}
