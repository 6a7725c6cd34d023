using UnityEngine;


/// <summary>
/// Empty tackle component with no behaviour.
/// </summary>
public class Player_Tackle : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{	
	}

	// Update is called once per frame
	void Update () 
	{
	}

}
