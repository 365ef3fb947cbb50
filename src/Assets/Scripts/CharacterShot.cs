/*
 * Moves a projectile forward, ends it after covering its range, and bursts it with a green
 * particle effect when it hits a wall, door, obstacle or hazard. The stats array is static, so
 * every shot shares the values that were set last.
 */
using UnityEngine;

public class CharacterShot : MonoBehaviour {

	public Transform deathEffect;

	// damage, range, speed

	static int totalStats = 3;
	private float time;

	static float[] stats = new float[totalStats];

	void FixedUpdate () {
		transform.Translate (new Vector2 (0, stats[2]) * Time.deltaTime);
		// Lifetime is range over speed. For example, range 10 at speed 5 gives 2 seconds.
		time = stats[1] / stats[2];
		Destroy (gameObject, time);
	}

	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.tag == "Wall" || collider.gameObject.tag == "Door" || collider.gameObject.tag == "Obstacle" || collider.gameObject.tag == "Hazard" ) {
			Death ();
		}
	}

	public void Death() {
		deathEffect.GetComponent<ParticleSystem> ().startColor = new Color (0, 255, 0);
		Instantiate (deathEffect, transform.position, transform.rotation);
		Destroy (gameObject);
	}

	public float getStats(int member) {
		return stats [member];
	}
	public void setStats(float[] shotStats) {
		stats = shotStats;
	}
	public static void setStats(int member, float damage) {
		stats [member] = damage;
	}
}
