using UnityEngine;

public class Particles : MonoBehaviour {

	ParticleSystem particles;
	
	public void Start() {
		
		particles = GetComponent<ParticleSystem>();

	}
	
	// Update is called once per frame
	public void Update() {
		
		if (particles && !particles.IsAlive()) { // Si el sistema de partículas no está vivo, se destruye. Así no malgastan recursos.
			
			Destroy(gameObject);
			
		}

	}
	
}
