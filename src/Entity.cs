using UnityEngine;
using UnityEngine.UI;

public abstract class Entity : MonoBehaviour
{
    // Damage to deal to player on collision
    [Tooltip("Damage to deal on collision")]
    public float collisionDamage;

    // Damage to deal to player on collision overtime
    [Tooltip("Damage/Second to deal on continuous collision")]
    public float continuousCollisionDamage;

    // Level Manager
    protected Level manager;

    // At Awake finds the level manager
    protected void Awake()
    {
        manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Level>();
    }

    public Level getManager()
    {
        return manager;
    }

    public float getCollisionDamage()
    {
        return collisionDamage;
    }

    public float getContinuousCollisionDamage()
    {
        return continuousCollisionDamage;
    }
}
