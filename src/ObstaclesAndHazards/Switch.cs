using UnityEngine;

public class Switch : MonoBehaviour {

	[Range(1, 4)]
	[Tooltip("1:Red 2:Green 3:Blue 4:Yellow")]
	public int switchColor;
	public float cooldown;
	private GameObject[] doors;
	public Sprite[] sprites;
	
	private bool pressed;
	private float timeToUnpress = Mathf.Infinity;
	
	void Awake() { // Recojo las puertas con el mismo color.
		
		doors = GameObject.FindGameObjectsWithTag("Door");
		
	}
	
	void Update() {
		
		timeToUnpress -= Time.deltaTime;
		
		if(timeToUnpress <= 0) {
			
			foreach(GameObject door in doors) {
				
				gameObject.GetComponent<SpriteRenderer>().sprite = sprites[0];
				
				if(door.GetComponent<Door>().getColor() == switchColor)
					door.GetComponent<Door>().invert();
				
			}
			
			timeToUnpress = Mathf.Infinity;
			pressed = false;
			
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D collider) {  // Cuando algún elemento del juego pasa por encima de la palanca, el cual puede ser el personaje, un disparo, un obstaculo o un enemigo, se llama a los métodos correspondientes en las puertas del mismo color y el indicador de la palanca cambia de color.
		
		if(collider.gameObject.tag == "Player"|| collider.gameObject.tag == "PlayerShot" || collider.gameObject.tag == "Obstacle" || collider.gameObject.tag == "Enemy") {
			
			if(pressed == false) {
			
				gameObject.GetComponent<SpriteRenderer>().sprite = sprites[1];
				
				pressed = true;
				
				foreach(GameObject door in doors) {
			
					if(door.GetComponent<Door>().getColor() == switchColor)
						door.GetComponent<Door>().invert();
				
				}
				
			}
			
			timeToUnpress = cooldown;
		}
	}
}
