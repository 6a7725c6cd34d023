/*
 * Shows a mask object in front of blocking players. blockerList is a slot table parallel to
 * blockerMaskList: slot i records which player owns mask i, and null marks a free slot.
 */
using UnityEngine;

public class BlockerMask : MonoInstance<BlockerMask> {

    public Transform[] blockerMaskList;

    private Player[] blockerList;

	// Use this for initialization
	void Awake () {
        base.Awake();
		blockerList = new Player[blockerMaskList.Length];

	}
	
	// Update is called once per frame
	void Update () {
	}


    public void showMask(Player player) {
        for (int i = 0; i < blockerList.Length; i++) {
            // Takes the first free slot; if every slot is taken, the call does nothing. A player
            // shown twice takes two slots, and hideMask frees only the first of them.
            if (blockerList[i] == null) {
                blockerList[i] = player;
                blockerMaskList[i].gameObject.active = true;

				// Places the mask 0.615 units along the player's forward direction while keeping
				// the mask's own height.
				Vector3 targetPos = player.transform.position + player.transform.forward * 0.615f;
				blockerMaskList[i].position = new Vector3(targetPos.x, blockerMaskList[i].position.y, targetPos.z);
                break;
            }
        }
    }

    public void hideMask(Player player) {
        for (int i = 0; i < blockerList.Length; i++) {
            if (blockerList[i] == player) {
                blockerList[i] = null;
                blockerMaskList[i].gameObject.active = false;
                break;
            }
        }
    }

    public void hideAll() {
        for (int i = 0; i < blockerMaskList.Length; i++) {
            blockerList[i] = null;
            blockerMaskList[i].gameObject.active = false;
        }
    }
}
