/*
 * Options screen that loads the music and shooting UI settings from GalaxieControl into toggles
 * and local fields in Awake. The toggle handlers change only the fields, except that Music also
 * sets the volume at once. Save writes both fields back and saves, and menu or Escape saves before
 * going to the Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Options : MonoBehaviour {

	private bool shootingUI;
	private bool music;
	public Toggle toggleShootingUI;
	public Toggle toggleMusic;
	public GameObject confirm;
	
	void Awake() {
		
		toggleMusic.isOn = GalaxieControl.galaxieControl.getMusic();
		toggleShootingUI.isOn = GalaxieControl.galaxieControl.getShootingUI();
		
		// The fields copy the loaded values, so Save writes them back unchanged if the player
		// touches nothing.
		music = toggleMusic.isOn;
		shootingUI = toggleShootingUI.isOn;
		
	}
	
	void Update() {
		
		if(Input.GetKey(KeyCode.Escape))
			menu();
			
	}
	
	public void menu() {
		
		Save();
		
		Application.LoadLevel("Menu");
		
	}
	
	public void ShootingUI(bool option) {
		
		shootingUI = option;
		
	}
	
	public void Save() {
		
		GalaxieControl.galaxieControl.setShootingUI(shootingUI);
		GalaxieControl.galaxieControl.setMusic(music);
		
		GalaxieControl.galaxieControl.Save();
		
	}
	
	public void openConfirm() {
		
		confirm.SetActive(true);
		
	}
	
	public void closeConfirm() {
		
		confirm.SetActive(false);
		
	}
	
	public void Reset() {
		
		// Goes straight to Saves without calling Save, so pending toggle changes are not written.
		GalaxieControl.galaxieControl.Reset();
		Application.LoadLevel("Saves");
		
	}
	
	public void Music(bool option) {
		
		music = option;
		// The volume changes at once, but the setting is stored only when Save runs.
		GalaxieControl.galaxieControl.GetComponent<AudioSource>().volume = music ? 1 : 0;
		
	}
}
