/*
 * Heal pickup: when an object tagged Player enters its trigger, it sends that object a heal
 * message with its amount, records a Level statistic, then destroys itself.
 */
using UnityEngine;

public class Heal : MonoBehaviour {
	
	public float heal;
	private Level manager;
	
	// Use this for initialization
	void Awake () {
		
		manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Level>();

	}
	
	void OnTriggerEnter2D(Collider2D collision) {
		
		if(collision.gameObject.tag == "Player") {
			
			collision.gameObject.SendMessage("heal", heal);
			manager.raiseLevelStatistics(7, 1);
			
			Destroy(gameObject);
			
		}
		
	}
}
