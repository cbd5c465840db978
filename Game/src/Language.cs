/// <summary>
/// The texts the game shows.
/// </summary>
public static class Language
{
    /// <summary>
    /// {0} is the target distance.
    /// </summary>
    public static string tipTipLevel = "Target: {0}m";
    /// <summary>
    /// One text a FillType, in its order.
    /// </summary>
    public static string[] fillTip = { "Out of HITS! Get 3 more?", "Out of ADJUSTMENT! Get 30 seconds more?" };
    public static string noEnoughMoney = "Not enough coins. Get more in the store?";
    public static string GetCoinByRun = "Coins for this hit";
    public static string GetCoinByOnhook = "Coins earned while you were away";
}
