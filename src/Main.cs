/*
 * Switches control among the player objects and makes this object, used as the camera, follow the
 * selected one at z = -10. Start records each player's starting position in save and enables only
 * player 0's movement script. Number keys 1 to 3 hand control to players 0 to 2. R or Backspace
 * puts every player back at its saved position with player 0 selected. Update runs restart, then
 * selection, then the follow, so a restart or a switch is tracked in the same frame.
 */
using UnityEngine;

public class Main : MonoBehaviour
{
    public GameObject[] player;
    public Vector3[] save;
    int selected;

    void Start()
    {
        selected = 0;
        transform.position = new Vector3(player[0].transform.position.x, player[0].transform.position.y, -10);

        // Rebuilt here, replacing any inspector values, so it has one entry per player for Restart
        // to index.
        save = new Vector3[player.Length];
        for( var i = 0; i < player.Length; i++)
        {
            if(i != 0)
                player[i].GetComponent<playerScript_ex00>().enabled = false;
            else
                player[i].GetComponent<playerScript_ex00>().enabled = true;

            save[i] = player[i].transform.position;

        }

    }

    void Restart()
    {
        if (Input.GetKey(KeyCode.R) || Input.GetKey(KeyCode.Backspace))
        {
            selected = 0;
            transform.position = new Vector3(player[0].transform.position.x, player[0].transform.position.y, -10);

            for (var i = 0; i < player.Length; i++)
            {
                if (i != 0)
                    player[i].GetComponent<playerScript_ex00>().enabled = false;
                else
                    player[i].GetComponent<playerScript_ex00>().enabled = true;

                player[i].transform.position = save[i];

            }
        }
    }

    void ScriptActive(int pos)
    {
        transform.position = new Vector3(player[pos].transform.position.x, player[pos].transform.position.y, -10);
        for (var i = 0; i < player.Length; i++)
        {
            if (i != pos)
                player[i].GetComponent<playerScript_ex00>().enabled = false;
            else
                player[i].GetComponent<playerScript_ex00>().enabled = true;
        }
    }

    void ChoicePlayer()
    {
        // The checks are not exclusive, so when several number keys are held the last match wins;
        // for example, holding 1 and 3 together leaves player 2 selected.
        if(Input.GetKey(KeyCode.Keypad1) || Input.GetKey(KeyCode.Alpha1))
        {
            ScriptActive(0);
            selected = 0;
        }
        if(Input.GetKey(KeyCode.Keypad2) || Input.GetKey(KeyCode.Alpha2))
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

    void Update()
    {
        Restart();
        ChoicePlayer();

        transform.position = new Vector3(player[selected].transform.position.x, player[selected].transform.position.y, -10);
    }
}
