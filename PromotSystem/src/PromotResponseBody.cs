/*
 * Data classes for the promotion service. Request bodies expose public fields that LitJson
 * serializes, with platform and resource types sent as numeric strings. Event bodies carry device
 * and resource ids, and response bodies are filled by JsonCustom.ToObject. After deserialization,
 * CheckAndFixNullError replaces game and resource lists left null so later code can loop over
 * them. PromotResourceInfoLoader tracks one resource download: it keeps bytes only if they match
 * the response's md5, and builds a cached sprite once its state is Success. The static list
 * helpers treat loaders with the same resource_id as one entry, and PromotResourceInfoLoaderArray
 * groups loaders by resource type, creating a group on first lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PromotSystem
{
    /// <summary>
    /// Sends the bundle and the platform's numeric value under the generic field names id1 and id2.
    /// </summary>
    public class PromotRequestBodyExample
    {
        public string id1;
        public string id2;

        public PromotRequestBodyExample(string _bundle, PromotPlatformType _platform)
        {
            id1 = _bundle;
            id2 = ((int)_platform).ToString();
        }
    }

    public class PromotRequestBodyGameKey
    {
        /// <summary>
        /// 平台标识
        /// </summary>
        public string bundle;
        /// <summary>
        /// android:0 ios:1
        /// </summary>
        public string platform;

        public PromotRequestBodyGameKey(string _bundle, PromotPlatformType _platform)
        {
            bundle = _bundle;
            // The platform is sent as its underlying number in string form, not as the enum name.
            platform = ((int)_platform).ToString();
        }
    }

    public class PromotRequestBodyResourceType : PromotRequestBodyGameKey
    {
        public List<string> resource_type = new List<string>();

        public PromotRequestBodyResourceType(string _bundle, PromotPlatformType _platform, params PromotResourceType[] _resource_type)
            : base(_bundle, _platform)
        {
            // Replaces the initializer's list with a new one that holds each type as its numeric
            // string.
            resource_type = JsonCustom.EnumIntToString(_resource_type);
        }

        /// <summary>
        /// Refills the caller's list in place with the same numeric strings EnumIntToString
        /// produces, dropping whatever it held before.
        /// </summary>
        public static void SetResourceTypesJson(ref List<string> resource_type, params PromotResourceType[] _resource_type)
        {
            resource_type.Clear();
            for (int i = 0; i < _resource_type.Length; i++)
            {
                resource_type.Add(((int)_resource_type[i]).ToString());
            }
        }
    }

    public class PromotRequestBodyResourceTypeAndPage : PromotRequestBodyResourceType
    {
        /// <summary>
        /// 用于推广历史
        /// </summary>
        public string page;

        public PromotRequestBodyResourceTypeAndPage(string _bundle, PromotPlatformType _platform, int _page, params PromotResourceType[] _resource_type)
            : base(_bundle, _platform, _resource_type)
        {
            page = _page.ToString();
        }
    }

    public class PromotRequestBodyGameResource
    {
        public string game_id;
        public PromotRequestBodyGameResource(string game_id, params PromotResourceType[] _resource_type)
            : this(game_id, JsonCustom.EnumIntToString(_resource_type))
        {
        }

        public List<string> resource_type = new List<string>();

        public PromotRequestBodyGameResource(string game_id, List<string> _resource_type)
        {
            this.game_id = game_id;
            // Stores the caller's list itself rather than a copy, so later changes to that list
            // appear in this body.
            this.resource_type = _resource_type;
        }
    }

    public class PromotRequestBodyGameResourceList
    {
        public List<PromotRequestBodyGameResource> game_ids = new List<PromotRequestBodyGameResource>();

        public PromotRequestBodyGameResourceList(params PromotRequestBodyGameResource[] _game_ids)
        {
            // Clearing the fresh list changes nothing; the body then holds the given entries in
            // argument order.
            game_ids.Clear();
            game_ids.AddRange(_game_ids);
        }
    }

    [Serializable]
    public class PromotEventBodyPromotIDs
    {
        /// <summary>
        /// 被推广的游戏ID
        /// </summary>
        public string game_id;
        /// <summary>
        /// 资源ID列表
        /// </summary>
        public List<string> resource_ids = new List<string>();

        /// <summary>
        /// Copies the item's resource_ids list. item.gameInfo must be non-null.
        /// </summary>
        public PromotEventBodyPromotIDs(PromotDetailFillItem item)
        {
            game_id = item.gameInfo.game_id;
            resource_ids = new List<string>(item.resource_ids);
        }
    }

    [Serializable]
    public class PromotEventBodyDeviceAndPromotIds
    {
        public string device_id;
        public List<PromotEventBodyPromotIDs> info = new List<PromotEventBodyPromotIDs>();

        public PromotEventBodyDeviceAndPromotIds(string _device_id, params PromotEventBodyPromotIDs[] ids)
        {
            this.device_id = _device_id;
            // The entries are stored as references, so changes made to them before serialization
            // are sent.
            info.AddRange(ids);
        }
    }

    [Serializable]
    public class PromotEventBodyClientDevice : PromotRequestBodyGameKey
    {
        /// <summary>
        /// 用于发送激活事件
        /// </summary>
        public string device_id;

        public PromotEventBodyClientDevice(string _device_id, string _bundle, PromotPlatformType _platform)
            : base(_bundle, _platform)
        {
            // Adds the device id to the bundle and platform key inherited from the base class.
            device_id = _device_id;
        }
    }

    #region Response
    [Serializable]
    public class PromotResponseBodyMessage
    {
        /// <summary>
        /// 1001 自行推广 1002 停止游戏推荐 1003 启动游戏推荐 1004 参数非法
        /// </summary>
        public string code;
        public string msg;

        public override string ToString()
        {
            // Prints as {code,msg}, e.g. code "1004" with msg "bad" gives "{1004,bad}".
            return ResponeState();
        }

        public string ResponeState()
        {
            return "{" + code + "," + msg + "}";
        }

        /// <summary>
        /// Does nothing here. Subclasses replace lists left null by deserialization, so it can be
        /// called on any response after JsonCustom.ToObject.
        /// </summary>
        public virtual void CheckAndFixNullError()
        {
        }
    }

    [Serializable]
    public class PromotResponseBodyPromotFlag : PromotResponseBodyMessage
    {
        /// <summary>
        /// When the JSON carries a number or a string, this is filled through the custom bool
        /// importers: 1 or "1" become true and anything else false.
        /// </summary>
        public bool enable_promote_other;
        /// <summary>
        /// 应用ID
        /// </summary>
        public string account_url;
        /// <summary>
        /// 游戏ID
        /// </summary>
        public string game_url;
    }

    /// <summary>
    /// 投放的游戏信息
    /// 渠道投放1007 and 平台投放1008
    /// </summary>
    [Serializable]
    public class PromotResponseBodyOnPromotGames : PromotResponseBodyMessage
    {
        public override void CheckAndFixNullError()
        {
            // Both game lists are repaired, then each game's resources list, so every list
            // reachable from this response is non-null afterwards.
            if (inner_games == null)
            {
                inner_games = new List<PromotResponseBodyGameInfoAndResource>();
            }
            PromotResponseBodyGameInfoAndResource.CheckAndFixNullError(inner_games);
            if (ext_games == null)
            {
                ext_games = new List<PromotResponseBodyGameInfoAndResource>();
            }
            PromotResponseBodyGameInfoAndResource.CheckAndFixNullError(ext_games);
        }

        /// <summary>
        /// 1007使用
        /// 渠道推广
        /// </summary>
        public List<PromotResponseBodyGameInfoAndResource> inner_games = new List<PromotResponseBodyGameInfoAndResource>();
        /// <summary>
        /// 1008使用
        /// 渠道推广
        /// </summary>
        public List<PromotResponseBodyGameInfoAndResource> ext_games = new List<PromotResponseBodyGameInfoAndResource>();
    }

    /// <summary>
    /// 可推广游戏信息
    /// </summary>
    [Serializable]
    public class PromotResponseBodyUnPromotGames : PromotResponseBodyMessage
    {
        public override void CheckAndFixNullError()
        {
            // Same repair for the single games list and each game's resources.
            if (games == null)
            {
                games = new List<PromotResponseBodyGameInfoAndResource>();
            }
            PromotResponseBodyGameInfoAndResource.CheckAndFixNullError(games);
        }

        /// <summary>
        /// 1005使用
        /// 可推广游戏
        /// </summary>
        public List<PromotResponseBodyGameInfoAndResource> games = new List<PromotResponseBodyGameInfoAndResource>();
    }

    /// <summary>
    /// 额外推广的游戏(历史推广)
    /// </summary>
    [Serializable]
    public class PromotResponseBodyAdditionPromotGames : PromotResponseBodyMessage
    {
        public override void CheckAndFixNullError()
        {
            // Same repair for the results list and each game's resources.
            if (results == null)
            {
                results = new List<PromotResponseBodyGameInfoAndResource>();
            }

            PromotResponseBodyGameInfoAndResource.CheckAndFixNullError(results);
        }

        /// <summary>
        /// 1006使用
        /// </summary>
        public List<PromotResponseBodyGameInfoAndResource> results = new List<PromotResponseBodyGameInfoAndResource>();
    }

    /// <summary>
    /// 用于不同渠道推广时候 转换游戏ID绑定资源ID
    /// </summary>
    [Serializable]
    public class PromotResponseBodyGameInfo
    {
        /// <summary>
        /// 游戏名
        /// </summary>
        public string name;
        /// <summary>
        /// 游戏ID，用于绑定资源ID信息
        /// </summary>
        public string game_id;
        /// <summary>
        /// 游戏商品ID[Dollor]
        /// </summary>
        public string price;
        /// <summary>
        /// 游戏跳转链接
        /// </summary>
        public string url;
        /// <summary>
        /// 是否为插屏
        /// </summary>
        public bool interstitial;
        /// <summary>
        /// 安装量
        /// </summary>
        public string install;
        /// <summary>
        /// 评分
        /// </summary>
        public double rating_value;
        /// <summary>
        /// 评分数量
        /// </summary>
        public string rating_count;

        public bool IsFreeDownload()
        {
            // Having no price means free, so both null and "" count as free.
            return string.IsNullOrEmpty(price);
        }

        public string GetRatingCountShowString()
        {
            if (string.IsNullOrEmpty(rating_count))
            {
                // Missing counts give "" so that no empty brackets are shown.
                return "";
            }
            // e.g. rating_count "1234" gives "(1234)".
            return string.Format("({0})", rating_count);
        }

        /// <summary>
        /// 例如:5,000万- 1亿+
        /// </summary>
        /// <returns></returns>
        public string GetInstallCountShowString()
        {
            if (string.IsNullOrEmpty(install))
            {
                return "";
            }
            else
            {
                string temp = install;
                // Only the part before the first dash is kept, trimmed: "100 - 500" gives "(100)".
                // Without a dash, the whole string is wrapped.
                if (temp.Contains("-"))
                {
                    temp = temp.Substring(0, temp.IndexOf("-"));
                    temp = temp.Trim();
                }
                return string.Format("({0})", temp);
            }
        }

        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}", game_id, name, url, interstitial);
        }
    }

    /// <summary>
    /// 游戏包含的资源信息
    /// </summary>
    [Serializable]
    public class PromotResponseBodyGameInfoAndResource : PromotResponseBodyGameInfo
    {
        /// <summary>
        /// 资源信息列表
        /// </summary>
        public List<PromotResponseBodyResourceInfo> resources = new List<PromotResponseBodyResourceInfo>();

        public PromotResponseBodyResourceInfo GetResource(PromotResourceType resource_type)
        {
            // A null or empty list is logged and gives null.
            if (resources == null || resources.Count == 0)
                PromotDebug.LogError(name + " Empty Resource List, Require " + resource_type);
            else
            {
                // Returns the first resource of the requested type. When there is no match it logs
                // and returns null, so callers must handle null.
                for (int i = 0; i < resources.Count; i++)
                {
                    if (resources[i].resource_type == resource_type)
                    {
                        return resources[i];
                    }
                }
                PromotDebug.LogError(name + " Not Find Target Resource type " + resource_type);
            }
            return null;
        }

        public override string ToString()
        {
            return base.ToString() + " " + resources.Count;
        }

        /// <summary>
        /// Repairs a single game's list; the static overload applies this to every element.
        /// </summary>
        public void CheckAndFixNullError()
        {
            if (resources == null)
            {
                resources = new List<PromotResponseBodyResourceInfo>();
            }
        }

        public static void CheckAndFixNullError(List<PromotResponseBodyGameInfoAndResource> list)
        {
            // A null or empty list is left as it is.
            if (list == null || list.Count == 0)
            {
                return;
            }
            for (int i = 0; i < list.Count; i++)
            {
                list[i].CheckAndFixNullError();
            }
        }
    }

    /// <summary>
    /// 资源信息
    /// </summary>
    [Serializable]
    public class PromotResponseBodyResourceInfo
    {
        /// <summary>
        /// 资源ID，用于事件回调
        /// </summary>
        public string resource_id;
        /// <summary>
        /// 资源类型 1banner 2picture
        /// </summary>
        public PromotResourceType resource_type;
        /// <summary>
        /// 名称
        /// </summary>
        public string name;
        /// <summary>
        /// 资源大小
        /// </summary>
        public string size;
        /// <summary>
        /// 资源md5 
        /// </summary>
        public string md5;
        /// <summary>
        /// 资源下载路径
        /// </summary>
        public string url;

        public override string ToString()
        {
            return string.Format("({0},{1},{2})", resource_id, resource_type, url);
        }

        /// <summary>
        /// 用于广告 资源名称、大小、资源类型
        /// </summary>
        /// <returns></returns>
        public string Info()
        {
            return string.Format("({0},{1},{2})", name, size, resource_type);
        }
    }
    #endregion

    #region Http Request
    [Serializable]
    public class PromotResourceInfoLoaderArray
    {
        public PromotResourceType resourceType;
        public List<PromotResourceInfoLoader> loaders = new List<PromotResourceInfoLoader>();

        public PromotResourceInfoLoaderArray(PromotResourceType resourceType)
        {
            this.resourceType = resourceType;
        }

        /// <summary>
        /// Returns the loader list for the type, creating and appending an empty group on the first
        /// request. The result is never null, and adding to it changes the stored group.
        /// </summary>
        public static List<PromotResourceInfoLoader> GetLoaders(ref List<PromotResourceInfoLoaderArray> list, PromotResourceType resourceType)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].resourceType == resourceType)
                {
                    return list[i].loaders;
                }
            }

            var t = new PromotResourceInfoLoaderArray(resourceType);
            list.Add(t);
            return t.loaders;
        }
    }

    [Serializable]
    public class PromotResourceInfoLoader
    {
        public PromotResourceInfoLoaderState state;
        public PromotResponseBodyResourceInfo resourceInfo;
        private UnityEngine.Sprite _sprite;
        private byte[] data;

        public bool InRequesting
        {
            get
            {
                // Both the immediate and the delayed request states count as an ongoing request.
                return state == PromotResourceInfoLoaderState.InRequesting || state == PromotResourceInfoLoaderState.DelayInRequesting;
            }
        }

        public void SetData(byte[] array)
        {
            // Bytes are kept when they are null, when no md5 was given, or when they match it. On
            // a mismatch the error is logged and data is cleared, leaving GetSprite nothing to
            // decode. resourceInfo must be set beforehand.
            if (array == null || string.IsNullOrEmpty(resourceInfo.md5) || CheckMd5(array, resourceInfo.md5))
            {
                data = array;
            }
            else
            {
                PromotDebug.LogError("Error Data File MD5" + resourceInfo.ToString());
                data = null;
            }
        }

        /// <summary>
        /// Builds the hex digest with two lowercase digits per byte (byte 0x0A gives "0a") and
        /// compares it ordinally. The expected value must therefore be 32 lowercase hex characters
        /// to match.
        /// </summary>
        public static bool CheckMd5(byte[] bs, string fileMd5Value)
        {
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
            byte[] result = md5.ComputeHash(bs);
            string fileMd5 = "";
            for (int i = 0; i < result.Length; i++)
            {
                fileMd5 += System.Convert.ToString(result[i], 16).PadLeft(2, '0');
            }

            return string.Equals(fileMd5Value, fileMd5.PadLeft(32, '0'));
        }

        public PromotResourceInfoLoader(PromotResponseBodyResourceInfo resourceInfo)
        {
            this.resourceInfo = resourceInfo;
        }

        public void ResetInfo(PromotResponseBodyResourceInfo resourceInfo)
        {
            // Points the loader at new info and drops the cached sprite and bytes; state is left
            // unchanged.
            this.resourceInfo = resourceInfo;
            _sprite = null;
            data = null;
        }

        public Sprite GetSprite()
        {
            // The cached sprite is returned first, so new data appears only after ResetInfo clears
            // the cache.
            if (_sprite != null)
            {
                return _sprite;
            }
            // Decoding happens only once the state is Success; in any other state null is
            // returned.
            if (state == PromotResourceInfoLoaderState.Success)
            {
                // Empty data is logged and gives null without creating a texture.
                if (data != null && data.Length == 0)
                {
                    PromotDebug.LogError("Data Load Error with empty");
                    return _sprite;
                }
                try
                {
                    Texture2D texture2d = new Texture2D(5125, 512, TextureFormat.RGB24, false);
                    //LoadImage 会替换 texture2d.width, texture2d.height
                    texture2d.LoadImage(data);//data is byte.
                    // The sprite covers the whole decoded image, with its pivot at the centre.
                    _sprite = Sprite.Create(texture2d, new Rect(0, 0, texture2d.width, texture2d.height), new Vector2(0.5f, 0.5f));
                }
                catch (Exception e)
                {
                    // Decode errors are logged and leave the cache null, so the next call tries
                    // again.
                    PromotDebug.LogError(e.Message);
                }
            }
            return _sprite;
        }

        public static bool RemoveWithCheck(ref List<PromotResourceInfoLoader> list, PromotResourceInfoLoader infoLoader)
        {
            // Removes the first loader with the same resource_id, which need not be the same
            // object, and reports whether one was found.
            int index = IndexOf(list, infoLoader);
            if (index != -1)
            {
                list.RemoveAt(index);
            }
            return index != -1;
        }

        public static void AddWithCheck(ref List<PromotResourceInfoLoader> list, PromotResourceInfoLoader infoLoader)
        {
            // Skips the add when any loader already has this resource_id, which keeps ids unique
            // within the list.
            if (!Contains(list, infoLoader))
            {
                list.Add(infoLoader);
            }
        }

        public static bool Contains(List<PromotResourceInfoLoader> list, PromotResourceInfoLoader infoLoader)
        {
            return IndexOf(list, infoLoader) != -1;
        }

        public static int IndexOf(List<PromotResourceInfoLoader> list, PromotResourceInfoLoader infoLoader)
        {
            return IndexOf(list, infoLoader.resourceInfo);
        }

        public static int IndexOf(List<PromotResourceInfoLoader> list, PromotResponseBodyResourceInfo resourceInfo)
        {
            // Loaders are matched by resource_id string. The probe and every loader scanned need a
            // non-null resourceInfo.
            return list.FindIndex(x => x.resourceInfo.resource_id == resourceInfo.resource_id);
        }

        public override string ToString()
        {
            return string.Format("({0},{1})", resourceInfo != null ? resourceInfo.resource_id : "Null Resource Info", state.ToString());
        }
    }

    [Serializable]
    public class GetGameInfoRequest
    {
        public UnityEngine.GameObject item;
        public Action<List<PromotResponseBodyGameInfoAndResource>> callback;
        public int targetIndex;

        public PromotResourceInfoLoaderState state;
        public bool isDone
        {
            get
            {
                // A request counts as done only in the Success state; InRequesting reads the two
                // request states the same way PromotResourceInfoLoader does.
                return state == PromotResourceInfoLoaderState.Success;
            }
        }
        public bool InRequesting
        {
            get
            {
                return state == PromotResourceInfoLoaderState.InRequesting || state == PromotResourceInfoLoaderState.DelayInRequesting;
            }
        }

        public delegate bool InvokRequestMethod(GetGameInfoRequest request);
    }

    #endregion
}
