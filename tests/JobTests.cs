// One test for each job of the program, through the scenes that examples/Play builds and the player's input.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>
/// Each fact begins with Start, Menu or Play, which delete the previous run's prefs file and reset
/// the SDK flags, so no saved data carries between facts. Parallel runs are turned off for the
/// assembly because every fact shares the same scenes, PlayerPrefs and console writer.
/// </summary>
public class JobTests
{
    [Fact]
    public void SplashAndFirstLoad()
    {
        // The timings add up to the 8 seconds Menu waits. The logo "ktxx" is up at 2.4 s and gone
        // by 4.7 s, and the loading bar is mid-way at that point. The Menu scene is active by 8 s.
        Start();
        Do("wait 2.4");
        Assert.True(Shown("ktxx"));
        Do("wait 2.3");
        Assert.False(Shown("ktxx"));
        float fill = Fill("LoadingBar");
        Assert.InRange(fill, 0.3f, 0.99f);
        // The label is the fill truncated to a whole percent: a fill of 0.457 gives (int)45.7 =
        // 45, shown as "45%".
        Assert.Equal((int)(fill * 100) + "%", Text("LoadingText"));
        Do("wait 3.3");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void StartAGame()
    {
        Menu();
        // The StartButton goes through LoadGame before GameScene, which is why Play waits 8 s
        // after clicking it.
        Do("click StartButton", "wait 2");
        Assert.Equal("LoadGame", Scene);
        Assert.InRange(Fill("LoadingBar"), 0.3f, 0.99f);
        Do("wait 6");
        Assert.Equal("GameScene", Scene);
    }

    [Fact]
    public void Leave()
    {
        Play();
        // Hunger is emptied a frame before each click, and the back and restart buttons are
        // clicked in that state.
        Player.curHug = 0;
        Do("wait 0.1", "click BackToMenuButton", "wait 0.1");
        Assert.Equal("Menu", Scene);
        Do("click StartButton", "wait 8");
        Player.curHug = 0;
        Do("wait 0.1", "click RestartButton", "wait 0.1");
        Assert.Equal("GameScene", Scene);
        Assert.False(Player.isDie);
        // Once the restart has cleared isDie and hunger is no longer empty, the same back button
        // leaves the player in GameScene.
        Do("wait 0.1", "click BackToMenuButton", "wait 0.1");
        Assert.Equal("GameScene", Scene);

        // With SHOW_NOTICE the exit first shows the GiftBG offer and quits a second later.
        // MenuRules checks the quit without the offer.
        Menu(flags: "SHOW_NOTICE=1");
        Do("click ExitButton");
        Assert.True(Shown("GiftBG"));
        Do("wait 1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void GoldAndPanels()
    {
        Menu("{\"Golds\":250}", "SHOW_SHOP=1");
        // The same saved gold appears in all three labels as soon as the menu loads.
        Assert.All(new[] { "glodValueText", "glodValueTextShop", "lvupgold" }, t => Assert.Equal("250", Text(t)));
        Assert.All(new[] { "ShopBG", "LevelUpBG", "GoldShopBG", "watchADBT" }, p => Assert.False(Shown(p)));
        Do("click ShopButton");
        Assert.True(Shown("ShopBG"));
        // With SHOW_SHOP the level-up panel's lvtoshop button closes that panel and opens the gold
        // shop in one click.
        Do("click ShopCloseButton", "click LevelUpButton", "click lvtoshop");
        Assert.False(Shown("ShopBG"));
        Assert.False(Shown("LevelUpBG"));
        Assert.True(Shown("GoldShopBG"));
    }

    [Fact]
    public void Upgrades()
    {
        Menu("{\"Golds\":100}");
        Do("click LevelUpButton", "click UpHpButton", "wait 0.1");
        // The first HP upgrade costs 10 (100 → 90), and the next price shown is 15.
        Assert.Equal(90, Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("PlayerHpLv"));
        Assert.Equal("LV.1", Text("hpLvtext"));
        Assert.Equal("15", Text("hpt"));
        Do("click UpEpButton", "click UpThirstyButton", "click UpHugButton", "click StartButton", "wait 8");
        // One upgrade each makes maxHp 505 and the other three maxima 110 once GameScene loads.
        Assert.Equal(new[] { 505f, 110, 110, 110 }, new[] { Player.maxHp, Player.maxEp, Player.maxHug, Player.maxThp });
    }

    [Fact]
    public void BuySkins()
    {
        Menu("{\"Golds\":2500}");
        Do("click buySkin1BT", "wait 0.1");
        // Skin 1 costs 2000 (2500 → 500). Skin 2 is refused with the 500 left: gold is unchanged,
        // and one lack notice child appears under lackPos.
        Assert.Equal(500, Gold);
        Assert.True(Shown("equipSkin1BT"));
        Assert.False(Shown("buySkin1BT"));
        Do("click buySkin2BT");
        Assert.Equal(500, Gold);
        Assert.Equal(1, GameObject.Find("lackPos").transform.childCount);
        Assert.False(Shown("equipSkin2BT"));
    }

    [Fact]
    public void EquipSkin()
    {
        Menu("{\"hasBuySkin2\":\"true\"}");
        Do("click equipSkin2BT", "wait 0.1");
        // Equipping swaps the button sprites: the chosen skin's button shows "equipped" and the
        // default's shows "owned".
        Assert.Equal("equipped", Get<Button>("equipSkin2BT").image.sprite.name);
        Assert.Equal("owned", Get<Button>("defaultSkinBT").image.sprite.name);
        Do("click StartButton", "wait 8");
        // Skin 2 spawns the "red" prefab as a child of an object named with "p", at its parent's
        // position, and tints the brown_bea4 material grey.
        var player = GameObject.Find("red(Clone)");
        Assert.StartsWith("p", player.transform.parent.name);
        Assert.Equal(player.transform.parent.position, player.transform.position);
        Assert.Equal(Color.grey, Get<SkinnedMeshRenderer>("brown_bea4").materials[0].color);
    }

    [Fact]
    public void BuyGoldWithMoney()
    {
        Menu();
        Do("click GoldShopButton", "click SixYuanButton", "wait 0.1");
        // A click with no answer from Paid only logs message 0 and adds no gold.
        Assert.Contains("u3dToJava_msg == 0", Out.ToString());
        Assert.Equal(0, Gold);
        int gold = 0;
        // Each click followed by Paid credits only that button's amount, so the running total goes
        // 100, 300, 800.
        foreach (var (button, amount) in new[] { ("SixYuanButton", 100), ("TenYuanButton", 200), ("TwentyYuanButton", 500) })
        {
            Do("click " + button);
            Paid();
            Assert.Equal(gold += amount, Gold);
        }
    }

    [Fact]
    public void AdsAndSlides()
    {
        Menu(flags: "SHOW_AD=1");
        // At 0.4 s the slide image is still between its start (-1620) and end (-547) x; it reaches
        // -547 by 0.9 s. The back button returns it to -1620.
        Do("click ShopButton", "click ShopAdButton", "wait 0.4");
        Assert.Contains("u3dToJava_msg == 101", Out.ToString());
        Assert.InRange(Local("s1Ima").x, -1620, -547);
        Do("wait 0.5");
        Assert.Equal(new Vector3(-547, 91), Local("s1Ima"));
        Do("click ShopItemsBackButton", "click LevelUpButton", "click LevelUpSlideButton", "wait 1");
        Assert.Equal(new Vector3(-1620, 91), Local("s1Ima"));
        Assert.Equal(new Vector3(-440, 164), Local("lvima1"));
        // The level-up slide moves lvima1 from -440 back to -1473, and the watchADBT click logs
        // message 99.
        Do("click LevelUpSlideBackButton", "click GoldShopButton", "click watchADBT", "wait 1");
        Assert.Equal(new Vector3(-1473, 164), Local("lvima1"));
        Assert.Contains("u3dToJava_msg == 99", Out.ToString());
    }

    [Fact]
    public void Reset()
    {
        Menu("{\"Golds\":50,\"hasBuySkin1\":\"true\",\"hasEquipSkin1\":\"true\",\"hasEquipDefault\":\"false\"}");
        // The L key deletes these four keys at once. The gold label reads "0" only after the next
        // frame.
        Do("key L");
        Assert.DoesNotContain(new[] { "Golds", "hasBuySkin1", "hasEquipSkin1", "hasEquipDefault" }, PlayerPrefs.HasKey);
        Do("wait 0.1");
        Assert.Equal("0", Text("glodValueText"));
    }

    [Fact]
    public void Parallax()
    {
        Menu();
        // Each parallax layer moves by its own amount for the same tilt, so each is checked
        // against its own range after 3 s.
        Do("tilt 0 1 0", "wait 3");
        Assert.InRange(Local("Parallax1").x, -662, -650);
        Assert.InRange(Local("Parallax2").x, 80, 81);
        Assert.InRange(Local("Parallax4").x, -290, -280);
        Do("tilt 2 0 0", "wait 3");
        Assert.InRange(Local("Parallax3").y, 238, 240);
    }

    [Fact]
    public void DailySignIn()
    {
        Menu("{\"Golds\":5}");
        Do("click SignButton");
        // The first sign-in adds 20 (5 → 25), marks Signed1 only, and removes the sign panel
        // within 1.1 s.
        Assert.Equal(25, Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("SignNum"));
        Assert.True(Shown("Signed1"));
        Assert.False(Shown("Signed2"));
        Do("wait 1.1");
        Assert.Null(GameObject.Find("SignPanel"));
    }

    [Fact]
    public void LimitedTimeGift()
    {
        Menu();
        // The clock reads 00:29:59 once Menu's 8 s wait is over.
        Assert.Equal("00:29:59", Text("ClockText"));
        Do("click LimitGiftButton");
        Assert.True(Shown("GiftListText"));
        Do("click LimitCloseButton");
        Assert.False(Shown("GiftListText"));
        // Buying without a Paid answer logs message 90 and leaves the panel open. With Paid it is
        // destroyed.
        Do("click LimitGiftButton", "click LimitBuyButton", "wait 0.1");
        Assert.Contains("u3dToJava_msg == 90", Out.ToString());
        Assert.True(Shown("LimitTimePanel"));
        Do("click LimitBuyButton");
        Paid();
        Do("wait 0.1");
        Assert.Null(GameObject.Find("LimitTimePanel"));
    }

    [Fact]
    public void GiftOffers()
    {
        // SHOW_NOTICE=2 shows the game gift at once and the GiftBGPer offer by 27 s. The
        // per-gift's payment credits 700 (0 → 700), and emptying thirst brings up the die gift.
        Play("{\"Golds\":0}", "SHOW_NOTICE=2");
        Assert.True(Shown("GiftBGGame"));
        Do("click GameGiftCloseButton");
        Assert.False(Shown("GiftBGGame"));
        Do("wait 27");
        Assert.True(Shown("GiftBGPer"));
        Do("click PerGiftGetButton");
        Assert.False(Shown("GiftBGPer"));
        Assert.Contains("u3dToJava_msg == 90", Out.ToString());
        Paid();
        Assert.Equal(700, Gold);
        Player.curThp = 0;
        Do("wait 0.1");
        Assert.True(Shown("GiftBGDie"));
        Do("click DieGiftCloseButton", "wait 0.1");
        Assert.False(Shown("GiftBGDie"));
    }

    [Fact]
    public void PaySdkBridge()
    {
        // isInit turns true only after a frame. Each flag set to 1 reads back as the string "1",
        // and isShenHeBao stays "0".
        Start(flags: "SHOW_NOTICE=1 SHOW_SHOP=1 SHOW_AD=1");
        var pay = LorbetraPay.Instance;
        Assert.False(pay.isInit);
        Do("wait 0.1");
        Assert.True(pay.isInit);
        Assert.Equal(new[] { "1", "1", "1", "0" }, new[] { pay.isShowNotice, pay.isShowShop, pay.isShowAD, pay.isShenHeBao });
        int closed = 0;
        LorbetraPay.NoPaySdkCallback = () => closed++;
        // Message 90 with no pay answer calls NoPaySdkCallback once within the frame.
        pay.u3dToJava_msg("90");
        Do("wait 0.1");
        Assert.Equal(1, closed);
        // Gold codes 0 to 3 add 100, 200, 500 and 700, giving the cumulative totals 100, 300, 800,
        // 1500.
        foreach (var (code, gold) in new[] { ("0", 100), ("1", 300), ("2", 800), ("3", 1500) })
        {
            pay.javaToU3d_GetGold(code);
            Assert.Equal(gold, Gold);
        }
    }

    [Fact]
    public void PopUpAndNotice()
    {
        Menu();
        JALRITIA_Manager.Instance.ShowPop("hello");
        // The pop-up is parented to the scene's "Canvas". After the scene change it again finds a
        // "Canvas" there.
        Assert.Equal("Canvas", GameObject.Find("PopUI(Clone)").transform.parent.name);
        Assert.Equal("hello", Text("PopText"));
        int received = 0;
        // A notice given 1 has a receive button; clicking it calls the callback once and destroys
        // the notice.
        JALRITIA_Manager.Instance.ShowNotice(() => received++, 1);
        Do("wait 0.1", "click NoticeReceiveButton", "wait 0.1");
        Assert.Equal(1, received);
        Assert.Null(GameObject.Find("Notice(Clone)"));
        Do("click StartButton", "wait 0.1");
        JALRITIA_Manager.Instance.ShowPop("again");
        Assert.Equal("Canvas", GameObject.Find("PopUI(Clone)").transform.parent.name);
    }

    [Fact]
    public void ShowAndHideUI()
    {
        Menu(flags: "SHOW_NOTICE=1");
        var manager = JALRITIA_GameManager.Instance;
        Do("click SignCloseButton");
        Assert.True(Shown("NoticeUI"));
        Do("click NoticeUICloseButton");
        Assert.Null(GameObject.Find("NoticeUI"));
        Do("click NoticeUIButton");
        Assert.True(Shown("NoticeUI"));
        Do("click TestButton");
        Assert.Contains("点到了测试按钮", Out.ToString());
        Do("click StartButton", "wait 8");
        // The manager is the same instance after GameScene loads. The bool check uses Unity's
        // overload, so it also fails if that instance was destroyed.
        Assert.True(manager == JALRITIA_GameManager.Instance && manager);
    }

    [Fact]
    public void GoldStoreCalls()
    {
        Start();
        // Trace: 0, add 50 → 50, pay 30 → 20 and true, set 7 → 7.
        Assert.Equal(0, JALRITIA_DataSave.GetGold());
        Assert.Equal(50, JALRITIA_DataSave.AddGold(50));
        Assert.True(JALRITIA_DataSave.PayGold(30));
        Assert.Equal(7, JALRITIA_DataSave.SetGold(7));
        Assert.Equal(7, JALRITIA_DataSave.GetGold());
    }

    [Fact]
    public void JsonPlayerData()
    {
        Start();
        JsonManager.ClearData();
        JsonManager.AddGoldWithCount(5);
        JsonManager.AddGoldWithType("2");
        JsonManager.AddGoldWithType("90");
        // The 5 added by count is paid back, so the two typed additions alone make the 1500 stored
        // as JSON.
        Assert.True(JsonManager.PayGold(5));
        Assert.Equal("{\"Gold\":1500}", PlayerPrefs.GetString("the_player_data"));
    }

    [Fact]
    public void Move()
    {
        Play();
        var player = Player.transform;
        Vector3 start = player.position;
        // Dragging for a second walks 7 units with the walk sound on, and the camera follows 10
        // units behind in z.
        Do("drag 0 50", "wait 1");
        Assert.Equal(7, Vector3.Distance(start, player.position), 0.5f);
        Assert.True(Get<AudioSource>("walk").isPlaying);
        Assert.Equal(player.position.z - 10, GameObject.Find("Main Camera").transform.position.z, 0.5f);
        // Holding LeftShift for a second runs 12 more units (7 → 19), and the walk sound is off
        // after release.
        Do("holdkey LeftShift 1", "release", "wait 0.1");
        Assert.Equal(19, Vector3.Distance(start, player.position), 0.5f);
        Assert.False(Get<AudioSource>("walk").isPlaying);
        Do("drag 50 50", "wait 1", "release");
        Assert.Equal(9, player.eulerAngles.y, 0.5f);
        Do("click SwipeLeftButton", "wait 1", "click SwipeStopButton");
        // A diagonal drag turns the player to 9°. A second of SwipeLeft turns 15° the other way,
        // wrapping to 354°.
        Assert.Equal(360 - 6, player.eulerAngles.y, 0.5f);
    }

    [Fact]
    public void Survive()
    {
        // After 68 s hunger is at 25–30% and its notice is up, while thirst's is not. By 98 s the
        // player has died, earning 7 gold (10 → 17). The saved level resets to 0, and message 100
        // is logged exactly once.
        Play("{\"Golds\":10,\"PlayerLevel\":4}", "SHOW_AD=1");
        Do("wait 68");
        Assert.True(Shown("hugNotice"));
        Assert.False(Shown("thirstyNotice"));
        Assert.InRange(Fill("HugBar"), 0.25f, 0.3f);
        Assert.False(Player.isDie);
        Do("wait 30");
        Assert.True(Player.isDie);
        Assert.True(Shown("DieScreen"));
        Assert.Equal("7", Text("playerDieGolds"));
        Assert.Equal(17, Gold);
        Assert.Equal(0, PlayerPrefs.GetInt("PlayerLevel"));
        Assert.Single(Out.ToString().Split('\n'), line => line.EndsWith("u3dToJava_msg == 100"));
    }

    [Fact]
    public void AttackAndLevelUp()
    {
        Play();
        var sheep = Beside<Sheep>("Sheep");
        Do("press atkBT");
        // One attack takes the sheep from 80 to 60 hp and spends 20 of the player's 100 energy. It
        // also puts a hit label under the sheep's hitTextPos.
        Assert.Equal(60, sheep.hp);
        Assert.Equal(80, Player.curEp);
        Assert.Equal("HitValueCanvas(Clone)", sheep.hitTextPos.GetChild(0).name);
        Do("wait 1.2");
        Assert.True(Get<AudioSource>("sheepAtk").isPlaying);
        Assert.True(Player.curHp < Player.maxHp);
        for (int i = 0; i < 3; i++) Do("press atkBT", "wait 1.2");
        Assert.True(sheep.isdie);
        // The array adds an offset for whichever level the kill reached, so the sum is in 40–45
        // whether or not a level-up happened.
        Assert.InRange(new[] { 0, 20, 45 }[Player.playerLv] + Player.exp, 40, 45);
        Assert.Equal("LV." + Player.playerLv, Text("lvText"));
    }

    [Fact]
    public void EatAndDrink()
    {
        Play();
        var sheep = Beside<Sheep>("Sheep");
        // BeHit(80) kills the sheep so that it can be eaten. With hunger below max, eatbg appears
        // the next frame.
        sheep.BeHit(80);
        Player.curHug = 50;
        Do("wait 0.1");
        Assert.True(Shown("eatbg"));
        Do("hold eatBT 1.1");
        Assert.Equal(Player.maxHug, Player.curHug, 0.1f);
        // Eating for 1.1 s fills hunger and destroys the carcass; Unity's bool overload reads a
        // destroyed object as false.
        Assert.False(sheep);
        Assert.False(Shown("eatbg"));
        Assert.False(Shown("drinkbg"));
        // The drink button appears at this position once thirst is below max and is hidden again
        // at the origin.
        Player.transform.position = new Vector3(30, 0, 17);
        Player.curThp = 50;
        Do("wait 0.1");
        Assert.True(Shown("drinkbg"));
        Do("hold drinkBT 1.1", "wait 0.1");
        Assert.Equal(Player.maxThp, Player.curThp, 0.1f);
        Player.transform.position = Vector3.zero;
        Do("wait 0.1");
        Assert.False(Shown("drinkbg"));
    }

    [Fact]
    public void SkillsByLevel()
    {
        Play("{\"PlayerLevel\":20}");
        Assert.All(new[] { "runLock", "hawlLock", "sleepLock", "cureLock" }, l => Assert.False(Shown(l)));
        var deer = Beside<Deer>("Deer");
        // At level 20 a howl sends a nearby deer running, 13 units away after a second. canEscape
        // ends by about 4.1 s.
        Do("press hawlBT", "wait 1");
        Assert.True(deer.canEscape);
        Assert.True(deer.anm.GetCurrentAnimatorStateInfo(0).IsName("run"));
        Assert.Equal(13, Vector3.Distance(Player.transform.position, deer.transform.position), 0.5f);
        Do("wait 3.1");
        Assert.False(deer.canEscape);
        deer.transform.position = new Vector3(999, 0, 999);
        Player.curHp = 100;
        // Two seconds of sleep raise hp from 100 to 130. A second press wakes the player, and cure
        // restores full hp while filling the cooldown mask to 1.
        Do("press sleepBT", "wait 2");
        Assert.True(Player.isSleep);
        Assert.Equal(130, Player.curHp, 1f);
        Do("press sleepBT", "press cureBT");
        Assert.False(Player.isSleep);
        Assert.Equal(Player.maxHp, Player.curHp);
        Assert.Equal(1, Fill("cureMask"), 0.01f);
    }

    [Fact]
    public void AnimalsAndDinosaurs()
    {
        Play();
        var longneck = GameObject.Find("Longneck").GetComponent<Enemy_Base>();
        // The Longneck placed at z 400 walks toward smaller z, more than 4 units in a second.
        longneck.transform.position = new Vector3(0, 0, 400);
        Do("wait 1");
        Assert.True(longneck.transform.position.z < 400 - 4);
        Assert.True(longneck.anm.GetCurrentAnimatorStateInfo(0).IsName("walk"));
        var tiger = Beside<Tiger>("Tiger");
        // A tiger that is attacked hits back for 40 within 1.1 s. Moved below y -41, it is
        // destroyed on the next frame.
        Do("press atkBT", "wait 1.1");
        Assert.True(Get<AudioSource>("tigerAtk").isPlaying);
        Assert.Equal(Player.maxHp - 40, Player.curHp);
        tiger.transform.position = new Vector3(0, -41, 0);
        Do("wait 0.1");
        Assert.False(tiger);
    }

    [Fact]
    public void Spawning()
    {
        Play();
        Vector3 player = Player.transform.position;
        // GameScene starts with 4 deer, 5 sheep and 4 tigers, all within 720 units of the player.
        foreach (var (tag, count) in new[] { ("Deer", 4), ("Sheep", 5), ("Tiger", 4) })
        {
            var animals = GameObject.FindGameObjectsWithTag(tag);
            Assert.Equal(count, animals.Length);
            Assert.All(animals, a => Assert.True(Vector3.Distance(a.transform.position, player) < 720));
        }
        var gone = GameObject.FindGameObjectsWithTag("Sheep")[0];
        // A sheep below y -50 is destroyed and replaced, so the count stays 5.
        gone.transform.position = new Vector3(0, -50, 0);
        Do("wait 0.1");
        Assert.False(gone);
        Assert.Equal(5, GameObject.FindGameObjectsWithTag("Sheep").Length);
    }

    [Fact]
    public void Tasks()
    {
        Play();
        // Each task in the way is timed out by cutting its limit to 0.05 s, until the kill task
        // Task1 comes up.
        while (!(Task is Task1))
        {
            Task.taskLimitedTime = 0.05f;
            Do("wait 0.2");
        }
        var task = Task;
        Assert.Equal("0/3", Text("killAmoumt"));
        // Killing three sheep completes it: 3/3, a finish notice, and enough exp for level 2.
        // Within 2 s it is destroyed and the next task takes its place.
        foreach (var sheep in GameObject.FindGameObjectsWithTag("Sheep").Take(3)) sheep.GetComponent<Sheep>().BeHit(80);
        Do("wait 0.1");
        Assert.Equal("3/3", Text("killAmoumt"));
        Assert.True(Shown("finishNotiece"));
        Assert.True(Player.playerLv >= 2);
        Do("wait 2");
        Assert.False(task);
        Assert.NotNull(Task);
        // The shouqirenwubt button toggles TaskBG between (-494, 0) and (-300, 200).
        Do("click shouqirenwubt");
        Assert.Equal(new Vector3(-494, 0), Local("TaskBG"));
        Do("click shouqirenwubt");
        Assert.Equal(new Vector3(-300, 200), Local("TaskBG"));
    }

    [Fact]
    public void PlayAsTriDinosaur()
    {
        // Skin 1 spawns tric with a black material. Zeroing its hp ends the run with the
        // DieScreen.
        Play("{\"hasEquipDefault\":\"false\",\"hasEquipSkin1\":\"true\"}");
        var tric = GameObject.Find("tric(Clone)").GetComponent<TriDinosaur>();
        Assert.Equal(Color.black, Get<SkinnedMeshRenderer>("brown_bea4").materials[0].color);
        Do("press atkBT");
        Assert.True(tric.anm.GetCurrentAnimatorStateInfo(0).IsName("atk"));
        tric.curHp = 0;
        Do("wait 0.1");
        Assert.True(tric.isDie);
        Assert.True(Shown("DieScreen"));
    }

    [Fact]
    public void MoveWithWsADKeys()
    {
        Start();
        var box = new GameObject("box").AddComponent<WsAD>().transform;
        Do("holdkey W 1");
        // Holding W, A or D for a second moves the box 444 units along its axis, so D undoes A and
        // x returns to 0.
        Assert.Equal(444, box.position.z, 1f);
        Do("holdkey A 1");
        Assert.Equal(-444, box.position.x, 1f);
        Do("holdkey D 1");
        Assert.Equal(0, box.position.x, 1f);
    }
}
