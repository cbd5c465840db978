/*
 * Sizes a promotion banner and pins it to the top or bottom centre of its canvas. FreshLayout
 * looks up the size preset for the current banner type in the list for the current screen
 * orientation. It scales the preset's width by the canvas scaler's reference width, then sets the
 * detail item's size, anchors and offset. SetToTargetLayout stores a type and position and
 * relayouts. Load first shows the banner through the base class, creating it if needed, and then
 * applies that layout. Readiness and content come from the shared manager instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace PromotSystem
{
    public class PromotBanner : PromotItem
    {

        /// <summary>
        /// One entry per banner type. Width is a fraction of the canvas width, and height is a
        /// fixed value in canvas units.
        /// </summary>
        [Serializable]
        class PromotBannerSizePreset
        {
            public PromotBannerType type = PromotBannerType.Banner;
            public float lengthRation = 0.6f; // 合理宽度屏幕宽度的比例
            public float heightPreset = 100f;// 高度为 100f

            
            /// <summary>
            /// Linear search that returns the first entry whose type matches, so later duplicates
            /// are ignored. Null means there is no entry, and FreshLayout then logs instead of
            /// resizing.
            /// </summary>
            public static PromotBannerSizePreset GetSizePreset(List<PromotBannerSizePreset> list, PromotBannerType type)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].type == type)
                        return list[i];
                }
                return null;
            }

            /// <summary>
            /// Gets the size of the banner.
            /// </summary>
            /// <returns>The banner size.</returns>
            /// <param name="canvasWidth">Canvas width.</param>
            public Vector2 GetBannerSize(float canvasWidth)
            {
                // The canvas width is truncated to an int before scaling. For example, width
                // 1334.7 with ratio 0.6 gives 1334 * 0.6 = 800.4 wide, by the preset height.
                return new Vector2( ((int)canvasWidth) * lengthRation, heightPreset);
            }
        }

        [SerializeField]
        private List<PromotBannerSizePreset> bannerSizeLandscapePreset = new List<PromotBannerSizePreset>();
        [SerializeField]
        private List<PromotBannerSizePreset> bannerSizePortraitPreset = new List<PromotBannerSizePreset>();

        [SerializeField]
        private CanvasScaler _canvasScaler;

        /// <summary>
        /// When no scaler is assigned, falls back to the nearest CanvasScaler on this object or its
        /// parents and caches it for later calls.
        /// </summary>
        public CanvasScaler canvasScaler
        {
            get
            {
                if(_canvasScaler == null)
                {
                    _canvasScaler = gameObject.GetComponentInParent<CanvasScaler>();
                }
                return _canvasScaler;
            }
        }

        [SerializeField]
        PromotBannerType nowType;
        [SerializeField]
        PromotBannerPosition nowPosition = PromotBannerPosition.Top;

        /// <summary>
        /// Gets the size presets for the current screen orientation.
        /// </summary>
        private List<PromotBannerSizePreset> bannerSizePreset
        {
            get
            {
                // Landscape here is the clamped two-way screen orientation, so every other reading
                // picks the portrait list.
                if (PromotCanvasOrientation.screenOrientation == ScreenOrientation.Landscape)
                {
                    return bannerSizeLandscapePreset;
                }
                return bannerSizePortraitPreset;
            }
        }

        [ContextMenu("FreshLayout")]
        public void FreshLayout()
        {
            // The list is chosen at call time, so FreshLayout must run again after an orientation
            // change for the size to follow it.
            var reference = PromotBannerSizePreset.GetSizePreset(bannerSizePreset, nowType);
            PromotDebug.Log(string.Format("Type {0}, Position {1}", nowType, nowPosition),gameObject);
            if (reference != null)
            {
                // Width comes from the reference resolution rather than the real screen. It
                // therefore follows the width/height swap that the orientation component applies
                // to the same kind of scaler.
                var size = reference.GetBannerSize(canvasScaler.referenceResolution.x);
                // A centred pivot makes the anchored position refer to the banner's middle, which
                // the half-height offset below relies on.
                detailItem.rectTransform.pivot = Vector2.one * 0.5f;

                PromotDebug.Log(this.gameObject.name +" -> banner size :" + size, detailItem.gameObject);
                // set banner size first
                detailItem.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, size.x);
                detailItem.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, size.y);

                // caculate position infos
                float posiOffset = size.y * 0.5f;
                // At the top edge the offset becomes negative so the banner hangs fully inside the
                // canvas. For example, height 100 at Top gives y = -50, and any other position
                // gives +50 above the bottom edge.
                if (nowPosition == PromotBannerPosition.Top)
                {
                    posiOffset *= -1;
                    detailItem.rectTransform.anchorMin = new Vector2(0.5f, 1f);
                }
                else
                {
                    detailItem.rectTransform.anchorMin = new Vector2(0.5f, 0f);
                }
                // Equal min and max anchors keep the size just set fixed instead of stretching
                // with the parent.
                detailItem.rectTransform.anchorMax = detailItem.rectTransform.anchorMin;
                detailItem.rectTransform.anchoredPosition = Vector2.up * posiOffset;
                
            }
            else
            {
                PromotDebug.Log("Not Such Type Banner:" + nowType, gameObject);
            }
        }

        public void SetToTargetLayout(PromotBannerType type, PromotBannerPosition position)
        {
            nowType = type;
            nowPosition = position;
            FreshLayout();
        }


        /// <summary>
        /// The ref parameter lets a newly created banner be written back to the caller's field
        /// before its layout is applied.
        /// </summary>
        public static void Load(ref PromotBanner item, PromotBannerType type, PromotBannerPosition position)
        {
            PromotBanner.Display(ref item);
            item.SetToTargetLayout(type, position);
        }

        protected override bool IsPromotInfoReady()
        {
            return PromotSystemManagers.Instance().IsPromotBannerReady();
        }

        protected override PromotResponseBodyGameInfoAndResource GetPromotInfo()
        {
            return PromotSystemManagers.Instance().GetPromotBannerInfo();
        }
    }

}
