using UnityEngine;
using UnityEngine.UI;

public class Boss : Enemy
{
    // HealthBar
    private Slider healthBar;
    public Door door;
    private Phases phases;
    public Image fill;

    /// <summary>
    /// Filled in Start from maxHealth and truncated to int. maxHealth 101 gives 50 and 25.
    /// </summary>
    private int[] phasesHealth = new int[2]; // Health where switch to next phase
    // 1 for 2nd phase 2 for 3rd phase / -1 no phase, 0 first phase, 1 second phase, 2 third phase
    private int currentPhase = -1;

    // At Awake Finds What it needs to work
    new private void Awake()
    {
        base.Awake();
        // Needs an object at exactly this path in the scene, or GetComponent is called on null.
        healthBar = GameObject.Find("LevelCanvas/BossHealthBar").GetComponent<Slider>();
        phases = GetComponent<Phases>();
        healthBar.maxValue = maxHealth;
        healthBar.value = maxHealth;
    }

    // Start is called before the first frame update
    new private void Start()
    {
        base.Start();
        phasesHealth[0] = (int)(0.5f * maxHealth);
        phasesHealth[1] = (int)(0.25f * maxHealth);
    }

    public override void takeDamage(float damage)
    {
        currentHealth -= damage;
        // Index 6 is the lifesteal percentage. With a stat of 10, 5 damage heals 0.5.
        character.lifeSteal(damage * GalaxieControl.galaxieControl.getCharacterStats()[6] / 100);
        // Statistic 3 is damage dealt. Overkill damage counts in full.
        manager.raiseLevelStatistics(3, damage);
        healthBar.value = currentHealth;

        // Both checks run in the same call. One hit from above 50% to below 25% triggers phase1
        // and then phase2.
        if (currentHealth <= phasesHealth[0] && currentPhase == -1) // At 50%
        {
            currentPhase++;
            phases.phase1();
            fill.color = new Color(255, 255, 0);
        }
        if (currentHealth <= phasesHealth[1] && currentPhase == 0) // At 25%
        {
            currentPhase++;
            phases.phase2();
            fill.color = new Color(255, 0, 0);
        }

        // True only on the hit that crosses zero, so hits landing before Destroy takes effect
        // never call death twice.
        if (currentHealth <= 0 && currentHealth + damage > 0)
        {
            death();
        }
    }

    // When hp <= 0
    private void death()
    {
        Instantiate(deathEffect, transform.position, transform.rotation); // Instatiate Death effect
        manager.raiseLevelStatistics(1, 1); // Rise Nb Enemies killed on Statistics
        // The door is inverted only through the boss's death.
        door.invert();
        Destroy(healthBar.gameObject); // Remove the health bar
        Destroy(gameObject); // Destroy gameObject
    }

    // Collision detection to take damage from player profectile
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "PlayerShot")
        {
            // The shot's getStats(0) is used as the damage amount.
            takeDamage(collider.GetComponent<CharacterShot>().getStats(0));
            collider.GetComponent<CharacterShot>().Death();
        }
    }
}
