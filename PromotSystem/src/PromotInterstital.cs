/*
 * Interstitial promotion item that hands the base PromotItem the readiness check and game info
 * from the PromotSystemManagers singleton's interstitial queries.
 */
using UnityEngine;
using LitJson;

namespace PromotSystem
{
    public class PromotInterstital : PromotItem
    {
        protected override bool IsPromotInfoReady()
        {
            return PromotSystemManagers.Instance().IsPromotInterstitialReady();
        }

        protected override PromotResponseBodyGameInfoAndResource GetPromotInfo()
        {
            return PromotSystemManagers.Instance().GetPromotInterstitialInfo();
        }
    }
}
