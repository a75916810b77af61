// Stand-in for the Unity engine (UnityEngine): colliders, Rigidbody, Physics.Raycast, RaycastHit and Collision (no physics).
namespace UnityEngine {

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		// the nearest Rigidbody up from this collider's object
		public Rigidbody attachedRigidbody { get { return go.GetComponentInParent<Rigidbody>(true); } }
	}
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}
	public class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;
	}
	public class MeshCollider : Collider {
		public bool convex;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public float mass = 1f;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public struct ContactPoint {
		public Vector3 point;
		public Vector3 normal;
		public Collider thisCollider;
		public Collider otherCollider;
	}

	// What the host's Engine.Collide tells each side about the other.
	public class Collision {
		public GameObject gameObject { get; }
		public Collider collider { get; }
		public Rigidbody rigidbody { get; }
		public Vector3 relativeVelocity { get; }
		public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
		public ContactPoint[] contacts { get; } = new ContactPoint[0];
		internal Collision(GameObject other, Collider collider, Rigidbody rigidbody, Vector3 relativeVelocity) {
			gameObject = other; this.collider = collider; this.rigidbody = rigidbody; this.relativeVelocity = relativeVelocity;
		}
	}

	// No world to hit: every ray finds nothing.
	public static class Physics {
		public const int DefaultRaycastLayers = -5;
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			hitInfo = default(RaycastHit);
			return false;
		}
	}
}
