/// <summary>
/// Game levels numbered from 0; Count, at 14, equals the number of members before it.
/// </summary>
public enum GameLevelType
{
    Loading,
    LoadReward,
    Title,
    Arcade,
    Survival,
    Course,
    IsCourse,
    war,
    FancyChapters,
    Fancy01,
    Fancy02,
    Fancy03,
    Fancy04,
    Fancy05,
    Count,
}
