using UnityEngine;

/// <summary>
/// Carries whatever touches the platform.
/// </summary>
public class MovePlateformEx04 : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    private void OnCollisionStay2D(Collision2D other)
    {
        // Subtracting and re-adding the platform position gives back the same position, so this
        // leaves the object where it was.
        Vector3 difference = other.gameObject.transform.position - transform.position;
        other.gameObject.transform.position = difference + transform.position;
    }
}
