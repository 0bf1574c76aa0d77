/*
 * Turns touches on two named screen colliders into game-flow actions, chosen from the shared
 * GameTools, Player and Spawn state. The first valid tap starts a run: it shows the bonus panel,
 * stops Spawn's coroutines and applies per-character start effects. Each later tap hides the panel
 * and launches the player with an impulse toward the tapped side, then adds score and checks an
 * unlock. Once the player has died, a tap either shows an interstitial or reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DetectClicksSecondV : MonoBehaviour
{
    public GameTools ScorePlus;

    /// <summary>
    /// Guards RelSt so it runs at most once over this component's lifetime, however many jump taps
    /// follow.
    /// </summary>
    private int relStCalls = 0;
    /// <summary>
    /// Read only when a run starts, so every jump uses the value stored at that moment.
    /// </summary>
    int PRotation;
    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < Input.touchCount; ++i)
        {
            // Only the Began phase counts, so holding or dragging a finger yields one action per
            // touch.
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {
                // Construct a ray from the current touch coordinates
                Vector3 wp = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                // A zero-direction 2D raycast returns the collider under the touch point.
                RaycastHit2D hit = Physics2D.Raycast(wp, Vector2.zero);

                if (hit.collider != null && (hit.collider.name == "DetectClicksLeft" || (hit.collider.name == "DetectClicksRight")))
                {

                    // Start branch: its isStart = true makes every later tap fall into the jump
                    // branch while ready holds and the player is alive.
                    if (ScorePlus.isStart == false && ScorePlus.ready && Player.dieSt.die == false)
                    {
                        PRotation = PlayerPrefs.GetInt("PRotation");
                        GameTools.GameT.UIActive(false, true);
                        ScorePlus.BonusUsePanel.SetActive(true);
                        ScorePlus.isStart = true;
                        Spawn.sp.StopAllCoroutines();
                        if (PlayerPrefs.GetInt("LastGame") > 0 && GameTools.GameT.r != 1)
                        {
                            Spawn.sp.BGSAnim();
                        }
                        if (GameTools.GameT.persnamebuf == "Dundee" && GameTools.GameT.r != 1)
                        {
                            Player.dieSt.shield = true;
                            Player.dieSt.gameObject.transform.GetChild(1).gameObject.SetActive(true);
                        }
                    }
                    else if (ScorePlus.isStart == true && Player.dieSt.die == false && ScorePlus.ready == true)
                    {
                        // Shows each bonus child whose stored count is at least 1, with that count
                        // as its text, and hides Headstart; children with a count of 0 keep their
                        // current visibility.
                        for (int j = 0; j < ScorePlus.BonusUsePanel.gameObject.transform.childCount; j++)
                        {
                            if (PlayerPrefs.GetInt(ScorePlus.BonusUsePanel.gameObject.transform.GetChild(j).gameObject.name) >= 1)
                            {
                                if (ScorePlus.BonusUsePanel.gameObject.transform.GetChild(j).gameObject.name != "Headstart")
                                {
                                    ScorePlus.BonusUsePanel.gameObject.transform.GetChild(j).gameObject.SetActive(true);
                                    ScorePlus.BonusUsePanel.gameObject.transform.GetChild(j).gameObject.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt(ScorePlus.BonusUsePanel.gameObject.transform.GetChild(j).gameObject.name).ToString();
                                }
                                else
                                {
                                    ScorePlus.BonusUsePanel.gameObject.transform.GetChild(j).gameObject.SetActive(false);
                                }
                            }
                        }
                        ScorePlus.BonusUsePanel.SetActive(false);

                        if (ScorePlus.r == 1 && relStCalls == 0)
                        {
                            Spawn.sp.RelSt();
                            relStCalls++;
                        }
                        ScorePlus.comone = true;
                        // Impulses only move Dynamic bodies, so the body is switched before
                        // forcing it.
                        if (Player.dieSt.rb.bodyType != RigidbodyType2D.Dynamic)
                        {
                            Player.dieSt.rb.bodyType = RigidbodyType2D.Dynamic;
                        }
                        // Clearing velocity first makes every jump the same size, whether the
                        // player was rising or falling.
                        Player.dieSt.rb.velocity = Vector2.zero;
                        if (hit.collider.name == "DetectClicksLeft")
                        {
                            if(PRotation == 1)
                            {
                                Player.dieSt.gameObject.transform.rotation = Quaternion.Euler(0, 180, 0);
                            }
                            if (Player.dieSt.revers)
                            {
                                // Axes come from this detector's transform, not the player's; with
                                // no rotation a left tap pushes (-3, 8), and revers mirrors it to
                                // (3, 8).
                                Player.dieSt.rb.AddForce((transform.up * 8 + transform.right * 3), ForceMode2D.Impulse);//толкает вправо 
                            }
                            else
                            {
                                Player.dieSt.rb.AddForce((transform.up * 8 + -transform.right * 3), ForceMode2D.Impulse);
                            }
                        }
                        else if (hit.collider.name == "DetectClicksRight")
                        {
                            if (PRotation == 1)
                            {
                                Player.dieSt.gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
                            }
                            if (Player.dieSt.revers)
                            {
                                Player.dieSt.rb.AddForce((transform.up * 8 + -transform.right *3), ForceMode2D.Impulse);
                            }
                            else
                            {
                                Player.dieSt.rb.AddForce((transform.up * 8 + transform.right * 3), ForceMode2D.Impulse);//толкает вправо 
                            }
                        }
                        if(Player.dieSt.locationName == "Okean")
                        {
                            Player.dieSt.gameObject.transform.GetChild(2).GetComponent<ParticleSystem>().Play();
                        }
                        // This brace-less if governs the whole if/else below, so no score is added
                        // while ochkistop is true.
                        if (!Player.dieSt.ochkistop)
                        if (Player.dieSt.x == true)
                        {
                            ScorePlus.ScorePlus(2);
                        }
                        else
                        {
                            ScorePlus.ScorePlus(1);
                        }
                        // Fires once: the key flips to "open" the first time the score reaches
                        // 700, and later taps fail the "close" check.
                        if (PlayerPrefs.GetString("The cooler Johnny") == "close" && ScorePlus.scorefl >= 700)
                        {
                            PlayerPrefs.SetString("The cooler Johnny", "open");
                            GameTools.GameT.setNotification("The cooler Johnny");
                        }
                        GameTools.GameT.Score.text = ScorePlus.scorefl.ToString();
                    }
                    else if(Player.dieSt.die == true && ScorePlus.ready == true)
                    {
                        // A missing key reads as 0, which also passes; for example Die = 8 shows
                        // the ad and Die = 5 reloads, and this branch loads no scene after the ad.
                        if((PlayerPrefs.GetInt("Die")) % 4 == 0 && GameTools.GameT.r != 1)
                        {
                            ReklamniyPrikol.reklama.ShowInterstitial();
                        }
                        else
                        {
                            SceneManager.LoadScene("SampleScene");
                        }
                    }
                }
            }
        }

    }
}
