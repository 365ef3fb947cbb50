using System;
using UnityEngine;

public class Enemy : Living
{
    // Max Health it can have
    public float maxHealth;

    // Character Object
    protected Character character;

    // Death Effect
    public Transform deathEffect;

    // At Awake Takes important stuff
    protected new void Awake()
    {
        // Hides Living.Awake and calls it explicitly, so both run.
        base.Awake();
        character = GameObject.FindGameObjectWithTag("Player").GetComponent<Character>();
    }

    // At Start Give it full hp
    protected void Start()
    {
        // Health stays at its default between Awake and Start. Boss hides this method and calls it
        // before setting its phase thresholds.
        currentHealth = maxHealth;
    }

    // Take damage function normal damage
    public override void takeDamage(float damage)
    {
        currentHealth -= damage;
        // Index 6 is the lifesteal percentage. 20 damage at 10 heals 2.
        character.lifeSteal(damage * GalaxieControl.galaxieControl.getCharacterStats()[6] / 100f);
        manager.raiseLevelStatistics(3, damage);

        // Fires only on the hit that takes health from above zero to zero or below, so death runs
        // once.
        if (currentHealth <= 0 && currentHealth + damage > 0)
        {
            death();
        }
    }

    // Death of the entity
    protected void death()
    {
        Instantiate(deathEffect, transform.position, transform.rotation); // Instatiate Death effect
        manager.raiseLevelStatistics(1, 1); // Rise Nb Enemies killed on Statistics
        Destroy(gameObject); // Destroy gameObject
    }

    // Collision detection to take damage from player profectile
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.gameObject.tag == "PlayerShot")
        {
            takeDamage(collider.GetComponent<CharacterShot>().getStats(0));
            collider.GetComponent<CharacterShot>().Death();
        }
    }
}
