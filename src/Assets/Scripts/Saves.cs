/*
 * Drives the save-slot screen. For each of three slots it shows either New or the level and medal
 * total read through GalaxieControl. Choosing a slot creates it if it is missing, loads it and
 * opens the Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Saves : MonoBehaviour {

	private const int totalSaves = 3;
	private int medalsSum = 0;

	public GameObject quit;
	public Text[] medals;
	public Text[] levels;

	public Button[] levelButtons;
	private bool fileExists;
	public Image[] medalsImages;

	void Awake () {
		GalaxieControl.galaxieControl.ChangeMusic (-1);
		// Slots are numbered 1 to 3, while the UI arrays are indexed from 0.
		for (int i = 1; i < totalSaves + 1; i++) {
			if (!GalaxieControl.galaxieControl.fileExists (i)) {
				levelButtons [i - 1].GetComponentInChildren<Text> ().text = "New";
				levels [i - 1].text = string.Empty;
				medals [i - 1].text = string.Empty;
				medalsImages [i - 1].enabled = false;
			} else {
				GalaxieControl.galaxieControl.MiniLoad (i);
				sumMedals ();
				// MiniLoad must run first, since both the level text and sumMedals read the slot
				// it has just loaded.
				levels [i - 1].text = (GalaxieControl.galaxieControl.getLevel () == GalaxieControl.galaxieControl.getTotalLevels ()) ? "Max Level" : "Level " + GalaxieControl.galaxieControl.getLevel ();
				medals [i - 1].text = medalsSum.ToString ();
				// sumMedals adds onto medalsSum, so the sum is cleared before the next slot.
				medalsSum = 0;
			}
		}
	}

	void Update () {
		if (Input.GetKey (KeyCode.Escape)) {
			quit.SetActive (true);
		}
	}

	private void sumMedals () {
		for (int i = 0; i < GalaxieControl.galaxieControl.getTotalLevels (); i++) {
			medalsSum += GalaxieControl.galaxieControl.getMedals (i);
		}
	}
	public void chooseSave (int save) {
		GalaxieControl.galaxieControl.setCurrentSaveFile (save);
		if (!GalaxieControl.galaxieControl.fileExists (save)) {
			GalaxieControl.galaxieControl.Create ();
		}
		GalaxieControl.galaxieControl.Load ();
		Application.LoadLevel("Menu");
	}
	public void keepPlaying () {
		quit.SetActive (false);
	}
	public void exit () {
		Application.Quit ();
	}

}
