/*
 * Fills one text per stored statistic when the screen opens and returns to the menu on Escape.
 * Index 2 is shown as a time and index 8 as a distance, each scaled to the largest unit it
 * reaches. Indices 3 and 4 get one decimal, and the rest use default formatting.
 */
using UnityEngine;
using UnityEngine.UI;

public class Statistics : MonoBehaviour {

	public Text[] stats;
	private string timeUnit;
	private string distanceUnit;
	private int unitValue;
	/// <summary>
	/// Every unit branch sets this before it is used, so the initial value only serves as a
	/// default.
	/// </summary>
	private int unitDivisor = 1;

	void Start() {
		for (int i = 0; i < GalaxieControl.galaxieControl.getTotalStatistics (); i++) {
			if (i == 2) {
				// Thresholds are checked largest first, so 7200 picks hours and shows 7200 / 3600
				// = 2 hours; integer division drops the remainder.
				if ((int)GalaxieControl.galaxieControl.getStatisticsMember (i) >= 86400) {
					timeUnit = " days";
					unitDivisor = 86400;
				} else if ((int)GalaxieControl.galaxieControl.getStatisticsMember (i) >= 3600) {
					timeUnit = " hours";
					unitDivisor = 3600;
				} else if ((int)GalaxieControl.galaxieControl.getStatisticsMember (i) >= 60) {
					timeUnit = " minutes";
					unitDivisor = 60;
				} else {
					timeUnit = " seconds";
					unitDivisor = 1;
				}
				unitValue = (int)GalaxieControl.galaxieControl.getStatisticsMember (i) / unitDivisor;
				stats [i].text = unitValue.ToString () + timeUnit;
			} 
			else if (i == 8) {
				// Same scheme in powers of 1000, so 2500 becomes 2 kilometers.
				if ((int)GalaxieControl.galaxieControl.getStatisticsMember (i) >= 1000000000) {
					distanceUnit = " gigameters";
					unitDivisor = 1000000000;
				} else if ((int)GalaxieControl.galaxieControl.getStatisticsMember (i) >= 1000000) {
					distanceUnit = " megameters";
					unitDivisor = 1000000;
				} else if ((int)GalaxieControl.galaxieControl.getStatisticsMember (i) >= 1000) {
					distanceUnit = " kilometers";
					unitDivisor = 1000;
				} else {
					distanceUnit = " meters";
					unitDivisor = 1;
				}
				unitValue = (int)GalaxieControl.galaxieControl.getStatisticsMember (i) / unitDivisor;
				stats [i].text = unitValue.ToString () + distanceUnit;
			} 
			else if (i == 3 || i == 4) {
				stats [i].text = GalaxieControl.galaxieControl.getStatisticsMember (i).ToString ("F1");
			}
			else {
				stats [i].text = GalaxieControl.galaxieControl.getStatisticsMember (i).ToString ();
			}
		}
	}

	void Update ()
	{
		if (Input.GetKey (KeyCode.Escape)) {
			menu ();
		}
	}

	public void menu() {
		Application.LoadLevel ("Menu");
	}
}
