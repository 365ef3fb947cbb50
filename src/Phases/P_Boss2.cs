using UnityEngine;

public class P_Boss2 : Phases {
	
	public FreeSpawner[] spawners;
	public ShootingHazard[] hazards;

	public override void phase1() {//El boss 2 invoca ghosts inmortales y lanza disparo dobles y triple en 2 fases.
		
		GetComponent<A_Shoot>().setWeaponStats(0, 2.8f);
		GetComponent<A_Shoot>().setWeaponStats(2, 7.5f);
		GetComponent<A_Shoot>().setWeaponStats(3, 3.5f);
		GetComponent<A_Shoot>().updateShotStats();
		
		foreach(FreeSpawner spawner in spawners)
			spawner.gameObject.SetActive(true); // Activo los generadores de Ghosts.
		
	}
	
	public override void phase2() {
		
		GetComponent<A_Shoot>().setWeaponStats(2, 8);
		
		foreach(ShootingHazard hazard in hazards)
			hazard.gameObject.SetActive(true); // Activo los generadores de campos de minas.
		
	}
}
