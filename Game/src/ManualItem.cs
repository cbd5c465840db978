/*
 * Holds an entry's icon and two choice markers; Init clears the sprite and hides both markers so
 * the entry starts blank.
 */
using UnityEngine;
using UnityEngine.UI;


public class ManualItem : MonoBehaviour
{

    [SerializeField]
    private Image icon;
    [SerializeField]
    private Image lockedChoose;
    [SerializeField]
    private Image unlockChoose;

    public void Init()
    {
        icon.sprite = null;
        lockedChoose.gameObject.SetActive(false);
        unlockChoose.gameObject.SetActive(false);
    }

    public void RefreshChooseStatus(bool show)
    {
    }
}
