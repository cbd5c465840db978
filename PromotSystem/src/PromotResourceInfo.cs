/*
 * Declares enums for the target platform, resource info loader states and resource kinds.
 */
using LitJson;

namespace PromotSystem
{
    public enum PromotPlatformType
    {
        /// <summary>
        /// Unknown is set to -1, so Android counts from 0 and IOS is 1.
        /// </summary>
        Unknown = -1,
        Android,
        IOS,
    }

    public enum PromotResourceInfoLoaderState
    { 
        None,
        InRequesting,
        Success,
        Failed,
        DelayInRequesting,
    }
    
	public enum PromotResourceType
	{
        Icon,
        InterstitialHouseAd,
        RectangleHouseAd,
        FullScreenHouseAd,
        ShortVideo,
    }
}
