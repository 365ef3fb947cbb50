using UnityEngine;

public class P_Boss1 : Phases {

	public override void phase1() {//El boss 1 solo lanza disparo dobles en 2 fases.
		
		GetComponent<A_Shoot>().setWeaponStats(0, 2);
		GetComponent<A_Shoot>().updateShotStats();
		
	}
	
	public override void phase2() {
		
		GetComponent<ComportmentControl>().enabled = false;
		GetComponent<C_Translate>().enabled = false;
		GetComponent<A_FollowPlayer>().enabled = true;
		
	}
}
