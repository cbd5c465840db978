/*
 * Holds one keyed record of 49 typed values (bools, ints, floats, strings and float lists) and
 * keeps each in step with GDEDataManager storage under a composite key made of the record key, an
 * underscore and the value's key string. Values arrive through LoadFromDict, which copies every
 * field from a supplied dictionary and then hands off to LoadFromSavedData, which replaces each
 * field with what GDEDataManager returns for its composite key; a null dictionary skips straight
 * to that second pass. Scalar properties write through to storage whenever an assignment changes
 * them, while the three list fields reach storage only when the matching Set_ method is called.
 * The Reset_ methods and ResetAll have GDEDataManager restore defaults and then re-read fields
 * from the dictionary it hands back, and every storage call is built from _key, so it must be set
 * first.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameDataEditor;

namespace GameDataEditor
{
	/// <summary>
	/// The IGDEProperty interfaces carry the names of the properties below. The class is
	/// [Serializable] and its private fields carry [SerializeField], so Unity serialization reads
	/// and writes the backing fields directly, without going through the property setters and
	/// therefore without their storage writes.
	/// </summary>
	[Serializable]
	public class GDEUserDataData : IGDEData
					, IGDEPropertyAddDistanceCannon
					, IGDEPropertyAddDistanceCannonCount
					, IGDEPropertyAddReachTargetGoldRatio
					, IGDEPropertyBallBaseForce
					, IGDEPropertyBallBaseSpeed
					, IGDEPropertyBallBounce
					, IGDEPropertyBallForce
					, IGDEPropertyBallHardBounce
					, IGDEPropertyBallHardForce
					, IGDEPropertyBallHardSpeed
					, IGDEPropertyBallSpeed
					, IGDEPropertyBaseRaiseBounceCostGold
					, IGDEPropertyBaseRaiseForceCostGold
					, IGDEPropertyBaseRaiseRewardCostGold
					, IGDEPropertyBaseRaiseSpeedCostGold
					, IGDEPropertyBaseReward
					, IGDEPropertyBaseRotateSpeed
					, IGDEPropertyCenterLanuchAddRatio
					, IGDEPropertyCurrentModeId
					, IGDEPropertyCurrentUnlockMaxBatIndex
					, IGDEPropertyGetRewardMaxTime
					, IGDEPropertyGetRewardMinTime
					, IGDEPropertyIsHardModeUnlock
					, IGDEPropertyLastLeaveGameTime
					, IGDEPropertyMoney
					, IGDEPropertyNowball
					, IGDEPropertyNowbat
					, IGDEPropertyNowHardModelevel
					, IGDEPropertyNowNormalModeLevel
					, IGDEPropertyNowRole
					, IGDEPropertyOnhoolReward
					, IGDEPropertyRaiseBouncePersent
					, IGDEPropertyRaiseForcePersent
					, IGDEPropertyRaiseLevelRatio
					, IGDEPropertyRaiseRewardPersent
					, IGDEPropertyRaiseSpeedPersent
					, IGDEPropertyReachTargetGetGoldRatio
					, IGDEPropertyRegretCount
					, IGDEPropertyRegretMaxCount
					, IGDEPropertyReviseEnergy
					, IGDEPropertyReviseEnergySpeed
					, IGDEPropertyReviseMaxEnergy
					, IGDEPropertyUnlimitedRegret
					, IGDEPropertyUnlimitedRevise
					, IGDEPropertyUserFreeMaxDistance
					, IGDEPropertyUserHardMaxDistance
	{
		// Three bool backing fields open the list. Like every [SerializeField] field here, Unity
		// can set them directly during deserialization, which sends nothing to GDEDataManager.
		[SerializeField]
		private bool _isHardModeUnlock;
		[SerializeField]
		private bool _unlimitedRegret;
		[SerializeField]
		private bool _unlimitedRevise;
		// Int backing fields. Each has a matching key string, property, Reset_ method, TryGetInt
		// read in LoadFromDict, GetInt read in LoadFromSavedData and ResetToDefault line in
		// ResetAll, and all six must be kept in step when a value is added or renamed.
		[SerializeField]
		private int _money;
		[SerializeField]
		private int _currentModeId;
		[SerializeField]
		private int _nowNormalModeLevel;
		[SerializeField]
		private int _nowHardModelevel;
		[SerializeField]
		private int _ballForce;
		[SerializeField]
		private int _ballSpeed;
		[SerializeField]
		private int _ballBounce;
		[SerializeField]
		private int _ballHardForce;
		[SerializeField]
		private int _ballHardSpeed;
		[SerializeField]
		private int _ballHardBounce;
		[SerializeField]
		private int _onhoolReward;
		[SerializeField]
		private int _baseReward;
		[SerializeField]
		private int _getRewardMinTime;
		[SerializeField]
		private int _getRewardMaxTime;
		[SerializeField]
		private int _lastLeaveGameTime;
		[SerializeField]
		private int _baseRaiseForceCostGold;
		[SerializeField]
		private int _baseRaiseSpeedCostGold;
		[SerializeField]
		private int _baseRaiseBounceCostGold;
		[SerializeField]
		private int _baseRaiseRewardCostGold;
		[SerializeField]
		private int _addDistanceCannonCount;
		[SerializeField]
		private int _userFreeMaxDistance;
		[SerializeField]
		private int _userHardMaxDistance;
		[SerializeField]
		private int _regretCount;
		[SerializeField]
		private int _regretMaxCount;
		[SerializeField]
		private int _currentUnlockMaxBatIndex;
		// Float backing fields. The first three names start with a capital, and their key strings
		// keep it, giving composite keys such as "u1_ReviseEnergy" for record key "u1".
		[SerializeField]
		private float _ReviseMaxEnergy;
		[SerializeField]
		private float _ReviseEnergy;
		[SerializeField]
		private float _ReviseEnergySpeed;
		[SerializeField]
		private float _ballBaseForce;
		[SerializeField]
		private float _ballBaseSpeed;
		[SerializeField]
		private float _raiseForcePersent;
		[SerializeField]
		private float _raiseSpeedPersent;
		[SerializeField]
		private float _raiseBouncePersent;
		[SerializeField]
		private float _raiseRewardPersent;
		[SerializeField]
		private float _raiseLevelRatio;
		[SerializeField]
		private float _reachTargetGetGoldRatio;
		[SerializeField]
		private float _addReachTargetGoldRatio;
		[SerializeField]
		private float _addDistanceCannon;
		[SerializeField]
		private float _baseRotateSpeed;
		[SerializeField]
		private float _centerLanuchAddRatio;
		// These string fields hold null, not an empty string, until a load assigns them. Code that
		// reads nowball, nowRole or nowbat before any load must allow for null.
		[SerializeField]
		private string _nowball;
		[SerializeField]
		private string _nowRole;
		[SerializeField]
		private string _nowbat;
		// The three float lists are public fields with no property wrapper, so adding, removing or
		// replacing entries changes only this object. A change reaches storage only after the
		// matching Set_ call, for example Set_cannonAngle after editing cannonAngle. Load and
		// reset calls reassign these fields, so a list reference a caller kept may no longer be
		// the one this object uses.
		public List<float> ballBaseAddUpForce;
		public List<float> ballBaseAddForwardForce;
		public List<float> cannonAngle;

		// Starts with an empty record key. Until LoadFromDict or LoadFromSavedData supplies one,
		// every composite key the setters build has no record prefix in front of the underscore.
		public GDEUserDataData()
		{
			_key = string.Empty;
		}

		// Stores the key but loads nothing. Every field keeps its C# default (false, 0, 0f, or
		// null for strings and lists) until one of the load methods runs.
		public GDEUserDataData(string key)
		{
			_key = key;
		}

		// Each key string has two roles. It is the entry name looked up in the dictionary given to
		// LoadFromDict and the Reset_ methods, and it is the suffix of the composite storage key,
		// so record key "u1" with moneyKey gives "u1_money". Changing one of these strings points
		// both lookups at different entries, and values saved under the old name are no longer
		// read.
		private static string isHardModeUnlockKey = "isHardModeUnlock";
		private static string unlimitedRegretKey = "unlimitedRegret";
		private static string unlimitedReviseKey = "unlimitedRevise";
		private static string moneyKey = "money";
		private static string currentModeIdKey = "currentModeId";
		private static string nowNormalModeLevelKey = "nowNormalModeLevel";
		private static string nowHardModelevelKey = "nowHardModelevel";
		private static string ballForceKey = "ballForce";
		private static string ballSpeedKey = "ballSpeed";
		private static string ballBounceKey = "ballBounce";
		private static string ballHardForceKey = "ballHardForce";
		private static string ballHardSpeedKey = "ballHardSpeed";
		private static string ballHardBounceKey = "ballHardBounce";
		private static string onhoolRewardKey = "onhoolReward";
		private static string baseRewardKey = "baseReward";
		private static string getRewardMinTimeKey = "getRewardMinTime";
		private static string getRewardMaxTimeKey = "getRewardMaxTime";
		private static string lastLeaveGameTimeKey = "lastLeaveGameTime";
		private static string baseRaiseForceCostGoldKey = "baseRaiseForceCostGold";
		private static string baseRaiseSpeedCostGoldKey = "baseRaiseSpeedCostGold";
		private static string baseRaiseBounceCostGoldKey = "baseRaiseBounceCostGold";
		private static string baseRaiseRewardCostGoldKey = "baseRaiseRewardCostGold";
		private static string addDistanceCannonCountKey = "addDistanceCannonCount";
		private static string userFreeMaxDistanceKey = "userFreeMaxDistance";
		private static string userHardMaxDistanceKey = "userHardMaxDistance";
		private static string regretCountKey = "regretCount";
		private static string regretMaxCountKey = "regretMaxCount";
		private static string currentUnlockMaxBatIndexKey = "currentUnlockMaxBatIndex";
		private static string ReviseMaxEnergyKey = "ReviseMaxEnergy";
		private static string ReviseEnergyKey = "ReviseEnergy";
		private static string ReviseEnergySpeedKey = "ReviseEnergySpeed";
		private static string ballBaseForceKey = "ballBaseForce";
		private static string ballBaseSpeedKey = "ballBaseSpeed";
		private static string raiseForcePersentKey = "raiseForcePersent";
		private static string raiseSpeedPersentKey = "raiseSpeedPersent";
		private static string raiseBouncePersentKey = "raiseBouncePersent";
		private static string raiseRewardPersentKey = "raiseRewardPersent";
		private static string raiseLevelRatioKey = "raiseLevelRatio";
		private static string reachTargetGetGoldRatioKey = "reachTargetGetGoldRatio";
		private static string addReachTargetGoldRatioKey = "addReachTargetGoldRatio";
		private static string addDistanceCannonKey = "addDistanceCannon";
		private static string baseRotateSpeedKey = "baseRotateSpeed";
		private static string centerLanuchAddRatioKey = "centerLanuchAddRatio";
		private static string nowballKey = "nowball";
		private static string nowRoleKey = "nowRole";
		private static string nowbatKey = "nowbat";
		// The list keys follow the same two-role rule, but their values pass through the FloatList
		// calls instead of the scalar ones.
		private static string ballBaseAddUpForceKey = "ballBaseAddUpForce";
		private static string ballBaseAddForwardForceKey = "ballBaseAddForwardForce";
		private static string cannonAngleKey = "cannonAngle";

		// Every scalar property has this shape. The getter returns the backing field. The setter
		// saves only when the new value differs from the field, so assigning the same value again
		// makes no storage call. It also updates the field before the save, so the getter already
		// returns the new value even if the save call throws.
		public bool isHardModeUnlock { 
			get {
				return _isHardModeUnlock;
			} 
			set {
				if(_isHardModeUnlock != value){
					_isHardModeUnlock = value;
					// With _key "u1" this writes the entry "u1_isHardModeUnlock".
					// LoadFromSavedData reads that same string, which is how a change made through
					// the setter survives a later load.
					GDEDataManager.SetBool(_key + "_" + isHardModeUnlockKey, _isHardModeUnlock);
				}
			} 
		}

		public bool unlimitedRegret { 
			get {
				return _unlimitedRegret;
			} 
			set {
				if(_unlimitedRegret != value){
					_unlimitedRegret = value;
					GDEDataManager.SetBool(_key + "_" + unlimitedRegretKey, _unlimitedRegret);
				}
			} 
		}

		public bool unlimitedRevise { 
			get {
				return _unlimitedRevise;
			} 
			set {
				if(_unlimitedRevise != value){
					_unlimitedRevise = value;
					GDEDataManager.SetBool(_key + "_" + unlimitedReviseKey, _unlimitedRevise);
				}
			} 
		}

		// Any int is passed through unchanged, negatives included. In C#'s default unchecked
		// context an overflowing sum wraps in the caller's arithmetic before it reaches this
		// setter; for example, int.MaxValue + 1 arrives here as int.MinValue.
		public int money { 
			get {
				return _money;
			} 
			set {
				if(_money != value){
					_money = value;
					GDEDataManager.SetInt(_key + "_" + moneyKey, _money);
				}
			} 
		}

		// Change-only write as above. The id is not validated here, so any int is stored as given.
		public int currentModeId { 
			get {
				return _currentModeId;
			} 
			set {
				if(_currentModeId != value){
					_currentModeId = value;
					GDEDataManager.SetInt(_key + "_" + currentModeIdKey, _currentModeId);
				}
			} 
		}

		public int nowNormalModeLevel { 
			get {
				return _nowNormalModeLevel;
			} 
			set {
				if(_nowNormalModeLevel != value){
					_nowNormalModeLevel = value;
					GDEDataManager.SetInt(_key + "_" + nowNormalModeLevelKey, _nowNormalModeLevel);
				}
			} 
		}

		// Kept separate from nowNormalModeLevel under its own key, whose name and key string both
		// use a lowercase l. Setting one level never alters the other.
		public int nowHardModelevel { 
			get {
				return _nowHardModelevel;
			} 
			set {
				if(_nowHardModelevel != value){
					_nowHardModelevel = value;
					GDEDataManager.SetInt(_key + "_" + nowHardModelevelKey, _nowHardModelevel);
				}
			} 
		}

		// The ball int values come in two sets of three, plain and Hard, each under its own key. A
		// change to ballForce is saved without touching ballHardForce, and the reverse also holds.
		public int ballForce { 
			get {
				return _ballForce;
			} 
			set {
				if(_ballForce != value){
					_ballForce = value;
					GDEDataManager.SetInt(_key + "_" + ballForceKey, _ballForce);
				}
			} 
		}

		public int ballSpeed { 
			get {
				return _ballSpeed;
			} 
			set {
				if(_ballSpeed != value){
					_ballSpeed = value;
					GDEDataManager.SetInt(_key + "_" + ballSpeedKey, _ballSpeed);
				}
			} 
		}

		public int ballBounce { 
			get {
				return _ballBounce;
			} 
			set {
				if(_ballBounce != value){
					_ballBounce = value;
					GDEDataManager.SetInt(_key + "_" + ballBounceKey, _ballBounce);
				}
			} 
		}

		public int ballHardForce { 
			get {
				return _ballHardForce;
			} 
			set {
				if(_ballHardForce != value){
					_ballHardForce = value;
					GDEDataManager.SetInt(_key + "_" + ballHardForceKey, _ballHardForce);
				}
			} 
		}

		public int ballHardSpeed { 
			get {
				return _ballHardSpeed;
			} 
			set {
				if(_ballHardSpeed != value){
					_ballHardSpeed = value;
					GDEDataManager.SetInt(_key + "_" + ballHardSpeedKey, _ballHardSpeed);
				}
			} 
		}

		public int ballHardBounce { 
			get {
				return _ballHardBounce;
			} 
			set {
				if(_ballHardBounce != value){
					_ballHardBounce = value;
					GDEDataManager.SetInt(_key + "_" + ballHardBounceKey, _ballHardBounce);
				}
			} 
		}

		public int onhoolReward { 
			get {
				return _onhoolReward;
			} 
			set {
				if(_onhoolReward != value){
					_onhoolReward = value;
					GDEDataManager.SetInt(_key + "_" + onhoolRewardKey, _onhoolReward);
				}
			} 
		}

		public int baseReward { 
			get {
				return _baseReward;
			} 
			set {
				if(_baseReward != value){
					_baseReward = value;
					GDEDataManager.SetInt(_key + "_" + baseRewardKey, _baseReward);
				}
			} 
		}

		// getRewardMinTime and getRewardMaxTime are stored independently. Nothing in this class
		// keeps the minimum at or below the maximum, so any code that needs that order must
		// enforce it before assigning.
		public int getRewardMinTime { 
			get {
				return _getRewardMinTime;
			} 
			set {
				if(_getRewardMinTime != value){
					_getRewardMinTime = value;
					GDEDataManager.SetInt(_key + "_" + getRewardMinTimeKey, _getRewardMinTime);
				}
			} 
		}

		public int getRewardMaxTime { 
			get {
				return _getRewardMaxTime;
			} 
			set {
				if(_getRewardMaxTime != value){
					_getRewardMaxTime = value;
					GDEDataManager.SetInt(_key + "_" + getRewardMaxTimeKey, _getRewardMaxTime);
				}
			} 
		}

		// Stored as a 32-bit int, so whatever time value callers put here must fit between
		// int.MinValue and int.MaxValue before the SetInt call.
		public int lastLeaveGameTime { 
			get {
				return _lastLeaveGameTime;
			} 
			set {
				if(_lastLeaveGameTime != value){
					_lastLeaveGameTime = value;
					GDEDataManager.SetInt(_key + "_" + lastLeaveGameTimeKey, _lastLeaveGameTime);
				}
			} 
		}

		public int baseRaiseForceCostGold { 
			get {
				return _baseRaiseForceCostGold;
			} 
			set {
				if(_baseRaiseForceCostGold != value){
					_baseRaiseForceCostGold = value;
					GDEDataManager.SetInt(_key + "_" + baseRaiseForceCostGoldKey, _baseRaiseForceCostGold);
				}
			} 
		}

		public int baseRaiseSpeedCostGold { 
			get {
				return _baseRaiseSpeedCostGold;
			} 
			set {
				if(_baseRaiseSpeedCostGold != value){
					_baseRaiseSpeedCostGold = value;
					GDEDataManager.SetInt(_key + "_" + baseRaiseSpeedCostGoldKey, _baseRaiseSpeedCostGold);
				}
			} 
		}

		public int baseRaiseBounceCostGold { 
			get {
				return _baseRaiseBounceCostGold;
			} 
			set {
				if(_baseRaiseBounceCostGold != value){
					_baseRaiseBounceCostGold = value;
					GDEDataManager.SetInt(_key + "_" + baseRaiseBounceCostGoldKey, _baseRaiseBounceCostGold);
				}
			} 
		}

		public int baseRaiseRewardCostGold { 
			get {
				return _baseRaiseRewardCostGold;
			} 
			set {
				if(_baseRaiseRewardCostGold != value){
					_baseRaiseRewardCostGold = value;
					GDEDataManager.SetInt(_key + "_" + baseRaiseRewardCostGoldKey, _baseRaiseRewardCostGold);
				}
			} 
		}

		public int addDistanceCannonCount { 
			get {
				return _addDistanceCannonCount;
			} 
			set {
				if(_addDistanceCannonCount != value){
					_addDistanceCannonCount = value;
					GDEDataManager.SetInt(_key + "_" + addDistanceCannonCountKey, _addDistanceCannonCount);
				}
			} 
		}

		public int userFreeMaxDistance { 
			get {
				return _userFreeMaxDistance;
			} 
			set {
				if(_userFreeMaxDistance != value){
					_userFreeMaxDistance = value;
					GDEDataManager.SetInt(_key + "_" + userFreeMaxDistanceKey, _userFreeMaxDistance);
				}
			} 
		}

		public int userHardMaxDistance { 
			get {
				return _userHardMaxDistance;
			} 
			set {
				if(_userHardMaxDistance != value){
					_userHardMaxDistance = value;
					GDEDataManager.SetInt(_key + "_" + userHardMaxDistanceKey, _userHardMaxDistance);
				}
			} 
		}

		// regretCount and regretMaxCount are separate fields with separate keys. This setter does
		// not clamp regretCount against regretMaxCount, so any bound between them is kept by the
		// caller.
		public int regretCount { 
			get {
				return _regretCount;
			} 
			set {
				if(_regretCount != value){
					_regretCount = value;
					GDEDataManager.SetInt(_key + "_" + regretCountKey, _regretCount);
				}
			} 
		}

		public int regretMaxCount { 
			get {
				return _regretMaxCount;
			} 
			set {
				if(_regretMaxCount != value){
					_regretMaxCount = value;
					GDEDataManager.SetInt(_key + "_" + regretMaxCountKey, _regretMaxCount);
				}
			} 
		}

		// Same change-only int write. The index is stored as given, with no check against any list
		// size.
		public int currentUnlockMaxBatIndex { 
			get {
				return _currentUnlockMaxBatIndex;
			} 
			set {
				if(_currentUnlockMaxBatIndex != value){
					_currentUnlockMaxBatIndex = value;
					GDEDataManager.SetInt(_key + "_" + currentUnlockMaxBatIndexKey, _currentUnlockMaxBatIndex);
				}
			} 
		}

		// Float setters compare with !=, which is exact, so a value that differs only in its last
		// bit still triggers a write. Assigning NaN writes every time, because NaN never compares
		// equal to itself.
		public float ReviseMaxEnergy { 
			get {
				return _ReviseMaxEnergy;
			} 
			set {
				if(_ReviseMaxEnergy != value){
					_ReviseMaxEnergy = value;
					GDEDataManager.SetFloat(_key + "_" + ReviseMaxEnergyKey, _ReviseMaxEnergy);
				}
			} 
		}

		public float ReviseEnergy { 
			get {
				return _ReviseEnergy;
			} 
			set {
				if(_ReviseEnergy != value){
					_ReviseEnergy = value;
					GDEDataManager.SetFloat(_key + "_" + ReviseEnergyKey, _ReviseEnergy);
				}
			} 
		}

		public float ReviseEnergySpeed { 
			get {
				return _ReviseEnergySpeed;
			} 
			set {
				if(_ReviseEnergySpeed != value){
					_ReviseEnergySpeed = value;
					GDEDataManager.SetFloat(_key + "_" + ReviseEnergySpeedKey, _ReviseEnergySpeed);
				}
			} 
		}

		public float ballBaseForce { 
			get {
				return _ballBaseForce;
			} 
			set {
				if(_ballBaseForce != value){
					_ballBaseForce = value;
					GDEDataManager.SetFloat(_key + "_" + ballBaseForceKey, _ballBaseForce);
				}
			} 
		}

		public float ballBaseSpeed { 
			get {
				return _ballBaseSpeed;
			} 
			set {
				if(_ballBaseSpeed != value){
					_ballBaseSpeed = value;
					GDEDataManager.SetFloat(_key + "_" + ballBaseSpeedKey, _ballBaseSpeed);
				}
			} 
		}

		// The four raise...Persent floats are stored exactly as assigned. The scale they use is
		// decided by the code that reads them, not by these setters.
		public float raiseForcePersent { 
			get {
				return _raiseForcePersent;
			} 
			set {
				if(_raiseForcePersent != value){
					_raiseForcePersent = value;
					GDEDataManager.SetFloat(_key + "_" + raiseForcePersentKey, _raiseForcePersent);
				}
			} 
		}

		public float raiseSpeedPersent { 
			get {
				return _raiseSpeedPersent;
			} 
			set {
				if(_raiseSpeedPersent != value){
					_raiseSpeedPersent = value;
					GDEDataManager.SetFloat(_key + "_" + raiseSpeedPersentKey, _raiseSpeedPersent);
				}
			} 
		}

		public float raiseBouncePersent { 
			get {
				return _raiseBouncePersent;
			} 
			set {
				if(_raiseBouncePersent != value){
					_raiseBouncePersent = value;
					GDEDataManager.SetFloat(_key + "_" + raiseBouncePersentKey, _raiseBouncePersent);
				}
			} 
		}

		public float raiseRewardPersent { 
			get {
				return _raiseRewardPersent;
			} 
			set {
				if(_raiseRewardPersent != value){
					_raiseRewardPersent = value;
					GDEDataManager.SetFloat(_key + "_" + raiseRewardPersentKey, _raiseRewardPersent);
				}
			} 
		}

		public float raiseLevelRatio { 
			get {
				return _raiseLevelRatio;
			} 
			set {
				if(_raiseLevelRatio != value){
					_raiseLevelRatio = value;
					GDEDataManager.SetFloat(_key + "_" + raiseLevelRatioKey, _raiseLevelRatio);
				}
			} 
		}

		public float reachTargetGetGoldRatio { 
			get {
				return _reachTargetGetGoldRatio;
			} 
			set {
				if(_reachTargetGetGoldRatio != value){
					_reachTargetGetGoldRatio = value;
					GDEDataManager.SetFloat(_key + "_" + reachTargetGetGoldRatioKey, _reachTargetGetGoldRatio);
				}
			} 
		}

		public float addReachTargetGoldRatio { 
			get {
				return _addReachTargetGoldRatio;
			} 
			set {
				if(_addReachTargetGoldRatio != value){
					_addReachTargetGoldRatio = value;
					GDEDataManager.SetFloat(_key + "_" + addReachTargetGoldRatioKey, _addReachTargetGoldRatio);
				}
			} 
		}

		// addDistanceCannon is a float and addDistanceCannonCount is an int under a different key.
		// They are saved, reset and loaded separately.
		public float addDistanceCannon { 
			get {
				return _addDistanceCannon;
			} 
			set {
				if(_addDistanceCannon != value){
					_addDistanceCannon = value;
					GDEDataManager.SetFloat(_key + "_" + addDistanceCannonKey, _addDistanceCannon);
				}
			} 
		}

		public float baseRotateSpeed { 
			get {
				return _baseRotateSpeed;
			} 
			set {
				if(_baseRotateSpeed != value){
					_baseRotateSpeed = value;
					GDEDataManager.SetFloat(_key + "_" + baseRotateSpeedKey, _baseRotateSpeed);
				}
			} 
		}

		public float centerLanuchAddRatio { 
			get {
				return _centerLanuchAddRatio;
			} 
			set {
				if(_centerLanuchAddRatio != value){
					_centerLanuchAddRatio = value;
					GDEDataManager.SetFloat(_key + "_" + centerLanuchAddRatioKey, _centerLanuchAddRatio);
				}
			} 
		}

		// In C#, != on strings compares by value, so assigning an equal string held in a different
		// instance does not save. Assigning null while the field holds text does save, and the
		// null is passed to SetString as is.
		public string nowball { 
			get {
				return _nowball;
			} 
			set {
				if(_nowball != value){
					_nowball = value;
					GDEDataManager.SetString(_key + "_" + nowballKey, _nowball);
				}
			} 
		}

		public string nowRole { 
			get {
				return _nowRole;
			} 
			set {
				if(_nowRole != value){
					_nowRole = value;
					GDEDataManager.SetString(_key + "_" + nowRoleKey, _nowRole);
				}
			} 
		}

		public string nowbat { 
			get {
				return _nowbat;
			} 
			set {
				if(_nowbat != value){
					_nowbat = value;
					GDEDataManager.SetString(_key + "_" + nowbatKey, _nowbat);
				}
			} 
		}


		// Sends the current contents of ballBaseAddUpForce to storage under its composite key.
		// Nothing else in this class sends the list's contents to storage, so this call is the
		// only route for in-memory edits to be saved.
		public void Set_ballBaseAddUpForce()
		{
			GDEDataManager.SetFloatList(_key + "_" + ballBaseAddUpForceKey, ballBaseAddUpForce);
		}

		// Same as Set_ballBaseAddUpForce, for ballBaseAddForwardForce under its own composite key.
		public void Set_ballBaseAddForwardForce()
		{
			GDEDataManager.SetFloatList(_key + "_" + ballBaseAddForwardForceKey, ballBaseAddForwardForce);
		}

		// Saves cannonAngle. Call it after any change to the list's entries, or the stored copy
		// keeps its old contents.
		public void Set_cannonAngle()
		{
			GDEDataManager.SetFloatList(_key + "_" + cannonAngleKey, cannonAngle);
		}



		// Fills every field in two passes: first from dict by plain key string, then through
		// LoadFromSavedData by composite key. Because the saved-data pass runs last, its results
		// replace the dictionary values. _key is set first, so both passes and any later setter
		// calls use dataKey.
		public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
		{
			_key = dataKey;
			// With a null dictionary the first pass is skipped. Fields keep whatever they held
			// before (C# defaults for a fresh object), and the saved-data pass receives those
			// prior values as its second arguments.
			if (dict == null)
			{
				LoadFromSavedData(dataKey);
				return;
			}

			// Each TryGet call assigns its field through an out parameter. C# requires an out
			// parameter to be assigned before a call returns normally, so the field is overwritten
			// whether or not the key is present. For a missing key, the value it gets comes from
			// the TryGet method itself.
			dict.TryGetBool(isHardModeUnlockKey, out _isHardModeUnlock);
			dict.TryGetBool(unlimitedRegretKey, out _unlimitedRegret);
			dict.TryGetBool(unlimitedReviseKey, out _unlimitedRevise);
			dict.TryGetInt(moneyKey, out _money);
			dict.TryGetInt(currentModeIdKey, out _currentModeId);
			dict.TryGetInt(nowNormalModeLevelKey, out _nowNormalModeLevel);
			dict.TryGetInt(nowHardModelevelKey, out _nowHardModelevel);
			dict.TryGetInt(ballForceKey, out _ballForce);
			dict.TryGetInt(ballSpeedKey, out _ballSpeed);
			dict.TryGetInt(ballBounceKey, out _ballBounce);
			dict.TryGetInt(ballHardForceKey, out _ballHardForce);
			dict.TryGetInt(ballHardSpeedKey, out _ballHardSpeed);
			dict.TryGetInt(ballHardBounceKey, out _ballHardBounce);
			dict.TryGetInt(onhoolRewardKey, out _onhoolReward);
			dict.TryGetInt(baseRewardKey, out _baseReward);
			dict.TryGetInt(getRewardMinTimeKey, out _getRewardMinTime);
			dict.TryGetInt(getRewardMaxTimeKey, out _getRewardMaxTime);
			dict.TryGetInt(lastLeaveGameTimeKey, out _lastLeaveGameTime);
			dict.TryGetInt(baseRaiseForceCostGoldKey, out _baseRaiseForceCostGold);
			dict.TryGetInt(baseRaiseSpeedCostGoldKey, out _baseRaiseSpeedCostGold);
			dict.TryGetInt(baseRaiseBounceCostGoldKey, out _baseRaiseBounceCostGold);
			dict.TryGetInt(baseRaiseRewardCostGoldKey, out _baseRaiseRewardCostGold);
			dict.TryGetInt(addDistanceCannonCountKey, out _addDistanceCannonCount);
			dict.TryGetInt(userFreeMaxDistanceKey, out _userFreeMaxDistance);
			dict.TryGetInt(userHardMaxDistanceKey, out _userHardMaxDistance);
			dict.TryGetInt(regretCountKey, out _regretCount);
			dict.TryGetInt(regretMaxCountKey, out _regretMaxCount);
			dict.TryGetInt(currentUnlockMaxBatIndexKey, out _currentUnlockMaxBatIndex);
			dict.TryGetFloat(ReviseMaxEnergyKey, out _ReviseMaxEnergy);
			dict.TryGetFloat(ReviseEnergyKey, out _ReviseEnergy);
			dict.TryGetFloat(ReviseEnergySpeedKey, out _ReviseEnergySpeed);
			dict.TryGetFloat(ballBaseForceKey, out _ballBaseForce);
			dict.TryGetFloat(ballBaseSpeedKey, out _ballBaseSpeed);
			dict.TryGetFloat(raiseForcePersentKey, out _raiseForcePersent);
			dict.TryGetFloat(raiseSpeedPersentKey, out _raiseSpeedPersent);
			dict.TryGetFloat(raiseBouncePersentKey, out _raiseBouncePersent);
			dict.TryGetFloat(raiseRewardPersentKey, out _raiseRewardPersent);
			dict.TryGetFloat(raiseLevelRatioKey, out _raiseLevelRatio);
			dict.TryGetFloat(reachTargetGetGoldRatioKey, out _reachTargetGetGoldRatio);
			dict.TryGetFloat(addReachTargetGoldRatioKey, out _addReachTargetGoldRatio);
			dict.TryGetFloat(addDistanceCannonKey, out _addDistanceCannon);
			dict.TryGetFloat(baseRotateSpeedKey, out _baseRotateSpeed);
			dict.TryGetFloat(centerLanuchAddRatioKey, out _centerLanuchAddRatio);
			// String fields are replaced the same way, so a string loaded earlier is overwritten
			// even when this dictionary lacks the key.
			dict.TryGetString(nowballKey, out _nowball);
			dict.TryGetString(nowRoleKey, out _nowRole);
			dict.TryGetString(nowbatKey, out _nowbat);
			// The list fields are reassigned through out parameters too. Each one ends up holding
			// whatever list TryGetFloatList assigns, not the instance it held before.
			dict.TryGetFloatList(ballBaseAddUpForceKey, out ballBaseAddUpForce);
			dict.TryGetFloatList(ballBaseAddForwardForceKey, out ballBaseAddForwardForce);
			dict.TryGetFloatList(cannonAngleKey, out cannonAngle);
			// Runs the saved-data pass with the same dataKey. Its Get calls receive the dictionary
			// values just read as their second arguments.
			LoadFromSavedData(dataKey);
		}

		// Reads each field from storage by composite key, passes the field's current value as the
		// second argument, and assigns the result back. Called directly after the keyed
		// constructor, those current values are the C# defaults. Called from LoadFromDict, they
		// are the dictionary's values.
		public override void LoadFromSavedData(string dataKey)
		{
			// _key is set before any read because every composite key below is built from it.
			// Calling this with a different dataKey rebinds the object, and its setters then write
			// under the new key.
			_key = dataKey;
			// With dataKey "u1" this reads "u1_isHardModeUnlock", the entry the isHardModeUnlock
			// setter writes. The method then follows the same field order as LoadFromDict.
			_isHardModeUnlock = GDEDataManager.GetBool(_key + "_" + isHardModeUnlockKey, _isHardModeUnlock);
			_unlimitedRegret = GDEDataManager.GetBool(_key + "_" + unlimitedRegretKey, _unlimitedRegret);
			_unlimitedRevise = GDEDataManager.GetBool(_key + "_" + unlimitedReviseKey, _unlimitedRevise);
			_money = GDEDataManager.GetInt(_key + "_" + moneyKey, _money);
			_currentModeId = GDEDataManager.GetInt(_key + "_" + currentModeIdKey, _currentModeId);
			_nowNormalModeLevel = GDEDataManager.GetInt(_key + "_" + nowNormalModeLevelKey, _nowNormalModeLevel);
			_nowHardModelevel = GDEDataManager.GetInt(_key + "_" + nowHardModelevelKey, _nowHardModelevel);
			_ballForce = GDEDataManager.GetInt(_key + "_" + ballForceKey, _ballForce);
			_ballSpeed = GDEDataManager.GetInt(_key + "_" + ballSpeedKey, _ballSpeed);
			_ballBounce = GDEDataManager.GetInt(_key + "_" + ballBounceKey, _ballBounce);
			_ballHardForce = GDEDataManager.GetInt(_key + "_" + ballHardForceKey, _ballHardForce);
			_ballHardSpeed = GDEDataManager.GetInt(_key + "_" + ballHardSpeedKey, _ballHardSpeed);
			_ballHardBounce = GDEDataManager.GetInt(_key + "_" + ballHardBounceKey, _ballHardBounce);
			_onhoolReward = GDEDataManager.GetInt(_key + "_" + onhoolRewardKey, _onhoolReward);
			_baseReward = GDEDataManager.GetInt(_key + "_" + baseRewardKey, _baseReward);
			_getRewardMinTime = GDEDataManager.GetInt(_key + "_" + getRewardMinTimeKey, _getRewardMinTime);
			_getRewardMaxTime = GDEDataManager.GetInt(_key + "_" + getRewardMaxTimeKey, _getRewardMaxTime);
			_lastLeaveGameTime = GDEDataManager.GetInt(_key + "_" + lastLeaveGameTimeKey, _lastLeaveGameTime);
			_baseRaiseForceCostGold = GDEDataManager.GetInt(_key + "_" + baseRaiseForceCostGoldKey, _baseRaiseForceCostGold);
			_baseRaiseSpeedCostGold = GDEDataManager.GetInt(_key + "_" + baseRaiseSpeedCostGoldKey, _baseRaiseSpeedCostGold);
			_baseRaiseBounceCostGold = GDEDataManager.GetInt(_key + "_" + baseRaiseBounceCostGoldKey, _baseRaiseBounceCostGold);
			_baseRaiseRewardCostGold = GDEDataManager.GetInt(_key + "_" + baseRaiseRewardCostGoldKey, _baseRaiseRewardCostGold);
			_addDistanceCannonCount = GDEDataManager.GetInt(_key + "_" + addDistanceCannonCountKey, _addDistanceCannonCount);
			_userFreeMaxDistance = GDEDataManager.GetInt(_key + "_" + userFreeMaxDistanceKey, _userFreeMaxDistance);
			_userHardMaxDistance = GDEDataManager.GetInt(_key + "_" + userHardMaxDistanceKey, _userHardMaxDistance);
			_regretCount = GDEDataManager.GetInt(_key + "_" + regretCountKey, _regretCount);
			_regretMaxCount = GDEDataManager.GetInt(_key + "_" + regretMaxCountKey, _regretMaxCount);
			_currentUnlockMaxBatIndex = GDEDataManager.GetInt(_key + "_" + currentUnlockMaxBatIndexKey, _currentUnlockMaxBatIndex);
			// Float reads mirror the SetFloat calls in the float setters, using the same composite
			// keys.
			_ReviseMaxEnergy = GDEDataManager.GetFloat(_key + "_" + ReviseMaxEnergyKey, _ReviseMaxEnergy);
			_ReviseEnergy = GDEDataManager.GetFloat(_key + "_" + ReviseEnergyKey, _ReviseEnergy);
			_ReviseEnergySpeed = GDEDataManager.GetFloat(_key + "_" + ReviseEnergySpeedKey, _ReviseEnergySpeed);
			_ballBaseForce = GDEDataManager.GetFloat(_key + "_" + ballBaseForceKey, _ballBaseForce);
			_ballBaseSpeed = GDEDataManager.GetFloat(_key + "_" + ballBaseSpeedKey, _ballBaseSpeed);
			_raiseForcePersent = GDEDataManager.GetFloat(_key + "_" + raiseForcePersentKey, _raiseForcePersent);
			_raiseSpeedPersent = GDEDataManager.GetFloat(_key + "_" + raiseSpeedPersentKey, _raiseSpeedPersent);
			_raiseBouncePersent = GDEDataManager.GetFloat(_key + "_" + raiseBouncePersentKey, _raiseBouncePersent);
			_raiseRewardPersent = GDEDataManager.GetFloat(_key + "_" + raiseRewardPersentKey, _raiseRewardPersent);
			_raiseLevelRatio = GDEDataManager.GetFloat(_key + "_" + raiseLevelRatioKey, _raiseLevelRatio);
			_reachTargetGetGoldRatio = GDEDataManager.GetFloat(_key + "_" + reachTargetGetGoldRatioKey, _reachTargetGetGoldRatio);
			_addReachTargetGoldRatio = GDEDataManager.GetFloat(_key + "_" + addReachTargetGoldRatioKey, _addReachTargetGoldRatio);
			_addDistanceCannon = GDEDataManager.GetFloat(_key + "_" + addDistanceCannonKey, _addDistanceCannon);
			_baseRotateSpeed = GDEDataManager.GetFloat(_key + "_" + baseRotateSpeedKey, _baseRotateSpeed);
			_centerLanuchAddRatio = GDEDataManager.GetFloat(_key + "_" + centerLanuchAddRatioKey, _centerLanuchAddRatio);
			// String reads mirror SetString. A null field value is what gets passed as the second
			// argument when no earlier pass set one.
			_nowball = GDEDataManager.GetString(_key + "_" + nowballKey, _nowball);
			_nowRole = GDEDataManager.GetString(_key + "_" + nowRoleKey, _nowRole);
			_nowbat = GDEDataManager.GetString(_key + "_" + nowbatKey, _nowbat);
			// Lists go through GetFloatList, the read counterpart of the SetFloatList calls in the
			// Set_ methods, under the same composite keys.
			ballBaseAddUpForce = GDEDataManager.GetFloatList(_key + "_" + ballBaseAddUpForceKey, ballBaseAddUpForce);
			ballBaseAddForwardForce = GDEDataManager.GetFloatList(_key + "_" + ballBaseAddForwardForceKey, ballBaseAddForwardForce);
			cannonAngle = GDEDataManager.GetFloatList(_key + "_" + cannonAngleKey, cannonAngle);
		}

		// Restores one value in two steps. GDEDataManager.ResetToDefault gets the record key and
		// the field key as separate arguments, not the joined string the setters build.
		// GDEDataManager.Get then supplies the record's dictionary, and the field is re-read from
		// it by its plain key. Only this field changes, and no saved-data pass follows, so the
		// field takes the dictionary's value.
		public void Reset_isHardModeUnlock()
		{
			GDEDataManager.ResetToDefault(_key, isHardModeUnlockKey);

			Dictionary<string, object> dict;
			// Get fills dict through an out parameter, and the next line reads this field's entry
			// from it by plain key.
			GDEDataManager.Get(_key, out dict);
			// The out parameter overwrites _isHardModeUnlock directly. The property setter is not
			// used, so no SetBool write follows the reset.
			dict.TryGetBool(isHardModeUnlockKey, out _isHardModeUnlock);
		}

		public void Reset_unlimitedRegret()
		{
			GDEDataManager.ResetToDefault(_key, unlimitedRegretKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(unlimitedRegretKey, out _unlimitedRegret);
		}

		public void Reset_unlimitedRevise()
		{
			GDEDataManager.ResetToDefault(_key, unlimitedReviseKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetBool(unlimitedReviseKey, out _unlimitedRevise);
		}

		// Same reset pattern for an int: after the default is restored, TryGetInt refreshes _money
		// from the record's dictionary.
		public void Reset_money()
		{
			GDEDataManager.ResetToDefault(_key, moneyKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(moneyKey, out _money);
		}

		public void Reset_currentModeId()
		{
			GDEDataManager.ResetToDefault(_key, currentModeIdKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(currentModeIdKey, out _currentModeId);
		}

		public void Reset_nowNormalModeLevel()
		{
			GDEDataManager.ResetToDefault(_key, nowNormalModeLevelKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(nowNormalModeLevelKey, out _nowNormalModeLevel);
		}

		public void Reset_nowHardModelevel()
		{
			GDEDataManager.ResetToDefault(_key, nowHardModelevelKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(nowHardModelevelKey, out _nowHardModelevel);
		}

		public void Reset_ballForce()
		{
			GDEDataManager.ResetToDefault(_key, ballForceKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(ballForceKey, out _ballForce);
		}

		public void Reset_ballSpeed()
		{
			GDEDataManager.ResetToDefault(_key, ballSpeedKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(ballSpeedKey, out _ballSpeed);
		}

		public void Reset_ballBounce()
		{
			GDEDataManager.ResetToDefault(_key, ballBounceKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(ballBounceKey, out _ballBounce);
		}

		public void Reset_ballHardForce()
		{
			GDEDataManager.ResetToDefault(_key, ballHardForceKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(ballHardForceKey, out _ballHardForce);
		}

		public void Reset_ballHardSpeed()
		{
			GDEDataManager.ResetToDefault(_key, ballHardSpeedKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(ballHardSpeedKey, out _ballHardSpeed);
		}

		public void Reset_ballHardBounce()
		{
			GDEDataManager.ResetToDefault(_key, ballHardBounceKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(ballHardBounceKey, out _ballHardBounce);
		}

		public void Reset_onhoolReward()
		{
			GDEDataManager.ResetToDefault(_key, onhoolRewardKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(onhoolRewardKey, out _onhoolReward);
		}

		public void Reset_baseReward()
		{
			GDEDataManager.ResetToDefault(_key, baseRewardKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(baseRewardKey, out _baseReward);
		}

		public void Reset_getRewardMinTime()
		{
			GDEDataManager.ResetToDefault(_key, getRewardMinTimeKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(getRewardMinTimeKey, out _getRewardMinTime);
		}

		public void Reset_getRewardMaxTime()
		{
			GDEDataManager.ResetToDefault(_key, getRewardMaxTimeKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(getRewardMaxTimeKey, out _getRewardMaxTime);
		}

		public void Reset_lastLeaveGameTime()
		{
			GDEDataManager.ResetToDefault(_key, lastLeaveGameTimeKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(lastLeaveGameTimeKey, out _lastLeaveGameTime);
		}

		public void Reset_baseRaiseForceCostGold()
		{
			GDEDataManager.ResetToDefault(_key, baseRaiseForceCostGoldKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(baseRaiseForceCostGoldKey, out _baseRaiseForceCostGold);
		}

		public void Reset_baseRaiseSpeedCostGold()
		{
			GDEDataManager.ResetToDefault(_key, baseRaiseSpeedCostGoldKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(baseRaiseSpeedCostGoldKey, out _baseRaiseSpeedCostGold);
		}

		public void Reset_baseRaiseBounceCostGold()
		{
			GDEDataManager.ResetToDefault(_key, baseRaiseBounceCostGoldKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(baseRaiseBounceCostGoldKey, out _baseRaiseBounceCostGold);
		}

		public void Reset_baseRaiseRewardCostGold()
		{
			GDEDataManager.ResetToDefault(_key, baseRaiseRewardCostGoldKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(baseRaiseRewardCostGoldKey, out _baseRaiseRewardCostGold);
		}

		public void Reset_addDistanceCannonCount()
		{
			GDEDataManager.ResetToDefault(_key, addDistanceCannonCountKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(addDistanceCannonCountKey, out _addDistanceCannonCount);
		}

		public void Reset_userFreeMaxDistance()
		{
			GDEDataManager.ResetToDefault(_key, userFreeMaxDistanceKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(userFreeMaxDistanceKey, out _userFreeMaxDistance);
		}

		public void Reset_userHardMaxDistance()
		{
			GDEDataManager.ResetToDefault(_key, userHardMaxDistanceKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(userHardMaxDistanceKey, out _userHardMaxDistance);
		}

		public void Reset_regretCount()
		{
			GDEDataManager.ResetToDefault(_key, regretCountKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(regretCountKey, out _regretCount);
		}

		public void Reset_regretMaxCount()
		{
			GDEDataManager.ResetToDefault(_key, regretMaxCountKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(regretMaxCountKey, out _regretMaxCount);
		}

		public void Reset_currentUnlockMaxBatIndex()
		{
			GDEDataManager.ResetToDefault(_key, currentUnlockMaxBatIndexKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetInt(currentUnlockMaxBatIndexKey, out _currentUnlockMaxBatIndex);
		}

		// Same reset pattern for a float, read back with TryGetFloat.
		public void Reset_ReviseMaxEnergy()
		{
			GDEDataManager.ResetToDefault(_key, ReviseMaxEnergyKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(ReviseMaxEnergyKey, out _ReviseMaxEnergy);
		}

		public void Reset_ReviseEnergy()
		{
			GDEDataManager.ResetToDefault(_key, ReviseEnergyKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(ReviseEnergyKey, out _ReviseEnergy);
		}

		public void Reset_ReviseEnergySpeed()
		{
			GDEDataManager.ResetToDefault(_key, ReviseEnergySpeedKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(ReviseEnergySpeedKey, out _ReviseEnergySpeed);
		}

		public void Reset_ballBaseForce()
		{
			GDEDataManager.ResetToDefault(_key, ballBaseForceKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(ballBaseForceKey, out _ballBaseForce);
		}

		public void Reset_ballBaseSpeed()
		{
			GDEDataManager.ResetToDefault(_key, ballBaseSpeedKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(ballBaseSpeedKey, out _ballBaseSpeed);
		}

		public void Reset_raiseForcePersent()
		{
			GDEDataManager.ResetToDefault(_key, raiseForcePersentKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(raiseForcePersentKey, out _raiseForcePersent);
		}

		public void Reset_raiseSpeedPersent()
		{
			GDEDataManager.ResetToDefault(_key, raiseSpeedPersentKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(raiseSpeedPersentKey, out _raiseSpeedPersent);
		}

		public void Reset_raiseBouncePersent()
		{
			GDEDataManager.ResetToDefault(_key, raiseBouncePersentKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(raiseBouncePersentKey, out _raiseBouncePersent);
		}

		public void Reset_raiseRewardPersent()
		{
			GDEDataManager.ResetToDefault(_key, raiseRewardPersentKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(raiseRewardPersentKey, out _raiseRewardPersent);
		}

		public void Reset_raiseLevelRatio()
		{
			GDEDataManager.ResetToDefault(_key, raiseLevelRatioKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(raiseLevelRatioKey, out _raiseLevelRatio);
		}

		public void Reset_reachTargetGetGoldRatio()
		{
			GDEDataManager.ResetToDefault(_key, reachTargetGetGoldRatioKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(reachTargetGetGoldRatioKey, out _reachTargetGetGoldRatio);
		}

		public void Reset_addReachTargetGoldRatio()
		{
			GDEDataManager.ResetToDefault(_key, addReachTargetGoldRatioKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(addReachTargetGoldRatioKey, out _addReachTargetGoldRatio);
		}

		public void Reset_addDistanceCannon()
		{
			GDEDataManager.ResetToDefault(_key, addDistanceCannonKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(addDistanceCannonKey, out _addDistanceCannon);
		}

		public void Reset_baseRotateSpeed()
		{
			GDEDataManager.ResetToDefault(_key, baseRotateSpeedKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(baseRotateSpeedKey, out _baseRotateSpeed);
		}

		public void Reset_centerLanuchAddRatio()
		{
			GDEDataManager.ResetToDefault(_key, centerLanuchAddRatioKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloat(centerLanuchAddRatioKey, out _centerLanuchAddRatio);
		}

		// Same reset pattern for a string. TryGetString's out parameter may leave _nowball null,
		// depending on what the dictionary holds.
		public void Reset_nowball()
		{
			GDEDataManager.ResetToDefault(_key, nowballKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(nowballKey, out _nowball);
		}

		public void Reset_nowRole()
		{
			GDEDataManager.ResetToDefault(_key, nowRoleKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(nowRoleKey, out _nowRole);
		}

		public void Reset_nowbat()
		{
			GDEDataManager.ResetToDefault(_key, nowbatKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetString(nowbatKey, out _nowbat);
		}

		// Resets the stored list, then reassigns ballBaseAddUpForce from the dictionary, so
		// in-memory edits not yet sent with Set_ballBaseAddUpForce are replaced.
		public void Reset_ballBaseAddUpForce()
		{
			GDEDataManager.ResetToDefault(_key, ballBaseAddUpForceKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloatList(ballBaseAddUpForceKey, out ballBaseAddUpForce);
		}

		public void Reset_ballBaseAddForwardForce()
		{
			GDEDataManager.ResetToDefault(_key, ballBaseAddForwardForceKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloatList(ballBaseAddForwardForceKey, out ballBaseAddForwardForce);
		}

		// The last single reset. After it the field refers to the list the dictionary read
		// assigns.
		public void Reset_cannonAngle()
		{
			GDEDataManager.ResetToDefault(_key, cannonAngleKey);

			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			dict.TryGetFloatList(cannonAngleKey, out cannonAngle);
		}

		// Restores defaults for all 49 keys, one ResetToDefault call each, in an order that
		// differs from the declaration order; no setter or Set_ method is involved. It then
		// fetches the record's dictionary once and reloads through LoadFromDict. Every field is
		// therefore refreshed by the dictionary pass followed by the saved-data pass, not by the
		// dictionary alone as in the single Reset_ methods.
		public void ResetAll()
		{
			// A new stored value needs a line in this list as well as its own Reset_ method. A key
			// left out here keeps its stored value through ResetAll.
			GDEDataManager.ResetToDefault(_key, moneyKey);
			GDEDataManager.ResetToDefault(_key, currentModeIdKey);
			GDEDataManager.ResetToDefault(_key, isHardModeUnlockKey);
			GDEDataManager.ResetToDefault(_key, nowNormalModeLevelKey);
			GDEDataManager.ResetToDefault(_key, nowHardModelevelKey);
			GDEDataManager.ResetToDefault(_key, nowballKey);
			GDEDataManager.ResetToDefault(_key, nowRoleKey);
			GDEDataManager.ResetToDefault(_key, nowbatKey);
			GDEDataManager.ResetToDefault(_key, ballForceKey);
			GDEDataManager.ResetToDefault(_key, ballSpeedKey);
			GDEDataManager.ResetToDefault(_key, ballBounceKey);
			GDEDataManager.ResetToDefault(_key, ballHardForceKey);
			GDEDataManager.ResetToDefault(_key, ballHardSpeedKey);
			GDEDataManager.ResetToDefault(_key, ballHardBounceKey);
			GDEDataManager.ResetToDefault(_key, onhoolRewardKey);
			GDEDataManager.ResetToDefault(_key, ReviseMaxEnergyKey);
			GDEDataManager.ResetToDefault(_key, ReviseEnergyKey);
			GDEDataManager.ResetToDefault(_key, ReviseEnergySpeedKey);
			GDEDataManager.ResetToDefault(_key, ballBaseForceKey);
			GDEDataManager.ResetToDefault(_key, ballBaseSpeedKey);
			GDEDataManager.ResetToDefault(_key, ballBaseAddUpForceKey);
			GDEDataManager.ResetToDefault(_key, ballBaseAddForwardForceKey);
			GDEDataManager.ResetToDefault(_key, baseRewardKey);
			GDEDataManager.ResetToDefault(_key, raiseForcePersentKey);
			GDEDataManager.ResetToDefault(_key, raiseSpeedPersentKey);
			GDEDataManager.ResetToDefault(_key, raiseBouncePersentKey);
			GDEDataManager.ResetToDefault(_key, raiseRewardPersentKey);
			GDEDataManager.ResetToDefault(_key, getRewardMinTimeKey);
			GDEDataManager.ResetToDefault(_key, getRewardMaxTimeKey);
			GDEDataManager.ResetToDefault(_key, lastLeaveGameTimeKey);
			GDEDataManager.ResetToDefault(_key, baseRaiseForceCostGoldKey);
			GDEDataManager.ResetToDefault(_key, baseRaiseSpeedCostGoldKey);
			GDEDataManager.ResetToDefault(_key, baseRaiseBounceCostGoldKey);
			GDEDataManager.ResetToDefault(_key, baseRaiseRewardCostGoldKey);
			GDEDataManager.ResetToDefault(_key, raiseLevelRatioKey);
			GDEDataManager.ResetToDefault(_key, reachTargetGetGoldRatioKey);
			GDEDataManager.ResetToDefault(_key, addReachTargetGoldRatioKey);
			GDEDataManager.ResetToDefault(_key, addDistanceCannonKey);
			GDEDataManager.ResetToDefault(_key, addDistanceCannonCountKey);
			GDEDataManager.ResetToDefault(_key, userFreeMaxDistanceKey);
			GDEDataManager.ResetToDefault(_key, userHardMaxDistanceKey);
			GDEDataManager.ResetToDefault(_key, regretCountKey);
			GDEDataManager.ResetToDefault(_key, regretMaxCountKey);
			GDEDataManager.ResetToDefault(_key, unlimitedRegretKey);
			GDEDataManager.ResetToDefault(_key, unlimitedReviseKey);
			GDEDataManager.ResetToDefault(_key, cannonAngleKey);
			GDEDataManager.ResetToDefault(_key, baseRotateSpeedKey);
			GDEDataManager.ResetToDefault(_key, currentUnlockMaxBatIndexKey);
			GDEDataManager.ResetToDefault(_key, centerLanuchAddRatioKey);

			// One Get call serves all fields. If it yields null, LoadFromDict takes its null
			// branch and only the saved-data pass runs.
			Dictionary<string, object> dict;
			GDEDataManager.Get(_key, out dict);
			// LoadFromDict assigns _key its current value again, so the object stays bound to the
			// same record after the reload.
			LoadFromDict(_key, dict);
		}
	}
}
