/*
 * Builds the game's one scene, SampleScene, in code, as Unity would load it: the objects, their
 * components and fields, and the buttons' onClick wired as the inspector would. Art is blank. The
 * objects are made in the order their Start must run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Host.Load runs Build with no frame in between, and this engine calls every script's Awake, then
/// Start, in the order the objects were added, so fields set right after an AddComponent are in
/// place before that script's Awake.
/// </summary>
public static class SampleScene
{
    /// <summary>
    /// Builds the scene, with mouse tap zones or, with touch, touch zones.
    /// </summary>
    public static void Build(bool touch)
    {
        // Camera.main finds this object by the MainCamera tag. Its x, y and orthographicSize 5 map
        // screen pixels to a world view 10 units high.
        GameObject camera = Make("Main Camera", null, 0, 0, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = 5;
        camera.AddComponent<CameraShake>();

        GameObject tools = Make("GameTools", null);
        GameTools gt = tools.AddComponent<GameTools>();
        tools.AddComponent<AudioSource>();
        Transform ui = tools.transform;
        gt.Menu = Make("Menu", ui);
        gt.Score = Label("Score", ui, "0", false);
        gt.Coins = Label("Coins", ui, "0", false);
        gt.Coin = Make("Coin", ui, 0, 0, 0, false);

        gt.ShopP = Make("ShopP", ui, 0, 0, 0, false);
        Transform shop = gt.ShopP.transform;
        Make("Shop background", shop);
        Label("Shop title", shop, "Shop");
        Make("Shop coin icon", shop);
        // This label is ShopP's fourth child (background, title, coin icon, coins), the index 3
        // that GameTools.Awake fills with the saved Coins, so these four lines must keep their
        // order.
        Label("Shop coins", shop, "");
        // The listener reads gt.Clicks only when pressed, after the tap zones are assigned below.
        // ClickAc(false) deactivates them, so a click finds no active zone while the shop is open.
        Button(gt.Menu.transform, "Shop", () => { gt.ShopP.SetActive(true); gt.ClickAc(false); });
        Button(shop, "Close", () => { gt.ShopP.SetActive(false); gt.ClickAc(true); });
        ShopItem(shop, "Shield", "50", "Single", null);
        ShopScript upgrade = ShopItem(shop, "Debuffs Reduction", "100", "Upgrade", null);
        // By ShopItem's child order, GetChild(3) is this item's frame.
        upgrade.img = upgrade.transform.GetChild(3).gameObject;
        ShopScript small = ShopItem(shop, "Small money", "0", "Untagged", () => ReklamniyPrikol.reklama.ShowReward(1));
        small.AdsCout = 3;
        small.AdsMoney = 30;
        ShopScript big = ShopItem(shop, "Big money", "0", "Untagged", () => ReklamniyPrikol.reklama.ShowReward(2));
        big.AdsCout = 5;
        big.AdsMoney = 100;

        gt.BonusUsePanel = Make("BonusUsePanel", ui, 0, 0, 0, false);
        // GameTools.Shield(true) lowers the saved Shield count by one and turns on the player's
        // Shield child.
        Button(gt.BonusUsePanel.transform, "Shield", () => gt.Shield(true)).gameObject.AddComponent<BonusUse>();
        Button(gt.BonusUsePanel.transform, "Headstart", null).gameObject.AddComponent<BonusUse>();
        // BonusPanel starts active. GameTools.BonusP adds its countdown bars under it, and
        // Play.Screen prints each child's fill.
        gt.BonusPanel = Make("BonusPanel", ui);

        gt.DiePanel = Make("DiePanel", ui, 0, 0, 0, false);
        Transform die = gt.DiePanel.transform;
        Label("New best", die, "New best!", false);
        gt.Hashtag = Label("Hashtag", die, "", false);
        Label("Share", die, "Share your score", false);
        // Only this label and Continue start active, so they show as soon as DiePanel is
        // activated. The other three stay hidden until something sets them active.
        Label("Tap to restart", die, "Tap to restart");
        Button(die, "Continue", () => ReklamniyPrikol.reklama.ShowReward(0));

        gt.Wait = Make("Wait", ui, 0, 0, 0, false);
        Transform box = Make("Wait box", gt.Wait.transform).transform;
        Label("Wait message", box, "Loading...");
        // This Close button starts hidden. Pressing it hides Wait and turns the tap zones back on.
        Button(box, "Close", () => { gt.Wait.SetActive(false); gt.ClickAc(true); }).gameObject.SetActive(false);

        gt.NotificationPanel = new GameObject("Notification", typeof(RectTransform));
        gt.NotificationPanel.transform.SetParent(ui);
        RectTransform rect = (RectTransform)gt.NotificationPanel.transform;
        rect.offsetMin = new Vector2(0, 86);
        rect.offsetMax = new Vector2(0, 86);
        gt.NotificationPanel.AddComponent<Notification>();
        gt.NotificationPanel.SetActive(false);
        // This must be the panel's first child, because setNotification writes the message into
        // GetChild(0)'s Text.
        Label("Notification text", rect, "");

        gt.ShtukiBuffer = Make("ShtukiBuffer", null).transform;
        gt.lava = Make("lava", null);
        gt.lava.AddComponent<ParticleSystem>();
        // StartAudio(id) plays clips[id], so a clip's index here is its id: 0 is death, 3 lava and
        // 5 boss.
        gt.clips = new AudioClip[6];
        string[] clipNames = { "death", "coin", "unused 2", "lava", "unused 4", "boss" };
        for (int i = 0; i < 6; i++)
        {
            gt.clips[i] = new AudioClip { name = clipNames[i] };
        }
        gt.foni = new AudioSource[3];
        // The stage order Cave, Ocean, Sky is the index that foni shares with the Bg2 backgrounds
        // BuildSpawn makes.
        string[] stages = { "Cave", "Ocean", "Sky" };
        for (int i = 0; i < 3; i++)
        {
            gt.foni[i] = Make(stages[i] + " music", ui).AddComponent<AudioSource>();
            gt.foni[i].clip = new AudioClip { name = stages[i] };
        }

        foreach (string edge in new[] { "DiePanelL", "DiePanelR", "DieTop", "DieBottom" })
        {
            // The two DiePanel walls are tall sides, 0.2 by 20, and DieTop and DieBottom are flat,
            // 12 by 0.2. Each has a Kinematic body, so it counts in contact checks but moves only
            // by its velocity.
            bool side = edge.StartsWith("DiePanel");
            GameObject wall = Thing(edge, null, side ? 0.2f : 12f, side ? 20f : 0.2f, "Die", RigidbodyType2D.Kinematic, 0);
            wall.AddComponent<DiePanel>();
        }

        // This engine adds gravity only to Dynamic bodies, so the Kinematic player keeps its
        // gravity 2 unused here.
        GameObject player = Thing("Player", null, 0.5f, 0.5f, "Player", RigidbodyType2D.Kinematic, 2);
        player.transform.position = new Vector3(0, 0, -4.42f);
        player.AddComponent<Player>();
        player.AddComponent<Animation>();
        player.AddComponent<AudioSource>();
        Make("Death effect", player.transform).AddComponent<ParticleSystem>();
        // This must stay the player's second child, because GameTools.Shield turns on GetChild(1).
        Make("Shield", player.transform, 0, 0, 0, false);
        Make("Wing effect", player.transform).AddComponent<ParticleSystem>();

        // On Play's 1080 by 1920 screen, aspect is 0.5625 and half is 2.8125, half the 5.625 units
        // across the view. A left tap at pixel x 270 maps to world x -1.40625, the centre of the
        // left zone.
        float half = 5 * camera.GetComponent<Camera>().aspect;
        string suffix = touch ? "" : "PC";
        GameObject left = Thing("DetectClicksLeft" + suffix, null, half, 10, "Untagged", null, 0);
        GameObject right = Thing("DetectClicksRight" + suffix, null, half, 10, "Untagged", null, 0);
        // At z -9 the zones are nearer the camera than any other collider, so this engine's
        // Physics2D.Raycast returns a zone first.
        left.transform.position = new Vector3(-half / 2, 0, -9);
        right.transform.position = new Vector3(half / 2, 0, -9);
        gt.Clicks = new[] { left, right };
        if (touch)
        {
            // With touch, the zones get no DetectClicks. Touches reads Input, and because it is in
            // Clicks, ClickAc switches it along with the zones.
            GameObject touches = Make("Touches", null);
            touches.AddComponent<DetectClicksSecondV>().ScorePlus = gt;
            gt.Clicks = new[] { left, right, touches };
        }
        else
        {
            // With the mouse, each zone gets OnMouseDown from Host when a click falls inside its
            // box.
            left.AddComponent<DetectClicks>().ScorePlus = gt;
            right.AddComponent<DetectClicks>().ScorePlus = gt;
        }

        BuildSpawn(gt);

        GameObject ads = Make("ReklamniyPrikol", null);
        ads.AddComponent<ReklamniyPrikol>().sc = new[] { small, big };

        GameObject music = Make("Music", null);
        music.tag = "Audio";
        music.AddComponent<BGSound>();
        music.AddComponent<AudioSource>().clip = new AudioClip { name = "Menu" };

        Make("Cloud", null, 1, 4, 1).AddComponent<Cloud>().smoothing = 0.1f;
        GameObject lavaLayer = Thing("top_peshera (1)", null, 6, 1, "Untagged", null, 0);
        lavaLayer.transform.position = new Vector3(0, -6, 1);
        ParallaxEf parallax = lavaLayer.AddComponent<ParallaxEf>();
        parallax.smoothing = 0.5f;
        parallax.t = Make("Parallax target", null, 0, -5, 1).transform;
        Trava grass = Make("Grass", null, 0, -4, 1).AddComponent<Trava>();
        grass.t = 2;
        grass.lenght = 10;
        GameObject pers = new GameObject("Character", typeof(RectTransform));
        pers.AddComponent<PersPAnim>();
        // AddComponent returns the SpriteRenderer, and its gameObject is the Boulder, so ShadowEf
        // lands on the same object.
        Make("Boulder", null, 2, -3, 1).AddComponent<SpriteRenderer>().gameObject.AddComponent<ShadowEf>();
        GameObject wax = Make("Wax", null);
        wax.AddComponent<VoskB>();
        Make("Wax fill", wax.transform).AddComponent<Image>();
    }

    static void BuildSpawn(GameTools gt)
    {
        GameObject spawnObject = Make("Spawn", null);
        Spawn spawn = spawnObject.AddComponent<Spawn>();
        spawn.ScorePlus = gt;
        spawn.BgCollection = Make("BgCollection", spawnObject.transform);
        spawn.Bg2 = new GameObject[3];
        string[] names = { "Cave", "Okean", "Sky" };
        for (int i = 0; i < 3; i++)
        {
            GameObject bg = Thing(names[i], spawn.BgCollection.transform, 6, 12.78f, "BG", null, 0);
            // The backgrounds are stacked 12.78 apart, their own height: Cave at y 0, Okean at
            // 12.78, Sky at 25.56.
            bg.transform.localPosition = new Vector3(0, 12.78f * i, 0);
            bg.AddComponent<SpriteRenderer>();
            bg.AddComponent<DestroyScript>();
            bg.SetActive(false);
            spawn.Bg2[i] = bg;
        }
        for (int i = 0; i < 4; i++)
        {
            // Since i < 3, only part 3 starts inactive, and that fourth child is the one given
            // TopPeshera below.
            Make("Okean part " + i, spawn.Bg2[1].transform, 0, 0, 0, i < 3);
        }
        spawn.Bg2[1].transform.GetChild(3).gameObject.AddComponent<TopPeshera>();
        spawn.BgBuffer = Make("BgBuffer", spawnObject.transform).transform;

        // Prefabs is inactive, so every template under it is inactive in hierarchy. Host runs none
        // of their scripts, and their colliders and bodies take no part in physics.
        Transform prefabs = Make("Prefabs", spawnObject.transform, 0, 0, 0, false).transform;
        spawn.CoinsPref = Falling("Coin", prefabs, "Coin", 0.2f);
        spawn.CoinsPref.AddComponent<SpriteRenderer>();
        Make("Coin flash", spawn.CoinsPref.transform, 0, 0, 0, false);
        spawn.BonusPrefs = new GameObject[5];
        string[] bonuses = { "Shield", "Revers", "Ochkistop", "Rain", "X" };
        for (int i = 0; i < 5; i++)
        {
            spawn.BonusPrefs[i] = Falling(bonuses[i] + " bonus", prefabs, bonuses[i], 0.2f);
        }
        spawn.PesheraLov = new[] { Falling("Stalactite", prefabs, "Die", 0.5f), Falling("Rock", prefabs, "Die", 0.5f) };
        foreach (GameObject rock in spawn.PesheraLov)
        {
            rock.AddComponent<AudioSource>();
        }
        GameObject shark = Thing("Shark", prefabs, 1.2f, 0.6f, "Die", null, 0);
        shark.AddComponent<Shark>();
        spawn.OkeanLov = new[] { shark, Falling("Jellyfish", prefabs, "Die", 0.3f) };
        // Here a Bird at gravity 0.5 gains 9.81 × 0.5 × 0.02 ≈ 0.098 of downward speed each frame.
        // The Rocket, at 0, moves only by its velocity.
        spawn.SkyLov = new[] { Falling("Bird", prefabs, "Die", 0.5f), Falling("Plane", prefabs, "Die", 0.5f), Falling("Rocket", prefabs, "Die", 0) };
        spawn.SkyLov[0].AddComponent<AudioSource>();
        spawn.SkyLov[1].AddComponent<AudioSource>();

        GameObject fire = Thing("Fireball", prefabs, 0.4f, 0.4f, "Die", RigidbodyType2D.Kinematic, 0);
        fire.AddComponent<MobFire>();
        spawn.demon = Make("Boss", prefabs);
        BossVF boss = spawn.demon.AddComponent<BossVF>();
        boss.fire = fire;
        boss.PiuPiu = 3;
        spawn.demon.AddComponent<AudioSource>();
    }

    static GameObject Make(string name, Transform parent, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.SetParent(parent);
        o.transform.localPosition = new Vector3(x, y, z);
        // SetActive comes last, and a parent's state counts, so anything made later under an
        // inactive object is inactive in hierarchy. With a null parent, localPosition is the world
        // position.
        o.SetActive(active);
        return o;
    }

    static Text Label(string name, Transform parent, string text, bool active = true)
    {
        Text label = Make(name, parent, 0, 0, 0, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Button(Transform parent, string name, Action click)
    {
        Button button = Make(name, parent).AddComponent<Button>();
        if (click != null)
        {
            button.onClick.AddListener(click);
        }
        // The name is both the object's name and its label. Play's press NAME takes the last
        // active match, so when both Close buttons are active it finds the Wait one.
        Label(name + " label", button.transform, name);
        return button;
    }

    /// <summary>
    /// An object with a box collider and, unless body is null, a Rigidbody2D.
    /// </summary>
    static GameObject Thing(string name, Transform parent, float width, float height, string tag, RigidbodyType2D? body, float gravity)
    {
        GameObject o = Make(name, parent);
        o.tag = tag;
        o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        // With a null body, no Rigidbody2D is added and gravity is ignored. Such an object meets
        // only colliders that have a body.
        if (body != null)
        {
            Rigidbody2D rb = o.AddComponent<Rigidbody2D>();
            rb.bodyType = body.Value;
            rb.gravityScale = gravity;
        }
        return o;
    }

    static GameObject Falling(string name, Transform parent, string tag, float gravity)
    {
        GameObject o = Thing(name, parent, 0.5f, 0.5f, tag, RigidbodyType2D.Dynamic, gravity);
        o.AddComponent<DestroyScript>();
        return o;
    }

    /// <summary>
    /// A shop item: 0 icon, 1 name, 2 count (for an upgrade, six level pips), 3 frame, 4 price,
    /// 5 button.
    /// </summary>
    static ShopScript ShopItem(Transform shop, string name, string price, string tag, Action click)
    {
        GameObject item = Make(name + " item", shop);
        item.tag = tag;
        Make(name + " icon", item.transform);
        Label(name + " name", item.transform, name);
        // An upgrade item gets, as child 2, six inactive pips named Level 2 to Level 7: i 0 gives
        // Level 2 and i 5 gives Level 7. Other items get an empty count label there.
        if (tag == "Upgrade")
        {
            GameObject pips = Make(name + " level", item.transform);
            for (int i = 0; i < 6; i++)
            {
                Make("Level " + (i + 2), pips.transform, 0, 0, 0, false);
            }
        }
        else
        {
            Label(name + " count", item.transform, "");
        }
        Make(name + " frame", item.transform);
        Label(name + " price", item.transform, price);
        // Untagged items get a Watch button and the others a Buy button, for example Watch Small
        // money and Buy Shield, which are the names press takes.
        Button(item.transform, (tag == "Untagged" ? "Watch " : "Buy ") + name, click);
        // ShopScript is added last, once all six children exist.
        return item.AddComponent<ShopScript>();
    }
}
