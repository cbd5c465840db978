/*
 * Pages unpromoted game infos into the base list. Init requests from offset 0 and replaces the
 * infos, while LoadNextPage requests from the current info count and appends through AddInfos.
 * Nothing is requested once all is loaded or while a request is pending.
 */
using UnityEngine;

namespace PromotSystem
{
    public class PromotScrollList_UnPromotGames : PromotScrollList
    {
        [SerializeField]
        GetGameInfoRequest request;
        public override void Init()
        {
            base.Init();
            if (!request.InRequesting)
                request = PromotSystemManagers.Instance().GetUnPromotGameInfos(gameObject, SetInfos, 0);
            else
                PromotDebug.Log("In Requesting", gameObject);
        }
        public override void LoadNextPage()
        {
            if (hasLoadAllContent)
                return;
            if (!request.InRequesting)
                request = PromotSystemManagers.Instance().GetUnPromotGameInfos(gameObject, AddInfos, infos.Count);
            else
                PromotDebug.Log("In Requesting", gameObject);
            // Markers and size are refreshed right away, before the requested page arrives.
            base.LoadNextPage();
        }
    }
}
