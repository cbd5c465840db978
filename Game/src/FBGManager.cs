/*
 * Runs one launch round of a ball-hitting game, driven by UI callbacks that Init wires to
 * PlayGame, ResetGame and ReviseBallAngle. The first press tweens a display ball to the start
 * point. It then spawns a physics ball, applies spin and an impulse along the arrow angle, and
 * polls until the body sleeps, when it offers a cannon shot or shows the result. While isPlayGame
 * is set, Update refreshes the distance and revise UI, scrolls the ground and checks the fall
 * limit. Further presses during flight open a short touch window, and a ground hit inside it
 * boosts the ball, at most three times per round. ResetGame destroys the ball and clears every
 * round flag, so the next press starts over.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class FBGManager : MonoBehaviour {


    //点击按钮间隔时间
    private bool canClick = true;
    private float clickInterval = 0.2f;

    [SerializeField]
    private CameraMoveController cameraMove;
    [SerializeField]
    private SceneController groundControl;
    [SerializeField]
    private UIController uiController;

    [SerializeField]
    private Transform playAniBallTrans;
    [SerializeField]
    private float palyAniTime = 1f;
    [SerializeField]
    private PlayBallController playBallController;

    [SerializeField]
    private GameObject ballPrefab;
    [SerializeField]
    private Transform ballParentTrans;
    [SerializeField]
    private Transform currentBallTrans;
    [SerializeField]
    private Vector3 offset;

    [SerializeField]
    private Transform startTrans;

    [SerializeField]
    private Vector3 ballFlyAngle;

    [SerializeField]
    private Transform borderEffect;

    //球状态
    private Rigidbody ballRigibody;
    private Collider ballCollider;
    private BaseballItem ballItem;
    /// <summary>
    /// isPlayGame is true from the physics launch until ResetGame. hasStartGame is set at the first
    /// press, so presses during the intro tween do nothing.
    /// </summary>
    private bool isPlayGame = false;
    private bool hasStartGame = false;
    /// <summary>
    /// Set on first ground contact; from then on Update keeps the revise energy UI hidden for the
    /// rest of the round.
    /// </summary>
    private bool isColliderGroud = false;
    /// <summary>
    /// True for resetTouchStatusTime seconds after a press during flight; a ground hit inside that
    /// window triggers a bounce.
    /// </summary>
    private bool isTouchScreen = false;

    private float delayShowBounceTime = 0.01f;

    [SerializeField]
    private float ballDynamicFriction = 0.1f;
    [SerializeField]
    private float ballStaticFriction = 0.1f;
    [SerializeField]
    private float ballBounce = 0.5f;
    [SerializeField]
    private float centerOffset = 2f;

    //速度小于xx时候让球睡眠
    [SerializeField]
    private float minSpeedToSleepBall = 0.5f;
    //相机在高于xx时候开始旋转
    private float cameraReachHighToRotate = 100f;
    /// <summary>
    /// Bounces applied this round; used as the index for Main's bounce force lookups and kept below
    /// 3 by BallColliderGround.
    /// </summary>
    private int canAddForceCount = 0;

    private Coroutine _startGame;
    private Coroutine _checkBallStatus;
    private Coroutine _setTouchStatus;
    [SerializeField]
    private float resetTouchStatusTime = 1f;

    /// <summary>
    /// Set to 1 at the first press and to 0 once the cannon fires, so CheckGameResult offers the
    /// cannon once per round.
    /// </summary>
    private int addDistanceCannonCount = 0;//能否弹射炮弹
    /// <summary>
    /// CheckDown2Death compares against this every frame, so the notification is posted on each
    /// frame the ball stays below it.
    /// </summary>
    private float minY2Death = -100f;

    /// <summary>
    /// 可以修正高度
    /// </summary>
    [SerializeField]
    private float minHighCanRevise = 50f;
    private float delayToOpenReviseTime = 5f;
    [SerializeField]
    private float delayPlayAniTime = 0.3f;

    /// <summary>
    /// 是否更新相关物理材质数值
    /// </summary>
    public bool setPhysicMaterialValue = false;

    /// <summary>
    /// 第一次修正进行10倍速度(检查局渐变)
    /// </summary>
    [SerializeField]
    private float firstUseReviseRatio = 10f;

    private Coroutine _coResetClickStatus;

    private Coroutine _coDelayShowReviseGuide;
    private void Start()
    {
        Init();
        InitNotification();

    }


    /// <summary>
    /// 初始化
    /// </summary>
    void Init()
    {
        // Replaces any inspector-assigned value with the SceneController instance.
        groundControl = SceneController.Get();
        playBallController = playAniBallTrans.GetComponent<PlayBallController>();
        InitAction();
    }

    void InitNotification()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "Click2BallBounce");
    }

    void InitAction()
    {
        uiController.playGameAction = PlayGame;
        uiController.resetGameAction = ResetGame;
        uiController.reviseBallAction = ReviseBallAngle;
    }
    /// <summary>
    /// One button does two things: while flying it only opens the touch window; otherwise it starts
    /// a round if one is not already starting.
    /// </summary>
    void PlayGame()
    {
        if(isPlayGame)
        {
            CheckUserPress();
            return;
        }
        if(hasStartGame)
        {
            return;
        }
        hasStartGame = true;
        // Arms the single cannon offer for this round before anything is launched.
        addDistanceCannonCount = 1;
        ArrowController.Get().PauseRotate();
        playBallController.SetCurrentBall();
        PlayLaunchBallAni();

    }
    void PlayLaunchBallAni()
    {
        playAniBallTrans.position = new Vector3(0, 10f, 40f);
        playAniBallTrans.gameObject.SetActive(true);

        StartGame();
    }
    /// <summary>
    /// Only acts while the physics ball is in flight, so a reset during the intro tween is ignored.
    /// The status coroutine ends by itself once isPlayGame is false.
    /// </summary>
    void ResetGame()
    {
        if(isPlayGame==false)
        {
            return;
        }
        hasStartGame = false;
        isPlayGame = false;
        isColliderGroud = false;
        ChangeTimeScale(false);
        cameraMove.ResetCamera();
        canAddForceCount = 0;
        // The tween is killed before the display ball is hidden, so its OnComplete cannot launch a
        // new ball after the reset.
        DOTween.Kill(playAniBallTrans);
        playAniBallTrans.gameObject.SetActive(false);

        // The reference is nulled after destruction because Update and the callbacks read
        // currentBallTrans only while isPlayGame is true.
        DestroyImmediate(currentBallTrans.gameObject);
        currentBallTrans = null;
        groundControl.ResetGame();


        NotificationCenter.DefaultCenter.PostNotification(this,"ResetGameRole");
        ArrowController.Get().Restart();


    }


    /// <summary>
    /// 改变时间流动
    /// </summary>
    void ChangeTimeScale(bool change)
    {
        if (change)
        {
            // Flight runs at the user's speed; BallColliderGround and ResetGame put the scale back
            // to 1.
            TimeManager.scale = Main.Sington().CurrentSpeed;
        }
        else
        {
            TimeManager.scale = 1f;
        }
    }

    void StartGame()
    {
        if (this._startGame != null)
            StopCoroutine(this._startGame);
        this._startGame = StartCoroutine(IE_StartGame());
    }

    /// <summary>
    /// The tween and this coroutine run together. With the defaults (palyAniTime 1,
    /// delayPlayAniTime 0.3), the hit animation is posted at 0.1 s, the impact UI plays at 0.4 s
    /// and the ball launches at 1 s.
    /// </summary>
    IEnumerator IE_StartGame()
    {
        playAniBallTrans.DOMove(startTrans.localPosition, palyAniTime).OnComplete(delegate {
            playAniBallTrans.gameObject.SetActive(false);
            // Order matters here. GetCurrentBall must fill the ball fields before SetBallProperty
            // uses them, and the body must stop being kinematic before LanuchBall, because Unity
            // ignores forces on kinematic bodies.
            GetCurrentBall();
            SetBallProperty();
            ballRigibody.isKinematic = false;
           
            LanuchBall();

            // Set only after launch, so Update and ReviseBallAngle never touch a ball that is
            // still at rest; the sleep poll then starts.
            isPlayGame = true;
            ChangeTimeScale(true);

            if(this._checkBallStatus!=null)
                StopCoroutine(this._checkBallStatus);
            _checkBallStatus=StartCoroutine(IE_ChackBallStatus());

        });
        yield return new WaitForSeconds(0.1f);
        NotificationCenter.DefaultCenter.PostNotification(this, "PlayHitBallAni");
        yield return new WaitForSeconds(delayPlayAniTime);
        uiController.PlayImpactAni();
        yield return null;
    }


    /// <summary>
    /// 获取当前球
    /// </summary>
    void GetCurrentBall()
    {
        // The parent rotation is zeroed here and later set to the arrow angle in LanuchBall. The
        // ball is a child, so its relative force follows that yaw.
        ballParentTrans.localEulerAngles = Vector3.zero;

        GameObject ball = Instantiate(ballPrefab);
        currentBallTrans = ball.transform;
        currentBallTrans.SetParent(ballParentTrans);
        currentBallTrans.localScale = Vector3.one * 0.8f;
        currentBallTrans.localPosition = Vector3.zero;
        ballRigibody = currentBallTrans.GetComponent<Rigidbody>();
        ballCollider = currentBallTrans.GetComponent<SphereCollider>();
        
        ballItem = currentBallTrans.GetComponent<BaseballItem>();
        ballItem.ShowCurrentBall();
        ballItem.OnColliderGroundAction = BallColliderGround;
        ballItem.OnColliderBorderAction = ShowColliderBorderEffect;
        // Kept kinematic until launch so the spawned ball does not fall or move during setup.
        ballRigibody.isKinematic = true;
    }

    /// <summary>
    /// 显示小球撞击到边界特效
    /// </summary>
    void ShowColliderBorderEffect()
    {
        BorderEffect.Get().ShowBorderEffect(currentBallTrans.position,ballRigibody);
    }

    /// <summary>
    /// 设置球属性
    /// </summary>
    void SetBallProperty()
    {
        if(setPhysicMaterialValue)
        {
            ballCollider.material.bounciness = this.ballBounce;
            ballCollider.material.dynamicFriction = this.ballDynamicFriction;
            ballCollider.material.staticFriction = this.ballStaticFriction;
        }
        cameraMove.StartMove(currentBallTrans);
        // Unity sleeps the body when its mass-normalised kinetic energy drops below this value,
        // and IE_ChackBallStatus treats sleep as the end of the flight.
        ballRigibody.sleepThreshold = minSpeedToSleepBall;
    }

    /// <summary>
    /// 当前飞行距离
    /// </summary>
    /// <returns></returns>
    float CurrentBallDistance()
    {
        // Halved offset along z. With start z = -20 and ball z = 80, the result is (80 + 20) / 2 =
        // 50. It equals half the travel only when the start z is not positive.
        return (currentBallTrans.position.z + Mathf.Abs(startTrans.position.z)) / 2f;
    }


    /// <summary>
    /// 弹射球
    /// </summary>
    void LanuchBall()
    {
        SoundManager.Get().PlayHitBallSound();
        float angle = ArrowController.Get().GetStartAngle();
        ballParentTrans.localEulerAngles = new Vector3(0, angle, 0);

        float ratio = 1;
        // A yaw within centerOffset of 0 or 360 counts as a centre hit. With centerOffset 2,
        // angles 359 and 1.5 qualify and 3 does not.
        if(Mathf.Abs(angle-360)<=centerOffset || Mathf.Abs(angle)<= centerOffset)
        {
            ratio = Main.Sington().GetUserData().centerLanuchAddRatio;
            ballItem.SwitchCenterLaunchEffect(true);
            PlayPerfectEffect();
        }
        //AddStepLevelForce
        float addLevelFoce = Main.Sington().NowBatForce;
        float baseForce = Main.Sington().CurrentForce;
        // Spin grows with the force level. For example, baseRotateSpeed 10, level 2 and
        // raiseForcePersent 0.5 give 10 × 3 × 0.5 = 15 about x.
        float needStepForce = (Main.Sington().GetUserData().baseRotateSpeed) * (Main.Sington().NowForceRaiseLevel + 1) * Main.Sington().GetUserData().raiseForcePersent;
        Vector3 torqueAngle = new Vector3(needStepForce, 0, 0);
        ballRigibody.AddTorque(torqueAngle);
        // The impulse runs along ballFlyAngle in the ball's rotated frame. For example, (0,1,1) ×
        // (20 + 5) × 1.5 gives (0, 37.5, 37.5).
        ballRigibody.AddRelativeForce(ballFlyAngle * (baseForce + addLevelFoce) * ratio, ForceMode.Impulse);
    }

    /// <summary>
    /// 播放完美发射特效
    /// </summary>

    void PlayPerfectEffect()
    {

        EffectController.Get().PlayPerfectLanuchBallEffect();
        SoundManager.Get().PlaySound("Perfect");
    }

    /// <summary>
    /// 修正角度
    /// </summary>
    /// <param name="pressId"></param>
    void ReviseBallAngle(int pressId)
    {
        // Called for each press from the UI; pressId 1 moves the ball toward +x and any other id
        // toward -x. Sideways velocity is zeroed so the nudge is not undone by drift.
        if (Main.Sington().GetUserData().ReviseEnergy > 0 && isPlayGame==true)
        {
            ballRigibody.velocity = new Vector3(0,ballRigibody.velocity.y,ballRigibody.velocity.z);

            Vector3 pos = currentBallTrans.position;
            float speed = Main.Sington().ReviseEnergySpeed ;
            // One frame's step. For example, speed 5 and deltaTime 0.02 give 0.1, and on first use
            // the ratio moves the ball 1 unit while energy still drops by only 0.1.
            float add = speed * Time.deltaTime;
            float ratio = 1f;
            if (GuideController.Get().firstUseRevise)
            {
                ratio = firstUseReviseRatio;
                print("~~~~firstUseReviseRatio");
            }
                
            if (pressId == 1)
            {
                pos += new Vector3(add*ratio,0,0);
            }
            else
            {
                pos -= new Vector3(add * ratio, 0, 0);
            }
            currentBallTrans.position = pos;
            if (!Main.Sington().GetUserData().unlimitedRevise)
            {
                Main.Sington().GetUserData().ReviseEnergy -= add;
            }
                

        }
    }

    /// <summary>
    /// Polls every 0.1 s and exits when a reset clears isPlayGame, or after handing a sleeping ball
    /// to CheckGameResult.
    /// </summary>
    IEnumerator IE_ChackBallStatus()
    {
        while(isPlayGame==true)
        {
            if (ballRigibody.IsSleeping())
            {
                ballItem.SwitchCenterLaunchEffect(false);
                ballRigibody.Sleep();

                CheckGameResult();
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }


    IEnumerator IE_ResetClickStatus()
    {
        yield return new WaitForSeconds(clickInterval);
        canClick = true;
    }


    /// <summary>
    /// 球碰撞到地面
    /// </summary>
    void BallColliderGround()
    {
        // Invoked through the BaseballItem callback set in GetCurrentBall.
        isColliderGroud = true;
        if (Time.timeScale != 1)
        {
            ChangeTimeScale(false);
        }
        if (GuideController.Get().IsFirstBounced)
        {
            DelayShowGuideBounce();
        }
        // A bounce needs a recent press, a live round, fewer than three bounces so far and the
        // click cooldown to have expired.
        if(isTouchScreen && isPlayGame && canAddForceCount<3 && canClick)
        {
            Click2BallBounce();//自动反弹
        }

    }
    /// <summary>
    /// 延后弹力引导
    /// </summary>
    void DelayShowGuideBounce()
    {
        StartCoroutine(IE_DelayShowGuideBounce());
    }

    IEnumerator IE_DelayShowGuideBounce()
    {
        yield return new WaitForSeconds(this.delayShowBounceTime);
        GuideController.Get().ShowFirstBounceGuidePanel();

    }

    /// <summary>
    /// 点击后球反弹
    /// </summary>
    void Click2BallBounce()
    {
        canClick = false;
        SoundManager.Get().PlaySound("colliderGroud");
        ColliderEffectController.Get().GenColliderEffect(currentBallTrans.position);

        // The forward scale is applied before the upward add, both indexed by the bounce count.
        // For example, (0,-5,20) × 1.2 = (0,-6,24), plus (0,15,0) = (0,9,24).
        ballRigibody.velocity *= Main.Sington().GetBallAddForwardForce(canAddForceCount);
        ballRigibody.velocity += Main.Sington().GetBallAddUpForce(canAddForceCount);

        ballItem.PlayEffect();
        canAddForceCount++;
        // Clearing the touch flag makes one press give at most one bounce.
        isTouchScreen = false;

        if (this._coResetClickStatus != null)
            StopCoroutine(this._coResetClickStatus);
        _coResetClickStatus = StartCoroutine(IE_ResetClickStatus());

    }

    /// <summary>
    /// 检查游戏结果
    /// </summary>
    void CheckGameResult()
    {
        // Fires the cannon along the three-element cannonAngle list, clears the offer, and
        // restarts polling so a result follows the ball's next sleep.
        Action YesCallBack = () => {
            float force = Main.Sington().GetUserData().addDistanceCannon;
            ballRigibody.AddTorque(60, 0, 0);
            List<float> cannonAngle = Main.Sington().GetUserData().cannonAngle;
            Vector3 angle = new Vector3(cannonAngle[0], cannonAngle[1],cannonAngle[2]);
            ballRigibody.AddForce(angle * force, ForceMode.Impulse);
            addDistanceCannonCount = 0;
            if (this._checkBallStatus != null)
                StopCoroutine(this._checkBallStatus);
            _checkBallStatus = StartCoroutine(IE_ChackBallStatus());

        };
        // The guide counter increases on every call. The first round's end reaches 1 and shows the
        // result; the second reaches 2 and shows the guided cannon; later ends show the normal
        // cannon UI while the offer is armed.
        if (++GuideController.Get().useCannonCount == 2 && addDistanceCannonCount > 0)
        {
            CannonController.Get().ShowCannon(currentBallTrans.position);
            GuideController.Get().ShowFirstUseCannonPanel(YesCallBack);
        }
        else
        if (addDistanceCannonCount > 0 && GuideController.Get().useCannonCount>=2)
        {
            uiController.ShowCannon(currentBallTrans.position, YesCallBack, () => {
                uiController.ShowResult(CurrentBallDistance(), currentBallTrans.position);
            });//显示反力厉害弾

        }
        else
        {
            uiController.ShowResult(CurrentBallDistance(), currentBallTrans.position);//显示结果
        }
    }

    /// <summary>
    /// 用户按下按钮
    /// </summary>
    void CheckUserPress()
    {
        if (this._setTouchStatus != null)
            StopCoroutine(this._setTouchStatus);
        _setTouchStatus = StartCoroutine(IE_SetTouchStatus());
    }

    /// <summary>
    /// Each press restarts this coroutine, so the window always runs a full resetTouchStatusTime
    /// from the latest press.
    /// </summary>
    IEnumerator IE_SetTouchStatus()
    {
        
        isTouchScreen = true;
        yield return new WaitForSeconds(resetTouchStatusTime);
        isTouchScreen = false;
    }

    /// <summary>
    /// 检查是否低于-100,小于则重新开始
    /// </summary>
    void CheckDown2Death()
    {
        if (currentBallTrans.position.y < minY2Death)
        {
            NotificationCenter.DefaultCenter.PostNotification(this,"CheckDeath2Restart");
        }
    }

    /// <summary>
    /// The coroutine handle is never cleared, so the delayed guide can start only once for this
    /// component.
    /// </summary>
    void ShowReviseGuide()
    {
        if (_coDelayShowReviseGuide != null)
            return;
        _coDelayShowReviseGuide = StartCoroutine(IE_DelayShowReviseGuidePanel());

    }

    IEnumerator IE_DelayShowReviseGuidePanel()
    {


        yield return new WaitForSeconds(0.5f);
        GuideController.Get().ShowFirstRevisePanel(currentBallTrans.position);
    }

    private void Update()
    {
        if (isPlayGame)
        {
            uiController.RefreshFlyDistance(CurrentBallDistance());
            // Revise controls show only while the ball is at or above minHighCanRevise and has not
            // yet touched the ground.
            if (currentBallTrans.position.y >= minHighCanRevise && isColliderGroud == false)
            {
                if (GuideController.Get().isFirstRevise)
                {
                    ShowReviseGuide();

                }
                uiController.RefreshReviseEnergyImgame(true,true);

               
            }
            else
            {
                uiController.RefreshReviseEnergyImgame(false, false);

            }
            // The ground follows the ball's forward position each frame.
            groundControl.FlyGround(currentBallTrans.position.z);
            CheckDown2Death();
        }
    }
}
