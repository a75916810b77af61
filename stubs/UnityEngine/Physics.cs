// Stand-in for the Unity engine (UnityEngine): colliders, Rigidbody, Physics.Raycast, RaycastHit and Collision (no physics).
namespace UnityEngine {

	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		// the nearest Rigidbody up from this collider's object
		public Rigidbody attachedRigidbody { get { return go.GetComponentInParent<Rigidbody>(true); } }
	}
	public class BoxCollider : Collider { }

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public struct RaycastHit {
		public Vector3 point;
	}

	// What the host's Engine.Collide tells each side about the other.
	public class Collision {
		public GameObject gameObject { get; }
		internal Collision(GameObject other) {
			gameObject = other;
		}
	}

	// No world to hit: every ray finds nothing.
	public static class Physics {
		public const int DefaultRaycastLayers = -5;
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) {
			hitInfo = default(RaycastHit);
			return false;
		}
	}
}
