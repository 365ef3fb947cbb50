/*
 * Aims and fires the player's gun by keyboard or touch, allowing fireRate launches per second and
 * spawning one to three projectiles per launch. setStats must run before Start, because Start
 * scales the shot stats by multipliers and pushes them into the shot prefab's shared stats.
 */
using UnityEngine;

public class CharacterWeapon : MonoBehaviour {
	public int amplitude;

	private static int totalShotStats = 3;
	private float[] shotStats = new float[totalShotStats];
	private int multishot;

	private RectTransform pointer;
	private Vector2 touchLocation;

	public GameObject shot;
	private Transform gunSpot;

	private float fireRate;
	private float timeToShoot;


	public float[] multipliers;
	private float[] newShotStats = new float[totalShotStats];

	private Level manager;

	public float rotation { get; private set; }

	void Awake () {
		manager = GameObject.FindGameObjectWithTag ("Manager").GetComponent<Level> ();
		multishot = (int)GalaxieControl.galaxieControl.getCharacterStats (5);
		pointer = GameObject.Find("LevelCanvas/Pointer").GetComponent<RectTransform>();
		gunSpot = transform.FindChild ("GunSpot");
	}

	void Start () {
		// The cooldown starts at one fire interval. For example, fireRate 4 gives 0.25 seconds.
		timeToShoot = 1 / fireRate;
		for (int i = 0; i < multipliers.Length; i++) {
			newShotStats [i] = shotStats [i] * multipliers [i];
		}
		shot.GetComponent<CharacterShot> ().setStats (newShotStats);
	}

	void Update() {
		timeToShoot -= Time.deltaTime;

		if (Input.GetKey (KeyCode.LeftArrow)) {
			transform.Rotate (new Vector3 (0, 0, 180) * Time.deltaTime);
		}
		if (Input.GetKey (KeyCode.RightArrow)) {
			transform.Rotate (new Vector3 (0, 0, -180) * Time.deltaTime);
		}
		if (timeToShoot <= 0 && Input.GetKey (KeyCode.UpArrow)) {
			Launch ();
			timeToShoot = 1 / fireRate;
		}
	}
	public void Shoot() {
		touchLocation = Input.GetTouch (0).position;
		// The aiming reference is a point near the lower right of the screen when the shooting UI
		// is on, and the screen centre otherwise.
		if (GalaxieControl.galaxieControl.getShootingUI()) {
			// Atan2 of x over y gives the angle from straight up, and it is negated to match
			// Unity's counterclockwise z rotation. A touch directly right of the reference point
			// gives -90, which aims right.
			rotation = Mathf.Atan2 (touchLocation.x - (Screen.width * 0.865f), touchLocation.y - (Screen.height * 0.148f)) * Mathf.Rad2Deg * (-1);
			pointer.rotation = Quaternion.Euler (0, 0, rotation);
		} else {
			rotation = Mathf.Atan2 (touchLocation.x - (Screen.width * 0.5f), touchLocation.y - (Screen.height * 0.5f)) * Mathf.Rad2Deg * (-1);
		}
		rotate (rotation);
		if (timeToShoot <= 0) {
			Launch ();
			timeToShoot = 1 / fireRate;
		}
	}

	void Launch () {
		if (multipliers [0] != 10000f) {
			// The second and third shots fan out by plus and minus amplitude degrees. Iterations
			// past the third raise the statistic without spawning anything.
			for (int i = 0; i < multishot; i++) {
				manager.raiseLevelStatistics (6, 1);
				if (i == 0) {
					Instantiate (shot, gunSpot.position, transform.rotation);
				} else if (i == 1) {
					Instantiate (shot, gunSpot.position, transform.rotation * Quaternion.Euler (0, 0, amplitude));
				} else if (i == 2) {
					Instantiate (shot, gunSpot.position, transform.rotation * Quaternion.Euler (0, 0, -amplitude));
				}
			}
		}
	}

	void rotate (float rotation) {
		transform.rotation = Quaternion.Euler (0, 0, rotation);
	}

	public void setStats(float[] weaponStats) {
		// weaponStats must hold at least four values: the fire rate, then the three shot stats.
		fireRate = weaponStats [0];
		for (int i = 0; i < totalShotStats; i++) {
			shotStats [i] = weaponStats [i + 1];
		}	
	}
}
