using UnityEngine;

public class EnemyWeapon : MonoBehaviour
{
    // Shot fired by the weapon
    public DamageShot shot;

    //0:FireRate 1:Damage 2:Range 3:ShotSpeed
    private float[] stats;

    // Time left until next shot
    private float timeToShoot;

    // At Start waits a whole shot before the first one
    private void Start()
    {
        timeToShoot = 1 / stats[0];
    }

    // Takes the stats of the enemy (0:FireRate 1:Damage 2:Range 3:ShotSpeed)
    public void setStats(float[] weaponStats)
    {
        stats = weaponStats;
    }

    // Called every physics step, fires a shot every 1/FireRate seconds
    public void Shoot()
    {
        timeToShoot -= Time.deltaTime;
        if (timeToShoot <= 0)
        {
            launch();
            timeToShoot = 1 / stats[0];
        }
    }

    // Function to fire a shot from the weapon with its damage, speed and life time
    private void launch()
    {
        DamageShot newShot = (DamageShot)Instantiate(shot, transform.position, transform.rotation);
        newShot.damage = (int)stats[1];
        newShot.speed = stats[3];
        newShot.time = stats[2] / stats[3];
    }
}
