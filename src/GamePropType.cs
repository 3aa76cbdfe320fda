/// <summary>
/// Prop kinds numbered from 0; None, at 5, follows the five others.
/// </summary>
public enum GamePropType
{
    Magnet,
    Large,
    Rainbow,
    AddBall,
    Reward,
    None
}
