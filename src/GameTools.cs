/*
 * The game's central object, reached by every script through the static GameT: the run's state
 * (started, ready for taps, score, continued), the scene's shared UI and sound, and the helpers the
 * scripts call: score, UI switches, notifications, sound and music crossfades, bonus bars, the
 * shield, tap zones and the continue after death. Awake gives first-launch values to the saved
 * unlocks and upgrades that the scripts compare, and shows the saved coins in the shop.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameTools : MonoBehaviour
{
    public static GameTools GameT;

    public bool isStart, ready = true, comone;
    /// <summary>
    /// 1 once the run has been continued after a death.
    /// </summary>
    public int r;
    public string persnamebuf;
    public int scorefl;

    public Text Score, Coins, Hashtag;
    public GameObject Coin, BonusUsePanel, BonusPanel, DiePanel, ShopP, Wait, lava;
    /// <summary>
    /// The menu UI, the notification panel, and the tap zones that ClickAc switches.
    /// </summary>
    public GameObject Menu, NotificationPanel;
    public GameObject[] Clicks;
    public Transform ShtukiBuffer;
    public AudioClip[] clips;
    /// <summary>
    /// The music of each stage, indexed like "LastGame".
    /// </summary>
    public AudioSource[] foni;

    void Awake()
    {
        GameT = this;
        persnamebuf = PlayerPrefs.GetString("SelPers");
        foreach (string pers in new[] { "Clunky", "The cooler Johnny" })
        {
            if (!PlayerPrefs.HasKey(pers))
            {
                PlayerPrefs.SetString(pers, "close");
            }
        }
        if (!PlayerPrefs.HasKey("Debuffs Reduction"))
        {
            PlayerPrefs.SetInt("Debuffs Reduction", 1);
        }
        ShopP.transform.GetChild(3).GetComponent<Text>().text = PlayerPrefs.GetInt("Coins").ToString();
    }

    public void ScorePlus(int n)
    {
        scorefl += n;
    }

    public void UIActive(bool menu, bool run)
    {
        Menu.SetActive(menu);
        Score.gameObject.SetActive(run);
    }

    public void setNotification(string name)
    {
        NotificationPanel.transform.GetChild(0).GetComponent<Text>().text = name;
        NotificationPanel.SetActive(true);
        Notification.active = true;
    }

    /// <summary>
    /// Id -1 plays source; another id plays clips[id] on this object's AudioSource.
    /// </summary>
    public void StartAudio(int id, AudioSource source = null)
    {
        if (id != -1)
        {
            source = GetComponent<AudioSource>();
            source.clip = clips[id];
        }
        source.Play();
    }

    public void PerehodAudio(AudioSource from, AudioSource to, float speed)
    {
        StartCoroutine(Perehod(from, to, speed));
    }

    IEnumerator Perehod(AudioSource from, AudioSource to, float speed)
    {
        to.volume = 0;
        to.Play();
        while (from.volume > 0)
        {
            from.volume -= speed * Time.deltaTime;
            to.volume += speed * Time.deltaTime;
            yield return null;
        }
        from.Stop();
    }

    public bool myApproximation(float a, float b, float tolerance)
    {
        return Mathf.Abs(a - b) < tolerance;
    }

    /// <summary>
    /// Adds a countdown bar under BonusPanel; BonusScr picks its rate and end by the name.
    /// </summary>
    public void BonusP(string name)
    {
        GameObject bar = new GameObject(name, typeof(RectTransform));
        bar.transform.SetParent(BonusPanel.transform);
        bar.AddComponent<Image>();
        bar.AddComponent<BonusScr>();
    }

    /// <summary>
    /// Starts the shield; from the bonus-use panel it spends one stored Shield.
    /// </summary>
    public void Shield(bool fromPanel)
    {
        if (fromPanel)
        {
            PlayerPrefs.SetInt("Shield", PlayerPrefs.GetInt("Shield") - 1);
        }
        Player.dieSt.shield = true;
        Player.dieSt.transform.GetChild(1).gameObject.SetActive(true);
        BonusP("shield");
    }

    public void ReadyF(int seconds)
    {
        ready = false;
        Invoke("ReadyOn", seconds);
    }

    void ReadyOn()
    {
        ready = true;
    }

    public void ClickAc(bool on)
    {
        foreach (GameObject zone in Clicks)
        {
            zone.SetActive(on);
        }
    }

    /// <summary>
    /// Continues the run after a death: the player lives again and the next taps restart it.
    /// </summary>
    public void Reload()
    {
        r = 1;
        Player.dieSt.die = false;
        DiePanel.SetActive(false);
        for (int i = 0; i < ShtukiBuffer.childCount; i++)
        {
            Destroy(ShtukiBuffer.GetChild(i).gameObject);
        }
    }
}
