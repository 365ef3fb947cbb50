using UnityEngine;

public class Portal : MonoBehaviour {

	public GameObject brother;
	
	[Range(1, 4)]
	[Tooltip("1:Red 2:Green 3:Blue 4:Yellow")]
	public int portalColor;
	
	public bool free = true; // El portal está libre para ser usado.
	
	void OnTriggerEnter2D(Collider2D collider) { // Se llama si no es un disparo y el personaje pasa por encima, teletransportandolo al pareja del portal y ocupandolo.
		
		if(free && brother.GetComponent<Portal>().free && collider.gameObject.tag != "PlayerShot" && collider.gameObject.tag != "EnemyShot") {
			
			collider.gameObject.transform.position = brother.transform.position;
			
			brother.GetComponent<Portal>().notFree();
			
		}
		
	}
	
	void OnTriggerExit2D(Collider2D collider) { // Se libera al pareja.
		
		free = true;
		
	}
	
	public void notFree() { // Marca el portal como ocupado.
		
		free = false;
		
	}
}
