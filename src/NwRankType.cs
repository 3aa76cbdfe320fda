/// <summary>
/// Two ranking categories: Score is 0 and Combo is 1.
/// </summary>
public enum NwRankType
{
    Score,
    Combo
}
