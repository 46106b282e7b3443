// Stand-in for Unity's transforms and physics (UnityEngine), in plain form: vectors and rotations
// with real maths, sphere colliders (trigger or solid), the character controller, and the main
// camera's ray into the scene for 3D buttons.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
		public float magnitude { get { return (float)Math.Sqrt(Dot(this, this)); } }
		public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
	}

	// A unit quaternion: w and the vector part v.
	struct Quaternion {
		float w;
		Vector3 v;

		public static readonly Quaternion identity = new Quaternion { w = 1 };
		public static Quaternion AngleAxis(float degrees, Vector3 axis) {
			double half = degrees * Math.PI / 360;
			return new Quaternion { w = (float)Math.Cos(half), v = axis * (float)(Math.Sin(half) / axis.magnitude) };
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion { w = a.w * b.w - Vector3.Dot(a.v, b.v), v = b.v * a.w + a.v * b.w + Vector3.Cross(a.v, b.v) };
		}
		public static Vector3 operator *(Quaternion q, Vector3 p) {
			Vector3 t = Vector3.Cross(q.v, p) * 2;
			return p + t * q.w + Vector3.Cross(q.v, t);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		Quaternion rotation = Quaternion.identity;

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
		// Turns about the object's own axes, by z, then x, then y degrees, as Unity's Euler angles do.
		public void Rotate(float x, float y, float z) {
			rotation = rotation * Quaternion.AngleAxis(y, new Vector3(0, 1, 0)) * Quaternion.AngleAxis(x, new Vector3(1, 0, 0)) * Quaternion.AngleAxis(z, Vector3.forward);
		}
		public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle) {
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
		internal HashSet<Collider> touching = new HashSet<Collider>();

		internal static Collider[] All() {
			return Engine.Objects.SelectMany(o => o.components.OfType<Collider>()).ToArray();
		}
	}

	public class SphereCollider : Collider { }

	public class Collision {
		public GameObject gameObject;
	}

	public class ControllerColliderHit {
		public GameObject gameObject;
	}

	public class CharacterController : Collider {
		public CharacterController() { radius = 1; }

		// Moves, then tells both sides what the move now overlaps: OnTriggerEnter when a trigger is
		// entered, OnControllerColliderHit on every move into a solid, OnCollisionEnter at first contact.
		public void Move(Vector3 motion) {
			transform.position = transform.position + motion;
			foreach (Collider c in All()) {
				if (c == this) continue;
				if ((c.transform.position - transform.position).magnitude >= radius + c.radius) {
					if (touching.Remove(c)) c.touching.Remove(this);
					continue;
				}
				if (!c.isTrigger) gameObject.Send("OnControllerColliderHit", new ControllerColliderHit { gameObject = c.gameObject });
				if (!touching.Add(c)) continue;
				c.touching.Add(this);
				if (c.isTrigger) {
					gameObject.Send("OnTriggerEnter", c);
					c.gameObject.Send("OnTriggerEnter", this);
				} else {
					gameObject.Send("OnCollisionEnter", new Collision { gameObject = c.gameObject });
					c.gameObject.Send("OnCollisionEnter", new Collision { gameObject = gameObject });
				}
			}
		}
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	// An orthographic camera: a screen point is an offset in world units across the camera's view.
	public class Camera : Component {
		public static Camera main {
			get {
				GameObject o = GameObject.FindWithTag("MainCamera");
				return o == null ? null : o.GetComponent<Camera>();
			}
		}
		public Ray ScreenPointToRay(Vector3 position) {
			return new Ray { origin = transform.position + new Vector3(position.x, position.y, 0), direction = transform.forward };
		}
	}

	public static class Physics {
		// The nearest active collider whose sphere the ray passes through.
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (Collider c in Collider.All()) {
				Vector3 to = c.transform.position - ray.origin;
				float along = Vector3.Dot(to, ray.direction);
				if (along >= 0 && along < nearest && (to - ray.direction * along).magnitude <= c.radius) {
					nearest = along;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}
}
