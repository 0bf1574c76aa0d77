/*
 * Builds one shop entry at Start from its children: child 1 is the name text, which is also its
 * PlayerPrefs key; child 4 is the price; child 2 is the count or level; child 5 is the button. The
 * tag picks the mode. "Single" shows the owned count, and "Upgrade" prices by level and lights
 * level pips. Any other tag is an ad-reward entry: ReklamniyPrikol advances its watch count, then
 * locks it at 7 with a timestamp stored under name + "m".
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ShopScript : MonoBehaviour
{
    public Text Name;
    public Text Cout;
    public Text Money;
    public int AdsMoney;
    public int AdsCout;

    public int moneybuf;

    public GameObject Lvl;
    public GameObject img;

    void Start()
    {
        Name = transform.GetChild(1).gameObject.GetComponent<Text>();
        Money = transform.GetChild(4).gameObject.GetComponent<Text>();
        moneybuf = int.Parse(Money.text);

        if (gameObject.tag == "Single")
        {
            Cout = transform.GetChild(2).gameObject.GetComponent<Text>();
            Cout.text = "You have: " + PlayerPrefs.GetInt(Name.text);
        }
        else if (gameObject.tag == "Upgrade")
        {
            Lvl = transform.GetChild(2).gameObject;
            // Price is base × level × 2; a base of 50 at level 3 gives 300.
            Money.text = (moneybuf * PlayerPrefs.GetInt(Name.text) * 2).ToString();
            if (PlayerPrefs.GetInt(Name.text) > 1)
            {
                // One pip is lit per level above 1: level 3 lights pips 0 and 1.
                for (int i = 0; i < PlayerPrefs.GetInt(Name.text) - 1; i++)
                {
                    Lvl.transform.GetChild(i).gameObject.SetActive(true);
                }
            }
            // Level 7 is the cap, so the button is disabled, the price reads "max" and img is
            // hidden.
            if (PlayerPrefs.GetInt(Name.text) == 7)
            {
                transform.GetChild(5).GetComponent<Button>().interactable = false;
                Money.text = ("max");
                img.SetActive(false);
            }
        }
        else
        {
            Cout = transform.GetChild(2).gameObject.GetComponent<Text>();
            if (PlayerPrefs.GetInt(Name.text) == 7)
            {
                string[] stamp = PlayerPrefs.GetString(Name.text + "m").Split(':');
                int[] parts = new int[6] { int.Parse(stamp[0]), int.Parse(stamp[1]), int.Parse(stamp[2]), int.Parse(stamp[3]), int.Parse(stamp[4]), int.Parse(stamp[5]) };
                // Only the date part is kept, so the 24 h counts from that day's midnight. A limit
                // reached at 22:00 unlocks from 00:00 the next day.
                DateTime filledOn = new DateTime(parts[0], parts[1], parts[2]);

                if ((DateTime.Now - filledOn).TotalHours >= 24)
                {
                    transform.GetChild(5).GetComponent<Button>().interactable = true;
                    // The unlock resets the watch count to 0 and shows "0/AdsCout".
                    PlayerPrefs.SetInt(Name.text, 0);
                    Cout.text = PlayerPrefs.GetInt(Name.text) + "/" + AdsCout;
                }
                else
                {
                    transform.GetChild(5).GetComponent<Button>().interactable = false;
                    Cout.text = "Go back tomorrow";
                }
            }
            else
            {
                Cout.text = PlayerPrefs.GetInt(Name.text) + "/" + AdsCout;
            }
        }
    }
}
