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

    public static void Near(Vector3 expected, GameObject actual)
    {
        Assert.Equal(expected.x, actual.transform.position.x, 3);
        Assert.Equal(expected.y, actual.transform.position.y, 3);
        Assert.Equal(expected.z, actual.transform.position.z, 3);
    }

    public static GameObject Body(string name, float x, float y = 0, float width = 1, float height = 1)
    {
        var body = new GameObject(name);
        body.transform.position = new Vector3(x, y, 0);
        body.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return body;
    }

    // Thomas, John and Claire at x 0, -1 and -2, moving 0.1 a frame.
    public static GameObject[] Characters(bool ex01 = false)
    {
        var characters = new GameObject[3];
        for (var i = 0; i < 3; i++)
        {
            characters[i] = Body(new[] { "Thomas", "John", "Claire" }[i], -i);
            characters[i].layer = 11 + i;
            characters[i].AddComponent<Rigidbody2D>();
            dynamic script = ex01 ? characters[i].AddComponent<playerScript_ex01>() : (MonoBehaviour)characters[i].AddComponent<playerScript_ex00>();
            script.speed = 5;
            script.jump = 3;
        }
        return characters;
    }

    // The camera of a level with hazards, with its boxes at the origin and a game-over text.
    public static GameObject Camera01(GameObject[] characters)
    {
        var camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<Main01>().player = characters;
        var victory = camera.AddComponent<Victory>();
        victory.player = characters;
        victory.box = new[] { new GameObject("Box"), new GameObject("Box"), new GameObject("Box") };
        victory.gameOver = camera.AddComponent<UnityEngine.UI.Text>();
        return camera;
    }
}
