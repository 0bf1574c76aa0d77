/*
 * Drives one boss projectile. Once atack is true, the first frame takes the player's position,
 * pushes it far out to make a target, plays a sound, reparents the object under GameT.ShtukiBuffer
 * and increments BossVF.bvf.piu. Later frames move the projectile toward that target, and
 * BossVF.bvf.Back receives it when it arrives or leaves a boundary collider.
 */
using UnityEngine;
using static GameTools;

public class MobFire : MonoBehaviour {

    /// <summary>
    /// Update does nothing until this is true, and Start clears it.
    /// </summary>
    public bool atack;
    /// <summary>
    /// Shot phase: 0 picks the target during a single frame, and 1 moves toward it. Update never
    /// sets it back to 0.
    /// </summary>
    public int i;
    Vector3 targetPos;

    private float x, y;
    private bool odinakznak;


    void Start () {
        odinakznak = false;
        atack = false;
    }
	
	void Update () {
        if (atack) {
            if (i == 0) {
                x = Player.dieSt.gameObject.transform.position.x;
                y = Player.dieSt.gameObject.transform.position.y;
                // Same-sign case: a player at (2, 3) becomes (-2, -3) and then (-20, -30), so the
                // target always lies in the negative quadrant.
                if(x>0 && y > 0 || (x < 0 && y < 0))
                {
                    Debug.Log("Знаки равны" + x + " x | y " + y);
                    if (x>0)
                    {
                        x = -x;
                        y = -y;
                    }
                    x *= 10;
                    y *= 10;
                    odinakznak = true;
                }
                else
                {
                    Debug.Log("else\n" + x + " | " + y);
                    // Mixed signs: only one coordinate is scaled, so (-2, 3) gives (-20, 3) and
                    // (2, -3) gives (2, -30).
                    if (x < 0)
                    {
                        x = x * 10;
                    } else
                    {
                        y = y * 10;
                    }
                }

                // When myApproximation(0,1) holds for x, the target gets a second tenfold push
                // that follows the same sign rules.
                if (GameT.myApproximation(x, 0, 1))
                {
                    if (odinakznak)
                    {
                        x = x * 10;
                        y = y * 10;
                    }
                    else if(x<0) {
                        x = x * 10;
                    }
                    else
                    {
                        y = y * 10;
                    }
                }
                if (GameT.myApproximation(y, 0, 1) && odinakznak)
                {
                    x = x * 10;
                    y = y * 10;
                }
                   
                targetPos = new Vector3(x, y, -4.4f);
                GameT.StartAudio(-1, BossVF.bvf.audioSource);
                transform.SetParent(GameT.ShtukiBuffer);
                BossVF.bvf.piu++;
                i++;
            }
            else
            if (i == 1) {
                // Moves at 3 units per second. Because of the && test, the projectile goes back as
                // soon as either coordinate matches exactly.
                if (transform.position.x != targetPos.x && transform.position.y != targetPos.y) transform.position= Vector3.MoveTowards(transform.position, targetPos, 3f * Time.deltaTime);
                else BossVF.bvf.Back(gameObject);
            }
        }
        
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // Leaving any of the four boundary colliders returns the projectile early through Back.
        if (collision.gameObject.name == "DiePanelL" || collision.gameObject.name == "DiePanelR" || collision.gameObject.name == "DieBottom" || collision.gameObject.name == "DieTop") BossVF.bvf.Back(gameObject);
    }
}
