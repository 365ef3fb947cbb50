/*
 * Moves a projectile along its local x axis at speed units per second and removes it after time
 * seconds. When it touches a Player it deals damage. When it touches a Player or any of the listed
 * blocking tags, it spawns the death effect and destroys itself.
 */
using UnityEngine;

public class DamageShot : MonoBehaviour {
	public float speed;
	public float time;
	public int effectDuration;
	public Transform deathEffect;
	public int damage;

	void Update () {
		transform.Translate (new Vector2 (speed, 0) * Time.deltaTime);
		Destroy (gameObject, time);
	}

	void OnTriggerEnter2D(Collider2D collider) {
		if (collider.gameObject.tag == "Player") {
			collider.GetComponent<Character> ().takeDamage (damage);
			Death ();
		}
		if (collider.gameObject.tag == "Wall" || collider.gameObject.tag == "Door" || collider.gameObject.tag == "Lever" || collider.gameObject.tag == "Switch" || collider.gameObject.tag == "MiniShield" || collider.gameObject.tag == "Obstacle") {
			Death();
		}
	}
	private void Death() {
		// Tints the effect's particle colour before each copy of it is spawned.
		deathEffect.GetComponent<ParticleSystem> ().startColor = new Color (0, 255, 0);
		Instantiate (deathEffect, transform.position, transform.rotation);
		Destroy (gameObject);
	}
}
