using UnityEngine;

public class Lever : MonoBehaviour {

	[Range(1, 4)]
	[Tooltip("1:Red 2:Green 3:Blue 4:Yellow")]
	public int leverColor;
	
	private GameObject[] doors;
	
	private float timeToFree;
	private bool free = true;
	private float timeBusy = 0.5f;
	
	void Awake() { 
		
		doors = GameObject.FindGameObjectsWithTag("Door");
		
	}
	
	void Start() {
		
		timeToFree = timeBusy;
		
	}
	
	void FixedUpdate() {
	
		if(free == false) {
			
			timeToFree -= Time.deltaTime;
			
			if(timeToFree <= 0) {
				
				free = true;
				timeToFree = timeBusy;
				
			}
			
		}
	
	}

	void OnTriggerEnter2D(Collider2D collider) { // Cuando algún elemento del juego pasa por encima de la palanca, el cual puede ser el personaje, un disparo, un obstaculo o un enemigo, se llama a los métodos correspondientes en las puertas del mismo color y la palanca invierte su rotación.
		
		if(free) {
			
			if(collider.gameObject.tag == "Player"|| collider.gameObject.tag == "PlayerShot" || collider.gameObject.tag == "Obstacle" || collider.gameObject.tag == "Enemy") {
				
				transform.localScale = new Vector2(transform.localScale.x * -1, 1);
				
				foreach(GameObject door in doors) {
					
					if(leverColor == door.GetComponent<Door>().getColor())
						door.GetComponent<Door>().invert();
						
				}
				
				free = false;
				
			}
			
		}
		
	}
}
