/*
 * Tests that a character on a button turns a door and slides a platform, and that both go back
 * once the button is left. Each test lays its scene out through Play.Scene and fills the fields
 * from inside the callback, so the assertions can reach the objects. It then runs frames with
 * Play.Frames and checks rotations, positions and colours.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Buttons that a character walks onto, and the doors and platforms they drive.
/// </summary>
public class ButtonTests
{
    GameObject[] characters;
    GameObject button;
    GameObject door;
    GameObject platform;

    // The characters, and a button at x that opens door and slides platform from x 5 to 8.
    void Buttons(float x)
    {
        characters = Play.Characters();
        door = new GameObject("Door");
        // The platform is a 2 by 0.5 box, so its top is at y 0.25.
        platform = Play.Body("Platform", 5, 0, 2, 0.5f);
        button = Play.Body("Button", x);
        var buttonDoor = button.AddComponent<ButtonDoor>();
        buttonDoor.doorInit = door.transform;
        buttonDoor.angleOpen = new Vector3(0, 0, 90);
        // At 90 degrees a second and 0.02 s a frame, the door turns 1.8 degrees a frame, so the
        // full 90 takes 50 frames.
        buttonDoor.speed = 90;
        var buttonMovePlatform = button.AddComponent<ButtonMovePlatform>();
        buttonMovePlatform.plateform = platform.transform;
        buttonMovePlatform.destination = new Vector3(8, 0, 0);
        // At 2 units a second the platform moves 0.04 a frame, so its 3 units from x 5 to 8 take
        // 75 frames.
        buttonMovePlatform.speed = 2;
    }

    [Fact]
    public void ButtonDoorOpensTheDoorWhileHeldAndClosesItWhenLeft()
    {
        Play.Scene(() => Buttons(2));
        Play.Frames(10, KeyCode.RightArrow);
        // Fifty idle frames give the door time to reach 90, and the next three check that it stays
        // there while the button is held.
        Play.Frames(50);
        for (var i = 0; i < 3; i++)
        {
            Play.Frames(1);
            Assert.Equal(90, door.transform.rotation.eulerAngles.z, 3);
        }
        // One step left takes the character off the button, and 50 frames at 1.8 degrees a frame
        // are enough to turn the door back by 90.
        Play.Frames(1, KeyCode.LeftArrow);
        Play.Frames(50);
        Assert.Equal(0, door.transform.rotation.eulerAngles.z, 3);
    }

    [Fact]
    public void ButtonMovePlatformSlidesThePlatformWhileHeldAndBackWhenLeft()
    {
        // With the button at x -3, the test expects it to be held from the first frame, so 80
        // frames, past the 75 needed, bring the platform to x 8.
        Play.Scene(() => Buttons(-3));
        Play.Frames(80);
        for (var i = 0; i < 3; i++)
        {
            Play.Frames(1);
            Play.Near(new Vector3(8, 0, 0), platform);
        }
        Play.Frames(10, KeyCode.RightArrow);
        Play.Frames(80);
        Play.Near(new Vector3(5, 0, 0), platform);
    }

    [Fact]
    public void ATouchOfOneFrameLeavesTheDoorClosedAndThePlatformAtItsStart()
    {
        // A one-frame step onto the button at x 1.05 and straight back must leave both the door
        // and the platform where they started.
        Play.Scene(() => Buttons(1.05f));
        Play.Frames(1, KeyCode.RightArrow);
        Play.Frames(1, KeyCode.LeftArrow);
        Play.Frames(20);
        Assert.Equal(0, door.transform.rotation.eulerAngles.z, 3);
        Play.Near(new Vector3(5, 0, 0), platform);
    }

    [Fact]
    public void MovePlateformEx04CarriesItsRiderAsFarAsThePlatformMoves()
    {
        Play.Scene(() =>
        {
            Buttons(0);
            platform.AddComponent<MovePlateformEx04>();
            // The rider's box bottom at 0.75 - 0.5 = 0.25 meets the platform's top, and the rider
            // must end 3 units right, as far as the platform went.
            characters[1].transform.position = new Vector3(5, 0.75f, 0);
        });
        Play.Frames(100);
        Play.Near(new Vector3(8, 0.75f, 0), characters[1]);
    }

    [Fact]
    public void ColourButtonOpensTheDoorOfTheCharacterOnItAndTurnsWhiteForAnyOtherLayer()
    {
        ButtonDoor buttonDoor = null;
        Play.Scene(() =>
        {
            Buttons(2);
            button.AddComponent<SpriteRenderer>();
            buttonDoor = button.GetComponent<ButtonDoor>();
            buttonDoor.doorRed = door.transform;
            // The blue door is also the one the button starts with, and the yellow door starts
            // open at 45 degrees so the test can see it close.
            buttonDoor.doorInit = buttonDoor.doorBlue = new GameObject("Blue").transform;
            buttonDoor.doorYellow = new GameObject("Yellow").transform;
            buttonDoor.doorYellow.rotation = Quaternion.Euler(new Vector3(0, 0, 45));
            buttonDoor.changeColor = true;
        });
        Play.Frames(10, KeyCode.RightArrow);
        Play.Frames(60);
        var doors = new[] { buttonDoor.doorRed, buttonDoor.doorYellow, buttonDoor.doorBlue };
        // Only the red door may be open; rounding to 3 places absorbs float error.
        Assert.Equal(new[] { 90f, 0f, 0f }, Array.ConvertAll(doors, d => MathF.Round(d.rotation.eulerAngles.z, 3)));
        // The button is expected to turn this red, the colour that goes with the red door it
        // opened.
        Assert.Equal(new Color(214f / 255f, 69f / 255f, 66f / 255f), button.GetComponent<SpriteRenderer>().color);
        // A crate, which is not one of the characters, dropped onto the button must turn it white
        // within two frames.
        Play.Body("Crate", 2);
        Play.Frames(2);
        Assert.Equal(Color.white, button.GetComponent<SpriteRenderer>().color);
    }
}
