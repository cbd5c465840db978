using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// First-time guides: each shows once, kept in PlayerPrefs. The bounce guide's tap bounces the
/// ball, the steering guide's holds steer it (at the first-use speed while the guide is open), the
/// cannon guide's button fires the cannon, and the buy guides open the fill panel with its free
/// button, which refills and closes it.
/// </summary>
public class GuideController : MonoBehaviour
{
    private static GuideController instance;

    [SerializeField]
    private GameObject bounceGuidePanel;
    [SerializeField]
    private Button bounceGuideButton;
    [SerializeField]
    private GameObject reviseGuidePanel;
    [SerializeField]
    private Transform reviseGuideHint;
    [SerializeField]
    private LongPressEventTrigger reviseGuideLeft;
    [SerializeField]
    private LongPressEventTrigger reviseGuideRight;
    [SerializeField]
    private GameObject cannonGuidePanel;
    [SerializeField]
    private Button cannonGuideButton;
    [SerializeField]
    private Button freeFillButton;

    private string useCannonCountKey = "Guide_useCannonCount";
    private string reviseGuideKey = "Guide_revise";
    private string bounceGuideKey = "Guide_bounce";
    private string freeRegretKey = "Guide_freeBuyRegret";
    private string freeReviseKey = "Guide_freeBuyRevise";

    private Action cannonFire;
    private bool reviseGuideUsed;
    private FillType freeFillType;

    public static GuideController Get()
    {
        return instance;
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        bounceGuideButton.onClick.AddListener(OnBounceGuideTap);
        cannonGuideButton.onClick.AddListener(OnCannonGuideFire);
        freeFillButton.onClick.AddListener(OnFreeFill);
        reviseGuideLeft.onLongPress = () => { UseReviseGuide("GuideLeftUseRevise"); };
        reviseGuideRight.onLongPress = () => { UseReviseGuide("GuideRightUseRevise"); };
    }

    public int useCannonCount
    {
        get { return PlayerPrefs.GetInt(useCannonCountKey, 0); }
        set { PlayerPrefs.SetInt(useCannonCountKey, value); }
    }

    /// <summary>
    /// True until the steering guide has been done.
    /// </summary>
    public bool isFirstRevise
    {
        get { return PlayerPrefs.GetInt(reviseGuideKey, 0) == 0; }
    }

    /// <summary>
    /// True while the steering guide is open: its steering runs at the first-use speed.
    /// </summary>
    public bool firstUseRevise
    {
        get { return reviseGuidePanel.activeSelf; }
    }

    /// <summary>
    /// True until the bounce guide has been shown.
    /// </summary>
    public bool IsFirstBounced
    {
        get { return PlayerPrefs.GetInt(bounceGuideKey, 0) == 0; }
    }

    public bool CanFreeBuyRegret
    {
        get { return PlayerPrefs.GetInt(freeRegretKey, 1) == 1; }
        set { PlayerPrefs.SetInt(freeRegretKey, value ? 1 : 0); }
    }

    public bool CanFreeBuyRevise
    {
        get { return PlayerPrefs.GetInt(freeReviseKey, 1) == 1; }
        set { PlayerPrefs.SetInt(freeReviseKey, value ? 1 : 0); }
    }

    public void ShowFirstBounceGuidePanel()
    {
        if (!IsFirstBounced)
        {
            return;
        }
        PlayerPrefs.SetInt(bounceGuideKey, 1);
        bounceGuidePanel.SetActive(true);
    }

    void OnBounceGuideTap()
    {
        bounceGuidePanel.SetActive(false);
        NotificationCenter.DefaultCenter.PostNotification(this, "Click2BallBounce");
    }

    /// <summary>
    /// Points the hint at the ball's place on screen.
    /// </summary>
    public void ShowFirstRevisePanel(Vector3 pos)
    {
        if (!isFirstRevise || reviseGuidePanel.activeSelf)
        {
            return;
        }
        reviseGuideUsed = false;
        reviseGuidePanel.SetActive(true);
        Vector3 screenPos = Camera.main.WorldToScreenPoint(pos) - new Vector3(Screen.width / 2, Screen.height / 2, 0);
        reviseGuideHint.localPosition = new Vector3(screenPos.x, screenPos.y, 0);
    }

    void UseReviseGuide(string notification)
    {
        reviseGuideUsed = true;
        NotificationCenter.DefaultCenter.PostNotification(this, notification);
    }

    /// <summary>
    /// The steering guide is done once a hold on it is let go.
    /// </summary>
    void Update()
    {
        if (reviseGuidePanel.activeSelf && reviseGuideUsed && !reviseGuideLeft.isPressed && !reviseGuideRight.isPressed)
        {
            PlayerPrefs.SetInt(reviseGuideKey, 1);
            reviseGuidePanel.SetActive(false);
        }
    }

    public void ShowFirstUseCannonPanel(Action fire)
    {
        cannonFire = fire;
        cannonGuidePanel.SetActive(true);
    }

    void OnCannonGuideFire()
    {
        cannonGuidePanel.SetActive(false);
        if (cannonFire != null)
        {
            cannonFire();
            cannonFire = null;
        }
    }

    public void ShowBuyRegretGuidePanel()
    {
        freeFillType = FillType.resetCount;
        NotificationCenter.DefaultCenter.PostNotification(this, "GuideOpenFillRegretPanel");
    }

    public void ShowBuyReviseGuidePanel()
    {
        freeFillType = FillType.reviseEnergy;
        NotificationCenter.DefaultCenter.PostNotification(this, "GuideOpenFillRevisePanel");
    }

    void OnFreeFill()
    {
        NotificationCenter.DefaultCenter.PostNotification(this, freeFillType == FillType.resetCount ? "FillRegretCount" : "FillReviseEnergy");
        NotificationCenter.DefaultCenter.PostNotification(this, "CloseFillPanel");
    }
}
