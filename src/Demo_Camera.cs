using UnityEngine;

/// <summary>
/// Empty camera component with no behaviour.
/// </summary>
public class Demo_Camera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
