/*
 * Spawns a prefab at its own position every cooldown seconds and disables itself once it has made
 * maxSpawns copies. The first spawn also waits a full cooldown.
 */
using UnityEngine;

public class FreeSpawner : MonoBehaviour {

	public Transform whatToSpawn;
	public float cooldown;
	public int maxSpawns;

	private float timeToSpawn;
	private int spawns;

	void Start () {
		timeToSpawn = cooldown;
	}

	void Update () {
		timeToSpawn -= Time.deltaTime;
		if (timeToSpawn <= 0) {
			Instantiate (whatToSpawn, transform.position, transform.rotation);
			timeToSpawn = cooldown;
			spawns++;
		}
		if (spawns == maxSpawns) {
			enabled = false;
		}
	}
}
