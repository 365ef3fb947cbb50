using UnityEngine;

public class ShootingHazard : MonoBehaviour
{
    public Transform gunSpot;   //Gun end of barrel
    public float fireRate;      //Fire rate of auto fire
    public Transform shot;      //Bullet Type

    private Transform character;    //Character object
    private float timeToShoot;      // Time left until next shot
    private float rotation;         //Rotation angle of gun

    //At Awake Find the player character
    private void Awake()
    {
        character = GameObject.FindGameObjectWithTag("Player").transform;        
    }

    //At Start set the time to shoot
    private void Start()
    {
        // One shot every 1/fireRate seconds: fireRate 2 gives 0.5 s. A fireRate of 0 gives
        // Infinity, so it never fires.
        timeToShoot = 1 / fireRate;
    }

    // Update Loop to shoot/start shoot and set gun rotation
    private void Update()
    {
        timeToShoot -= Time.deltaTime;
        // Rotation is updated before launch, so the shot takes this frame's aim.
        rotate();
        if (timeToShoot <= 0)
        {
            launch();
            // Reset to the full period rather than adding it, so any overshoot past zero is
            // dropped.
            timeToShoot = 1 / fireRate;
        }
    }

    // Function to shoot new enemy shot traking character
    public void launch()
    {
        Instantiate(shot, gunSpot.position, transform.rotation); //creating bullet
    }

    //Gun rotation function
    private void rotate()
    {
        // Atan2(dy, dx) is measured from the x axis, so the local right side faces the player.
        rotation = (Mathf.Atan2(character.position.y - transform.position.y, character.position.x - transform.position.x)) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, rotation);
    }
}
