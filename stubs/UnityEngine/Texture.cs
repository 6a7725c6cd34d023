// Stand-in for the Unity engine: a texture (blank; only its name and identity matter here).
namespace UnityEngine
{
	public class Texture : Object
	{
	}
}
