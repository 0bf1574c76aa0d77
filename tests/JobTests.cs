/*
 * One short test for each job of the game, played from its start on SampleScene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

/// <summary>
/// Each test starts a game with Play.Start, whose Key=Value arguments set up the state it needs. It
/// then drives the game with Do commands, seen here as taps ("left", "right"), "wait" followed by
/// seconds and "press" followed by a label, and reads game objects, their components and
/// PlayerPrefs.
/// </summary>
public class JobTests
{
    [Fact]
    public void LaunchShowsTheSavedStageAndUnlocksClunky()
    {
        // The Clunky unlock and its notification rest on Die=20, the same setting
        // NotificationsSlideDownAndBackAndShowAgain uses to get a notification at launch.
        // LastGame=1 shows up as Bg2[1] being active and foni[1] playing.
        Play.Start("LastGame=1", "Die=20");
        Assert.Equal(-12.78f, Spawn.sp.BgCollection.transform.position.y, 3);
        Assert.True(Spawn.sp.Bg2[1].activeSelf);
        Assert.True(Gt.foni[1].isPlaying);
        Assert.Equal(0, Player.dieSt.transform.position.x);
        Assert.Equal(-2.9525f, Find("DiePanelL").transform.position.x, 3);
        Assert.Equal(-7.03f, Find("DieBottom").transform.position.y, 3);
        Assert.Equal("open", PlayerPrefs.GetString("Clunky"));
        Assert.Equal("Clunky", Find("Notification text").GetComponent<Text>().text);
    }

    [Fact]
    public void FirstTapStartsTheRunAndScrollsBackToTheCave()
    {
        Play.Start("LastGame=1", "SelPers=Dundee", "Shield=2", "Headstart=1");
        Do("left");
        Assert.True(Gt.isStart);
        Assert.False(Gt.Menu.activeSelf);
        Assert.True(Gt.Score.gameObject.activeSelf);
        Assert.Equal("1", Find("Headstart label").GetComponent<Text>().text);
        // Child 0 of BonusUsePanel is hidden after the first tap, while the stored Headstart and
        // Shield are already applied; the panel itself is only asserted active after the second
        // tap.
        Assert.False(Gt.BonusUsePanel.transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Player.dieSt.shield);
        Do("left");
        Assert.True(Gt.BonusUsePanel.activeSelf);
        // Eleven seconds let BgCollection scroll back to within 0.1 of y 0. By then Gt.ready is
        // set, and foni[0] has taken over from foni[1], the track the LastGame=1 start plays.
        Do("wait 11");
        Assert.InRange(Spawn.sp.BgCollection.transform.position.y, 0, 0.1f);
        Assert.True(Gt.ready);
        Assert.True(Gt.foni[0].isPlaying);
        Assert.False(Gt.foni[1].isPlaying);
    }

    [Fact]
    public void MouseTapsFlapTurnAndScore()
    {
        Play.Start("PRotation=1");
        Do("left", "left");
        Assert.False(Gt.BonusUsePanel.activeSelf);
        Assert.Equal(RigidbodyType2D.Dynamic, Player.dieSt.rb.bodyType);
        Assert.Equal(-3, Player.dieSt.rb.velocity.x);
        // A y of 1 is a half-turn about y: Quaternion.Euler(0, 180, 0) gives half angle 90°, sin
        // 1, cos 0. So the left tap turns the player round along with velocity x -3, and the right
        // tap below brings y back to 0 with velocity x 3.
        Assert.Equal(1, Player.dieSt.transform.rotation.y, 3);
        // locationName is switched to Okean ahead of the right tap, after which the particle
        // system on child 2 must be playing.
        Player.dieSt.locationName = "Okean";
        Do("right");
        Assert.Equal(3, Player.dieSt.rb.velocity.x);
        Assert.Equal(0, Player.dieSt.transform.rotation.y);
        Assert.True(Player.dieSt.transform.GetChild(2).GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("2", Gt.Score.text);
    }

    [Fact]
    public void TouchesFlapAndScoreButNotUnderOchkistop()
    {
        Play.Start("--touch");
        Do("left", "left");
        Assert.Equal(-3, Player.dieSt.rb.velocity.x);
        Do("right");
        Assert.Equal(3, Player.dieSt.rb.velocity.x);
        Assert.Equal("2", Gt.Score.text);
        // With ochkistop set, a further tap leaves the score at "2", while the same kind of tap
        // without it raised the score above.
        Player.dieSt.ochkistop = true;
        Do("left");
        Assert.Equal("2", Gt.Score.text);
    }

    [Fact]
    public void TheRunGoesThroughItsStages()
    {
        Play.Start();
        Do("left", "left");
        Spawn sp = Spawn.sp;
        Assert.Equal("Coin", Gt.ShtukiBuffer.GetChild(0).gameObject.tag);
        // Each stage is reached by writing a value straight into sc and running a couple of
        // frames, not by playing the run out. 6 brings camera movement and a Die-tagged item, 16
        // an active BossVF and 36 the second stage (LastGame 1, Bg2[1], foni[1]). 51 brings a fade
        // on Bg2[1]'s colour and 151 the third stage.
        sp.sc = 6;
        Host.Frames(2);
        Assert.NotEqual(0, Find("Main Camera").transform.position.x);
        Assert.Contains(Children(Gt.ShtukiBuffer), t => t.gameObject.tag == "Die");
        sp.sc = 16;
        Host.Frames(2);
        Assert.Contains(Host.Objects, o => o.GetComponent<BossVF>() != null && o.activeInHierarchy);
        sp.sc = 36;
        Host.Frames(2);
        Assert.Equal(1, PlayerPrefs.GetInt("LastGame"));
        Assert.True(sp.Bg2[1].activeSelf);
        Assert.True(Gt.foni[1].isPlaying);
        // BgCollection is placed by hand rather than scrolled, so five frames are enough to see
        // Bg2[0] switched off and bgIndex set to -1.
        sp.BgCollection.transform.position = new Vector3(0, -13.3f, 0);
        Host.Frames(5);
        Assert.False(sp.Bg2[0].activeSelf);
        Assert.Equal(-1, sp.bgIndex);
        sp.sc = 51;
        Do("wait 0.2");
        Assert.True(sp.Bg2[1].GetComponent<SpriteRenderer>().color.r < 1);
        sp.sc = 151;
        Host.Frames(4);
        Assert.Equal(2, PlayerPrefs.GetInt("LastGame"));
        Assert.True(sp.Bg2[2].activeSelf);
    }

    [Fact]
    public void ACoinIsCountedAndShown()
    {
        Play.Start("Coins=4");
        Do("left", "left");
        // The first child of ShtukiBuffer after the start is a coin, as TheRunGoesThroughItsStages
        // asserts. Moving it onto the player and running one frame collects it: Coins goes from
        // the preset 4 to 5 in PlayerPrefs and on screen, the coin's alpha drops to 0 and its
        // child is shown.
        GameObject coin = Gt.ShtukiBuffer.GetChild(0).gameObject;
        coin.transform.position = Player.dieSt.transform.position;
        Host.Frames(1);
        Assert.Equal(5, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("5", Gt.Coins.text);
        Assert.True(Gt.Coins.gameObject.activeSelf && Gt.Coin.activeSelf);
        Assert.Equal(0, coin.GetComponent<SpriteRenderer>().color.a);
        Assert.True(coin.transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("coin", Gt.GetComponent<AudioSource>().clip.name);
        // The coin counter must hide again within 1.5 seconds.
        Do("wait 1.5");
        Assert.False(Gt.Coins.gameObject.activeSelf);
    }

    [Fact]
    public void BonusesStartTheirEffectsAndBars()
    {
        Play.Start();
        Do("left", "left");
        // Every bonus prefab is dropped at once. One frame later the player has all five flags,
        // and BonusPanel lists its children exactly in the order shield, revers, ochkistop, rain,
        // x.
        foreach (GameObject bonus in Spawn.sp.BonusPrefs)
        {
            Drop(bonus);
        }
        Host.Frames(1);
        Player p = Player.dieSt;
        Assert.True(p.shield && p.revers && p.ochkistop && p.rain && p.x);
        Assert.Equal(new[] { "shield", "revers", "ochkistop", "rain", "x" }, Children(Gt.BonusPanel.transform).Select(t => t.name));
        Do("wait 1");
        Assert.True(Children(Gt.ShtukiBuffer).Count(t => t.name == "Coin") >= 2);
        Image bar = Find("x").GetComponent<Image>();
        // Within a second the x bar has drained below 0.95, and dropping BonusPrefs[4] again
        // refills it above 0.98 within 0.12 s; that ties BonusPrefs[4] to the x bar.
        Assert.True(bar.fillAmount < 0.95f);
        Drop(Spawn.sp.BonusPrefs[4]);
        Do("wait 0.12");
        Assert.True(bar.fillAmount > 0.98f);
        // After twelve flaps, shield, x and rain are all off, and the x entry has left BonusPanel.
        Flap(12);
        Assert.False(p.shield || p.x || p.rain);
        Assert.DoesNotContain(Children(Gt.BonusPanel.transform), t => t.name == "x");
    }

    [Fact]
    public void DeathStopsTheRunAndShowsTheDiePanel()
    {
        Play.Start("BestScore=0");
        Do("left", "left");
        // Without taps the player is dead by 2.2 s, as in
        // ContinueRevivesThePlayerAndResumesTheRun. BonusPrefs[4] is dropped first so the test can
        // see death clear p.x.
        Drop(Spawn.sp.BonusPrefs[4]);
        Do("wait 2.2");
        Player p = Player.dieSt;
        Assert.True(p.die);
        Assert.Equal(RigidbodyType2D.Static, p.rb.bodyType);
        Assert.Equal(1, PlayerPrefs.GetInt("Die"));
        Assert.False(Gt.isStart || p.x);
        Assert.Equal("death", p.GetComponent<AudioSource>().clip.name);
        Assert.True(p.GetComponent<Animation>().isPlaying && p.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        // Starting from BestScore=0, the run's score of 1 becomes the new best and appears in the
        // hashtag text.
        Assert.Equal(1, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal("#StriveUpSc 1", Gt.Hashtag.text);
        Assert.True(Gt.DiePanel.activeSelf);
        Assert.Equal(0, Gt.BonusPanel.transform.childCount);
    }

    [Fact]
    public void ATapAfterDeathLoadsTheSceneAgain()
    {
        Play.Start();
        Do("left", "left", "wait 1.6");
        GameTools before = Gt;
        // A tap 1.6 s into the run does not reload the scene, since Gt stays the same instance. A
        // tap one second later does reload it, leaving scorefl at 0 and Die at 1.
        Do("left");
        Assert.Same(before, Gt);
        Do("wait 1", "left", "wait 0.1");
        Assert.NotSame(before, Gt);
        Assert.Equal(0, Gt.scorefl);
        Assert.Equal(1, PlayerPrefs.GetInt("Die"));
        // FindGameObjectsWithTag here leaves out objects flagged destroyed, so a single result
        // means only one Audio-tagged object is still live after the reload.
        Assert.Single(GameObject.FindGameObjectsWithTag("Audio"));
    }

    [Fact]
    public void ContinueRevivesThePlayerAndResumesTheRun()
    {
        Play.Start();
        // Pressing Continue after death shows Gt.Wait and hides Clicks[0] until the revive half a
        // second later. After that, ShtukiBuffer is empty, and two taps advance sc by exactly one
        // from the value read before them.
        Do("left", "left", "wait 2.2", "press Continue");
        Assert.True(Gt.Wait.activeSelf);
        Assert.False(Gt.Clicks[0].activeSelf);
        Do("wait 0.5");
        Assert.Equal(1, Gt.r);
        Assert.False(Player.dieSt.die || Gt.DiePanel.activeSelf || Gt.Wait.activeSelf);
        Assert.True(Gt.Clicks[0].activeSelf);
        Assert.Equal(0, Gt.ShtukiBuffer.childCount);
        int seconds = Spawn.sp.sc;
        Do("left", "left");
        Assert.Equal("2", Gt.Score.text);
        Assert.Equal(seconds + 1, Spawn.sp.sc);
        Assert.Equal(RigidbodyType2D.Dynamic, Player.dieSt.rb.bodyType);
    }

    [Fact]
    public void ShopAdsCountAndPayAtAdsCout()
    {
        // The shop texts show the preset Coins=10 and Shield=2. Three watches of Small money take
        // the count from 0/3 to the end-of-day text and the coins from 10 to 40.
        Play.Start("Coins=10", "Shield=2");
        Do("press Shop");
        Assert.False(Gt.Clicks[0].activeSelf);
        Assert.Equal("10", Find("Shop coins").GetComponent<Text>().text);
        Assert.Equal("You have: 2", Find("Shield count").GetComponent<Text>().text);
        Assert.Equal("0/3", Find("Small money count").GetComponent<Text>().text);
        Do("press Watch Small money", "wait 0.5");
        Assert.Equal("1/3", Find("Small money count").GetComponent<Text>().text);
        Do("press Watch Small money", "wait 0.5", "press Watch Small money", "wait 0.5");
        Assert.Equal(40, PlayerPrefs.GetInt("Coins"));
        Assert.Equal("40", Find("Shop coins").GetComponent<Text>().text);
        Assert.Equal("Go back tomorrow", Find("Small money count").GetComponent<Text>().text);
        Assert.NotNull(Play.Command("press Watch Small money"));
        Do("press Close");
        Assert.True(Gt.Clicks[0].activeSelf);
    }

    [Fact]
    public void AnAdThatFailsToLoadSaysWhyInWait()
    {
        // With --offline, the wait message after Continue must mention the missing connection.
        // Closing it gives back Clicks[0], and the next tap reloads the scene as a plain tap after
        // death does.
        Play.Start("--offline");
        Do("left", "left", "wait 2.2", "press Continue", "wait 0.3");
        Assert.Contains("No connection", Find("Wait message").GetComponent<Text>().text);
        Do("press Close");
        Assert.False(Gt.Wait.activeSelf);
        Assert.True(Gt.Clicks[0].activeSelf);
        GameTools before = Gt;
        Do("left", "wait 0.1");
        Assert.NotSame(before, Gt);
    }

    [Fact]
    public void TheBossFliesInFiresAndLeaves()
    {
        Play.Start();
        // The demon prefab is instantiated by hand so the boss appears without waiting for its
        // stage. After 3 s it sits between x 1.71 and 1.92 and the player's clip is "boss"; 4 s
        // later piu is above 0, and 10 s after that the boss is gone with the player alive.
        UnityEngine.Object.Instantiate(Spawn.sp.demon);
        Do("wait 3");
        BossVF boss = BossVF.bvf;
        Assert.InRange(boss.transform.position.x, 1.71f, 1.92f);
        Assert.Equal("boss", Player.dieSt.GetComponent<AudioSource>().clip.name);
        Do("wait 4");
        Assert.True(boss.piu > 0);
        Do("wait 10");
        Assert.DoesNotContain(boss.gameObject, Host.Objects);
        Assert.False(Player.dieSt.die);
    }

    [Fact]
    public void AShotKillsThePlayerAndSendsTheBossAway()
    {
        Play.Start();
        UnityEngine.Object.Instantiate(Spawn.sp.demon);
        Do("wait 3");
        // The fireball is put 0.1 to the right of the player so that it hits within the 0.1 s
        // wait; the kill must also leave piu equal to PiuPiu.
        Find("Fireball").transform.position = Player.dieSt.transform.position + new Vector3(0.1f, 0, 0);
        Do("wait 0.1");
        Assert.True(Player.dieSt.die);
        Assert.Equal(BossVF.bvf.PiuPiu, BossVF.bvf.piu);
    }

    [Fact]
    public void TheSharkCrossesFacingItsWay()
    {
        Play.Start("SelPers=Dundee");
        // With SharkPos 1 and a start at x -4.65 level with the player, the shark faces a
        // half-turn about y (rotation y 1) and passes x 0 within 2 s. It is removed within 2 s
        // more without killing the player.
        Spawn.sp.SharkPos = 1;
        GameObject shark = Drop(Spawn.sp.OkeanLov[0]);
        shark.transform.position = new Vector3(-4.65f, Player.dieSt.transform.position.y, -4.4f);
        Do("wait 2");
        Assert.Equal(1, shark.transform.rotation.y, 3);
        Assert.True(shark.transform.position.x > 0);
        Do("wait 2");
        Assert.DoesNotContain(shark, Host.Objects);
        Assert.False(Player.dieSt.die);
    }

    [Fact]
    public void NotificationsSlideDownAndBackAndShowAgain()
    {
        Play.Start("Die=20");
        RectTransform panel = (RectTransform)Gt.NotificationPanel.transform;
        // offsetMin.x is set to 20 first, so the test can show the slide changes only the y
        // offset, both on the way down and after the panel hides.
        panel.offsetMin = new Vector2(20, panel.offsetMin.y);
        Do("wait 2");
        Assert.True(panel.offsetMin.y <= 0);
        Assert.Equal(20, panel.offsetMin.x);
        Do("wait 3.5");
        Assert.False(panel.gameObject.activeSelf);
        Assert.Equal(20, panel.offsetMin.x);
        Do("left", "left");
        // scorefl is preset before the scoring tap so a second notification text appears. The
        // panel hiding once before is asserted first, so this shows it comes back.
        Gt.scorefl = 699;
        Do("right", "wait 1");
        Assert.Equal("The cooler Johnny", Find("Notification text").GetComponent<Text>().text);
        Assert.True(panel.offsetMin.y < 86);
        Do("wait 4");
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void OneMusicObjectStaysAcrossLoads()
    {
        Play.Start();
        // The Music object found before the reload must afterwards be the only Audio-tagged object
        // and still be playing, so it is carried over rather than created again.
        GameObject music = Find("Music");
        Do("left", "left", "wait 2.6", "left", "wait 0.1");
        Assert.Same(music, GameObject.FindGameObjectsWithTag("Audio").Single());
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void SceneryMoves()
    {
        Play.Start();
        Assert.Equal(2.8125f, Find("DieTop").transform.position.x, 3);
        Vector3 cloud = Find("Cloud").transform.position;
        Vector3 layer = Find("top_peshera (1)").transform.position;
        Do("left", "left", "wait 0.5");
        Assert.True(Find("Cloud").transform.position.x < cloud.x);
        Assert.True(Find("top_peshera (1)").transform.position.y > layer.y);
        Assert.InRange(Find("Character").transform.position.y, 1, 1.2f);
        Assert.Equal(2.1f, Find("Shadow").transform.position.x, 3);
        Assert.NotEqual(0, Find("Grass").transform.rotation.z);
        Do("wait 4");
        Assert.False(Find("Wax", true).activeSelf);
        // A PesheraLov rock placed at y -5 sets off the lava particles and the lava clip within
        // 0.2 s, and is removed within another second.
        GameObject rock = Drop(Spawn.sp.PesheraLov[0]);
        rock.transform.position = new Vector3(1, -5, -4.4f);
        Do("wait 0.2");
        Assert.True(Gt.lava.GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal("lava", Gt.GetComponent<AudioSource>().clip.name);
        Do("wait 1");
        Assert.DoesNotContain(rock, Host.Objects);
        Spawn.sp.Bg2[1].SetActive(true);
        // Child 3 of Bg2[1] is turned on by hand and must be switched off again within 0.1 s.
        GameObject top = Spawn.sp.Bg2[1].transform.GetChild(3).gameObject;
        top.SetActive(true);
        Do("wait 0.1");
        Assert.False(top.activeSelf);
        // Shake moves the camera off x 0 at once, and after 0.2 s it must be back at exactly 0.
        CameraShake.Shake(0.1f, 0.2f);
        Assert.NotEqual(0, Find("Main Camera").transform.position.x);
        Do("wait 0.2");
        Assert.Equal(0, Find("Main Camera").transform.position.x);
    }

    [Fact]
    public void AStoredShieldIsSpentFromTheBonusPanel()
    {
        Play.Start("Shield=2");
        // Pressing Shield right after the first tap spends one of the two stored shields: the
        // count drops to 1, the player's child 1 is shown and shield heads BonusPanel.
        Do("left", "press Shield");
        Assert.Equal(1, PlayerPrefs.GetInt("Shield"));
        Assert.True(Player.dieSt.shield);
        Assert.True(Player.dieSt.transform.GetChild(1).gameObject.activeSelf);
        Assert.Equal("shield", Gt.BonusPanel.transform.GetChild(0).name);
    }
}
