/*
 * Handles taps on left and right screen zones. The first tap starts the run. Later taps flap the
 * player sideways and add score. A tap after death reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class DetectClicks : MonoBehaviour
{
    /// <summary>
    /// The same GameTools object is also reached through the static GameTools.GameT.
    /// </summary>
    public GameTools ScorePlus;
    /// <summary>
    /// Counts RelSt calls, so RelSt runs at most once per instance.
    /// </summary>
    int relStCalls;
    private void OnMouseDown()
    {
        // First tap, before the run starts: hides the menu UI, shows the bonus panel and stops
        // Spawn's idle coroutines.
        if (ScorePlus.isStart == false && ScorePlus.ready && !Player.dieSt.die)
        {
            GameTools.GameT.UIActive(false, true);
            ScorePlus.BonusUsePanel.SetActive(true);
            ScorePlus.isStart = true;
            Spawn.sp.StopAllCoroutines();
            // The background animation plays only when LastGame is above zero and r is not 1.
            if (PlayerPrefs.GetInt("LastGame") > 0 && GameTools.GameT.r != 1)
            {
                Spawn.sp.BGSAnim();
            }
            // The Dundee character starts each run with a shield, shown through the player's
            // second child.
            if(GameTools.GameT.persnamebuf == "Dundee" && GameTools.GameT.r != 1)
            {
                Player.dieSt.shield = true;
                Player.dieSt.gameObject.transform.GetChild(1).gameObject.SetActive(true);
            }
        }
        else if (ScorePlus.isStart && !Player.dieSt.die && ScorePlus.ready)
        {
            // Refreshes the panel's buttons before hiding it. Owned bonuses are shown with their
            // count, and Headstart is hidden once the run has begun. Buttons whose count is below
            // one are left as they were.
            for (int a = 0; a < ScorePlus.BonusUsePanel.gameObject.transform.childCount; a++)
            {
                if (PlayerPrefs.GetInt(ScorePlus.BonusUsePanel.gameObject.transform.GetChild(a).gameObject.name) >= 1)
                {
                    if(ScorePlus.BonusUsePanel.gameObject.transform.GetChild(a).gameObject.name != "Headstart")
                    {
                        ScorePlus.BonusUsePanel.gameObject.transform.GetChild(a).gameObject.SetActive(true);
                        ScorePlus.BonusUsePanel.gameObject.transform.GetChild(a).gameObject.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt(ScorePlus.BonusUsePanel.gameObject.transform.GetChild(a).gameObject.name).ToString();
                    }
                    else
                    {
                        ScorePlus.BonusUsePanel.gameObject.transform.GetChild(a).gameObject.SetActive(false);
                    }                   
                }
            }
            ScorePlus.BonusUsePanel.SetActive(false);
            if (ScorePlus.r==1 && relStCalls == 0)
            {
            Spawn.sp.RelSt();
            relStCalls++;
            }
            // The second tap hides the panel and sets comone, which also lets the clouds start
            // moving.
            ScorePlus.comone = true; 
            // The body must be Dynamic for the flap impulse below to move it.
            if (Player.dieSt.rb.bodyType != RigidbodyType2D.Dynamic)
            {
                Player.dieSt.rb.bodyType = RigidbodyType2D.Dynamic;
            }
            // Clearing velocity first makes every flap the same size, however fast the player was
            // falling.
            Player.dieSt.rb.velocity = Vector2.zero; //обнулим скорость в обоих осях
            // The impulse is built from this object's own axes. Unrotated, a left tap gives (-3,
            // 8), and revers mirrors it to (3, 8).
            if (name == "DetectClicksLeftPC")//клик по левую часть экрана
            {
                // With PRotation set to 1, the player sprite turns to face the tap side.
                if (PlayerPrefs.GetInt("PRotation") == 1)
                {
                    Player.dieSt.gameObject.transform.rotation = Quaternion.Euler(0, 180, 0);
                }
                if (Player.dieSt.revers)
                {
                    Player.dieSt.rb.AddForce(transform.up * 8f + transform.right * 3f, ForceMode2D.Impulse);
                }
                else
                {
                    Player.dieSt.rb.AddForce(transform.up * 8f + -transform.right * 3f, ForceMode2D.Impulse);
                }
            }
            else if (name == "DetectClicksRightPC")//клик по правую часть экрана
            {
                if (PlayerPrefs.GetInt("PRotation") == 1)
                {
                    Player.dieSt.gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
                if (Player.dieSt.revers)
                {
                    Player.dieSt.rb.AddForce(transform.up * 8f + -transform.right * 3f, ForceMode2D.Impulse);
                }
                else
                {
                    Player.dieSt.rb.AddForce(transform.up * 8f + transform.right * 3f, ForceMode2D.Impulse);
                }
            }//эффект взмаха крыла
            if (Player.dieSt.locationName == "Okean")
            {
                Player.dieSt.gameObject.transform.GetChild(2).GetComponent<ParticleSystem>().Play();//взмах крыла
            }
            // ochkistop blocks scoring, and x doubles each flap from 1 point to 2.
            if (!Player.dieSt.ochkistop)
            {
                if (Player.dieSt.x)
                {
                    ScorePlus.ScorePlus(2);
                }
                else
                {
                    ScorePlus.ScorePlus(1);
                }
            }
            // Unlocks "The cooler Johnny" only once, on the first flap with at least 700 points.
            if(PlayerPrefs.GetString("The cooler Johnny") == "close" && ScorePlus.scorefl >= 700)
            {
                PlayerPrefs.SetString("The cooler Johnny", "open");
                GameTools.GameT.setNotification("The cooler Johnny");
            }
            GameTools.GameT.Score.text = ScorePlus.scorefl.ToString();

        }
        else if (Player.dieSt.die && ScorePlus.ready)
        {
            // Reached only after death; any tap restarts the scene.
            SceneManager.LoadScene("SampleScene"); //Перезапустим сцену при нажатии после проигрыша  
        }
    }
}
