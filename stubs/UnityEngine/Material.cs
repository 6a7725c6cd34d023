// Stand-in for the Unity engine: a material that keeps its colour, texture and offset.
namespace UnityEngine
{
	public class Material : Object
	{
		public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
		}

		public bool SetPass(int pass) { return true; }
	}
}
