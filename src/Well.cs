/*
 * Marks a character on layer 11, 12 or 13 as dead on contact by disabling the collider that
 * touched, rather than destroying the object, and raises the same death and defeat flags as
 * Projectile.
 */
using UnityEngine;

public class Well : MonoBehaviour
{
    Main01 scriptControls;

    void Start()
    {
        scriptControls = Camera.main.GetComponent<Main01>();
    }

    void Update()
    {
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.layer == 11 ||
            collision.gameObject.layer == 12 ||
            collision.gameObject.layer == 13)
        {
            scriptControls.playerAreDead = true;
            collision.collider.enabled = false;

            Victory.defeat = true;
        }
    }
}
