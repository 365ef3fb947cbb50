/*
 * Builds the level-complete screen from the shared GalaxieControl state. Awake runs first: it
 * awards every medal tier the run's time beats, shows the next medal target, and compares the time
 * with the stored highscore, raising the reached level on a clear of the highest level. Start then
 * pays money for new medals and a new level, lights the medal images, fills in the texts and
 * saves. The public methods load the menu, the same level or the next one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Victory : MonoBehaviour {
	
	public Text timer;
	public Text level;
	public Text money;
	public Text newHighscore;
	public Text difference;
	public Text nextMedal;

	public Button nextLevelButton;
	public Image[] medals;
	public Image[] nextMedals;
	
	public Sprite[] weapons;
	public Image weaponImage;
	public GameObject weaponUnlockedPanel;
	
	private int completedLevel;
	private int nextLevel;
	
	/// <summary>
	/// Number of newly won medals that pay money; a master medal won in this run is left out of the
	/// count.
	/// </summary>
	private int medalsWorthMoney = 0;
	private float differenceTime;
	private int previousMoney;
	private int medalsWon = 0;
	private int moneyWon = 0;
	private int moneyMultiplier;

	private bool bronze = false;
	private bool silver = false;
	private bool gold = false;
	private bool newLevel = false;

	void Awake () {
		completedLevel = GalaxieControl.galaxieControl.getCurrentLevel ();
		// Each tier is checked against the medal stored at that moment, and Medal updates it, so
		// one fast run awards several tiers in order. For example, a first run under the gold time
		// awards 1, 2 and 3, making medalsWon 3.
		if (GalaxieControl.galaxieControl.getMedals(completedLevel) < 1 && GalaxieControl.galaxieControl.getTime() <= GalaxieControl.galaxieControl.getTimeMedal("bronze", completedLevel, "seconds")) {
			Medal(1);
			bronze = true;
		}
		if (GalaxieControl.galaxieControl.getMedals(completedLevel) < 2 && GalaxieControl.galaxieControl.getTime() <= GalaxieControl.galaxieControl.getTimeMedal("silver", completedLevel, "seconds")) {
			Medal(2);
			silver = true;
		}
		if (GalaxieControl.galaxieControl.getMedals(completedLevel) < 3 && GalaxieControl.galaxieControl.getTime() <= GalaxieControl.galaxieControl.getTimeMedal("gold", completedLevel, "seconds")) {
			Medal(3);
			gold = true;
		}
		if (GalaxieControl.galaxieControl.getMedals (completedLevel) < 4 && GalaxieControl.galaxieControl.getTime() <= GalaxieControl.galaxieControl.getTimeMedal("master", completedLevel, "seconds")) {
			Medal(4);
		}

		// Uses the medal value after the awards above to show the time of the next tier not yet
		// held; at 4 there is no target left.
		switch (GalaxieControl.galaxieControl.getMedals(completedLevel)) {
		case 0: 
			nextMedals[0].enabled = true;
			nextMedal.text = string.Format ("{0:00}:{1:00.00}", (int)GalaxieControl.galaxieControl.getTimeMedal("bronze", completedLevel, "minutes"), GalaxieControl.galaxieControl.getTimeMedal("bronze", completedLevel, "secondsMod")); 
			break;
		case 1: 
			nextMedals[1].enabled = true;
			nextMedal.text = string.Format ("{0:00}:{1:00.00}", (int)GalaxieControl.galaxieControl.getTimeMedal("silver", completedLevel, "minutes"), GalaxieControl.galaxieControl.getTimeMedal("silver", completedLevel, "secondsMod")); 
			break;
		case 2: 
			nextMedals[2].enabled = true;
			nextMedal.text = string.Format ("{0:00}:{1:00.00}", (int)GalaxieControl.galaxieControl.getTimeMedal("gold", completedLevel, "minutes"), GalaxieControl.galaxieControl.getTimeMedal("gold", completedLevel, "secondsMod")); 
			break;
		case 3: 
			nextMedals[3].enabled = true;
			nextMedal.text = string.Format ("{0:00}:{1:00.00}", (int)GalaxieControl.galaxieControl.getTimeMedal("master", completedLevel, "minutes"), GalaxieControl.galaxieControl.getTimeMedal("master", completedLevel, "secondsMod")); 
			break;
		case 4: 
			nextMedal.text = string.Empty; 
			break;
		}
		// Only a strictly faster time counts as a new highscore; an equal time takes the else
		// branch.
		if (GalaxieControl.galaxieControl.getTime() < GalaxieControl.galaxieControl.getScores(completedLevel)) {
			difference.color = new Color (0, 255, 0);
			// Only clearing the highest reached level advances it, and in that case no difference
			// is shown.
			if (completedLevel == GalaxieControl.galaxieControl.getLevel()) {
				GalaxieControl.galaxieControl.raiseLevel(1);
				newLevel = true;
				difference.text = string.Empty;
				// Levels 5, 15, 25 and so on show a weapon unlock using sprite (level - 5) / 10,
				// so level 15 uses sprite 1.
				if ((completedLevel + 5) % 10 == 0) {
					weaponUnlockedPanel.SetActive (true);
					weaponImage.sprite = weapons [(completedLevel - 5) / 10];
				}
			} else {
				differenceTime = GalaxieControl.galaxieControl.getScores(completedLevel) - GalaxieControl.galaxieControl.getTime();
				difference.text = "-" + string.Format ("{0:00}:{1:00.00}", (int)(differenceTime / 60), differenceTime % 60);
			}
			newHighscore.text = "New Highscore!";
			GalaxieControl.galaxieControl.setScores(completedLevel, GalaxieControl.galaxieControl.getTime()); 
		} else {
			difference.color = new Color (255, 0, 0);
			newHighscore.text = "HS: " + string.Format ("{0:00}:{1:00.00}", (int)GalaxieControl.galaxieControl.getScores(completedLevel, 60), GalaxieControl.galaxieControl.getScores(completedLevel) % 60);
			differenceTime = GalaxieControl.galaxieControl.getTime() - GalaxieControl.galaxieControl.getScores(completedLevel);
			difference.text = "+" + string.Format ("{0:00}:{1:00.00}", (int)(differenceTime / 60), differenceTime % 60);
		}
	}

	void Start () {
		GalaxieControl.galaxieControl.raiseStatisticsMember (0, 1);
		if (medalsWon > 0) {
			medalsWorthMoney = medalsWon - ((GalaxieControl.galaxieControl.getMedals(completedLevel) == 4) ? 1 : 0);
		}

		// Each paying item is worth completedLevel / 10 + 3. For example, level 12 cleared for the
		// first time with bronze and silver gives (1 + 3) * (1 + 2) = 12.
		moneyMultiplier = (completedLevel / 10 + 3) * ((newLevel ? 1 : 0) + medalsWorthMoney);
		GalaxieControl.galaxieControl.raiseMoney (moneyMultiplier);
		moneyWon += moneyMultiplier;

		// Images 0 to 3 mark tiers held before this run and 4 to 7 tiers won now. The won count
		// and the lowest new tier decide which light up; for example, one new medal that is gold
		// lights 0, 1 and 6.
		switch (medalsWon) {
		case 0: for (int i = 0; i <= GalaxieControl.galaxieControl.getMedals(completedLevel); i++) { if (i != 0) { medals[i-1].enabled = true; }} break;
		case 1: 
				if (bronze) { medals[4].enabled = true; }
				else if (silver) { medals[0].enabled = true; medals[5].enabled = true; }
				else if (gold) { medals[0].enabled = true; medals[1].enabled = true; medals[6].enabled = true; }
				else { medals[0].enabled = true; medals[1].enabled = true; medals[2].enabled = true; medals[7].enabled = true; }
				break;
		case 2: 
				if (bronze) { medals[4].enabled = true; medals[5].enabled = true; }
				else if (silver) { medals[0].enabled = true; medals[5].enabled = true; medals[6].enabled = true; }
				else { medals[0].enabled = true; medals[1].enabled = true; medals[6].enabled = true; medals[7].enabled = true; }
				break;
		case 3: 
				if (bronze) { medals[4].enabled = true; medals[5].enabled = true; medals[6].enabled = true; }
				else { medals[0].enabled = true; medals[5].enabled = true; medals[6].enabled = true; medals[7].enabled = true; }
				break;
		case 4: medals[4].enabled = true; medals[5].enabled = true; medals[6].enabled = true; medals[7].enabled = true; break;
		}

		// The last level has no next level to load.
		if (completedLevel == GalaxieControl.galaxieControl.getTotalLevels() - 1) {
			nextLevelButton.interactable = false;
		}

		GalaxieControl.galaxieControl.ChangeMusic (2);
		level.text = "Level " + GalaxieControl.galaxieControl.getCurrentLevel () + " complete!";
		timer.text = string.Format("Time: {0:00}:{1:00.00}", (int)(GalaxieControl.galaxieControl.getTime() / 60), GalaxieControl.galaxieControl.getTime() % 60);
		if (moneyWon > 0) {
			// Money before the payout is recovered by subtracting what was just added.
			previousMoney = GalaxieControl.galaxieControl.getMoney() - moneyWon;
			money.text = "Money " + previousMoney + " -> " + GalaxieControl.galaxieControl.getMoney();
		} else {
			money.text = "Money " + GalaxieControl.galaxieControl.getMoney();
		}
		// Saves Awake's score, level and medal changes together with Start's money change.
		GalaxieControl.galaxieControl.Save ();
	}

	void Update () 
	{
		if (Input.GetKey (KeyCode.Escape)) {
			menu ();
		}
	}

	/// <summary>
	/// Stores the medal tier for the level and counts it toward this run's payout and display.
	/// </summary>
	void Medal(int medal) {
		GalaxieControl.galaxieControl.setMedalsMember(completedLevel, medal);
		medalsWon++;
	}
		
	public void menu() {
		GalaxieControl.galaxieControl.ChangeMusic (0);
		Application.LoadLevel ("Menu");
	}
	public void Replay() {
		Application.LoadLevel ("Level" + completedLevel);
	}
	public void NextLevel() {
		nextLevel = completedLevel + 1;
		Application.LoadLevel ("Level" + nextLevel);
	}

	public void disableWeaponUnlockedPanel() {
		weaponUnlockedPanel.SetActive (false);
	}

}
