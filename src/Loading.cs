using UnityEngine;

public class Loading : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Frees memory from the previous scene before loading GameController.nextLevel.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        Application.LoadLevel(GameController.nextLevel);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
