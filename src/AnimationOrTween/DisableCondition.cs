namespace AnimationOrTween
{
    /// <summary>
    /// What to do when we're told to play beyond the end of the sequence.
    /// </summary>

    public enum DisableCondition
    {
        DisableAfterReverse = -1,
        /// <summary>
        /// Negative, zero and positive match the sign of Direction.
        /// </summary>
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }
}
