/*
 * Lists the kinds of banner that can be shown: SmartBanner or Banner.
 */
namespace PromotSystem
{
    public enum PromotBannerType
    {
        SmartBanner,
        Banner,
    }
}
