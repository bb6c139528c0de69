/*
 * Uses the same selection and camera-follow scheme as Main for players driven by
 * playerScript_ex01, and adds death handling. Restart reloads the active scene instead of moving
 * the players, so save is filled here but not read. While playerAreDead is true, selection and
 * following stop, and only the restart keys still act. Projectile and Well set that flag.
 * PlayActif exposes the player whose script is enabled through the static playerActif.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Main01 : MonoBehaviour
{
    public GameObject[] player;
    public Vector3[] save;
    int selected;
    public bool playerAreDead;

    /// <summary>
    /// Static, so it is shared by every Main01 instance and keeps its last value across scene
    /// loads.
    /// </summary>
    public static GameObject playerActif;

    void Start()
    {
        selected = 0;
        transform.position = new Vector3(player[0].transform.position.x, player[0].transform.position.y, -10);

        save = new Vector3[player.Length];
        for (var i = 0; i < player.Length; i++)
        {
            if (i != 0)
                player[i].GetComponent<playerScript_ex01>().enabled = false;
            else
                player[i].GetComponent<playerScript_ex01>().enabled = true;

            save[i] = player[i].transform.position;

        }

    }

    void RespawnAllPlayers()
    {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    void Restart()
    {
        if (Input.GetKey(KeyCode.R) || Input.GetKey(KeyCode.Backspace))
        {
            RespawnAllPlayers();
            return;
        }
    }

    void ScriptActive(int pos)
    {
        transform.position = new Vector3(player[pos].transform.position.x, player[pos].transform.position.y, -10);
        for (var i = 0; i < player.Length; i++)
        {
            if (i != pos)
                player[i].GetComponent<playerScript_ex01>().enabled = false;
            else
                player[i].GetComponent<playerScript_ex01>().enabled = true;
        }
    }

    void ChoicePlayer()
    {
        if (Input.GetKey(KeyCode.Keypad1) || Input.GetKey(KeyCode.Alpha1))
        {
            ScriptActive(0);
            selected = 0;
        }
        if (Input.GetKey(KeyCode.Keypad2) || Input.GetKey(KeyCode.Alpha2))
        {

            ScriptActive(1);
            selected = 1;
        }

        if (Input.GetKey(KeyCode.Keypad3) || Input.GetKey(KeyCode.Alpha3))
        {
            ScriptActive(2);
            selected = 2;
        }
    }

    void PlayActif()
    {
        // ScriptActive and Start leave exactly one script enabled; if more were enabled, the last
        // one in array order would be kept.
        for (var i = 0; i < player.Length; i++)
        {
            if (player[i].GetComponent<playerScript_ex01>().enabled == true)
            {
                playerActif = player[i];
            }

        }
    }

    void Update()
    {
        Restart();

        // Only the scene reload resets this flag, so after a death the camera stays where it was.
        if (!playerAreDead)
        {
            ChoicePlayer();
            PlayActif();

            transform.position = new Vector3(player[selected].transform.position.x, player[selected].transform.position.y, -10);
        }
    }
}
