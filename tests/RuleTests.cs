/*
 * The rules, branches and error paths that the jobs rest on, grouped by the part that holds them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Scene;

public class RuleTests
{
    [Fact]
    public void ScoringDoublesBlocksMirrorsAndUnlocksOnce()
    {
        // A fresh start is followed by two taps to get the player moving; every later step reads
        // the score from the label Gt.Score.
        Play.Start();
        Do("left", "left");
        Player p = Player.dieSt;
        // With p.x set, the next tap takes the score label to "3". With ochkistop set, the tap
        // after that leaves it at "3".
        p.x = true;
        Do("right");
        Assert.Equal("3", Gt.Score.text);
        p.x = false;
        p.ochkistop = true;
        Do("left");
        Assert.Equal("3", Gt.Score.text);
        // Setting revers mirrors the taps. A left tap gives a horizontal velocity of +3 and a
        // right tap gives -3.
        p.revers = true;
        Do("left");
        Assert.Equal(3, p.rb.velocity.x);
        Do("right");
        Assert.Equal(-3, p.rb.velocity.x);
        p.ochkistop = false;
        // From 699, one scoring tap must store "open" for The cooler Johnny and show the
        // notification. The panel is then hidden by hand, so a second tap proves the unlock fires
        // only once.
        Gt.scorefl = 699;
        Do("left");
        Assert.Equal("open", PlayerPrefs.GetString("The cooler Johnny"));
        Assert.True(Gt.NotificationPanel.activeSelf);
        Gt.NotificationPanel.SetActive(false);
        Do("right");
        Assert.False(Gt.NotificationPanel.activeSelf);
    }

    [Fact]
    public void BarsDrainAtTheirRatesAndEndTheirEffects()
    {
        Play.Start();
        Player p = Player.dieSt;
        p.revers = p.x = true;
        // The three bars are added together and checked at total times of 6.5, 7, 10.3 and 20.3
        // seconds. Rain is still on the panel at 6.5 and gone at 7, x ends by 10.3, and revers
        // lasts past that until 20.3.
        Gt.BonusP("rain");
        Gt.BonusP("x");
        Gt.BonusP("revers");
        Do("wait 6.5");
        Assert.NotNull(Find("rain"));
        Do("wait 0.5");
        Assert.DoesNotContain(Children(Gt.BonusPanel.transform), t => t.name == "rain");
        Do("wait 3.3");
        Assert.False(p.x);
        Assert.True(p.revers);
        Do("wait 10");
        Assert.False(p.revers);
        Assert.Equal(0, Gt.BonusPanel.transform.childCount);
    }

    [Fact]
    public void TheCoolerJohnnyIgnoresShieldRainAndX()
    {
        // The stored SelPers value picks the character before the scene starts. Four bonus prefabs
        // are then dropped on the player, and after one frame only revers has taken effect.
        Play.Start("SelPers=The cooler Johnny");
        Do("left", "left");
        Drop(Spawn.sp.BonusPrefs[0]);
        Drop(Spawn.sp.BonusPrefs[3]);
        Drop(Spawn.sp.BonusPrefs[4]);
        Drop(Spawn.sp.BonusPrefs[1]);
        Host.Frames(1);
        Player p = Player.dieSt;
        Assert.False(p.shield || p.rain || p.x);
        Assert.True(p.revers);
    }

    [Fact]
    public void AShieldBouncesOffEachWallAndEnds()
    {
        Play.Start();
        Do("left", "left");
        Player p = Player.dieSt;
        // Each tuple names a wall and the velocity the player must have one frame after touching
        // it with a shield.
        foreach ((string wall, float x, float y) in new[] { ("DiePanelL", 3f, 8f), ("DiePanelR", -3f, 8f), ("DieTop", 0f, -4f), ("DieBottom", 0f, 8f) })
        {
            Gt.Shield(false);
            Vector3 at = Find(wall).transform.position;
            // The side panels keep the wall's x and the top and bottom keep its y, so the player
            // lands exactly on that wall.
            p.transform.position = wall.StartsWith("DiePanel") ? new Vector3(at.x, 0, -4.42f) : new Vector3(0, at.y, -4.42f);
            Host.Frames(1);
            Assert.Equal(x, p.rb.velocity.x, 3);
            Assert.Equal(y, p.rb.velocity.y, 3);
            Assert.False(p.shield || p.die);
            // After each bounce the shield flag and child 1 of the player are off and the player
            // has not died. After all four walls no bonus bar is left.
            Assert.False(p.transform.GetChild(1).gameObject.activeSelf);
        }
        Assert.Equal(0, Gt.BonusPanel.transform.childCount);
    }

    [Fact]
    public void NoNewBestKeepsTheBestAndNoContinueAfterAContinue()
    {
        // With BestScore preset to 10, an early death must keep 10 and leave child 0 of DiePanel
        // hidden.
        Play.Start("BestScore=10");
        Do("left", "left", "wait 2.2");
        Assert.Equal(10, PlayerPrefs.GetInt("BestScore"));
        Assert.False(Gt.DiePanel.transform.GetChild(0).gameObject.activeSelf);
        // The second death comes after a continue. The die panel shows again, and "press Continue"
        // now returns a non-null result, which Do would fail on.
        Do("press Continue", "wait 0.5", "left", "left", "wait 2.2");
        Assert.True(Gt.DiePanel.activeSelf);
        Assert.NotNull(Play.Command("press Continue"));
    }

    [Theory]
    [InlineData(3, true, "")]
    [InlineData(4, false, "")]
    [InlineData(3, false, "--offline")]
    public void EveryFourthDeathOnTouchShowsAnInterstitialFirst(int deaths, bool ad, string offline)
    {
        Play.Start("--touch", "Die=" + deaths, offline);
        Do("left", "left", "wait 2.2");
        // The instance is kept so the reload after the next tap can be spotted by comparing
        // references. It stays the same for one extra frame only when the interstitial is shown
        // (Die=3 online). Die=4 or --offline changes it at once.
        GameTools before = Gt;
        Do("left");
        Host.Frames(1);
        Assert.Equal(ad, before == Gt);
        Host.Frames(1);
        Assert.NotSame(before, Gt);
    }

    [Fact]
    public void AShopAdItemOpensAgainADayLater()
    {
        DateTime d = DateTime.Now.AddDays(-1);
        // Both counts are 7. Small money was stamped a day ago and Big money now, both in the same
        // y:M:d:H:m:s form. Only the first must be reset to "0/3" and be clickable.
        Play.Start("Small money=7", "Big money=7", $"Small moneym={d.Year}:{d.Month}:{d.Day}:{d.Hour}:{d.Minute}:{d.Second}", "Big moneym=" + DateTime.Now.ToString("yyyy:M:d:H:m:s"));
        Do("press Shop");
        Assert.Equal("0/3", Find("Small money count").GetComponent<Text>().text);
        Assert.True(Find("Watch Small money").GetComponent<Button>().interactable);
        Assert.Equal("Go back tomorrow", Find("Big money count").GetComponent<Text>().text);
        Assert.False(Find("Watch Big money").GetComponent<Button>().interactable);
    }

    [Fact]
    public void AnUpgradeCostsByLevelUpToMax()
    {
        // At level 3 the price reads 600, the Level 3 mark is shown and Level 4 is hidden. Find
        // needs its all flag to reach the inactive ones.
        Play.Start("Debuffs Reduction=3");
        Do("press Shop");
        Assert.Equal("600", Find("Debuffs Reduction price").GetComponent<Text>().text);
        Assert.True(Find("Level 3").activeSelf);
        Assert.False(Find("Level 4", true).activeSelf);
        // At level 7 the price reads "max", buying is disabled and the frame is hidden.
        Play.Start("Debuffs Reduction=7");
        Do("press Shop");
        Assert.Equal("max", Find("Debuffs Reduction price").GetComponent<Text>().text);
        Assert.False(Find("Buy Debuffs Reduction").GetComponent<Button>().interactable);
        Assert.False(Find("Debuffs Reduction frame", true).activeSelf);
    }

    [Fact]
    public void StagesComeInOrderAndResumeAfterAContinue()
    {
        Play.Start();
        Do("left", "left");
        // Setting sc to 200 must put a Die-tagged object in ShtukiBuffer within one frame. The
        // boss appears a frame later, and LastGame goes from 0 to 1 one frame after that.
        Spawn.sp.sc = 200;
        Host.Frames(1);
        Assert.Contains(Children(Gt.ShtukiBuffer), t => t.gameObject.tag == "Die");
        Assert.DoesNotContain(Host.Objects, o => o.GetComponent<BossVF>() != null && o.activeInHierarchy);
        Host.Frames(1);
        Assert.Contains(Host.Objects, o => o.GetComponent<BossVF>() != null && o.activeInHierarchy);
        Assert.Equal(0, PlayerPrefs.GetInt("LastGame"));
        Host.Frames(1);
        Assert.Equal(1, PlayerPrefs.GetInt("LastGame"));

        Play.Start();
        Do("left", "left");
        // With sc at 6 the player dies and continues. After two more taps both Die and Coin
        // objects must be in the buffer again.
        Spawn.sp.sc = 6;
        Do("wait 2.2", "press Continue", "wait 0.5");
        Do("left", "left");
        Assert.Contains(Children(Gt.ShtukiBuffer), t => t.gameObject.tag == "Die");
        Assert.Contains(Children(Gt.ShtukiBuffer), t => t.gameObject.tag == "Coin");
    }

    [Theory]
    [InlineData(2, 3, -20, -30)]
    [InlineData(-2, 3, -20, 3)]
    [InlineData(2, -3, 2, -30)]
    [InlineData(0, 3, 0, 300)]
    [InlineData(0.05f, 0.05f, -5, -5)]
    public void AShotAimsByTheSignsOfThePlayersPlace(float x, float y, float targetX, float targetY)
    {
        Play.Start();
        Gt.isStart = true;
        Player.dieSt.transform.position = new Vector3(x, y, -4.42f);
        UnityEngine.Object.Instantiate(Spawn.sp.demon);
        Do("wait 2.2");
        MobFire shot = Find("Fireball", true).GetComponent<MobFire>();
        // The loop waits up to 500 frames for shot.i to leave 0 before the starting point is
        // taken.
        for (int n = 0; shot.i == 0 && n < 500; n++)
        {
            Host.Frames(1);
        }
        Vector3 from = shot.transform.position;
        Host.Frames(10);
        Vector3 moved = shot.transform.position - from, aim = new Vector3(targetX, targetY, -4.4f) - from;
        // The ratio scales the aim vector to the length actually moved. Matching x and y to two
        // places means the shot travels along the line toward the row's target.
        float ratio = (float)Math.Sqrt((moved.x * moved.x + moved.y * moved.y) / (aim.x * aim.x + aim.y * aim.y));
        Assert.Equal(aim.x * ratio, moved.x, 2);
        Assert.Equal(aim.y * ratio, moved.y, 2);
    }

    [Fact]
    public void FirstLaunchValuesAreSetOnceAndSavedOnesKept()
    {
        // The first start writes the defaults. The second start, with saved values, must leave
        // them unchanged.
        Play.Start();
        Assert.Equal("close", PlayerPrefs.GetString("Clunky"));
        Assert.Equal("close", PlayerPrefs.GetString("The cooler Johnny"));
        Assert.Equal(1, PlayerPrefs.GetInt("Debuffs Reduction"));
        Play.Start("Clunky=open", "Debuffs Reduction=4");
        Assert.Equal("open", PlayerPrefs.GetString("Clunky"));
        Assert.Equal(4, PlayerPrefs.GetInt("Debuffs Reduction"));
    }
}
