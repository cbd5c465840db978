/*
 * Shows the bats and balls in two tabs with a detail view for the selected item and several ways
 * to unlock it. An item can be unlocked with coins, an ad, a single purchase or a gift claim, and
 * all bats or all balls can be bought as a bundle. Init loads the bundle data, wires the buttons,
 * clones each grid's "Item" template and selects a bat. Picking an item in either grid goes
 * through SeletBat or SelectBall into ShowSelect, which records currentType and currentIndex; the
 * unlock buttons act on that pair.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;

public class ManualController : ViewPanel
{
    [SerializeField] string allBatsKey = "AllBatUnlock";
    [SerializeField] string allBallsKey = "AllBallUnlock";
    [SerializeField] ScrollRect batScrollRect;
    [SerializeField] ScrollRect ballScrollRect;
    [SerializeField] GameObject batMenuObj;
    [SerializeField] GameObject ballMenuObj;
    [SerializeField] Transform batGrid;
    [SerializeField] Transform ballGrid;
    [SerializeField] Button buyBtn;
    [SerializeField] Button batBtn;
    [SerializeField] Button ballBtn;
    [SerializeField] GameObject batBtnMaskObj;
    [SerializeField] GameObject ballBtnMaskObj;
    [SerializeField] Image showImage;
    [SerializeField] Image unlockedImage;
    [SerializeField] Text showAddText;
    [SerializeField] GameObject batTipObj;
    [SerializeField] GameObject ballTipObj;
    [SerializeField] GameObject buttons;
    [SerializeField] public GameObject buyAllIcon;
    [SerializeField] Button buyAllBatBtn;
    [SerializeField] Button buyAllBallBtn;
    [SerializeField] Text allBatPriceText;
    [SerializeField] Text allBallPriceText;
    [SerializeField] GDEUnLockItemData allBatUnlockData;
    [SerializeField] GDEUnLockItemData allBallUnlockData;
    [SerializeField] Text priceText;
    [SerializeField] GameObject watchAdsBtn;
    [SerializeField] Button claimBtn;
    [SerializeField] Button coinBtn;
    [SerializeField] Text coinText;
    /// <summary>
    /// 0 means the bat bundle and 1 the ball bundle. It is set when the purchase starts and read in
    /// BuySucceeded.
    /// </summary>
    int selectAllBuyType;
    /// <summary>
    /// Items are appended in the same order as batList and ballList, so one index addresses the
    /// matching entry in both.
    /// </summary>
    [SerializeField] List<BatItem> batItemList = new List<BatItem>();
    [SerializeField] List<BallItem> ballItemList = new List<BallItem>();
    [SerializeField] List<GDEBatData> batList;//球拍数据列表
    [SerializeField] List<GDEBallData> ballList;
    /// <summary>
    /// currentIndex and currentType are written only by ShowSelect. The coin, buy and ad handlers
    /// read them to find the item to unlock.
    /// </summary>
    int currentIndex;
    GoodsType currentType;

    public override void Init()
    {
        InitUnlockAllData();
		InitUIEvent();
        InitBatTab();
        InitBallTab();
        InitScrollRectPosition();
        // The bat's showIndex is used directly as a position in batList.
        int showIndex = Main.Sington().GetNowBatData().showIndex;
        ShowSelect(GoodsType.bat, showIndex);
    }

    void OnEnable()
    {
        // Argument 1 selects the bat tab; any other value selects the ball tab.
        OnBtnClick_Select(1);
        InitScrollRectPosition();
        // Runs after InitScrollRectPosition, so its scroll change for later bats overrides the
        // reset to the top.
        RefreshSeletBatAndBall();
        CheckAllGoodsStatus();
    }

    void InitUnlockAllData()
    {
        GDEDataExtensions.TryGetCustom(allBatsKey, out allBatUnlockData);
        GDEDataExtensions.TryGetCustom(allBallsKey, out allBallUnlockData);
        allBatPriceText.text = string.Format("${0}", allBatUnlockData.usd);
        allBallPriceText.text = string.Format("${0}", allBallUnlockData.usd);
    }

    void InitUIEvent()
    {
        batBtn.onClick.AddListener(() => { OnBtnClick_Select(1); });
        ballBtn.onClick.AddListener(() => { OnBtnClick_Select(0); });
        buyAllBatBtn.onClick.AddListener(OnBtnClick_BuyAllBat);
        buyAllBallBtn.onClick.AddListener(OnBtnClick_BuyAllBall);
        watchAdsBtn.GetComponent<WatchAdWitchTwoStates_FlyReward>().OnReward.AddListener(WatchAdsToUnlockItem);
        watchAdsBtn.GetComponent<WatchAdWitchTwoStates_FlyReward>().onNoAvailable.AddListener(NoAd);
        claimBtn.onClick.AddListener(ClaimItem);
        coinBtn.onClick.AddListener(OnBtnClicl_CashBuy);
        buyBtn.onClick.AddListener(OnBtnClick_Buy);
    }

    void RefreshSeletBatAndBall()
    {
        for (int a = 0; a < ballList.Count; a++)
        {
            // Matches by key against the ball in use; if nothing matches, the selection stays as
            // it was.
            if (ballList[a].Key == Main.Sington().NowBall)
            {
                SelectBall(a);
                break;
            }
        }

        for (int a = 0; a < batList.Count; a++)
        {
            if (batList[a].Key == Main.Sington().NowBat)
            {
                SeletBat(a);
                // For the tenth bat or later, the bat list is scrolled to 0.1, near its bottom.
                if (a >= 9) batScrollRect.verticalNormalizedPosition = 0.1f;
                break;
            }
        }
    }

    void CheckAllGoodsStatus()
    {
        bool buyAllBat = false;
        bool buyAllBall = false;
        for (int a = 0; a < ballList.Count; a++)
        {
            print(string.Format("index:{0},isunlcok:{1}", a, ballList[a].isunlcok));
            // An item keeps the bundle button visible only if it is still locked and its goodCount
            // is not zero; one such item is enough.
            if (!ballList[a].isunlcok && ballList[a].unLockItem.goodCount != 0)
            {
                buyAllBall = true;
                break;
            }
        }

        for (int a = 0; a < batList.Count; a++)
        {
            if (!batList[a].isunlcok && batList[a].unLockItem.goodCount != 0)
            {
                buyAllBat = true;
                break;
            }
        }

        buyAllBatBtn.gameObject.SetActive(buyAllBat);
        buyAllBallBtn.gameObject.SetActive(buyAllBall);
        // When a bundle button is hidden, the bat scroll view is resized and moved, and the ball
        // scroll view is moved.
        if (!buyAllBat)
        {
            RefreshLockAllBat();
        }
        if (!buyAllBall)
        {
            RefreshLockAllBall();
        }
    }

    void RefreshLockAllBat()
    {
        batScrollRect.GetComponent<RectTransform>().sizeDelta = new Vector2(260f, 425f);
        batScrollRect.transform.localPosition = new Vector3(0f, 190f, 0f);
    }

    void RefreshLockAllBall()
    {
        ballScrollRect.transform.localPosition = new Vector3(0f, 50f, 0f);
    }

    void NoAd()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "ShowNoWlanPanel");
    }

    void OnBtnClick_BuyAllBat()
    {
        selectAllBuyType = 0;
        // On success BuySucceeded reads selectAllBuyType to know which bundle was bought.
        SDKManager.Instance().BillItem(this, allBatUnlockData.purchaseId);
        AnalyticsEvent.LogUnlockItemClickEvent("allbats", "Dollar");
    }

    void OnBtnClick_BuyAllBall()
    {
        selectAllBuyType = 1;
        SDKManager.Instance().BillItem(this, allBallUnlockData.purchaseId);
        AnalyticsEvent.LogUnlockItemClickEvent("allbaseball", "Dollar");
    }

    public override void BuySucceeded()
    {
        // Unlocking first lets CheckAllGoodsStatus see the bundle's items as unlocked and hide its
        // button.
        SetItemUnlocked();
        CheckAllGoodsStatus();
    }

    void SetItemUnlocked()
    {
        if (selectAllBuyType == 0)
        {
            // Records the bundle itself and then each item's unlock data, setting each item's flag
            // directly.
            Main.SellUnlockItems(allBatUnlockData);
            for (int a = 0; a < batList.Count; a++)
            {
                batList[a].isunlcok = true;
                Main.SellUnlockItems(batList[a].unLockItem);
            }
            OnBtnClick_Select(1);
            AnalyticsEvent.LogUnlockItemSuccessEvent("allbats", "Dollar");
        }
        else
        {
            Main.SellUnlockItems(allBallUnlockData);
            for (int a = 0; a < ballList.Count; a++)
            {
                ballList[a].isunlcok = true;
                Main.SellUnlockItems(ballList[a].unLockItem);
            }
            OnBtnClick_Select(0);
            AnalyticsEvent.LogUnlockItemSuccessEvent("allbaseball", "Dollar");
        }
		UIController.Get().RefreshItemPanel();
    }

    void ClaimItem()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "OpenFirstPurchasePanel");
    }

	void JumpToStore()
    {
        UIController.Get().OpenStorePanel();
    }

    /// <summary>
    /// Example: with 500 money and a price of 300, RefreshUserGold gets -300 and the item unlocks.
    /// With 200 money, a tip offering the store is shown and a click event is logged instead of a
    /// success event.
    /// </summary>
    void OnBtnClicl_CashBuy()
    {
        if (currentType == GoodsType.bat)
        {
            int price = batList[currentIndex].unLockItem.coin;
            if (Main.Sington().ChangeMoney >= price)
            {
                // Gold is deducted before the item unlocks, and a price of 0 always passes the
                // check.
                UIController.Get().RefreshUserGold(price * -1);
                batItemList[currentIndex].SetUnlocked();
                AnalyticsEvent.LogUnlockItemSuccessEvent("bat", "ByCoins");
            }
            else
            {
                // JumpToStore and the inline lambda in the ball branch both open the store panel.
                CommonTipController.Get().ShowTip(Language.noEnoughMoney, true, JumpToStore);
                AnalyticsEvent.LogUnlockItemClickEvent("bat", "ByCoins");
            }
        }
        else
        {
            int price = ballList[currentIndex].unLockItem.coin;
            if (Main.Sington().ChangeMoney >= price)
            {
                UIController.Get().RefreshUserGold(price * -1);
                ballItemList[currentIndex].SetUnlocked();
                AnalyticsEvent.LogUnlockItemSuccessEvent("ball", "ByCoins");
            }
            else
            {
                CommonTipController.Get().ShowTip(Language.noEnoughMoney, true, () =>
                {
                    UIController.Get().OpenStorePanel();
                });
                AnalyticsEvent.LogUnlockItemClickEvent("ball", "ByCoins");
            }
        }
    }


    void OnBtnClick_Buy()
    {
        if (currentType == GoodsType.bat)
        {
            // The dollar purchase is left to the item component.
            batItemList[currentIndex].BuyBatItem();
        }
        else
        {
            ballItemList[currentIndex].BuyBallItem();
        }
    }

    void WatchAdsToUnlockItem()
    {
        if (currentType == GoodsType.bat)
        {
            batItemList[currentIndex].SetUnlocked();
            AnalyticsEvent.LogUnlockItemSuccessEvent("bat", "ByWatch Ad");
        }
        else
        {
            ballItemList[currentIndex].SetUnlocked();
            AnalyticsEvent.LogUnlockItemSuccessEvent("ball", "ByWatch Ad");
        }
    }

    /// <summary>
    /// Fills the detail view from the selected list entry. An item counts as unlocked when its flag
    /// is set or its goodCount is 0, which hides the lock image and the button group. The unlock
    /// type then picks the buttons: Gift shows claim; DollarAndRaiseLevel or CoinAndDollar show
    /// buy; CoinAndDollar also shows the coin button; any other type shows the ad button.
    /// </summary>
    void ShowSelect(GoodsType type, int index)
    {
        currentType = type;
        currentIndex = index;
        if (type == GoodsType.ball)
        {
            showImage.sprite = Resources.Load<Sprite>(ballList[index].unLockItem.firstPurchaseIcon);
            unlockedImage.sprite = Resources.Load<Sprite>(ballList[index].unLockItem.firstPurchaseIcon);
            bool isUnlockedItem = ballList[index].isunlcok || ballList[index].unLockItem.goodCount == 0;
            unlockedImage.gameObject.SetActive(!isUnlockedItem);
            buttons.SetActive(!isUnlockedItem);
            showAddText.text = string.Format("+{0}", ballList[index].addBouceLevel);
            showAddText.color = Color.green;
            batTipObj.SetActive(false);
            ballTipObj.SetActive(true);
            // The unlock type is compared by its key string against the enum names.
            bool firstDollarAndRaiseLevel = ballList[index].unLockItem.unlockType.Key == GDEUnlockTypeDataKeys.DollarAndRaiseLevel.ToString();
            bool firstCoinAndDoller = ballList[index].unLockItem.unlockType.Key == GDEUnlockTypeDataKeys.CoinAndDollar.ToString();
            bool firstEvaluation = ballList[index].unLockItem.unlockType.Key == GDEUnlockTypeDataKeys.Gift.ToString();
            claimBtn.gameObject.SetActive(firstEvaluation);
            buyBtn.gameObject.SetActive(firstDollarAndRaiseLevel || firstCoinAndDoller);
            watchAdsBtn.SetActive(!firstDollarAndRaiseLevel && !firstCoinAndDoller && !firstEvaluation);
            coinBtn.gameObject.SetActive(firstCoinAndDoller);
            priceText.text = string.Format("${0}", ballList[index].unLockItem.usd);
            coinText.text = string.Format("{0}", ballList[index].unLockItem.coin);
        }
        else
        {
            showImage.sprite = Resources.Load<Sprite>(batList[index].unLockItem.firstPurchaseIcon);
            unlockedImage.sprite = Resources.Load<Sprite>(batList[index].unLockItem.firstPurchaseIcon);
            bool isUnlockedItem = batList[index].isunlcok || batList[index].unLockItem.goodCount == 0;
            unlockedImage.gameObject.SetActive(!isUnlockedItem);
            buttons.SetActive(!isUnlockedItem);
            showAddText.text = string.Format("+{0}", batList[index].addForce);
            showAddText.color = Color.red;
            batTipObj.SetActive(true);
            ballTipObj.SetActive(false);
            bool firstDollarAndRaiseLevel = batList[index].unLockItem.unlockType.Key == GDEUnlockTypeDataKeys.DollarAndRaiseLevel.ToString();
            bool firstCoinAndDoller = batList[index].unLockItem.unlockType.Key == GDEUnlockTypeDataKeys.CoinAndDollar.ToString();
			bool firstEvaluation = batList[index].unLockItem.unlockType.Key == GDEUnlockTypeDataKeys.Gift.ToString();
            // Bats add a rule for the ad button: showIndex must be below NowUnlockBigBatIndex or
            // exactly one above it. With a value of 4, indices 0 to 3 and 5 qualify, while 4 and 6
            // do not.
            bool unLockType =   batList[index].showIndex < Main.Sington().NowUnlockBigBatIndex ||
                                batList[index].showIndex == Main.Sington().NowUnlockBigBatIndex + 1;
            claimBtn.gameObject.SetActive(firstEvaluation);
            buyBtn.gameObject.SetActive(firstDollarAndRaiseLevel || firstCoinAndDoller);
            watchAdsBtn.SetActive(!firstDollarAndRaiseLevel && !firstCoinAndDoller && !firstEvaluation && unLockType);
            coinBtn.gameObject.SetActive(firstCoinAndDoller);
            priceText.text = string.Format("${0}", batList[index].unLockItem.usd);
            coinText.text = string.Format("{0}", batList[index].unLockItem.coin);
        }
        // Resizes both images to their newly loaded sprites.
        showImage.SetNativeSize();
        unlockedImage.SetNativeSize();
    }

    /// <summary>
    /// Only index is read; it toggles the masks and menus for the two tabs together.
    /// </summary>
    void OnBtnClick_Select(int index, bool isScroll = true)
    {
        bool isBatState = index == 1;
        batBtnMaskObj.SetActive(isBatState);
        ballBtnMaskObj.SetActive(!isBatState);
        batMenuObj.SetActive(isBatState);
        ballMenuObj.SetActive(!isBatState);
    }

    void OnManualScrollChaned(Vector2 value)
    {
        // Below 0.3 switches to the ball tab and above 0.6 to the bat tab; a value such as 0.45
        // leaves the tab unchanged.
        if (value.y < 0.3f)
        {
            OnBtnClick_Select(0, false);
        }
        if (value.y > 0.6f)
        {
            OnBtnClick_Select(1, false);
        }
    }

    void InitScrollRectPosition()
    {
        // Only the bat list is reset to the top; the ball list keeps its position.
        batScrollRect.verticalNormalizedPosition = 1;
    }

    void InitBatTab()
    {
        batList = Main.Sington().GetBatDataList();
        GameObject itemObj = batGrid.Find("Item").gameObject;
        for (int a = 0; a < batList.Count; a++)
        {
            GameObject item = Instantiate(itemObj);
            item.name = "bat" + a;
            item.transform.SetParent(batGrid);
            item.SetActive(true);
            item.transform.localScale = Vector3.one;
            BatItem batItem = item.GetComponent<BatItem>();
            batItem.Init(batList[a], SeletBat);
            batItemList.Add(batItem);
        }
    }

    void InitBallTab()
    {
        // Ball items are created in data order but attached in indexToGrid order. Each indexToGrid
        // must be below 18, and together they must fill slots 0 to Count-1, or the second loop
        // reads a null slot.
        GameObject[] gridItems = new GameObject[18];
        ballList = GDEDataExtensions.GetDataList<GDEBallData>();
        GameObject itemObj = ballGrid.Find("Item").gameObject;
        for (int a = 0; a < ballList.Count; a++)
        {
            GameObject item = Instantiate(itemObj);
            item.name = "ball" + a;
            gridItems[ballList[a].indexToGrid] = item;
            BallItem ballItem = item.GetComponent<BallItem>();
            ballItem.Init(ballList[a], SelectBall);
            ballItemList.Add(ballItem);
        }
        for (int a = 0; a < ballList.Count; a++)
        {
            GameObject item = gridItems[a];
            item.transform.SetParent(ballGrid);
            item.SetActive(true);
            item.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Assumes both data lists come back in the same order, and with at least as many entries, as
    /// when the items were built.
    /// </summary>
    public void RefreshManual()
    {
        ballList = GDEDataExtensions.GetDataList<GDEBallData>();
        batList = GDEDataExtensions.GetDataList<GDEBatData>();
        for (int a = 0; a < batItemList.Count; a++)
        {
            batItemList[a].RefreshItem(batList[a]);
        }
        for (int a = 0; a < ballItemList.Count; a++)
        {
            ballItemList[a].RefreshItem(ballList[a]);
        }
    }

    /// <summary>
    /// Clears every selection mark, then marks one item and shows its details.
    /// </summary>
    void SeletBat(int index)
    {
        for (int a = 0; a < batItemList.Count; a++)
        {
            batItemList[a].SetSelect(false);
        }
        batItemList[index].SetSelect(true);
        ShowSelect(GoodsType.bat, index);
    }

    void SelectBall(int index)
    {
        for (int a = 0; a < ballItemList.Count; a++)
        {
            ballItemList[a].SetSelect(false);
        }
        ballItemList[index].SetSelect(true);
        ShowSelect(GoodsType.ball, index);
    }

    /// <summary>
    /// Any type other than bat is treated as a ball.
    /// </summary>
    public void SetUnlock(int index, GoodsType type)
    {
        switch (type)
        {
            case GoodsType.bat:
                batItemList[index].SetUnlocked();
                break;
            default:
                ballItemList[index].SetUnlocked();
                break;
        }
    }
}
