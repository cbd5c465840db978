/*
 * Shows the gold cannon shortcut button only once the cannon guide count is above two and the gold
 * cannon is still locked; tapping it opens the buy panel. The ShowCannonoBuyPanel notification
 * opens the panel and forces the button visible regardless of those conditions.
 */
using UnityEngine;
using UnityEngine.UI;
public class CannonButton : MonoBehaviour {

    [SerializeField]
    private Button cannonButton;

    [SerializeField]
    private GameObject cannonBuyPanel;

    // Use this for initialization
    void Start () {
        NotificationCenter.DefaultCenter.AddObserver(this, "ShowCannonoBuyPanel");
        cannonButton.onClick.AddListener(ShowBuyPanel);
        // Example: a useCannonCount of 3 passes this check, while 2 does not.
        bool guideCannonFinished = GuideController.Get().useCannonCount > 2;
        cannonButton.gameObject.SetActive(!Main.Sington().HasUnlockedGoldCannon() && guideCannonFinished);
    }

    void ShowBuyPanel()
    {
        cannonBuyPanel.SetActive(true);
    }

    [ContextMenu("ShowCannonoBuyPanel")]
    void ShowCannonoBuyPanel()
    {
        ShowBuyPanel();
        cannonButton.gameObject.SetActive(true);
    }
}
