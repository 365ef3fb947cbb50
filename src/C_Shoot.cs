/*
 * Fires every EnemyWeapon on this object or its children on each physics step while the sibling
 * ComportmentControl's current action is 5, after passing the inspector's weaponStats array to
 * each weapon once at Awake.
 */
using System;
using UnityEngine;

public class C_Shoot : Comportment
{
    // GameSpots
    private EnemyWeapon[] weapons;

    //0:FireRate 1:Damage 2:Range 3:ShotSpeed
    [Tooltip("0:FireRate 1:Damage 2:Range 3:ShotSpeed")]
    public float[] weaponStats;

    //The comportment with the comportment control action order
    private ComportmentControl comportment;

    private void Awake()
    {
        comportment = gameObject.GetComponent<ComportmentControl>();
        weapons = GetComponentsInChildren<EnemyWeapon>();

        foreach (EnemyWeapon weapon in weapons)
        {
            weapon.setStats(weaponStats);
        }
    }

    // Comportement Actions
    private void FixedUpdate()
    {
        // Action 5 stays current for its whole timed slot, so act runs on every physics step of
        // that slot.
        if (comportment.getAction() == 5)
        {
            act();
        }
    }

    // Actions
    private void act()
    {
        foreach (EnemyWeapon weapon in weapons)
        {
            weapon.Shoot();
        }
    }
}
