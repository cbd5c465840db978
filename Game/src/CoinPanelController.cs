/*
 * Shows how many coins the player earned and lets them claim that amount as is or doubled after a
 * rewarded ad. ShowGetCoinTip stores the amount and fills the texts. Either claim path passes the
 * amount to refreshGoldAction, clears it, triggers the "play" animation and hides the panel one
 * second later. If no ad is available, a "ShowNoWlanPanel" notification is posted instead.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinPanelController : ViewPanel
{
    [SerializeField] Text coinText;
    [SerializeField] Text infoText;
    [SerializeField] Text btnText;
    [SerializeField] Text doubleText;
    [SerializeField] Button getBtn;
    [SerializeField] WatchAdWitchTwoStates_FlyReward doubleBtn;
    [SerializeField] UiAnimation coinAni;
    [SerializeField]Animator ani;
    public System.Action<int> refreshGoldAction;
    /// <summary>
    /// Amount waiting to be claimed. ShowGetCoinTip sets it, and each claim resets it to zero, so a
    /// second press before the panel hides passes zero.
    /// </summary>
    int currentCoin;
    public override void Init()
    {
        getBtn.onClick.AddListener(OnbtnClick_Get);
        doubleBtn.OnReward.AddListener(OnBtnClick_Double);
        doubleBtn.onNoAvailable.AddListener(OnBtnClick_NoAd);
    }
    void OnbtnClick_Get()
    {
		// refreshGoldAction must be assigned before a claim; invoking a null delegate throws
		// NullReferenceException.
		refreshGoldAction(currentCoin);
        currentCoin = 0;
        PlayGoldAni();
    }
    void PlayGoldAni()
    {
        ani.SetTrigger("play");
        StartCoroutine(IE_Hide());
    }
    IEnumerator IE_Hide()
    {
        // The one-second wait lets the triggered animation play before Hide runs.
        yield return new WaitForSeconds(1f);
        Hide();
    }
    void OnBtnClick_Double()
    {
        // The ad doubles the stored amount, so 150 coins becomes 300, matching the value put in
        // doubleText.
        currentCoin = currentCoin * 2;
		refreshGoldAction(currentCoin); 
        currentCoin = 0;
        PlayGoldAni();
        AnalyticsEvent.LogItemSuccessEvent("complete menu watch ad ex reward", "ByWatch Ad");
    }
    void OnBtnClick_NoAd()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, "ShowNoWlanPanel");
    }

    public void ShowGetCoinTip(int coin, GetCoinType type = GetCoinType.run)
    {
        currentCoin = coin;
        coinText.text = string.Format("{0}", coin);
        if (type == GetCoinType.run)
        {
            infoText.text = Language.GetCoinByRun;
        }
        else
        {
            infoText.text = Language.GetCoinByOnhook;
        }
        // Both button labels are filled from the same coin argument, one plain and one doubled.
        btnText.text = string.Format("{0}", coin);
        doubleText.text = string.Format("{0}", coin * 2);
        Show();
    }
}
