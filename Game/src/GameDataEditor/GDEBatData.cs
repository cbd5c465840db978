/*
 * Holds one bat record from the game data: its unlock state, unlock item, display order, name,
 * force, power and sound. LoadFromDict fills every field from the record's dictionary and then
 * lets LoadFromSavedData override isunlcok with the saved value. The isunlcok setter keeps that
 * save entry current. Every field except isunlcok is read-only once loaded.
 */
namespace GameDataEditor
{
    using System.Collections.Generic;
    using UnityEngine;

    [System.Serializable]
    public class GDEBatData : IGDEData
    {
        // Keys
        static string isunlcokKey = "isunlcok";
        static string unLockItemKey = "unLockItem";
        static string showIndexKey = "showIndex";
        static string batnameKey = "batname";
        static string addForceKey = "addForce";
        static string playSoundKey = "playSound";
        static string addPowerKey = "addPower";

        // Fields
        [SerializeField]
        private bool _isunlcok;
        [SerializeField]
        private GDEUnLockItemData _unLockItem;
        [SerializeField]
        private int _showIndex;
        [SerializeField]
        private string _batname;
        /// <summary>
        /// addForce and addPower are floats, unlike the int fields of GDEBallData.
        /// </summary>
        [SerializeField]
        private float _addForce;
        [SerializeField]
        private string _playSound;
        [SerializeField]
        private float _addPower;

        // Properties
        public bool isunlcok
        {
            get
            {
                return _isunlcok;
            }
            set
            {
                // Equal values skip the save write.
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
        public string batname
        {
            get
            {
                return _batname;
            }
        }
        public float addForce
        {
            get
            {
                return _addForce;
            }
        }
        public string playSound
        {
            get
            {
                return _playSound;
            }
        }
        public float addPower
        {
            get
            {
                return _addPower;
            }
        }

        public GDEBatData()
        {
            _key = string.Empty;
        }
        public GDEBatData(string key)
        {
            _key = key;
        }

        // Load
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // A null dictionary leaves the configured fields unchanged and only refreshes the
            // saved flag.
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            dict.TryGetBool(isunlcokKey, out _isunlcok);
            // Resolves the nested unlock-item record named under unLockItem.
            dict.TryGetCustom(unLockItemKey, out _unLockItem);
            dict.TryGetInt(showIndexKey, out _showIndex);
            dict.TryGetString(batnameKey, out _batname);
            dict.TryGetFloat(addForceKey, out _addForce);
            dict.TryGetString(playSoundKey, out _playSound);
            dict.TryGetFloat(addPowerKey, out _addPower);

            // Check local save to override
            LoadFromSavedData(dataKey);
        }
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // Falls back to the value already loaded, so without a save the dictionary value is
            // kept.
            _isunlcok = GDEDataManager.GetBool(_key + "_" + isunlcokKey, _isunlcok);
        }
    }
}
