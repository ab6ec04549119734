namespace AnimationOrTween
{
    /// <summary>
    /// Direction that the Tween class will play in.
    /// </summary>

    [DoNotObfuscateNGUI]
    public enum Direction
    {
        /// <summary>
        /// Reverse and Forward are negatives of each other, so negating a value flips the
        /// direction.
        /// </summary>
        Reverse = -1,
        /// <summary>
        /// Toggle is zero, the one value that matches neither play direction.
        /// </summary>
        Toggle = 0,
        /// <summary>
        /// DisableCondition uses the same signs: -1 pairs with Reverse and 1 with Forward.
        /// </summary>
        Forward = 1,
    }

    /// <summary>
    /// What to do if the animation or particle on a disabled object is played.
    /// </summary>

    [DoNotObfuscateNGUI]
    public enum DisableCondition
    {
        /// <summary>
        /// Disable after the animation finishes playing in reverse.
        /// </summary>

        DisableAfterReverse = -1,

        /// <summary>
        /// Do not disable the object.
        /// </summary>

        DoNotDisable = 0,

        /// <summary>
        /// Disable after the animation finishes playing in a forward direction.
        /// </summary>

        DisableAfterForward = 1,
    }

    /// <summary>
    /// What to do if the animation or particle on a disabled object is played.
    /// </summary>

    [DoNotObfuscateNGUI]
    public enum EnableCondition
    {
        /// <summary>
        /// Do nothing. Leave the disabled game object as-is.
        /// </summary>

        DoNothing = 0,

        /// <summary>
        /// Enable the object and play the particles from the beginning.
        /// </summary>

        EnableThenPlay = 1,

        /// <summary>
        /// Play the particles as if nothing happened, keeping the disabled object disabled.
        /// </summary>

        IgnoreDisabledState = 2,
    }

}
