/*
 * Sets the z angle to Time.time times 150 degrees each frame, so it spins steadily.
 */
using UnityEngine;

public class MiniShield : MonoBehaviour {

	private int rotation = 150;
	
	void Update() {
		
		transform.rotation = Quaternion.Euler(0, 0, (Time.time)*rotation);
		
	}
}
