/*
 * Moves a boss in from just beyond the right screen edge to a hover point and keeps its attack
 * object active there. When piu reaches PiuPiu or the player dies, the boss flies back out and
 * destroys itself. piu is public and is not advanced in this class. Start creates the attack as a
 * child, hides it, and switches the player's audio to clips[5].
 */
using UnityEngine;

public class BossVF : MonoBehaviour
{
    public GameObject fire; //Атака Босса
    private GameObject attack; //Атака Босса
    /// <summary>
    /// Static handle to the running boss, assigned in Start for other scripts.
    /// </summary>
    public static BossVF bvf;
    private MobFire mf;
    private Transform position;
    private Vector3 startPos; //Позиция В сцене
    private Vector3 hoverPos; //Точка, к которой подлетает Босс
    public int PiuPiu;// Кол-во выстрелов
    public int piu;//кол-во выстрелов, использованных
    public AudioSource audioSource;
    void Start()
    {
        piu = 0;
        attack = Instantiate(fire, gameObject.transform);// Создаем копию атаки Босса
        audioSource = GetComponent<AudioSource>();
        bvf = GetComponent<BossVF>();
        mf = attack.GetComponent<MobFire>();
        // mf must be assigned before this call, because Back resets mf.i.
        Back(attack);// Скрываем и возвращем атаку Босса в исходную позицию
        position = GetComponent<Transform>(); //Получаем трансформ Босса
        // aspect × orthographicSize is half the view width. For example, aspect 0.5 and size 10
        // put the boss at x = 5.8, off screen, with y = 7.
        startPos = new Vector3(Camera.main.aspect * Camera.main.orthographicSize + 0.8f, Camera.main.orthographicSize - 3f, -4.42f); // Позиция в сцене
        position.position = startPos;
        // The hover point is 1.9 units left of the start, so 3.9 in the example above. It keeps
        // the y the boss had when spawned.
        hoverPos = new Vector3((Camera.main.aspect * Camera.main.orthographicSize + 0.8f)-1.9f, transform.position.y, -4.42f);
        Debug.Log(hoverPos.x);
        Player.dieSt.gameObject.GetComponent<AudioSource>().clip = GameTools.GameT.clips[5];
        GameTools.GameT.StartAudio(-1, Player.dieSt.gameObject.GetComponent<AudioSource>());
    }

    // Update is called once per frame
    void Update()
    {
        if (piu < PiuPiu && !Player.dieSt.die)//Проверка выстрелов
        {
            // Lerp with a deltaTime factor only eases toward hoverPos and never lands exactly, so
            // the approach ends once x is within 0.2 of hoverPos.x.
            if (!GameTools.GameT.myApproximation(transform.position.x, hoverPos.x, 0.2f))// Подлетаем к точке, а потом начинаем стрелять
            {
                transform.position = Vector3.Lerp(transform.position, hoverPos, 1f * Time.deltaTime);
            }
            else
            {
                // PingPong bobs the boss's y between 2 and 2.2, overriding hoverPos's height.
                // Atack is re-applied every frame while hovering.
                transform.position = new Vector3(transform.position.x, Mathf.PingPong(Time.time/2, 0.2f) + 2, transform.position.z);// Летаем туда-сюда
                Atack(attack);
            }
        }
        else //Отлетаем и исчезаем
        {
            // Pinning piu to PiuPiu keeps the boss leaving once retreat has begun, even if a
            // player death started it.
            piu = PiuPiu;
            if (!GameTools.GameT.myApproximation(transform.position.x, startPos.x, 0.01f))
            {
                transform.position = Vector3.Lerp(transform.position, startPos, 1f * Time.deltaTime);
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Public reset for the attack: clears mf.i, hides it and moves it back onto the boss.
    /// </summary>
    public void Back(GameObject fire)
    {
        mf.i = 0;
        fire.SetActive(false); // Скрываем атаку 
        fire.transform.position = gameObject.transform.position; //возвращем атаку в исходную позицию
    }

    private void Atack(GameObject fire)
    {
        fire.SetActive(true);
        mf.atack = true;
    }
}
