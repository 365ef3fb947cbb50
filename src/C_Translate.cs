using UnityEngine;

public class C_Translate : Comportment
{
    // Character Directions
    private const int TOP = 0;
    private const int RIGHT = 1;
    private const int BOTTOM = 2;
    private const int LEFT = 3;

    //Moves Speed of the Character
    public float movementSpeed;

    //The comportment with the comportment control action order
    private ComportmentControl comportment;

    // What side is character facing
    private int direction;

    // Extra Sprites for side facing
    public Sprite[] directionalSprites;

    // At Awake takes the comportment control
    private void Awake()
    {
        comportment = gameObject.GetComponent<ComportmentControl>();
    }

    // Comportement Actions
    private void FixedUpdate()
    {
        if (comportment.getAction() < 5)
        {
            act();
        }
    }

    // Actions
    private void act()
    {
        switch (comportment.getAction())
        {
            case 1: // Forward
                translateForward();
                break;
            case 2: // Right
                translateRight();
                break;
            case 3: // Backward
                translateBackward();
                break;
            case 4: // Left
                translateLeft();
                break;
            default:
                break;
        }
    }

    // Function for character to move up
    private void translateForward()
    {
        if (direction != TOP)
        {
            GetComponent<SpriteRenderer>().sprite = directionalSprites[TOP];
            direction = TOP;
        }
        transform.Translate(new Vector2(0, movementSpeed) * Time.deltaTime);
    }

    // Function for character to move backwards
    private void translateBackward()
    {
        if (direction != BOTTOM)
        {
            GetComponent<SpriteRenderer>().sprite = directionalSprites[BOTTOM];
            direction = BOTTOM;
        }
        transform.Translate(new Vector2(0, -movementSpeed) * Time.deltaTime);
    }

    // Function for character to move right
    private void translateRight()
    {
        if (direction != RIGHT)
        {
            GetComponent<SpriteRenderer>().sprite = directionalSprites[RIGHT];
            direction = RIGHT;
        }
        transform.Translate(new Vector2(movementSpeed, 0) * Time.deltaTime);
    }

    // Function for character to move left
    private void translateLeft()
    {
        if (direction != LEFT)
        {
            GetComponent<SpriteRenderer>().sprite = directionalSprites[LEFT];
            direction = LEFT;
        }
        transform.Translate(new Vector2(-movementSpeed, 0) * Time.deltaTime);
    }
}
