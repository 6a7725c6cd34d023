/*
 * Loads a prefab by name from Resources, instantiates it under the given transform and keeps that
 * single instance. desdroyUI destroys it, then unloads unused assets and forces a garbage
 * collection.
 */
using UnityEngine;

public class UICreator {

	private GameObject ojUI;
	public bool willDestroy;

	public UICreator()
	{
	}

	public GameObject createUI(Transform transform,string UIPrefabName)
	{
		Object prefab = Resources.Load(UIPrefabName);
		if (prefab == null)
		{
			Debug.LogWarning("forget make a " + UIPrefabName + " prefab in Resources folder");
		}
		ojUI = Object.Instantiate(prefab) as GameObject;
		if (ojUI != null)
		{
			ojUI.transform.parent = transform;
		}
		else
		{
			Debug.LogWarning("create " + transform.name + " UI failed");
		}
		return ojUI;
	}
	
	public void desdroyUI()
	{
		Object.Destroy(ojUI);
		ojUI = null;
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
}
