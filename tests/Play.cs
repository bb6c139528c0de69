using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Lays scenes out with the engine stand-in and plays them.
/// </summary>
static class Play
{
    public static void Scene(params Action[] scenes)
    {
        Engine.scenes = new List<Action>(scenes);
        Victory.defeat = false;
        SceneManager.LoadScene(0);
    }

    public static void Frames(int count, params KeyCode[] held)
    {
        for (var i = 0; i < count; i++)
            Engine.Frame(held);
    }

    public static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }

    public static GameObject Body(string name, float x, float y = 0, int layer = 0)
    {
        var body = new GameObject(name) { layer = layer };
        body.transform.position = new Vector3(x, y, 0);
        body.AddComponent<BoxCollider2D>();
        return body;
    }

    /// <summary>
    /// Thomas, John and Claire at x 0, -1 and -2, moving 0.1 a frame with playerScript_ex00, or
    /// playerScript_ex01 when ex01.
    /// </summary>
    public static GameObject[] Characters(bool ex01 = false)
    {
        var characters = new GameObject[3];
        for (var i = 0; i < 3; i++)
        {
            characters[i] = Body(new[] { "Thomas", "John", "Claire" }[i], -i, 0, 11 + i);
            characters[i].AddComponent<Rigidbody2D>();
            if (ex01)
            {
                var script = characters[i].AddComponent<playerScript_ex01>();
                script.speed = 5;
                script.jump = 3;
            }
            else
            {
                var script = characters[i].AddComponent<playerScript_ex00>();
                script.speed = 5;
                script.jump = 3;
            }
        }
        return characters;
    }

    /// <summary>
    /// The camera of a level with hazards, over the characters, their boxes far off and a game-over
    /// text.
    /// </summary>
    public static GameObject Camera01(GameObject[] characters)
    {
        var camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<Main01>().player = characters;
        var victory = camera.AddComponent<Victory>();
        victory.player = characters;
        victory.box = new[] { new GameObject("Box"), new GameObject("Box"), new GameObject("Box") };
        foreach (var box in victory.box)
            box.transform.position = new Vector3(50, 50, 0);
        victory.gameOver = camera.AddComponent<UnityEngine.UI.Text>();
        return camera;
    }
}
