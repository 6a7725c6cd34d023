// Stand-in for the Unity engine: a part attached to a GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }

		public Animation animation { get { return go.GetComponent<Animation>(); } }
		public Collider collider { get { return go.GetComponent<Collider>(); } }
		public GUIText guiText { get { return go.GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return go.GetComponent<GUITexture>(); } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return go.GetComponent<Rigidbody>(); } }
	}
}
