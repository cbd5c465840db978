/*
 * Tabbed window that shows one tab at a time and slides tab panels between three reference
 * positions with DOTween. Each PromotMoregamesTap pairs a tab button, a panel and an optional
 * scroll list. A button click is mapped back to its tab and passed to ChangeToTap, which updates
 * button looks, completes running slides, then tweens or snaps the old panel out and the new one
 * to the centre. Running tweeners are kept in inTweeningTweens so that a later change can finish
 * them first. On Start the first tab is shown without animation and the other panels are parked at
 * the left hidden position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

namespace PromotSystem
{
    [Serializable]
    public class PromotMoregamesTap
    {
        /// <summary>
        /// Press this go to this Tap
        /// </summary>
        public PromotMoregameTapButton tapButton;
        /// <summary>
        /// This Tap Window UI
        /// </summary>
        public RectTransform tapWindow;
        /// <summary>
        /// The ScrollList For This Tap
        /// </summary>
        public PromotScrollList scrollList;
        /// <summary>
        /// Used only for slide direction: ChangeToTap compares the old and new values, and the
        /// default -1 sorts before any assigned index.
        /// </summary>
        public int tapIndex = -1;
        /// <summary>
        /// When true, the panel is deactivated once hidden, both on a snap and when its hide tween
        /// completes.
        /// </summary>
        public bool disactiveInHide = true;
        public void SetButtonStateView(bool flag)
        {
            tapButton.SetButtonStateView(flag);
        }
        public void CaculateScrollContentSize()
        {
            if (scrollList != null)
            {
                scrollList.CaculateScrollContentSize();
            }
        }
        /// <summary>
        /// Matches by reference and returns the first tab holding that button, or null when no tab
        /// does.
        /// </summary>
        public static PromotMoregamesTap GetTapByButton(List<PromotMoregamesTap> taps, PromotMoregameTapButton tapButton)
        {
            for (int i = 0; i < taps.Count; i++)
            {
                if (taps[i].tapButton == tapButton)
                {
                    return taps[i];
                }
            }
            return null;
        }
    }

    public class PromotMoregames : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {
            // Runs after serialized fields are set, so a currentTap from the inspector can choose
            // the starting tab.
            InitTapWindows();
        }

        // Update is called once per frame
        void Update()
        {

        }
        /// <summary>
        /// =======================================================
        /// Animation Related Member
        /// </summary>
        [Header("Tap Window Tween Infos")]
        public Ease hideTweenType;
        public Ease showTweenType;
        public float tweenDuration;
        public RectTransform leftSideHideTransform;
        public RectTransform centerShowTransform;
        public RectTransform rightSideHideTransform;

        /// <summary>
        /// Targets are read from the reference RectTransforms on each access, so moving those
        /// markers changes where panels slide.
        /// </summary>
        public Vector2 leftSideHidePosition { get { return leftSideHideTransform.anchoredPosition; } }
        public Vector2 centerShowPosition { get { return centerShowTransform.anchoredPosition; } }
        public Vector2 rightSideHidePosition { get { return rightSideHideTransform.anchoredPosition; } }
        /// <summary>
        /// ========================================================
        /// Tween Data Memeber
        /// </summary>
        public List<Tweener> inTweeningTweens = new List<Tweener>();
        /// <summary>
        /// =========================================================
        /// Tap Data Member
        /// </summary>
        [Header("Tap Infos")]
        public PromotMoregamesTap currentTap;
        /// <summary>
        /// True destroys the whole window on Close; false only deactivates it, so it can be shown
        /// again.
        /// </summary>
        public bool destroyToClose = true;
        public List<PromotMoregamesTap> taps = new List<PromotMoregamesTap>();

        private void OnEnable()
        {
        }

        private void OnDisable()
        {
        }
        /// <summary>
        /// =========================================================
        /// Outer Interface
        /// </summary>
        #region Common Interface
        public void Close()
        {
            if (destroyToClose)
            {
                Destroy(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
        public void CaculateScrollContentSize()
        {
            for (int i = 0; i < taps.Count; i++)
            {
                if (taps[i] != null)
                {
                    taps[i].CaculateScrollContentSize();
                }
            }
        }
        #region Tap Fucntions
        public void InitTapWindows()
        {

            // With no tabs there is nothing to show, so initialisation stops after logging.
            if (taps.Count == 0)
            {
                PromotDebug.LogError("Error Tap Window Count", gameObject);
                return;
            }
            //Selsect init Tap
            PromotMoregamesTap initTap = null;
            // A preset currentTap is mapped back through its button. If no tab has that button,
            // initTap is null: the other panels are still hidden, but ChangeToTap then returns
            // without showing anything.
            if (currentTap != null && currentTap.tapButton != null)
            {
                initTap = PromotMoregamesTap.GetTapByButton(taps, currentTap.tapButton);
            }
            else
            {
                initTap = taps[0];
            }
            InitTapWindows(initTap);
        }

        /// <summary>
        /// Init TapWindows on First Time
        /// </summary>
        public void InitTapWindows(PromotMoregamesTap initTap)
        {
            // Every panel except the starting one is moved to the left hidden position before the
            // first change.
            for (int i = 0; i < taps.Count; i++)
            {
                if (taps[i] != initTap)
                {
                    if (taps[i].tapWindow != null)
                    {
                        //Set all windows to hide position
                        taps[i].tapWindow.anchoredPosition = leftSideHidePosition;
                        //Disactive Other Tap
                        if (taps[i].disactiveInHide && taps[i].tapWindow.gameObject.activeSelf)
                        {
                            taps[i].tapWindow.gameObject.SetActive(false);
                        }
                    }
                }
            }
            // Snaps without a tween, so the starting tab appears at once.
            ChangeToTap(initTap, true);
        }
        /// <summary>
        /// Tap Button Getter
        /// </summary>
        /// <param name="evt"></param>
        public void OnTapClick(PromotMoregameTapButton evt)
        {
            // Maps the clicked button back to its tab; an unknown button is logged and ignored.
            PromotMoregamesTap target = PromotMoregamesTap.GetTapByButton(taps, evt);
            if (target == null)
            {
                PromotDebug.LogError("Cann't Find Target TapWindow", gameObject);
                return;
            }
            ChangeToTap(target, false);
        }
        /// <summary>
        /// Change Tap
        /// </summary>
        /// <param name="nextTap"></param>
        /// <param name="withoutTween"></param>
        public void ChangeToTap(PromotMoregamesTap nextTap, bool withoutTween)
        {
            if (nextTap == null)
            {
                return;
            }
            // The scroll content size is recalculated even when the tab is already current, before
            // the early return below.
            nextTap.CaculateScrollContentSize();
            PromotMoregamesTap preTap = currentTap;

            // Outside play mode currentTap is not updated, so the stored selection stays as set in
            // the inspector.
            if (Application.isPlaying)
            {
                currentTap = nextTap;
            }
            if (preTap == nextTap)
            {
                return;
            }
            // Each tab's button shows its on look only when that tab is nextTap.
            for (int i = 0; i < taps.Count; i++)
            {
                bool flag = taps[i] == nextTap;
                taps[i].SetButtonStateView(flag);
            }
            //Finish Last Tween
            FinishWindowTweening();
            // Making the incoming panel the last sibling draws it above the outgoing one. It is
            // activated before any tween, so it is visible as it moves in.
            if (nextTap.tapWindow != null)
            {
                nextTap.tapWindow.SetAsLastSibling();
                if (!nextTap.tapWindow.gameObject.activeSelf)
                {
                    nextTap.tapWindow.gameObject.SetActive(true);
                }
            }
            if (!withoutTween)
            {
                // With no previous tab, or a previous tapIndex not greater than the next, the old
                // panel exits left and the new one enters from the right. For example, going from
                // index 2 to 0 sets preToNext false, so the old panel exits right and the new one
                // enters from the left.
                bool preToNext = true;
                if (preTap != null)
                {
                    if (preTap.tapIndex > nextTap.tapIndex)
                    {
                        preToNext = false;
                    }
                }
                // The outgoing panel starts from the centre and is deactivated on completion only
                // if its tab asks for it. TweenTap ignores a null preTap.
                TweenTap(ref inTweeningTweens, preTap, centerShowPosition, (preToNext) ? leftSideHidePosition : rightSideHidePosition, tweenDuration, hideTweenType, preTap != null && preTap.disactiveInHide);
                TweenTap(ref inTweeningTweens, nextTap, (preToNext) ? rightSideHidePosition : leftSideHidePosition, centerShowPosition, tweenDuration, showTweenType, false);
            }
            else
            {
                // Snap path: the old panel is parked left and deactivated at once, and the new one
                // is placed at the centre.
                if (preTap != null && preTap.tapWindow != null)
                {
                    //Set all windows to hide position
                    preTap.tapWindow.anchoredPosition = leftSideHidePosition;
                    //Disactive Other Tap
                    if (preTap.disactiveInHide && preTap.tapWindow.gameObject.activeSelf)
                    {
                        preTap.tapWindow.gameObject.SetActive(false);
                    }
                }
                if (nextTap.tapWindow != null)
                {
                    nextTap.tapWindow.anchoredPosition = centerShowPosition;
                }
            }
        }
        private void FinishWindowTweening()
        {
            // The iterator leaves i unchanged, so the loop keeps completing the entry at index 0.
            // Complete fires the OnComplete callback set in TweenTap, which removes that tweener
            // and shrinks the list. The loop depends on that removal to end.
            for (int i = 0; i < inTweeningTweens.Count; i--, i++)
            {
                inTweeningTweens[i].Complete();
            }
        }
        private static void TweenTap(ref List<Tweener> tweenList, PromotMoregamesTap tap, Vector2 initValue, Vector2 endValue, float duration, Ease tweenType, bool disactiveInComplete)
        {
            if (tap != null && tap.tapWindow != null)
            {
                // The lambda captures this list and the tweener, so completion removes the tweener
                // from the same list that FinishWindowTweening walks.
                List<Tweener> currentTappingTweens = tweenList;
                // Setting the start position first makes each slide begin from a known place,
                // whatever position an earlier tween left.
                tap.tapWindow.anchoredPosition = initValue;
                // SetUpdate(true) runs the tween on unscaled time, so the slide still plays when
                // Time.timeScale is zero.
                Tweener tapTweener = tap.tapWindow.DOAnchorPos(endValue, duration).SetEase(tweenType).SetUpdate(true);
                currentTappingTweens.Add(tapTweener);
                tapTweener.OnComplete(() =>
                {
                    currentTappingTweens.Remove(tapTweener);
                    // Only the outgoing panel can be hidden here, because the incoming call passes
                    // false.
                    if (disactiveInComplete)
                    {
                        tap.tapWindow.gameObject.SetActive(false);
                    }
                });
            }

        }
        #endregion
        #endregion
    }
}
