using UnityEngine;

/// <summary>
/// A component that buys through SDKManager or watches its rewarded ads: SDKManager calls back
/// here when a purchase is paid or an ad is watched to the end.
/// </summary>
public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }

    public virtual void OnRewardAdCompleted()
    {
    }
}
