/*
 * Keeps a pool of item views in step with a list of info records inside a ScrollRect, and sizes
 * the scroll content to fit them. Data comes in through SetInfos, which replaces the list, or
 * AddInfos, which appends a page. Both grow or hide pooled items with MakeItems, fill the new
 * range in FillInfos, then refresh the footer markers and recompute the content size.
 * CaculateScrollContentSize works out the length along the scroll axis from the preset element's
 * minimum size, the layout group's spacing and padding, and any active addition elements.
 * hasLoadAllContent decides which footer marker shows.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.UI;
using System;

namespace PromotSystem
{
    /// <summary>
    /// Subclasses override Init and LoadNextPage to request data; the base versions only fill from
    /// infos already held and refresh the markers.
    /// </summary>
    public class PromotScrollList :MonoBehaviour
    {
        /// <summary>
        /// Its content is the RectTransform that gets resized, and its own rect gives the visible
        /// area used by the minimum-size clamp.
        /// </summary>
        public ScrollRect scrollRect;
        /// <summary>
        /// ！！请确认在嵌套滑动时只有ItemParent有layoutgroup组件，否则无法计算ScrollContentSize
        /// 可在编辑模式下使用 右键菜单 自动获取
        /// </summary>
        public RectTransform itemParent;
        /// <summary>
        /// The concrete type picks the sizing branch in CaculateScrollContentSize; when it is null,
        /// no sizing happens.
        /// </summary>
        public LayoutGroup layoutGroup;
        /// <summary>
        /// Cloned by MakeItems; its localScale is copied onto every filled item, and its
        /// LayoutElement is the fallback size preset.
        /// </summary>
        public PromotDetailFillItem itemPrefab;
        public bool showDebugLog;
        /// <summary>
        /// 限定最小显示区域大小，如果显示内容大小小于显示区域大小则强制设置为显示区域大小，避免超过显示区域拖拽看到底层布局
        /// </summary>
        public bool limitMinShowAreaSize;
        /// <summary>
        /// 预设的子物体（按理布局为水平或竖直）
        /// </summary>
        public LayoutElement layoutElementPreset;
        public GameObject emptyItemFlag;
        public GameObject dragToLoadMoreContentFlag;
        /// <summary>
        /// Set by an empty page or by truncation at maxCountLimit, and cleared by SetInfos; it
        /// picks which footer marker is shown.
        /// </summary>
        public bool hasLoadAllContent;
        public GameObject hasLoadAllContentFlag;
        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor, so the references
        /// are filled in automatically.
        /// </summary>
        private void Reset()
        {
            GetItems();
        }
        [ContextMenu("GetItems")]
        void GetItems()
        {
            if (scrollRect == null)
            {
                scrollRect = gameObject.GetComponentInChildren<ScrollRect>();
            }
            if (scrollRect!=null&&scrollRect.content!= null)
            {
                // Items are expected under the first child of the content, so the content itself
                // can also hold other elements.
                itemParent = scrollRect.content.GetChild(0) as RectTransform;
            }
            if (itemParent!=null)
            {
                layoutGroup = itemParent.GetComponent<LayoutGroup>();
            }
        }
        void Start()
        {
            Init();
        }
        [ContextMenu("Init")]
        public virtual void Init()
        {
            // An end index of -1 means no upper bound, so every info already held is filled.
            FillInfos(0,-1);
            PromotDetailFillItem.SetActive(emptyItemFlag, items.Count == 0);
            // Both footer markers start hidden, whatever hasLoadAllContent holds.
            PromotDetailFillItem.SetActive(dragToLoadMoreContentFlag, false);
            PromotDetailFillItem.SetActive(hasLoadAllContentFlag, false);
            CaculateScrollContentSize();
        }

        /// <summary>
        /// The base version only refreshes markers and size; fetching the next page is left to
        /// subclasses.
        /// </summary>
        public virtual void LoadNextPage()
        {
            UpdateScrollSizeState();
        }
        void UpdateScrollSizeState()
        {
            PromotDetailFillItem.SetActive(emptyItemFlag, infos.Count == 0);
            PromotDetailFillItem.SetActive(dragToLoadMoreContentFlag, !hasLoadAllContent);
            PromotDetailFillItem.SetActive(hasLoadAllContentFlag, hasLoadAllContent);
            CaculateScrollContentSize();
        }
        /// <summary>
        /// Zero or negative means no limit; otherwise infos is capped at this count.
        /// </summary>
        public int maxCountLimit = -1;
        public List<PromotResponseBodyGameInfoAndResource> infos = new List<PromotResponseBodyGameInfoAndResource>();

        /// <summary>
        /// Pool of views: items[i] shows infos[i], and entries past infos.Count are kept but
        /// inactive.
        /// </summary>
        public List<PromotDetailFillItem> items = new List<PromotDetailFillItem>();
        /// <summary>
        /// Only infos is cleared, not the pool, so existing items are reused and refilled from
        /// index 0. An empty list marks everything loaded and hides all items.
        /// </summary>
        public void SetInfos(List<PromotResponseBodyGameInfoAndResource> list)
        {
            infos.Clear();
            hasLoadAllContent = false;
            AddInfos(list);
        }
        public void AddInfos(List<PromotResponseBodyGameInfoAndResource> list)
        {
            // An empty page is taken as the end of the data, which sets the all-loaded marker;
            // pooled items beyond the infos are hidden.
            if (list.Count == 0)
            {
                hasLoadAllContent = true;
                MakeItems<PromotDetailFillItem>(ref items, itemPrefab, infos.Count);
                UpdateScrollSizeState();
                return;
            }
            // Only the newly appended range, starting here, is filled; earlier items keep their
            // content.
            int firstIndex = infos.Count;
            if (maxCountLimit <= 0 || infos.Count + list.Count <= maxCountLimit)
            {
                infos.AddRange(list);
            }
            else
            {
                // Example: limit 20, 15 held, page of 10 gives a range of 5 and marks all loaded.
                // Max(0, …) keeps the count non-negative when infos already holds more than the
                // limit.
                infos.AddRange(list.GetRange(0, Mathf.Max(0, maxCountLimit - infos.Count)));
                hasLoadAllContent = true;
            }
            FillInfos(firstIndex,-1);
            UpdateScrollSizeState();
        }
        #region 
        /// <summary>
        /// Both indices are inclusive; a negative endIndex runs to the end of infos.
        /// </summary>
        void FillInfos(int startIndex,int endIndex)
        {
            MakeItems<PromotDetailFillItem>(ref items, itemPrefab, infos.Count);
            for (int i = startIndex; i < infos.Count&&(endIndex<0||i<=endIndex); i++)
            {
                // Clones from Instantiate start outside itemParent, so they are reparented here;
                // items already in place are left alone.
                if (items[i].transform.parent != itemParent)
                {
                    items[i].transform.SetParent(itemParent);
                }
                // SetParent keeps the world transform by default, which can change the local
                // scale, so the prefab's local scale is put back.
                items[i].transform.localScale = itemPrefab.transform.localScale;
                items[i].FillInfo(infos[i]);
            }

            // Display events fire only after the whole range has been filled. Example: filling 10
            // to 14 of 15 infos marks only item 14 as last.
            for (int i = startIndex; i < infos.Count && (endIndex < 0 || i <= endIndex); i++)
            {
                bool isLastOne = (i == infos.Count - 1) || (endIndex >= 0 && i == (endIndex));
                items[i].SendDisplayedPromotEvent(isLastOne);
            }
        }
        /// <summary>
        /// Makes sure the list holds at least count items and that exactly the first count are
        /// active. Surplus items are deactivated, never destroyed. The same list is returned.
        /// </summary>
        public static List<T> MakeItems<T>( ref List<T> list, T prefab , int count)
            where T :Component
        {
            if (list == null)
            {
                list = new List<T>(); 
            }
            // Drops entries that were destroyed; i-- keeps the loop from skipping the element that
            // moves into the removed slot.
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i] == null)
                {
                    list.RemoveAt(i);
                    i--;
                }
            }
            if (list.Count < count)   //add 
            {
                // The prefab is activated before cloning so that new clones start active.
                PromotDetailFillItem.SetActive(prefab.gameObject, true);
                prefab.gameObject.SetActive(true);
                for (int i = 0; i < count; i++)
                {
                    if (list.Count <= i)
                    {
                        var t = UnityEngine.Object.Instantiate<T>(prefab);
                        list.Add(t);
                    }
                }
            }
            // A prefab that has a parent sits in the scene as a template and is hidden; one with
            // no parent is left as it is.
            if (prefab.transform.parent != null)
            { 
                prefab.gameObject.SetActive(false);      //disable prefab
            }
            for (int i = 0; i < list.Count; i++)    //enable/disable
            {
                var setActive = i < count;
                // Checking activeSelf first skips SetActive calls that would change nothing.
                if (list[i].gameObject.activeSelf != setActive)
                {
                    list[i].gameObject.SetActive(setActive);
                }
            }
            return list;
        }  
        #endregion
        /// <summary>
        /// 
        /// 嵌套滑动，确认！！！只有ItemParent有layoutgroup组件，否则无法计算ScrollContentSize
        /// 限定GridLayoutGroup的方向与滚动器一致，先确定目标方向排列成功后，再添加反方向灵活排列
        /// 
        /// </summary>
        [ContextMenu("CaculateScrollContentSize")]   
        public void CaculateScrollContentSize() 
        {
            // When no preset is assigned, the item prefab's own LayoutElement gives the cell size.
            if (itemPrefab != null&&layoutElementPreset==null)
            {
                layoutElementPreset = itemPrefab.GetComponent<LayoutElement>();
            }
            // Without these references the size is left unchanged and nothing is logged.
            if (scrollRect == null || layoutGroup == null || layoutElementPreset == null) return;
            //显示区域大小
            Vector2 areaSize = scrollRect.GetComponent<RectTransform>().rect.size;
            if (layoutGroup is HorizontalLayoutGroup)
            {
                var hLayoutGroup = layoutGroup as HorizontalLayoutGroup;
                // Example: 5 infos, minWidth 100, spacing 10, padding 20+20 gives 500+40+40 = 580.
                float newSize = GetMinLayoutSize(infos.Count, layoutElementPreset.minWidth, hLayoutGroup.spacing, hLayoutGroup.padding.left + hLayoutGroup.padding.right);
                newSize += CaculateAdditionLayoutSize(RectTransform.Axis.Horizontal);
                // When enabled, the content is never shorter than the viewport, so dragging cannot
                // reveal what lies under it.
                if (limitMinShowAreaSize)
                {
                    if (newSize < areaSize.x)
                    {
                        newSize = areaSize.x;
                    }
                }
                if (showDebugLog) PromotDebug.Log("HorizontalLayoutGroup :" + infos.Count + " target Size " + newSize + "  element Size " + layoutElementPreset.minWidth + "Space " + hLayoutGroup.spacing + " --> " + (hLayoutGroup.padding.left + hLayoutGroup.padding.right), gameObject);
                SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, newSize);
            }
            else if (layoutGroup is VerticalLayoutGroup)
            {
                var vLayoutGroup = layoutGroup as VerticalLayoutGroup;
                float newSize = GetMinLayoutSize(infos.Count, layoutElementPreset.minHeight, vLayoutGroup.spacing, vLayoutGroup.padding.top + vLayoutGroup.padding.bottom);
                newSize += CaculateAdditionLayoutSize(RectTransform.Axis.Vertical);
                if (limitMinShowAreaSize)
                {
                    if (newSize < areaSize.y)
                    {
                        newSize = areaSize.y;
                    }
                }
                SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, newSize);
                if (showDebugLog) PromotDebug.Log("HorizontalLayoutGroup :" + infos.Count + " target Size " + newSize + " element Size " + layoutElementPreset.minHeight + "Space " + vLayoutGroup.spacing + " --> " + (vLayoutGroup.padding.left + vLayoutGroup.padding.right), gameObject);
            }
            else if (layoutGroup is GridLayoutGroup)
            {
                //限定GridLayoutGroup的方向与滚动器一致，先确定目标方向排列成功后，再添加反方向灵活排列
                if (scrollRect.horizontal == scrollRect.vertical) return;
                // Only one scroll direction is allowed here; the other axis keeps its current
                // size.
                var gridLayoutGroup = layoutGroup as GridLayoutGroup;
                // Starts from itemParent's current size, so the cross axis stays as it is and only
                // the scroll axis is replaced.
                Vector2 newSize = itemParent.rect.size;
                #region Horizontal
                if (scrollRect.horizontal)
                {
                    // The cell size is forced to the preset's minimum size so that the size
                    // calculation matches the real layout.
                    gridLayoutGroup.cellSize = new Vector2(layoutElementPreset.minWidth, layoutElementPreset.minHeight);
                    // Example: height 430, padding 10+10, spacing 10, minHeight 100 gives
                    // floor(420/110) = 3 items per column.
                    int rowElementCount = Mathf.Max(1, GetMaxElementCount(newSize.y, layoutElementPreset.minHeight, gridLayoutGroup.spacing.y, gridLayoutGroup.padding.top + gridLayoutGroup.padding.bottom));
                    // A column holds at least one item, even when the span is smaller than a cell.
                    // Example: 10 infos with 4 per column gives 3 columns.
                    newSize.x = GetMinLayoutSize(Mathf.CeilToInt(1f*infos.Count / rowElementCount), layoutElementPreset.minWidth, gridLayoutGroup.spacing.x, gridLayoutGroup.padding.left + gridLayoutGroup.padding.right);
                    newSize.x += CaculateAdditionLayoutSize(RectTransform.Axis.Horizontal);
                    if (limitMinShowAreaSize)
                    {
                        if (newSize.x < areaSize.x)
                        {
                            newSize.x = areaSize.x;
                        }
                    }
                    if (showDebugLog) PromotDebug.Log("GridLayoutGroup  horizontal:" + infos.Count + " column " + rowElementCount + " target Size " + newSize + " element Size " + layoutElementPreset.minWidth + "Space " + gridLayoutGroup.spacing.x + " --> " + (gridLayoutGroup.padding.left + gridLayoutGroup.padding.right), gameObject);
                    SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, newSize.x);
                }
                #endregion
                #region Vertical
                else 
                {
                    gridLayoutGroup.cellSize = new Vector2(layoutElementPreset.minWidth, layoutElementPreset.minHeight);
                    // Example: width 330, padding 0, spacing 10, minWidth 100 gives floor(340/110)
                    // = 3 items per row.
                    int rowElementCount = Mathf.Max(1, GetMaxElementCount(newSize.x, layoutElementPreset.minWidth, gridLayoutGroup.spacing.x, gridLayoutGroup.padding.left + gridLayoutGroup.padding.right));
                    // Same division as the horizontal case: 10 infos with 3 per row gives 4 rows;
                    // a row holds at least one item.
                    newSize.y = GetMinLayoutSize(Mathf.CeilToInt(1f * infos.Count / rowElementCount), layoutElementPreset.minHeight, gridLayoutGroup.spacing.y, gridLayoutGroup.padding.top + gridLayoutGroup.padding.bottom);
                    newSize.y += CaculateAdditionLayoutSize(RectTransform.Axis.Vertical);
                    if (limitMinShowAreaSize)
                    {
                        if (newSize.y < areaSize.y)
                        {
                            newSize.y = areaSize.y;
                        }
                    }
                    if (showDebugLog) PromotDebug.Log("GridLayoutGroup  vertical:" + infos.Count + " rowElementCount " + rowElementCount + " target Size " + newSize + " element Size " + layoutElementPreset.minHeight + "Space " + gridLayoutGroup.spacing.y + " --> " + (gridLayoutGroup.padding.top + gridLayoutGroup.padding.bottom), gameObject);
                    SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, newSize.y);
                }
                #endregion
            }
        }
        /// <summary>
        /// Resizes the content. When itemParent is a nested child, it is stretched to fill the
        /// content with zero offsets so that it follows the new size.
        /// </summary>
        public void SetSizeWithCurrentAnchors(RectTransform.Axis axis, float size)
        {
            scrollRect.content.SetSizeWithCurrentAnchors(axis, size);
            if (itemParent!= scrollRect.content)
            {
                itemParent.anchorMin = Vector2.zero;
                itemParent.anchorMax = Vector2.one;
                itemParent.pivot = Vector2.one * 0.5f;
                itemParent.offsetMin = Vector2.zero;
                itemParent.offsetMax = Vector2.zero;
            }
        }
        /// <summary>
        /// 额外参与计算的元素（与滚动方向一致）
        /// </summary>
        public List<LayoutElement> additionElements = new List<LayoutElement>();

        /// <summary>
        /// Adds up the current rect sizes of active extra elements along the axis. Null entries are
        /// logged and skipped, and inactive ones add nothing.
        /// </summary>
        public float CaculateAdditionLayoutSize(RectTransform.Axis axis)
        {
            float additionSize = 0;
            for (int i = 0; i < additionElements.Count; i++)
            {
                if (additionElements[i] == null)
                {
                    PromotDebug.LogError(string.Format(gameObject.name + " additionElements[{0}] is null!", i),gameObject);
                    continue;
                }
                else if (!additionElements[i].gameObject.activeSelf)
                {
                    continue;
                }
                // Uses the actual rect size, not the LayoutElement preferred or min values.
                var size = (additionElements[i].transform as RectTransform).rect.size;
                additionSize += (axis == RectTransform.Axis.Horizontal) ? size.x : size.y;
            }
            return additionSize;
        }
        /// <summary>
        /// 获取显示指定物体数量的最小区域长度（按指定方向）
        /// </summary>
        /// <param name="elementCount">物体数量(查询列或行总数)</param>
        /// <returns></returns>
        public static float GetMinLayoutSize(int elementCount, float elementSize, float elementSpace, float layoutPadding)
        {
            // n cells with n-1 gaps plus padding. Example: 3, 100, 10, 20 gives 340; a count of 0
            // gives padding minus one spacing.
            return elementCount * elementSize + elementSpace * (elementCount - 1) + layoutPadding;
        }
        /// <summary>
        /// 单行（列）显示最大物体数量
        /// </summary>
        /// <param name="layoutSize"></param>
        /// <param name="elementSize"></param>
        /// <param name="elementSpace"></param>
        /// <param name="layoutPadding"></param>
        /// <returns></returns>
        public static int GetMaxElementCount(float layoutSize, float elementSize, float elementSpace, float layoutPadding)
        {
            // Largest n with n*size + (n-1)*space + padding ≤ layoutSize. The result can be 0 or
            // negative, which is why callers clamp it to 1.
            return Mathf.FloorToInt((layoutSize - layoutPadding + elementSpace) / (elementSize + elementSpace));
        }
       
    }
    
}
