/*
 * Drives a launched ball's physics and visuals. Hitting an object tagged "Ground" cuts the forward
 * (z) velocity by a shrinking fraction and raises the ground callback. Touching a "Border" raises
 * the border callback. While the ball stays on the ground, OnCollisionStay adds to three timers,
 * and Update checks them every frame: it halves the velocity at two thresholds and stops all
 * motion at the third. PlayEffect shows the trail for a short time, and ShowCurrentBall picks
 * which ball model is visible from the current ball data.
 */
using UnityEngine;
using System;
using System.Collections;
using GameDataEditor;
using System.Collections.Generic;

public class BaseballItem : MonoBehaviour
{
    [SerializeField]
    private GameObject[] ballItems;
    [SerializeField]
    private GameObject Trail;
    [SerializeField]
    private Rigidbody rigibody;
    [SerializeField]
    private float reducePersent = 0.4f;
    [SerializeField]
    private GameObject centerEffect;
    /// <summary>
    /// perReducePersent is how much each bounce's cut shrinks compared with the one before.
    /// reduceCount counts ground hits and is not reset anywhere in this class.
    /// </summary>
    private float perReducePersent = 0.5f;
    private int reduceCount = 0;
    public Action OnColliderGroundAction;
    public Action OnColliderBorderAction;

    private float stopBallTime = 2f;
    private float longStopBallTime = 4f;
    private float checkSpeed = 5f;
    private float lastStopTime = 6f;

    private Coroutine _playEffect;
    private Coroutine _stopBall;
    public void PlayEffect()
    {
        //一定时间,清除拖尾
        Trail.SetActive(true);
        // Stopping the earlier coroutine makes a repeat call restart the 0.5 s window, so an older
        // coroutine cannot hide the trail early.
        if (_playEffect != null)
        {
            StopCoroutine(_playEffect);
        }
        _playEffect = StartCoroutine(IE_PlayEffect());
    }

    public void SwitchCenterLaunchEffect(bool show)
    {
        centerEffect.SetActive(show);
    }

    public void ShowCurrentBall()
    {
        var showIndex = Main.Sington().GetNowBallData().showIndex;
        for (int i = 0; i < ballItems.Length; i++)
        {
            ballItems[i].SetActive(false);
        }
        // showIndex must be a valid index into ballItems, or this line throws.
        ballItems[showIndex].SetActive(true);
    }
    IEnumerator IE_PlayEffect()
    {
        yield return new WaitForSeconds(0.5f);
        Trail.SetActive(false);
    }

    private void ReduceForwardForcePerCollider()
    {
        // With the default values 0.4 and 0.5, the first hit gives factor 1 - 1*0.4 = 0.6, the
        // second gives 1 - 0.5*0.4 = 0.8, and the third gives 0.9. Each bounce removes less
        // forward speed than the last.
        var factor = 1 - Mathf.Pow(perReducePersent, reduceCount) * reducePersent;
        var velocityZ = rigibody.velocity.z * factor;

        rigibody.velocity = new Vector3(rigibody.velocity.x, rigibody.velocity.y, velocityZ);
        reduceCount++;
    }



    private float stayTime = 0, staytime2 = 0, staytime3 = 0;
    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
        }
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            ReduceForwardForcePerCollider();

            if (OnColliderGroundAction != null)
            {
                OnColliderGroundAction();
            }
        }

        if (collision.gameObject.tag == "Border")
        {
            if (OnColliderBorderAction != null)
            {
                OnColliderBorderAction();
            }
        }
    }

    /// <summary>
    /// Unlike OnCollisionEnter, this raises the callbacks on every physics step while contact
    /// lasts, not once per hit.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag == "Border")
        {
            if (OnColliderBorderAction != null)
            {
                OnColliderBorderAction();
            }
        }

        if (collision.gameObject.tag == "Ground")
        {
            if (OnColliderGroundAction != null)
            {
                OnColliderGroundAction();
            }
            //紧贴地面滚动
            stayTime += Time.deltaTime;
            staytime2 += Time.deltaTime;
            staytime3 += Time.deltaTime;
        }
    }

    /// <summary>
    /// Fors the ball stage1.
    /// </summary>
    void CheckBallStage1()
    {
        // After more than 2 s of accumulated ground time, the velocity is halved and the timer
        // restarts, so the halving repeats every 2 s.
        if (stayTime > stopBallTime)
        {
            stayTime = 0;
            rigibody.velocity *= 0.5f;
        }
    }

    /// <summary>
    /// Fors the ball stage2.
    /// </summary>
    void CheckBallStage2()
    {
        if (staytime2 > longStopBallTime)
        {
            staytime2 = 0;
            rigibody.velocity *= 0.5f;
        }
    }

    /// <summary>
    /// 压根不滚动了
    /// </summary>
    void CheckBallStage3()
    {
        // After 6 s, both linear and angular motion are set to zero, which halts the ball
        // completely.
        if (staytime3 > lastStopTime)
        {
            staytime3 = 0;
            rigibody.velocity *= 0;
            rigibody.angularVelocity *= 0;
        }
    }
    /// <summary>
    /// All three timers start together, so a ball that keeps rolling is halved at about 2 s, halved
    /// twice near 4 s, and stopped at 6 s.
    /// </summary>
    void Update()
    {
        CheckBallStage1();
        CheckBallStage2();
        CheckBallStage3();
    }
}
