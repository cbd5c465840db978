/*
 * Lists the positions a banner can take, Top or Botton.
 */
namespace PromotSystem
{
    public enum PromotBannerPosition
    {
        Top,
        Botton
    }
}
