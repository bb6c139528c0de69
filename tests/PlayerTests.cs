/*
 * Checks the keyboard controls of both player scripts and the two camera scripts that pick the
 * controlled character and restart, by feeding held keys frame by frame and asserting positions,
 * velocities and enabled scripts.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The characters' controls and the cameras that hand control between them.
/// </summary>
public class PlayerTests
{
    GameObject[] characters;

    /// <summary>
    /// Velocity of Thomas, the first character.
    /// </summary>
    Vector2 velocity => characters[0].GetComponent<Rigidbody2D>().velocity;

    /// <summary>
    /// Which characters have their ex00 script enabled, so it is only meaningful for characters
    /// built without ex01.
    /// </summary>
    bool[] controlled => Array.ConvertAll(characters, c => c.GetComponent<playerScript_ex00>().enabled);

    [Fact]
    public void ArrowsMoveAndSpaceJumps()
    {
        Play.Scene(() => characters = Play.Characters());
        Play.Frames(10, KeyCode.RightArrow);
        Play.Frames(5, KeyCode.LeftArrow);
        Play.Frames(1, KeyCode.Space);
        // 10 frames right at 0.1 reach 1, then 5 frames left bring Thomas back to 0.5.
        Play.Near(new Vector3(0.5f, 0, 0), characters[0]);
        Assert.Equal(new Vector2(0, 3), velocity);
    }

    [Fact]
    public void QAndDMoveSpaceJumpsOnlyWithoutVerticalSpeedAndEscapeQuits()
    {
        var quit = false;
        Action onQuit = () => quit = true;
        Play.Scene(() => characters = Play.Characters(true));
        // A nonzero vertical speed must block the Space held in the next frames.
        characters[0].GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1);
        Play.Frames(10, KeyCode.D, KeyCode.Space);
        Play.Frames(5, KeyCode.Q);
        Play.Near(new Vector3(0.5f, 0, 0), characters[0]);
        Assert.Equal(new Vector2(0, -1), velocity);
        // Vertical speed is now zero, so Space jumps and the horizontal speed is dropped.
        characters[0].GetComponent<Rigidbody2D>().velocity = new Vector2(1, 0);
        Play.Frames(2, KeyCode.Space);
        Assert.Equal(new Vector2(0, 3), velocity);
        Application.quitting += onQuit;
        Play.Frames(1, KeyCode.Escape);
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void MainFollowsTheChosenCharacterAndRestartsAtTheSpawns()
    {
        GameObject camera = null;
        Play.Scene(() =>
        {
            characters = Play.Characters();
            camera = new GameObject("Camera");
            camera.AddComponent<Main>().player = characters;
        });
        // Alpha2 hands control to John, so 20 frames right take him from -1 to 1 while Thomas
        // stays at 0 and the camera follows John at z -10.
        Play.Frames(1, KeyCode.Alpha2);
        Play.Frames(20, KeyCode.RightArrow);
        Play.Near(new Vector3(0, 0, 0), characters[0]);
        Play.Near(new Vector3(1, 0, -10), camera);
        Play.Frames(1, KeyCode.Keypad3);
        Assert.Equal(new[] { false, false, true }, controlled);
        // R returns the characters to their spawns and gives control back to Thomas.
        Play.Frames(1, KeyCode.R);
        Play.Near(new Vector3(-1, 0, 0), characters[1]);
        Play.Near(new Vector3(0, 0, -10), camera);
        Assert.Equal(new[] { true, false, false }, controlled);
    }

    [Fact]
    public void Main01SetsTheControlledCharacterAndReloadsTheScene()
    {
        Play.Scene(() => Play.Camera01(characters = Play.Characters(true)));
        Play.Frames(1, KeyCode.Alpha3);
        Assert.Same(characters[2], Main01.playerActif);
        Play.Frames(10, KeyCode.D);
        GameObject moved = characters[2];
        // The reload runs the scene action again, which reassigns characters, so characters[2] is
        // a new Claire at her spawn.
        Play.Frames(1, KeyCode.Backspace);
        Assert.DoesNotContain(moved, Engine.objects);
        Play.Near(new Vector3(-2, 0, 0), characters[2]);
    }
}
