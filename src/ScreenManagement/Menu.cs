/*
 * Main menu whose public methods each load one scene by name, with Escape going to the Saves
 * scene.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	
	void Update() {
		
		if(Input.GetKey(KeyCode.Escape))
			saves();
			
	}

	public void Play(){
		
		// A stored level of 0 sends the player to Level0 instead of Play.
		Application.LoadLevel(GalaxieControl.galaxieControl.getLevel() == 0 ? "Level0" : "Play");
		
	}	
	public void Practice(){
		
		Application.LoadLevel("Practice");
		
	}	
	public void Options(){
		
		Application.LoadLevel("Options");
		
	}
	public void saves(){
		
		Application.LoadLevel("Saves");
		
	}
	public void Info(){
		
		Application.LoadLevel("Info");
		
	}
	public void Statistics(){
		
		Application.LoadLevel("Statistics");
		
	}
	public void Credits(){
		
		Application.LoadLevel("Credits");
		
	}
	
}
