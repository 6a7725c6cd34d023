// Stand-in for the Unity engine: renderers, trails and meshes. They keep the values set on them and draw nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material[] materials { get; set; } = new Material[0];
		/// <summary>The first of the materials.</summary>
		public Material material
		{
			get { return materials.Length > 0 ? materials[0] : null; }
			set
			{
				if (materials.Length > 0) materials[0] = value;
				else materials = new Material[] { value };
			}
		}
	}

	public class SkinnedMeshRenderer : Renderer
	{
		/// <summary>The box the mesh fills in the renderer's own space; the scene gives it, as blank art has no mesh.
		/// The cameras see the renderer when a corner of this box is in view.</summary>
		public Bounds localBounds { get; set; }
	}

	public class TrailRenderer : Renderer
	{
		public float startWidth { get; set; }
		public float time { get; set; }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; }
		public int[] triangles { get; set; }
	}
}
