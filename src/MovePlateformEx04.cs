using UnityEngine;

/// <summary>
/// Carries whatever touches the platform.
/// </summary>
public class MovePlateformEx04 : MonoBehaviour
{
    Vector3 last;

    void Start()
    {
        last = transform.position;
    }

    void Update()
    {
        last = transform.position;
    }

    private void OnCollisionStay2D(Collision2D other)
    {
        // Keeps the object where it stood from the platform's position of the frame before, so it
        // moves by as much as the platform has.
        Vector3 difference = other.gameObject.transform.position - last;
        other.gameObject.transform.position = difference + transform.position;
    }
}
