/*
 * Keeps the camera on the Player-tagged object each frame, copying its x and y and holding z at
 * -1.
 */
using UnityEngine;

public sealed class MainCamera : MonoBehaviour {

	private Transform character;

	// Use this for initialization
	void Awake () {
		
		character = GameObject.FindGameObjectWithTag("Player").transform;
		
	}
	
	void Update() {
		
		transform.position = new Vector3(character.position.x, character.position.y, (-1));
		
	}
}
