/*
 * Fills the base list with promoted game infos. After the base Init it requests them, and the
 * reply replaces the infos through SetInfos; no new request starts while one is pending.
 */
using UnityEngine;

namespace PromotSystem
{
    public class PromotScrollList_PromotGames : PromotScrollList
    {
        [SerializeField]
        GetGameInfoRequest request;
        public override void Init()
        {
            base.Init();
            if (!request.InRequesting)
                request = PromotSystemManagers.Instance().GetPromotGameInfos(gameObject, SetInfos);
            else
                PromotDebug.Log("In Requesting", gameObject);
        }

    }
}
