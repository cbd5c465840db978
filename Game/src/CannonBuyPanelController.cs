/*
 * Runs the buy panel for the gold cannon unlock item. Init wires the close and buy buttons, loads
 * the GDEUnLockItemData keyed by goldCannnon and prints its usd price as the buy label, so Init
 * must run before a purchase can be billed. A buy bills the item's purchaseId through SDKManager
 * with this panel. BuySucceeded hides the cannon shortcut, records the sale, posts
 * SetCannoTexture, shows the claim panel and closes.
 */
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;
public class CannonBuyPanelController : ViewPanel {

    [SerializeField]
    private GameObject cannonBtn;

    [SerializeField]
    private Button closeBtn;

    [SerializeField]
    private Button buyBtn;

    [SerializeField]
    private Text buyText;

    [SerializeField]
    private GDEUnLockItemData _data;

    [SerializeField]
    private string goldCannnon = "GoldCannon";

    public override void Init()
    {
        closeBtn.onClick.AddListener(ClosePanel);
        buyBtn.onClick.AddListener(OnBtnClick_Buy);
        InitData();
        // The price is prefixed with a dollar sign, so a usd value of 0.99 shows as "$0.99".
        buyText.text = string.Format("${0}",_data.usd);
    }

    void InitData()
    {
        GDEDataExtensions.TryGetCustom<GDEUnLockItemData>(goldCannnon, out _data);
    }

    void OnBtnClick_Buy()
    {
		SDKManager.Instance().BillItem(this,_data.purchaseId);
        AnalyticsEvent.LogUnlockItemClickEvent(_data.Key, "ByDollar");

	}

	public override void BuySucceeded ()
	{
        cannonBtn.SetActive(false);
        Main.SellUnlockItems(_data);
        NotificationCenter.DefaultCenter.PostNotification(this,"SetCannoTexture");
        ClaimPanelController.Get().ShowSigleGoodClaimPanel(_data);
        AnalyticsEvent.LogUnlockItemSuccessEvent(_data.Key, "ByDollar");
        ClosePanel();
	}

    void ClosePanel()
    {
        Hide();
    }
}
