// Stand-in for the game engine: the built-in components the scripts use, without rendering or physics response.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A collider; a trigger reports contacts as OnTriggerEnter2D.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    /// <summary>
    /// A box of size centred on the object's position, rotation left aside.
    /// </summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    /// <summary>
    /// What a collision message tells of the other object.
    /// </summary>
    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
        public Collider2D collider { get; internal set; }
    }

    /// <summary>
    /// A body whose velocity stays as the scripts set it: there is no gravity.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    /// <summary>
    /// A sprite's colour; nothing is drawn.
    /// </summary>
    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    /// <summary>
    /// A camera; main is the first enabled one of the loaded scene.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.Where(o => o.live).SelectMany(o => o.GetComponents<Camera>()).FirstOrDefault(c => c.enabled);
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// A text on screen; only whether it shows is kept.
    /// </summary>
    public class Text : Behaviour
    {
    }
}
