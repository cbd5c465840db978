/*
 * Builds the cash-pack store. Init wires button i to pack i and loads the pack records.
 * OnBtnClick_Buy remembers the chosen pack and asks the SDK to bill its purchase id, and
 * BuySucceeded credits that remembered pack.
 */
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store: cash packs bought with dollars; a paid pack adds the coins its info names.
/// </summary>
public class StorePanelController : ViewPanel
{
    [SerializeField]
    private Button[] packButtons;
    [SerializeField]
    private Text[] priceTexts;
    [SerializeField]
    private Text[] coinTexts;
    private GDEUnLockItemData[] packs;
    private int currentPack;

    public override void Init()
    {
        packs = new GDEUnLockItemData[packButtons.Length];
        for (int i = 0; i < packButtons.Length; i++)
        {
            int index = i;
            packButtons[i].onClick.AddListener(() => { OnBtnClick_Buy(index); });
        }
        RefreshStorePanel();
    }

    public void RefreshStorePanel()
    {
        // Button i shows the record keyed "cashPackUnlock" + (i + 1), so the first button shows
        // cashPackUnlock1.
        for (int i = 0; i < packs.Length; i++)
        {
            ("cashPackUnlock" + (i + 1)).TryGetCustom(out packs[i]);
            priceTexts[i].text = string.Format("${0}", packs[i].usd);
            coinTexts[i].text = packs[i].info;
        }
    }

    void OnBtnClick_Buy(int index)
    {
        // Only the last clicked pack is kept, so a second click before the purchase reports back
        // changes which pack BuySucceeded credits.
        currentPack = index;
        SDKManager.Instance().BillItem(this, packs[index].purchaseId);
        AnalyticsEvent.LogUnlockItemClickEvent(packs[index].Key, "ByDollar");
    }

    public override void BuySucceeded()
    {
        GDEUnLockItemData pack = packs[currentPack];
        // info is parsed as the coin amount, so an info of "5000" adds 5000.
        UIController.Get().RefreshUserGold(int.Parse(pack.info));
        ClaimPanelController.Get().ShowSigleGoodClaimPanel(pack);
        AnalyticsEvent.LogUnlockItemSuccessEvent(pack.Key, "ByDollar");
    }
}
