namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Types of states the video capture overlay UI can be.
    /// </summary>
    public enum VideoCaptureOverlayState
    {
        /// <summary>
        /// Overlay is an unknown state.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// Overlay is set to show and visible
        /// </summary>
        Shown = 1,

        /// <summary>
        /// Overlay is set to show and is recording.
        /// </summary>
        Started = 2,

        /// <summary>
        /// Overlay is hidden, video is recorded.
        /// </summary>
        Stopped = 3,

        /// <summary>
        /// Overlay is dismissed, video is not recorded.
        /// </summary>
        Dismissed = 4,
    }
}
