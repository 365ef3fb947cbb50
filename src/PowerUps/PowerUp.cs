/*
 * Pickup that starts its timed state on the Character for duration seconds when the Player enters,
 * counts statistic 7 in Level and destroys itself.
 */
using UnityEngine;

public class PowerUp : MonoBehaviour {
	
	public int duration;
	[Tooltip("0:Shield 1:Damage 2:Speed")]
	public int state;
	private Character character;
	private Level manager;
	
	// Use this for initialization
	void Awake () {
		
		character = GameObject.FindGameObjectWithTag("Player").GetComponent<Character>();
		manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Level>();

	}
	
	void OnTriggerEnter2D(Collider2D collision) {
		
		if(collision.gameObject.tag == "Player") {
			
			// setState ignores an already active state, but the pickup is still counted and
			// destroyed.
			character.setState(state, duration);
			manager.raiseLevelStatistics(7, 1);
			
			Destroy(gameObject);
			
		}
		
	}
}
