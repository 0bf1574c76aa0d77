/*
 * Runs the countdown bar for one active bonus or debuff, picking its drain rate and its end action
 * by the object's name. A coroutine lowers the Image fill every 0.1 seconds. At zero, it clears
 * the matching flag on Player.dieSt or Spawn.sp and destroys the bar.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class BonusScr : MonoBehaviour
{
    public float fill;
    void Start()
    {
        fill = 1f;
        StartCoroutine(bTime());
    }

    IEnumerator bTime()
    {
        // If the player dies mid-countdown, the bar is destroyed and the coroutine stops with it.
        while (gameObject.GetComponent<Image>().fillAmount != 0)
        {
            if (Player.dieSt.die)
            {
                Destroy(gameObject);
            }
            if(gameObject.name == "rain")
            {
                // At 0.015 per 0.1 s tick, rain lasts about 67 ticks, roughly 6.7 seconds; x and
                // shield at 0.01 last about 10 seconds.
                fill -= 0.015f;
            }
            else if(gameObject.name == "x" || gameObject.name == "shield")
            {
                fill -= 0.01f;
            }
            else
            {
                // The drain scales with the stored "Debuffs Reduction" value: 2 gives 0.01 per
                // tick, and 0 leaves the bar full forever.
                fill -= 0.005f * PlayerPrefs.GetInt("Debuffs Reduction");
            }
            gameObject.GetComponent<Image>().fillAmount = fill;
            // Image clamps fillAmount to 0..1, so a fill that overshoots below zero still reads
            // exactly 0 here.
            if (gameObject.GetComponent<Image>().fillAmount == 0)
            {
                if (gameObject.name == "shield")
                {
                    Player.dieSt.ShieldEnd();
                }
                else if(gameObject.name == "revers")
                {
                    Player.dieSt.revers = false;
                }
                else if(gameObject.name == "ochkistop")
                {
                    Player.dieSt.ochkistop = false;
                }
                else if(gameObject.name == "rain")
                {
                    Spawn.sp.RainEnd();
                    Player.dieSt.rain = false;
                }
                else if (gameObject.name == "x")
                {
                    Player.dieSt.x = false;
                }
                Destroy(gameObject);
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
}
