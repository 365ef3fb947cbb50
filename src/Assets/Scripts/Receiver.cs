/*
 * Hands any colliding object tagged Enemy to the linked spawner for deactivation.
 */
using UnityEngine;

public class Receiver : MonoBehaviour {
	public GuidedSpawner spawner;

	void OnCollisionEnter2D(Collision2D collision) {
		if (collision.gameObject.tag == "Enemy") {
			spawner.InactivateEnemy (collision.gameObject);
		}
	}
}
