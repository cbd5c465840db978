using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sells "remove ads"; once it is paid the ads are closed for good, as the spin's remove-ads prize
/// does, and the button that opens this panel goes away with them.
/// </summary>
public class RemoveAdsController : ViewPanel
{
    [SerializeField]
    private Button buyBtn;
    [SerializeField]
    private Button closeBtn;
    [SerializeField]
    private Text priceText;
    [SerializeField]
    private GameObject removeAdsButton;
    [SerializeField]
    private LotteryReward lotteryReward;
    private GDEUnLockItemData _data;

    public override void Init()
    {
        GDEItemKeys.UnLockItem_removead.TryGetCustom(out _data);
        priceText.text = string.Format("${0}", _data.usd);
        buyBtn.onClick.AddListener(OnBtnClick_Buy);
        closeBtn.onClick.AddListener(Hide);
        NotificationCenter.DefaultCenter.AddObserver(this, "SetButtonState");
        SetButtonState();
    }

    void OnBtnClick_Buy()
    {
        SDKManager.Instance().BillItem(this, _data.purchaseId);
        AnalyticsEvent.LogUnlockItemClickEvent(_data.Key, "ByDollar");
    }

    public override void BuySucceeded()
    {
        lotteryReward.RemoveAdReward();
        AnalyticsEvent.LogUnlockItemSuccessEvent(_data.Key, "ByDollar");
        Hide();
    }

    void SetButtonState()
    {
        removeAdsButton.SetActive(!SDKManager.Instance().HasClosedAds());
    }
}
