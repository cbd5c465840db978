/*
 * Holds one unlock item: its coin and dollar prices, the store purchase id, its display text and
 * icon, a good count, and references to its unlock-type and item-type records. LoadFromDict fills
 * all fields from the record's dictionary, then LoadFromSavedData replaces goodCount with the
 * saved count. The goodCount setter writes changes back under the same save entry.
 * StorePanelController reads usd, info and purchaseId from the cash-pack records.
 */
namespace GameDataEditor
{
    using System.Collections.Generic;
    using UnityEngine;

    [System.Serializable]
    public class GDEUnLockItemData : IGDEData
    {
        // Keys
        static string firstPurchaseIconKey = "firstPurchaseIcon";
        static string goodCountKey = "goodCount";
        static string usdKey = "usd";
        static string coinKey = "coin";
        static string purchaseIdKey = "purchaseId";
        static string infoKey = "info";
        static string unlockTypeKey = "unlockType";
        static string itemTypeKey = "itemType";

        // Fields
        [SerializeField]
        private string _firstPurchaseIcon;
        [SerializeField]
        private int _goodCount;
        [SerializeField]
        private float _usd;
        [SerializeField]
        private int _coin;
        [SerializeField]
        private string _purchaseId;
        [SerializeField]
        private string _info;
        [SerializeField]
        private GDEUnlockTypeData _unlockType;
        [SerializeField]
        private GDEItemTypeData _itemType;

        // Properties
        public string firstPurchaseIcon
        {
            get
            {
                return _firstPurchaseIcon;
            }
        }
        /// <summary>
        /// The only field that changes at run time; it is saved as the record key plus
        /// "_goodCount".
        /// </summary>
        public int goodCount
        {
            get
            {
                return _goodCount;
            }
            set
            {
                // An unchanged value is not written again.
                if (_goodCount != value)
                {
                    _goodCount = value;
                    GDEDataManager.SetInt(_key + "_" + goodCountKey, _goodCount);
                }
            }
        }
        /// <summary>
        /// The store shows this float after a dollar sign, so 4.99 displays as "$4.99".
        /// </summary>
        public float usd
        {
            get
            {
                return _usd;
            }
        }
        public int coin
        {
            get
            {
                return _coin;
            }
        }
        public string purchaseId
        {
            get
            {
                return _purchaseId;
            }
        }
        /// <summary>
        /// For cash packs, the store both shows this text and parses it with int.Parse as the coins
        /// to add, so it must hold only an integer such as "5000".
        /// </summary>
        public string info
        {
            get
            {
                return _info;
            }
        }
        public GDEUnlockTypeData unlockType
        {
            get
            {
                return _unlockType;
            }
        }
        public GDEItemTypeData itemType
        {
            get
            {
                return _itemType;
            }
        }

        public GDEUnLockItemData()
        {
            _key = string.Empty;
        }
        public GDEUnLockItemData(string key)
        {
            _key = key;
        }

        // Load
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
            // A null dictionary keeps the configured fields and only reloads the saved count.
            if (dict == null)
            {
                LoadFromSavedData(dataKey);
                return;
            }

            dict.TryGetString(firstPurchaseIconKey, out _firstPurchaseIcon);
            dict.TryGetInt(goodCountKey, out _goodCount);
            dict.TryGetFloat(usdKey, out _usd);
            dict.TryGetInt(coinKey, out _coin);
            dict.TryGetString(purchaseIdKey, out _purchaseId);
            dict.TryGetString(infoKey, out _info);
            // Both type references resolve to records that hold nothing but their key.
            dict.TryGetCustom(unlockTypeKey, out _unlockType);
            dict.TryGetCustom(itemTypeKey, out _itemType);

            // Check local save to override
            LoadFromSavedData(dataKey);
        }
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
            // The count just read from the dictionary is the default when no save exists.
            _goodCount = GDEDataManager.GetInt(_key + "_" + goodCountKey, _goodCount);
        }
    }
}
