/*
 * Lists the event kinds Impression, Click and StartUp, numbered from zero.
 */
namespace PromotSystem
{
    public enum PromotEventType
    {
        Impression,
        Click,
        StartUp,
    }
}
