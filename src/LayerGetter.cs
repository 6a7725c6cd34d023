/*
 * Looks up Unity layer indices by name once, lazily, and returns them by MyLayer value. The order
 * of the names must match the ordinal values of MyLayer.
 */
using UnityEngine;


public class LayerGetter
{

    private const int LAYER_COUNT = 15;

    static int[] layers = new int[LAYER_COUNT];
    static string[] layerNames = new string[]
    {
        "Boundry",
        "Ball",
        "Ground",
        "Player",
        "Goal",
        "Posts",
        "Coin",
        "Curtain",
        "List_Logo",
        "UI_Player",
        "List_Statistics_Data",
        "List_Statistics_Match",
        "Phone",
        "SelectTeamDialog",
        "Player_OutSide"
    };

    static bool isInit;

    public static void init()
    {
        if (isInit) return;
        isInit = true;
        for (int i = 0; i < LAYER_COUNT; i++)
        {
            // NameToLayer returns -1 for a name that is not defined in the project's layer
            // settings.
            layers[i] = LayerMask.NameToLayer(layerNames[i]);
        }
    }

    public static int getLayer(MyLayer layer)
    {
        init();
        return layers[(int)layer];
    }
}
