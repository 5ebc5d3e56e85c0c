/*
 * Scrolls a tile left at speed units per second. Once the tile has moved a full collider width
 * past the origin, it jumps two widths to the right to loop.
 */
using UnityEngine;

public class RepeatingBackground : MonoBehaviour
{
    private BoxCollider2D groundCollider;
    private float groundHorizontalLength;
    public float speed = 10;

    private void Awake()
    {

        groundCollider = GetComponent<BoxCollider2D>();
        groundHorizontalLength = groundCollider.size.x;

    }

    private void Update()
    {

        transform.Translate(Vector2.left * speed * Time.deltaTime);


        if (transform.position.x < -groundHorizontalLength)
        {
            RepositionBackground();
        }
    }

    private void RepositionBackground()
    {

        // With a width of 20, a tile at x -20.1 moves to 19.9.
        Vector2 groundOffSet = new Vector2(groundHorizontalLength * 2f, 0);

        transform.position = (Vector2)transform.position + groundOffSet;

    }
}
