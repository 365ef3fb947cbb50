/*
 * When the player enters, enables every listed spawner, then destroys itself so this happens only
 * once.
 */
using UnityEngine;

public class SpawnerActivator : MonoBehaviour {

	public FreeSpawner[] spawners;

	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.tag == "Player") {
			foreach (FreeSpawner s in spawners) {
				s.enabled = true;
			}
			Destroy (gameObject);
		}
	}
}
