using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;

/// <summary>
/// Reads and writes the game data: the user record and the bat, ball, target and unlock records.
/// Every value is read from the records on each call, and every change is saved by the records'
/// setters, so all callers see the same progress. The normal mode (id 0) and the hard mode keep
/// their own record, target and levels.
/// </summary>
public class Main
{
    private static Main instance;
    private const string dataFile = "gde_data";
    private const string outLetsKeyEnd = "_OutLets";

    public static Main Sington()
    {
        if (instance == null)
        {
            instance = new Main();
        }
        if (!GDEDataManager.isInitialized)
        {
            GDEDataManager.Init(dataFile);
        }
        return instance;
    }

    public GDEUserDataData GetUserData()
    {
        GDEUserDataData data;
        GDEItemKeys.UserData_UserData.TryGetCustom(out data);
        return data;
    }

    bool IsNormalMode
    {
        get { return GetUserData().currentModeId == 0; }
    }

    public string NowBat
    {
        get { return GetUserData().nowbat; }
        set { GetUserData().nowbat = value; }
    }

    public string NowBall
    {
        get { return GetUserData().nowball; }
        set { GetUserData().nowball = value; }
    }

    /// <summary>
    /// Reads the user's money; setting adds the amount, so a negative amount spends.
    /// </summary>
    public int ChangeMoney
    {
        get { return GetUserData().money; }
        set { GetUserData().money += value; }
    }

    public int MaxDistance
    {
        get { return IsNormalMode ? GetUserData().userFreeMaxDistance : GetUserData().userHardMaxDistance; }
        set
        {
            if (IsNormalMode)
                GetUserData().userFreeMaxDistance = value;
            else
                GetUserData().userHardMaxDistance = value;
        }
    }

    /// <summary>
    /// Index of the target to beat next in the current mode.
    /// </summary>
    public int NowTarget
    {
        get { return IsNormalMode ? GetUserData().nowNormalModeLevel : GetUserData().nowHardModelevel; }
        set
        {
            if (IsNormalMode)
                GetUserData().nowNormalModeLevel = value;
            else
                GetUserData().nowHardModelevel = value;
        }
    }

    public int CurrentTargetDistance
    {
        get { return GetTargetData(NowTarget).targetDistance; }
    }

    public GDETargetData GetTargetData(int index)
    {
        GDETargetData data;
        ("target" + index).TryGetCustom(out data);
        return data;
    }

    public int GetTargetNumber()
    {
        return GetKeysBySchema("Target").Count;
    }

    public List<string> GetKeysBySchema(string schema)
    {
        List<string> keys;
        GDEDataManager.GetAllDataKeysBySchema(schema, out keys);
        return keys;
    }

    public List<GDEBatData> GetBatDataList()
    {
        return GDEDataExtensions.GetDataList<GDEBatData>();
    }

    public GDEBatData GetBatData(int index)
    {
        return GetBatDataList()[index];
    }

    public GDEBatData GetBatData(string key)
    {
        GDEBatData data;
        key.TryGetCustom(out data);
        return data;
    }

    public GDEBatData GetNowBatData()
    {
        return GetBatData(NowBat);
    }

    public GDEBallData GetNowBallData()
    {
        GDEBallData data;
        NowBall.TryGetCustom(out data);
        return data;
    }

    /// <summary>
    /// The first-purchase offers: every unlock item whose key ends with _OutLets.
    /// </summary>
    public List<GDEUnLockItemData> GetOutLetsDataList()
    {
        List<GDEUnLockItemData> list = new List<GDEUnLockItemData>();
        foreach (string key in GetKeysBySchema("UnLockItem"))
        {
            if (key.EndsWith(outLetsKeyEnd))
            {
                GDEUnLockItemData data;
                key.TryGetCustom(out data);
                list.Add(data);
            }
        }
        return list;
    }

    /// <summary>
    /// Marks the item sold: a goodCount of 0 counts as owned.
    /// </summary>
    public static void SellUnlockItems(GDEUnLockItemData item)
    {
        item.goodCount = 0;
    }

    public bool HasUnlockedGoldCannon()
    {
        GDEUnLockItemData data;
        GDEItemKeys.UnLockItem_GoldCannon.TryGetCustom(out data);
        return data.goodCount == 0;
    }

    /// <summary>
    /// Grants the bat a beaten target rewards, and raises the index of the biggest bat unlocked.
    /// </summary>
    public void ReachTargetUnlockBat(string key)
    {
        GDEBatData bat = GetBatData(key);
        bat.isunlcok = true;
        SellUnlockItems(bat.unLockItem);
        if (bat.showIndex > GetUserData().currentUnlockMaxBatIndex)
        {
            GetUserData().currentUnlockMaxBatIndex = bat.showIndex;
        }
    }

    public int NowUnlockBigBatIndex
    {
        get { return GetUserData().currentUnlockMaxBatIndex; }
    }

    public float NowBatForce
    {
        get { return GetNowBatData().addForce; }
    }

    public int NowForceRaiseLevel
    {
        get { return IsNormalMode ? GetUserData().ballForce : GetUserData().ballHardForce; }
    }

    int NowSpeedRaiseLevel
    {
        get { return IsNormalMode ? GetUserData().ballSpeed : GetUserData().ballHardSpeed; }
    }

    /// <summary>
    /// The ball's bounce level: the upgrade level of the mode plus the equipped ball's own.
    /// </summary>
    int NowBounceLevel
    {
        get { return (IsNormalMode ? GetUserData().ballBounce : GetUserData().ballHardBounce) + GetNowBallData().addBouceLevel; }
    }

    /// <summary>
    /// Launch force: base x (level + 1) x percent, as the spin in FBGManager.
    /// </summary>
    public float CurrentForce
    {
        get { return GetUserData().ballBaseForce * (NowForceRaiseLevel + 1) * GetUserData().raiseForcePersent; }
    }

    /// <summary>
    /// Time scale of a flight: base x (level + 1) x percent.
    /// </summary>
    public float CurrentSpeed
    {
        get { return GetUserData().ballBaseSpeed * (NowSpeedRaiseLevel + 1) * GetUserData().raiseSpeedPersent; }
    }

    public float ReviseEnergySpeed
    {
        get { return GetUserData().ReviseEnergySpeed; }
    }

    /// <summary>
    /// Factor on the ball's speed at bounce number index.
    /// </summary>
    public float GetBallAddForwardForce(int index)
    {
        return GetUserData().ballBaseAddForwardForce[index] * (NowBounceLevel + 1) * GetUserData().raiseBouncePersent;
    }

    /// <summary>
    /// Lift added at bounce number index.
    /// </summary>
    public Vector3 GetBallAddUpForce(int index)
    {
        return new Vector3(0, GetUserData().ballBaseAddUpForce[index] * (NowBounceLevel + 1) * GetUserData().raiseBouncePersent, 0);
    }
}
