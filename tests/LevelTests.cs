/*
 * Tests the level pieces one at a time: a moving platform and its rider, a teleport, a turret and
 * its shots, projectiles, a well, and victory moving through scenes. Each test builds a small
 * scene in a Play.Scene callback, keeps the objects it will check, runs Play.Frames with or
 * without keys held, and then asserts on positions, on membership of Engine.objects, on enabled
 * flags and on the flags that Main01 and Victory expose. Destroyed objects leave Engine.objects
 * only at the end of a frame, so removal is checked through that list after frames have run.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Platforms, teleports, hazards and goals, each met by a character walking or by a projectile
/// flying.
/// </summary>
public class LevelTests
{
    GameObject[] characters;

    [Fact]
    public void MovePlatformGoesLeftThenReboundsCarryingItsRider()
    {
        GameObject platform = null;
        GameObject rider = null;
        Play.Scene(() =>
        {
            platform = Play.Body("Platform", 3, 0, 2, 0.5f);
            platform.AddComponent<MovePlatform>().speed = 1;
            rider = Play.Body("Rider", 3, 0.75f);
        });
        // At speed 1 and 0.02 s a frame, 70 frames move the platform 1.4 left, from x 3 to about
        // 1.6.
        Play.Frames(70);
        Assert.InRange(platform.transform.position.x, 1.57f, 1.61f);
        // Thirty more frames must find it back to the right of that, between 2.1 and 2.2, with the
        // rider within 0.03 of it in x.
        Play.Frames(30);
        Assert.InRange(platform.transform.position.x, 2.1f, 2.2f);
        Assert.InRange(rider.transform.position.x - platform.transform.position.x, -0.03f, 0.03f);
    }

    [Fact]
    public void TeleportMovesWhatEntersToItsExit()
    {
        Play.Scene(() =>
        {
            characters = Play.Characters();
            var teleport = Play.Body("Teleport", 2);
            // As a trigger, the teleport receives OnTrigger messages from whatever walks into it.
            teleport.GetComponent<BoxCollider2D>().isTrigger = true;
            teleport.AddComponent<Teleport>().outtel = Play.Body("Exit", 10, 5);
        });
        Play.Frames(10, KeyCode.RightArrow);
        // Ten frames right take the first character into the teleport, and the test expects the
        // character to be left at the exit.
        Play.Near(new Vector3(10, 5, 0), characters[0]);
    }

    [Fact]
    public void TourelleShootsCopiesOfItsPrefabAsItsChildren()
    {
        GameObject turret = null;
        Play.Scene(() =>
        {
            // Layer 8 and the red sprite let the test check that a shot takes the turret's layer
            // and colour rather than the prefab's.
            turret = new GameObject("Turret") { layer = 8 };
            turret.AddComponent<SpriteRenderer>().color = new Color(1, 0, 0);
            var tourelle = turret.AddComponent<Tourelle>();
            tourelle.prefabProjectile = new GameObject("Bullet");
            tourelle.prefabProjectile.AddComponent<SpriteRenderer>();
            tourelle.prefabProjectile.SetActive(false);
            tourelle.startTimeShoot = 0.1f;
            tourelle.delayTimeShoot = 0.2f;
            tourelle.positionToShoot = new Vector3(1, 2, 0);
            turret.transform.position = new Vector3(3, 0, 0);
        });
        // Twelve frames make 0.24 s; GetComponentsInChildren also counts the turret's own sprite,
        // so a single sprite means no shot yet.
        Play.Frames(12);
        Assert.Single(turret.GetComponentsInChildren<SpriteRenderer>());
        // By 0.44 s a shot must exist, named after the prefab with Instantiate's "(Clone)" added,
        // and standing at the turret's (3, 0) plus positionToShoot, which is (4, 2).
        Play.Frames(10);
        SpriteRenderer shot = turret.GetComponentsInChildren<SpriteRenderer>().Last();
        Assert.Equal(("Bullet(Clone)", 8, new Color(1, 0, 0)), (shot.gameObject.name, shot.gameObject.layer, shot.color));
        Play.Near(new Vector3(4, 2, 0), shot.gameObject);
        // At 0.66 s there must be two shots beside the turret's own sprite.
        Play.Frames(11);
        Assert.Equal(3, turret.GetComponentsInChildren<SpriteRenderer>().Length);
    }

    /// <summary>
    /// A 0.2 by 0.2 shot that covers 5 units a second, which is 0.1 a frame, with 0.5 s to live.
    /// </summary>
    static GameObject Projectile(float x, float y, bool isTrap)
    {
        GameObject shot = Play.Body("Projectile", x, y, 0.2f, 0.2f);
        var projectile = shot.AddComponent<Projectile>();
        projectile.speed = 5;
        projectile.timeToLive = 0.5f;
        projectile.isTrap = isTrap;
        return shot;
    }

    [Fact]
    public void ProjectileKillsTheCharacterItHitsAndIsDestroyed()
    {
        GameObject shot = null;
        Play.Scene(() =>
        {
            Play.Camera01(characters = Play.Characters(true));
            shot = Projectile(-4, 0, false);
        });
        Play.Frames(20);
        // Both the third character and the shot must be gone from Engine.objects, and
        // Victory.defeat is read as a static flag.
        Assert.DoesNotContain(characters[2], Engine.objects);
        Assert.DoesNotContain(shot, Engine.objects);
        Assert.True(Camera.main.GetComponent<Main01>().playerAreDead);
        Assert.True(Victory.defeat);
    }

    [Fact]
    public void ProjectileFliesAlongItsRightAxisAndBreaksOnAnyHitOrExpiresUnlessATrap()
    {
        GameObject up = null;
        GameObject expiring = null;
        GameObject trap = null;
        Play.Scene(() =>
        {
            Play.Camera01(characters = Play.Characters(true));
            up = Projectile(20, 0, false);
            // Turned 90 degrees, this shot's right axis points up, so 10 frames at 0.1 a frame
            // take it from (20, 0) to (20, 1).
            up.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
            Play.Body("Wall", 20, 2);
            expiring = Projectile(-20, 0, false);
            trap = Projectile(-6, 0, true);
        });
        Play.Frames(10);
        Play.Near(new Vector3(20, 1, 0), up);
        Play.Frames(10);
        // By now the shot has reached the wall at y 2, and it must be gone while the wall stays.
        Assert.DoesNotContain(up, Engine.objects);
        Assert.Contains(Engine.objects, o => o.name == "Wall");
        // After 40 frames, 0.8 s, the plain shot has outlived its 0.5 s, while the trap shot must
        // still be there even though the third character is gone.
        Play.Frames(20);
        Assert.DoesNotContain(expiring, Engine.objects);
        Assert.DoesNotContain(characters[2], Engine.objects);
        Assert.Contains(trap, Engine.objects);
    }

    [Fact]
    public void WellTakesTheColliderAndEndsTheLevel()
    {
        GameObject camera = null;
        Play.Scene(() =>
        {
            camera = Play.Camera01(characters = Play.Characters(true));
            Play.Body("Well", 2).AddComponent<Well>();
        });
        Play.Frames(1);
        // After one frame the game-over text must be hidden.
        Assert.False(camera.GetComponent<UnityEngine.UI.Text>().enabled);
        // Holding D for 10 frames walks the first character into the well, which must switch off
        // its collider and end the level as a defeat.
        Play.Frames(10, KeyCode.D);
        Assert.False(characters[0].GetComponent<BoxCollider2D>().enabled);
        Assert.True(camera.GetComponent<Main01>().playerAreDead);
        Assert.True(Victory.defeat);
        Assert.True(camera.GetComponent<UnityEngine.UI.Text>().enabled);
        // After the defeat, pressing Alpha2 must leave the second character's script switched off.
        Play.Frames(1, KeyCode.Alpha2);
        Assert.False(characters[1].GetComponent<playerScript_ex01>().enabled);
    }

    [Fact]
    public void VictoryLoadsTheNextSceneThenWrapsToTheFirst()
    {
        Action level = () =>
        {
            characters = Play.Characters();
            var victory = new GameObject("Camera").AddComponent<Victory>();
            victory.player = characters;
            // Each box is a plain object with no collider, placed 1.03 to the right of its
            // character.
            victory.box = Array.ConvertAll(characters, c => new GameObject("Box"));
            for (var i = 0; i < 3; i++)
                victory.box[i].transform.position = characters[i].transform.position + new Vector3(1.03f, 0, 0);
        };
        var output = new StringWriter();
        // Debug.Log writes to the console, so redirecting the console captures each Victory
        // message.
        Console.SetOut(output);
        // Both build slots hold the same level, so the load after a victory in scene 1 wraps back
        // to scene 0.
        Play.Scene(level, level);
        Play.Frames(9, KeyCode.RightArrow);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // The tenth frame holding right is the winning one, and the load it asks for runs at the
        // end of that frame, so the index already reads 1.
        Play.Frames(1, KeyCode.RightArrow);
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Play.Frames(10, KeyCode.RightArrow);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        // There is one line per victory, and carriage returns are dropped so the check holds
        // whatever the line ending.
        Assert.Equal("Victory\nVictory\n", output.ToString().Replace("\r", ""));
    }
}
