/*
 * Fills one bat slot in a selection panel from the bat and target data at an index. It shows the
 * bat's icon, a locked overlay, the distance needed to earn the bat, and a choose button that is
 * enabled only when the bat is unlocked. Choosing the bat, or unlocking it with SetUnlock, stores
 * its key as the current bat and asks the role controller to apply it.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;

public class BatPanelItem : MonoBehaviour
{

    [SerializeField]
    private Image icon;
    [SerializeField]
    private Image noGetImage;
    [SerializeField]
    private Text reachTargetGetBatText;
    [SerializeField]
    private Button chooseBtn;
    [SerializeField]
    private GDEBatData bat;

    public void Init(int index)
    {
        bat = Main.Sington().GetBatData(index);
        var iconPath = bat.unLockItem.firstPurchaseIcon;
        this.icon.sprite = Resources.Load<Sprite>(iconPath);
        this.noGetImage.gameObject.SetActive(!bat.isunlcok);
        this.reachTargetGetBatText.text = Main.Sington().GetTargetData(index).targetDistance.ToString();
        this.chooseBtn.interactable = bat.isunlcok;
        // Removing the listeners first stops repeated Init calls from stacking duplicate click
        // handlers.
        chooseBtn.onClick.RemoveAllListeners();
        chooseBtn.onClick.AddListener(() =>
        {
            SetCurrentBat();
        });
    }

    public void SetUnlock()
    {
        bat.isunlcok = true;
        this.noGetImage.gameObject.SetActive(!bat.isunlcok);
        this.chooseBtn.interactable = bat.isunlcok;
        SetCurrentBat();
    }

    void SetCurrentBat()
    {
        Main.Sington().NowBat = bat.Key;
        RoleController.Get().SetCurrentBat();
    }
}
