/*
 * Opens a door by rotating it toward angleOpen while something touches the button's collider, and
 * back toward its starting rotation once contact ends, by a capped step each physics tick. With
 * changeColor set, the layer of whatever touches the button picks which of three colored doors
 * becomes doorInit, and Update tints the button's sprite to match. FixedUpdate then swings the two
 * doors that were not chosen back to the closed angle. The open flag is the only link between the
 * collision callbacks and the rotation in FixedUpdate.
 */
using UnityEngine;

public class ButtonDoor : MonoBehaviour
{
    public Transform doorInit;
    public Transform doorRed;
    public Transform doorYellow;
    public Transform doorBlue;
    public Vector3 angleOpen;
    public float speed;
    public bool changeColor;
    Color colorPlayer = Color.white;
    SpriteRenderer sprite;
    SpriteRenderer spriteDoor;
    /// <summary>
    /// Taken once in Start from the first doorInit and reused as the closed angle for every door,
    /// including the colored ones swapped in later.
    /// </summary>
    Vector3 angleClose;
    bool open;

    enum LayerCharacter
    {
        Thomas = 11,
        John = 12,
        Claire = 13,
    }

    void Start()
    {
        angleClose = doorInit.rotation.eulerAngles;
        sprite = GetComponent<SpriteRenderer>();
        spriteDoor = doorInit.GetComponent<SpriteRenderer>();
    }

    /// <summary>
    /// Returns true only when door1 is the current doorInit, after stepping the other two toward
    /// closed. FixedUpdate tries each ordering of the three doors, so the two unchosen ones close;
    /// if doorInit matches none of them, no door is closed here.
    /// </summary>
    bool CloseOthersDoors(Transform door1, Transform door2, Transform door3)
    {
        float step = speed * Time.deltaTime;
        if (door1 == doorInit)
        {
            door2.rotation = Quaternion.RotateTowards(door2.rotation, Quaternion.Euler(angleClose), step);
            door3.rotation = Quaternion.RotateTowards(door3.rotation, Quaternion.Euler(angleClose), step);
            return true;
        }
        return false;
    }

    void FixedUpdate()
    {
        // RotateTowards turns by at most step degrees, so a door moves at most speed degrees per
        // second.
        float step = speed * Time.deltaTime;
        if (open)
        {
            doorInit.rotation = Quaternion.RotateTowards(doorInit.rotation, Quaternion.Euler(angleOpen), step);
        }
        else
        {
            doorInit.rotation = Quaternion.RotateTowards(doorInit.rotation, Quaternion.Euler(angleClose), step);
        }

        if (changeColor)
        {
            if (CloseOthersDoors(doorRed, doorYellow, doorBlue))
                return;
            if (CloseOthersDoors(doorYellow, doorBlue, doorRed))
                return;
            if (CloseOthersDoors(doorBlue, doorRed, doorYellow))
                return;
        }
    }

    void Update()
    {
        if (changeColor)
        {
            sprite.color = colorPlayer;
        }
    }

    void OnCollisionStay2D(Collision2D other)
    {
        // Set every physics step while something touches the button, so the door keeps opening.
        open = true;

        if (changeColor)
        {
            switch (other.gameObject.layer)
            {
                case ((int)LayerCharacter.Thomas):
                    colorPlayer = new Color(214f / 255f, 69f / 255f, 66f / 255f);
                    // Reassigning doorInit makes FixedUpdate open this door from now on, and the
                    // closing pass returns the previously chosen door. The default case keeps
                    // whichever door was already current.
                    doorInit = doorRed;
                    break;
                case ((int)LayerCharacter.John):
                    colorPlayer = new Color(180f / 255f, 156f / 255f, 56f / 255f);
                    doorInit = doorYellow;
                    break;
                case ((int)LayerCharacter.Claire):
                    colorPlayer = new Color(37f / 255f, 61f / 255f, 95f / 255f);
                    doorInit = doorBlue;
                    break;
                default:
                    colorPlayer = Color.white;
                    break;
            }
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        open = false;

        if (changeColor)
            colorPlayer = Color.white;
    }
}
