using UnityEngine;

/// <summary>
/// Handles actions 6 to 8: hide, show, and move to the next teleport point.
/// </summary>
public class C_Teleport : Comportment
{
    //If teleported or not
    private bool teleported;

    //The comportment with the comportment control action order
    private ComportmentControl comportment;

    //Current teleport point
    private int currentTP = 1;

    //All sprite renderers in childs from character
    private SpriteRenderer[] spriteRenderers;

    //All teleport points
    private Transform[] teleportPoints;

    //Teleport point initial position
    private Vector2[] initialPositions;



    // At Awake informations are taken
    private void Awake()
    {
        comportment = gameObject.GetComponent<ComportmentControl>();
        // The last child is left out of the teleport points.
        teleportPoints = new Transform[transform.childCount - 1];
        initialPositions = new Vector2[transform.childCount - 1];
        for (int i = 0; i < transform.childCount - 1; i++)
        {
            teleportPoints[i] = transform.GetChild(i);
            // World positions are stored now because the children move with this object when it
            // teleports.
            initialPositions[i] = transform.GetChild(i).position;
        }
        spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
    }

    // Comportement Actions
    private void FixedUpdate()
    {
        if (comportment.getAction() > 5 && comportment.getAction() < 9)
        {
            act();
        }
    }

    // Actions
    private void act()
    {
        switch (comportment.getAction())
        {
            case 6: // Disappear
                disappear();
                break;
            case 7: // Appear
                // Clearing the flag here allows exactly one jump during the next stretch of action
                // 8.
                teleported = false;
                appear();
                break;
            case 8: // Teleport
                // Action 8 can last several physics steps; the flag limits it to one jump.
                if (!teleported)
                {
                    teleport();
                    teleported = true;
                }
                break;
            default:
                break;
        }
    }

    // Function to show character
    private void appear()
    {
        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<Collider2D>().enabled = true;

        foreach (SpriteRenderer spriteRenderer in spriteRenderers)
        {
            spriteRenderer.enabled = true;
        }
    }

    // Function to hide character
    public void disappear()
    {
        GetComponent<SpriteRenderer>().enabled = false;
        // The collider is turned off too, so the hidden character takes no trigger hits.
        GetComponent<Collider2D>().enabled = false;

        foreach (SpriteRenderer spriteRenderer in spriteRenderers)
        {
            spriteRenderer.enabled = false;
        }
    }

    // Function to teleport character
    private void teleport()
    {
        // Cycles through the points. With 3 points, currentTP goes 1 → 2 → 0 → 1, so the first
        // jump lands on index 2. An empty array makes the modulo divide by zero.
        currentTP = (currentTP + 1) % teleportPoints.Length;
        transform.position = initialPositions[currentTP];
    }
}
