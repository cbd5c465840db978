/*
 * Shows one of two objects depending on whether the SDK has a reward ad ready, and checks again
 * every frame. A click plays the ad when one is ready and otherwise invokes onNoAvailable. When
 * the ad completes, the component updates its state and then invokes OnReward.
 */
using UnityEngine;
using System;

public class WatchAdWitchTwoStates_FlyReward : SDKComponent
{
    [Serializable]
    public class WatchAdButton : UnityEngine.Events.UnityEvent
    {
    }
    public bool adStateFlag;
    /// <summary>
    /// This starts as true while adStateFlag starts as false, so the two never match before
    /// SetAdState syncs them in Awake.
    /// </summary>
    public bool preAdStateFalg = true;
    public GameObject availableObject;
    public GameObject noAvailableObject;

    public WatchAdButton onNoAvailable = new WatchAdButton();
    public WatchAdButton OnReward = new WatchAdButton();

    private void Awake()
    {
        SetAdState();
    }
    void Update()
    {
        CheckVidwoAdPreloadState();
    }
    [ContextMenu("CheckVidwoAdPreloadState")]
    public void CheckVidwoAdPreloadState()
    {
        adStateFlag = SDKManager.Instance().IsRewardAdReady();
        // Objects are toggled only when readiness changes, not every frame.
        if (preAdStateFalg != adStateFlag)
        {
            SetAdState();
        }
    }

    [ContextMenu("SetAdState")]
    public void SetAdState()
    {
        if(availableObject != null)
            availableObject.SetActive(adStateFlag);
        if (noAvailableObject != null)
            noAvailableObject.SetActive(!adStateFlag);
        preAdStateFalg = adStateFlag;
    }

    public void OnClickWatchVideo()
    {
        if (adStateFlag)
        {
            SDKManager.Instance().WatchRewardAd(this);
        }
        else
        {
            if (onNoAvailable != null)
                onNoAvailable.Invoke();
        }
    }
    public override void OnRewardAdCompleted()
    {
        // The state is checked again first because readiness may have changed once the ad was
        // shown.
        CheckVidwoAdPreloadState();
        if (OnReward != null)
            OnReward.Invoke();
    }
}
