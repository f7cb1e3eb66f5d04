// The game's scenes and prefabs, built in code with the objects, tags, components and inspector values that the scripts
// look up or that a scene wires, as Unity's editor would hold them. Art is left out: sprites are named placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Prefabs made in Start and handed to scripts when Menu and GameScene are built; they must be
    /// set before Engine.Start loads the first scene.
    /// </summary>
    static GameObject rex, red, tric, deer, sheep, tiger, lackNotice, popPrefab, noticePrefab;

    /// <summary>Starts a new run at FirstLoad; PlayerPrefs use the given file, else env PLAYERPREFS_FILE.</summary>
    public static void Start(string prefsFile = null)
    {
        // Resetting first drops the previous run's objects, scenes and resources, so Start can be
        // called again for a new run.
        Engine.Reset(prefsFile);
        // A scene is only a name for a builder method; loading the scene runs that method to
        // create its objects.
        Engine.RegisterScene("FirstLoad", FirstLoad);
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("LoadGame", LoadGame);
        Engine.RegisterScene("GameScene", GameScene);
        // Prefab builds these trees outside every scene, so they get no messages and serve only as
        // sources for copies.
        rex = Engine.Prefab(() => Player("rex", typeof(PlayerState)));
        red = Engine.Prefab(() => Player("red", typeof(PlayerState)));
        tric = Engine.Prefab(() => Player("tric", typeof(TriDinosaur)));
        // Each animal is tagged with its kind and gets a collider radius of 1.
        deer = Engine.Prefab(() => Animal("deer", "Deer", typeof(Deer), 1));
        sheep = Engine.Prefab(() => Animal("sheep", "Sheep", typeof(Sheep), 1));
        tiger = Engine.Prefab(() => Animal("tiger", "Tiger", typeof(Tiger), 1));
        // DestroyLack on this notice removes each copy one second after it starts.
        lackNotice = Engine.Prefab(() => UI("LackNotice", null, typeof(Image), typeof(DestroyLack)));
        popPrefab = Engine.Prefab(() =>
        {
            var pop = UI("PopUI", null, typeof(Image), typeof(JALRITIA_PopUI));
            // The popup's text child is wired in here, so SetText has a target.
            pop.GetComponent<JALRITIA_PopUI>().PopText = Txt("PopText", pop.transform);
            return pop;
        });
        noticePrefab = Engine.Prefab(() =>
        {
            var notice = UI("Notice", null, typeof(Image), typeof(JALRITIA_NoticeUI)).GetComponent<JALRITIA_NoticeUI>();
            // The notice buttons get no listeners here; JALRITIA_NoticeUI adds its own in Start
            // and hides the get button in Awake.
            notice.GetBtn = Btn("NoticeReceiveButton", notice.transform, null);
            notice.CloseBtn = Btn("NoticeCloseButton", notice.transform, null);
            return notice.gameObject;
        });
        // Registered as task1 to task5, the names TaskGenerator loads. The loop variable is new in
        // each pass, so each builder makes its own task type.
        foreach (var task in new[] { typeof(Task1), typeof(Task2), typeof(Task3), typeof(Task4), typeof(Task5) })
            Engine.resources[task.Name.ToLower()] = Engine.Prefab(() =>
            {
                var g = UI(task.Name.ToLower(), null, task);
                // noticeText sits inside the finishNotiece image, while killAmoumt and timer are
                // direct children of the task.
                Txt("noticeText", Img("finishNotiece", g.transform).transform);
                Txt("killAmoumt", g.transform);
                Txt("timer", g.transform);
                return g;
            });
        Engine.resources["HitValueCanvas"] = Engine.Prefab(() => Obj("HitValueCanvas", null, typeof(HitText)));
        // Loading FirstLoad runs its builder now and then wakes its scripts.
        Engine.Start("FirstLoad");
    }

    static void FirstLoad()
    {
        var canvas = Canvas();
        Img("ktxx", canvas);
        // The loading bar image carries SceneLoader, with LoadingText as its child.
        LoadingBar<SceneLoader>(canvas);
        // The Android stub finds this object by the name LorbetraPay to deliver its answers, so
        // the name must stay.
        Obj("LorbetraPay", null, typeof(LorbetraPay));
    }

    static void LoadGame() => LoadingBar<LoadGameScene>(Canvas());

    static void Menu()
    {
        // MenuManager is created first and its fields are filled below. Scripts wake only after
        // the whole builder returns, so every field is set before Awake.
        var mm = Obj("MenuManager", null, typeof(MenuManager)).GetComponent<MenuManager>();
        mm.normal = Obj("normal", null, typeof(AudioSource)).GetComponent<AudioSource>();
        mm.buy = Obj("buy", null, typeof(AudioSource)).GetComponent<AudioSource>();
        // Button state sprites are named placeholders.
        mm.hasEqiupSprite = new Sprite("equipped");
        mm.buyButNoteqiupSprite = new Sprite("owned");
        mm.unBuySprite = new Sprite("not bought");
        mm.lackNotice = lackNotice;
        var ui = Obj("JALRITIA_UIManager", null, typeof(JALRITIA_UIManager)).GetComponent<JALRITIA_UIManager>();
        var canvas = Canvas();

        var shake = UI("Parallax", canvas, typeof(ShakeMenu)).GetComponent<ShakeMenu>();
        shake.s1 = Img("Parallax1", shake.transform, 0, 0);
        shake.s2 = Img("Parallax2", shake.transform, 60, -20);
        shake.s3 = Img("Parallax3", shake.transform, 280, 255);
        shake.s4 = Img("Parallax4", shake.transform, -150, 0);

        // Btn wires each button to a manager method, so the click command on StartButton calls
        // StartGame.
        Btn("StartButton", canvas, mm.StartGame);
        Btn("ExitButton", canvas, mm.ExitGame);
        Txt("glodValueText", canvas);
        // The skin buttons are made without listeners here.
        foreach (var name in new[] { "defaultSkinBT", "buySkin1BT", "buySkin2BT", "buySkin3BT", "equipSkin1BT", "equipSkin2BT", "equipSkin3BT" })
            Btn(name, canvas, null);
        Img("btBg", canvas);

        // Panel also makes ShopButton on the canvas to show the panel and ShopCloseButton inside
        // it to hide it; the close name is ShopBG with BG dropped.
        var shop = Panel("ShopBG", "ShopButton", canvas, mm);
        Txt("glodValueTextShop", shop);
        mm.s1Ima = Img("s1Ima", shop, -1620, 91);
        mm.s2Ima = Img("s2Ima", shop, -1296, 91);
        mm.s3Ima = Img("s3Ima", shop, 1331, 91);
        mm.s4Ima = Img("s4Ima", shop, 1654, 91);
        Btn("ShopAdButton", shop, mm.ShowADInShop);
        Btn("ShopItemsBackButton", shop, mm.BackToStartPos);

        var levelUp = Panel("LevelUpBG", "LevelUpButton", canvas, mm);
        Txt("lvupgold", levelUp);
        mm.lvima1 = Img("lvima1", levelUp, -1473, 164);
        // Each stat's level text, value text and upgrade button are children of that stat's image.
        mm.hpLvtext = Txt("hpLvtext", mm.lvima1.transform);
        mm.hpt = Txt("hpt", mm.lvima1.transform);
        Btn("UpHpButton", mm.lvima1.transform, mm.UpHp);
        mm.lvima2 = Img("lvima2", levelUp, -1238, 164);
        mm.thirstyLvtext = Txt("thirstyLvtext", mm.lvima2.transform);
        mm.tht = Txt("tht", mm.lvima2.transform);
        Btn("UpThirstyButton", mm.lvima2.transform, mm.UpThirsty);
        mm.lvima3 = Img("lvima3", levelUp, 1360, 164);
        mm.hugLvtext = Txt("hugLvtext", mm.lvima3.transform);
        mm.hugt = Txt("hugt", mm.lvima3.transform);
        Btn("UpHugButton", mm.lvima3.transform, mm.UpHug);
        mm.lvima4 = Img("lvima4", levelUp, 1508, 164);
        mm.epLvtext = Txt("epLvtext", mm.lvima4.transform);
        mm.ept = Txt("ept", mm.lvima4.transform);
        Btn("UpEpButton", mm.lvima4.transform, mm.UpEp);
        Btn("lvtoshop", levelUp, mm.LvToShop);
        Btn("LevelUpSlideButton", levelUp, mm.LvUpTween);
        Btn("LevelUpSlideBackButton", levelUp, mm.LvUpBcakPos);

        var goldShop = Panel("GoldShopBG", "GoldShopButton", canvas, mm);
        Btn("SixYuanButton", goldShop, mm.SixYuanBT);
        Btn("TenYuanButton", goldShop, mm.TenYuanBT);
        Btn("TwentyYuanButton", goldShop, mm.TwentyYuanBT);
        mm.watchADBT = Btn("watchADBT", goldShop, mm.WatckAD);

        // Offer makes GiftGetButton and GiftCloseButton inside GiftBG, wired to the Gift script's
        // GetGift and Close.
        Offer<Gift>("GiftBG", "Gift", canvas);
        // lackPos is an empty UI object with only a RectTransform.
        UI("lackPos", canvas);

        // The sign panel is an image, and JALRITIA_LoginDayUI is added to it after it is made.
        var sign = Img("SignPanel", canvas).gameObject.AddComponent<JALRITIA_LoginDayUI>();
        sign.IsTest = false;
        // The chained assignment gives SignBtn and signBtn the same button.
        sign.SignBtn = sign.signBtn = Btn("SignButton", sign.transform, null);
        sign.CloseBtn = Btn("SignCloseButton", sign.transform, null);
        sign.btnSprite = new[] { new Sprite("signed"), new Sprite("sign") };
        // Seven images, Signed1 to Signed7, stored as their GameObjects.
        sign.signIma = Enumerable.Range(1, 7).Select(i => Img("Signed" + i, sign.transform).gameObject).ToArray();
        var notice = Img("NoticeUI", canvas).gameObject;
        // Both lambdas capture the same notice object, so the show and close buttons act on one
        // panel.
        Btn("NoticeUICloseButton", notice.transform, () => ui.HideUI(notice));
        Btn("NoticeUIButton", canvas, () => ui.ShowUI(notice));
        Btn("TestButton", canvas, ui.OnTestBtnClick);
        // The game manager's LoginDay points at the sign panel built above.
        Obj("JALRITIA_GameManager", null, typeof(JALRITIA_GameManager)).GetComponent<JALRITIA_GameManager>().LoginDay = sign.gameObject;
        var manager = Obj("JALRITIA_Manager", null, typeof(JALRITIA_Manager)).GetComponent<JALRITIA_Manager>();
        manager.pfPop = popPrefab;
        manager.pfNotice = noticePrefab;

        var limit = Img("LimitTimePanel", canvas).gameObject.AddComponent<JALRITIA_LimitTime>();
        limit.m_ClockText = Txt("ClockText", limit.transform);
        limit.GiftBtn = Btn("LimitGiftButton", limit.transform, null);
        limit.ShowGiftUI = Img("LimitGiftList", limit.transform).gameObject;
        limit.GiftListText = Txt("GiftListText", limit.ShowGiftUI.transform);
        limit.BuyGiftBtn = Btn("LimitBuyButton", limit.ShowGiftUI.transform, null);
        limit.XBtn = Btn("LimitCloseButton", limit.ShowGiftUI.transform, null);
        limit.WBtn = Btn("LimitMisclickButton", limit.ShowGiftUI.transform, null);
        // The gift text and MinuteTimer are set here by hand, where the editor would hold
        // inspector values.
        limit.GiftListStr = "700 gold";
        limit.MinuteTimer = 30;
    }

    static void GameScene()
    {
        var spawn = Obj("SpawnPlayer", null, typeof(SpawnPlayer)).GetComponent<SpawnPlayer>();
        spawn.rex = rex;
        spawn.red = red;
        spawn.tric = tric;
        // Four spawn points, p1 to p4, sit on a 60-unit grid: x is i % 2 * 60 and z is i / 2 * 60,
        // so i = 3 gives (60, 0, 60).
        for (int i = 0; i < 4; i++) Obj("p" + (i + 1), null).transform.position = new Vector3(i % 2 * 60, 0, i / 2 * 60);
        var camera = Obj("Main Camera", null, typeof(Camera), typeof(CameraFollow));
        // The MainCamera tag is what Camera.main looks for.
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 5, -10);
        var follow = camera.GetComponent<CameraFollow>();
        follow.canCameraFollow = true;
        // One AudioSource object is made per sound name.
        foreach (var name in new[] { "walk", "playerAtk", "playerhawl", "deerAtk", "sheepAtk", "tigerAtk", "greenatk", "stabatk", "longneckatk" })
            Obj(name, null, typeof(AudioSource));
        var canvas = Canvas();

        var joystick = Img("StickBG", canvas, -400, -200).gameObject.AddComponent<ETCJoystick>();
        var stick = Img("Stick", joystick.transform);
        // The thumb is the Stick image, which the drag and release commands move through
        // ETCJoystick.
        joystick.thumb = stick.rectTransform;
        // PlayerController sits on the Stick itself, and its methods back buttons made below.
        var pc = stick.gameObject.AddComponent<PlayerController>();
        pc.showRenwuSprite = new Sprite("show tasks");
        pc.hideRenwuSprite = new Sprite("hide tasks");
        Btn("shouqirenwubt", canvas, pc.TaskBgMove);
        var taskBg = Img("TaskBG", canvas, -300, 200);
        // taskPos is a child of TaskBG; TaskGenerator puts a task prefab under it whenever it is
        // empty.
        taskBg.gameObject.AddComponent<TaskGenerator>().taskPos = UI("taskPos", taskBg.transform);
        foreach (var name in new[] { "HpBar", "HugBar", "EnBar", "ThrBar", "ExpBar" }) Img(name, canvas);
        Txt("lvText", canvas);
        Img("eatProgress", Img("eatbg", canvas).transform);
        // drinkbg is the image that DetectWater finds by name and shows or hides by scale.
        Img("drinkProgress", Img("drinkbg", canvas).transform);
        foreach (var name in new[] { "hugNotice", "thirstyNotice", "runLock", "hawlLock", "sleepLock", "cureLock", "cureMask" }) Img(name, canvas);
        // The die screen holds its gold text and its two buttons.
        var die = Img("DieScreen", canvas).transform;
        Txt("playerDieGolds", die);
        Btn("BackToMenuButton", die, pc.BackToMenu);
        Btn("RestartButton", die, pc.RestartGame);
        Offer<GiftDie>("GiftBGDie", "DieGift", canvas);
        Offer<GiftPers>("GiftBGPer", "PerGift", canvas);
        Offer<GiftInGame>("GiftBGGame", "GameGift", canvas);
        Btn("SwipeLeftButton", canvas, follow.SwipeLeft);
        Btn("SwipeRightButton", canvas, follow.SwipeRight);
        Btn("SwipeStopButton", canvas, follow.SwipeStop);

        // The water is a collider of radius 10, tagged water. Its trigger child sits at the same
        // spot and reaches 13, so a player of radius 1 counts as inside up to 14 units from (30,
        // 0, 30).
        var water = Obj("water", null, typeof(Collider));
        water.tag = "water";
        water.transform.position = new Vector3(30, 0, 30);
        water.GetComponent<Collider>().radius = 10;
        var shore = Obj("WaterTrigger", water.transform, typeof(Collider), typeof(DetectWater)).GetComponent<Collider>();
        shore.isTrigger = true;
        shore.radius = 13;

        var spawner = Obj("EnemySpawner", null, typeof(EnemySpawner)).GetComponent<EnemySpawner>();
        spawner.deer = deer;
        spawner.sheep = sheep;
        spawner.tiger = tiger;
        // Three untagged dinosaurs with radius 2 are placed at fixed spots rather than spawned.
        Animal("GreenDinosaur", "Untagged", typeof(GreenDinosaur), 2).transform.position = new Vector3(150, 0, -150);
        Animal("StabDinosaur", "Untagged", typeof(StabDinosaur), 2).transform.position = new Vector3(-150, 0, -150);
        Animal("Longneck", "Untagged", typeof(Enemy_Base), 2).transform.position = new Vector3(0, 0, 250);
    }

    /// <summary>
    /// Players are tagged Player, which DetectWater checks. The brown_bea4 child's renderer gives
    /// the colour that Screen prints, and atkPos sits 2 units ahead and 1 up.
    /// </summary>
    static GameObject Player(string name, Type script)
    {
        var g = Obj(name, null, script, typeof(Animator), typeof(Collider));
        g.tag = "Player";
        g.GetComponent<Collider>().radius = 1;
        Obj("brown_bea4", g.transform, typeof(SkinnedMeshRenderer));
        Obj("atkPos", g.transform).transform.localPosition = new Vector3(0, 1, 2);
        return g;
    }

    static GameObject Animal(string name, string tag, Type script, float radius)
    {
        // GetComponent<Collider> below finds the BoxCollider, the only collider on the object.
        var g = Obj(name, null, script, typeof(Animator), typeof(Rigidbody), typeof(BoxCollider));
        g.tag = tag;
        g.GetComponent<Collider>().radius = radius;
        Obj("HitPos", g.transform).transform.localPosition = new Vector3(0, 2, 0);
        return g;
    }

    static void LoadingBar<T>(Transform canvas) where T : Component
    {
        var bar = Img("LoadingBar", canvas);
        bar.gameObject.AddComponent<T>();
        Txt("LoadingText", bar.transform);
    }

    // A panel that a menu button shows and its close button hides.
    static Transform Panel(string name, string openButton, Transform canvas, MenuManager mm)
    {
        var panel = Img(name, canvas);
        Btn(openButton, canvas, () => mm.SetImageVisible(panel));
        Btn(name.Replace("BG", "") + "CloseButton", panel.transform, () => mm.SetImageUnvisible(panel));
        return panel.transform;
    }

    static void Offer<T>(string name, string buttons, Transform canvas) where T : Gift
    {
        var gift = Img(name, canvas).gameObject.AddComponent<T>();
        Btn(buttons + "GetButton", gift.transform, gift.GetGift);
        Btn(buttons + "CloseButton", gift.transform, gift.Close);
    }

    /// <summary>
    /// Each call makes a new root named Canvas, so every scene gets its own.
    /// </summary>
    static Transform Canvas() => Obj("Canvas", null, typeof(RectTransform), typeof(Canvas)).transform;

    static GameObject Obj(string name, Transform parent, params Type[] components)
    {
        var g = new GameObject(name, components);
        // SetParent with false keeps the local position, rotation and scale; a null parent leaves
        // the object a root.
        if (parent) g.transform.SetParent(parent, false);
        return g;
    }

    /// <summary>
    /// UI objects carry a RectTransform as well as the given components.
    /// </summary>
    static GameObject UI(string name, Transform parent, params Type[] components) => Obj(name, parent, [typeof(RectTransform), .. components]);

    static Image Img(string name, Transform parent, float x = 0, float y = 0)
    {
        var image = UI(name, parent, typeof(Image)).GetComponent<Image>();
        // x and y go into the local position, with z at 0.
        image.transform.localPosition = new Vector3(x, y);
        return image;
    }

    static Text Txt(string name, Transform parent) => UI(name, parent, typeof(Text)).GetComponent<Text>();

    static Button Btn(string name, Transform parent, Action click)
    {
        var button = UI(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
        // A null click leaves the button without a listener, for scripts that add their own.
        if (click != null) button.onClick.AddListener(() => click());
        return button;
    }
}
