using UnityEngine;

public class QuitGame : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        // Android's back key also arrives as Escape, so it quits there too.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
