/*
 * Builds two playable levels into Engine.scenes and drives them from standard input. Main loads
 * scene 0, then for each line it turns the key names into a KeyCode array, runs Engine.Frame that
 * many times and prints the active scene and every object's state. Scene0 and Scene1 both start
 * from Level, which makes the camera and the three characters, and each then attaches its own
 * level objects around them. Make is the one place these objects are created, and the GameObject
 * constructor puts each of them into Engine.objects.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part: lays two levels out, then plays a frame for each line of keys read on
/// standard input ("RightArrow Space", "D x20" for 20 frames) and prints where everything is.
/// </summary>
static class Example
{
    static GameObject Make(string name, float x, float y, float width = 0, float height = 0)
    {
        var made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0);
        // A zero or negative width gives no collider, so such an object never takes part in
        // contacts; height is only read when a box is made.
        if (width > 0)
            made.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return made;
    }

    // The camera with Victory over Thomas, John and Claire at x 0, -1, -2 and their boxes.
    static GameObject[] Level<T>(params float[] boxes) where T : MonoBehaviour, new()
    {
        var colours = new[] { new Color(214f / 255f, 69f / 255f, 66f / 255f), new Color(180f / 255f, 156f / 255f, 56f / 255f), new Color(37f / 255f, 61f / 255f, 95f / 255f) };
        var victory = Make("Camera", 0, 0).AddComponent<Victory>();
        victory.gameObject.AddComponent<Camera>();
        victory.player = new GameObject[3];
        for (var i = 0; i < 3; i++)
        {
            victory.player[i] = Make(new[] { "Thomas", "John", "Claire" }[i], -i, 0, 1, 1);
            // Layers 11, 12 and 13 tell the three characters apart, in the same order as the names
            // and colours.
            victory.player[i].layer = 11 + i;
            victory.player[i].AddComponent<SpriteRenderer>().color = colours[i];
            victory.player[i].AddComponent<Rigidbody2D>();
            // The script is reached through dynamic, so speed and jump are looked up at run time:
            // a T without them compiles but throws here.
            dynamic script = victory.player[i].AddComponent<T>();
            script.speed = 5;
            script.jump = 5;
        }
        // The boxes are made with no size, so they get no collider.
        victory.box = boxes.Select(x => Make("Box", x, 0)).ToArray();
        return victory.player;
    }

    static void Scene0()
    {
        GameObject[] players = Level<playerScript_ex00>(-3, -4, -5);
        // Camera.main finds the camera that Level just made, since it is the first enabled Camera
        // on a live object, so this line must come after Level.
        Camera.main.gameObject.AddComponent<Main>().player = players;
        var colourButton = Make("ColourButton", 3, 0, 1, 1);
        colourButton.AddComponent<SpriteRenderer>();
        var buttonDoor = colourButton.AddComponent<ButtonDoor>();
        // The red door is also the door the button starts with.
        buttonDoor.doorInit = buttonDoor.doorRed = Make("RedDoor", 2, 3).transform;
        buttonDoor.doorYellow = Make("YellowDoor", 3, 3).transform;
        buttonDoor.doorBlue = Make("BlueDoor", 4, 3).transform;
        buttonDoor.angleOpen = new Vector3(0, 0, 90);
        buttonDoor.speed = 90;
        buttonDoor.changeColor = true;
        var button = Make("PlatformButton", 6, 0, 1, 1).AddComponent<ButtonMovePlatform>();
        button.plateform = Make("Platform", 9, 0, 2, 0.5f).transform;
        button.plateform.gameObject.AddComponent<MovePlateformEx04>();
        button.destination = new Vector3(12, 0, 0);
        button.speed = 2;
        Make("MovePlatform", 5, 5, 2, 0.5f).AddComponent<MovePlatform>().speed = 1;
        var teleport = Make("Teleport", -8, 0, 1, 1);
        // As a trigger, the teleport's contacts reach scripts as OnTrigger messages instead of
        // OnCollision ones.
        teleport.GetComponent<BoxCollider2D>().isTrigger = true;
        teleport.AddComponent<Teleport>().outtel = Make("TeleportExit", 3, 5);
    }

    static void Scene1()
    {
        GameObject[] players = Level<playerScript_ex01>(3, 2, 1);
        Camera.main.gameObject.AddComponent<Main01>().player = players;
        Camera.main.GetComponent<Victory>().gameOver = Camera.main.gameObject.AddComponent<UnityEngine.UI.Text>();
        Make("Well", 7, 0, 1, 1).AddComponent<Well>();
        var tourelle = Make("Turret", -10, 0).AddComponent<Tourelle>();
        tourelle.gameObject.AddComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f);
        tourelle.prefabProjectile = Make("Projectile", 0, -20, 0.2f, 0.2f);
        tourelle.prefabProjectile.AddComponent<SpriteRenderer>();
        var projectile = tourelle.prefabProjectile.AddComponent<Projectile>();
        projectile.speed = 2;
        projectile.timeToLive = 2;
        // Switched off, the prefab is not live, so its scripts get no messages and its box gets no
        // contacts; copies made through Instantiate are switched on.
        tourelle.prefabProjectile.SetActive(false);
        tourelle.startTimeShoot = 1;
        tourelle.delayTimeShoot = 2;
        tourelle.positionToShoot = new Vector3(1, 0, 0);
    }

    static void Main()
    {
        var quit = false;
        // Quitting only raises the event, so this flag is what ends both the reading loop and a
        // run of frames.
        Application.quitting += () => quit = true;
        Engine.scenes.Add(Scene0);
        Engine.scenes.Add(Scene1);
        // Outside a frame LoadScene loads at once, so scene 0 is laid out before the first line is
        // read.
        SceneManager.LoadScene(0);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList();
            var frames = 1;
            // A last word such as "x20" gives the frame count: "D x20" runs 20 frames holding D,
            // and "x0" runs none but still prints; a count beyond int range makes int.Parse throw.
            if (words.Count > 0 && Regex.IsMatch(words[^1], "^x[0-9]+$"))
            {
                frames = int.Parse(words[^1][1..]);
                words.RemoveAt(words.Count - 1);
            }
            // Every word must match a KeyCode name exactly, case included, or the whole line is
            // skipped; an empty line passes and plays one frame with no key held.
            if (words.Any(word => !Enum.IsDefined(typeof(KeyCode), word)))
            {
                Console.Error.WriteLine("No such key in: " + line);
                continue;
            }
            KeyCode[] keys = words.Select(Enum.Parse<KeyCode>).ToArray();
            // Quit is checked before each frame, so quitting partway through a batch stops the
            // rest of it.
            for (var i = 0; i < frames && !quit; i++)
                Engine.Frame(keys);
            Console.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex);
            // Every object still in Engine.objects is printed, inactive ones such as the
            // projectile prefab included.
            foreach (var shown in Engine.objects)
            {
                var sprite = shown.GetComponent<SpriteRenderer>();
                // Switched-off behaviours are listed by type name after "off:".
                var off = shown.GetComponents<Behaviour>().Where(behaviour => !behaviour.enabled).Select(behaviour => behaviour.GetType().Name);
                // The angle is the z Euler angle, kept in 0..360 and rounded to a whole degree.
                Console.WriteLine($"  {shown.name} ({shown.transform.position.x:0.00}, {shown.transform.position.y:0.00}) {shown.transform.rotation.eulerAngles.z:0}°"
                    + (sprite == null ? "" : $" colour {sprite.color.r:0.00} {sprite.color.g:0.00} {sprite.color.b:0.00}")
                    + (off.Any() ? " off: " + string.Join(" ", off) : ""));
            }
        }
    }
}
