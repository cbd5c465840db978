using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tells that no ad could be had; its button closes it.
/// </summary>
public class NoWlanPanelController : ViewPanel
{
    [SerializeField]
    private Button closeBtn;

    public override void Init()
    {
        closeBtn.onClick.AddListener(Hide);
    }
}
