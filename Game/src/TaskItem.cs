/*
 * Drives one row of a target list. Each row shows the bat rewarded for a target distance, a
 * progress bar toward that distance, and ways to unlock the bat by purchase or by watching an ad.
 * Init must run first, because it stores the target, callback and index and reads the bat that
 * later methods use. Both unlock paths end in SetUnlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DG.Tweening;

public class TaskItem : SDKComponent {

    [SerializeField] Text ballNameText;
    [SerializeField] Image icon;
    [SerializeField] Text addForceText;
    [SerializeField] Text addBounceText;
    [SerializeField] GameObject selectBG;
    [SerializeField] Image lockedIcon;                                      //小球没有解锁时，icon后面的解锁小球图标
    [SerializeField] Image currentSlider;
    [SerializeField] Text getTargetText;
    [SerializeField] Button selectBtn;
    [SerializeField] GameObject buyButtons;
    [SerializeField] Button buyBtn;
    [SerializeField] Text priceText;
    [SerializeField] GameObject watchAdsBtn;
    [SerializeField] GDEBatData _bat;
    [SerializeField] GDETargetData _target;
    System.Action<int> OnSelectAction;
    int index = -1;
    public void Init(GDETargetData target, System.Action<int> selectAction, int index)
    {
        _target = target;
        this.OnSelectAction = selectAction;
        this.index = index;
        _target.reward.TryGetCustom(out _bat);
        priceText.text = string.Format("${0}", _bat.unLockItem.usd);
        ballNameText.text = _bat.batname;
        icon.sprite = Resources.Load<Sprite>(_bat.unLockItem.firstPurchaseIcon);
        lockedIcon.sprite = Resources.Load<Sprite>(_bat.unLockItem.firstPurchaseIcon);
        addForceText.text = string.Format("+{0}", _bat.addForce);
        SetCurrentTarget();
        getTargetText.text = string.Format("{0}",_target.targetDistance);
        buyButtons.SetActive(false);
        // A bat counts as owned when it is flagged unlocked or its unlock item has a goods count
        // of zero. Owned rows show the icon and the others show the locked icon.
        bool buyed = _bat.isunlcok || _bat.unLockItem.goodCount == 0;
        icon.gameObject.SetActive(buyed);
        lockedIcon.gameObject.SetActive(!buyed);


        selectBtn.onClick.AddListener(OnBtnClick_Select);
        buyBtn.onClick.AddListener(OnBrnClick_Buy);
        // Dollar-and-raise-level bats get the buy button, and every other unlock type gets the
        // watch-ad button instead.
        bool priceSwich = _bat.unLockItem.unlockType.Key ==  GDEUnlockTypeDataKeys.DollarAndRaiseLevel.ToString();
        watchAdsBtn.SetActive(!priceSwich);
        buyBtn.gameObject.SetActive(priceSwich);
        watchAdsBtn.GetComponent<WatchAdWitchTwoStates_FlyReward>().OnReward.AddListener(WatchAdToUnlock);
        watchAdsBtn.GetComponent<WatchAdWitchTwoStates_FlyReward>().onNoAvailable.AddListener(NoAd);
    }
    void NoAd()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "ShowNoWlanPanel");
    }
    public void RefreshItem()
    {
        _target.reward.TryGetCustom(out _bat);
        bool buyed = _bat.isunlcok || _bat.unLockItem.goodCount == 0;
        lockedIcon.gameObject.SetActive(!buyed);
        icon.gameObject.SetActive(buyed);
        if (buyed)
        {
            currentSlider.transform.parent.gameObject.SetActive(false);
        }
    }
    public void ShowSlider(bool show)
    {
        currentSlider.transform.parent.gameObject.SetActive(show);
        SetCurrentTarget();
    }

    public void SetCurrentTarget()
    {
        // Fill is the maximum distance over the target distance, so 150 against a 300 target gives
        // 0.5. Image clamps fill to 0..1, so a passed target shows a full bar.
        currentSlider.fillAmount = (1f * Main.Sington().MaxDistance) / _target.targetDistance;
    }

    void OnBtnClick_Select()
    {
        OnSelectAction(index);
    }

    void OnBrnClick_Buy()
    {
        SDKManager.Instance().BillItem(this, _bat.unLockItem.purchaseId);
        AnalyticsEvent.LogUnlockItemClickEvent(_bat.unLockItem.purchaseId, "ByDollar");
    }

    public override void BuySucceeded()
    {
        SetUnlocked(true);
        AnalyticsEvent.LogUnlockItemSuccessEvent(_bat.unLockItem.purchaseId, "ByDollar");
    }

    public void ShowUnlockAni(float scale, float aniTime)
    {
        icon.transform.DOScale(Vector3.one*scale, aniTime).SetLoops(2, LoopType.Yoyo);
    }

    public void SetSelect(bool select)
    {
        bool owned = _bat.isunlcok || _bat.unLockItem.goodCount == 0;
        int setIndex = Main.Sington().NowUnlockBigBatIndex;
        // Buy buttons appear only for an unowned, selected bat that sits before the current
        // big-bat index, directly after it, or is sold for dollars. With index 3, show indexes 0–2
        // and 4 qualify, but 3 and 5 qualify only when priced in dollars.
        bool canBuy = (_bat.showIndex < setIndex || _bat.showIndex == setIndex + 1 || _bat.unLockItem.unlockType.Key == GDEUnlockTypeDataKeys.DollarAndRaiseLevel.ToString());
        buyButtons.SetActive(!owned && select && canBuy);
        selectBG.SetActive(select);
        // Selecting an owned bat also makes it the current bat on the role.
        if (owned)
        {
            Main.Sington().NowBat = _bat.Key;
            RoleController.Get().SetCurrentBat();
        }
    }

    void WatchAdToUnlock()
    {
        SetUnlocked(true);
        AnalyticsEvent.LogUnlockItemSuccessEvent(_bat.unLockItem.purchaseId, "ByWatch Ad");
    }

    /// <summary>
    /// Both unlock paths use the default, so the claim panel opens for the unlock item after the
    /// item panel refreshes.
    /// </summary>
    public void SetUnlocked(bool showClaim = true)
    {
        Main.SellUnlockItems(_bat.unLockItem);
        _bat.isunlcok = true;
        lockedIcon.gameObject.SetActive(false);
        OnBtnClick_Select();
        UIController.Get().RefreshItemPanel();
        if (showClaim)
        {
            ClaimPanelController.Get().ShowSigleGoodClaimPanel(_bat.unLockItem);
        }
    }
}
