/*
 * Controls the daily free-spin button and starts lottery spins. Spin use is stored in PlayerPrefs
 * as the day of the year it happened, so the daily flags turn false again when the day changes,
 * while the first-reward flag stays set once written. Start subscribes to the
 * "FreshDailySpinButton" notification and refreshes the button; FinishSpinAction posts that
 * notification after marking the spin used.
 */
using UnityEngine;
using GameDataEditor;
using System;
using DG.Tweening;
using UnityEngine.UI;

public class DailyLotteryReward : AnalyticsEvent
{
	public const string usedNormalSpinPrefsKey = "UsedNormalSpin_Day";
	public const string usedWatchadSpinPrefsKey = "UsedWatchAdSpin_day";
	public const string hasGotFirstSpinRewardKey = "GotFirstSpinReward";

	public LotteryReward lotteryReward;
	public GameObject normalButton;
	public UnlockTypePanel additionSpinButtons;
	public GameObject watchadbutton;
	public bool onlyFreeForFirstDay = true;

	private void Start()
	{
		NotificationCenter.DefaultCenter.AddObserver(this,"FreshDailySpinButton");
		FreshDailySpinButton();

		if (additionSpinButtons != null)
		{
			additionSpinButtons.UpdateCoinPriceText ();
			additionSpinButtons.UpdateDollarPriceText ();
			additionSpinButtons.SetUnlockAnalyticsAction (analyticsKeyWord);
			additionSpinButtons.SetUnlockSuccessCallback (ValidateRound_WithoutCheck);
		}
	}
	private void Update()
	{

	}

	public void FreshDailySpinButton ()
	{
		// The normal button hides after today's spin, or, with onlyFreeForFirstDay set, once any
		// spin reward has ever been claimed.
		bool targetState = HasUsedNormalSpin || (onlyFreeForFirstDay && HasGotFirSpinReward) ;
		UnlockTypePanel.ToggleOjectActive (normalButton , !targetState);
		
	}

	public void FinishSpinAction ()
	{
		HasUsedNormalSpin = true;
		NotificationCenter.DefaultCenter.PostNotification(this,"FreshDailySpinButton");
	}

	public void DailyNormalSpinButtonClick ()
	{
		AnalyticsEvent.LogItemClickEvent (analyticsKeyWord, string.Empty, "by DailyButton");
		ValidateRound_WithoutCheck ();
	}

	public void ValidateRound_WithoutCheck()
	{
		// Skipping while the wheel is spinning stops a second spin from starting mid-action; paid
		// unlock buttons also use this method as their success callback.
		if (lotteryReward.lottery.inAction)
			return;
        lotteryReward.StartAction();
	}

	public static bool HasUsedNormalSpin
	{
		get
		{
			int usedDayOfYear = PlayerPrefs.GetInt (usedNormalSpinPrefsKey, -1);
			// Example: a spin on day 45 stores 45, so this is true for the rest of day 45 and
			// false on day 46; the default -1 matches no day.
			return usedDayOfYear == DateTime.Now.DayOfYear;
		}

		set
		{
			PlayerPrefs.SetInt (usedNormalSpinPrefsKey, value?DateTime.Now.DayOfYear:-1);
		}
	}
    
	public static bool HasUsedWatchAdSpin
	{
		get
		{
			int usedDayOfYear = PlayerPrefs.GetInt(usedWatchadSpinPrefsKey, -1);
			return usedDayOfYear == System.DateTime.Now.DayOfYear;
		}

		set
		{
            PlayerPrefs.SetInt(usedWatchadSpinPrefsKey, value ? System.DateTime.Now.DayOfYear : -1);
		}
	}

	public static bool HasGotFirSpinReward
	{
		get
		{
			return PlayerPrefs.GetInt (hasGotFirstSpinRewardKey, 0) == 1;
		}
		
		set
		{
			PlayerPrefs.SetInt (hasGotFirstSpinRewardKey, value ?1:0);
		}
	}
}
