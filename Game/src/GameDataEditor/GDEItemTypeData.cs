/*
 * A record that carries only its key. Both load methods store the key and ignore the dictionary
 * and the save, so the key alone identifies the item type that GDEUnLockItemData.itemType points
 * to.
 */
namespace GameDataEditor
{
    using System.Collections.Generic;
    using UnityEngine;

    [System.Serializable]
    public class GDEItemTypeData : IGDEData
    {
        public GDEItemTypeData()
        {
            _key = string.Empty;
        }
        public GDEItemTypeData(string key)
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
