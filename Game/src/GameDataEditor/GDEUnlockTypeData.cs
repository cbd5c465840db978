/*
 * A record with no fields beyond its key. Loading only stores the key and ignores both the
 * dictionary and any save. GDEUnLockItemData.unlockType points at one of these, and
 * GDEUnlockTypeDataKeys names the possible keys.
 */
namespace GameDataEditor
{
    using System.Collections.Generic;
    using UnityEngine;

    [System.Serializable]
    public class GDEUnlockTypeData : IGDEData
    {
        public GDEUnlockTypeData()
        {
            _key = string.Empty;
        }
        public GDEUnlockTypeData(string key)
        {
            _key = key;
        }

        // Load
        public override void LoadFromDict(string dataKey, Dictionary<string, object> dict)
        {
            _key = dataKey;
        }
        public override void LoadFromSavedData(string dataKey)
        {
            _key = dataKey;
        }
    }
}
