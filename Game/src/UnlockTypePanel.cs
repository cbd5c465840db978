/*
 * Lets the player unlock one item either with in-game coins or with a dollar purchase, using the
 * coin price, dollar price and purchase id from the item record found under unlockItemKey. A coin
 * buy checks the balance and deducts it here; a dollar buy is handed to SDKManager, which
 * completes it through BuySucceeded. Both paths end in Unlocked, which logs success under the
 * keyword from SetUnlockAnalyticsAction and runs the callback from SetUnlockSuccessCallback, so
 * both should be set before a button can be clicked.
 */
using System;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Buy buttons of one unlock item, by coins and by dollars, with their prices. A successful buy
/// runs the success callback.
/// </summary>
public class UnlockTypePanel : SDKComponent
{
    /// <summary>
    /// Key of the unlock item record; GetData resolves it on every call instead of keeping the
    /// record.
    /// </summary>
    [SerializeField]
    private string unlockItemKey = "LotteryChanceUnlock";
    [SerializeField]
    private Button coinBtn;
    [SerializeField]
    private Button dollarBtn;
    [SerializeField]
    private Text coinPriceText;
    [SerializeField]
    private Text dollarPriceText;
    private string analyticsKeyWord;
    private Action unlockSuccessCallback;

    void Awake()
    {
        coinBtn.onClick.AddListener(OnBtnClick_Coin);
        dollarBtn.onClick.AddListener(OnBtnClick_Dollar);
    }

    /// <summary>
    /// Resolves the record for unlockItemKey through TryGetCustom each time, so prices and purchase
    /// id follow the current data.
    /// </summary>
    GDEUnLockItemData GetData()
    {
        GDEUnLockItemData data;
        unlockItemKey.TryGetCustom(out data);
        return data;
    }

    public void UpdateCoinPriceText()
    {
        coinPriceText.text = GetData().coin.ToString();
    }

    public void UpdateDollarPriceText()
    {
        // Prefixes the dollar price with a dollar sign, e.g. a usd of 2 shows as "$2".
        dollarPriceText.text = string.Format("${0}", GetData().usd);
    }

    public void SetUnlockAnalyticsAction(string keyWord)
    {
        analyticsKeyWord = keyWord;
    }

    public void SetUnlockSuccessCallback(Action callback)
    {
        unlockSuccessCallback = callback;
    }

    void OnBtnClick_Coin()
    {
        // Example: price 500 with ChangeMoney 300 shows the not-enough-money tip, whose action
        // opens the store, and nothing is deducted or unlocked.
        int price = GetData().coin;
        AnalyticsEvent.LogUnlockItemClickEvent(analyticsKeyWord, "ByCoins");
        if (Main.Sington().ChangeMoney < price)
        {
            CommonTipController.Get().ShowTip(Language.noEnoughMoney, true, UIController.Get().OpenStorePanel);
            return;
        }
        // A negative amount deducts the price before the unlock is reported.
        UIController.Get().RefreshUserGold(-price);
        Unlocked("ByCoins");
    }

    void OnBtnClick_Dollar()
    {
        AnalyticsEvent.LogUnlockItemClickEvent(analyticsKeyWord, "ByDollar");
        // Passes this component so the billing flow can call its BuySucceeded override; nothing
        // unlocks at this point.
        SDKManager.Instance().BillItem(this, GetData().purchaseId);
    }

    /// <summary>
    /// Completes the dollar path started in OnBtnClick_Dollar.
    /// </summary>
    public override void BuySucceeded()
    {
        Unlocked("ByDollar");
    }

    void Unlocked(string way)
    {
        AnalyticsEvent.LogUnlockItemSuccessEvent(analyticsKeyWord, way);
        // The callback is optional; without one only the success event is logged.
        if (unlockSuccessCallback != null)
        {
            unlockSuccessCallback();
        }
    }

    public static void ToggleOjectActive(GameObject item, bool flag)
    {
        // Skips null objects and calls SetActive only when the state actually changes.
        if (item != null && item.activeSelf != flag)
        {
            item.SetActive(flag);
        }
    }

    /// <summary>
    /// Null entries are skipped by the single-object overload, but the list itself must not be
    /// null.
    /// </summary>
    public static void ToggleOjectActive(List<GameObject> items, bool flag)
    {
        for (int i = 0; i < items.Count; i++)
        {
            ToggleOjectActive(items[i], flag);
        }
    }
}
