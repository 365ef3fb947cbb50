using UnityEngine;

public class Door : MonoBehaviour { // Puerta que se abre o se cierra dependiendo del color de la palanca y que podría hacer daño de chocarse con ella si no estuviese abierta.

	[Tooltip("1:Red 2:Green 3:Blue 4:Yellow 5:Gray")]
	[Range(1, 5)]
	public int color;
	
	public bool opened;
	public Sprite[] sprites;
	
	public void invert() { // Cambia el estado de la puerta y su sprite.
		
		gameObject.collider2D.enabled = !gameObject.collider2D.enabled;
		opened = !opened;
		gameObject.GetComponent<SpriteRenderer>().sprite = sprites[opened? 1 : 0];
		
	}
	
	public int getColor() {
		
		return color;
		
	}
}
