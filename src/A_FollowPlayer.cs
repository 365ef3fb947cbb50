using UnityEngine;

/// <summary>
/// Points the ship at the player every frame and moves it along its own up axis, so it chases the
/// player.
/// </summary>
public class A_FollowPlayer : MonoBehaviour
{
    //Movement Speed of the ship
    public float movementSpeed;

    //Rotation of the Ship
    private float rotation;

    // Character Transform;
    private Transform characterTransform;

    //Moves the ship forward
    private void FixedUpdate()
    {
        // Translate works in local space, so the (0, movementSpeed) step follows the rotation set
        // in Update.
        transform.Translate(new Vector2(0, movementSpeed) * Time.deltaTime);
    }

    private void Awake(){
        characterTransform = GameObject.FindWithTag("Player").transform;
    }

    private void Update(){
        // Atan2(dx, dy) negated gives the angle of the player from the up axis. For a player
        // directly to the right it gives 90°, negated to -90°, which turns up toward the right.
        rotation = Mathf.Rad2Deg * (Mathf.Atan2(characterTransform.position.x - transform.position.x, characterTransform.position.y - transform.position.y)*-1);
        transform.rotation = Quaternion.Euler(0,0,rotation);
    }
}
