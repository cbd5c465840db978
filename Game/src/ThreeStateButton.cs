/*
 * Wraps a tab-like button that has a selected image and a red-point marker. SetChoosed shows the
 * selected image and disables the red-point Image while the button is selected. SetResPoint and
 * SetLight toggle the red point's GameObject instead. The list overloads apply these calls to
 * every non-null entry.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ThreeStateButton : MonoBehaviour
{
    public Button _button;
    public Image redPoint;
    public GameObject selectedObj;

    //状态
    public bool choosed;
    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset. This version expects
    /// child objects named "RedPoint" and "SelectedImage".
    /// </summary>
    public void Reset()
    {
        _button = GetComponent<Button>();

        redPoint = transform.FindChild("RedPoint").GetComponent<Image>();
        selectedObj = transform.FindChild("SelectedImage").gameObject;
    }

    [ContextMenu("SetChoosed")]
    public void SetChoosed(bool setChoosed = true)
    {
        selectedObj.SetActive(setChoosed);

        // A missing red point is tolerated here, but SetLight reads redPoint without this check,
        // so SetLight needs one assigned.
        if (redPoint)
        {
            // This changes only the Image component. SetResPoint and SetLight change the
            // GameObject, so the dot shows only when both are on.
            redPoint.enabled = !setChoosed;
        }

        choosed = setChoosed;
    }
    public void SetResPoint(bool setEnable)
    {
        if (redPoint)
        {
            redPoint.gameObject.SetActive(setEnable);
        }
    }

    public void SetLight(bool isLight = true)
    {
        if (isLight)
        {
            // SetActive is called only when the state actually differs.
            if (!redPoint.gameObject.activeSelf)
            {
                redPoint.gameObject.SetActive(isLight);
            }
        }
        else
        {
            if (redPoint.gameObject.activeSelf)
            {
                redPoint.gameObject.SetActive(isLight);
            }
        }
    }

    public static void SetChoosed(List<ThreeStateButton> list, bool setChoosed = true)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                list[i].SetChoosed(setChoosed);
            }
        }
    }

    /// <summary>
    /// Unlike the static SetChoosed overload, this one and the SetLight list overload must be
    /// called on an instance, though they act only on the list.
    /// </summary>
    public void SetResPoint(List<ThreeStateButton> list, bool setEnable)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                list[i].SetResPoint(setEnable);
            }
        }
    }

    public void SetLight(List<ThreeStateButton> list, bool isLight = true)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null)
            {
                list[i].SetLight(isLight);
            }
        }
    }
}
