/*
 * Spawns a copy of a prefab at this object's position every 1 / spawnRate seconds, for example
 * every 0.5 s when spawnRate is 2. Once maxSpawns copies exist it disables itself. Other scripts
 * can also deactivate an enemy through it.
 */
using UnityEngine;

public class GuidedSpawner : MonoBehaviour {

	public Transform whatToSpawn;
	public float spawnRate;
	public int maxSpawns;
	public int[] enemyActions;
	public float[] enemyActionsTime;

	private float timeToSpawn;
	private int spawns;

	void Start () {
		timeToSpawn = 1 / spawnRate;
	}

	void Update () {
		timeToSpawn -= Time.deltaTime;
		if (timeToSpawn <= 0) {
			Instantiate (whatToSpawn, transform.position, transform.rotation);
			timeToSpawn = 1 / spawnRate;
			spawns++;
		}
		if (spawns == maxSpawns) {
			enabled = false;
		}
	}

	public void InactivateEnemy(GameObject enemy) {
		enemy.SetActive (false);
	}
}
