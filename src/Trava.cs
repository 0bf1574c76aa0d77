/*
 * Sways the object about z between 0 and lenght degrees; a larger t slows the sway.
 */
using UnityEngine;

public class Trava : MonoBehaviour
{
    public float t, lenght;

    
    void Update()
    {
        transform.rotation = Quaternion.Euler(0, 0, Mathf.PingPong(Time.time / t, lenght));
    }
}
