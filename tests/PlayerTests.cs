using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The characters' controls and the cameras that hand control between them.
/// </summary>
public class PlayerTests
{
    GameObject[] characters;

    [Fact]
    public void ArrowsMoveAndSpaceJumps()
    {
        Play.Scene(() => characters = Play.Characters());
        Play.Frames(10, KeyCode.RightArrow);
        Assert.Equal(1, characters[0].transform.position.x, 3);
        Play.Frames(5, KeyCode.LeftArrow);
        Assert.Equal(0.5, characters[0].transform.position.x, 3);
        Play.Frames(1, KeyCode.Space);
        Assert.Equal(new Vector2(0, 3), characters[0].GetComponent<Rigidbody2D>().velocity);
    }

    [Fact]
    public void QAndDMoveSpaceJumpsFromRestAndEscapeQuits()
    {
        var quit = false;
        Action onQuit = () => quit = true;
        Play.Scene(() => characters = Play.Characters(true));
        Play.Frames(10, KeyCode.D);
        Play.Frames(5, KeyCode.Q);
        Assert.Equal(0.5, characters[0].transform.position.x, 3);
        Play.Frames(2, KeyCode.Space);
        Assert.Equal(new Vector2(0, 3), characters[0].GetComponent<Rigidbody2D>().velocity);
        Application.quitting += onQuit;
        Play.Frames(1, KeyCode.Escape);
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void JumpIsRefusedWhileFalling()
    {
        Play.Scene(() => characters = Play.Characters(true));
        characters[0].GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1);
        Play.Frames(3, KeyCode.Space);
        Assert.Equal(new Vector2(0, -1), characters[0].GetComponent<Rigidbody2D>().velocity);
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
        Play.Frames(1, KeyCode.Alpha2);
        Play.Frames(20, KeyCode.RightArrow);
        Assert.Equal(new[] { 0f, 1f, -2f }, Array.ConvertAll(characters, c => MathF.Round(c.transform.position.x, 3)));
        Play.Near(new Vector3(1, 0, -10), camera.transform.position);
        Play.Frames(1, KeyCode.Keypad3);
        Assert.Equal(new[] { false, false, true }, Array.ConvertAll(characters, c => c.GetComponent<playerScript_ex00>().enabled));
        Play.Frames(1, KeyCode.R);
        Assert.Equal(-1, characters[1].transform.position.x);
        Assert.Equal(new[] { true, false, false }, Array.ConvertAll(characters, c => c.GetComponent<playerScript_ex00>().enabled));
        Play.Near(new Vector3(0, 0, -10), camera.transform.position);
    }

    [Fact]
    public void Main01SetsTheControlledCharacterAndReloadsTheScene()
    {
        Play.Scene(() => Play.Camera01(characters = Play.Characters(true)));
        Play.Frames(1, KeyCode.Alpha3);
        Assert.Same(characters[2], Main01.playerActif);
        Play.Frames(10, KeyCode.D);
        GameObject moved = characters[2];
        Play.Frames(1, KeyCode.Backspace);
        Assert.DoesNotContain(moved, Engine.objects);
        Assert.Equal(-2, characters[2].transform.position.x);
    }
}
