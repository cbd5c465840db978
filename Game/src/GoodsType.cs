/// <summary>
/// Two goods kinds, bat and ball; bat has the value 0 and ball the value 1.
/// </summary>
public enum GoodsType
{
    bat,
    ball,
}
