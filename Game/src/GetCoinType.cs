/// <summary>
/// Where coins come from: a hit, or time away (on hook).
/// </summary>
public enum GetCoinType
{
    run,
    onhook,
}
