// A stand-in of the Unity engine: bodies, colliders and the ray cast the scripts use. There is no
// physics simulation: nothing moves unless the host moves it, and contacts and triggers are
// delivered by the host with SendMessage.
using System;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody : Component {
		private int sleepFrame = -1;
		public Vector3 centerOfMass;
		public Vector3 velocity;
		public float drag;
		public RigidbodyConstraints constraints;

		/// <summary>Holds the body asleep for the current frame.</summary>
		public void Sleep() {
			sleepFrame = Engine.frame;
		}

		public bool IsSleeping() {
			return sleepFrame == Engine.frame;
		}
	}

	[Flags]
	public enum RigidbodyConstraints {
		FreezePositionY = 4,
		FreezeRotationX = 16
	}

	public class Collider : Component {
	}

	public class BoxCollider : Collider {
		public Vector3 size;
	}

	public class WheelCollider : Collider {
		public float motorTorque, brakeTorque, steerAngle;
	}

	public struct RaycastHit {
		public Collider collider;
		internal float distance;

		/// <summary>The body on the collider's object or on the nearest parent that has one.</summary>
		public Rigidbody rigidbody {
			get {
				for (Transform t = collider.transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null)
						return t.GetComponent<Rigidbody>();
				return null;
			}
		}

		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
	}

	public class Collision {
		public ContactPoint[] contacts;
	}

	public struct ContactPoint {
		public Collider otherCollider;
	}

	public static class Physics {
		/// <summary>
		/// The nearest active BoxCollider along the ray, each an axis-aligned box of its size around
		/// its position. A box the ray starts in is not hit.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 dir = direction * (1 / direction.magnitude);
			foreach (BoxCollider box in Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<BoxCollider>())) {
				Vector3 min = box.transform.position - box.size * 0.5f, max = box.transform.position + box.size * 0.5f;
				float near = 0, far = maxDistance;
				bool inside = true;
				float[] o = { origin.x, origin.y, origin.z }, d = { dir.x, dir.y, dir.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				for (int i = 0; i < 3; i++) {
					inside &= o[i] >= lo[i] && o[i] <= hi[i];
					if (d[i] == 0) {
						if (o[i] < lo[i] || o[i] > hi[i])
							far = -1;
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (!inside && near <= far && near < hitInfo.distance)
					hitInfo = new RaycastHit { collider = box, distance = near };
			}
			return hitInfo.collider != null;
		}
	}
}
