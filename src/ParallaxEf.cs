/*
 * Eases a scenery layer toward a fixed point, made of its own x and z and the y of t taken at
 * Start, while the game runs. It plays lava particles and a sound where objects enter the layer
 * named top_peshera (1), and deactivates the layer when it leaves DieBottom.
 */
using UnityEngine;
using static GameTools;

public class ParallaxEf : MonoBehaviour {

    public float smoothing;
    public Transform t;
    Vector3 vec;

    void Start()
    {
        vec = new Vector3(transform.position.x, t.position.y, transform.position.z);
    }

    void Update()
    {
        if (!Player.dieSt.die && GameT.isStart && GameT.comone && Spawn.sp.animstart)
        {
            // Lerp covers smoothing × deltaTime of the remaining gap each frame, for example 2 ×
            // 0.02 = 4%, so the motion slows near vec.
            transform.position = Vector3.Lerp(transform.position, vec, smoothing * Time.deltaTime);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (gameObject.name == "top_peshera (1)" && Spawn.sp.sc<15 && collision.gameObject.tag!="Player" && collision.gameObject.name != "DiePanelL" && collision.gameObject.name != "DiePanelR" && collision.gameObject.name != "DieBottom" && collision.gameObject.name != "DieTop")
        {
            Debug.Log(Spawn.sp.sc);
            GameT.lava.transform.position = new Vector3(collision.gameObject.transform.position.x, -7.52f,-5);
            GameT.lava.GetComponent<ParticleSystem>().Play();
            GameT.StartAudio(3, null);
            

        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.gameObject.name == "DieBottom" && !Spawn.sp.bgsanim) gameObject.SetActive(false);
    }
}
