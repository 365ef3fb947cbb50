/*
 * Drives the player character. Awake reads the level number and stat array from GalaxieControl,
 * spawns the matching weapon prefab and an optional mini shield, and finds the HUD elements. Start
 * parents them to the character and fills in health and movement values. Each physics step pushes
 * the body by tilt and WASD. Each frame it logs distance, fires on touch, counts down timed states
 * and picks one of twelve sprites from the weapon angle. Timed states start through setState and
 * are undone by checkState when their time runs out, while collisions and triggers route damage
 * and defeat through manager.
 */
using UnityEngine;

public class Character : Living { // El Personaje jugador, junto con la cámara, es el núcleo del juego.

	/// <summary>
	/// One flag per timed state, as the switch cases mark them: 0 shield, 1 damage, 2 speed, 3
	/// freeze, 4 confuse. statesDuration holds the seconds left for each.
	/// </summary>
	private bool[] states = new bool[totalStates];
	private float[] statesDuration = new float[totalStates];
	private static int totalStates = 5;
	private static int totalWeaponStats = 4;
	
	[Tooltip("How easy it is to control the character (easier with bigger values)")]
	public int control;
	
	/// <summary>
	/// Sign and gate for every movement force. It is 0 by default, so the character can't move
	/// until Level's countdown calls setMovementMultiplier(1). Freeze makes it 0 and confuse makes
	/// it -1.
	/// </summary>
	private int movementMultiplier;
	private int weaponNumber;
	[Tooltip("How fast can the character move")]
	public float maxSpeed;
	private float moveForce;
	
	private GameObject miniShield;
	private GameObject weapon;
	private UnityEngine.UI.Slider healthBar;
	private UnityEngine.UI.Image[] statesImages = new UnityEngine.UI.Image[totalStates];
	
	private Vector2 lastPosition;
	
	private float[] stats;
	private float[] weaponStats = new float[totalWeaponStats];
	
	public Sprite[] noWeaponSprites;
	public Sprite[] weapon1Sprites;
	public Sprite[] weapon2Sprites;
	
	private int actualSprite;
	
	private void Awake() {
		
		base.Awake();
		
		// Integer division picks the weapon prefab: levels 0–5 give 0, 6–15 give 1 and 16–25 give
		// 2 (level 6: (6+4)/10 = 1). Start and Update only choose sprites for 0 to 2.
		weaponNumber = (GalaxieControl.galaxieControl.getLevel() + 4) / 10;
		
		weapon = (GameObject) Instantiate(Resources.Load("CharacterWeapon" + weaponNumber), transform.position, transform.rotation);
			
		// stats[0] is used as maximum health, a stats[4] above zero adds the mini shield, and
		// stats[1], [2], [3] and [7] are handed to the weapon in Start.
		stats = GalaxieControl.galaxieControl.getCharacterStats();
		
		if(stats[4] > 0)
			miniShield = (GameObject) Instantiate(Resources.Load("MiniShield"), transform.position, transform.rotation);
			
		healthBar = GameObject.Find("LevelCanvas/HealthBar").GetComponent<UnityEngine.UI.Slider>();
		
		statesImages[0] = GameObject.Find("LevelCanvas/ShieldEffect").GetComponent<UnityEngine.UI.Image>();
		statesImages[1] = GameObject.Find("LevelCanvas/DamageEffect").GetComponent<UnityEngine.UI.Image>();
		statesImages[2] = GameObject.Find("LevelCanvas/SpeedEffect").GetComponent<UnityEngine.UI.Image>();
		statesImages[3] = GameObject.Find("LevelCanvas/FreezeEffect").GetComponent<UnityEngine.UI.Image>();
		statesImages[4] = GameObject.Find("LevelCanvas/ConfuseEffect").GetComponent<UnityEngine.UI.Image>();
		
	}
	
	void Start() {
		
		if(weapon != null) {
			
			weapon.transform.position = transform.position;
			weapon.transform.parent = gameObject.transform;
			
			weaponStats[0] = stats[1];
			weaponStats[1] = stats[2];
			weaponStats[2] = stats[3];
			weaponStats[3] = stats[7];
			
			weapon.GetComponent<CharacterWeapon>().setStats(weaponStats);
			
		}
		
		switch(weaponNumber) {
			
			case 0:
				gameObject.GetComponent<SpriteRenderer>().sprite = noWeaponSprites[0];
				break;
				
			case 1:
				gameObject.GetComponent<SpriteRenderer>().sprite = weapon1Sprites[0];
				break;
				
			case 2:
				gameObject.GetComponent<SpriteRenderer>().sprite = weapon2Sprites[0];
				break;
				
		}
		
		if(miniShield != null)
			miniShield.transform.parent = gameObject.transform;
		
		currentHealth = stats[0];
		
		// Force scales with both control and maxSpeed, so the speed state, which doubles both,
		// makes moveForce four times larger.
		moveForce = control * maxSpeed;
		
		healthBar.maxValue = stats[0];
		healthBar.value = stats[0];
		
		// Seeding lastPosition here keeps the first frame's distance statistic from counting the
		// jump from the origin.
		lastPosition = transform.position;
		
	}
	
	void FixedUpdate() { //Comprueba los inputs del movimiento y llama a los métodos correspondientes.
		
		move();
		
		// Each key adds a fixed 0.3 component, the same as the tilt clamp in move, so a held key
		// equals full tilt on that axis.
		if(Input.GetKey(KeyCode.A))
			GetComponent<Rigidbody2D>().AddForce(new Vector2(-0.3f, 0)*moveForce*movementMultiplier);
			
		if(Input.GetKey(KeyCode.D))
			GetComponent<Rigidbody2D>().AddForce(new Vector2(0.3f, 0)*moveForce*movementMultiplier);
			
		if(Input.GetKey(KeyCode.W))
			GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 0.3f)*moveForce*movementMultiplier);
			
		if(Input.GetKey(KeyCode.S))
			GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -0.3f)*moveForce*movementMultiplier);
			
		if(Input.GetKey(KeyCode.I))  // Para testing, invulnerabilidad pulsando i.
			setState(0, 100);
		
	}
	
	void Update() {
		
		//Se comprueba la distancia recorrida y cuantos disparos han salido por el Pointer
		manager.raiseLevelStatistics(8, Vector2.Distance(transform.position, lastPosition));
		lastPosition = transform.position;
		
		if(weapon != null && Input.touchCount > 0)
			weapon.GetComponent<CharacterWeapon>().Shoot();
			
		// Only active states are ticked; checkState clears the flag once time runs out.
		for(int i = 0; i < states.Length; i++) {
			if(states[i]) {
				checkState(i);
			}
		}
		
		// Rounds the weapon's z angle to the nearest 30° sector. For 44°, (44+15)/30 = 1; for
		// 350°, 365/30 = 12, which % 12 wraps to 0. Each sprite array needs 12 entries.
		actualSprite = ((int)weapon.transform.eulerAngles.z + 15) / 30 % 12;
		
		switch(weaponNumber) {
			
			case 0:
				gameObject.GetComponent<SpriteRenderer>().sprite = noWeaponSprites[actualSprite];
				break;
				
			case 1:
				gameObject.GetComponent<SpriteRenderer>().sprite = weapon1Sprites[actualSprite];
				break;
				
			case 2:
				gameObject.GetComponent<SpriteRenderer>().sprite = weapon2Sprites[actualSprite];
				break;
				
		}
		
	}
	
	void OnCollisionEnter2D(Collision2D collision) { // Se llama en el frame que chocan.
		
		switch(collision.gameObject.tag) {
			
			case "Hazard":
				takeDamage(collision.gameObject.GetComponent<Hazard>().getCollisionDamage());
				break;
				
			case "Enemy":
				// Enemy contact hurts both sides: the character takes the enemy's value and the
				// enemy takes this character's collisionDamage.
				takeDamage(collision.gameObject.GetComponent<Enemy>().getCollisionDamage());
				collision.gameObject.GetComponent<Enemy>().takeDamage(collisionDamage);
				break;
			
		}
		
	}
	
	void OnCollisionStay2D(Collision2D collision) { // Se llama mientras chocan, lo uso para el daño de los Hazards de continuo.
		
		switch(collision.gameObject.tag) {
			
			case "Hazard":
				// Scaling by Time.deltaTime makes the continuous damage a per-second rate for as
				// long as contact lasts.
				takeDamage((collision.gameObject.GetComponent<Hazard>().getContinuousCollisionDamage())*Time.deltaTime);
				break;
				
			case "Enemy":
				takeDamage((collision.gameObject.GetComponent<Enemy>().getContinuousCollisionDamage())*Time.deltaTime);
				collision.gameObject.GetComponent<Enemy>().takeDamage(continuousCollisionDamage*Time.deltaTime);
				break;
			
		}
		
	}
	
	void OnTriggerEnter2D(Collider2D collider) {
		
		switch(collider.gameObject.tag) {
			
			case "Electricity":
				// Electricity ends the level directly instead of going through takeDamage, so the
				// shield state does not protect against it.
				manager.defeatScene();
				break;
			
		}
	}
	
	void checkState(int state) { // Método que lleva la cuenta de los power ups.
		
		statesDuration[state] -= Time.deltaTime;
			
		if(statesDuration[state] <= 0) {
			
			switch(state) {
				
				case 0: // Escudo
					
					break;
				
				case 1: // Daño
					// Damage state expired: resets shot damage to stats[2] times the weapon
					// multiplier, undoing the doubling applied in setState.
					CharacterShot.setStats(0, stats[2] * weapon.GetComponent<CharacterWeapon>().multipliers[0]);
					break;
					
				case 2: // Velocidad
					// Halving undoes setState's doubling of both values, and moveForce is
					// recomputed from them.
					maxSpeed = maxSpeed/2;
					control = control/2;
					moveForce = control * maxSpeed;
					break;
					
				case 3: // Freeze
					// Freeze ending leaves movement reversed if confuse is still active, otherwise
					// normal.
					movementMultiplier = states[4] ? -1 : 1;
					break;
					
				case 4: // Confuse
					// Confuse ending keeps movement blocked if freeze is still active, otherwise
					// normal.
					movementMultiplier = states[3] ? 0 : 1;
					break;
				
			}
			
			// Hiding the icon and clearing the flag lets setState start this state again.
			statesImages[state].enabled = false;
			states[state] = false;
			
		}
		
	}
	
	public void heal(float heal) { // Heal es en % de vida recuperada.
		
		// heal is a fraction of max health, clamped to the missing amount. With max 100, health 90
		// and heal 0.25, the 25 is clamped to 10, giving 100.
		currentHealth += Mathf.Clamp(heal * stats[0], 0, stats[0] - currentHealth);
		updateHealthBar();
		
	}
	
	public void lifeSteal(float heal) { // Recupero tanta vida como la que me han quitado.
		
		// Unlike heal, this restores an absolute amount, still capped at max health; negative
		// values clamp to 0.
		currentHealth += Mathf.Clamp(heal, 0, stats[0] - currentHealth);
		updateHealthBar();
		
	}
	
	void move() { //Se mueve el personaje empujandolo según los valores del acelerometro.
		
		GetComponent<Rigidbody2D>().AddForce(new Vector2(Mathf.Clamp(Input.acceleration.x, -0.3f, 0.3f), Mathf.Clamp(Input.acceleration.y, -0.3f, 0.3f))*moveForce*movementMultiplier);
		
		// Caps speed at maxSpeed after the tilt force is added.
		GetComponent<Rigidbody2D>().velocity = Vector2.ClampMagnitude(GetComponent<Rigidbody2D>().velocity, maxSpeed);
		
	}
	
	public override void takeDamage(float damage) {
		
		// While the shield is active, damage is ignored entirely, including the statistic.
		if(!states[0]) {
			
			currentHealth -= damage;
			
			updateHealthBar();
			
			// Statistic 4 accumulates the full damage taken, even beyond remaining health.
			manager.raiseLevelStatistics(4, damage);
			
			// Defeat fires only on the hit that crosses zero. At health 5, damage 8 leaves -3 and
			// -3+8 > 0 triggers it; further hits while at -3 don't call it again.
			if(currentHealth <= 0 && currentHealth + damage > 0) {
				
				manager.defeatScene();
				
			}
		
		}
		
	}
	
	private void updateHealthBar() {
		
		healthBar.value = currentHealth;
		
	}
	
	public float getStats(int member) {
		
		return stats[member];
		
	}
	
	public void setMovementMultiplier(int movementMultiplier) {
		
		this.movementMultiplier = movementMultiplier;
		
	}
	
	/// <summary>
	/// An already active state is ignored, so its duration is not refreshed.
	/// </summary>
	public void setState(int state, int duration) {
		
		if(states[state] == false) {
		
			states[state] = true;
			statesImages[state].enabled = true;
			statesDuration[state] = duration;
			
			switch(state) {
				
				case 0: // Escudo
					
					break;
				
				case 1: // Daño
					// Doubles shot damage relative to the base set on expiry in checkState.
					CharacterShot.setStats(0, stats[2]*2 * weapon.GetComponent<CharacterWeapon>().multipliers[0]);
					break;
					
				case 2: // Velocidad
					maxSpeed = maxSpeed*2;
					control = control*2;
					moveForce = control * maxSpeed;
					break;
					
				case 3: // Freeze
					movementMultiplier = 0;
					break;
					
				case 4: // Confuse
					// Confuse reverses movement, unless freeze already holds it at 0.
					movementMultiplier = states[3] ? 0 : -1;
					break;
				
			}
			
		}
		
	}
	
}
