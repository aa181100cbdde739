namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// The desired gravity for popups, if applicable.
    /// </summary>
    public enum Gravity
    {
        /// <summary>
        /// Gravity at the top of the screen.
        /// </summary>
        TOP = 48,

        /// <summary>
        /// Gravity at the bottom of the screen.
        /// </summary>
        BOTTOM = 80,

        /// <summary>
        /// Gravity on the left of the screen.
        /// </summary>
        LEFT = 3,

        /// <summary>
        /// Gravity on the right of the screen.
        /// </summary>
        RIGHT = 5,

        /// <summary>
        /// Gravity at the center of the screen, horizontally.
        /// </summary>
        CENTER_HORIZONTAL = 1,
    }
}
