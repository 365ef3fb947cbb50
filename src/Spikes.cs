using UnityEngine;

public class Spikes : MonoBehaviour
{
    // Time of the on and off spikes
    public float timeOn;
    public float timeOff;
    public float continuousCollisionDamage;
    // Bool for state
    public bool online;

    // Possible sprites [Offline, Online]
    [Tooltip("0:Offline 1:Online")]
    public Sprite[] spikes;

    // Timer until state change
    private float timeChangeState;

    private void Start()
    {
        // Snaps to the tile before the first sprite is chosen.
        adjust();
        gameObject.GetComponent<SpriteRenderer>().sprite = spikes[online ? 1 : 0];
        timeChangeState = online ? timeOn : timeOff;
    }

    // Timer 
    private void Update()
    {
        timeChangeState -= Time.deltaTime;
        if (timeChangeState <= 0)
        {
            Change();
        }
    }

    // Trigger for when stayin inside collider and for damage
    private void OnTriggerStay2D(Collider2D collider)
    {
        if(online & collider.gameObject.tag == "Player")
        {
            // Scaled by frame time, so the damage is per second while standing in the spikes.
            collider.gameObject.SendMessage("takeDamage", continuousCollisionDamage * Time.deltaTime);
        }
    }


    // Adjusting to center of tile
    private void adjust()
    {
        int i, j;
        Vector2 position = transform.position;

        // Tiles are 0.64 wide. The int cast truncates toward zero, so negative coordinates snap
        // toward the origin.
        j = (int)(position.x / 0.64f);
        i = (int)(position.y / 0.64f);

        Vector2 result;
        // x = 1.0 gives j = 1 and 0.96. y = 1.0 gives i = 1 and 0.16.
        result.x = (j * 0.64f + 0.32f);
        result.y = (i * 0.64f - 0.48f);
        transform.position = result;
    }

    // Change of spike state
    private void Change()
    {
        if (online)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = spikes[0];
            // The timer restarts at the full duration; any overshoot is dropped.
            timeChangeState = timeOff;
        }
        else
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = spikes[1];
            timeChangeState = timeOn;
        }
        online = !online;
    }
}
