/// <summary>
/// What a refill gives: undo hits, or steering energy.
/// </summary>
public enum FillType
{
    resetCount,
    reviseEnergy,
}
