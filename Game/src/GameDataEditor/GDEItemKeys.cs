/*
 * Holds the item keys of a game data set as public static string fields, so other code can name an
 * item by identifier instead of retyping its key. Each field name is a group prefix, an
 * underscore, then the key, and the value is the key alone: Bat_bat1 holds "bat1". The groups are
 * bats, targets, balls, user data, shop packs, lottery entries, unlock items, unlock types, item
 * types, game modes and special offers. No code here reads or changes the fields. Their
 * initializers run before the type is first used, and every reader in the process shares the same
 * values.
 */
using UnityEngine;


namespace GameDataEditor
{
	#region Special Item Keys
	// This is a dynamically generated file. This allows for intellisense access to the Item Keys
	// Please do not change this file!
	public class GDEItemKeys
	{
		/// <summary>
		/// Every member is static, so an instance made with this constructor carries no state, and
		/// GDEItemKeys.Bat_bat1 reads the same as any instance would.
		/// </summary>
		public GDEItemKeys()
		{
		}

		/// <summary>
		/// These are static fields, not const, so their values are read at run time. They cannot
		/// serve as switch case labels or attribute arguments, and reassigning one changes what
		/// every later reader sees.
		/// </summary>
		public static string Bat_bat1  = "bat1"; 
		public static string Bat_bat2  = "bat2"; 
		public static string Bat_bat3  = "bat3"; 
		public static string Bat_bat4  = "bat4"; 
		public static string Bat_bat5  = "bat5"; 
		public static string Bat_bat6  = "bat6"; 
		public static string Bat_bat7  = "bat7"; 
		public static string Bat_bat8  = "bat8"; 
		public static string Bat_bat9  = "bat9"; 
		public static string Bat_bat10  = "bat10"; 
		public static string Bat_bat11  = "bat11"; 
		public static string Bat_bat12  = "bat12"; 
		public static string Bat_bat13  = "bat13"; 
		public static string Bat_bat14  = "bat14"; 
		public static string Bat_bat15  = "bat15"; 
		public static string Bat_bat16  = "bat16"; 
		public static string Bat_bat17  = "bat17"; 
		public static string Bat_bat18  = "bat18"; 
		/// <summary>
		/// Target keys are numbered from target0 through target15, sixteen in all, while the bat,
		/// ball, shop, lottery and offer series here all start at 1.
		/// </summary>
		public static string Target_target0  = "target0"; 
		public static string Target_target1  = "target1"; 
		public static string Target_target2  = "target2"; 
		public static string Target_target3  = "target3"; 
		public static string Target_target4  = "target4"; 
		public static string Target_target5  = "target5"; 
		public static string Target_target6  = "target6"; 
		public static string Target_target7  = "target7"; 
		public static string Target_target8  = "target8"; 
		public static string Target_target9  = "target9"; 
		public static string Target_target10  = "target10"; 
		public static string Target_target11  = "target11"; 
		public static string Target_target12  = "target12"; 
		public static string Target_target13  = "target13"; 
		public static string Target_target14  = "target14"; 
		public static string Target_target15  = "target15"; 
		/// <summary>
		/// Nine ball keys, ball1 to ball9, matching the count of the ballUnlock1 to ballUnlock9
		/// keys further down.
		/// </summary>
		public static string Ball_ball1  = "ball1"; 
		public static string Ball_ball2  = "ball2"; 
		public static string Ball_ball3  = "ball3"; 
		public static string Ball_ball4  = "ball4"; 
		public static string Ball_ball5  = "ball5"; 
		public static string Ball_ball6  = "ball6"; 
		public static string Ball_ball7  = "ball7"; 
		public static string Ball_ball8  = "ball8"; 
		public static string Ball_ball9  = "ball9"; 
		/// <summary>
		/// The only entry in its group. The key equals the group name, giving the field its doubled
		/// name.
		/// </summary>
		public static string UserData_UserData  = "UserData"; 
		/// <summary>
		/// Five shop pack keys, the same count as the cashPackUnlock1 to cashPackUnlock5 keys
		/// below.
		/// </summary>
		public static string Shop_pack1  = "pack1"; 
		public static string Shop_pack2  = "pack2"; 
		public static string Shop_pack3  = "pack3"; 
		public static string Shop_pack4  = "pack4"; 
		public static string Shop_pack5  = "pack5"; 
		/// <summary>
		/// Eighteen lottery keys. Unlike most groups, each value keeps the capitalised group word:
		/// "Lottery1", not "lottery1".
		/// </summary>
		public static string Lottery_Lottery1  = "Lottery1"; 
		public static string Lottery_Lottery2  = "Lottery2"; 
		public static string Lottery_Lottery3  = "Lottery3"; 
		public static string Lottery_Lottery4  = "Lottery4"; 
		public static string Lottery_Lottery5  = "Lottery5"; 
		public static string Lottery_Lottery6  = "Lottery6"; 
		public static string Lottery_Lottery7  = "Lottery7"; 
		public static string Lottery_Lottery8  = "Lottery8"; 
		public static string Lottery_Lottery9  = "Lottery9"; 
		public static string Lottery_Lottery10  = "Lottery10"; 
		public static string Lottery_Lottery11  = "Lottery11"; 
		public static string Lottery_Lottery12  = "Lottery12"; 
		public static string Lottery_Lottery13  = "Lottery13"; 
		public static string Lottery_Lottery14  = "Lottery14"; 
		public static string Lottery_Lottery15  = "Lottery15"; 
		public static string Lottery_Lottery16  = "Lottery16"; 
		public static string Lottery_Lottery17  = "Lottery17"; 
		public static string Lottery_Lottery18  = "Lottery18"; 
		/// <summary>
		/// The key is everything after the first underscore in the field name, so later underscores
		/// stay in the value. For example, UnLockItem_cashPackUnlock1_OutLets minus "UnLockItem_"
		/// gives "cashPackUnlock1_OutLets".
		/// </summary>
		public static string UnLockItem_AllBatUnlock  = "AllBatUnlock"; 
		public static string UnLockItem_AllBallUnlock  = "AllBallUnlock"; 
		/// <summary>
		/// Each of cashPackUnlock1 to cashPackUnlock5 is followed by an _OutLets key with the same
		/// number. Both keys in a pair are separate strings, and an equality test on one never
		/// matches the other.
		/// </summary>
		public static string UnLockItem_cashPackUnlock1  = "cashPackUnlock1"; 
		public static string UnLockItem_cashPackUnlock1_OutLets  = "cashPackUnlock1_OutLets"; 
		public static string UnLockItem_cashPackUnlock2  = "cashPackUnlock2"; 
		public static string UnLockItem_cashPackUnlock2_OutLets  = "cashPackUnlock2_OutLets"; 
		public static string UnLockItem_cashPackUnlock3  = "cashPackUnlock3"; 
		public static string UnLockItem_cashPackUnlock3_OutLets  = "cashPackUnlock3_OutLets"; 
		public static string UnLockItem_cashPackUnlock4  = "cashPackUnlock4"; 
		public static string UnLockItem_cashPackUnlock4_OutLets  = "cashPackUnlock4_OutLets"; 
		public static string UnLockItem_cashPackUnlock5  = "cashPackUnlock5"; 
		public static string UnLockItem_cashPackUnlock5_OutLets  = "cashPackUnlock5_OutLets"; 
		/// <summary>
		/// These two keys share their leading word with the HITS and ADJUSTMENT item types below,
		/// but the strings differ in text and case, so they never compare equal.
		/// </summary>
		public static string UnLockItem_HITSUnlock  = "HITSUnlock"; 
		public static string UnLockItem_adjustMentUnlock  = "adjustMentUnlock"; 
		public static string UnLockItem_GoldCannon  = "GoldCannon"; 
		/// <summary>
		/// Only ballUnlock7, ballUnlock8 and ballUnlock9 have an _OutLets twin. Ball numbers 1 to 6
		/// exist in the plain form only.
		/// </summary>
		public static string UnLockItem_ballUnlock1  = "ballUnlock1"; 
		public static string UnLockItem_ballUnlock2  = "ballUnlock2"; 
		public static string UnLockItem_ballUnlock3  = "ballUnlock3"; 
		public static string UnLockItem_ballUnlock4  = "ballUnlock4"; 
		public static string UnLockItem_ballUnlock5  = "ballUnlock5"; 
		public static string UnLockItem_ballUnlock6  = "ballUnlock6"; 
		public static string UnLockItem_ballUnlock7  = "ballUnlock7"; 
		public static string UnLockItem_ballUnlock7_OutLets  = "ballUnlock7_OutLets"; 
		public static string UnLockItem_ballUnlock8  = "ballUnlock8"; 
		public static string UnLockItem_ballUnlock8_OutLets  = "ballUnlock8_OutLets"; 
		public static string UnLockItem_ballUnlock9  = "ballUnlock9"; 
		public static string UnLockItem_ballUnlock9_OutLets  = "ballUnlock9_OutLets"; 
		/// <summary>
		/// The value "removead" differs from ItemType_RemoveAd's "RemoveAd" only in letter case. An
		/// ordinal or other case-sensitive comparison keeps them apart, but a case-insensitive
		/// lookup would treat them as one key.
		/// </summary>
		public static string UnLockItem_removead  = "removead"; 
		/// <summary>
		/// Eighteen bat unlock keys, the same count as the Bat group. Only batUnlock13 through
		/// batUnlock18 get an _OutLets twin.
		/// </summary>
		public static string UnLockItem_batUnlock1  = "batUnlock1"; 
		public static string UnLockItem_batUnlock2  = "batUnlock2"; 
		public static string UnLockItem_batUnlock3  = "batUnlock3"; 
		public static string UnLockItem_batUnlock4  = "batUnlock4"; 
		public static string UnLockItem_batUnlock5  = "batUnlock5"; 
		public static string UnLockItem_batUnlock6  = "batUnlock6"; 
		public static string UnLockItem_batUnlock7  = "batUnlock7"; 
		public static string UnLockItem_batUnlock8  = "batUnlock8"; 
		public static string UnLockItem_batUnlock9  = "batUnlock9"; 
		public static string UnLockItem_batUnlock10  = "batUnlock10"; 
		public static string UnLockItem_batUnlock11  = "batUnlock11"; 
		public static string UnLockItem_batUnlock12  = "batUnlock12"; 
		public static string UnLockItem_batUnlock13  = "batUnlock13"; 
		public static string UnLockItem_batUnlock13_OutLets  = "batUnlock13_OutLets"; 
		public static string UnLockItem_batUnlock14  = "batUnlock14"; 
		public static string UnLockItem_batUnlock14_OutLets  = "batUnlock14_OutLets"; 
		public static string UnLockItem_batUnlock15  = "batUnlock15"; 
		public static string UnLockItem_batUnlock15_OutLets  = "batUnlock15_OutLets"; 
		public static string UnLockItem_batUnlock16  = "batUnlock16"; 
		public static string UnLockItem_batUnlock16_OutLets  = "batUnlock16_OutLets"; 
		public static string UnLockItem_batUnlock17  = "batUnlock17"; 
		public static string UnLockItem_batUnlock17_OutLets  = "batUnlock17_OutLets"; 
		public static string UnLockItem_batUnlock18  = "batUnlock18"; 
		public static string UnLockItem_batUnlock18_OutLets  = "batUnlock18_OutLets"; 
		/// <summary>
		/// Nine coin reward keys numbered 1 to 9. HITS and adjustment rewards follow below as
		/// single unnumbered keys.
		/// </summary>
		public static string UnLockItem_LotteryRewardCoin1  = "LotteryRewardCoin1"; 
		public static string UnLockItem_LotteryRewardCoin2  = "LotteryRewardCoin2"; 
		public static string UnLockItem_LotteryRewardCoin3  = "LotteryRewardCoin3"; 
		public static string UnLockItem_LotteryRewardCoin4  = "LotteryRewardCoin4"; 
		public static string UnLockItem_LotteryRewardCoin5  = "LotteryRewardCoin5"; 
		public static string UnLockItem_LotteryRewardCoin6  = "LotteryRewardCoin6"; 
		public static string UnLockItem_LotteryRewardCoin7  = "LotteryRewardCoin7"; 
		public static string UnLockItem_LotteryRewardCoin8  = "LotteryRewardCoin8"; 
		public static string UnLockItem_LotteryRewardCoin9  = "LotteryRewardCoin9"; 
		/// <summary>
		/// These four keys sit between the coin rewards and the special offer unlocks but have no
		/// numbers. Code must refer to them by their exact names.
		/// </summary>
		public static string UnLockItem_LotteryChanceUnlock  = "LotteryChanceUnlock"; 
		public static string UnLockItem_IgnoreNullUnlockItem  = "IgnoreNullUnlockItem"; 
		public static string UnLockItem_LotteryRewardHITS  = "LotteryRewardHITS"; 
		public static string UnLockItem_LotteryRewardAdjust  = "LotteryRewardAdjust"; 
		/// <summary>
		/// Eleven special offer unlock keys, numbered 1 to 11 like the offer1 to offer11 keys of
		/// the SpecialOffer group at the end.
		/// </summary>
		public static string UnLockItem_specialOfferUnlockItem1  = "specialOfferUnlockItem1"; 
		public static string UnLockItem_specialOfferUnlockItem2  = "specialOfferUnlockItem2"; 
		public static string UnLockItem_specialOfferUnlockItem3  = "specialOfferUnlockItem3"; 
		public static string UnLockItem_specialOfferUnlockItem4  = "specialOfferUnlockItem4"; 
		public static string UnLockItem_specialOfferUnlockItem5  = "specialOfferUnlockItem5"; 
		public static string UnLockItem_specialOfferUnlockItem6  = "specialOfferUnlockItem6"; 
		public static string UnLockItem_specialOfferUnlockItem7  = "specialOfferUnlockItem7"; 
		public static string UnLockItem_specialOfferUnlockItem8  = "specialOfferUnlockItem8"; 
		public static string UnLockItem_specialOfferUnlockItem9  = "specialOfferUnlockItem9"; 
		public static string UnLockItem_specialOfferUnlockItem10  = "specialOfferUnlockItem10"; 
		public static string UnLockItem_specialOfferUnlockItem11  = "specialOfferUnlockItem11"; 
		/// <summary>
		/// Thirteen unlock type names. Each is one whole string.
		/// </summary>
		public static string UnlockType_Coin  = "Coin"; 
		public static string UnlockType_Dollar  = "Dollar"; 
		public static string UnlockType_WatchAd  = "WatchAd"; 
		/// <summary>
		/// Compound types such as "CoinAndDollar" are whole strings, not combinations of flags. An
		/// equality test against UnlockType_Coin is false for "CoinAndDollar", so any code that
		/// handles coin unlocks must check every compound name that contains Coin.
		/// </summary>
		public static string UnlockType_CoinAndDollar  = "CoinAndDollar"; 
		public static string UnlockType_CoinAndWatchAd  = "CoinAndWatchAd"; 
		public static string UnlockType_WatchAdAndDollar  = "WatchAdAndDollar"; 
		public static string UnlockType_Gift  = "Gift"; 
		public static string UnlockType_Tip  = "Tip"; 
		public static string UnlockType_Lottery  = "Lottery"; 
		public static string UnlockType_SpecialOffer  = "SpecialOffer"; 
		public static string UnlockType_DollarAndRaiseLevel  = "DollarAndRaiseLevel"; 
		public static string UnlockType_RaiseLevel  = "RaiseLevel"; 
		public static string UnlockType_WatchAdAndRaiseLevel  = "WatchAdAndRaiseLevel"; 
		/// <summary>
		/// Nine item type names. Most are in mixed case, but "HITS" and "ADJUSTMENT" are all
		/// capitals, and callers must match that case exactly.
		/// </summary>
		public static string ItemType_BaseBall  = "BaseBall"; 
		public static string ItemType_Bat  = "Bat"; 
		public static string ItemType_Role  = "Role"; 
		public static string ItemType_CashPack  = "CashPack"; 
		public static string ItemType_LotteryChance  = "LotteryChance"; 
		public static string ItemType_RemoveAd  = "RemoveAd"; 
		public static string ItemType_LotteryEmpty  = "LotteryEmpty"; 
		public static string ItemType_HITS  = "HITS"; 
		public static string ItemType_ADJUSTMENT  = "ADJUSTMENT"; 
		/// <summary>
		/// Two game mode names, the only keys in this file ending in "Mode".
		/// </summary>
		public static string ItemGameMode_NormalMode  = "NormalMode"; 
		public static string ItemGameMode_HardMode  = "HardMode"; 
		/// <summary>
		/// Eleven special offer keys, offer1 to offer11. The plain numbered names differ from every
		/// other key in the file, so no two fields hold the same string.
		/// </summary>
		public static string SpecialOffer_offer1  = "offer1"; 
		public static string SpecialOffer_offer2  = "offer2"; 
		public static string SpecialOffer_offer3  = "offer3"; 
		public static string SpecialOffer_offer4  = "offer4"; 
		public static string SpecialOffer_offer5  = "offer5"; 
		public static string SpecialOffer_offer6  = "offer6"; 
		public static string SpecialOffer_offer7  = "offer7"; 
		public static string SpecialOffer_offer8  = "offer8"; 
		public static string SpecialOffer_offer9  = "offer9"; 
		public static string SpecialOffer_offer10  = "offer10"; 
		public static string SpecialOffer_offer11  = "offer11"; 
		
		
	}
	#endregion


}
