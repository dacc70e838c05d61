// Part of the stand-in for the Unity engine: CharacterController (no physics world: the ground is the plane y = 0).
namespace UnityEngine
{
	public enum CollisionFlags
	{
		None = 0,
		Sides = 1,
		Above = 2,
		Below = 4,
	}

	public class CharacterController : Collider
	{
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2.0f;
		public Vector3 center { get; set; } = Vector3.zero;
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }

		// Moves by the motion, stopping on the ground plane.
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 pos = transform.position + motion;
			collisionFlags = CollisionFlags.None;
			if (pos.y <= 0.0f) {
				pos.y = 0.0f;
				collisionFlags = CollisionFlags.Below;
			}
			isGrounded = (collisionFlags & CollisionFlags.Below) != 0;
			transform.position = pos;
			return collisionFlags;
		}
	}
}
