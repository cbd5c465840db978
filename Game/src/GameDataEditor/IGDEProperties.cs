/*
 * Declares one read-write property per interface, each tied to a field name of the game data, so
 * code can reach a value through the interface without knowing the concrete record type. Every
 * interface demands a setter as well as a getter, so an implementer must accept writes.
 */
namespace GameDataEditor
{
    // One interface a generated property: the records that have it implement it.
    public interface IGDEPropertyAddDistanceCannon
    {
        float addDistanceCannon { get; set; }
    }
    public interface IGDEPropertyAddDistanceCannonCount
    {
        int addDistanceCannonCount { get; set; }
    }
    public interface IGDEPropertyAddReachTargetGoldRatio
    {
        float addReachTargetGoldRatio { get; set; }
    }
    /// <summary>
    /// The base force and speed values are floats, while the per-mode levels below are ints.
    /// </summary>
    public interface IGDEPropertyBallBaseForce
    {
        float ballBaseForce { get; set; }
    }
    public interface IGDEPropertyBallBaseSpeed
    {
        float ballBaseSpeed { get; set; }
    }
    public interface IGDEPropertyBallBounce
    {
        int ballBounce { get; set; }
    }
    /// <summary>
    /// ballBounce, ballForce and ballSpeed match the normal-mode upgrade levels
    /// RaisePanelController reads when currentModeId is 0. The ballHard names are the levels it
    /// reads for any other mode.
    /// </summary>
    public interface IGDEPropertyBallForce
    {
        int ballForce { get; set; }
    }
    public interface IGDEPropertyBallHardBounce
    {
        int ballHardBounce { get; set; }
    }
    public interface IGDEPropertyBallHardForce
    {
        int ballHardForce { get; set; }
    }
    public interface IGDEPropertyBallHardSpeed
    {
        int ballHardSpeed { get; set; }
    }
    public interface IGDEPropertyBallSpeed
    {
        int ballSpeed { get; set; }
    }
    /// <summary>
    /// The four baseRaise cost values are the level-zero prices that RaisePanelController
    /// multiplies by raiseLevelRatio raised to the current level.
    /// </summary>
    public interface IGDEPropertyBaseRaiseBounceCostGold
    {
        int baseRaiseBounceCostGold { get; set; }
    }
    public interface IGDEPropertyBaseRaiseForceCostGold
    {
        int baseRaiseForceCostGold { get; set; }
    }
    public interface IGDEPropertyBaseRaiseRewardCostGold
    {
        int baseRaiseRewardCostGold { get; set; }
    }
    public interface IGDEPropertyBaseRaiseSpeedCostGold
    {
        int baseRaiseSpeedCostGold { get; set; }
    }
    public interface IGDEPropertyBaseReward
    {
        int baseReward { get; set; }
    }
    public interface IGDEPropertyBaseRotateSpeed
    {
        float baseRotateSpeed { get; set; }
    }
    public interface IGDEPropertyCenterLanuchAddRatio
    {
        float centerLanuchAddRatio { get; set; }
    }
    /// <summary>
    /// RaisePanelController treats 0 as the normal mode and any other value as the hard mode.
    /// </summary>
    public interface IGDEPropertyCurrentModeId
    {
        int currentModeId { get; set; }
    }
    public interface IGDEPropertyCurrentUnlockMaxBatIndex
    {
        int currentUnlockMaxBatIndex { get; set; }
    }
    public interface IGDEPropertyGetRewardMaxTime
    {
        int getRewardMaxTime { get; set; }
    }
    public interface IGDEPropertyGetRewardMinTime
    {
        int getRewardMinTime { get; set; }
    }
    public interface IGDEPropertyIsHardModeUnlock
    {
        bool isHardModeUnlock { get; set; }
    }
    /// <summary>
    /// lastLeaveGameTime is an int, not a date type.
    /// </summary>
    public interface IGDEPropertyLastLeaveGameTime
    {
        int lastLeaveGameTime { get; set; }
    }
    /// <summary>
    /// money is an int, so it is bounded by the int range.
    /// </summary>
    public interface IGDEPropertyMoney
    {
        int money { get; set; }
    }
    public interface IGDEPropertyNowHardModelevel
    {
        int nowHardModelevel { get; set; }
    }
    public interface IGDEPropertyNowNormalModeLevel
    {
        int nowNormalModeLevel { get; set; }
    }
    public interface IGDEPropertyNowRole
    {
        string nowRole { get; set; }
    }
    public interface IGDEPropertyNowball
    {
        string nowball { get; set; }
    }
    public interface IGDEPropertyNowbat
    {
        string nowbat { get; set; }
    }
    /// <summary>
    /// Name as it stands. RaisePanelController uses a property of this name as the level of the
    /// Reward upgrade, and that level does not depend on the mode.
    /// </summary>
    public interface IGDEPropertyOnhoolReward
    {
        int onhoolReward { get; set; }
    }
    public interface IGDEPropertyRaiseBouncePersent
    {
        float raiseBouncePersent { get; set; }
    }
    public interface IGDEPropertyRaiseForcePersent
    {
        float raiseForcePersent { get; set; }
    }
    /// <summary>
    /// A float used as the base of the cost power, so a ratio of 1.5 makes each level cost 1.5
    /// times the one before.
    /// </summary>
    public interface IGDEPropertyRaiseLevelRatio
    {
        float raiseLevelRatio { get; set; }
    }
    public interface IGDEPropertyRaiseRewardPersent
    {
        float raiseRewardPersent { get; set; }
    }
    public interface IGDEPropertyRaiseSpeedPersent
    {
        float raiseSpeedPersent { get; set; }
    }
    public interface IGDEPropertyReachTargetGetGoldRatio
    {
        float reachTargetGetGoldRatio { get; set; }
    }
    public interface IGDEPropertyRegretCount
    {
        int regretCount { get; set; }
    }
    public interface IGDEPropertyRegretMaxCount
    {
        int regretMaxCount { get; set; }
    }
    /// <summary>
    /// These three Revise names begin with a capital letter, unlike the lower-case properties
    /// beside them, and callers must match that case.
    /// </summary>
    public interface IGDEPropertyReviseEnergy
    {
        float ReviseEnergy { get; set; }
    }
    public interface IGDEPropertyReviseEnergySpeed
    {
        float ReviseEnergySpeed { get; set; }
    }
    public interface IGDEPropertyReviseMaxEnergy
    {
        float ReviseMaxEnergy { get; set; }
    }
    /// <summary>
    /// reward is a string, unlike spareReward and baseReward, which are ints.
    /// </summary>
    public interface IGDEPropertyReward
    {
        string reward { get; set; }
    }
    public interface IGDEPropertySpareReward
    {
        int spareReward { get; set; }
    }
    public interface IGDEPropertyTargetDistance
    {
        int targetDistance { get; set; }
    }
    public interface IGDEPropertyUnlimitedRegret
    {
        bool unlimitedRegret { get; set; }
    }
    public interface IGDEPropertyUnlimitedRevise
    {
        bool unlimitedRevise { get; set; }
    }
    public interface IGDEPropertyUserFreeMaxDistance
    {
        int userFreeMaxDistance { get; set; }
    }
    public interface IGDEPropertyUserHardMaxDistance
    {
        int userHardMaxDistance { get; set; }
    }
}
