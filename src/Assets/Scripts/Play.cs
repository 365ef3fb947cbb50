/*
 * Drives the level-select and upgrade-shop screen from the shared GalaxieControl state. Awake
 * sizes the cost array and shows earned medals, and Start unlocks later level buttons and fills in
 * the highscores. Buy spends money, raises a stat, saves, and redraws the shop through UpdateShop,
 * which recomputes each cost and picks one button state per item. toPanel and toPhase swap which
 * UI groups are visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class Play : MonoBehaviour {

	public Text money;
	public Slider[] itemsProgress;
	public Text[] costsText;
	public Button[] buttons;
	public Sprite[] buttonsSprites;
	
	private const int NORMAL = 0;
	private const int LOCKED = 1;
	private const int MAXED = 2;
	private const int NOMONEY = 3;

	public float[] costsRaise;
	public float[] initialCosts;
	public float[] effects;
	public float[] maxEffect;
	public int[] unlocks;
	public int[] unlockedBy;
	public float[] effectUnlock;

	public Text[] highscores;
	public Image[] medals;
	public Sprite[] medalsSprites;
	public Button[] levels;
	public Button toPhase2;

	/// <summary>
	/// Current price per stat, rebuilt by UpdateShop; Awake allocates it before its first
	/// UpdateShop call.
	/// </summary>
	private int[] costs;

	private int currentPhase;
	public GameObject[] phases;
	public GameObject[] panels;

	void Awake () {
		costs = new int[GalaxieControl.galaxieControl.getTotalCharacterStats ()];
		for (int i = 0; i < GalaxieControl.galaxieControl.getTotalLevels (); i++) {
			// Only levels below the reached level that have a nonzero medal get a sprite, with
			// medal n using sprite n - 1; every other medal image is made fully transparent.
			if (i < GalaxieControl.galaxieControl.getLevel () && GalaxieControl.galaxieControl.getMedals (i) != 0) {
				medals[i].sprite = medalsSprites [GalaxieControl.galaxieControl.getMedals (i) - 1]; 
			} else {
				medals[i].color = new Color (0, 0, 0, 0);
			}
		}
		UpdateShop ();
	}

	void Start () {
		for (int i = 0; i < GalaxieControl.galaxieControl.getLevel (); i++) {
			// Reaching level i unlocks the button after it; the guard keeps the last level from
			// indexing past the array.
			if (i < GalaxieControl.galaxieControl.getTotalLevels () - 1) {
				levels[i + 1].interactable = true;
			}
			if (!toPhase2.interactable && i == 10) {
				toPhase2.interactable = true;
			}
			// The first field is the integer part of getScores(i, 60) and the second the stored
			// score modulo 60, so a seconds part of 65.5 % 60 shows as 05.50.
			highscores [i].text = string.Format ("{0:00}:{1:00.00}", (int)GalaxieControl.galaxieControl.getScores (i, 60), GalaxieControl.galaxieControl.getScores (i) % 60); 
		}
	}

	void Update () {
		if (Input.GetKey (KeyCode.M)) {
			GalaxieControl.galaxieControl.raiseMoney (1);
			money.text = "Money: " + GalaxieControl.galaxieControl.getMoney ();
		}
		if (Input.GetKey (KeyCode.Escape)) {
			menu ();
		}
	}

	public void PlayLevel (int level) {
		Application.LoadLevel ("Level" + level);
	}
	public void menu () {
		Application.LoadLevel ("Menu");
	}

	public void Continue () {
		if (GalaxieControl.galaxieControl.getLevel () != GalaxieControl.galaxieControl.getTotalLevels ()) {
			Application.LoadLevel ("Level" + GalaxieControl.galaxieControl.getLevel ().ToString ());
		}
	}

	public void Buy(int item) {
		// The cost is subtracted directly here; affordability comes from UpdateShop disabling
		// buttons whose cost exceeds the money.
		GalaxieControl.galaxieControl.raiseMoney (-costs [item]);
		GalaxieControl.galaxieControl.raiseCharacterStatsMember (item, effects [item]);
		// Only the first four items unlock other items, once their stat reaches its effectUnlock
		// threshold.
		if (item < 4 && effectUnlock[item] <= GalaxieControl.galaxieControl.getCharacterStats(item)) {
			EnableButton (unlocks [item]);
		}
		GalaxieControl.galaxieControl.Save ();
		UpdateShop ();
	}

	private void DisableButton (int button) {
		buttons [button].interactable = false;
	}
	private void EnableButton (int button) {
		buttons [button].interactable = true;
	}

	private void UpdateShop () {
		money.text = GalaxieControl.galaxieControl.getMoney().ToString();
		for (int i = 0; i < GalaxieControl.galaxieControl.getTotalCharacterStats (); i++) {
			// Cost grows linearly with purchases made. For example, initial 10, raise 5, stat 1.6
			// over a base of 1.0 and effect 0.2 give 10 + 5 * 0.6 / 0.2 = 25.
			costs [i] = (int)(initialCosts[i] + costsRaise[i] * (GalaxieControl.galaxieControl.getCharacterStats(i) - GalaxieControl.galaxieControl.getInitialStatsMember(i)) / effects [i]);
			itemsProgress [i].value = GalaxieControl.galaxieControl.getCharacterStats (i);

			if (GalaxieControl.galaxieControl.getCharacterStats (i) >= maxEffect [i]) {
				buttons[i].GetComponent<Image>().sprite = buttonsSprites[MAXED];
				costsText [i].text = "-";
				DisableButton (i);
			} 
			else if (i > 3 && effectUnlock [unlockedBy [i]] > GalaxieControl.galaxieControl.getCharacterStats (unlockedBy [i])) {
				buttons [i].GetComponent<Image>().sprite = buttonsSprites[LOCKED];
				costsText [i].text = "-";
				DisableButton (i);
			} 
			else if (GalaxieControl.galaxieControl.getMoney () < costs [i]) {
				buttons [i].GetComponent<Image>().sprite = buttonsSprites[NOMONEY];
				DisableButton (i);
				costsText [i].text = costs [i].ToString ();
			} 
			else {
				buttons [i].GetComponent<Image>().sprite = buttonsSprites[NORMAL];
				costsText [i].text = costs [i].ToString ();
			}
			// This runs after the chain, so items 1 to 3 stay locked while the reached level is
			// below 6, whatever state was chosen above.
			if (i > 0 && i < 4 && GalaxieControl.galaxieControl.getLevel () < 6) {
				buttons [i].GetComponent<Image>().sprite = buttonsSprites[LOCKED];
				costsText [i].text = "-";
				DisableButton (i);
			}
		}
	}

	public void toPanel(int panel) {
		panels [panel].SetActive (true);
		// Works with two panels: showing one hides the other.
		panels [(panel == 0) ? 1 : 0].SetActive (false);
	}

	public void toPhase(int phase) {
		// phase arrives 1-based while currentPhase is 0-based; choosing the current phase again
		// does nothing.
		if (phase - 1 != currentPhase) {
			phase--;
			phases [phase].SetActive (true);
			phases [currentPhase].SetActive (false);
			currentPhase = phase;
		}
	}
}
