/*
 * Offers a refill of one of two resources, chosen by FillType, either through a rewarded ad or
 * through a purchase. ShowFillTip records the type and an optional callback, then sets the texts
 * and icons. A finished ad, or BuySucceeded after a purchase, posts "FillRegretCount" or
 * "FillReviseEnergy" according to that type. A purchase also sets the matching unlimited flag in
 * the user data. Close runs the callback once and hides the panel.
 */
using System;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

public class FillController : ViewPanel
{
    [SerializeField] WatchAdWitchTwoStates_FlyReward adsBtn;
    [SerializeField] Button dollerBtn;
    [SerializeField] Button closeBtn;
    [SerializeField] GameObject freeBtnObj;
    [SerializeField] Text infoText;
    [SerializeField] Sprite[] iconSprites;
    [SerializeField] Image[] iconImage;
    [SerializeField] Text fillContentText;
    /// <summary>
    /// Replaced during Init by the entry loaded under _resetDataKey; the same holds for _reviseData
    /// and its key.
    /// </summary>
    [SerializeField] GDEUnLockItemData _resetData;
    [SerializeField] string _resetDataKey = "HITSUnlock";
    [SerializeField] GDEUnLockItemData _reviseData;
    [SerializeField] string _reviseDataKey = "adjustMentUnlock";
    FillType currentType;
    /// <summary>
    /// Cleared after one call, so a later Close without a new ShowFillTip runs nothing.
    /// </summary>
    Action clickCallBack;
    public override void Init()
    {
        InitData();
        adsBtn.OnReward.AddListener(SuccessFill);
        adsBtn.onNoAvailable.AddListener(NoAd);
        dollerBtn.onClick.AddListener(OnBtnClick_Doller);
        closeBtn.onClick.AddListener(Close);
    }

    void InitData()
    {
        GDEDataExtensions.TryGetCustom(_resetDataKey, out _resetData);
        GDEDataExtensions.TryGetCustom(_reviseDataKey, out _reviseData);
    }

    public void ShowFillTip(FillType type, Action callback = null, bool showFreeButton = false)
    {
        clickCallBack = callback;
        currentType = type;
        freeBtnObj.SetActive(showFreeButton);
        // The enum value is used as an index into Language.fillTip and iconSprites, so both must
        // follow the FillType order.
        infoText.text = Language.fillTip[(int)type];
        // resetCount shows "3x", and every other type shows "30s".
        fillContentText.text = type == FillType.resetCount ? "3x" : "30s";
        for (int a = 0; a < iconImage.Length; a++)
        {
            // Every icon image gets the same sprite, the one for the current type.
            iconImage[a].sprite = iconSprites[(int)type];
        }
        Show();
    }

    void NoAd()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "ShowNoWlanPanel");
    }

    void SuccessFill()
    {
        // Any type other than resetCount is handled as the revise refill, here and in the purchase
        // paths below.
        if (currentType == FillType.resetCount)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "FillRegretCount");
            AnalyticsEvent.LogUnlockItemSuccessEvent("hits", "ByWatch Ad");
        }
        else
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "FillReviseEnergy");
            AnalyticsEvent.LogUnlockItemSuccessEvent("adjustment", "ByWatch Ad");
        }
        Close();
    }

    void OnBtnClick_Doller()
    {
        if (currentType == FillType.resetCount)
        {
            // currentType, set when the panel was shown, is read again in BuySucceeded to decide
            // what the completed purchase grants.
            SDKManager.Instance().BillItem(this, _resetData.purchaseId);
            AnalyticsEvent.LogUnlockItemClickEvent("hits", "ByDollar");
        }
        else
        {
            SDKManager.Instance().BillItem(this, _reviseData.purchaseId);
            AnalyticsEvent.LogUnlockItemClickEvent("adjustment", "ByDollar");
        }
    }

    public override void BuySucceeded()
    {
        if (currentType == FillType.resetCount)
        {
            ClaimPanelController.Get().ShowBuyFillGood(0);
            // The unlimited flag is set before the notification is posted, so listeners reading
            // the user data see it.
            Main.Sington().GetUserData().unlimitedRegret = true;
            NotificationCenter.DefaultCenter.PostNotification(this, "FillRegretCount");
            AnalyticsEvent.LogUnlockItemSuccessEvent("hits", "ByDollar");
        }
        else
        {
            ClaimPanelController.Get().ShowBuyFillGood(1);
            Main.Sington().GetUserData().unlimitedRevise = true;
            NotificationCenter.DefaultCenter.PostNotification(this, "FillReviseEnergy");
            AnalyticsEvent.LogUnlockItemSuccessEvent("adjustment", "ByDollar");
        }
        Close();
    }

    /// <summary>
    /// Shared exit for the ad reward, the purchase and the close button.
    /// </summary>
    void Close()
    {
        if (clickCallBack != null)
        {
            clickCallBack();
            clickCallBack = null;
        }
        Hide();
    }
}
