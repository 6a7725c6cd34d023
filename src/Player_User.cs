using UnityEngine;

/// <summary>
/// Empty user player component with no behaviour.
/// </summary>
public class Player_User : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
