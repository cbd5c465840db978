/*
 * Holds one lottery record whose only content is a reference to an unlock-item record.
 * LoadFromDict reads that reference when a dictionary is given. None of it is saved locally, so
 * LoadFromSavedData only records the key.
 */
namespace GameDataEditor
{
    using System.Collections.Generic;
    using UnityEngine;

    [System.Serializable]
    public class GDELotteryData : IGDEData
    {
        // Keys
        static string unLockItemKey = "unLockItem";

        // Fields
        [SerializeField]
        private GDEUnLockItemData _unLockItem;

        // Properties
        // Holds the record that the data file names under this field.
        public GDEUnLockItemData unLockItem
        {
            get
            {
                return _unLockItem;
            }
        }

        public GDELotteryData()
        {
            _key = string.Empty;
        }
        public GDELotteryData(string key)
        {
            _key = key;
        }

        // Load
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // With no dictionary, unLockItem keeps its previous value.
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            dict.TryGetCustom(unLockItemKey, out _unLockItem);

            // Check local save to override
            LoadFromSavedData(dataKey);
        }
        public override void LoadFromSavedData(string dataKey)
        {
            // No field here is persisted, so there is nothing to restore.
            _key = dataKey;
        }
    }
}
