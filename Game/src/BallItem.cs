/*
 * Drives one ball entry in a selection list. Init binds a GDEBallData record and a selection
 * callback, loads the same icon sprite into the locked and unlocked images, and shows whichever
 * image matches the unlock state. An entry counts as unlocked when isunlcok is set or its unlock
 * item's goodCount is zero. A tap makes an unlocked ball the current one through Main and a
 * notification, then reports showIndex to the callback. A purchase is billed through SDKManager
 * with this component, and BuySucceeded marks the ball unlocked, selects it and opens the claim
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using System;
public class BallItem : SDKComponent {

    [SerializeField]
    private GameObject normal;
    [SerializeField]
    private GameObject selectImg;
    [SerializeField]
    private Image lockIcon;
    [SerializeField]
    private Image unlockIcon;
	[SerializeField]
	private Button selectBtn;

    [SerializeField]
    private GDEBallData _data;
    private System.Action<int> SelectAction;
    // Use this forinitialization
    void Start () {
		// OnSelect reads _data and SelectAction, so Init is expected to have run before the first
		// tap.
		selectBtn.onClick.AddListener(OnSelect);
    }

    void OnSelect()
    {
        // SetCurrentBall runs first, so NowBall is already updated when the callback receives the
        // index. A locked ball still reports its index but does not become current.
        SetCurrentBall();
        SelectAction(_data.showIndex);
    }

    public void Init(GDEBallData data,Action<int> selectAct)
    {
        _data = data;
        SelectAction = selectAct;
        selectImg.SetActive(false);        
        unlockIcon.sprite = Resources.Load<Sprite>(_data.unLockItem.firstPurchaseIcon);
        lockIcon.sprite = Resources.Load<Sprite>(_data.unLockItem.firstPurchaseIcon);
		// Example: isunlcok false with goodCount 0 counts as unlocked, while isunlcok false with
		// goodCount 1 shows the lock icon.
		bool unlock = _data.isunlcok || _data.unLockItem.goodCount==0;
        lockIcon.gameObject.SetActive(!unlock);
        unlockIcon.gameObject.SetActive(unlock);
    }

    public void RefreshItem(GDEBallData ball)
    {
        // Replaces the bound record and redraws only the lock state. The icons, the callback and
        // the selection highlight keep what Init set.
        _data = ball;
        bool unlock = ball.isunlcok || ball.unLockItem.goodCount == 0;
        lockIcon.gameObject.SetActive(!unlock);
        unlockIcon.gameObject.SetActive(unlock);
    }

    public void SetUnlocked()
    {
        // The flag is set before the icons are drawn and before OnSelect runs, so SetCurrentBall
        // accepts this ball as current.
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
        selectImg.SetActive(select);
    }

    void SetCurrentBall()
    {
		if (_data.isunlcok || _data.unLockItem.goodCount==0) {
			Main.Sington ().NowBall = _data.Key;  
            // Posted only when NowBall is assigned, so observers of SetCurrentBall are not told
            // about taps on locked balls.
            NotificationCenter.DefaultCenter.PostNotification(this, "SetCurrentBall");
		} 
    }

	//Unlock
	public void BuyBallItem()
	{
		// The unlock itself happens in BuySucceeded, not here.
		SDKManager.Instance().BillItem(this,_data.unLockItem.purchaseId);
        AnalyticsEvent.LogUnlockItemClickEvent("ball", "Dollar");

    }

	public override void BuySucceeded ()
	{
		SetUnlocked ();
        AnalyticsEvent.LogUnlockItemSuccessEvent("ball", "Dollar");

    }
}
