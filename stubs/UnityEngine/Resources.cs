// Stand-in for the Unity engine: assets by name; missing ones are blank prefabs (see Host.CreateBlank).
namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>A registered asset; else a blank prefab holding the script of that class name; else a blank prefab of that name.</summary>
		public static Object Load(string path)
		{
			Object asset;
			if (Host.resources.TryGetValue(path, out asset)) return asset;
			System.Type type = Host.ScriptType(path);
			return Host.BlankPrefab(type != null ? type.Name : path.Substring(path.LastIndexOf('/') + 1), type);
		}

		public static void UnloadUnusedAssets() { }
	}
}
