using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The spin wheel: the highlight runs round the slots, slowing down, and stops on the prize; then
/// onActionFinished is raised with the slot it landed on.
/// </summary>
public class LotteryBaseControl : MonoBehaviour
{
    [Serializable]
    public class LotteryEvent : UnityEvent<LotteryBaseElement>
    {
    }

    public List<LotteryBaseElement> items = new List<LotteryBaseElement>();
    public bool inAction;
    public LotteryEvent onActionFinished = new LotteryEvent();
    [SerializeField]
    private int rounds = 2;
    [SerializeField]
    private float startStepTime = 0.05f;
    [SerializeField]
    private float endStepTime = 0.3f;
    private int currentIndex;

    /// <summary>
    /// Gives the slots their prizes in order, repeating the prizes when there are more slots.
    /// </summary>
    public void SetDatas(List<LotteryBaseElement.ViewData> views)
    {
        for (int i = 0; i < items.Count && views.Count > 0; i++)
        {
            items[i].SetData(views[i % views.Count]);
            items[i].SetSelectCurrent(false);
        }
    }

    /// <summary>
    /// Spins to the slot forceIndex, or to a random one when it is -1. Does nothing while a spin
    /// runs.
    /// </summary>
    public void StartAction(int forceIndex)
    {
        if (inAction || items.Count == 0)
        {
            return;
        }
        int target = forceIndex >= 0 ? forceIndex % items.Count : UnityEngine.Random.Range(0, items.Count);
        inAction = true;
        StartCoroutine(IE_Spin(target));
    }

    IEnumerator IE_Spin(int target)
    {
        int steps = rounds * items.Count + (target - currentIndex + items.Count) % items.Count;
        for (int i = 1; i <= steps; i++)
        {
            items[currentIndex].SetSelectCurrent(false);
            currentIndex = (currentIndex + 1) % items.Count;
            items[currentIndex].SetSelectCurrent(true);
            yield return new WaitForSeconds(Mathf.Lerp(startStepTime, endStepTime, (float)i / steps));
        }
        inAction = false;
        onActionFinished.Invoke(items[currentIndex]);
    }
}
