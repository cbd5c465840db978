/*
 * Runs the lottery panel. Start loads every lottery record from the "Lottery" schema, turns the
 * records into view data and passes that data to the lottery control. StartAction shows the
 * playing pose and starts a spin. When a spin ends, OnReward grants the prize according to the
 * item's key and type: it posts notifications, shows the claim dialog, plays the reward animation
 * and then shows the buttons again. It also records the daily spin flags that DailyLotteryReward
 * reads.
 */
using UnityEngine;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Assertions;
using UnityEngine.Events;

public class LotteryReward : MonoBehaviour
{
	public GameObject personIdle;
	public GameObject personPlay;

	public Button lotteryButton;
    public GameObject watchaAdButton;
	public LotteryBaseControl lottery;
	public LotteryItemClaimDialog claimDialog;
	public  string analyticsKeyWord = "Lottery";
	public List<GDELotteryData> datas  = new List<GDELotteryData>();
	public  List<LotteryBaseElement.ViewData> viewDatas = new List<LotteryBaseElement.ViewData>();

	public Transform testButtonParent;
	public List<Button> testButtons = new List<Button> ();

	public UnityEvent additionInitAction = new UnityEvent();
	public UnityEvent emptyRewardAction = new UnityEvent();
    public UnityEvent autoLotteryChangceRewardAction = new UnityEvent();

    public UnityEvent rewardHasAction = new UnityEvent();

	public List<RewardAnimType> rewardTypes = new List<RewardAnimType> ();



	public void InitGetRewardAnimItems()
	{
	}


	
	[ContextMenu("GetTestButtons")]
	public void GetTestButtons ()
	{
		testButtons.Clear ();
		testButtons.AddRange (testButtonParent.GetComponentsInChildren<Button> ());
	}
	void AddTestButtonEvnet ()
	{
		for(int i=0;i<testButtons.Count;i++)
		{
			// Because the button variable is declared inside the loop, each listener captures its
			// own button rather than the last one.
			Button button = testButtons [i];
			button.onClick.RemoveAllListeners ();
			button.onClick.AddListener (() => 
			    {
				OnTestButtonClick (button);
			});

			Text buttonText = button.GetComponentInChildren<Text> ();
			if(buttonText != null)
			{
				buttonText.text = i.ToString();
			}
		}
	}
	public void OnTestButtonClick (Button button)
	{
		int buttonIndex = testButtons.IndexOf(button);
		if (buttonIndex != -1)
		{
			// Wraps the index so that extra buttons repeat items. Example: with 8 items, button 9
			// forces item 1.
			lottery.StartAction (buttonIndex % lottery.items.Count);
		}
		else
		{
			lottery.StartAction (buttonIndex);
		}
	}

	void SwitchPersonImage (bool isplay)
	{
		personIdle.SetActive (!isplay);
		personPlay.SetActive (isplay);
	}

	public void StartAction ()
	{
		// -1 is passed on unchanged to the lottery control.
		StartAction (-1);
		SwitchPersonImage (true);
	}

    public void StartAction(int forceRewardIndex)
    {
        lottery.StartAction(forceRewardIndex);
        // The watch-ad button stays hidden while the wheel spins; the reward callbacks below show
        // it again.
        watchaAdButton.SetActive(false);
    }

    public void StartActionWithDelay (float delayTime)
	{
        DOVirtual.DelayedCall(delayTime, () =>{
            StartAction ();
        });
    }
    
    
	private void Start()
	{
		SwitchPersonImage (false);

		List<string> keys = Main.Sington ().GetKeysBySchema ("Lottery");
		for(int i=0;i<keys.Count;i++)
		{
			GDELotteryData data;
			// A key that fails the lookup still adds a null entry, so datas keeps one entry per
			// key.
			GameDataEditor.GDEDataManager.DataDictionary.TryGetCustom<string,object,GDELotteryData>(keys[i],out data);
			datas.Add (data);
		}
		// Passed by ref, so CheckDatas can replace viewDatas before the lottery control receives
		// it.
		LotteryBaseElement.ViewData.CheckDatas (ref viewDatas , datas);
		lottery.SetDatas (viewDatas);

		InitGetRewardAnimItems ();

		additionInitAction.Invoke ();
	}
	void Update()
	{

	}

	public void ToggleLotteryButton (bool flag)
	{
		// The button appears only if the flag is set and today's normal spin is still unused.
		lotteryButton.gameObject.SetActive(flag ? !DailyLotteryReward.HasUsedNormalSpin : false);
	}
    public void ToggleWatchAdButton (bool flag)
    {

        watchaAdButton.SetActive(true);
    }

    public void ShowLotteryButtonWithDelay (float delayTime)
    {
        DOVirtual.DelayedCall(delayTime,()=>{
            ToggleLotteryButton (true);
        });
    }

	public void OnReward(LotteryBaseElement evt)
	{
		// Highlights the winning element and returns the person to the idle pose.
		evt.SetSelectCurrent (true);
		SwitchPersonImage (false);
		Debug.Log(evt.GetType().Name + ":" + evt.data.ToString());

		// The branches in this chain exclude each other. Bat and BaseBall items are granted
		// through SellUnlockItems, and the item panel is told to refresh.
		if (evt.data.unLockItem.Key.ToString() == GDEUnLockItemDataKeys.IgnoreNullUnlockItem.ToString())
		{
			emptyRewardAction.Invoke ();
		}
		else if (evt.data.unLockItem.itemType.Key == GDEItemTypeDataKeys.Bat.ToString() || evt.data.unLockItem.itemType.Key == GDEItemTypeDataKeys.BaseBall.ToString() )
		{
			Main.SellUnlockItems(evt.data.unLockItem);
			NotificationCenter.DefaultCenter.PostNotification(this, "RefreshItemPanel");

			LotteryItemClaimDialog.ShowClaimDialog (claimDialog ,evt.data.iconSprite ,evt.data.info , () => 
			    {
				RewardAnimType.PlayRewardAnim(
					rewardTypes ,
					FinalPosition.PositionType.Money , 
					evt.data.iconSprite , evt.data.info , 
					() =>
					    {
						ToggleLotteryButton (true);
                        ToggleWatchAdButton (true);
							}
				);
			} );

		}
		else if ( evt.data.unLockItem.itemType.Key == GDEItemTypeDataKeys.HITS.ToString())
		{

			NotificationCenter.DefaultCenter.PostNotification(this,"FillRegretCount");

			LotteryItemClaimDialog.ShowClaimDialog (claimDialog ,evt.data.iconSprite ,evt.data.info , () => 
			    {
				RewardAnimType.PlayRewardAnim(
					rewardTypes ,
					FinalPosition.PositionType.Money , 
					evt.data.iconSprite , evt.data.info , 
					() =>
					    {
						ToggleLotteryButton (true);
                        ToggleWatchAdButton (true);
					    }
				);
			});
		}
		else if ( evt.data.unLockItem.itemType.Key == GDEItemTypeDataKeys.ADJUSTMENT.ToString())
		{
			
			NotificationCenter.DefaultCenter.PostNotification(this,"FillReviseEnergy");
			
			LotteryItemClaimDialog.ShowClaimDialog (claimDialog ,evt.data.iconSprite ,evt.data.info , () => 
			    {
				RewardAnimType.PlayRewardAnim(
					rewardTypes ,
					FinalPosition.PositionType.Money , 
					evt.data.iconSprite , evt.data.info , 
					() =>
					    {
						ToggleLotteryButton (true);
                        ToggleWatchAdButton (true);
					    }
				);
			});

		}
        else if ( evt.data.unLockItem.Key.ToString() == GDEUnLockItemDataKeys.LotteryChanceUnlock.ToString())
        {
            autoLotteryChangceRewardAction.Invoke ();
        }
		else 
		{
			LotteryItemClaimDialog.ShowClaimDialog (claimDialog ,evt.data.iconSprite,evt.data.info , () => 
			    {
				ToggleLotteryButton (true);
			});
		}
		
		// The first reward of a day uses up the normal spin and the second uses up the watch-ad
		// spin; a third changes neither flag.
		if(!DailyLotteryReward.HasUsedNormalSpin)
		{
			DailyLotteryReward.HasUsedNormalSpin = true;
		}
		else if(!DailyLotteryReward.HasUsedWatchAdSpin)
		{
			DailyLotteryReward.HasUsedWatchAdSpin = true;
		}

		if (!DailyLotteryReward.HasGotFirSpinReward)
		{
			DailyLotteryReward.HasGotFirSpinReward = true;
		}

        // These type checks are separate if statements, so they run after whichever branch of the
        // chain above was taken; a CashPack item, for example, has already gone through the final
        // else branch.
        if (evt.data.unLockItem.itemType.Key == GDEItemTypeDataKeys.CashPack.ToString())
        {
            LotteryItemClaimDialog.ShowClaimDialog (claimDialog , evt.data.iconSprite, evt.data.unLockItem.info , () => 
                {
                // The item's info text is read as the gold amount; Convert.ToInt32 throws if the
                // text is not an integer.
                UIController.Get ().RefreshUserGold(System.Convert.ToInt32 (evt.data.unLockItem.info));
                RewardAnimType.PlayRewardAnim(
                    rewardTypes ,
                    FinalPosition.PositionType.Money , 
                    evt.data.iconSprite , evt.data.unLockItem.info , 
                    () =>
                    {
                        ToggleLotteryButton (true);
                        ToggleWatchAdButton (true);
                        lottery.SetDatas (viewDatas);
                    }
                );
            });
        }

        if (evt.data.unLockItem.itemType.Key == GDEItemTypeDataKeys.RemoveAd.ToString())
        {
            LotteryItemClaimDialog.ShowClaimDialog (claimDialog , evt.data.iconSprite, evt.data.info , () => 
                {
                    RemoveAdReward ();
                    ToggleLotteryButton (true);
                    ToggleWatchAdButton (true);
                    lottery.SetDatas (viewDatas);

                });
        }

        if (evt.data.unLockItem.itemType.Key == GDEItemTypeDataKeys.LotteryChance.ToString())
        {
            autoLotteryChangceRewardAction.Invoke();
        }

        if (evt.data.unLockItem.itemType.Key == GDEItemTypeDataKeys.LotteryEmpty.ToString())
        {
            emptyRewardAction.Invoke ();
            ToggleLotteryButton (true);
            ToggleWatchAdButton (true);
        }

		// The field is initialized, so the null check only matters if the inspector or other code
		// clears it.
		if (rewardHasAction != null)
			rewardHasAction.Invoke ();
	}
	public void RefreshData()
	{

		// The list is cleared before reloading so that records are not appended twice.
		datas.Clear();
		List<string> keys = Main.Sington ().GetKeysBySchema ("Lottery");
		for(int i=0;i<keys.Count;i++)
		{
			GDELotteryData data;
			GameDataEditor.GDEDataManager.DataDictionary.TryGetCustom<string,object,GDELotteryData>(keys[i],out data);
			datas.Add (data);
		}
		LotteryBaseElement.ViewData.CheckDatas (ref viewDatas , datas);
	
		lottery.SetDatas (viewDatas);
		
	}
	public void CarReward(LotteryBaseElement.ViewData data)
	{

	}

    public void RemoveAdReward ()
    {
        // Turns off the interstitial, banner and house ads, refreshes the SDK components, and then
        // grants the remove-ad unlock item so that its owned state is kept with the other items.
        SDKManager.Instance().CloseAdMobInterstitialAllTheTime();
        SDKManager.Instance().CloseAdMobBannerAllTheTime();
        SDKManager.Instance().CloseHouseAdAllTheTime();
        SDKManager.Instance().FreashSDKComponents();
        NotificationCenter.DefaultCenter.PostNotification(this, "SetButtonState");
        GDEUnLockItemData unlockItemData;
        GDEDataManager.DataDictionary.TryGetCustom<string,object,GDEUnLockItemData>(GDEItemKeys.UnLockItem_removead,out unlockItemData);
        Main.SellUnlockItems (unlockItemData);
    }
}
