/*
 * Copies renderer visibility, as reported by Unity's callbacks, into the assigned player's
 * isVisible flag.
 */
using UnityEngine;

public class ObjectVisible : MonoBehaviour {

    public Player player;

    void OnBecameVisible()
    {
        player.isVisible = true;
    }

    void OnBecameInvisible()
    {
        player.isVisible = false;
    }
}
