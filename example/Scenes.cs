/*
 * Builds in code the assets and scene contents, wiring components by setting their fields by name.
 * Register hands MakeAssets to the engine and registers three builders: Loading (0), Game (1) and
 * Musical (2). Game and Musical share BuildPlay, which adds the shops, the merge shop, the ad
 * buttons and the offline, daily and tutorial panels only for Game. It adds the Koreographer
 * track, the music controls and the three-plane map only for Musical. MakeAssets fills Resources
 * under the paths the shops and the Musical knife load, and leaves prefabs in static fields that
 * BuildPlay and Shop read. Inside BuildPlay, order matters where one part looks up another.
 */
using System.Collections.Generic;
using SonicBloom.Koreo;
using SonicBloom.Koreo.Demos;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What Unity's scene files, prefabs and Inspector would hold, built in code: the assets in
/// Resources and the three scenes. Art and sound are blank named placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The merge shop's hole and sale-tile counts, both numbered from 1: Hole_item (1) to (6) and
    /// Knife 1 to 6.
    /// </summary>
    public const int HoleCount = 6;
    public const int SaleCount = 6;

    /// <summary>
    /// Prefabs made by MakeAssets for the play scenes' generator, shops and level aims; they are
    /// null until MakeAssets has run.
    /// </summary>
    static GameObject desk, metal, finish, shopItem, aimHolder;

    /// <summary>
    /// Fills Resources and registers the scenes with the engine.
    /// </summary>
    public static void Register()
    {
        // Assets are handed over before any scene is registered. Game and Musical differ only in
        // the flag BuildPlay receives.
        Engine.Build(MakeAssets);
        Engine.RegisterScene(0, "Loading", BuildLoading);
        Engine.RegisterScene(1, "Game", () => BuildPlay(false));
        Engine.RegisterScene(2, "Musical", () => BuildPlay(true));
    }

    // ---------- building blocks ----------

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
            // A child starts on its parent's origin; callers move it afterwards through
            // localPosition.
            go.transform.localPosition = Vector3.zero;
        }
        // An object made inactive keeps the children added later hidden too, as with HUD and
        // FirstPlayPan, until something activates it.
        go.SetActive(active);
        return go;
    }

    // Adds a component and sets its fields by name, as the Inspector does.
    static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        var component = go.AddComponent<T>();
        // Fields come in name/value pairs: Add<Knife>(model, "whole", whole, "broken", broken)
        // sets whole and then broken. An odd count runs past the array, and a name that is not a
        // string fails the cast.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Engine.SetField(component, (string)fields[i], fields[i + 1]);
        }
        return component;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var label = Add<Text>(Make(name, parent));
        label.text = text;
        return label;
    }

    static Image Picture(string name, GameObject parent, string sprite = null)
    {
        var image = Add<Image>(Make(name, parent));
        // The sprite is blank and carries only the name, which Host's show command prints.
        if (sprite != null) image.sprite = new Sprite { name = sprite };
        return image;
    }

    static Button Click(string name, GameObject parent, UnityAction onClick, bool sound = true)
    {
        var go = Make(name, parent);
        var button = Add<Button>(go);
        // With a null onClick the button gets no listener here; several such buttons are handed to
        // components as fields instead.
        if (onClick != null) button.onClick.AddListener(onClick);
        if (sound) Add<ButtonHelper>(go);
        return button;
    }

    static Toggle Switch(string name, GameObject parent)
    {
        return Add<Toggle>(Make(name, parent));
    }

    static Collider Box(GameObject go, Vector3 size, Vector3 center = default)
    {
        var box = go.AddComponent<Collider>();
        box.size = size;
        box.center = center;
        return box;
    }

    static Animator Anim(GameObject go)
    {
        return go.AddComponent<Animator>();
    }

    // ---------- assets ----------

    static readonly (string name, bool unlocked, float distance)[] foods =
    {
        ("Apple", true, 2.5f), ("Meat", true, 3f), ("Orange", false, 2.5f), ("Melon", false, 3.5f)
    };

    static void MakeAssets()
    {
        foreach (var food in foods)
        {
            // Each food becomes a SliceableData stored as "Food/<name>", the prefix the Food shop
            // receives as itemsAdrese. Apple and Meat are the preunlocked ones.
            var data = ScriptableObject.CreateInstance<SliceableData>();
            data.name = food.name;
            data.colorA = Color.red;
            data.colorB = Color.white;
            data.distance = food.distance;
            Engine.SetField(data, "icon", new Sprite { name = food.name });
            Engine.SetField(data, "isPreunlocked", food.unlocked);
            Engine.SetField(data, "skinPrefab", FoodPrefab(food.name, data));
            Resources.Add("Food/" + food.name, data);
        }

        // Knife models 1 to 36, each with an active Whole and an inactive Broken child. Only Knife
        // 1 is preunlocked, and "Knife/Knife n" is also the path the Musical scene loads from the
        // CurSelect pref.
        for (int n = 1; n <= 36; n++)
        {
            var model = Make("Knife " + n);
            var whole = Make("Whole", model);
            var broken = Make("Broken", model, false);
            Add<Knife>(model, "whole", whole, "broken", broken);

            var skin = ScriptableObject.CreateInstance<KnifeSkin>();
            skin.name = "Knife " + n;
            Engine.SetField(skin, "icon", new Sprite { name = "Knife " + n });
            Engine.SetField(skin, "isPreunlocked", n == 1);
            Engine.SetField(skin, "skinPrefab", Engine.Prefab(model));
            Resources.Add("Knife/Knife " + n, skin);
        }

        var item = Make("sy_item");
        Add<Image>(item);
        Add<Sythetic_Item>(item);
        Resources.Add("sy_item", item);

        var ani = Make("SyntheticKnifeAni");
        Picture("Knife A", ani);
        Picture("Knife B", ani);
        Resources.Add("SyntheticKnifeAni", ani);

        var tip = Make("TIP");
        Label("Text", tip);
        Resources.Add("TIP", tip);

        // Obstacles are tagged with their own names, Desk and Metal, and become the generator's
        // obstacle list.
        desk = Engine.Prefab(Obstacle("Desk"));
        metal = Engine.Prefab(Obstacle("Metal"));

        finish = Make("Finish");
        finish.tag = "Finish";
        // The finish box is 6 by 6 and raised 2, the same centre height as the Player's box.
        Box(finish, new Vector3(6, 6, 0.5f), new Vector3(0, 2, 0));
        Engine.Prefab(finish);

        shopItem = Make("Shop Item");
        var display = Make("Display", shopItem);
        var locker = Make("Locker", shopItem);
        var icon = Add<Image>(display);
        var tile = Add<ShopItem>(shopItem, "display", display, "locker", locker, "iconImage", icon);
        // Only an unlocked tile shows the part that takes the tap.
        Add<Button>(display).onClick.AddListener(tile.Select);
        Engine.Prefab(shopItem);

        aimHolder = Make("Aim");
        Add<AimHolder>(aimHolder, "fill", Picture("Fill", aimHolder), "anim", Anim(aimHolder), "icon", Picture("Icon", aimHolder));
        Engine.Prefab(aimHolder);
    }

    static GameObject FoodPrefab(string name, SliceableData data)
    {
        var food = Make(name);
        Add<Sliceable>(food, "data", data);
        // A row of slices along most of the food's length, one every 0.3.
        int count = (int)(data.distance * 0.8f / 0.3f + 0.5f);
        for (int i = 0; i < count; i++)
        {
            var slice = Make("Slice " + (i + 1), food);
            slice.tag = "Slice";
            // Slices are centred on the food. With 7 slices, i - 3 runs from -3 to 3, placing them
            // from z -0.9 to 0.9; each is 0.3 deep, so neighbours touch.
            slice.transform.localPosition = new Vector3(0, 0, 0.3f * (i - (count - 1) / 2f));
            Box(slice, new Vector3(1, 0.5f, 0.3f));
            // The kinematic Rigidbody on each slice also makes Host's show print its z.
            slice.AddComponent<Rigidbody>().isKinematic = true;
        }
        return Engine.Prefab(food);
    }

    static GameObject Obstacle(string tag)
    {
        var obstacle = Make(tag);
        obstacle.tag = tag;
        Box(obstacle, new Vector3(2, 0.5f, 0.3f));
        return obstacle;
    }

    // ---------- scenes ----------

    static void BuildLoading()
    {
        var sdk = Make("SDKManager");
        Add<SDKManager>(sdk, "m_SDKType", SDKType.AD, "UpdateToQuit", true, "UpdateShowBannerTime", 30f);
        Add<LoadScence>(Make("Loading"), "WaitTime", 2f, "ScenceName", "Game");
    }

    /// <summary>
    /// The Game scene, or with musical set the Musical scene: the same play objects, its own
    /// generator mode and the music objects instead of the shops.
    /// </summary>
    static void BuildPlay(bool musical)
    {
        // Player, with the camera and the cleanup volume riding along.
        var player = Make("Player");
        player.tag = "Player";
        var body = player.AddComponent<Rigidbody>();
        var anim = Anim(player);
        // The body's box is raised 2, like the finish box.
        Box(player, new Vector3(0.8f, 1, 0.8f), new Vector3(0, 2, 0));
        var knife = Make("Knife", player);
        knife.transform.localPosition = new Vector3(0, 0, 0.8f);
        var knifeCollider = Box(knife, new Vector3(0.6f, 0.6f, 0.8f));
        // The knife box starts disabled; it is the collider Player receives as knifeCollider.
        knifeCollider.enabled = false;
        var knifePos = Make("Knife Pos", player);
        var blur = Make("Blur", player).AddComponent<SpriteRenderer>();
        var camera = Make("Main Camera", player);
        // As a child, the camera rides 5 above and 6 behind the Player.
        camera.transform.localPosition = new Vector3(0, 5, -6);
        Add<CameraShake>(camera);
        var trigger = Make("Trigger", player);
        // The trigger volume trails 4 behind the Player, 10 by 10 across, with a kinematic
        // Rigidbody of its own.
        trigger.transform.localPosition = new Vector3(0, 0, -4);
        Box(trigger, new Vector3(10, 10, 1));
        trigger.AddComponent<Rigidbody>().isKinematic = true;
        Add<Trigger>(trigger);

        var platform2 = Make("Platform2");
        Make("Platform1");
        // Platform2 starts 50 ahead of Platform1. Spawn at z 5 becomes the generator's sPosition.
        platform2.transform.position = new Vector3(0, 0, 50);
        Make("Objects");
        var spawn = Make("Spawn");
        spawn.transform.position = new Vector3(0, 0, 5);
        var ui = Make("UI");
        Add<Canvas>(ui);
        Add<TIP>(ui);

        // Shops first: their Start loads the skins that the merge shop and the player's knife use.
        if (!musical)
        {
            Shop<FoodShopManager>(ui, "Food Shop", "FoodSkin", "Food", "", null);
            Shop<KnifeShopManager>(ui, "Knife Shop", "KnifeSkin", "Knife", "Knife", knifePos.transform);
        }
        else
        {
            // No knife shop here: the held knife is put in place as the scene is built.
            var held = Resources.Load<Skin>("Knife/Knife " + PlayerPrefs.GetInt("CurSelect", 1));
            // CurSelect defaults to 1, so a fresh prefs file holds Knife 1. Its prefab is copied
            // under Knife Pos, the transform the Game scene's knife shop receives as
            // playerKnifePos.
            Object.Instantiate(held.Prefab, knifePos.transform);
        }

        var menu = Make("Menu", ui);
        var menuAnim = Anim(menu);
        // The HUD starts hidden; Player receives it along with gamePlay and menu.
        var hud = Make("HUD", ui, false);
        var gamePlay = Make("Gameplay", ui);
        var money = Label("Money", hud);
        var diamond = Label("Diamond", hud);

        Add<Player>(player, "deathType", Player.DeathType.BreakKnife, "anim", anim, "blurEffect", blur,
            "knifeCollider", knifeCollider, "rb", body, "hud", hud, "gamePlay", gamePlay, "menu", menu);

        var generator = Make("Generator");
        // Only the generator type differs between the two scenes; obstacles, spacing, live count
        // and countNor are the same.
        Add<Generator>(generator, "m_Type", musical ? GeneratorType.Musical : GeneratorType.Nor,
            "obstacles", new[] { desk, metal }, "finishPrefab", finish, "sPosition", spawn.transform,
            "dBetweenObjects", 2f, "nObjectsLive", 8, "countNor", 20);

        // Result panels, driven by the "Win", "Lost" and "Revive" triggers.
        var panels = Make("Panels", ui);
        var panelAnim = Anim(panels);
        var complete = Make("Level Complete", panels);
        var failed = Make("Level Failed", panels);
        var red = Make("Red for Ad", complete);
        var redBtn = Click("RedBtn", red, null);
        // RedBtn has no listener of its own; it carries a ButtonADItem of type T6 and is handed to
        // UIGameplay.
        Add<ButtonADItem>(redBtn.gameObject, "m_Type", ClickType.T6);

        var managers = Make("GameManager");
        var gameManager = Add<GameManager>(managers, "levelType", LevelType.Normal, "loadingScreen", Anim(Make("Loading Screen", ui)),
            "ShopCanvas", musical ? null : ui);
        Click("Next", complete, gameManager.NextLevel);
        Click("Money for Ad", complete, gameManager.WatchAd);
        Click("Restart", failed, gameManager.Restart);
        Click("Revive", failed, gameManager.Revive);
        Add<UIGameplay>(panels, "anim", panelAnim, "currentScore", Label("Score", complete), "bestScore", Label("Best", complete),
            "dioEarned", Label("Diamonds", complete), "RedBtn", redBtn);
        // GameManager is created before the panel's UIGameplay because the panel buttons need its
        // methods, so this link is set once both exist.
        Engine.SetField(gameManager, "UIGameplay", panels.GetComponent<UIGameplay>());

        var score = Make("ScoreManager");
        var comboFill = Picture("Combo Fill", hud);
        Add<ScoreManager>(score, "levelText", Label("Level", hud), "scoreText", Label("Score", hud), "comboText", Label("Combo", hud),
            "comboFill", comboFill, "scoreAnim", Anim(Make("Score Anim", hud)), "comboAnim", Anim(Make("Combo Anim", hud)),
            "comboColors", new[] { Color.white, Color.white, Color.green, Color.blue, Color.magenta, Color.red });
        Add<LevelAim>(Make("LevelAim"), "aimHolderPanel", Make("Aims", hud).transform, "aimHolderPrefab", aimHolder);
        Add<Assets>(Make("Assets"));
        Add<LevelTheme>(Make("LevelTheme"), "lineRenderer", Make("Line").AddComponent<LineRenderer>(), "gradients", new[]
        {
            new Gradient { colors = new[] { Color.blue, Color.cyan } },
            new Gradient { colors = new[] { Color.magenta, Color.red } },
            new Gradient { colors = new[] { Color.green, Color.yellow } }
        });
        // The SoundManager's source outputs to the mixer whose "Volume" Settings sets.
        var mixer = ScriptableObject.CreateInstance<AudioMixer>();
        var sound = Make("SoundManager");
        var source = sound.AddComponent<AudioSource>();
        // The source outputs to the mixer's first "Master" match, the same mixer Settings receives
        // as mainMixer.
        source.outputAudioMixerGroup = mixer.FindMatchingGroups("Master")[0];
        Add<SoundManager>(sound, "audioSource", source, "buttonSound", new AudioClip { name = "button" },
            "winSound", new AudioClip { name = "win" }, "loseSound", new AudioClip { name = "lose" }, "buySound", new AudioClip { name = "buy" },
            "notEnoughMoneySound", new AudioClip { name = "not enough money" }, "hitSound", new AudioClip { name = "hit" });

        var settingsPanel = Make("Settings", menu);
        var haptics = Switch("Haptics", settingsPanel);
        var sounds = Switch("Sounds", settingsPanel);
        // A second object named Settings, at the root, holds the component; the panel of the same
        // name is under Menu. Host paths tell them apart as "Settings" and "UI/Menu/Settings".
        var settingsObject = Make("Settings");
        var settings = Add<Settings>(settingsObject, "mainMixer", mixer,
            "hapticToggle", haptics, "soundsToggle", sounds);
        // The toggled value is dropped; Settings already holds both toggles as fields.
        haptics.onValueChanged.AddListener(on => settings.HandleHaptics());
        sounds.onValueChanged.AddListener(on => settings.HandleSounds());
        Add<Vibrate>(settingsObject, "settings", settings);

        Make("ButtonAD").AddComponent<ButtonAD>();
        Add<LifeShowAD>(Make("LifeShowAD"), "m_type", LifeType.START, "m_ADIndex", 1);
        Add<LifeShowAD>(Make("LifeShowAD Timer"), "m_type", LifeType.UPDATE, "m_ADTime", 60f, "m_ADIndex", 2);

        // Musical has no merge shop, so the Wallet's second labels are the HUD labels again; in
        // Game they are the merge shop's coin and diamond texts.
        var (money2, diamond2) = musical ? (money, diamond) : MergeShop(ui);
        Add<Wallet>(Make("Wallet"), "moneyText", money, "moneyText2", money2, "diamondText", diamond, "diamondText2", diamond2);

        if (musical)
        {
            BuildMusic(ui, gameManager);
            return;
        }

        Click("Musical", menu, () => gameManager.LoadLevel("Musical"));

        var ads = Make("Ads", ui);
        AdButton(ads, "Diamonds 300", ClickType.T1);
        AdButton(ads, "Diamonds 20", ClickType.T2);
        AdButton(ads, "Video", ClickType.VideoAD);

        // Offline looks up SyntheticCanvas/ShopPan under UI, which MergeShop made above, so it has
        // to stay after MergeShop.
        Offline(ui);
        Daily(ui);
        Tutorial(ui);
    }

    static void Shop<T>(GameObject ui, string name, string shopName, string itemsAdrese, string type, Transform knifePos) where T : ShopManager
    {
        var shop = Make(name, ui);
        var items = Make("Items", shop);
        // itemsAdrese is the Resources prefix, "Food" or "Knife", under which MakeAssets stored
        // the skins.
        var shopManager = Add<T>(shop, "shopName", shopName, "itemsAdrese", itemsAdrese, "type", type,
            "shopItemPrefab", shopItem, "selector", Make("Selector", shop).transform, "itemHolder", items.transform);
        if (knifePos != null) Engine.SetField(shopManager, "playerKnifePos", knifePos);

        var toggler = Make("Toggler", shop);
        // Shown by the shop's Start.
        Click("Money for Ad", toggler, () => GameManager.Instance.WatchAd()).gameObject.SetActive(false);
        var random = Add<RandomSkin>(shop, "shopManager", shopManager);
        Click("Random", shop, random.GetRandomSkin);
    }

    // The merge shop; returns the money and diamond labels it shows.
    static (Text, Text) MergeShop(GameObject ui)
    {
        var canvas = Make("SyntheticCanvas", ui);
        canvas.AddComponent<ShopDataManager>();
        var top = Make("Top", canvas);
        var income = Label("Text", Make("Income", top));
        // The diamond label sits at Top/Diamond/Image/Text and the income label at
        // Top/Income/Text. Both are named Text, so Host needs the full path to either.
        var diamond = Label("Text", Make("Image", Make("Diamond", top)));
        var coins = Label("Money", top);

        var pan = Make("ShopPan", canvas);
        for (int n = 1; n <= HoleCount; n++)
        {
            // Hole n gets m_index n, from 1 to HoleCount.
            Add<Hole_Item>(Make("Hole_item (" + n + ")", pan), "m_index", n);
        }
        var buy = Make("Buy", canvas);
        Label("Text", buy);
        Picture("Icon", buy);
        var shop = Add<SytheticManager>(pan, "defaultBuyBtn", Add<Button>(buy), "coinCreatNortime", income);
        // The buy button calls BuyItem with no level.
        shop.defaultBuyBtn.onClick.AddListener(() => shop.BuyItem());

        var preview = Make("Preview", canvas);
        Add<Image>(preview);
        // SelectKnife sits on the same object as the Image. Its Start picks the sprite from the
        // Knife shop's skins, and that shop exists only in Game.
        Add<SelectKnife>(preview);

        var sale = Make("Sale", canvas);
        for (int n = 1; n <= SaleCount; n++)
        {
            // The copy is needed: a for loop has one n for all iterations, so lambdas capturing n
            // would all see its final value, 7, and every tile would buy level 7.
            int level = n;
            var tile = Make("Knife " + n, sale);
            var saleItem = Add<SaleItem>(tile, "m_Index", n);
            Click("Coins", tile, () => shop.BuyItem(level));
            Click("Diamonds", tile, () => shop.BuyItemByDio(level));
            Click("Ad", tile, saleItem.OnClick);
        }
        return (coins, diamond);
    }

    static void AdButton(GameObject parent, string name, ClickType type)
    {
        // Ad buttons get no listener here; ButtonADItem carries the type and a value of 101.
        Add<ButtonADItem>(Click(name, parent, null).gameObject, "m_Type", type, "value", 101);
    }

    static void Offline(GameObject ui)
    {
        var panel = Make("Offline", ui);
        var text = Label("Reward", panel);
        Add<offlineManager>(Make("OfflineManager", ui), "sytheticManager", ui.transform.Find("SyntheticCanvas/ShopPan").GetComponent<SytheticManager>(),
            "offTxt", text, "collect", Click("Collect", panel, null), "collectx2", Click("Collect x2", panel, null), "CurPanel", panel);
    }

    static void Daily(GameObject ui)
    {
        var panel = Make("Daily", ui);
        var days = new DailyRewardItem[7];
        for (int i = 0; i < 7; i++)
        {
            var day = Make("Day " + (i + 1), panel);
            // Day i + 1 rewards 20 times its number: 20 on day 1 up to 140 on day 7.
            days[i] = Add<DailyRewardItem>(day, "CurDay", i + 1, "rewardNumb", 20 * (i + 1), "title", Label("Title", day),
                "rewardTxt", Label("Reward", day), "canGet", Picture("Can Get", day), "hasGet", Picture("Has Get", day));
        }
        Add<DailyRewardManager>(panel, "dailyRewardItems", days, "Claim", Click("Claim", panel, null), "ClaimByAD", Click("Claim x2", panel, null));
    }

    static void Tutorial(GameObject ui)
    {
        var first = Make("FirstPlay", ui);
        // The tutorial panel is built hidden, and inside it only Tip_1 starts active.
        var pan = Make("FirstPlayPan", first, false);
        var tips = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            tips[i] = Make("Tip_" + (i + 1), pan, i == 0);
            Label("Text", tips[i], "Tip " + (i + 1));
        }
        var firstPlay = Add<FirstPlay>(first, "FirstPlayPan", pan, "Tip_1", tips[0], "Tip_2", tips[1], "Tip_3", tips[2], "Tip_4", tips[3],
            "animator1", Anim(Make("Hand", tips[1])), "animator2", Anim(Make("Hand", tips[2])));
        for (int i = 0; i < 3; i++)
        {
            // from and to are declared inside the body, so each Next captures its own pair:
            // Tip_1's Next hides Tip_1 and shows Tip_2, and so on up to Tip_4.
            var (from, to) = (tips[i], tips[i + 1]);
            Click("Next", from, () => { from.SetActive(false); to.SetActive(true); });
        }
        // The last tip's Next completes the tutorial through FirstPlay and hides the whole panel.
        Click("Next", tips[3], () => { firstPlay.OnComplete(); pan.SetActive(false); });
    }

    static void BuildMusic(GameObject ui, GameManager gameManager)
    {
        var koreographer = Make("Koreographer").AddComponent<Koreographer>();
        // A beat every two seconds for five minutes, and one rising curve for the cube.
        for (int sample = 2 * 44100; sample < 44100 * 300; sample += 2 * 44100)
        {
            // Samples run at 44100 a second. Beats start at 88200 (2 s) and step by 88200 while
            // below 13,230,000 (300 s), giving 149 beats from 2 s to 298 s, each with equal start
            // and end.
            koreographer.track.Add(new KoreographyEvent { EventID = "Beat", StartSample = sample, EndSample = sample });
        }
        // The Scale event spans samples 0 to 441000, the first ten seconds.
        var curve = new KoreographyEvent { EventID = "Scale", StartSample = 0, EndSample = 44100 * 10 };
        curve.SetCurve(0, 1);
        koreographer.track.Add(curve);

        var impulse = Make("MusicalImpulse");
        impulse.AddComponent<Rigidbody>().isKinematic = true;
        // MusicalImpulse listens for the "Beat" events added above; the CubeScaler below listens
        // for "Scale".
        Add<MusicalImpulse>(impulse, "eventID", "Beat");
        // Runs along with the Player, so each beat prints where the run is.
        Add<PlayerController>(impulse, "moveSpeed", 3f);
        Add<CubeScaler>(Make("Cube"), "eventID", "Scale");

        var start = Click("Start", ui, null);
        var controller = Add<MusicalController>(Make("MusicalController"), "StartGameBtn", start.gameObject);
        // Start only calls IsPause(true); MusicalController also receives the button's object as
        // StartGameBtn.
        start.onClick.AddListener(() => controller.IsPause(true));
        Click("Back", ui, () => gameManager.LoadLevel("Game"));

        // Three planes 40 apart; each plane's trigger moves the plane behind two lengths ahead.
        var map = Make("MapController");
        var planes = new GameObject[3];
        var types = new[] { TriggerType.FIR, TriggerType.SEC, TriggerType.THI };
        for (int i = 0; i < 3; i++)
        {
            planes[i] = Make("Plane" + (i + 1));
            // Planes sit at z 0, 40 and 80, and each trigger sits 20 into its plane, at world z
            // 20, 60 and 100.
            planes[i].transform.position = new Vector3(0, 0, 40 * i);
            var mapTrigger = Make("MapTrigger " + types[i], planes[i]);
            mapTrigger.transform.localPosition = new Vector3(0, 0, 20);
            Box(mapTrigger, new Vector3(10, 10, 0.5f));
            // FIR, SEC and THI go to Plane1, Plane2 and Plane3 in that order, the same order
            // MapController receives them as plane1 to plane3.
            Add<MapTrigger>(mapTrigger, "triggerType", types[i]);
        }
        Add<MapController>(map, "plane1", planes[0], "plane2", planes[1], "plane3", planes[2]);
    }
}
