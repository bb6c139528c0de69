/*
 * Flies along its local right axis at speed units per second, and a projectile that is not a trap
 * is destroyed after timeToLive seconds or on its first contact. Touching layer 11, 12 or 13, the
 * character layers in ButtonDoor, destroys that object and raises the flags that Main01 and
 * Victory read.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public float speed = 1f;
    public float timeToLive = 10f;
    public bool isTrap;

    Main01 scriptControls;
    float timeToDie;

    void Start()
    {
        scriptControls = Camera.main.GetComponent<Main01>();
    }

    void Update()
    {
        timeToDie += Time.deltaTime;
        transform.Translate(Vector3.right * Time.deltaTime * speed);

        if (timeToDie > timeToLive && !isTrap)
        {
            Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 11 ||
            collision.gameObject.layer == 12 ||
            collision.gameObject.layer == 13)
        {
            scriptControls.playerAreDead = true;
            Destroy(collision.gameObject);

            Victory.defeat = true;
        }

        if(!isTrap)
           Destroy(gameObject);
    }
}
