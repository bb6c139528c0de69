/*
 * Moves this object back and forth between x = 1.6 and x = 5, starting leftward, and moves
 * anything touching it in the same direction at the same speed.
 */
using UnityEngine;

public class MovePlatform : MonoBehaviour
{
    public float speed;
    int direc;
    void Start()
    {
        direc = -1;
    }

    void Rebound()
    {
        if (transform.position.x >= 5f)
            direc = -1;
        else if (transform.position.x <= 1.6f)
            direc = 1;
    }

    void Update()
    {
        Rebound();

        transform.Translate(direc * Vector2.right * Time.deltaTime * speed);
    }

    private void OnCollisionStay2D(Collision2D other)
    {
        other.gameObject.transform.Translate(direc * Vector2.right * Time.deltaTime * speed);
    }
}
