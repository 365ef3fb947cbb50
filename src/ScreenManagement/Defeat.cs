/*
 * Defeat screen: Start adds one to statistic 5, saves and switches music. Escape or menu returns
 * to Menu, and Replay reloads the scene named Level plus the level number read in Awake.
 */
using UnityEngine;

public class Defeat : MonoBehaviour {
	
	int completedLevel;
	
	void Awake() {
		
		completedLevel = GalaxieControl.galaxieControl.getCurrentLevel();
		
	}
	
	void Update() {
		
		if(Input.GetKey(KeyCode.Escape))
			menu();
			
	}
	
	void Start () {
		
		GalaxieControl.galaxieControl.raiseStatisticsMember(5, 1);
		GalaxieControl.galaxieControl.Save();
		
		GalaxieControl.galaxieControl.ChangeMusic(4);
	
	}
	
	public void menu() {
		
		GalaxieControl.galaxieControl.ChangeMusic(0);
		Application.LoadLevel("Menu");
		
	}
	
	public void Replay(){
		
		Application.LoadLevel("Level" + completedLevel);
		
	}
	
}
