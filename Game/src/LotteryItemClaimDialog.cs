/*
 * Fills and shows a prize dialog through the static ShowClaimDialog, which takes the dialog to
 * use. The claim button hides the dialog and runs the stored callback once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a won prize; its claim button closes it and runs the claim callback.
/// </summary>
public class LotteryItemClaimDialog : MonoBehaviour
{
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text infoText;
    [SerializeField]
    private Button claimBtn;
    private Action onClaim;

    void Awake()
    {
        claimBtn.onClick.AddListener(OnBtnClick_Claim);
    }

    /// <summary>
    /// Because it is static and takes the dialog, a caller needs no instance of its own. A new call
    /// replaces any unclaimed callback.
    /// </summary>
    public static void ShowClaimDialog(LotteryItemClaimDialog dialog, Sprite sprite, string text, Action onClaim)
    {
        dialog.icon.sprite = sprite;
        dialog.infoText.text = text;
        dialog.onClaim = onClaim;
        dialog.gameObject.SetActive(true);
    }

    void OnBtnClick_Claim()
    {
        gameObject.SetActive(false);
        // The callback is copied and cleared before it runs, so one show yields at most one claim.
        Action callback = onClaim;
        onClaim = null;
        if (callback != null)
        {
            callback();
        }
    }
}
