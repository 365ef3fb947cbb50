/*
 * Scrolls the credits text up each frame until a stop height, pausing while the screen is touched;
 * Escape or menu returns to the Menu scene.
 */
using UnityEngine;

public class Credits : MonoBehaviour { // Pasa los créditos y devuelve el menú.
	
	private float initialBottomValue;
	public float scrollSpeed;
	public GameObject text;
	
	void Start() {
		
		// The stop height mirrors the start, so text starting at y -400 stops once y reaches 399.
		initialBottomValue = text.GetComponent<RectTransform>().localPosition.y*-1 - 1;
		
	}

	void Update() {
		
		if(text.GetComponent<RectTransform>().localPosition.y < initialBottomValue && Input.touchCount == 0) {
			
			text.GetComponent<RectTransform>().Translate(new Vector3(0, scrollSpeed, 0));
			
		}
		
		if(Input.GetKey(KeyCode.Escape))
			menu();
			
	}
	
	public void menu() {
		
		Application.LoadLevel("Menu");
		
	}
}
