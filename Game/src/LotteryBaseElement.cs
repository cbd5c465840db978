using System;
using System.Collections.Generic;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One slot of the spin wheel: the prize it shows and its highlight.
/// </summary>
public class LotteryBaseElement : MonoBehaviour
{
    /// <summary>
    /// What a slot shows of a prize: its unlock item, icon and text.
    /// </summary>
    [Serializable]
    public class ViewData
    {
        public GDEUnLockItemData unLockItem;
        public Sprite iconSprite;
        public string info;

        public override string ToString()
        {
            return string.Format("{0} ({1})", unLockItem.Key, info);
        }

        /// <summary>
        /// Builds the views of the prizes; entries that failed to load are left out.
        /// </summary>
        public static void CheckDatas(ref List<ViewData> views, List<GDELotteryData> datas)
        {
            views = new List<ViewData>();
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i] == null)
                {
                    continue;
                }
                ViewData view = new ViewData();
                view.unLockItem = datas[i].unLockItem;
                view.iconSprite = Resources.Load<Sprite>(view.unLockItem.firstPurchaseIcon);
                view.info = view.unLockItem.info;
                views.Add(view);
            }
        }
    }

    public ViewData data;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text infoText;
    [SerializeField]
    private GameObject selectObj;

    public void SetData(ViewData view)
    {
        data = view;
        icon.sprite = view.iconSprite;
        infoText.text = view.info;
    }

    public void SetSelectCurrent(bool select)
    {
        selectObj.SetActive(select);
    }
}
