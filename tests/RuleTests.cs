// The rules, branches and error paths that the jobs rest on, grouped by part.
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;
using Object = UnityEngine.Object;

/// <summary>
/// Lacks counts the lack-of-gold notices under lackPos.
/// </summary>
public class MenuRules
{
    static int Lacks => GameObject.Find("lackPos").transform.childCount;

    [Fact]
    public void UpgradeCostGrowsWithTheLevelAndLackOfGoldShowsOneNoticeForASecond()
    {
        Menu("{\"Golds\":60,\"PlayerEpLv\":6}");
        // At EP level 6 the price is 52. Paying it leaves 8 of 60 and raises the price to 59.
        Assert.Equal("52", Text("ept"));
        Do("click LevelUpButton", "click UpEpButton");
        Assert.Equal(8, Gold);
        Assert.Equal("LV.7", Text("epLvtext"));
        Assert.Equal("59", Text("ept"));
        // With 8 gold both upgrades are refused, yet only one notice is shown, and it is gone
        // after 1.1 s.
        Do("click UpEpButton", "click UpHpButton");
        Assert.Equal(8, Gold);
        Assert.Equal(7, PlayerPrefs.GetInt("PlayerEpLv"));
        Assert.Equal(1, Lacks);
        Do("wait 1.1");
        Assert.Equal(0, Lacks);
    }

    [Fact]
    public void ASkinIsBoughtOnceAndOnlyWithItsPrice()
    {
        Menu("{\"Golds\":2999,\"hasBuySkin1\":\"true\"}");
        // BuyS1Check with skin 1 already owned charges nothing and shows a notice. Skin 2 is
        // refused at 2999 gold, and no hasBuySkin2 key is written.
        Object.FindObjectsOfType<MenuManager>()[0].BuyS1Check();
        Assert.Equal(2999, Gold);
        Assert.Equal(1, Lacks);
        Do("wait 1.1", "click buySkin2BT");
        Assert.Equal(2999, Gold);
        Assert.False(PlayerPrefs.HasKey("hasBuySkin2"));
        Assert.Equal(1, Lacks);
    }

    [Fact]
    public void SkinThreeSpawnsRexInRed()
    {
        // An owned skin 3 spawns rex with a red material.
        Menu("{\"hasBuySkin3\":\"true\"}");
        Do("click equipSkin3BT", "click StartButton", "wait 8");
        Assert.NotNull(GameObject.Find("rex(Clone)"));
        Assert.Equal(Color.red, Get<SkinnedMeshRenderer>("brown_bea4").materials[0].color);
    }

    [Fact]
    public void FlagsShowTheShopEntryTheAdButtonAndTheExitOffer()
    {
        Menu(flags: "SHOW_AD=1 SHOW_NOTICE=1");
        // Without SHOW_SHOP lvtoshop is scaled to zero. SHOW_AD scales watchADBT to one and makes
        // StartButton log message 111.
        Assert.Equal(Vector3.zero, GameObject.Find("lvtoshop").transform.localScale);
        Assert.Equal(Vector3.one, GameObject.Find("watchADBT").transform.localScale);
        Do("click StartButton");
        Assert.Contains("u3dToJava_msg == 111", Out.ToString());

        // Without SHOW_NOTICE, exit quits within one frame and shows no GiftBG.
        Menu();
        Do("click ExitButton");
        Assert.False(Shown("GiftBG"));
        Do("wait 0.1");
        Assert.True(Engine.quit);
    }
}

public class SignInRules
{
    /// <summary>
    /// SignData is the local date minus daysAgo, in the current culture's DateTime format. SignNum
    /// is the count already signed.
    /// </summary>
    static string Signed(int count, int daysAgo) =>
        "{\"Golds\":0,\"SignNum\":" + count + ",\"SignData\":\"" + DateTime.Today.AddDays(-daysAgo) + "\"}";

    [Fact]
    public void ADayAlreadySignedLeavesTheButtonOff()
    {
        // Already signed today, the button is disabled, the click is refused with gold unchanged,
        // and three markers show.
        Menu(Signed(3, 0));
        Assert.False(Get<Button>("SignButton").enabled);
        Do("click SignButton");
        Assert.Contains("cannot click SignButton", Out.ToString());
        Assert.Equal(0, Gold);
        Assert.True(Shown("Signed3"));
        Assert.False(Shown("Signed4"));
    }

    [Fact]
    public void EachDayGivesItsRewardTheSeventhSkinThreeAndThenTheWeekStartsAgain()
    {
        // Rewards for counts 0 to 5 are 20 to 100 gold. Count 6 gives 0 gold but skin 3, and count
        // 7 wraps SignNum to 1 with 20 again (7 % 7 + 1 = 1).
        int[] gold = { 20, 30, 40, 50, 80, 100, 0, 20 };
        for (int day = 0; day < 8; day++)
        {
            Menu(Signed(day, 1));
            Do("click SignButton", "wait 0.1");
            Assert.Equal(gold[day], Gold);
            Assert.Equal(day % 7 + 1, PlayerPrefs.GetInt("SignNum"));
        }
        Menu(Signed(6, 1));
        Do("click SignButton", "wait 0.1");
        Assert.Equal("true", PlayerPrefs.GetString("hasBuySkin3"));
        Assert.True(Shown("equipSkin3BT"));
    }

    [Fact]
    public void ClosingWithoutNoticesLeavesTheNoticeHidden()
    {
        Menu();
        // Without SHOW_NOTICE, closing the sign panel destroys it and leaves NoticeUI hidden.
        Do("click SignCloseButton", "wait 0.1");
        Assert.Null(GameObject.Find("SignPanel"));
        Assert.False(Shown("NoticeUI"));
    }

    [Fact]
    public void TestModeSetsTheStateForATry()
    {
        Menu();
        var panel = Object.FindObjectsOfType<JALRITIA_LoginDayUI>()[0];
        panel.IsTest = true;
        panel.TestDay = DateTime.Today.ToString();
        panel.TesdSignNum = 4;
        // The test fields are set on the existing panel and then cloned, so the copy starts with
        // today, count 4, a disabled button and markers 0 to 3 shown.
        var copy = Object.Instantiate(panel, panel.transform.parent);
        Do("wait 0.1");
        Assert.Equal(4, PlayerPrefs.GetInt("SignNum"));
        Assert.False(copy.signBtn.enabled);
        Assert.True(copy.signIma[3].activeSelf);
        Assert.False(copy.signIma[4].activeSelf);
    }
}

public class OfferRules
{
    [Fact]
    public void MisclickButtonBuysOrHidesByItsSwitch()
    {
        Menu();
        // With isOpenWClick false, the misclick button just hides the list. When true, it buys
        // instead, logging 90 and keeping the list.
        Do("click LimitGiftButton", "click LimitMisclickButton", "wait 0.1");
        Assert.False(Shown("GiftListText"));
        Assert.DoesNotContain("u3dToJava_msg == 90", Out.ToString());
        Object.FindObjectsOfType<JALRITIA_LimitTime>()[0].isOpenWClick = true;
        Do("click LimitGiftButton", "click LimitMisclickButton");
        Assert.Contains("u3dToJava_msg == 90", Out.ToString());
        Assert.True(Shown("GiftListText"));
    }

    [Fact]
    public void LimitedTimePanelRemovesItselfAtZero()
    {
        Menu();
        var panel = Object.FindObjectsOfType<JALRITIA_LimitTime>()[0];
        panel.MinuteTimer = 0;
        panel.SecondTimer = 2;
        // The copy starts from its own 0:02, reads 00:00:01 after 0.5 s, and destroys itself
        // before 2.5 s.
        var copy = Object.Instantiate(panel, panel.transform.parent);
        Do("wait 0.5");
        Assert.Equal("00:00:01", copy.m_ClockText.text);
        Do("wait 2");
        Assert.False(copy);
    }

    [Fact]
    public void GameOffersFollowTheNoticeFlag()
    {
        // SHOW_NOTICE=1 shows the game gift but no per-gift by 31 s. Without the flag neither it
        // nor the die gift appears, even on death.
        Play(flags: "SHOW_NOTICE=1");
        Assert.True(Shown("GiftBGGame"));
        Do("wait 31");
        Assert.False(Shown("GiftBGPer"));

        Play();
        Assert.False(Shown("GiftBGGame"));
        Player.curHp = 0;
        Do("wait 0.1");
        Assert.True(Player.isDie);
        Assert.False(Shown("GiftBGDie"));
    }

    [Fact]
    public void PayAnswersCallTheirCallbacksAndExitQuitsOnTheNextFrame()
    {
        Start();
        Do("wait 0.1");
        int paid = 0, unpaid = 0;
        LorbetraPay.PaySuccessCallback = () => paid++;
        LorbetraPay.NoPaySdkCallback = () => unpaid++;
        var pay = LorbetraPay.Instance;
        // "Fail" calls NoPaySdkCallback and "success" calls PaySuccessCallback, once each. Gold
        // code 4 adds nothing.
        pay.javaToU3d_back("Fail");
        pay.javaToU3d_back("success");
        Assert.Equal((1, 1), (paid, unpaid));
        pay.javaToU3d_GetGold("4");
        Assert.Equal(0, Gold);
        // The exit request quits only on the next frame.
        pay.u3dToJava_exit();
        Assert.False(Engine.quit);
        Do("wait 0.1");
        Assert.True(Engine.quit);
    }
}

public class CallRules
{
    [Fact]
    public void PopUpOpensOnTheEnabledCanvasWithTheHighestOrder()
    {
        Menu();
        // Of the enabled canvases the highest sortingOrder wins. The disabled canvas with 9 is
        // skipped.
        new GameObject("High", typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>().sortingOrder = 5;
        var off = new GameObject("Off", typeof(RectTransform), typeof(Canvas)).GetComponent<Canvas>();
        off.sortingOrder = 9;
        off.enabled = false;
        Object.Instantiate(JALRITIA_Manager.Instance).ShowPop("x");
        Assert.Equal("High", GameObject.Find("PopUI(Clone)").transform.parent.name);
    }

    [Fact]
    public void NoticeWithoutGiftHasNoReceiveButtonAndClosesWithoutCallingBack()
    {
        Menu();
        int received = 0;
        // Without the second argument the notice has no receive button, and closing it never calls
        // the callback.
        JALRITIA_Manager.Instance.ShowNotice(() => received++);
        Do("wait 0.1");
        Assert.Null(GameObject.Find("NoticeReceiveButton"));
        Do("click NoticeCloseButton", "wait 0.1");
        Assert.Null(GameObject.Find("Notice(Clone)"));
        Assert.Equal(0, received);
    }

    [Fact]
    public void StoresRefuseWhatTheyCannotCoverAndJsonIgnoresUnknownTypes()
    {
        Start();
        JALRITIA_DataSave.SetGold(10);
        // Paying 11 from 10 is refused and leaves 10.
        Assert.False(JALRITIA_DataSave.PayGold(11));
        Assert.Equal(10, JALRITIA_DataSave.GetGold());
        JsonManager.ClearData();
        // The two typed adds leave 300 in the JSON, so paying 301 is refused and the stored data
        // is unchanged.
        JsonManager.AddGoldWithType("7");
        JsonManager.AddGoldWithType("99");
        Assert.False(JsonManager.PayGold(301));
        Assert.Equal("{\"Gold\":300}", PlayerPrefs.GetString("the_player_data"));
    }
}

public class GameRules
{
    [Fact]
    public void LevelUpCarriesExpOverAcrossLevels()
    {
        Play("{\"PlayerLevel\":1,\"PlayerExp\":20}");
        // From level 1 with 20 exp, 40 more gives level 3 with 5 left over. The new level shows in
        // lvText and is saved to prefs.
        Player.LevelUpManager(40);
        Assert.Equal((3, 5), (Player.playerLv, Player.exp));
        Assert.Equal("LV.3", Text("lvText"));
        Assert.Equal((3, 5), (PlayerPrefs.GetInt("PlayerLevel"), PlayerPrefs.GetInt("PlayerExp")));
    }

    [Fact]
    public void ControlsUnlockByLevel()
    {
        Play("{\"PlayerLevel\":1}");
        Assert.True(Shown("runLock"));
        Vector3 start = Player.transform.position;
        // At level 1 holding run still walks only 7 units. At level 2 it covers 12, but howl,
        // sleep and cure do nothing.
        Do("drag 0 50", "hold runBT 1");
        Assert.Equal(7, Vector3.Distance(start, Player.transform.position), 0.5f);

        Play("{\"PlayerLevel\":2}");
        Assert.False(Shown("runLock"));
        Assert.True(Shown("hawlLock") && Shown("sleepLock") && Shown("cureLock"));
        start = Player.transform.position;
        Do("drag 0 50", "hold runBT 1", "release");
        Assert.Equal(12, Vector3.Distance(start, Player.transform.position), 0.5f);
        var deer = Beside<Deer>("Deer");
        Player.curHp = 100;
        Do("press hawlBT", "press sleepBT", "press cureBT");
        Assert.False(deer.canEscape || Player.isSleep);
        Assert.Equal(100, Player.curHp);
    }

    [Fact]
    public void EnergyGoesOnRunningAndAttacksAndComesBack()
    {
        Play("{\"PlayerLevel\":2}");
        // Running 5 s drains 50 energy (100 → 50), and 2 s idle regains 20. With 15 energy an
        // attack does nothing, so the sheep keeps 80 hp.
        Do("drag 0 50", "hold runBT 5", "release");
        Assert.Equal(50, Player.curEp, 1f);
        Do("wait 2");
        Assert.Equal(70, Player.curEp, 1f);
        var sheep = Beside<Sheep>("Sheep");
        Player.curEp = 15;
        Do("press atkBT");
        Assert.Equal(80, sheep.hp);
    }

    [Fact]
    public void AKilledAnimalStaysDeadAndHitsNoMore()
    {
        Play();
        var sheep = Beside<Sheep>("Sheep");
        // Four attacks kill the sheep. It then stays in its die animation and no longer hurts the
        // player.
        for (int i = 0; i < 4; i++) Do("press atkBT", "wait 1.2");
        Assert.True(sheep.isdie);
        float hp = Player.curHp;
        Do("wait 3");
        Assert.Equal(hp, Player.curHp);
        Assert.True(sheep.anm.GetCurrentAnimatorStateInfo(0).IsName("die"));
    }

    [Fact]
    public void CureWaitsItsCooldown()
    {
        Play("{\"PlayerLevel\":20,\"PlayerHugLv\":10}");
        // The cure mask falls from 1 to 0.5 over 90 s, and cure is refused until another 90 s have
        // passed.
        Do("press cureBT", "wait 90");
        Assert.Equal(0.5f, Fill("cureMask"), 0.01f);
        Player.curHp = 100;
        Do("press cureBT");
        Assert.Equal(100, Player.curHp);
        Do("wait 90", "press cureBT");
        Assert.Equal(Player.maxHp, Player.curHp);
    }

    [Fact]
    public void ATimedOutTaskGoesWithoutExpAndTheNextComes()
    {
        Play();
        var task = Task;
        // 60.05 s less 0.1 shows as "00:59". Timing it out destroys the task and grants no exp.
        task.taskLimitedTime = 60.05f;
        Do("wait 0.1");
        Assert.Equal("00:59", Text("timer"));
        task.taskLimitedTime = 0.05f;
        Do("wait 0.2");
        Assert.False(task);
        Assert.NotNull(Task);
        Assert.Equal(0, Player.exp);
    }

    [Fact]
    public void WalkAndRunTasksCountTheirDistance()
    {
        Play("{\"PlayerLevel\":2}");
        // The loop skips tasks until it reaches each kind. Walking 10 s counts about 30 of 500 and
        // running 5 s about 70 of 1000, allowing one less.
        foreach (var (kind, command, done, target) in new[] { (typeof(Task4), "wait 10", 30, "/500"), (typeof(Task5), "hold runBT 5", 70, "/1000") })
        {
            while (Task.GetType() != kind)
            {
                Task.taskLimitedTime = 0.05f;
                Do("wait 0.2");
            }
            Do("drag 0 50", command, "release");
            Assert.EndsWith(target, Text("killAmoumt"));
            Assert.InRange(int.Parse(Text("killAmoumt").Split('/')[0]), done - 1, done);
        }
    }
}
