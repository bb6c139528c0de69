/*
 * Slides the platform toward destination while something touches the button, and back to its Start
 * position otherwise, at most speed units per second in FixedUpdate.
 */
using UnityEngine;

public class ButtonMovePlatform : MonoBehaviour
{
    public Transform plateform;
    public float speed;
    public Vector3 destination;

    /// <summary>
    /// Captured in Start, so the platform returns to where it began rather than to a fixed point.
    /// </summary>
    Vector3 start;    
    bool move;
    void Start()
    {
        start = plateform.position;
    }

    void FixedUpdate()
    {
        float step = speed * Time.deltaTime;

        if(move)
            plateform.position = Vector3.MoveTowards(plateform.position, destination, step);
        else if (!move)
            plateform.position = Vector3.MoveTowards(plateform.position, start, step);
    }
    
    private void OnCollisionStay2D(Collision2D other)
    {
            move = true;
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
            move = false;
    }
}
