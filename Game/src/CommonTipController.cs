/*
 * Drives one shared message box. ShowTip fills the text, stores the OK callback and shows or hides
 * the cancel button. OK and cancel both hide the box through Close, but only OK runs the callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message box: the text, an OK button that runs the callback, and a cancel button when asked.
/// </summary>
public class CommonTipController : MonoBehaviour
{
    private static CommonTipController instance;

    [SerializeField]
    private GameObject panel;
    [SerializeField]
    private Text tipText;
    [SerializeField]
    private Button okBtn;
    [SerializeField]
    private Button cancelBtn;
    private Action okCallback;

    public static CommonTipController Get()
    {
        return instance;
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        okBtn.onClick.AddListener(OnBtnClick_Ok);
        cancelBtn.onClick.AddListener(Close);
    }

    public void ShowTip(string text, bool showCancel, Action onOk)
    {
        tipText.text = text;
        // A new tip replaces any callback still pending from an earlier one.
        okCallback = onOk;
        cancelBtn.gameObject.SetActive(showCancel);
        panel.SetActive(true);
    }

    void OnBtnClick_Ok()
    {
        // Close clears okCallback, so it is copied first. Running it after Close lets the callback
        // open a new tip that is not then hidden.
        Action callback = okCallback;
        Close();
        if (callback != null)
        {
            callback();
        }
    }

    void Close()
    {
        okCallback = null;
        panel.SetActive(false);
    }
}
