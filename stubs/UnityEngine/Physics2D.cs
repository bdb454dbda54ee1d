// A plain stand-in for the Unity engine's 2D physics: box colliders, ray casts against them and
// the trigger messages sent when boxes begin and end overlapping.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Unity sends trigger messages only when at least one collider of the pair has a Rigidbody2D.
	/// This stub checks for no rigidbody, and it sends nothing for contacts between solid boxes,
	/// where Unity would send OnCollisionEnter2D.
	/// </summary>
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = Vector2.one;

		internal Vector2 Min { get { return (Vector2)transform.position + offset - size * .5f; } }
		internal Vector2 Max { get { return (Vector2)transform.position + offset + size * .5f; } }
	}

	public class Rigidbody2D : Component
	{
		/// <summary>
		/// Nothing in this stub reads isKinematic, so setting it has no effect.
		/// </summary>
		public bool isKinematic;
	}

	public struct RaycastHit2D
	{
		public Vector2 point;
		public float distance;
		public Collider2D collider;

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider != null;
		}
	}

	public static class Physics2D
	{
		internal static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();

		// The nearest box on a layer in the mask; a ray that starts inside a box hits it at 0.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D nearest = default;
			foreach (BoxCollider2D box in Object.FindObjectsOfType<BoxCollider2D>())
			{
				float near = 0;
				float far = distance;
				if ((layerMask & 1 << box.gameObject.layer) != 0
					&& Slab(origin.x, direction.x, box.Min.x, box.Max.x, ref near, ref far)
					&& Slab(origin.y, direction.y, box.Min.y, box.Max.y, ref near, ref far)
					&& (!nearest || near < nearest.distance))
				{
					nearest = new RaycastHit2D { point = origin + direction * near, distance = near, collider = box };
				}
			}
			return nearest;
		}

		// Narrows near..far to where the ray lies between min and max on one axis.
		private static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (direction == 0)
				return origin >= min && origin <= max;
			float t1 = (min - origin) / direction;
			float t2 = (max - origin) / direction;
			near = Mathf.Max(near, Mathf.Min(t1, t2));
			far = Mathf.Min(far, Mathf.Max(t1, t2));
			return near <= far;
		}

		internal static void SendTriggers()
		{
			BoxCollider2D[] boxes = Object.FindObjectsOfType<BoxCollider2D>();
			HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			for (int i = 0; i < boxes.Length; i++)
			{
				for (int j = i + 1; j < boxes.Length; j++)
				{
					BoxCollider2D a = boxes[i];
					BoxCollider2D b = boxes[j];
					if ((a.isTrigger || b.isTrigger) && a.Min.x < b.Max.x && b.Min.x < a.Max.x && a.Min.y < b.Max.y && b.Min.y < a.Max.y)
						now.Add((a, b));
				}
			}
			var entered = now.Except(touching).ToArray();
			var exited = touching.Except(now).ToArray();
			touching = now;
			foreach ((BoxCollider2D a, BoxCollider2D b) in entered)
			{
				Host.SendToAll(a.gameObject, "OnTriggerEnter2D", b);
				Host.SendToAll(b.gameObject, "OnTriggerEnter2D", a);
			}
			foreach ((BoxCollider2D a, BoxCollider2D b) in exited)
			{
				Host.SendToAll(a.gameObject, "OnTriggerExit2D", b);
				Host.SendToAll(b.gameObject, "OnTriggerExit2D", a);
			}
		}
	}
}
