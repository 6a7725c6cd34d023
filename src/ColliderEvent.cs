/*
 * Forwards trigger-enter events to the linked player's current role, if it has one.
 */
using UnityEngine;

public class ColliderEvent : MonoBehaviour {
	public Player player;

	void OnTriggerEnter(Collider other) {
		if (player.currentRole != null)
			player.currentRole.onTriggerEnter (other);
	}
}
