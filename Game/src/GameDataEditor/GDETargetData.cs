/*
 * Holds one record's three values (an int distance, an int spare reward and a string reward) and
 * keeps them in step with GDEDataManager's store. Loading reads defaults from a dictionary, then
 * lets saved values override them. Each setter writes back only when the value changes. Resets ask
 * the manager to restore a field's default, then re-read it from the manager's dictionary for this
 * record. _key must be set, by a constructor or a load, before setters or resets are used, since
 * every store key is built from it.
 */
namespace GameDataEditor
{
    using System.Collections.Generic;
    using UnityEngine;

    [System.Serializable]
    public class GDETargetData : IGDEData
        , IGDEPropertyReward
        , IGDEPropertySpareReward
        , IGDEPropertyTargetDistance
    {
        // Keys
        static string targetDistanceKey = "targetDistance";
        static string spareRewardKey = "spareReward";
        static string rewardKey = "reward";

        // Fields
        [SerializeField]
        private int _targetDistance;
        [SerializeField]
        private int _spareReward;
        [SerializeField]
        private string _reward;

        // Properties
        public int targetDistance
        {
            get
            {
                return _targetDistance;
            }
            set
            {
                // Skipping equal values avoids a store write when nothing changed.
                if (_targetDistance != value)
                {
                    _targetDistance = value;
                    // The store key joins record key and field key, so record "t1" saves to
                    // "t1_targetDistance".
                    GDEDataManager.SetInt(_key + "_"+targetDistanceKey, _targetDistance);
                }
            }
        }
        public int spareReward
        {
            get
            {
                return _spareReward;
            }
            set
            {
                if (_spareReward != value)
                {
                    _spareReward = value;
                    GDEDataManager.SetInt(_key + "_"+spareRewardKey, _spareReward);
                }
            }
        }
        public string reward
        {
            get
            {
                return _reward;
            }
            set
            {
                // String inequality compares contents, so assigning an equal string does not
                // write.
                if (_reward != value)
                {
                    _reward = value;
                    GDEDataManager.SetString(_key + "_"+rewardKey, _reward);
                }
            }
        }

        public GDETargetData()
        {
            _key = string.Empty;
        }
        public GDETargetData(string key)
        {
            _key = key;
        }

        // Load
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // With no dictionary, the fields keep their current values and only saved entries can
            // replace them.
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            // Fields whose keys are missing from the dictionary are filled by TryGetInt and
            // TryGetString as those helpers define.
            dict.TryGetInt(targetDistanceKey, out _targetDistance);
            dict.TryGetInt(spareRewardKey, out _spareReward);
            dict.TryGetString(rewardKey, out _reward);

            // Check local save to override
            LoadFromSavedData(dataKey);
        }
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // The current value is passed as the fallback, so a field with no saved entry keeps
            // the value just read from the dictionary.
            _targetDistance = GDEDataManager.GetInt(_key + "_" + targetDistanceKey, _targetDistance);
            _spareReward = GDEDataManager.GetInt(_key + "_" + spareRewardKey, _spareReward);
            _reward = GDEDataManager.GetString(_key + "_" + rewardKey, _reward);
        }

        // Reset functions
        public void Reset_targetDistance()
        {
            GDEDataManager.ResetToDefault(_key, targetDistanceKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // Re-reading refreshes the cached field, which the reset in the store does not touch.
            dict.TryGetInt (targetDistanceKey, out _targetDistance);
        }
        public void Reset_spareReward()
        {
            GDEDataManager.ResetToDefault(_key, spareRewardKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetInt (spareRewardKey, out _spareReward);
        }
        public void Reset_reward()
        {
            GDEDataManager.ResetToDefault(_key, rewardKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            dict.TryGetString (rewardKey, out _reward);
        }
        public void ResetAll()
        {
            GDEDataManager.ResetToDefault(_key, targetDistanceKey);
            GDEDataManager.ResetToDefault(_key, rewardKey);
            GDEDataManager.ResetToDefault(_key, spareRewardKey);
            Dictionary<string, object> dict;
            GDEDataManager.Get(_key, out dict);
            // Reloading through LoadFromDict also re-applies any saved entries left after the
            // reset.
            LoadFromDict (_key, dict);
        }
    }
}
