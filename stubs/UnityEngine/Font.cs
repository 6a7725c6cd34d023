// Stand-in for the Unity engine: a font, with the material its glyphs are drawn with.
namespace UnityEngine
{
	public class Font : Object
	{
		public Material material { get; set; }
	}
}
