/*
 * Marks one dot of a row as selected by switching on only that dot's "select" child. The children
 * are collected once, either in Start or on the first SetSelectPage call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class DotController : MonoBehaviour {
    [SerializeField] List<GameObject> dotList;
    [SerializeField] List<GameObject> selectObj;
    // Use this for initialization
    void Start ()
    {
        Init();
    }

    public void SetSelectPage(int index)
    {
        // SetSelectPage can run before Start, so an empty list triggers the lookup here first.
        if (selectObj.Count == 0)
        {
            Init();
        }
        for (int a = 0; a < dotList.Count; a++)
        {
            selectObj[a].SetActive(false);
        }
        selectObj[index].SetActive(true);
    }

    void Init()
    {
        for (int a = 0; a < dotList.Count; a++)
        {
            selectObj.Add(dotList[a].transform.Find("select").gameObject);
        }
    }
}
