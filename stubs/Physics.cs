// Stand-in for Unity's physics, which is not simulated here beside one flat road at y = 0:
// CharacterController.Move stops on it and reports the contact through OnControllerColliderHit
// with an object tagged "road". Other contacts belong to map art that is blank here; the host
// delivers them with the constructors below.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
	}

	public class CharacterController : Collider
	{
		static GameObject road;

		public Vector3 center { get; set; }
		public float radius { get; set; }
		public float height { get; set; }
		public bool isGrounded { get; private set; }

		public void Move(Vector3 motion)
		{
			if (!enabled) return;
			Vector3 p = transform.position + motion;
			isGrounded = p.y <= 0f && motion.y <= 0f;
			if (isGrounded) p.y = 0f;
			transform.position = p;
			if (!isGrounded) return;
			if (road == null)
			{
				road = new GameObject("road", true) { tag = "road" };
				road.AddComponent<Collider>();
			}
			gameObject.SendMessage("OnControllerColliderHit", new ControllerColliderHit(road, Vector3.up), SendMessageOptions.DontRequireReceiver);
		}
	}

	public class ControllerColliderHit
	{
		public ControllerColliderHit(GameObject hit, Vector3 normal)
		{
			gameObject = hit;
			this.normal = normal;
		}

		public GameObject gameObject { get; private set; }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
		public Vector3 normal { get; private set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
	}

	public class Collision
	{
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
		public Vector3 relativeVelocity { get; set; }
	}
}
