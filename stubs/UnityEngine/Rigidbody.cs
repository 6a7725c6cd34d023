// Stand-in for the Unity engine: a body that Physics.Simulate moves by its velocity (no collision response).
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		/// <summary>World-space axis times radians per second.</summary>
		public Vector3 angularVelocity { get; set; }
		/// <summary>Kept; the plain simulation applies no drag.</summary>
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
	}
}
