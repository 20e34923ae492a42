// Stand-in for Unity 5's 2D physics (UnityEngine), plain: bodies move under gravity, boxes and
// circles meet as boxes, a solid moving body is pushed out of a solid on the axis of least overlap
// every step and bounces when it moves into it, and both objects get OnTriggerEnter2D or
// OnCollisionEnter2D once per contact.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		internal virtual Vector2 half { get { return Vector2.zero; } }
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 half { get { return new Vector2(size.x * Math.Abs(transform.localScale.x), size.y * Math.Abs(transform.localScale.y)) * 0.5f; } }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		internal override Vector2 half { get { float r = radius * Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y)); return new Vector2(r, r); } }
	}

	/// <summary>
	/// Only gameObject is set here, whereas Unity's Collision2D also carries collider, rigidbody,
	/// contacts and relativeVelocity.
	/// </summary>
	public class Collision2D
	{
		public GameObject gameObject { get; internal set; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

		internal static void Step(float dt)
		{
			var active = Host.Live().Where(g => g.activeInHierarchy).ToList();
			var colliders = active.SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
			foreach (var body in active.SelectMany(g => g.GetComponents<Rigidbody2D>()))
			{
				body.velocity = body.velocity + gravity * (body.gravityScale * dt);
				body.transform.position = body.transform.position + (Vector3)(body.velocity * dt);
			}
			var previous = new HashSet<(Collider2D, Collider2D)>(contacts);
			contacts.Clear();
			var bodyOf = colliders.ToDictionary(c => c, c => c.attachedRigidbody);
			var boxes = colliders.Select(c => (c, center: (Vector2)c.transform.position, c.half)).ToList();
			foreach (var a in colliders.Where(c => bodyOf[c] != null))
				foreach (var (b, bCenter, bHalf) in boxes)
				{
					var body = bodyOf[a];
					if (a.gameObject == b.gameObject || bodyOf[b] == body) continue;
					Vector2 d = (Vector2)a.transform.position - bCenter, aHalf = a.half;
					float ox = aHalf.x + bHalf.x - Math.Abs(d.x), oy = aHalf.y + bHalf.y - Math.Abs(d.y);
					if (ox <= 0.001f || oy <= 0.001f) continue;
					var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
					// Only the entry is reported. Unity also sends OnCollisionStay2D,
					// OnCollisionExit2D, OnTriggerStay2D and OnTriggerExit2D, which never come
					// here.
					bool enter = contacts.Add(key) && !previous.Contains(key);
					if (a.isTrigger || b.isTrigger)
					{
						if (!enter) continue;
						a.gameObject.SendMessage("OnTriggerEnter2D", b);
						b.gameObject.SendMessage("OnTriggerEnter2D", a);
						continue;
					}
					Vector2 v = body.velocity;
					if (ox < oy)
					{
						// The velocity component is reversed at full speed. In Unity, a body with
						// the default material (bounciness 0) stops rather than rebounds.
						if (v.x * d.x < 0) v.x = -v.x;
						body.transform.position = body.transform.position + new Vector3(Math.Sign(d.x) * ox, 0);
					}
					else
					{
						if (v.y * d.y < 0) v.y = -v.y;
						body.transform.position = body.transform.position + new Vector3(0, Math.Sign(d.y) * oy);
					}
					body.velocity = v;
					if (!enter) continue;
					a.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
					b.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
				}
		}
	}
}
