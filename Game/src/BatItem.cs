/*
 * Drives one bat entry in a selection list. Init binds a GDEBatData record and a callback, loads
 * one sprite into both the lock and unlock images, shows a gift marker for gift-type unlocks, and
 * picks the visible icon from isunlcok or a zero goodCount. A tap only reports showIndex to the
 * callback. SetSelect toggles the highlight and, for an unlocked bat, stores it as Main's NowBat
 * and asks RoleController to apply it. BuySucceeded unlocks the bat, reports it through the
 * callback and opens the claim panel.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using System;

public class BatItem : SDKComponent
{
    [SerializeField]
    private GameObject lockSelect;
    [SerializeField]
    private GameObject unlockSelect;
    [SerializeField]
    private GameObject gift;
    [SerializeField]
    private Image lockIcon;
    [SerializeField]
    private Image unlockIcon;
	[SerializeField]
	private Button selectBtn;

    [SerializeField]
    private GDEBatData _data;
    private System.Action<int> SelectAction;

    // Use this for initialization
    void Start()
    {
		selectBtn.onClick.AddListener (OnSelect);
    }

    void OnSelect()
    {
        // The null check lets a tap on an entry without a callback do nothing.
        if (SelectAction != null)
        {
            SelectAction(_data.showIndex);
        }
    }

    public void Init(GDEBatData data, Action<int> selectAct)
    {
        _data = data;
        SelectAction = selectAct;
        unlockSelect.SetActive(false);
        unlockIcon.sprite = Resources.Load<Sprite>(_data.unLockItem.firstPurchaseIcon);
        lockIcon.sprite = Resources.Load<Sprite>(_data.unLockItem.firstPurchaseIcon);
        // Compares the record's unlock type key with the string form of the Gift key, so only
        // gift-type unlocks show the marker.
        gift.SetActive(_data.unLockItem.unlockType.Key == GDEUnlockTypeDataKeys.Gift.ToString());
		bool unlock = _data.isunlcok || _data.unLockItem.goodCount==0;
        lockIcon.gameObject.SetActive(!unlock);
        unlockIcon.gameObject.SetActive(unlock);
    }

    public void RefreshItem(GDEBatData bat)
    {
        // Only the bound record and the lock icons change here. The gift marker, sprites and
        // highlight keep what Init set.
        _data = bat;
        bool unlock = bat.isunlcok || bat.unLockItem.goodCount == 0;
        lockIcon.gameObject.SetActive(!unlock);
        unlockIcon.gameObject.SetActive(unlock);
    }

    public void SetUnlocked()
    {
        // The flag is set first so the icons below show unlocked. OnSelect then reports the index
        // through the callback.
        _data.isunlcok = true;
        Main.SellUnlockItems(_data.unLockItem);
        lockIcon.gameObject.SetActive(!_data.isunlcok);
        unlockIcon.gameObject.SetActive(_data.isunlcok);
        OnSelect();
        UIController.Get().RefreshItemPanel();
        ClaimPanelController.Get().ShowSigleGoodClaimPanel(_data.unLockItem);
    }

    public void SetSelect(bool select)
    {
		// The NowBat assignment depends only on unlock, not on select, so it runs for both true
		// and false.
		bool unlock = _data.isunlcok || _data.unLockItem.goodCount==0;
        unlockSelect.SetActive(select);
        if (unlock)
        {
			Main.Sington().NowBat = _data.Key;
            RoleController.Get().SetCurrentBat();
        }
    }

    //Unlock
    public void BuyBatItem()
    {
        // This only starts billing. The unlock is applied in BuySucceeded.
        SDKManager.Instance().BillItem(this,_data.unLockItem.purchaseId);
        AnalyticsEvent.LogUnlockItemClickEvent("bat", "Dollar");

    }

    public override void BuySucceeded()
    {
        SetUnlocked();
        AnalyticsEvent.LogUnlockItemSuccessEvent("bat", "Dollar");

    }
}
