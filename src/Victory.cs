/*
 * Loads the next scene once each of the three players stands within 0.04 units of its box on both
 * axes, and wraps to scene 0 after the last scene in the build settings. The static nike and
 * defeat flags stop further checks after a win, or after Projectile or Well report a death. The
 * defeat flag also shows the optional game-over text.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Victory : MonoBehaviour
{
    bool red;
    bool yellow;
    bool blue;

    public GameObject[] box;
    public GameObject[] player;

    /// <summary>
    /// Static, so other scripts can set defeat without a reference; Start clears both flags because
    /// static values outlive scene loads.
    /// </summary>
    public static bool nike;
    public static bool defeat;

    public Text gameOver;

    void Start()
    {
        red = false;
        yellow = false;
        blue = false;
        nike = false;
        defeat = false;
    }

   void Victor()
    {
        if(!nike && !defeat)
        {
            // Players and boxes are paired by index, so player[0] must reach box[0]; for example,
            // a box at x = 2 accepts an x from 1.96 to 2.04.
            if (player[0].transform.position.x <= box[0].transform.position.x + 0.04f && player[0].transform.position.x >= box[0].transform.position.x - 0.04f && player[0].transform.position.y <= box[0].transform.position.y + 0.04f && player[0].transform.position.y >= box[0].transform.position.y - 0.04f)
                red = true;
            else
                red = false;

            if(player[1].transform.position.x <= box[1].transform.position.x + 0.04f && player[1].transform.position.x >= box[1].transform.position.x - 0.04f && player[1].transform.position.y <= box[1].transform.position.y + 0.04f && player[1].transform.position.y >= box[1].transform.position.y - 0.04f)
                yellow = true;
            else
                yellow = false;

            if(player[2].transform.position.x <= box[2].transform.position.x + 0.04f && player[2].transform.position.x >= box[2].transform.position.x - 0.04f && player[2].transform.position.y <= box[2].transform.position.y + 0.04f && player[2].transform.position.y >= box[2].transform.position.y - 0.04f)
                blue = true;
            else
                blue = false;

            if(blue && red && yellow && !nike)
            {
                Debug.Log("Victory");
                nike = true;
                // True only in the last scene: with 3 scenes, build index 2 loads scene 0 and
                // index 1 loads scene 2.
                if (SceneManager.sceneCountInBuildSettings - 1 == SceneManager.GetActiveScene().buildIndex)
                {
                    SceneManager.LoadScene(0);
                }
                else
                {
                    SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
                }
            }
                
        }
    }
    void Update()
    {
        Victor();

        if (gameOver != null)
            gameOver.enabled = defeat;
    }
}
