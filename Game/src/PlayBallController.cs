/*
 * Shows one ball model from a list, picked by the current ball data's showIndex. This happens on
 * Start and when FBGManager calls it at launch, and the component also registers for the
 * SetCurrentBall notification. SortSprite orders the list by object name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayBallController : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> ballItems;
    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "SetCurrentBall");
        SetCurrentBall();

    }

    /// <summary>
    /// 设置当前的球体
    /// </summary>
    public void SetCurrentBall()
    {

        int showIndex = Main.Sington().GetNowBallData().showIndex;
        for (int i = 0; i < ballItems.Count; i++)
        {
            ballItems[i].SetActive(false);
        }
        // showIndex must be a valid index into ballItems, or this line throws once every item has
        // been hidden.
        ballItems[showIndex].SetActive(true);
    }

    /// <summary>
    /// Runs from the inspector context menu, so list indices follow alphabetical object names.
    /// </summary>
    [ContextMenu("SortSprite")]
    public void SortSprite()
    {

        ballItems.Sort((x, y) =>
        {
            return x.name.CompareTo(y.name);
        });
    }



}
