using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

namespace PromotSystem
{
    /// <summary>
    /// 
    /// Promot View Ctrl
    /// 
    /// Need single as a standalone item
    /// 
    /// </summary>
    public class PromotDetailFillItem : MonoBehaviour
    {
        private RectTransform _rectTransform;
        public RectTransform rectTransform
        {
            get
            {
                if (_rectTransform == null)
                {
                    _rectTransform = transform as RectTransform;
                }
                return _rectTransform;
            }
        }

        public Image rating_value;
        public Text gameName;
        public Text rating_Count;
        public Text install;
        public Text price;

        public PromotClickEvent onClickEvent = new PromotClickEvent();

        public void InvokeClickEvent()
        {
            onClickEvent.Invoke(this);
        }
        public void SendClickPromotEvent()
        {
            PromotSystemManagers.Instance().AddClickEvent(this);
        }
        public void SendDisplayedPromotEvent()
        {
            SendDisplayedPromotEvent(false);
        }
        public void SendDisplayedPromotEvent(bool checkSendCondition)
        {
            PromotSystemManagers.Instance().AddDisplayedEvent(this, checkSendCondition);
        }
        /// <summary>
        /// Open the Market
        /// </summary>
        public void OpenPromotItem()
        {
            PromotPlatForm.OpenMarketPage(gameInfo.url);
        }

        /// <summary>
        /// Collect the resource ids of the loaded images
        /// </summary>
        public void UpdateResourceIds()
        {
            resource_ids.Clear();
            for (int i = 0; i < imageInfos.Count; i++)
            {
                if (imageInfos[i].infoLoader != null && imageInfos[i].infoLoader.resourceInfo != null)
                {
                    resource_ids.Add(imageInfos[i].infoLoader.resourceInfo.resource_id);
                }
                else
                {
                    PromotDebug.LogError("Null Resource Info Or Loader", gameObject);
                }
            }
        }

        /// <summary>
        /// Platform Of flag Items
        /// </summary>
        public List<PromotPlatformTypeFlags> platformFlags = new List<PromotPlatformTypeFlags>();
        /// <summary>
        /// Random Show Items
        /// </summary>
        public List<GameObject> randomShowItems = new List<GameObject>();

        /// <summary>
        /// Info Load Config
        /// </summary>
        public List<ImageInfo> imageInfos = new List<ImageInfo>();
        /// <summary>
        /// Pay For DownLoad Buttons
        /// </summary>
        public List<GameObject> payforDownLoadButtons = new List<GameObject>();
        /// <summary>
        /// Fres Button FLags
        /// </summary>
        public List<GameObject> fresFlags = new List<GameObject>();
        /// <summary>
        /// Free DownLoad Buttons
        /// </summary>
        public List<GameObject> freeDownLoadButtons = new List<GameObject>();

        public List<string> resource_ids = new List<string>();

        /// <summary>
        /// Flags For Different Platform Type
        /// </summary>
        [Serializable]
        public class PromotPlatformTypeFlags
        {
            public PromotPlatformType platformType;
            public List<GameObject> platformFlags = new List<GameObject>();
        }

        [Serializable]
        public class ImageInfo
        {
            /// <summary>
            /// Load this image MetaData
            /// </summary>
            public PromotResourceType resourceType;
            /// <summary>
            /// Where to show this Image
            /// </summary>
            public Image image;
            /// <summary>
            /// The SpriteResourceLoader where auto generated , keep this for recheck validity
            /// </summary>
            public PromotResourceInfoLoader infoLoader;
            /// <summary>
            /// Need fill by loaded info
            /// </summary>
            public void CheckInfo()
            {
                if (image != null && infoLoader != null)
                {
                    if (infoLoader.state == PromotResourceInfoLoaderState.Failed)
                    {
                        PromotSystemManagers.Instance().StartReLoadFailResourceDatas(infoLoader);
                        return;
                    }

                    if (image.sprite != infoLoader.GetSprite())
                    {
                        image.sprite = infoLoader.GetSprite();
                    }
                }
            }
        }

        /// <summary>
        /// setup Data info
        /// </summary>
        public PromotResponseBodyGameInfoAndResource gameInfo;

        void Start()
        {
        }
        // Update is called once per frame
        void Update()
        {
            CheckInfos();
        }

#if UNITY_EDITOR
        [ContextMenu("ReFillInfo")]
#endif
        public void ReFillInfo()
        {
            FillInfo(gameInfo);
        }
        /// <summary>
        /// How To Fill This Item By Info
        /// </summary>
        /// <param name="info"></param>
        public void FillInfo(PromotResponseBodyGameInfoAndResource info)
        {
            gameInfo = info;
            if (gameInfo == null || (string.IsNullOrEmpty(gameInfo.game_id) && string.IsNullOrEmpty(gameInfo.name)))
            {
                PromotDebug.LogError("Null Game Info");
                return;
            }
            for (int i = 0; i < imageInfos.Count; i++)
            {
                imageInfos[i].infoLoader = PromotSystemManagers.Instance().GetResourceLoader(info.GetResource(imageInfos[i].resourceType));
            }
            UpdateResourceIds();
            CheckInfos();
            //Fill
            FillInfo(rating_value, (float)(info.rating_value / 5f));
            FillInfo(gameName, info.name);
            FillInfo(rating_Count, info.GetRatingCountShowString());
            FillInfo(install, info.GetInstallCountShowString());
            FillInfo(price, info.price);
            SetDownLoadButtons(info.IsFreeDownload());
            SetPlatformType(platformFlags, PromotSystemManagers.Instance().platform);
            SetRandomShowItems();
        }
        /// <summary>
        /// Active The Random Status Items
        /// </summary>
        public void SetRandomShowItems()
        {
            if (randomShowItems.Count > 0)
            {
                int index = UnityEngine.Random.Range(0, randomShowItems.Count * 100) % randomShowItems.Count;
                for (int i = 0; i < randomShowItems.Count; i++)
                {
                    SetActive(randomShowItems[i], (i == index));
                }
            }
        }

        /// <summary>
        /// Actie Target Download Buttons
        /// </summary>
        /// <param name="isFree"></param>
        public void SetDownLoadButtons(bool isFree)
        {
            List<GameObject> items = new List<GameObject>();
            items.AddRange(payforDownLoadButtons);
            items.AddRange(freeDownLoadButtons);
            if (!isFree)
            {
                items.AddRange(freeDownLoadButtons);
            }
            SetActive(items, false);
            GameObject item = GetRandomButton(isFree ? freeDownLoadButtons : payforDownLoadButtons);
            SetActive(item, true);
        }

        private GameObject GetRandomButton(List<GameObject> buttons)
        {
            return buttons.Count > 0 ? buttons[UnityEngine.Random.Range(0, buttons.Count * 100) % buttons.Count] : null;
        }

        /// <summary>
        /// Active The Target Info Items
        /// </summary>
        private void CheckInfos()
        {
            for (int i = 0; i < imageInfos.Count; i++)
            {
                imageInfos[i].CheckInfo();
            }
        }

        #region LowLever

        public static void FillInfo(Text text, string info)
        {
            if (text != null)
            {
                text.text = info;
            }
        }
        public static void FillInfo(Image image, float fillAmount)
        {
            if (image != null)
            {
                image.fillAmount = fillAmount;
            }
        }
        public static void SetPlatformType(List<PromotPlatformTypeFlags> platformTypeFlags, PromotPlatformType targetType)
        {
            for (int i = 0; i < platformTypeFlags.Count; i++)
            {
                SetActive(platformTypeFlags[i].platformFlags, platformTypeFlags[i].platformType == targetType);
            }
        }
        public static void SetActive(List<GameObject> items, bool flag)
        {
            for (int i = 0; i < items.Count; i++)
            {
                SetActive(items[i], flag);
            }
        }
        public static void SetActive<T>(T item, bool flag) where T : Component
        {
            if (item != null && item.gameObject.activeSelf != flag)
            {
                item.gameObject.SetActive(flag);
            }
        }
        public static void SetActive(GameObject item, bool flag)
        {
            if (item != null && item.activeSelf != flag)
            {
                item.SetActive(flag);
            }
        }
#endregion
    }
}
