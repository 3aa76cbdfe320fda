namespace AnimationOrTween
{
    /// <summary>
    /// What to do when we're told to play but the object is currently disabled.
    /// </summary>

    public enum EnableCondition
    {
        /// <summary>
        /// Zero is the default for an unset field.
        /// </summary>
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}
