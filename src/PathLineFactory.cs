/*
 * createPath clones the prefab under this transform and sets its points before its Start runs;
 * clear destroys every child.
 */
using UnityEngine;

public class PathLineFactory : MonoInstance<PathLineFactory>{
	
	public GameObject prefabLine;
	
	public PathLine createPath(Vector2[] vecs){
		PathLine pathLine=((GameObject)(GameObject.Instantiate(prefabLine))).GetComponent<PathLine>();
		pathLine.linePoints=vecs;
		pathLine.transform.parent=this.transform;
		return pathLine;
	}
	public void clear(){
		for(int i=0;i<this.transform.childCount;i++){
			GameObject.Destroy(this.transform.GetChild(i).gameObject);
		}
	}
}
