/*
 * Moves any object whose collider enters this trigger straight to the position of outtel.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    public GameObject outtel;
    public GameObject[] player;

    void Start()
    {
        
    }

    void Update()
    {

    }
    void OnTriggerEnter2D(Collider2D other)
    {
        other.transform.position = outtel.transform.position;
    }
}
