/*
 * Builds a scrolling grid of task items, one per target record, by cloning a template child named
 * "Item" and pairing each clone with the bat data named by that target's reward. InitBat fills
 * taskItem and batDataList together, so the same index refers to a task and its bat in every later
 * method, and Init must run before the refresh, unlock and selection calls. Only the first
 * still-locked bat shows its distance slider, and at most one item is highlighted as selected.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
public class TaskPanelController : ViewPanel 
{
    [SerializeField]
    private GridLayoutGroup grid;

    [SerializeField]
    List<GameDataEditor.GDEBatData> batDataList;

    [SerializeField]
    float aniTime = 0.2f;
    [SerializeField]
    float scale = 1.2f;
    [SerializeField]
    List<TaskItem> taskItem = new List<TaskItem>();
    public override void Init()
    {
        InitBat();
    }

    public void RefreshTaskPanelSelect()
    {
        RefreshCurrentTarget();
        RefreshCurrentSelectBat();
    }
    void InitBat()
    {
        List<GameDataEditor.GDETargetData> list = GDEDataExtensions.GetDataList<GameDataEditor.GDETargetData>();

        GameObject item = grid.transform.Find("Item").gameObject;

        for (int i = 0; i < list.Count; i++)
        {
            GameObject clone = GameObject.Instantiate(item);
            clone.transform.SetParent(grid.transform);

            clone.transform.localScale = Vector3.one;
            clone.transform.localPosition = Vector3.zero;
            clone.SetActive(true);
            TaskItem task = clone.GetComponent<TaskItem>();
            task.Init(list[i], SelectTaskItem,i);
            taskItem.Add(task);
            // The lookup result is added whatever it returns, so both lists keep the same length
            // and index.
            SetBatData(list[i].reward);
        }
        ShowDistanceSlider();

        float rowHeight = grid.cellSize.y + grid.spacing.y;
        // Ceiling division for four columns: 9 targets give 2 + 1 = 3 rows.
        int rowCount = list.Count / 4 + (list.Count % 4 != 0 ? 1 : 0);
        grid.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(480f, rowHeight * rowCount + grid.padding.top + 50f);
        grid.GetComponent<RectTransform>().sizeDelta = new Vector2(480f, rowHeight * rowCount + grid.padding.top);
        // Scrolls the list back to the top after resizing.
        grid.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;
    }

    void SetBatData(string key)
    {
        GameDataEditor.GDEBatData data;
        GDEDataExtensions.TryGetCustom(key, out data);
        batDataList.Add(data);
    }

    public void RefreshTaskPanel()
    {
        for (int i = 0; i < taskItem.Count; i++)
        {
            taskItem[i].RefreshItem();
        }
    }


    public void SetBatUnlock(int index, bool showClaim = true)
    {
        // Marks the shared bat data so ShowDistanceSlider moves the slider to the next locked bat.
        batDataList[index].isunlcok = true;
        taskItem[index].SetUnlocked(showClaim);
        ShowDistanceSlider();
    }

    public void ShowUnlockAni(int index)
    {
        EffectController.Get().PlayCompleteTaskEffect();
        StartCoroutine(IE_DelayCall(index));
    }
    IEnumerator IE_DelayCall(int index)
    {
        // Waits twice aniTime (0.4 seconds with the default) after the effect before the item's
        // own animation.
        yield return new WaitForSeconds(aniTime*2);
        taskItem[index].ShowUnlockAni(scale, aniTime);
    }

    /// <summary>
    /// Hides every slider, then shows only the first locked entry; if all are unlocked, none is
    /// shown.
    /// </summary>
    void ShowDistanceSlider()
    {
        for (int i = 0; i < batDataList.Count; i++)
        {
            taskItem[i].ShowSlider(false);
        }
        for (int i = 0; i < batDataList.Count; i++)
        {
            if (!batDataList[i].isunlcok)
            {
                taskItem[i].ShowSlider(true);
                break;
            }
        }
    }

    void RefreshCurrentTarget()
    {
        for (int i = 0; i < taskItem.Count; i++)
        {
            taskItem[i].SetCurrentTarget();
        }
    }

    void RefreshCurrentSelectBat()
    {
        // Stays -1 when no bat key matches NowBat, leaving every item unselected; if several
        // match, the last one wins.
        int index = -1;
        string currentBatKey = Main.Sington().NowBat;
        for (int i = 0; i < taskItem.Count; i++)
        {
            taskItem[i].SetSelect(false);
            if (currentBatKey == batDataList[i].Key)
            {
                index = i;
            }
        }
        if (index != -1)
        {
            taskItem[index].SetSelect(true);
        }
    }

    /// <summary>
    /// Passed to each TaskItem in InitBat as its select callback with the item's index.
    /// </summary>
    void SelectTaskItem(int index)
    {
        for (int i = 0; i < taskItem.Count; i++)
        {
            taskItem[i].SetSelect(false);
        }
        taskItem[index].SetSelect(true);
    }
}
