/*
 * Hides a bonus button whose stored count, keyed by its object name, is below one (Shield also for
 * Dundee), and labels it with that count.
 */
using UnityEngine;
using UnityEngine.UI;
public class BonusUse : MonoBehaviour
{
    void Start()
    {
        if(PlayerPrefs.GetInt(gameObject.name) < 1 || (gameObject.name == "Shield" && GameTools.GameT.persnamebuf == "Dundee"))
        {
            gameObject.SetActive(false);
        }
        gameObject.transform.GetChild(0).GetComponent<Text>().text = PlayerPrefs.GetInt(gameObject.name).ToString();
    }

}
