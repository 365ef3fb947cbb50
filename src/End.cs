/*
 * Ends the level in victory when an object named Character, matched by name rather than tag,
 * enters this trigger.
 */
using UnityEngine;

public class End : MonoBehaviour {

	private Level manager;
	
	void Awake() {
		
		manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Level>();
		
	}

	void OnTriggerEnter2D(Collider2D collision) {
		
		if(collision.gameObject.name == "Character") {
			
			manager.victoryScene();
		
		}
		
	}
	
}
