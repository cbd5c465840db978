using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One first-purchase offer: its icon, text and price, and a buy button. A paid offer gives its
/// coins, or the bat or ball it stands for.
/// </summary>
public class OutletsItem : SDKComponent
{
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text infoText;
    [SerializeField]
    private Text priceText;
    [SerializeField]
    private Button buyBtn;
    private GDEUnLockItemData _data;

    void Awake()
    {
        buyBtn.onClick.AddListener(OnBtnClick_Buy);
    }

    public void Init(GDEUnLockItemData data)
    {
        _data = data;
        icon.sprite = Resources.Load<Sprite>(data.firstPurchaseIcon);
        infoText.text = data.info;
        priceText.text = string.Format("${0}", data.usd);
        buyBtn.gameObject.SetActive(data.goodCount != 0 || data.itemType.Key == GDEItemTypeDataKeys.CashPack.ToString());
    }

    void OnBtnClick_Buy()
    {
        SDKManager.Instance().BillItem(this, _data.purchaseId);
        AnalyticsEvent.LogUnlockItemClickEvent(_data.Key, "ByDollar");
    }

    public override void BuySucceeded()
    {
        Main.SellUnlockItems(_data);
        if (_data.itemType.Key == GDEItemTypeDataKeys.CashPack.ToString())
        {
            UIController.Get().RefreshUserGold(int.Parse(_data.info));
        }
        else
        {
            // The offer stands for the unlock item of the same key without "_OutLets".
            GDEUnLockItemData item;
            _data.Key.Replace("_OutLets", "").TryGetCustom(out item);
            Main.SellUnlockItems(item);
        }
        ClaimPanelController.Get().ShowSigleGoodClaimPanel(_data);
        UIController.Get().RefreshItemPanel();
        AnalyticsEvent.LogUnlockItemSuccessEvent(_data.Key, "ByDollar");
    }
}
