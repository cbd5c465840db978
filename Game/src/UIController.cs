/*
 * Drives the game's main screen: it wires toggles, buttons and long-press triggers to panel
 * controllers, swaps between the menu layout and the in-play layout, and turns a finished throw
 * into markers, rewards, new targets and ad checks. Start runs setup in a fixed order: panels are
 * initialised, the UI is filled from Main's user data, notification observers are registered,
 * panel callbacks are assigned, and UI events are hooked. Persistent game state lives in
 * Main.Sington() and its user data, while this class keeps its own view state in hasStartGame,
 * hasOpen and currentMenuId. Other code reaches it through Get(), the public actions and calls
 * such as ShowResult and RefreshFlyDistance.
 */
using UnityEngine;
using UnityEngine.UI;
using eeGames.Widget;
using PromotSystem;
using System;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;

public class UIController: MonoBehaviour
{
	/// <summary>
	/// Set only by the first Awake; later instances leave it unchanged, so Get returns that first
	/// one, or null before any Awake has run.
	/// </summary>
	private static UIController instance;

	[SerializeField]
	private Toggle[] menuToggle;
	[SerializeField]
	private ViewPanel[] viewpanel;
	[SerializeField]
	private StorePanelController storepanel;
	[SerializeField]
	private RaisePanelController raisepanel;
	[SerializeField]
	private ManualController manualpanel;
	[SerializeField]
	private TaskPanelController taskpanel;
	[SerializeField]
	private ModeSelectPanelController modepanel;
	[SerializeField]
	private CoinPanelController coinpanel;
	[SerializeField]
	private FillController fillpanel;
	[SerializeField]
	private InfoPanelController infopanel;
	[SerializeField]
	private CannonPanelController cannonpanel;
	[SerializeField]
	private CannonBuyPanelController cannonbuypanel;
	[SerializeField]
	private FirstPurchasePanelController firstpurchasepanel;
	[SerializeField]
	private NoWlanPanelController nowalnpanel;
	[SerializeField]
	private RemoveAdsController removeadspanel;
	[SerializeField]
	private ClaimPanelController claimpanel;

	//playBtn
	[SerializeField]
	private Button playGameBtn;
	[SerializeField]
	private LongPressEventTrigger leftReviseBtn;
	[SerializeField]
	private LongPressEventTrigger rightReviseBtn;
	[SerializeField]
	private Image reviseEnergySlider;
	[SerializeField]
	private Transform reviseTrans;
	[SerializeField]
	private Text userGoldText;
	[SerializeField]
	private Text userGoldText2;

	//playingBtn
	[SerializeField]
	private GameObject infoBtnObj;

	[SerializeField]
	private Text flyDisText;
	[SerializeField]
	private Image flySlider;
	[SerializeField]
	private Text currentTipText;
	[SerializeField]
	private Transform flySignTrans;
	[SerializeField]
	private Text targetStartText;
	[SerializeField]
	private Text targetEndText;

	[SerializeField]
	private Transform userRecordTrans;
	[SerializeField]
	private Text userRecordText;

	[SerializeField]
	private Button regretBtn;
	[SerializeField]
	private GameObject addRegretBtn;
	[SerializeField]
	private Text regretText;
	[SerializeField]
	private GameObject regretTipObj;
	[SerializeField]
	private GameObject reviseTipObj;
	[SerializeField]
	private GameObject addRegretIcon;
	[SerializeField]
	private Button addEnergyBtn;

	[SerializeField]
	private TargetSignController signcontroller;

	[SerializeField]
	private Text currentDistanceText;

	[SerializeField]
	private Toggle musicToggle;

	[SerializeField]
	private Button showTaskBtn;
	[SerializeField]
	private Image regretBtnIcon;
	[SerializeField]
	private Image reviseBtnIcon;

	[SerializeField]
	private Transform bottomMenuTrans;
	[SerializeField]
	private Transform leftTrans;
	[SerializeField]
	private Transform rightTrans;
	[SerializeField]
	private Transform RemoveAdsTrans;

	//mark
	[SerializeField]
	private GameObject raiseMarkObj;
	[SerializeField]
	private GameObject manualMarkObj;

    [SerializeField]
    private UiAnimation playBallAni;

	[SerializeField]
	private Transform tipOldDistanceTransform;

	/// <summary>
	/// Index shared by menuToggle and viewpanel for the last selected menu; starts at 0.
	/// </summary>
	private int currentMenuId;
	/// <summary>
	/// Local x span that the fly sign and record marker cover from 0 m to the target;
	/// InitSliderLength replaces the 420 default in Start.
	/// </summary>
	private float maxMoveDistance = 420;

	/// <summary>
	/// Local position that stands for 0 m; both markers move only along x from here and keep this
	/// y.
	/// </summary>
	private Vector3 flyStartPosition = new Vector3(-210, 14,0);

	public System.Action playGameAction;
	public System.Action resetGameAction;
	public System.Action<int> reviseBallAction;

	private float switchUITime = 0.5f;

    /// <summary>
    /// True from CloseUI until OpenUI; it changes what the task, regret and energy buttons do.
    /// </summary>
    private bool hasStartGame = false;

	private float delayShowResult = 2;

	[SerializeField]
	private Color color = Color.yellow;
	[SerializeField]
	private float flickerTime = 1;

	private float panelMoveTime = 0.3f;

	/// <summary>
	/// True while the task panel is pulled down; it flips only after a tween completes, so it can
	/// lag behind a tween that is still running.
	/// </summary>
	private bool hasOpen = false;

	private string currentPastGameNumber = "currentPastGameNumber";
	/// <summary>
	/// Finished-game count at which interstitial ads become allowed; the stored counter stops
	/// rising at this value.
	/// </summary>
	private int pastGameNumber2ShowAds = 4;

	/// <summary>
	/// Per-session game count, passed to the rating handler as the level id.
	/// </summary>
	private int playGameCount = 0;

	[SerializeField]
	private float markMoveTime = 0.4f;
	[SerializeField]
	private float markAniTime = 0.2f;

	/// <summary>
	/// -1 means no unlock is pending; otherwise it holds the NowTarget value recorded at the last
	/// target reward, consumed by ShowJustUnlockBat.
	/// </summary>
	private int newUnlockBat = -1;

    // Use this for initialization
    void Awake()
    {
        if (instance == null)
            instance = this;
    }

	public static UIController Get()
	{
		return instance;
	}

    /// <summary>
    /// Panels are initialised first because InitUI already calls into them, for example the raise
    /// and coin panels.
    /// </summary>
    void Start () {

		InitPanel();
		InitUI();
		InitNotification();
		InitUIAction();
		InitUIEvent();

        ResetRatemePlayerPrefs();
    }

    private void ResetRatemePlayerPrefs()
    {
        RatemeLevelHandler.GetInstance().ResetPlayerPrefs();
    }

	private void InitNotification()
	{
		// Each name registered here matches a private method of this class.
		NotificationCenter.DefaultCenter.AddObserver(this, "FillRegretCount");
		NotificationCenter.DefaultCenter.AddObserver(this, "FillReviseEnergy");
		NotificationCenter.DefaultCenter.AddObserver(this, "OpenFirstPurchasePanel");
		NotificationCenter.DefaultCenter.AddObserver(this, "ShowNoWlanPanel");
        NotificationCenter.DefaultCenter.AddObserver(this, "RefreshItemPanel");
        NotificationCenter.DefaultCenter.AddObserver(this, "CheckDeath2Restart");
		NotificationCenter.DefaultCenter.AddObserver(this, "GuideLeftUseRevise");
		NotificationCenter.DefaultCenter.AddObserver(this, "GuideRightUseRevise");
		NotificationCenter.DefaultCenter.AddObserver(this, "GuideOpenFillRevisePanel");
		NotificationCenter.DefaultCenter.AddObserver(this, "GuideOpenFillRegretPanel");
		NotificationCenter.DefaultCenter.AddObserver(this, "CloseFillPanel");
	}

	public void OpenSpinPanel()
	{
		// The toggle's listener opens the panel once the menu events are set; before that, it is
		// selected here.
		menuToggle[2].isOn = true;
		// Setting isOn to a value it already has raises no change event, so when toggle 2 was
		// already on, its hidden panel is opened directly.
		if (!viewpanel[2].gameObject.activeSelf)
			SelectMenu(2, true);
	}

    private void GuideOpenFillRevisePanel()
	{
        fillpanel.ShowFillTip(FillType.reviseEnergy, null, true);
	}

	private void GuideOpenFillRegretPanel()
	{
        fillpanel.ShowFillTip(FillType.resetCount, null, true);
	}

	private void CloseFillPanel()
	{
        fillpanel.Hide();
	}

	private void ShowNoWlanPanel()
	{
        nowalnpanel.Show();
	}

	private void OpenFirstPurchasePanel()
	{
        firstpurchasepanel.Show();
	}

	#region UI
	private void InitUI()
	{
		RefreshUserGold();
		RefreshTarget();
		RefreshUserRecord();
		RefreshRegretBtn();

		OpenUI();

		CheckOnhookReward();

		RefreshRaiseMark();

		RefreshManualMark();

		InitSliderLength();

		InitMusicToggle();
	}

	private void InitMusicToggle()
	{
		bool open = SoundManager.Get().hasOpenMusic();
		musicToggle.isOn = open;
	}

	/// <summary>
	/// Example: start text at x -250 and end text at 250, each 80 wide, give 500 - 160 / 2 = 420.
	/// </summary>
	private void InitSliderLength()
	{
		var startDistance = Mathf.Abs(targetStartText.transform.localPosition.x) +
							Mathf.Abs(targetEndText.transform.localPosition.x);
		var startTextLength = targetStartText.GetComponent<RectTransform>().sizeDelta.x +
							  targetEndText.GetComponent<RectTransform>().sizeDelta.x;
		maxMoveDistance = startDistance - startTextLength / 2;
	}

	private void InitPanel()
	{
		storepanel.Init();
		raisepanel.Init();
		manualpanel.Init();
		taskpanel.Init();
		modepanel.Init();
        fillpanel.Init();
		coinpanel.Init();
		cannonpanel.Init();
		cannonbuypanel.Init();
		firstpurchasepanel.Init();
		nowalnpanel.Init();
		removeadspanel.Init();
		infopanel.Init();
		claimpanel.Init();
	}

    /// <summary>
    /// Answers with the manual panel's active state only.
    /// </summary>
    public bool NeedOpenFirstPurchaseReward()
	{
		return manualpanel.gameObject.activeSelf;
	}

	/// <summary>
	/// Shows ∞ when regrets are unlimited; the add button appears only when they are limited and
	/// below the maximum.
	/// </summary>
	private void RefreshRegretBtn()
	{
		string txt = Main.Sington().GetUserData().unlimitedRegret ? "∞" : Main.Sington().GetUserData().regretCount.ToString();
		regretText.text = string.Format("{0}", txt);

		addRegretBtn.SetActive(!Main.Sington().GetUserData().unlimitedRegret &&
							   Main.Sington().GetUserData().regretCount != Main.Sington().GetUserData().regretMaxCount);
	}

	/// <summary>
	/// Shows the empty-count tips and, on the first empty state, the matching guide panel; the
	/// guide flag is cleared before showing it, so it appears once.
	/// </summary>
	private void FlickerImage()
	{
		if (Main.Sington().GetUserData().regretCount <= 0)
		{
			regretTipObj.SetActive(true);
			if (GuideController.Get().CanFreeBuyRegret)
			{
				GuideController.Get().CanFreeBuyRegret = false;
				GuideController.Get().ShowBuyRegretGuidePanel();
			}
		}
		else
		{
			regretTipObj.SetActive(false);
		}

		if (Main.Sington().GetUserData().ReviseEnergy <= 0)
		{
			reviseTipObj.SetActive(true);
			if (GuideController.Get().CanFreeBuyRevise)
			{
				GuideController.Get().CanFreeBuyRevise = false;
				GuideController.Get().ShowBuyReviseGuidePanel();
			}
		}
		else {
			reviseTipObj.SetActive(false);
		}

		//增加复苏刷新按钮，解决首次出现刷新按钮闪烁问题
		if (reviseTipObj.activeSelf && !addEnergyBtn.gameObject.activeSelf)
		{
			addEnergyBtn.gameObject.SetActive(reviseTipObj.activeSelf);
		}
    }

    private void FillRegretCount()
	{
		// Observer target: refills regrets to the maximum and redraws the button and tips.
		Main.Sington().GetUserData().regretCount = Main.Sington().GetUserData().regretMaxCount;
		RefreshRegretBtn();
		FlickerImage();
	}

	private void FillReviseEnergy()
	{
		Main.Sington().GetUserData().ReviseEnergy = Main.Sington().GetUserData().ReviseMaxEnergy;
        ShowReviseEnergy();
        FlickerImage();
    }

	private void InitUIAction()
	{
		modepanel.changeModeAction = RefreshMode;
		raisepanel.costGoldAction = RefreshUserGold;
		// The coin panel's callback ends the round through Reset with the gold it reports.
		coinpanel.refreshGoldAction = Reset;
	}

	private void InitUIEvent()
	{
		InitMenuEvent();
        playGameBtn.onClick.AddListener(PlayGame);

		// Long presses map to side 0 for left and 1 for right; the guide observers below send the
		// same ids.
		leftReviseBtn.onLongPress = () =>
		{
			ReviseBall(0);
		};

		rightReviseBtn.onLongPress = () =>
		{
			ReviseBall(1);
		};

		regretBtn.onClick.AddListener(OnBtnClick_Regret);
		addEnergyBtn.onClick.AddListener(OnBtnClick_FillEnergy);

		musicToggle.onValueChanged.AddListener(SwitchMusic);
		showTaskBtn.onClick.AddListener(OnBtnClick_ShowTask);
	}

	/// <summary>
	/// During play it only closes the panel, to y 72, and clears hasOpen. In the menu it disables
	/// the button until the tween ends, so repeated clicks cannot stack tweens, and then moves the
	/// panel down to -265 or back up to 72 according to hasOpen.
	/// </summary>
	private void OnBtnClick_ShowTask()
	{
		if (hasStartGame)
		{
			taskpanel.transform.DOLocalMoveY(72, panelMoveTime).OnComplete(() =>
			{
				hasOpen = false;
				showTaskBtn.transform.DOLocalMoveY(0, panelMoveTime);
			});
		}
		else {

			showTaskBtn.interactable = false;

			if (!hasOpen)
			{
				taskpanel.RefreshTaskPanelSelect();

				taskpanel.transform.DOLocalMoveY(-265, panelMoveTime).OnComplete(() =>
				   {
					   ResetTaskBtnStatus();
				   });

			}
			else {

				taskpanel.transform.DOLocalMoveY(72, panelMoveTime).OnComplete(() =>
				  {
					  ResetTaskBtnStatus();
				  });
			}
		}
	}

	public void RefreshItemPanel()
    {
        manualpanel.RefreshManual();
        taskpanel.RefreshTaskPanel();
        storepanel.RefreshStorePanel();
		firstpurchasepanel.RefreshFirstPurchasePanel();
    }

	private void ResetTaskBtnStatus()
	{
		showTaskBtn.interactable = true;
		hasOpen = !hasOpen;
	}

	/// <summary>
	/// The toggle's value is forwarded unchanged.
	/// </summary>
	private void SwitchMusic(bool close)
	{
		SoundManager.Get().SwitchSound(close);
	}

	private void SwitchDevelopPanel()
	{
		infopanel.gameObject.SetActive(true);
	}

	/// <summary>
	/// During play the fill tip opens only when energy is empty. In the menu it opens when energy
	/// is limited and not full.
	/// </summary>
	private void OnBtnClick_FillEnergy()
	{
        Debug.Log("OnBtnClick_FillEnergy : ->  unlimitedRevise:" + Main.Sington().GetUserData().unlimitedRevise + " ->  ReviseEnergy:" + Main.Sington().GetUserData().ReviseEnergy + " -> ReviseMaxEnergy  " + Main.Sington().GetUserData().ReviseMaxEnergy + " --> Time " + Time.time);

		if (hasStartGame)
		{
			if (Main.Sington().GetUserData().ReviseEnergy <= 0)
			{
                fillpanel.ShowFillTip(FillType.reviseEnergy, () =>
				{

				});
			}
		}
		else
		{
			if (!Main.Sington().GetUserData().unlimitedRevise &&
				Main.Sington().GetUserData().ReviseEnergy != Main.Sington().GetUserData().ReviseMaxEnergy)
			{
                fillpanel.ShowFillTip(FillType.reviseEnergy);
			}
        }
	}

    private void CheckDeath2Restart()
    {
        ResetGame();
    }

	/// <summary>
	/// During play, a remaining regret is spent (kept when unlimited) and the round is reset, while
	/// zero opens the fill tip. In the menu the fill tip opens unless regrets are unlimited or
	/// full.
	/// </summary>
	private void OnBtnClick_Regret()
	{
		if (hasStartGame)
		{
			if (Main.Sington().GetUserData().regretCount <= 0)
			{
                fillpanel.ShowFillTip(FillType.resetCount, () =>
				{
				});
			}
			else
			{
				if (!Main.Sington().GetUserData().unlimitedRegret)
				{
					Main.Sington().GetUserData().regretCount--;
				}

				RefreshRegretBtn();
				ResetGame();
			}
		}
		else
		{
			if (!Main.Sington().GetUserData().unlimitedRegret &&
				Main.Sington().GetUserData().regretCount != Main.Sington().GetUserData().regretMaxCount)
			{
                fillpanel.ShowFillTip(FillType.resetCount);
			}
		}
	}

	private void InitMenuEvent()
	{
		for (int i = 0; i < menuToggle.Length; i++)
		{
			// A copy per pass, so each listener keeps its own index; the shared loop variable
			// would hold menuToggle.Length by the time a listener runs.
			var menuId = i;
			menuToggle[i].onValueChanged.AddListener((value) =>
			{
				SelectMenu(menuId, value);
			});
		}
	}

	/// <summary>
	/// Runs after a mode change: turning toggle 4 off closes that menu through SelectMenu before
	/// gold, target, tip and record are redrawn for the new mode.
	/// </summary>
	private void RefreshMode()
	{
        NotificationCenter.DefaultCenter.PostNotification(this, "RefreshGround");
		menuToggle[4].isOn = false;
		RefreshUserGold();
		RefreshTarget();
		currentTipText.text = string.Format(Language.tipTipLevel, Main.Sington().CurrentTargetDistance);
		RefreshUserRecord();
	}

    public void PlayImpactAni()
    {
        playBallAni.StartPlay();
    }

	private void RefreshRaiseMark()
	{
		var show = raisepanel.hasAdsToLevelUp();
		raiseMarkObj.SetActive(show);
	}

	private void RefreshManualMark(bool show= false)
	{
		manualMarkObj.SetActive(show);
	}

    /// <summary>
    /// Converts the world height of the best distance to screen coordinates measured from the
    /// screen centre and keeps only y for the marker.
    /// </summary>
    public void ShowOldSign()
    {
        var maxTarget = Main.Sington().MaxDistance;
        Vector3 signPosition = new Vector3(0, maxTarget, 0);
        tipOldDistanceTransform.gameObject.SetActive(true);

        var screenPos = Camera.main.WorldToScreenPoint(signPosition) - new Vector3(Screen.width / 2, Screen.height / 2, 0);
        tipOldDistanceTransform.localPosition = new Vector3(0, screenPos.y, 0);
    }

    /// <summary>
    /// The action runs on every click, but the layout switches only on the first click of a round.
    /// </summary>
    private void PlayGame()
	{
        if (playGameAction != null)
        {
            playGameAction();
        }

		if (!hasStartGame)
		{
			CloseUI();
		}
	}

	private void CloseUI()
	{
		// Set before OnBtnClick_ShowTask so that call takes its in-play branch and closes the task
		// panel.
		hasStartGame = true;
		infoBtnObj.SetActive(false);
		OnBtnClick_ShowTask();

        ShowReviseEnergy(false);
		addRegretIcon.SetActive(false);
		addEnergyBtn.gameObject.SetActive(false);

		for (int i = 0; i < menuToggle.Length; i++)
		{
			// Turning each toggle off closes its open menu through the SelectMenu listener.
			menuToggle[i].isOn = false;
		}

		bottomMenuTrans.DOLocalMoveY(-75, switchUITime);
		leftTrans.DOLocalMoveX(100, switchUITime);
		rightTrans.DOLocalMoveX(-100, switchUITime);
		RemoveAdsTrans.localPosition = new Vector3(0, 400, 0);

		FlickerImage();
	}

	private void OpenUI()
	{
		// Cleared first, because ShowReviseEnergy below shows the energy bar only outside play.
		hasStartGame = false;
		infoBtnObj.SetActive(true);
		showTaskBtn.transform.DOLocalMoveY(-34.5f, panelMoveTime);
		addEnergyBtn.gameObject.SetActive(true);

		addRegretIcon.SetActive(true);
		
		signcontroller.HideSign();

        ShowReviseEnergy();
		flySlider.fillAmount = 0;
		flyDisText.text = "0m";
		ResetFlySign();
		currentTipText.text = string.Format(Language.tipTipLevel, Main.Sington().CurrentTargetDistance);

		bottomMenuTrans.DOLocalMoveY(0, switchUITime);
		leftTrans.DOLocalMoveX(189, switchUITime);
		rightTrans.DOLocalMoveX(-189, switchUITime);
		RemoveAdsTrans.localPosition = new Vector3(0, 0, 0);

		FlickerImage();
	}

	/// <summary>
	/// resetGameAction always runs; the menu layout is restored only when a round was in progress.
	/// </summary>
	private void ResetGame()
    {
        if (resetGameAction != null)
            resetGameAction();

		if (hasStartGame)
		{
			OpenUI();
		}
	}

	private void RefreshTarget()
	{
		targetStartText.text = string.Format("{0}m", 0);
		targetEndText.text = string.Format("{0}m", Main.Sington().CurrentTargetDistance);
	}

	private void ReviseBall(int pressId)
	{
		if (reviseBallAction != null)
			reviseBallAction(pressId);
	}

	private void GuideLeftUseRevise()
	{
		if (reviseBallAction != null)
			reviseBallAction(0);
	}

	private void GuideRightUseRevise()
	{
		if (reviseBallAction != null)
			reviseBallAction(1);
	}

	/// <summary>
	/// Runs callback once after delayTime seconds; it is started as a coroutine on this component.
	/// </summary>
	private IEnumerator IE_DelayCall(float delayTime, Action callback)
    {
        yield return new WaitForSeconds(delayTime);
        callback();
    }
    #endregion

    public void ShowCannon(Vector3 ballPos, Action yesCallback, Action noCallback)
    {
		// The ad route counts as ready when a reward ad is loaded or the gold cannon is unlocked;
		// the coin route needs at least 5000. With neither, noCallback runs at once and no panel
		// opens.
		var adReady = SDKManager.Instance().IsRewardAdReady() || Main.Sington().HasUnlockedGoldCannon();
		bool coinCanCannon = Main.Sington().ChangeMoney >= 5000;
		if (!adReady && !coinCanCannon)
		{
			noCallback();
			return;
		}

		cannonpanel.ShowCannonPanel(adReady, ballPos, yesCallback, noCallback);
    }

    /// <summary>
    /// The text truncates the distance, and only the marker's ratio is capped. Example: target 100
    /// and value 150 give a ratio of 1.5, capped to 1, so with a span of 420 the sign sits at x
    /// -210 + 420 = 210.
    /// </summary>
    public void RefreshFlyDistance(float value =0)
    {
        int dis = (int) value;
        flyDisText.text = string.Format("{0}m", dis);

        var persent = value / Main.Sington().CurrentTargetDistance;
        flySlider.fillAmount = persent;
        if (persent >= 1)
        {
            persent = 1;
        }
		float moveDistance = (maxMoveDistance) * persent;
        flySignTrans.localPosition = new Vector3(flyStartPosition.x + moveDistance, flyStartPosition.y, 0);
    }

	private void ResetFlySign()
	{
		flySignTrans.localPosition = flyStartPosition;
	}

    /// <summary>
    /// Counts games this session and hands the count as a string, "1", "2" and so on, to the rating
    /// handler.
    /// </summary>
    private void ShowRatemePanel()
    {
        playGameCount++;
        RatemeLevelHandler.GetInstance().CompleteLevel(playGameCount.ToString(), () => {
            UITween.ShowTween("RateOver");
        });
    }

	private bool Check()
	{
		int currentTime = PlayerPrefs.GetInt(currentPastGameNumber,0);
		return currentTime >= pastGameNumber2ShowAds;
	}

	/// <summary>
	/// Check runs before this in IE_ShowResult, so counts go 0 to 4 over the first four finished
	/// games and ads are first allowed on the fifth, across sessions.
	/// </summary>
	private void SetNumber2ShowAds()
	{
		int currentTime = PlayerPrefs.GetInt(currentPastGameNumber, 0);
		if (currentTime >= pastGameNumber2ShowAds)
		{
			//已到顶部
			return;
		}

		currentTime++;
		PlayerPrefs.SetInt(currentPastGameNumber, currentTime);
	}

    private void ShowAds()
	{
		if (Check())
		{
			SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialAd);
		}
    }

    /// <summary>
    /// The marker appears at once; rewards, ads and target checks wait delayShowResult seconds.
    /// </summary>
    public void ShowResult(float value, Vector3 pos)
    {
        ShowReatchMarker(value, pos);
        StartCoroutine(IE_ShowResult(value));
    }

    private IEnumerator IE_ShowResult(float value)
    {
        yield return new WaitForSeconds(delayShowResult);
        ShowRatemePanel();
        ShowAds();
		ShowGetGoldPanel(value);
		CheckReachTarget(value);
		SetNumber2ShowAds();
	}

	/// <summary>
	/// coin = value × dataParam^addPower × ratio, truncated. Example: value 200, dataParam 1.1,
	/// addPower 2 and ratio 0.5 give 200 × 1.21 × 0.5 = 121.
	/// </summary>
	private void ShowGetGoldPanel(float value)
	{
		var dataParam = Main.Sington().GetUserData().addReachTargetGoldRatio;
		var ratio = Main.Sington().GetUserData().reachTargetGetGoldRatio;
		var addpower = Main.Sington().GetNowBatData().addPower;
		var batRatio = Mathf.Pow(dataParam, addpower) * ratio;
		var coin =(int)( value * batRatio);
		coinpanel.ShowGetCoinTip(coin,GetCoinType.run);
	}

	private void ShowReatchMarker(float value, Vector3 pos)
    {
        int dis = (int)value;
        Vector3 sign = Camera.main.WorldToScreenPoint(pos) - new Vector3(Screen.width / 2, Screen.height / 2, 0);
        // Compared with the best distance before CheckReachTarget raises it, so a new record is
        // flagged.
        var isBreak = dis > Main.Sington().MaxDistance;
        signcontroller.ShowSign(sign, dis,isBreak);
    }

    /// <summary>
    /// Each pass that pays a reward increments NowTarget and calls itself with the same value, so
    /// one long throw can pay several targets. Passes end when the value no longer exceeds
    /// CurrentTargetDistance or NowTarget reaches the last target index.
    /// </summary>
    private void CheckReachTarget(float value)
	{
        RefreshUserRecord(value);
       
		if (value > Main.Sington().CurrentTargetDistance)
		{
			var newTarget = Main.Sington().NowTarget;

			if (newTarget >= Main.Sington().GetTargetNumber()-1)
			{
				RefreshTarget();
			}
			else
			{
				var rewardData = Main.Sington().GetTargetData(newTarget).reward;

				// A reward starting with "bat" unlocks a bat; any other reward goes to int.Parse
				// as gold and throws if it is not a whole number.
				if (rewardData.StartsWith("bat"))
				{
                    Main.Sington().ReachTargetUnlockBat(rewardData);
				}
				else
				{
					var gold = int.Parse(rewardData);
					RefreshUserGold(gold);
				}

				RefreshManualMark(true);
                UnlockTaskReward();
				// Recorded before the increment, for the delayed unlock animation after the round.
				newUnlockBat = Main.Sington().NowTarget;
				Main.Sington().NowTarget++;
				RefreshTarget();
				CheckReachTarget(value);
			}
		}
	}

    private void UnlockTaskReward()
    {
        taskpanel.SetBatUnlock(Main.Sington().NowTarget, false);
    }

	/// <summary>
	/// Hidden when there is neither a new value nor a saved best. Otherwise the best distance rises
	/// to the truncated value if that is higher, and the marker is placed at best / target of the
	/// span without a cap. Example: best 50, target 100 and span 420 give x -210 + 210 = 0.
	/// </summary>
	private void RefreshUserRecord(float value=0)
	{
		if (value == 0 && Main.Sington().MaxDistance==0)
		{
			userRecordTrans.gameObject.SetActive(false);
			return;
		}

		var max = Main.Sington().CurrentTargetDistance;
		var dis = (int)value;

		if (dis > Main.Sington().MaxDistance)
		{
			Main.Sington().MaxDistance = dis;
		}

		userRecordText.text = string.Format("{0}m", Main.Sington().MaxDistance);

        var persent = (1f * Main.Sington().MaxDistance) / max;

        float moveDistance = persent * maxMoveDistance;
		userRecordTrans.localPosition = new Vector3(flyStartPosition.x+moveDistance, flyStartPosition.y, 0);

		userRecordTrans.gameObject.SetActive(true);
	}

	/// <summary>
	/// Called by the coin panel after a round: the unlock animation is queued, gold is applied, the
	/// layout resets and the cannon-buy guide is queued.
	/// </summary>
	private void Reset(int gold)
    {
		ShowJustUnlockBat();
		RefreshUserGold(gold);
        ResetGame();
		ShowCannonBuyPanel();
	}

	private void ShowCannonBuyPanel()
    {
        //停下来之后再弹出界面
        //延迟一部分时间弹出新手引导炮台购买界面 
        StartCoroutine(IE_DelayCall(panelMoveTime *8, () => {

            // Fires only when the count is exactly 4; the increment stops it from repeating.
            if (GuideController.Get().useCannonCount == 4)
            {
                NotificationCenter.DefaultCenter.PostNotification(this, "ShowCannonoBuyPanel");
                GuideController.Get().useCannonCount++;
            }
        }));

	}

	private void ShowJustUnlockBat()
	{
		if (newUnlockBat != -1)
		{
            // After 1 s the task panel is toggled, and 0.6 s later the unlock animation plays.
            // newUnlockBat is read when the inner callback runs, then cleared.
            StartCoroutine(IE_DelayCall(1, () => {
                OnBtnClick_ShowTask();
                StartCoroutine(IE_DelayCall(panelMoveTime * 2, () => {
                    taskpanel.ShowUnlockAni(newUnlockBat);
					newUnlockBat = -1;
                }));
            }));

        }
    }

	public void OpenStorePanel()
	{
		// Toggle 3's listener opens the store through SelectMenu.
		menuToggle[3].isOn = true;
	}

	/// <summary>
	/// Sound plays only for a positive amount. gold is assigned to ChangeMoney, and the labels show
	/// ChangeMoney as read back, so a 0 call only redraws.
	/// </summary>
	public void RefreshUserGold(int gold = 0)
	{
		if (gold > 0)
		{
			SoundManager.Get().PlaySound("AddMoney");
		}

		Main.Sington().ChangeMoney = gold;
		userGoldText.text = string.Format("{0}", Main.Sington().ChangeMoney);
		userGoldText2.text= string.Format("{0}", Main.Sington().ChangeMoney);
        NotificationCenter.DefaultCenter.PostNotification(this, "RefreshRaiseUI");
		RefreshRaiseMark();
    }

	private void SelectMenu(int index, bool ison)
	{
        //1.流程 判断是否可以关闭当前界面 然后关闭界面
		if (index == 1)
		{
			RefreshManualMark(false);
		}

        // Choosing the menu that is already open closes it and nothing else.
        if (currentMenuId == index && viewpanel[currentMenuId].gameObject.activeSelf)
        {
            viewpanel[currentMenuId].Hide();
            return;
        }


        // Updated even when ison is false, in which case every panel is hidden and none is shown.
        currentMenuId = index;

        //3.关闭其他界面
        for (int i =0; i < viewpanel.Length; i++)
        {
            viewpanel[i].Hide();
        }

        if (!ison)
        {
            return;
        }

		// A pulled-down task panel is closed before a menu panel opens.
		if (hasOpen)
		{
			OnBtnClick_ShowTask();
		}

		//4.打开界面
		viewpanel[currentMenuId].Show();
	}

    public void ShowReviseEnergy(bool show=true, bool canRevise = false)
    {
		// The bar is shown only when asked, outside play, and not during the first-revise guide.
		reviseEnergySlider.transform.parent.gameObject.SetActive(show && !hasStartGame && !GuideController.Get().isFirstRevise);

        var energy = Main.Sington().GetUserData().ReviseEnergy;
        reviseEnergySlider.fillAmount = energy / Main.Sington().GetUserData().ReviseMaxEnergy;
        leftReviseBtn.gameObject.SetActive(canRevise);
        rightReviseBtn.gameObject.SetActive(canRevise);
        if (Main.Sington().GetUserData().ReviseEnergy <= 0)
        {
            FlickerImage();
        }

		// The add button appears only when energy is at least 0.05 below its maximum.
		addEnergyBtn.gameObject.SetActive((Main.Sington().GetUserData().ReviseMaxEnergy - Main.Sington().GetUserData().ReviseEnergy) >= 0.05f);
	}

	/// <summary>
	/// Unlike ShowReviseEnergy, it ignores hasStartGame and the guide, leaves the add button alone,
	/// and switches the revise buttons only when their state differs.
	/// </summary>
	public void RefreshReviseEnergyImgame(bool show = true, bool canRevise = false)
	{
		reviseEnergySlider.transform.parent.gameObject.SetActive(show);

		var energy = Main.Sington().GetUserData().ReviseEnergy;
		reviseEnergySlider.fillAmount = energy / Main.Sington().GetUserData().ReviseMaxEnergy;
		if (canRevise != leftReviseBtn.gameObject.activeSelf)
		{
			leftReviseBtn.gameObject.SetActive(canRevise);
			rightReviseBtn.gameObject.SetActive(canRevise);
		}

		if (Main.Sington().GetUserData().ReviseEnergy <= 0)
		{
			FlickerImage();
		}
	}

	private void CheckOnhookReward()
	{
		// A value of zero or less means no leave time has been stored, so nothing is paid.
		if (Main.Sington().GetUserData().lastLeaveGameTime <= 0)
			//第一次进入记录时间
			return;

		var currentTime = GetCurretTime();
		int durTime = currentTime - Main.Sington().GetUserData().lastLeaveGameTime;
		int minTime = Main.Sington().GetUserData().getRewardMinTime;
		int maxTime = Main.Sington().GetUserData().getRewardMaxTime;
		// Nothing is paid unless more than the minimum time has passed; longer breaks pay as the
		// maximum. Example: base 1, ratio 0.5, level 2 and 600 s give 1 × 0.5 × 3 × 600 = 900.
		if (durTime > minTime)
		{
			if (durTime > maxTime)
			{
				durTime = maxTime;
			}

			var rewardLevel = Main.Sington().GetUserData().onhoolReward;
			var param = Main.Sington().GetUserData().raiseRewardPersent;
			var baseReward = Main.Sington().GetUserData().baseReward;
			var coin = (int)(baseReward * param * (rewardLevel + 1) * durTime);
			coinpanel.ShowGetCoinTip(coin, GetCoinType.onhook);
		}
	}

	/// <summary>
	/// Whole seconds since 1970-01-01 UTC, truncated to int.
	/// </summary>
	int GetCurretTime()
    {
		return (int)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
    }

	private void OnDestroy()
	{
		// The stored leave time is what CheckOnhookReward measures against when the next Start
		// runs.
		Main.Sington().GetUserData().lastLeaveGameTime = GetCurretTime();
    }
}
