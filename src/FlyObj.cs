/*
 * Moves the object sideways every frame, in the direction chosen once at Start.
 */
using UnityEngine;

public enum DIRECTION
{
    LEFT,
    RIGHT
}

public class FlyObj : MonoBehaviour
{
    public float speed = 10;
    public DIRECTION direction;
    Vector2 vectorMove;

    private float _waitTime;

    // Use this for initialization
    void Start()
    {
        _direction();
    }

    // Update is called once per frame
    void Update()
    {
        // Mathf.Lerp clamps its factor to 0..1, so this equals speed * deltaTime on normal frames;
        // speed 10 at 0.02 s moves 0.2 units. Translate works in local space.
        transform.Translate(vectorMove * Mathf.Lerp(0, speed, Time.deltaTime));
    }

    private void _direction()
    {
        switch(direction)
        {
            case DIRECTION.LEFT:
                vectorMove = Vector2.left;
                break;

            case DIRECTION.RIGHT:
                vectorMove = Vector2.right;
                break;
        }
    }
}
