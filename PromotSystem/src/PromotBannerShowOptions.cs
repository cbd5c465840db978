/*
 * Serializable pair of banner position and size type. It defaults to Top and Banner when built
 * without arguments.
 */
using System;

namespace PromotSystem
{
    [Serializable]
    public class PromotBannerShowOptions
    {

        public PromotBannerPosition Position;

        public PromotBannerType Size;

        public PromotBannerShowOptions()
        {
            Position = PromotBannerPosition.Top;
            Size = PromotBannerType.Banner;
        }

        public PromotBannerShowOptions(PromotBannerPosition targetPosition, PromotBannerType targetSize)
        {
            Position = targetPosition;
            Size = targetSize;
        }
    }
}
