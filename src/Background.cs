/*
 * Places and scales a background to cover the parent tiled map, then shifts it against the
 * player's movement for parallax. Awake centres it on the map, with a negative y because the map
 * extends downward. It sizes it against 800×600 times 3 and finds the Player-tagged object. Start
 * applies these and records the player's position, which each Update compares.
 */
using UnityEngine;

public class Background : MonoBehaviour
{
    // Scale ratio
    private const float scaleChanger = 3;
    // Background start position
    private Vector2 position;
    // Background scale
    private Vector2 scale;
    // Character Transform
    private Transform character;
    // Previous character position
    private Vector2 previousCharacterPosition;
    // Parallax effect
    private Vector2 parallax;
    // New position
    private Vector2 newPosition;

    // At Awake computes position and scale from the map
    private void Awake()
    {
        position.x = GetComponentInParent<Tiled2Unity.TiledMap>().GetMapWidthInPixelsScaled() / 2f;
        position.y = -GetComponentInParent<Tiled2Unity.TiledMap>().GetMapHeightInPixelsScaled() / 2f;
        scale.x = (GetComponentInParent<Tiled2Unity.TiledMap>().GetMapWidthInPixels() / 800f) * scaleChanger;
        scale.y = (GetComponentInParent<Tiled2Unity.TiledMap>().GetMapHeightInPixels() / 600f) * scaleChanger;
        character = GameObject.FindGameObjectWithTag("Player").transform;
    }

    private void Start()
    {
        transform.position = position;
        transform.localScale = scale;
        previousCharacterPosition = character.position;
    }

    private void Update()
    {
        // Uses the player's movement since the last frame, reversed and scaled by 0.3. If the
        // player moves +10 in x, parallax.x is -3, so the background drifts 3 units the other way.
        parallax = new Vector2((previousCharacterPosition.x - character.position.x) * 0.3f, (previousCharacterPosition.y - character.position.y)*0.3f);
        transform.Translate(parallax);
        
        previousCharacterPosition = character.position;
    }
}
