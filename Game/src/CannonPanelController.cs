/*
 * Runs the cannon offer. ShowCannonPanel stores the yes and no callbacks, shows only the payment
 * buttons the player can use, places the cannon model and opens the panel. Each choice ends in
 * Close, which hides the panel, clears both stored callbacks and then runs the chosen one, so at
 * most one of them runs per offer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The cannon offer when the ball stops: fire by a rewarded ad (free with the gold cannon) or for
/// 5000 coins, or decline.
/// </summary>
public class CannonPanelController : ViewPanel
{
    [SerializeField]
    private Button adBtn;
    [SerializeField]
    private Button coinBtn;
    [SerializeField]
    private Button noBtn;
    [SerializeField]
    private int cannonCoin = 5000;
    private Action yesCallback;
    private Action noCallback;

    public override void Init()
    {
        adBtn.onClick.AddListener(OnBtnClick_Ad);
        coinBtn.onClick.AddListener(OnBtnClick_Coin);
        noBtn.onClick.AddListener(OnBtnClick_No);
    }

    public void ShowCannonPanel(bool adReady, Vector3 pos, Action yes, Action no)
    {
        yesCallback = yes;
        noCallback = no;
        adBtn.gameObject.SetActive(adReady);
        // The coin button appears only when ChangeMoney is at least cannonCoin; with the default
        // 5000, a balance of 4999 hides it.
        coinBtn.gameObject.SetActive(Main.Sington().ChangeMoney >= cannonCoin);
        CannonController.Get().ShowCannon(pos);
        Show();
    }

    void OnBtnClick_Ad()
    {
        // A player who owns the gold cannon fires at once without watching an ad.
        if (Main.Sington().HasUnlockedGoldCannon())
        {
            Fire();
            return;
        }
        // The ad result comes back through OnRewardAdCompleted, which fires the cannon.
        SDKManager.Instance().WatchRewardAd(this);
    }

    public override void OnRewardAdCompleted()
    {
        Fire();
    }

    void OnBtnClick_Coin()
    {
        // Passes the negative cost, for example -5000 with the default.
        UIController.Get().RefreshUserGold(-cannonCoin);
        Fire();
    }

    void Fire()
    {
        Close(yesCallback);
    }

    void OnBtnClick_No()
    {
        Close(noCallback);
    }

    void Close(Action callback)
    {
        Hide();
        // The callback to run is already held in the parameter, so clearing the fields first lets
        // a callback that reopens the panel keep its new callbacks.
        yesCallback = noCallback = null;
        if (callback != null)
        {
            callback();
        }
    }
}
