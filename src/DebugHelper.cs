/*
 * Static helpers that format arrays, names and Unity value types and write them to the Unity
 * console.
 */
using UnityEngine;
public class DebugHelper{

	/// <summary>
	/// Writes the elements comma-separated in parentheses; for example, {1,2,3} becomes "(1, 2,
	/// 3)". A null array logs nothing.
	/// </summary>
	public static void logArray<T>(T[] a){
		if(a == null)
			return;
		
		string result = "(";
		for(int i = 0;i<a.Length;i++){
			result += a[i].ToString();
			if(i!=a.Length-1)
				result += ", ";
		}
		
		result +=")";
		
		Debug.Log(result);
	}
	
	/// <summary>
	/// Unlike logArray, there is no null check. The comma is decided by comparing each object with
	/// the last element, not by index.
	/// </summary>
	public static void logNames(Object[] objects){
		string result = "(";
		for(int i = 0; i < objects.Length;i++){
			result += objects[i].name;
			if(objects[i] != objects[objects.Length-1])
				result += ", ";
		}
		result +=")";
		
		Debug.Log(result);
	}
	
	public static void logVector3(Vector3 vec){
		Debug.Log("("+vec.x+", "+vec.y+", "+vec.z+")");
	}
	
	public static void logVector2(Vector2 vec){
		Debug.Log("("+vec.x+", "+vec.y+")");
	}
	
	public static void logQuaternion(Quaternion q){
		Debug.Log("("+q.x + ", "+q.y+", "+q.z+"; "+q.w+")");
	}
	
	public static void logRect(Rect r){
		Debug.Log("((" + r.xMin + ", " + r.yMin+ "); (" + r.xMax + ", " + r.yMax + "))");
	}
}
