/*
 * Moves with Q and D, jumps with Space when canjump allows it, and quits the application on
 * Escape.
 */
using UnityEngine;

public class playerScript_ex01 : MonoBehaviour
{
    public float speed;
    public float jump;
    public bool canjump;

    void Start()
    {
        
    }

    void Move()
    {
        if (Input.GetKey(KeyCode.Q))
            transform.Translate(-Vector2.right * Time.deltaTime * speed);

        if (Input.GetKey(KeyCode.D))
            transform.Translate(Vector2.right * Time.deltaTime * speed);

        // Allows one jump, after which canjump stays false until a FixedUpdate finds vertical
        // velocity exactly zero.
        if (Input.GetKey(KeyCode.Space) && canjump)
        {
            canjump = false;
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, jump);
        }
    }

    void FixedUpdate()
    {
        Move();

        if (GetComponent<Rigidbody2D>().velocity.y == 0)
        {
            canjump = true;
        }

    }

    void Update()
    {

        if(Input.GetKey(KeyCode.Escape))
        {
            Application.Quit();
        }
    }
}
