/*
 * Drives a run's progression from the score: ScoreIE adds one to sc each second, and Update
 * compares sc with thresholds to step through stages. Each stage tightens spawn intervals, starts
 * or stops a hazard coroutine, or scrolls BgCollection down to the next background while
 * crossfading music. All spawners parent their prefabs under GameTools.GameT.ShtukiBuffer and loop
 * while ScorePlus.isStart holds. The stage reached is saved as the "LastGame" PlayerPrefs index,
 * which BGSStart reads at launch, and BGSAnim later scrolls back up to the first background.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawn : MonoBehaviour
{
    /// <summary>
    /// Bg2 is indexed by stage 0, 1 and 2, the same index used for "LastGame" and for the music
    /// clips in GameTools.GameT.foni.
    /// </summary>
    public GameObject[] Bg2, BonusPrefs;
    public GameObject demon, BgCollection;
    public GameTools ScorePlus;
    public GameObject CoinsPref;
    public GameObject[] PesheraLov, OkeanLov, SkyLov;

    public Transform BgBuffer;

    /// <summary>
    /// Static handle to this component, assigned in Start; TopPeshera reads bgIndex through it.
    /// </summary>
    public static Spawn sp;
    GameObject str, bgset, shipi;
    /// <summary>
    /// Seconds of play, incremented by ScoreIE and compared with the stage thresholds in Update and
    /// RelSt.
    /// </summary>
    public int sc;
    /// <summary>
    /// stage is the stage reached: each Update branch needs its exact value and increments it, so
    /// each branch runs once. musicFades marks the music fades done during the return scroll: 1
    /// after the sky to ocean fade, 2 after the ocean to cave one.
    /// </summary>
    int stage, musicFades;
    /// <summary>
    /// Three pairs of x positions mirrored about the screen centre, inset 0.83, 1.88 and 1.58 from
    /// the camera half width; top-falling hazards pick one at random.
    /// </summary>
    float[] lanes;
    /// <summary>
    /// Two x positions beyond the sides, used by SkySpawn for hazards launched from the left or
    /// right.
    /// </summary>
    float[] sides;
    int randIndex, randIndex2;
    /// <summary>
    /// Index of the background being left during a transition; -1 means none, and the downward
    /// scroll in Update runs only while it is not -1.
    /// </summary>
    public int bgIndex;

    /// <summary>
    /// Random wait range in seconds between hazard spawns; coroutines read it on every loop, so a
    /// stage change applies at their next wait.
    /// </summary>
    float spawntmin, spawntmax;
    /// <summary>
    /// k gates RelSt; etap selects the tint of Bg2[1]: 1 darkens, 2 restores, 0 leaves it.
    /// </summary>
    int k, etap;

    public bool bgend, animstart, bgsanim;
    /// <summary>
    /// Handles kept so stage changes, Rain and RainEnd can stop the matching coroutine.
    /// </summary>
    Coroutine shipiki, skali, coins, coinsr, okean;
    /// <summary>
    /// Which sharkTargetX entry OkeanSpawn picked for its last shark: 0 spawns at x 4.65, 1 at x
    /// -4.65.
    /// </summary>
    public int SharkPos;

    private void Start()
    {
        // Restores background, position and music from the saved stage before the fields below are
        // reset.
        BGSStart();
        bgsanim = false;
        bgend = false;
        animstart = true;
        bgIndex = -1;
        sp = GetComponent<Spawn>();
        lanes = new float[] {
            (-DiePanel.camh.camHalfWidth +0.83f), (DiePanel.camh.camHalfWidth -0.83f),
            (-DiePanel.camh.camHalfWidth +1.88f), (DiePanel.camh.camHalfWidth -1.88f),
            (-DiePanel.camh.camHalfWidth +1.58f), (DiePanel.camh.camHalfWidth -1.58f) };
        sides = new float[]{ -6.48f, 6.48f };
        sc = 0;
        etap = 0;
    }
    void Update()
    {
        // Each branch checks both a score threshold and the exact value of stage, so stages are
        // entered in order, at most one per frame. For example, after about six seconds ScoreIE
        // brings sc to 6, which opens the second branch once stage is 1.
        if (stage == 0 && ScorePlus.isStart && ScorePlus.comone)
        {
            // A new run starts from the first background on the next launch.
            PlayerPrefs.SetInt("LastGame", 0);
            coins = StartCoroutine(CoinsSpawn());
            StartCoroutine(ScoreIE());
            stage++;
            Debug.Log("First level");
        }
        else if (sc > 5 && stage == 1 && ScorePlus.isStart && ScorePlus.comone)
        {
            spawntmin = 4f; spawntmax = 8f;
            StartCoroutine(BonusEl());
            skali = StartCoroutine(PesherniyeSpawn());
            stage++;
            Debug.Log("Second level");
        }
        else if (sc > 15 && stage == 2 && ScorePlus.isStart && ScorePlus.comone)
        {
            spawntmin = 4f; spawntmax = 6f;
            Instantiate(demon);
            stage++;
            Debug.Log("Tretiy level");
        }
        else if (sc > 35 && stage == 3 && ScorePlus.isStart && ScorePlus.comone)
        {
            // First transition: Bg2[1] is shown and saved as the start stage, and music fades from
            // foni[0] to foni[1]. The falling-hazard coroutine stops, and the next spawner starts
            // only when bgend is raised.
            bgIndex = 0;
            PlayerPrefs.SetInt("LastGame", bgIndex + 1);
            Bg2[bgIndex + 1].SetActive(true);
            Bg2[bgIndex + 1].transform.GetChild(3).gameObject.SetActive(true);
            GameTools.GameT.PerehodAudio(GameTools.GameT.foni[bgIndex], GameTools.GameT.foni[bgIndex + 1], 0.5f);
            StopCoroutine(skali);
            stage++;
            Debug.Log("Chetvertiy level");
        }
        else if (sc > 50 && stage == 4 && ScorePlus.isStart && ScorePlus.comone)
        {
            // Setting etap makes the tint branch at the end of Update darken Bg2[1].
            spawntmin = 3f; spawntmax = 5f;
            etap = 1;
            stage++;
        }
        else if (sc > 140 && stage == 5 && ScorePlus.isStart && ScorePlus.comone)
        {
            spawntmin = 2f; spawntmax = 4f;
            etap = 2;
            stage++;
        }
        else if (sc > 150 && stage == 6 && ScorePlus.isStart && ScorePlus.comone)
        {
            // Second transition: the tint stops, OkeanSpawn stops, Bg2[2] appears and music moves
            // from foni[1] to foni[2].
            etap = 0;
            StopCoroutine(okean);
            bgIndex = 1;
            PlayerPrefs.SetInt("LastGame", bgIndex + 1);
            Bg2[bgIndex + 1].SetActive(true);
            GameTools.GameT.PerehodAudio(GameTools.GameT.foni[bgIndex], GameTools.GameT.foni[bgIndex + 1], 0.5f);
            spawntmin = 1f; spawntmax = 2.5f;
            stage++;
            Debug.Log("Pyatiy level");
        }
        else if (sc > 290 && stage == 7 && ScorePlus.isStart && ScorePlus.comone)
        {
            spawntmin = 1f; spawntmax = 2f;
            stage++;
            Debug.Log("Pyatiy level");
        }
        else if (sc > 490 && stage == 8 && ScorePlus.isStart && ScorePlus.comone)
        {
            stage++;
            Debug.Log("Pyatiy level");
        }
        // Each frame, Lerp toward a point 12 units below the current one moves by 12 times the
        // factor. BgCollection therefore falls at 0.72 units per second and Bg2[0] at 0.24,
        // whatever the frame rate. The scroll pauses while the player is dead.
        if (bgIndex != -1 && !Player.dieSt.die && GameTools.GameT.isStart && GameTools.GameT.comone)
        {
            animstart = false;
            if (bgIndex == 0)
            {
                // Reparenting under BgBuffer lets the old background move at its own slower rate.
                Bg2[bgIndex].transform.SetParent(BgBuffer);
                Bg2[bgIndex].transform.position = Vector3.Lerp(Bg2[bgIndex].transform.position,new Vector3(Bg2[bgIndex].transform.position.x, Bg2[bgIndex].transform.position.y + -12f), 0.02f * Time.deltaTime);
            }
            // When bgend is raised, StartCor starts the new stage's spawner, the old background is
            // hidden, and bgIndex returns to -1, ending the scroll.
            if (bgend)
            {
                StartCor(bgIndex + 1);
                animstart = true;
                Bg2[bgIndex].SetActive(false);
                bgend = false;
                bgIndex = -1;
            }
            Debug.Log("animstart: "+animstart);
            Debug.Log("bgend: "+bgend);

            BgCollection.transform.position = Vector3.Lerp(BgCollection.transform.position,new Vector3(BgCollection.transform.position.x, BgCollection.transform.position.y + -12f), 0.06f * Time.deltaTime);
        }
        // The return scroll started by BGSAnim eases BgCollection toward y 0.1, covering the
        // fraction Time.deltaTime of the remaining distance each frame.
        if(bgsanim == true)
        {
            if (GameTools.GameT.myApproximation(BgCollection.transform.position.y, 0.1f, 0.1f) == false)
            {
                BgCollection.transform.position = Vector3.Lerp(BgCollection.transform.position, new Vector3(0, 0.1f, 0), 1f * Time.deltaTime);
                // Starting from y -25.56 (saved stage 2), entering the band above -25.56 fades
                // foni[2] to foni[1] and sets musicFades to 1. Passing -12.78 then fades foni[1] to
                // foni[0]. Starting from -12.78 (stage 1), only the foni[1] to foni[0] branch
                // applies.
                if (BgCollection.transform.position.y > -25.56f && BgCollection.transform.position.y < -12.78f && musicFades == 0)
                {
                    GameTools.GameT.PerehodAudio(GameTools.GameT.foni[2], GameTools.GameT.foni[1], 0.1f);
                    musicFades = musicFades + 1;
                }
                else if (BgCollection.transform.position.y > -12.78f)
                {
                    if (BgCollection.transform.position.y < 0f)
                    {
                        if (musicFades == 0 || musicFades == 1)
                        {
                            GameTools.GameT.PerehodAudio(GameTools.GameT.foni[1], GameTools.GameT.foni[0], 0.1f);
                            musicFades = 2;
                        }
                    }
                }
            }
            else
            {
                // Once y is within 0.1 of the target, the passed backgrounds are hidden and
                // GameT.ready is set again.
                BGSEnd();
                GameTools.GameT.ready = true;
                bgsanim = false;
            }
        }
        // Slow exponential blend of Bg2[1] toward grey 200/255 when etap is 1, or back to white
        // when it is 2.
        if (etap != 0)
        {
            if (etap == 1)
            {
                Bg2[etap].GetComponent<SpriteRenderer>().color = Color.Lerp(Bg2[1].GetComponent<SpriteRenderer>().color, new Color(200f / 255f, 200f / 255f, 200f / 255f, 1), 0.05f * Time.deltaTime);
            }
            else
            {
                Bg2[1].GetComponent<SpriteRenderer>().color = Color.Lerp(Bg2[1].GetComponent<SpriteRenderer>().color,Color.white, 0.05f * Time.deltaTime);
            }
        }
    }
    /// <summary>
    /// Id 1 starts OkeanSpawn and id 2 starts SkySpawn; other values start nothing.
    /// </summary>
    void StartCor(int id)//Запуск корутин для задников
    {
        switch (id) {
            case 1:
                okean = StartCoroutine(OkeanSpawn());
                break;
            case 2:
                shipiki = StartCoroutine(SkySpawn());
                break;
        }
    }
    /// <summary>
    /// Offsets BgCollection by -12.78 per stage, so stage 2 gives y -25.56; music starts on the
    /// matching foni clip.
    /// </summary>
    void BGSStart()//Инциализирует спрайты в сцене
    {
        Bg2[PlayerPrefs.GetInt("LastGame")].SetActive(true);
        BgCollection.transform.position = new Vector3(0, -12.78f * PlayerPrefs.GetInt("LastGame"), 0);
        GameTools.GameT.StartAudio(-1, GameTools.GameT.foni[PlayerPrefs.GetInt("LastGame")]);
    }
    void BGSEnd()//Деактивирует пройденные спрайты задников
    {
        // Hides Bg2[1] up to the saved stage and leaves Bg2[0]; with a saved stage of 0 nothing
        // changes.
        for (int a = 1; a <= PlayerPrefs.GetInt("LastGame"); a++)
        {
            Bg2[a].SetActive(false);
        }
        bgend = false;
    }
    public void BGSAnim()//Запускает изменение спрайтов в нагородах
    {
        // Shows the earlier backgrounds so they are in place as the return scroll passes them;
        // ready stays false until the scroll ends.
        for (int a = 0; a < PlayerPrefs.GetInt("LastGame"); a++)
        {
            Bg2[a].SetActive(true);
        }
        bgsanim = true;
        GameTools.GameT.ready = false;
    }
    public void RelSt() //Запускает корутины события
    {
        // Runs only while k is 0. Every coroutine on this component stops, then coins and scoring
        // restart and hazards resume according to the score; for example, sc 100 with no
        // transition restarts BonusEl and OkeanSpawn. The bgIndex -1 checks leave stage spawners
        // to StartCor while a transition is running.
        if (k == 0)
        {
            StopAllCoroutines();
            coins = StartCoroutine(CoinsSpawn());
            StartCoroutine(ScoreIE());
            if (sc > 5)
            {
                StartCoroutine(BonusEl());
                if (sc < 35 && stage > 1)
                {
                    skali = StartCoroutine(PesherniyeSpawn());
                }
                if (sc > 35 && sc < 150 && bgIndex == -1)
                {
                    okean = StartCoroutine(OkeanSpawn());
                }
            }
            if (sc > 150 && bgIndex == -1)
            {
                shipiki = StartCoroutine(SkySpawn());
            }
        }
    }
    public void Rain()
    {
        // Swaps steady coin spawning for the faster coin rain; RainEnd swaps back and clears
        // Player.dieSt.rain.
        StopCoroutine(coins);
        coinsr = StartCoroutine(CoinsRSpawn());
    }
    public void RainEnd()
    {
        Player.dieSt.rain = false;
        StopCoroutine(coinsr);
        coins = StartCoroutine(CoinsSpawn());
    }
    IEnumerator BonusEl()//Прикол на пластинке
    {
        while (ScorePlus.isStart)
        {
            // One random bonus every 15 to 30 seconds, at a random x kept 0.3 inside the camera
            // edges and at y 6.
            int RandomNumber = UnityEngine.Random.Range(0, BonusPrefs.Length);
            var p = Instantiate(BonusPrefs[RandomNumber], new Vector3(UnityEngine.Random.Range(-DiePanel.camh.camHalfWidth + 0.3f, DiePanel.camh.camHalfWidth - 0.3f), 6, -4.4f), Quaternion.identity);
            p.transform.SetParent(GameTools.GameT.ShtukiBuffer);
            yield return new WaitForSeconds(UnityEngine.Random.Range(15f,30f));
        }
    }
    IEnumerator CoinsRSpawn()//Дождь из монет
    {
        while (ScorePlus.isStart)
        {
            // Same placement as CoinsSpawn, but every 0.5 seconds instead of every 5 to 10.
            var p = Instantiate(CoinsPref, new Vector3(UnityEngine.Random.Range(-DiePanel.camh.camHalfWidth + 0.3f, DiePanel.camh.camHalfWidth - 0.3f), 6, -4.4f), Quaternion.identity);
            p.transform.SetParent(GameTools.GameT.ShtukiBuffer);
            Debug.Log(-DiePanel.camh.camHalfWidth +" "+ DiePanel.camh.camHalfWidth);
            yield return new WaitForSeconds(0.5f);
        }
    }
    IEnumerator CoinsSpawn()//Корутина монеток
    {
        while (ScorePlus.isStart)
        {
            var p = Instantiate(CoinsPref, new Vector3(UnityEngine.Random.Range(-DiePanel.camh.camHalfWidth + 0.3f, DiePanel.camh.camHalfWidth - 0.3f), 6, -4.4f), Quaternion.identity);
            p.transform.SetParent(GameTools.GameT.ShtukiBuffer);
            Debug.Log(-DiePanel.camh.camHalfWidth + " " + DiePanel.camh.camHalfWidth);
            yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 10f));
        }
    }
    IEnumerator SkySpawn()//Корутина неба
    {
        while (ScorePlus.isStart)
        {
            int rand = UnityEngine.Random.Range(0, SkyLov.Length);
            GameObject p;
            // Index 2 launches from a side; every other index falls from the top at a lane from
            // lanes. Index 0 keeps its rotation, while the others are turned 90 degrees and play
            // their AudioSource.
            if (rand != 2)
            {
                randIndex = UnityEngine.Random.Range(0, lanes.Length);
                if (rand == 0)
                    p = Instantiate(SkyLov[rand], new Vector3(lanes[randIndex], 7, -4.4f), Quaternion.identity);
                else
                {
                    p = Instantiate(SkyLov[rand], new Vector3(lanes[randIndex], 7, -4.4f), Quaternion.Euler(new Vector3(0, 0, 90)));
                    GameTools.GameT.StartAudio(-1, p.GetComponent<AudioSource>());
                }
            }
            else
            {
                randIndex2 = UnityEngine.Random.Range(0, sides.Length);
                // The tilt makes -transform.up point inward and down: -40 degrees at x 6.48 aims
                // left and down, and 40 degrees at -6.48 aims right and down. The impulse of 7
                // then pushes along that direction.
                if (sides[randIndex2] > 0f)
                {
                    p = Instantiate(SkyLov[rand], new Vector3(sides[randIndex2], UnityEngine.Random.Range(-1f, 7.51f), -4.4f), Quaternion.Euler(new Vector3(0, 0, -40)));
                }
                else
                {
                    p = Instantiate(SkyLov[rand], new Vector3(sides[randIndex2], UnityEngine.Random.Range(-1f, 7.51f), -4.4f), Quaternion.Euler(new Vector3(0, 0, 40)));
                }
                p.GetComponent<Rigidbody2D>().AddForce(-p.transform.up * 7, ForceMode2D.Impulse);
            }
            p.transform.SetParent(GameTools.GameT.ShtukiBuffer);
            yield return new WaitForSeconds(UnityEngine.Random.Range(spawntmin , spawntmax));
        }
    }
    IEnumerator OkeanSpawn()
    {
        float[] sharkTargetX = { -5.87f, 5.87f };
        float x = 4.65f;
        while (ScorePlus.isStart)
        {
            randIndex = UnityEngine.Random.Range(0, lanes.Length);
            int rand = UnityEngine.Random.Range(0, OkeanLov.Length);
            GameObject p;
            if (rand == 0)
            {
                SharkPos = UnityEngine.Random.Range(0, sharkTargetX.Length);
                // Picking the right-hand entry flips x to -4.65, and x is reset after the spawn so
                // the flip never accumulates.
                if (sharkTargetX[SharkPos] > 0f)
                {
                    x = -x;
                }
                p = Instantiate(OkeanLov[rand], new Vector3(x, UnityEngine.Random.Range(-4f, 4f), -4.4f), Quaternion.identity);
                x = 4.65f;
            }
            else
                p = Instantiate(OkeanLov[rand], new Vector3(lanes[randIndex], 7, -4.4f), Quaternion.identity);
            p.transform.SetParent(GameTools.GameT.ShtukiBuffer);
            Debug.Log("Океанские приколы");
            yield return new WaitForSeconds(UnityEngine.Random.Range(spawntmin , spawntmax));
        }
    }
    IEnumerator PesherniyeSpawn()//Корутния примениев пещере
    {
        while (ScorePlus.isStart)
        {
            randIndex = UnityEngine.Random.Range(0, lanes.Length);
            int rand = UnityEngine.Random.Range(0, PesheraLov.Length);
            var p = Instantiate(PesheraLov[rand], new Vector3(lanes[randIndex], 7, -4.4f), Quaternion.identity);
            p.transform.SetParent(GameTools.GameT.ShtukiBuffer);
            // Each falling hazard plays its own AudioSource and shakes the camera with 0.7 and
            // 0.1.
            GameTools.GameT.StartAudio(-1, p.GetComponent<AudioSource>());
            CameraShake.Shake(0.7f, 0.1f);
            yield return new WaitForSeconds(UnityEngine.Random.Range(spawntmin, spawntmax));
        }
    }
    IEnumerator ScoreIE()//Корутина счета
    {
        while (ScorePlus.isStart)
        {
            sc++;
            yield return new WaitForSeconds(1);
        }
    }
}
