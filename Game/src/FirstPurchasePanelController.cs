/*
 * Lists the purchasable offers from Main in a scrolling grid of two columns. InitPanel clones the
 * grid's "Item" template once per offer and sizes the content to the number of rows.
 * RefreshFirstPurchasePanel later reinitialises those same items with fresh data. Showing the
 * panel logs an analytics event, and the close button only deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameDataEditor;

public class FirstPurchasePanelController : ViewPanel
{
    [SerializeField] Button closeBtn;
    [SerializeField] ScrollRect scroll;
    [SerializeField] GridLayoutGroup grid;
    [SerializeField] List<GDEUnLockItemData> outLetsList;
    List<OutletsItem> outletsItemList = new List<OutletsItem>();

    public override void Init()
    {
        InitPanel();
        InitUIEvent();
    }

    void OnEnable()
    {
        AnalyticsEvent.LogItemShowMenuEvent("first purchase show menu");
    }

    public void RefreshFirstPurchasePanel()
    {
        outLetsList = Main.Sington().GetOutLetsDataList();
        // Indexes the items built in InitPanel, so a list longer than it was then throws
        // ArgumentOutOfRangeException.
        for (int a = 0; a < outLetsList.Count; a++)
        {
            outletsItemList[a].Init(outLetsList[a]);
        }
    }

    void InitPanel()
    {
        outLetsList = Main.Sington().GetOutLetsDataList();
        GameObject itemObj = grid.transform.Find("Item").gameObject;
        for (int a = 0; a < outLetsList.Count; a++)
        {
            GameObject obj = Instantiate(itemObj);
            obj.transform.SetParent(grid.transform);
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
            OutletsItem item = obj.GetComponent<OutletsItem>();
            item.Init(outLetsList[a]);
            outletsItemList.Add(item);
        }
        float height = grid.cellSize.y + grid.spacing.y;
        // The row count rounds up, so 5 offers give 5 / 2 + 1 = 3 rows.
        int line = outLetsList.Count / 2 + (outLetsList.Count % 2 == 0 ? 0 : 1);
        // The parent gets 100 extra height and the grid 40 extra, on top of the rows plus the top
        // padding.
        grid.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(350f, height * line + grid.padding.top + 100f);
        grid.GetComponent<RectTransform>().sizeDelta = new Vector2(350f, height * line + grid.padding.top + 40f);
        // A value of 1 starts the list scrolled to the top.
        scroll.verticalNormalizedPosition = 1f;
    }

    void InitUIEvent()
    {
        closeBtn.onClick.AddListener(OnBtnClick_Close);
    }

    void OnBtnClick_Close()
    {
        this.gameObject.SetActive(false);
    }
}
