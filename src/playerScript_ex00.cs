/*
 * Moves the object sideways with the arrow keys; while Space is held, each physics step sets its
 * velocity straight up to jump, which clears any horizontal velocity.
 */
using UnityEngine;

public class playerScript_ex00 : MonoBehaviour
{
    public float speed;
    public float jump;

    void Start()
    {
        
    }

    void Move()
    {
        if (Input.GetKey(KeyCode.LeftArrow))
            transform.Translate(-Vector2.right * Time.deltaTime * speed);

        if (Input.GetKey(KeyCode.RightArrow))
            transform.Translate(Vector2.right * Time.deltaTime * speed);

        if (Input.GetKey(KeyCode.Space))
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, jump);
    }

    void FixedUpdate()
    {
        Move();
    }
}
