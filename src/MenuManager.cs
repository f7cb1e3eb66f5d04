/*
 * Drives the main menu's shop, skin and upgrade panels, keeping all progress in PlayerPrefs: gold
 * under "Golds", four upgrade levels, and string flags that read "true" once a skin is bought or
 * equipped. Start finds the UI by object name, hides panels and buttons by scaling them to zero,
 * and wires the skin buttons. The buy, equip and upgrade handlers then change only PlayerPrefs and
 * the level fields. Update re-reads those prefs every frame to refresh the gold labels, the
 * upgrade costs, which buy or equip buttons show, and which equip sprite marks the worn skin. Gold
 * purchases go through LorbetraPay, and the success callback set for each purchase adds the gold.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.UI.Extensions;
using UnityStandardAssets.ImageEffects;
using DG.Tweening;

public class MenuManager : MonoBehaviour {

  
    #region component
    public Text hpLvtext;
    public Text thirstyLvtext;
    public Text hugLvtext;
    public Text epLvtext;
    /// <summary>
    /// Found by name in Start and hidden at once; StartGame scales it back to full size just before
    /// leaving the scene.
    /// </summary>
    private Image bTbG;
    public Image s1Ima;
    public Image s2Ima;
    public Image s3Ima;
    public Image s4Ima;

    public Image lvima1;
    public Image lvima2;
    public Image lvima3;
    public Image lvima4;
    private Image lvtoshop;
    private Image shopBg;
    private Image lvUpBg;
    private Image goldBg;
    private Text skinBgGold;
    private Text shopBgGold;
    private Text lvupBgGold;

    /// <summary>
    /// Labels for the next upgrade cost of each stat, filled by RefreshText with the same formula
    /// the Up methods charge.
    /// </summary>
    public Text hpt;
    public Text tht;
    public Text hugt;
    public Text ept;
    private Image gift;
    /// <summary>
    /// Parent for the shortage notice; its child count decides whether ShowLackNotice may add
    /// another one.
    /// </summary>
    private GameObject lackPos;
    public GameObject lackNotice;
    #endregion

    #region property
    /// <summary>
    /// Read from PlayerPrefs in Start and written back after each upgrade; the cost checks and
    /// labels use these fields, while gold is always read fresh from the prefs.
    /// </summary>
    private int hpPropertyLv;
    private int thirstyPropertyLv;
    private int hugPropertyLv;
    private int epPropertyLv;
    #endregion

    #region BT
    /// <summary>
    /// hasEqiupSprite marks the skin being worn and buyButNoteqiupSprite marks owned skins that
    /// aren't worn.
    /// </summary>
    public Sprite hasEqiupSprite;
    public Sprite buyButNoteqiupSprite;
    public Sprite unBuySprite;
    private Button buySkin1BT;
    private Button buySkin2BT;
    private Button buySkin3BT;
    private Button equipSkin1BT;
    private Button equipSkin2BT;
    private Button equipSkin3BT;
    private Button equipDefaultBT;
    public Button watchADBT;
    #endregion

    #region Sounds
    public AudioSource normal;
    public AudioSource buy;

    #endregion

    #region other variable
    /// <summary>
    /// Checked and subtracted by BuyS1Check and BuyS2Check; values set in the Inspector replace
    /// these defaults.
    /// </summary>
    public int skin1Price = 2000;
    public int skin2Price = 3000;
    #endregion
    void Start() {
        // GameObject.Find only returns active objects, so these lookups depend on the panels being
        // active when Start runs. Hiding them afterwards by zero scale keeps them active and
        // findable.
        bTbG = MyFinder<Image>("btBg");
        lvtoshop = MyFinder<Image>("lvtoshop");
        bTbG.transform.localScale = Vector3.zero;
        lackPos = GameObject.Find("lackPos");

        // The LorbetraPay flags are strings, and only the exact value "0" hides the shop link here
        // and the ad button below; any other value shows them.
        if (LorbetraPay.Instance.isShowShop == "0")
        {
            lvtoshop.transform.localScale = Vector3.zero;
        }
        else
        {
            lvtoshop.transform.localScale = Vector3.one;

        }

        if (LorbetraPay.Instance.isShowAD == "0")
        {
            watchADBT.transform.localScale = Vector3.zero;
        }
        else
        {
            watchADBT.transform.localScale = Vector3.one;

        }

        // GetInt yields 0 for a missing key, so on first run every stat starts at level 0.
        hpPropertyLv = PlayerPrefs.GetInt("PlayerHpLv");
        thirstyPropertyLv = PlayerPrefs.GetInt("PlayerThirstyLv");
        hugPropertyLv = PlayerPrefs.GetInt("PlayerHugLv");
        epPropertyLv = PlayerPrefs.GetInt("PlayerEpLv");
        goldBg = MyFinder<Image>("GoldShopBG");
        shopBg = MyFinder<Image>("ShopBG");
        lvUpBg = MyFinder<Image>("LevelUpBG");
        skinBgGold = MyFinder<Text>("glodValueText");
        shopBgGold = MyFinder<Text>("glodValueTextShop");
        lvupBgGold = MyFinder<Text>("lvupgold");

        buySkin1BT = MyFinder<Button>("buySkin1BT");
        buySkin3BT = MyFinder<Button>("buySkin3BT");
        equipSkin1BT = MyFinder<Button>("equipSkin1BT");
        equipDefaultBT = MyFinder<Button>("defaultSkinBT");
        buySkin2BT = MyFinder<Button>("buySkin2BT");
        equipSkin2BT = MyFinder<Button>("equipSkin2BT");
        equipSkin3BT = MyFinder<Button>("equipSkin3BT");
        // All three equip buttons start hidden. Update scales each one back to full size once its
        // hasBuySkin flag is "true", so an unbought skin offers only its buy button.
        equipSkin3BT.transform.localScale = Vector3.zero;
        gift = MyFinder<Image>("GiftBG");
        SetImageUnvisible(lvUpBg);
        SetImageUnvisible(shopBg);
        SetImageUnvisible(goldBg);

        #region BT
        equipSkin1BT.transform.localScale = Vector3.zero;
        equipSkin2BT.transform.localScale = Vector3.zero;
        // Each lambda only forwards to a check method, which does its own validation.
        buySkin1BT.onClick.AddListener(() =>
        {
            BuyS1Check();
        });
        equipSkin1BT.onClick.AddListener(() =>
        {
            EquipS1Check();
        });
        buySkin2BT.onClick.AddListener(() =>
        {
            BuyS2Check();
        });
        equipSkin2BT.onClick.AddListener(() =>
        {
            EquipS2Check();
        });
        equipDefaultBT.onClick.AddListener(() =>
        {
            EquipDefaultSkin();
        });
        equipSkin3BT.onClick.AddListener(() =>
        {
            EquipS3Check();
        });
        #endregion

    }

    void Update() {

        #region check have buySkin?
        // Runs every frame, so costs, level labels and all three gold labels catch up within one
        // frame after any change to the prefs.
        BuyS3Check();
        RefreshText();
        #endregion
        #region   refreshGolds
        RefreshGolds(skinBgGold);
        RefreshGolds(shopBgGold);
        RefreshGolds(lvupBgGold);
        #endregion

        #region keyboard fun
        // Pressing L deletes gold and the skin 1, skin 2 and default flags. GetMyGold stores
        // "Golds" again as 0 on the next frame's refresh.
        if (Input.GetKeyDown(KeyCode.L))
        {
            PlayerPrefs.DeleteKey("Golds");
            PlayerPrefs.DeleteKey("hasBuySkin1");
            PlayerPrefs.DeleteKey("hasEquipSkin1");
            PlayerPrefs.DeleteKey("hasBuySkin2");
            PlayerPrefs.DeleteKey("hasEquipSkin2");
            PlayerPrefs.DeleteKey("hasEquipDefault");
        }
        #endregion

        #region check have buy and wear skin?
        // These checks have no else branch, so they only ever swap buttons from buy to equip, and
        // the swap stays until the scene reloads even if the keys are deleted.
        if (PlayerPrefs.GetString("hasBuySkin1") == "true")
        {
            buySkin1BT.transform.localScale = Vector3.zero;
            equipSkin1BT.transform.localScale = Vector3.one;
            
        }
        if (PlayerPrefs.GetString("hasBuySkin2") == "true")
        {
            buySkin2BT.transform.localScale = Vector3.zero;
            equipSkin2BT.transform.localScale = Vector3.one;
        }
        if (PlayerPrefs.GetString("hasBuySkin3") == "true")
        {
            buySkin3BT.transform.localScale = Vector3.zero;
            equipSkin3BT.transform.localScale = Vector3.one;
        }
        // The four equip checks run in this order and each one sets all four sprites, so the last
        // flag that is "true" decides the display. The equip methods keep only one flag "true".
        if (PlayerPrefs.GetString("hasEquipSkin1") == "true")
        {

            equipSkin1BT.image.sprite = hasEqiupSprite;
            equipDefaultBT.image.sprite = buyButNoteqiupSprite;
            equipSkin2BT.image.sprite = buyButNoteqiupSprite;
            equipSkin3BT.image.sprite = buyButNoteqiupSprite;
        }
        if (PlayerPrefs.GetString("hasEquipSkin2") == "true")
        {

            equipSkin1BT.image.sprite = buyButNoteqiupSprite;
            equipDefaultBT.image.sprite = buyButNoteqiupSprite;
            equipSkin2BT.image.sprite = hasEqiupSprite;
            equipSkin3BT.image.sprite = buyButNoteqiupSprite;
        }
        if (PlayerPrefs.GetString("hasEquipDefault") == "true")
        {

            equipDefaultBT.image.sprite = hasEqiupSprite;
            equipSkin1BT.image.sprite = buyButNoteqiupSprite;
            equipSkin2BT.image.sprite = buyButNoteqiupSprite;
            equipSkin3BT.image.sprite = buyButNoteqiupSprite;
        }
        if (PlayerPrefs.GetString("hasEquipSkin3") == "true")
        {

            equipDefaultBT.image.sprite = buyButNoteqiupSprite;
            equipSkin1BT.image.sprite = buyButNoteqiupSprite;
            equipSkin2BT.image.sprite = buyButNoteqiupSprite;
            equipSkin3BT.image.sprite = hasEqiupSprite;
        }
        #endregion
    }
    /// <summary>
    /// Looks up an active object by its exact name and returns its component. A missing object
    /// makes GameObject.Find return null, and GetComponent then throws, so renaming a scene object
    /// breaks Start.
    /// </summary>
    private T MyFinder<T>(string name) {
        return GameObject.Find(name).GetComponent<T>();
    }
    public void SetImageUnvisible(Image i) {
        i.transform.localScale = Vector3.zero;
    }
    public void SetImageVisible(Image i) {
        i.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// The background is shown before the synchronous LoadScene call. The "111" message is sent
    /// only when isShowNotice is exactly "1" and isShowAD isn't "0".
    /// </summary>
    public void StartGame() {
        bTbG.transform.localScale = Vector3.one;
        if (LorbetraPay.Instance.isShowNotice == "1"&& LorbetraPay.Instance.isShowAD!="0")
        {
            LorbetraPay.Instance.u3dToJava_msg("111");
        }
    
        SceneManager.LoadScene("LoadGame");
    }

    /// <summary>
    /// Unless isShowNotice is "0", the gift panel is shown before the exit request is passed on.
    /// </summary>
    public void ExitGame() {
        if (LorbetraPay.Instance.isShowNotice != "0")
        {
            gift.transform.localScale = Vector3.one;
        }
        LorbetraPay.Instance.u3dToJava_exit();

    }

    #region gold
    /// <summary>
    /// Stores 0 under "Golds" when the key is absent, so later reads see a stored value; the gold
    /// labels and skin price checks go through here.
    /// </summary>
    public int GetMyGold() {
        if (PlayerPrefs.HasKey("Golds"))
        {
            return PlayerPrefs.GetInt("Golds");
        }
        else
        {
            PlayerPrefs.SetInt("Golds", 0);
            return PlayerPrefs.GetInt("Golds");
        }
    }
    /// <summary>
    /// Each success handler reads "Golds" straight from PlayerPrefs, where a missing key reads as
    /// 0, then adds a fixed amount of 100, 200 or 500 and saves it; for example, 40 gold becomes
    /// 140 here.
    /// </summary>
    void SixPaySuccess()
    {
        int gold = PlayerPrefs.GetInt("Golds");
        print(gold);
        gold += 100;
        PlayerPrefs.SetInt("Golds", gold);
        print(gold);
    }
     void TenPaySuccess()
    {
        int gold = PlayerPrefs.GetInt("Golds");
        print(gold);
        gold += 200;
        PlayerPrefs.SetInt("Golds", gold);
        print(gold);
    }
     void TwentyPaySuccess()
    {
        int gold = PlayerPrefs.GetInt("Golds");
        print(gold);
        gold += 500;
        PlayerPrefs.SetInt("Golds", gold);
        print(gold);
    }
    public void SixYuanBT()
    {

        BuySound();
        // The callback is set before the message is sent, so the matching reward handler is in
        // place when LorbetraPay reports success. Each button sends its own index: 0, 1 or 2.
        LorbetraPay.PaySuccessCallback = SixPaySuccess;
        LorbetraPay.Instance.u3dToJava_msg(0 + "");


    }
    public void TenYuanBT()
    {

        BuySound();
        LorbetraPay.PaySuccessCallback = TenPaySuccess;
        LorbetraPay.Instance.u3dToJava_msg(1 + "");


    }
    public void TwentyYuanBT()
    {

        BuySound();
        LorbetraPay.PaySuccessCallback = TwentyPaySuccess;
        LorbetraPay.Instance.u3dToJava_msg(2 + "");

    }
    public void RefreshGolds(Text t) {
        t.text = GetMyGold() + "";
    }
    #endregion
    
    #region skin
    /// <summary>
    /// Needs enough gold and a skin that isn't owned yet; if either condition fails, the shortage
    /// notice is shown. With the default price of 2000, a balance of 2500 leaves 500 after buying.
    /// </summary>
    public void BuyS1Check() {
        if (GetMyGold() >= skin1Price && PlayerPrefs.GetString("hasBuySkin1") != "true")
        {
            int newgolds = GetMyGold();
            newgolds -= skin1Price;
            PlayerPrefs.SetInt("Golds", newgolds);
            PlayerPrefs.SetString("hasBuySkin1", "true");
            equipSkin1BT.image.sprite = buyButNoteqiupSprite;

        }
        else
        {
            ShowLackNotice();
        }


    }
    public void BuyS2Check() {

        // Same rule as BuyS1Check but with skin2Price. The test is >=, so exactly 3000 gold at the
        // default price is enough and leaves 0.
        if (GetMyGold() >= skin2Price && PlayerPrefs.GetString("hasBuySkin2") != "true")
        {
            int newgolds = GetMyGold();
            newgolds -= skin2Price;
            PlayerPrefs.SetInt("Golds", newgolds);
            PlayerPrefs.SetString("hasBuySkin2", "true");
            equipSkin2BT.image.sprite = buyButNoteqiupSprite;
        }
        else
        {
            ShowLackNotice();
        }


    }
    /// <summary>
    /// Called every frame from Update rather than by a button: while skin 3 isn't bought, its equip
    /// sprite keeps being reset to buyButNoteqiupSprite.
    /// </summary>
    public void BuyS3Check() {

        if (PlayerPrefs.GetString("hasBuySkin3") != "true")
        {

            equipSkin3BT.image.sprite = buyButNoteqiupSprite;


        }
    }
    /// <summary>
    /// Equipping writes all four equip flags so that only one is "true", which Update relies on to
    /// pick the sprite. A skin that isn't bought is ignored without a notice.
    /// </summary>
    public void EquipS1Check() {
        if (PlayerPrefs.GetString("hasBuySkin1") == "true")
        {
            PlayerPrefs.SetString("hasEquipSkin1", "true");
            PlayerPrefs.SetString("hasEquipDefault", "false");
            PlayerPrefs.SetString("hasEquipSkin2", "false");
            PlayerPrefs.SetString("hasEquipSkin3", "false");
        }

    }
    public void EquipS2Check() {
        if (PlayerPrefs.GetString("hasBuySkin2") == "true")
        {
            PlayerPrefs.SetString("hasEquipSkin2", "true");
            PlayerPrefs.SetString("hasEquipDefault", "false");
            PlayerPrefs.SetString("hasEquipSkin1", "false");
            PlayerPrefs.SetString("hasEquipSkin3", "false");
        }
    }
    /// <summary>
    /// Needs no ownership check: it sets the default flag and clears the other three.
    /// </summary>
    public void EquipDefaultSkin() {
        PlayerPrefs.SetString("hasEquipSkin2", "false");
        PlayerPrefs.SetString("hasEquipSkin1", "false");
        PlayerPrefs.SetString("hasEquipDefault", "true");
        PlayerPrefs.SetString("hasEquipSkin3", "false");
    }
    public void EquipS3Check() {
        if (PlayerPrefs.GetString("hasBuySkin3") == "true")
        {
            PlayerPrefs.SetString("hasEquipSkin1", "false");
            PlayerPrefs.SetString("hasEquipDefault", "false");
            PlayerPrefs.SetString("hasEquipSkin2", "false");
            PlayerPrefs.SetString("hasEquipSkin3", "true");
        }

    }
    #endregion

    #region upgrade
    /// <summary>
    /// The next level costs 10 + lv * (5 + lv / 3) with integer division, so level 0 costs 10,
    /// level 3 costs 28 and level 6 costs 52. Gold and level are saved together, and RefreshText
    /// then shows the cost of the following level.
    /// </summary>
    public void UpHp() {
        NormalSound();
        int gold = PlayerPrefs.GetInt("Golds");

        if (gold >= 10 + (hpPropertyLv * (5 + hpPropertyLv / 3)))
        {
            gold -= 10 + (hpPropertyLv * (5 + hpPropertyLv / 3));
            PlayerPrefs.SetInt("Golds", gold);
            hpPropertyLv++;

            PlayerPrefs.SetInt("PlayerHpLv", hpPropertyLv);
            RefreshText();

        }
        else
        {
            ShowLackNotice();
        }

    }
    /// <summary>
    /// Same cost curve and flow as UpHp, saved under "PlayerThirstyLv".
    /// </summary>
    public void UpThirsty() {
        NormalSound();
        int gold = PlayerPrefs.GetInt("Golds");


        if (gold >= 10 + (thirstyPropertyLv * (5 + thirstyPropertyLv / 3)))
        {
            gold -= 10 + (thirstyPropertyLv * (5 + thirstyPropertyLv / 3));
            PlayerPrefs.SetInt("Golds", gold);
            thirstyPropertyLv++;

            PlayerPrefs.SetInt("PlayerThirstyLv", thirstyPropertyLv);
            RefreshText();
        }
        else
        {
            ShowLackNotice();
        }


    }
    /// <summary>
    /// Same cost curve and flow as UpHp, saved under "PlayerHugLv".
    /// </summary>
    public void UpHug() {
        NormalSound();
        int gold = PlayerPrefs.GetInt("Golds");

        if (gold >= 10 + (hugPropertyLv * (5 + hugPropertyLv / 3)))
        {
            gold -= 10 + (hugPropertyLv * (5 + hugPropertyLv / 3));
            PlayerPrefs.SetInt("Golds", gold);
            hugPropertyLv++;

            PlayerPrefs.SetInt("PlayerHugLv", hugPropertyLv);
            RefreshText();
        }
        else
        {
            ShowLackNotice();
        }

    }
    /// <summary>
    /// Same cost curve and flow as UpHp, saved under "PlayerEpLv".
    /// </summary>
    public void UpEp() {
        NormalSound();
        int gold = PlayerPrefs.GetInt("Golds");


        if (gold >= 10 + (epPropertyLv * (5 + epPropertyLv / 3)))
        {
            gold -= 10 + (epPropertyLv * (5 + epPropertyLv / 3));
            PlayerPrefs.SetInt("Golds", gold);
            epPropertyLv++;

            PlayerPrefs.SetInt("PlayerEpLv", epPropertyLv);
            RefreshText();

        }
        else
        {
            ShowLackNotice();
        }
    }
    /// <summary>
    /// Each cost label shows what the next upgrade will charge, so it has to stay in step with the
    /// Up methods' formula; for example, level 5 gives 10 + 5 * (5 + 1) = 40.
    /// </summary>
    public void RefreshText() {
        hpt.text = (10 + (hpPropertyLv * (5 + (hpPropertyLv / 3)))) + "";
        hpLvtext.text = "LV." + hpPropertyLv;
        tht.text = (10 + (thirstyPropertyLv * (5 + (thirstyPropertyLv / 3)))) + "";
        thirstyLvtext.text = "LV." + thirstyPropertyLv;
        hugt.text = (10 + (hugPropertyLv * (5 + hugPropertyLv / 3))) + "";
        hugLvtext.text = "LV." + hugPropertyLv;
        ept.text = (10 + (epPropertyLv * (5 + epPropertyLv / 3))) + "";
        epLvtext.text = "LV." + epPropertyLv;
    }
    #endregion

    #region look ad
    /// <summary>
    /// Slides the four shop images to their on-screen x positions over 0.8 seconds, and
    /// BackToStartPos sends them back out to the sides. The "101" message is sent unless isShowAD
    /// is "0".
    /// </summary>
    public void ShowADInShop()
    {
        ToTargetPosition(s1Ima,new Vector3(-547,91));
        ToTargetPosition(s2Ima,new Vector3(-177,91));
        ToTargetPosition(s3Ima,new Vector3(185,91));
        ToTargetPosition(s4Ima,new Vector3(531,91));
        if (LorbetraPay.Instance.isShowAD != "0")
        {
            LorbetraPay.Instance.u3dToJava_msg("101");

        }
    }
    public void BackToStartPos()
    {
        ToTargetPosition(s1Ima, new Vector3(-1620, 91));
        ToTargetPosition(s2Ima, new Vector3(-1296, 91));
        ToTargetPosition(s3Ima, new Vector3(1331, 91));
        ToTargetPosition(s4Ima, new Vector3(1654, 91));

    }
    /// <summary>
    /// DOTween's DOLocalMove animates the transform's local position to v over 0.8 seconds.
    /// </summary>
    private void ToTargetPosition(Image i,Vector3 v)
    {
        i.rectTransform.DOLocalMove(v, 0.8f);
    }
    /// <summary>
    /// Adds a notice only when lackPos has no children, so repeated failed purchases show at most
    /// one notice at a time.
    /// </summary>
    private void ShowLackNotice()
    {
        if (lackPos.transform.childCount < 1)
        {
            Instantiate(lackNotice, lackPos.transform);
        }
    }
    /// <summary>
    /// Switches from the level-up panel to the gold shop by scale alone, so both panels stay
    /// active.
    /// </summary>
    public void LvToShop() {
        NormalSound();
        lvUpBg.transform.localScale = Vector3.zero;
        goldBg.transform.localScale = Vector3.one;
    }
    public void WatckAD() {
        NormalSound();
        LorbetraPay.Instance.u3dToJava_msg("99");
    }
    #endregion
    #region sound
    /// <summary>
    /// Skips Play while the clip is still sounding, so rapid clicks don't restart it.
    /// </summary>
    public void NormalSound() {
        if(!normal.isPlaying)
        normal.Play();
    }
    public void BuySound() {
        if (!buy.isPlaying)
             buy.Play();
    }

    #endregion

    /// <summary>
    /// Same slide-in and slide-out pattern as the shop images, for the four level-up images at y
    /// 164.
    /// </summary>
    public void LvUpTween() {
        ToTargetPosition(lvima1, new Vector3(-440, 164));
        ToTargetPosition(lvima2, new Vector3(-140, 164));
        ToTargetPosition(lvima3, new Vector3(172, 164));
        ToTargetPosition(lvima4, new Vector3(435, 164));
    }
    public void LvUpBcakPos() {
        ToTargetPosition(lvima1, new Vector3(-1473, 164));
        ToTargetPosition(lvima2, new Vector3(-1238, 164));
        ToTargetPosition(lvima3, new Vector3(1360, 164));
        ToTargetPosition(lvima4, new Vector3(1508, 164));
    }
}
