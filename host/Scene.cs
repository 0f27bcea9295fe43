/*
 * Creates the whole scene in one call to Build and returns the GameController, with every
 * reference set. Build first makes one root object per manager. It then fills the managers' public
 * fields with objects from small helpers: World and Wall for physical objects, Ui, Label, Slider,
 * Button, Panel and Marker for interface objects, and Effect for hidden objects. The paddle, ball,
 * collection row and spark are passed to Engine.Prefab, which takes each of them and its children
 * out of the scene list, so they get no lifecycle messages of their own. Build does not call
 * Engine.Load, and the stub's Load sends Awake down the scene list in creation order, so the order
 * in which Build creates objects is the order in which they wake.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds in code what the game's scene file would hold: the objects, their components, the
/// wiring of every public field and button, and the prefabs. Art is blank placeholder sprites.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Sends no lifecycle messages itself. Every field is set inside this one pass, so all links
    /// are in place before the scene is loaded.
    /// </summary>
    public static GameController Build()
    {
        // The managers come first, in the order their Awake and Start must run: the paddle walls
        // before the upgrades that add paddles, and the skins after the balls are added.
        var game = Manager<GameController>("GameController");
        var paddles = Manager<PaddleManager>("PaddleManager");
        var balls = Manager<BallManager>("BallManager");
        var idle = Manager<IdleController>("IdleController");
        var skins = Manager<SkinsManager>("SkinsManager");
        var pinatas = Manager<PinataManager>("PinataManager");
        var leveling = Manager<LevelingController>("LevelingController");
        var offline = Manager<OfflineIncome>("OfflineIncome");
        var collection = Manager<Collection>("Collection");
        var local = Manager<LocalizationManager>("LocalizationManager");
        var upgrades = Manager<UpgradesPanel>("UpgradesPanel");
        var menu = Manager<MenuController>("MenuController");
        var ads = Manager<YumiMediationSDK_PongIdle>("YumiMediationSDK_PongIdle");
        var audioc = Manager<AudioController>("AudioController");
        var settings = Manager<SettingsController>("SettingsController");
        // RatingController, BonusController and VibroController are reached only through these
        // GameController fields, so no local is kept for them.
        game.rating = Manager<RatingController>("RatingController");
        game.bonus = Manager<BonusController>("BonusController");
        game.vibro = Manager<VibroController>("VibroController");
        // BackgroundController is likewise reached only as the collection's bgController; its red
        // ring is given to it further down.
        collection.bgController = Manager<BackgroundController>("BackgroundController");
        // No field refers to these three; they exist only as root objects that the engine sends
        // messages to.
        Manager<FacebookInit>("FacebookInit");
        Manager<InitAppsFlyer>("InitAppsFlyer");
        Manager<InitGameAnalytics>("InitGameAnalytics");

        // GameController is the hub: other scripts reach the managers through these fields, as
        // BallController does with game.paddles.
        game.menu = menu;
        game.pinata = pinatas;
        game.leveling = leveling;
        game.upgrades = upgrades;
        game.paddles = paddles;
        game.balls = balls;
        game.idle = idle;
        game.audioc = audioc;
        game.local = local;
        game.skins = skins;
        // game.rating was set above; this gives that controller the game in return.
        game.rating.game = game;

        // The arena: the bottom wall lies at y = 0.
        var camera = new GameObject("Main Camera");
        // The tag is required: the stub's Camera.main returns only a camera tagged MainCamera, and
        // Engine.Tap converts positions through Camera.main.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 5, -10);
        game.cam = camera.AddComponent<Camera>();
        // A centre at y 5 with half-height 6 shows y from -1 to 11, so the walls at 0 and 10 and
        // their thickness are all in view.
        game.cam.orthographicSize = 6;
        balls.cameraShakeAnimator = camera.AddComponent<Animator>();
        // Walls are centred on x = -3, x = 3, y = 0 and y = 10, each 0.2 thick; lengths of 10.2
        // and 6.2 include that thickness, so the corners meet. BallController passes the crossed
        // wall's name to PaddleManager.AddPaddleAlarm and computes the crossing from the wall's
        // centre, so these names and centres matter.
        paddles.leftWall = Wall("LeftWall", -3, 5, 0.2f, 10.2f);
        paddles.rightWall = Wall("RightWall", 3, 5, 0.2f, 10.2f);
        paddles.topWall = Wall("TopWall", 0, 10, 6.2f, 0.2f);
        paddles.bottomWall = Wall("BottomWall", 0, 0, 6.2f, 0.2f);

        // Paddles and balls.
        paddles.game = game;
        paddles.upgradesPanel = upgrades;
        // The paddle is built at the origin and becomes a prefab below, so it and its children
        // leave the scene list and never get lifecycle messages.
        var paddle = World("Paddle", null, 0, 0);
        var paddleController = paddle.AddComponent<PaddleController>();
        paddleController.anim = paddle.AddComponent<Animator>();
        // Two renderers: the placeholder art on the paddle itself, and on the child Skin the
        // renderer that PaddleController holds as rend.
        Sprite(paddle, "Paddle");
        paddleController.rend = World("Skin", paddle.transform, 0, 0).AddComponent<SpriteRenderer>();
        paddleController.hitPatricles = Effect("HitParticles", paddle.transform);
        paddle.AddComponent<BoxCollider2D>().size = new Vector2(0.1f, 0.8f);
        paddles.paddlePrefab = Engine.Prefab(paddle);

        // BallManager.AddBall places each new ball at this manager's position, so balls appear at
        // (0, 2), inside the arena above the bottom wall.
        balls.transform.position = new Vector3(0, 2, 0);
        var ball = World("Ball", null, 0, 0);
        var ballController = ball.AddComponent<BallController>();
        // Only game is set on the prefab. AddBall sets manager on each copy right after
        // instantiating it, which is before that copy's Start reads manager.Speed on the next
        // Step.
        ballController.game = game;
        Sprite(ball, "Ball");
        ballController.rend = World("Skin", ball.transform, 0, 0).AddComponent<SpriteRenderer>();
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>().radius = 0.15f;
        balls.ballPrefab = Engine.Prefab(ball);

        // Pinatas: the first waits in the centre, the others are parked far above.
        pinatas.game = game;
        pinatas.collection = collection;
        // These three pinatas stay in the scene (none is a prefab) and are added to
        // pinatas.pinatas in index order. y 5 is mid-arena, and y 1000 is far beyond the top wall
        // at 10.
        for (int i = 0; i < 3; i++)
        {
            var pinata = World("Pinata" + i, null, 0, i == 0 ? 5 : 1000);
            var controller = pinata.AddComponent<PinataController>();
            controller.manager = pinatas;
            // baseAmount 20 matches the starting text of the amount label.
            controller.baseAmount = 20;
            controller.anim = pinata.AddComponent<Animator>();
            Sprite(pinata, "Pinata");
            pinata.AddComponent<Rigidbody2D>();
            pinata.AddComponent<CircleCollider2D>().radius = 0.5f;
            controller.amountText = Label("AmountText", pinata.transform, "20");
            // The collectable image starts hidden, and the Effect children are created hidden too.
            controller.collectableImage = Ui("CollectableImage", pinata.transform).AddComponent<Image>();
            controller.collectableImage.gameObject.SetActive(false);
            controller.hitPatricles = Effect("HitParticles", pinata.transform);
            controller.tapParticles = Effect("TapParticles", pinata.transform);
            controller.deathParticles = Effect("DeathParticles", pinata.transform);
            pinatas.pinatas.Add(pinata);
        }

        // Score, level and energy.
        menu.scoreTextes.Add(Label("Score", null, "0"));
        // Score and best-score labels go into lists, so MenuController writes one value into every
        // label of each list.
        menu.bestScoreTextes.Add(Label("BestScore", null, "0"));
        leveling.game = game;
        leveling.levelText = Label("LevelText", null, "");
        leveling.levelSlider = Slider("LevelSlider", null, 0, 1);
        // Each Text added to one of LocalizationManager's lists joins the labels that that list
        // groups.
        local.energy.Add(Label("EnergyLabel", null, "Energy"));
        upgrades.energySlider = Slider("EnergySlider", null, 0, 1.3f);
        upgrades.energyText = Label("EnergyText", null, "100%");
        // PaddleManager keeps the tap hint as a GameObject and the localization list keeps its
        // Text; the hint then starts hidden.
        paddles.tapText = Ui("TapHint", null);
        local.tap.Add(paddles.tapText.AddComponent<Text>());
        paddles.tapText.SetActive(false);
        var movingLines = Ui("MovingLines", null);
        paddles.movingLinesAnimator = movingLines.AddComponent<Animator>();
        paddles.movingLinesCanvasGroup = movingLines.AddComponent<CanvasGroup>();
        paddles.energyParticles = Effect("EnergyParticles", null);
        // TapArea has no caption; each click calls PaddleManager.UpEnergy.
        Button("TapArea", null, paddles.UpEnergy);

        // The six upgrades, in the order of UpgradesPanel's lists.
        upgrades.game = game;
        upgrades.idle = idle;
        idle.game = game;
        idle.paddles = paddles;
        idle.balls = balls;
        // Each Upgrade call appends to all four of UpgradesPanel's lists, so the call order fixes
        // the indexes 0 to 5 that CheckIfUpgradeButtonsAvaliable and SetUpgradeTexts rely on.
        // Reordering these lines would give a button another upgrade's price and availability
        // rule. The out arguments fill IdleController's effect and video-badge fields directly.
        var upgradeButtons = new List<Button>
        {
            Upgrade("UpgradePaddle", upgrades, local.paddle, idle.AddPaddleButtonAction, out idle.ps_AddPaddle, out idle.rvImage_AddPaddle),
            Upgrade("UpgradeReaction", upgrades, local.reaction, idle.AddReactionButtonAction, out idle.ps_AddPaddleReaction, out idle.rvImage_AddPaddleReaction),
            Upgrade("UpgradeBall", upgrades, local.ball, idle.AddBallButtonAction, out idle.ps_AddBall, out idle.rvImage_AddBall),
            Upgrade("UpgradeSpeed", upgrades, local.speed, idle.AddSpeedButtonAction, out idle.ps_AddBallSpeed, out idle.rvImage_AddBallSpeed),
            Upgrade("UpgradeHitScore", upgrades, local.hitScore, idle.AddHitScoreButtonAction, out idle.ps_AddScorePerHit, out idle.rvImage_AddScorePerHit),
            Upgrade("UpgradeOffline", upgrades, local.offline, idle.AddOfflineIncomeButtonAction, out idle.ps_AddOfflineIncome, out idle.rvImage_AddOfflineIncome)
        };
        // Only the paddle, ball and hit-score buttons, at indexes 0, 2 and 4, get a slider, placed
        // as a child of the button.
        idle.paddleSlider = Slider("PaddleSlider", upgradeButtons[0].transform, 0, 1);
        idle.ballSlider = Slider("BallSlider", upgradeButtons[2].transform, 0, 1);
        idle.hitSlider = Slider("HitSlider", upgradeButtons[4].transform, 0, 1);

        // The level-up bonus and offline income panels.
        var incomeParticles = Effect("IncomeParticles", null);
        // One particle object is shared by the level-up panel and the offline panel.
        leveling.offlineIncomeParticles = incomeParticles;
        // The amount label and buttons are children of the hidden panel, so they show only
        // together with it.
        leveling.levelUpBonusPanel = Panel("LevelUpPanel", local.levelUpBonus);
        leveling.levelUpBonusAmount = Label("Amount", leveling.levelUpBonusPanel.transform, "");
        Button("LevelUpCollect", leveling.levelUpBonusPanel.transform, leveling.CollectLevelUpBonus, local.collect);
        // Only the double button is kept by the controller; the plain collect button is reached
        // only through its click listener.
        leveling.doubleIncomeButton = Button("LevelUpCollectX2", leveling.levelUpBonusPanel.transform, leveling.CollectDoubleLevelUpBonus, local.collectX2);

        offline.game = game;
        offline.idle = idle;
        offline.offlineIncomeParticles = incomeParticles;
        offline.offlinePanel = Panel("OfflinePanel", local.offlineIncome);
        offline.offlineIncomeText = Label("Amount", offline.offlinePanel.transform, "");
        Button("OfflineCollect", offline.offlinePanel.transform, offline.GetOfflineIncome, local.collect);
        offline.doubleIncomeButton = Button("OfflineCollectX2", offline.offlinePanel.transform, offline.GetDoubleOfflineIncome, local.collectX2);

        // The collection, its panels and the background's red ring.
        collection.locale = local;
        // The open button's caption joins local.collection, the same list that the panel title
        // joins below.
        var open = Button("CollectionOpen", null, collection.ShowCollectonPanel, local.collection);
        // The collection's red ring is a child of the open button; the background's ring is a root
        // object given to the BackgroundController made earlier.
        collection.collectionRedRing = Marker("CollectionRedRing", open.transform);
        collection.bgController.bgRedRing = Marker("BGRedRing", null);
        collection.diamondsCountText.Add(Label("Diamonds", null, "x0"));
        collection.collectionPanel = Panel("CollectionPanel", local.collection);
        collection.collecttableRawContent = Ui("Content", collection.collectionPanel.transform).transform;
        // The close button calls Hide on a MenuPanel added here. The panel is inactive at that
        // point, so the stub's Engine.Wake skips that component while the panel stays hidden.
        Button("CollectionClose", collection.collectionPanel.transform, collection.collectionPanel.AddComponent<MenuPanel>().Hide);
        collection.collectDiamondsPanel = Panel("DiamondsPanel", local.reward);
        // The plain collect passes false; the rewarded path in YumiMediationSDK_PongIdle calls
        // CollectDiamonds(true) for the sell_collectable placement.
        Button("DiamondsCollect", collection.collectDiamondsPanel.transform, () => collection.CollectDiamonds(false), local.collect);
        Button("DiamondsCollectX2", collection.collectDiamondsPanel.transform, collection.CollectDoubleDiamonds, local.collectX2);
        collection.newCollectablePanel = Panel("NewCollectablePanel", local.newCollectable);
        collection.newCollectablePanel.AddComponent<Animator>();
        collection.newCollectionImage = Ui("Image", collection.newCollectablePanel.transform).AddComponent<Image>();
        Button("NewCollectableClose", collection.newCollectablePanel.transform, collection.HideNewCollectablePanel);
        collection.floatingCollectable = Effect("FloatingCollectable", null);
        // Four placeholder sprites, Collectable0 to Collectable3.
        for (int i = 0; i < 4; i++)
        {
            collection.collectables.Add(new Sprite { name = "Collectable" + i });
        }

        // The row prefab: an IconHolder holding an Image, a TextAmount label, and a ButtonSell
        // whose child label is TextSell. The sell button gets no listener here because its action
        // is null.
        var row = Ui("CollectableRow", null);
        row.AddComponent<CollectableRow>();
        Ui("Image", Ui("IconHolder", row.transform).transform).AddComponent<Image>();
        Label("TextAmount", row.transform, "");
        Label("TextSell", Button("ButtonSell", row.transform, null).transform, "");
        collection.collectableRowPrefab = Engine.Prefab(row);

        // Skins: ball and paddle skins in turn.
        skins.game = game;
        skins.skinsSlider = Slider("SkinsSlider", null, 0, 1);
        local.newSkin.Add(Label("NextSkinLabel", null, ""));
        skins.nextBallImage = Ui("NextBall", null).AddComponent<Image>();
        skins.nextPaddleImage = Ui("NextPaddle", null).AddComponent<Image>();
        skins.nextSkinParticles = Effect("NextSkinParticles", null);
        for (int i = 0; i < 4; i++)
        {
            // Even indexes are ball skins and odd ones are not: Skin0 and Skin2 have isBall true,
            // Skin1 and Skin3 false.
            skins.skins.Add(new Skin { isBall = i % 2 == 0, sprite = new Sprite { name = "Skin" + i } });
        }

        // Settings, the bonus button, sounds, ads, fonts and the effects pool.
        settings.settingsPanel = Panel("SettingsPanel", local.settings);
        Button("SettingsOpen", null, settings.OpenSettings, local.settings);
        Button("SettingsClose", settings.settingsPanel.transform, settings.CloseSettings);
        // The random bonus button is a plain object that starts hidden, and
        // BonusController.HideRandomBonusButton sets it inactive again.
        game.bonus.randomBonusButton = Effect("RandomBonusButton", null);
        // The AudioSource goes on the AudioController's own object.
        audioc.source = audioc.gameObject.AddComponent<AudioSource>();
        // AudioController.PlaySound finds clips by exact name, so these strings must equal what
        // callers pass; a name that matches no clip plays nothing.
        foreach (var sound in new[] { "ability_lvl_up", "level_up", "ball_hit_paddle", "tap", "pinjata_appear", "pinjata_disappear" })
        {
            audioc.clips.Add(new AudioClip { name = sound });
        }
        // These four fields are exactly the objects that OnRewarded calls into.
        ads.idle = idle;
        ads.leveling = leveling;
        ads.offline = offline;
        ads.collection = collection;
        local.enFont = new Font { name = "en" };
        local.chSimpFont = new Font { name = "zh-hans" };
        local.chTraFont = new Font { name = "zh-hant" };
        // The pool is the last object left in the scene list, so it wakes last. Its Spark prefab
        // gets its renderer after it has been taken out of the scene.
        var pool = Manager<PoolManager>("Pool");
        pool.prefab = Engine.Prefab(World("Spark", null, 0, 0));
        Sprite(pool.prefab, "Spark");
        return game;
    }

    /// <summary>
    /// Each manager gets its own new root object, named as given.
    /// </summary>
    static T Manager<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    /// <summary>
    /// A null parent makes a root object; x and y are assigned after parenting, with z always 0.
    /// </summary>
    static GameObject World(string name, Transform parent, float x, float y)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    /// <summary>
    /// The collider covers the full width and height, centred on (x, y). The wall is returned as
    /// its Transform because PaddleManager's wall fields are Transforms.
    /// </summary>
    static Transform Wall(string name, float x, float y, float width, float height)
    {
        var wall = World(name, null, x, y);
        wall.tag = "Wall";
        wall.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return wall.transform;
    }

    /// <summary>
    /// Each call makes a new blank Sprite, named as given, as placeholder art.
    /// </summary>
    static SpriteRenderer Sprite(GameObject go, string sprite)
    {
        var renderer = go.AddComponent<SpriteRenderer>();
        renderer.sprite = new Sprite { name = sprite };
        return renderer;
    }

    /// <summary>A particle effect: an object that is only shown or hidden.</summary>
    static GameObject Effect(string name, Transform parent)
    {
        var go = World(name, parent, 0, 0);
        go.SetActive(false);
        return go;
    }

    /// <summary>A marker that the game shows or hides for the player: a blank placeholder image.</summary>
    static GameObject Marker(string name, Transform parent)
    {
        var go = Ui(name, parent);
        go.AddComponent<Image>().sprite = new Sprite { name = name };
        go.SetActive(false);
        return go;
    }

    static GameObject Ui(string name, Transform parent)
    {
        // Passing typeof(RectTransform) gives the object a RectTransform, as UI objects use.
        var go = new GameObject(name, typeof(RectTransform));
        go.transform.parent = parent;
        return go;
    }

    static Text Label(string name, Transform parent, string text)
    {
        var label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Slider Slider(string name, Transform parent, float min, float max)
    {
        var slider = Ui(name, parent).AddComponent<Slider>();
        slider.maxValue = max;
        slider.minValue = min;
        return slider;
    }

    /// <summary>A button; a localized label list gets the button's caption.</summary>
    static Button Button(string name, Transform parent, UnityAction action, List<Text> caption = null)
    {
        var button = Ui(name, parent).AddComponent<Button>();
        // A null action adds no listener, as with the collection row's sell button.
        if (action != null)
        {
            button.onClick.AddListener(action);
        }
        // Given a caption list, a child Text named Label is made and added to it; with null, the
        // button has no label of its own.
        caption?.Add(Label("Label", button.transform, ""));
        return button;
    }

    /// <summary>A panel, hidden until the game shows it, with its localized title.</summary>
    static GameObject Panel(string name, List<Text> title)
    {
        var panel = Ui(name, null);
        // title must not be null, because Add on a null list throws a NullReferenceException;
        // every caller passes one of LocalizationManager's lists.
        title.Add(Label("Title", panel.transform, ""));
        panel.SetActive(false);
        return panel;
    }

    static Button Upgrade(string name, UpgradesPanel upgrades, List<Text> caption, UnityAction action, out GameObject effect, out GameObject videoBadge)
    {
        var button = Button(name, null, action, caption);
        // These Adds keep the four lists aligned: the nth call fills index n of each, which is why
        // Build's call order matters.
        upgrades.upgradeButtons.Add(button);
        upgrades.priceTexts.Add(Label("Price", button.transform, ""));
        upgrades.levelTexts.Add(Label("Level", button.transform, ""));
        upgrades.amountTexts.Add(Label("Amount", button.transform, ""));
        // Both out objects are made as children of the button and start hidden.
        effect = Effect("Effect", button.transform);
        videoBadge = Marker("VideoBadge", button.transform);
        return button;
    }
}
