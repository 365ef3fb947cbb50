using UnityEngine;

public abstract class Living : Entity
{
    // Current Health of the living
    protected float currentHealth;

    // Function that make the Living take damage
    public abstract void takeDamage(float damage);

    public float getCurrentHealth()
    {
        return currentHealth;
    }
}
