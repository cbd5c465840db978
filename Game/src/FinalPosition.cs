/// <summary>
/// Where a reward animation ends.
/// </summary>
public class FinalPosition
{
    public enum PositionType
    {
        Money,
    }
}
