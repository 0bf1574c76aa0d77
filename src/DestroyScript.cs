/*
 * Clears scrolled-off scenery through trigger contact with the DieBottom, DiePanelL and DiePanelR
 * colliders, and does nothing while Spawn's bgsanim is set. A background (tagged BG, not Cave)
 * entering DieBottom sets Spawn.bgend.
 */
using UnityEngine;

public class DestroyScript : MonoBehaviour
{
    int exits;
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {      
        if (gameObject.tag == "BG" && gameObject.name != "Cave" && collision.gameObject.name == "DieBottom" && !Spawn.sp.bgsanim)
        {
            Spawn.sp.bgend = true;
            Debug.Log(gameObject.name);
        }
       
    }
    private void OnTriggerExit2D(Collider2D collision)
    {     
        if (collision.gameObject.name == "DieBottom" && !Spawn.sp.bgsanim)
        {
            Destroy(gameObject);
        }
        if(gameObject.name == "89" && collision.gameObject.name == "DiePanelL" && !Spawn.sp.bgsanim || collision.gameObject.name == "DiePanelR" && !Spawn.sp.bgsanim)
        {
            exits++;
            if(exits > 1)
            {
                Destroy(gameObject);
            }
        }
        // Destroy above is deferred, so a background leaving DieBottom still reaches this step,
        // which resets Spawn.bgIndex to -1 and deactivates it.
        if (gameObject.tag == "BG" && collision.gameObject.name == "DieBottom" && !Spawn.sp.bgsanim)
        {
            Spawn.sp.bgIndex = -1;
            gameObject.SetActive(false);
        }
    }
}
