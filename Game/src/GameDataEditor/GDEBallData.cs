/*
 * Holds one ball record read from the game data. LoadFromDict copies each field from the record's
 * dictionary and then calls LoadFromSavedData, which replaces isunlcok with any locally saved
 * value. The isunlcok setter writes changes back to that same save entry. The other fields are
 * read-only after loading, and unLockItem refers to a separate unlock-item record.
 */
namespace GameDataEditor
{
    using System.Collections.Generic;
    using UnityEngine;

    [System.Serializable]
    public class GDEBallData : IGDEData
    {
        // Keys
        static string isunlcokKey = "isunlcok";
        static string unLockItemKey = "unLockItem";
        static string showIndexKey = "showIndex";
        static string indexToGridKey = "indexToGrid";
        static string addBouceLevelKey = "addBouceLevel";

        // Fields
        [SerializeField]
        private bool _isunlcok;
        [SerializeField]
        private GDEUnLockItemData _unLockItem;
        [SerializeField]
        private int _showIndex;
        [SerializeField]
        private int _indexToGrid;
        [SerializeField]
        private int _addBouceLevel;

        // Properties
        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }
            set
            {
                // Only a real change is written to the save, so setting the same value twice costs
                // one write.
                if (_isunlcok != value)
                {
                    _isunlcok = value;
                    GDEDataManager.SetBool(_key + "_" + isunlcokKey, _isunlcok);
                }
            }
        }
        public GDEUnLockItemData unLockItem
        {
            get
            {
                return _unLockItem;
            }
        }
        public int showIndex
        {
            get
            {
                return _showIndex;
            }
        }
        public int indexToGrid
        {
            get
            {
                return _indexToGrid;
            }
        }
        public int addBouceLevel
        {
            get
            {
                return _addBouceLevel;
            }
        }

        public GDEBallData()
        {
            _key = string.Empty;
        }
        public GDEBallData(string key)
        {
            _key = key;
        }

        // Load
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // With no dictionary, only the saved flag is read, and the other fields keep whatever
            // they held.
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            dict.TryGetBool(isunlcokKey, out _isunlcok);
            // Reads the nested unlock-item record named by this field.
            dict.TryGetCustom(unLockItemKey, out _unLockItem);
            dict.TryGetInt(showIndexKey, out _showIndex);
            dict.TryGetInt(indexToGridKey, out _indexToGrid);
            dict.TryGetInt(addBouceLevelKey, out _addBouceLevel);

            // Check local save to override
            LoadFromSavedData(dataKey);
        }
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // The value just loaded serves as the default, so the dictionary value stands until a
            // save exists for this key.
            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
        }
    }
}
