using System;
using UnityEngine;

public sealed class A_Shoot : MonoBehaviour
{

    // GameSpots
    private EnemyWeapon[] weapons;
    
    //0:FireRate 1:Damage 2:Range 3:ShotSpeed
    [Tooltip("0:FireRate 1:Damage 2:Range 3:ShotSpeed")]
    public float[] weaponStats;                 


    private void Awake()
    {
        // GetComponentsInChildren also returns an EnemyWeapon on this object itself.
        weapons = GetComponentsInChildren<EnemyWeapon>();
        updateShotStats();
    }

    // Every Frame Check if shoot needed
    private void FixedUpdate()
    {
            // Every weapon gets Shoot on every physics step; none are skipped.
            foreach (EnemyWeapon weapon in weapons)
            {
                weapon.Shoot();
            }
    }

    // Update every stat at the same time
    public void updateShotStats()
    {
        foreach (EnemyWeapon weapon in weapons)
        {
            weapon.setStats(weaponStats);
        }
    }

    // Update only one stat
    public void setWeaponStats(int member, float value)
    {
        // Writes only the local array. Call updateShotStats to pass it to the weapons again.
        weaponStats[member] = value;
    }
}
