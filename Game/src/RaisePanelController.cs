/*
 * Links each upgrade button to a RaiseType by its index, keeps the level of each upgrade in the
 * user data, and prices the next level from that level. A click checks the gold, stores the new
 * level and hands the negative cost to costGoldAction. RefreshRaiseUI redraws the level and cost
 * texts; it runs at Init and whenever its notification is posted.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrades bought with gold: launch force, flight speed and bounce (each per mode) and the idle
/// reward. A level costs its base cost x raiseLevelRatio ^ level.
/// </summary>
public class RaisePanelController : ViewPanel
{
    public enum RaiseType
    {
        Force,
        Speed,
        Bounce,
        Reward,
    }

    [SerializeField]
    private Button[] raiseButtons;
    [SerializeField]
    private Text[] levelTexts;
    [SerializeField]
    private Text[] costTexts;
    public Action<int> costGoldAction;

    public override void Init()
    {
        // Button i maps to RaiseType i, and GetCost has exactly four base costs. At most four
        // buttons may be set, and levelTexts and costTexts must follow the same order.
        for (int i = 0; i < raiseButtons.Length; i++)
        {
            // A local copy per loop pass gives each listener its own type instead of the final
            // value of i.
            RaiseType type = (RaiseType)i;
            raiseButtons[i].onClick.AddListener(() => { OnBtnClick_Raise(type); });
        }
        NotificationCenter.DefaultCenter.AddObserver(this, "RefreshRaiseUI");
        RefreshRaiseUI();
    }

    int GetLevel(RaiseType type)
    {
        GameDataEditor.GDEUserDataData user = Main.Sington().GetUserData();
        // Mode 0 uses the normal levels; any other mode id uses the hard ones.
        bool normal = user.currentModeId == 0;
        switch (type)
        {
            case RaiseType.Force:
                return normal ? user.ballForce : user.ballHardForce;
            case RaiseType.Speed:
                return normal ? user.ballSpeed : user.ballHardSpeed;
            case RaiseType.Bounce:
                return normal ? user.ballBounce : user.ballHardBounce;
            default:
                // The Reward level is shared across modes.
                return user.onhoolReward;
        }
    }

    void SetLevel(RaiseType type, int level)
    {
        GameDataEditor.GDEUserDataData user = Main.Sington().GetUserData();
        bool normal = user.currentModeId == 0;
        switch (type)
        {
            case RaiseType.Force:
                if (normal) user.ballForce = level; else user.ballHardForce = level;
                break;
            case RaiseType.Speed:
                if (normal) user.ballSpeed = level; else user.ballHardSpeed = level;
                break;
            case RaiseType.Bounce:
                if (normal) user.ballBounce = level; else user.ballHardBounce = level;
                break;
            default:
                user.onhoolReward = level;
                break;
        }
    }

    public int GetCost(RaiseType type)
    {
        GameDataEditor.GDEUserDataData user = Main.Sington().GetUserData();
        int[] baseCosts = { user.baseRaiseForceCostGold, user.baseRaiseSpeedCostGold, user.baseRaiseBounceCostGold, user.baseRaiseRewardCostGold };
        // The base costs are ordered as RaiseType. A base of 100 with ratio 1.5 at level 2 gives
        // 100 * 2.25 = 225. At level 0 the cost is the base, and the cast drops any fraction.
        return (int)(baseCosts[(int)type] * Mathf.Pow(user.raiseLevelRatio, GetLevel(type)));
    }

    void OnBtnClick_Raise(RaiseType type)
    {
        int cost = GetCost(type);
        if (Main.Sington().ChangeMoney < cost)
        {
            // The tip offers a cancel button, and its OK opens the store.
            CommonTipController.Get().ShowTip(Language.noEnoughMoney, true, UIController.Get().OpenStorePanel);
            return;
        }
        SetLevel(type, GetLevel(type) + 1);
        // costGoldAction must be assigned before a purchase, since it is invoked without a null
        // check.
        costGoldAction(-cost);
        AnalyticsEvent.LogItemSuccessEvent("raise " + type, "ByCoins");
    }

    /// <summary>
    /// True when the gold held buys at least one level.
    /// </summary>
    public bool hasAdsToLevelUp()
    {
        for (int i = 0; i < raiseButtons.Length; i++)
        {
            // Returns at the first upgrade whose cost the gold covers.
            if (Main.Sington().ChangeMoney >= GetCost((RaiseType)i))
            {
                return true;
            }
        }
        return false;
    }

    void RefreshRaiseUI()
    {
        for (int i = 0; i < raiseButtons.Length; i++)
        {
            // Stored levels start at 0, so level 0 shows as "Lv.1".
            levelTexts[i].text = string.Format("Lv.{0}", GetLevel((RaiseType)i) + 1);
            costTexts[i].text = GetCost((RaiseType)i).ToString();
        }
    }
}
