/*
 * Gives fixed names to the unlock-type, item-type and unlock-item records, so callers can pick a
 * record by enum member instead of a string literal.
 */
namespace GameDataEditor
{
    // Record keys of three schemas as enums, named as in GDEItemKeys; ToString gives the key.
    public enum GDEUnlockTypeDataKeys
    {
        /// <summary>
        /// Renaming a member changes the key its ToString yields, so each name must match the data
        /// exactly, including case.
        /// </summary>
        Coin, Dollar, WatchAd, CoinAndDollar, CoinAndWatchAd, WatchAdAndDollar, Gift, Tip, Lottery,
        SpecialOffer, DollarAndRaiseLevel, RaiseLevel, WatchAdAndRaiseLevel,
    }

    public enum GDEItemTypeDataKeys
    {
        /// <summary>
        /// Member order sets each underlying int, so inserting a member shifts the numbers of all
        /// later ones.
        /// </summary>
        BaseBall, Bat, Role, CashPack, LotteryChance, RemoveAd, LotteryEmpty, HITS, ADJUSTMENT,
    }

    public enum GDEUnLockItemDataKeys
    {
        /// <summary>
        /// StorePanelController builds "cashPackUnlock" plus a number counting from 1, which
        /// matches cashPackUnlock1 to cashPackUnlock5 here. A sixth store button would ask for a
        /// key not listed.
        /// </summary>
        AllBatUnlock, AllBallUnlock, cashPackUnlock1, cashPackUnlock1_OutLets, cashPackUnlock2,
        cashPackUnlock2_OutLets, cashPackUnlock3, cashPackUnlock3_OutLets, cashPackUnlock4,
        cashPackUnlock4_OutLets, cashPackUnlock5, cashPackUnlock5_OutLets, HITSUnlock,
        /// <summary>
        /// GoldCannon and adjustMentUnlock use their own capitalisation, so callers must copy each
        /// spelling exactly.
        /// </summary>
        adjustMentUnlock, GoldCannon, ballUnlock1, ballUnlock2, ballUnlock3, ballUnlock4,
        ballUnlock5, ballUnlock6, ballUnlock7, ballUnlock7_OutLets, ballUnlock8,
        ballUnlock8_OutLets, ballUnlock9, ballUnlock9_OutLets, removead, batUnlock1, batUnlock2,
        batUnlock3, batUnlock4, batUnlock5, batUnlock6, batUnlock7, batUnlock8, batUnlock9,
        batUnlock10, batUnlock11, batUnlock12, batUnlock13, batUnlock13_OutLets, batUnlock14,
        batUnlock14_OutLets, batUnlock15, batUnlock15_OutLets, batUnlock16, batUnlock16_OutLets,
        batUnlock17, batUnlock17_OutLets, batUnlock18, batUnlock18_OutLets, LotteryRewardCoin1,
        LotteryRewardCoin2, LotteryRewardCoin3, LotteryRewardCoin4, LotteryRewardCoin5,
        LotteryRewardCoin6, LotteryRewardCoin7, LotteryRewardCoin8, LotteryRewardCoin9,
        LotteryChanceUnlock, IgnoreNullUnlockItem, LotteryRewardHITS, LotteryRewardAdjust,
        specialOfferUnlockItem1, specialOfferUnlockItem2, specialOfferUnlockItem3,
        specialOfferUnlockItem4, specialOfferUnlockItem5, specialOfferUnlockItem6,
        specialOfferUnlockItem7, specialOfferUnlockItem8, specialOfferUnlockItem9,
        specialOfferUnlockItem10, specialOfferUnlockItem11,
    }
}
