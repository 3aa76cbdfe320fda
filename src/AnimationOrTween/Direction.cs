namespace AnimationOrTween
{
    /// <summary>
    /// Which way a tween or animation should play.
    /// </summary>

    public enum Direction
    {
        Reverse = -1,
        /// <summary>
        /// The values are a sign: -1 backward, 1 forward, 0 neither.
        /// </summary>
        Toggle = 0,
        Forward = 1,
    }
}
