/*
 * Keeps a single background-music object alive across scene loads and plays it; any extra copy
 * destroys itself.
 */
using UnityEngine;

public class BGSound : MonoBehaviour
{
    
    public static bool first = true; 
    void Start()
    {
        // The count includes this object, so a result of 1 means no other music object exists yet.
        if (GameObject.FindGameObjectsWithTag("Audio").Length == 1)
        {
            DontDestroyOnLoad(gameObject);
            first = false;
        }
        else
        {
            Destroy(gameObject);
        }
        this.gameObject.GetComponent<AudioSource>().Play();
    }

}
