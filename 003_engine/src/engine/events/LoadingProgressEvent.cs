namespace engine.events
{
    /// <summary>
    /// Progress of a loading stage (percent and a message), for the loading window.
    /// </summary>
    public class LoadingProgressEvent : DependSceneEvent<LoadingProgressEvent, LoadingProgressEventArgs>
    { }

    public class LoadingProgressEventArgs
    {
        /// <summary>
        /// One instance reused by every dispatch.
        /// </summary>
        public static readonly LoadingProgressEventArgs CacheEvent = new LoadingProgressEventArgs();

        public float progress;
        public string message;
    }

    /// <summary>
    /// The map's tiles started (isStart) or finished loading.
    /// </summary>
    public class ChangeMapLoadingStateEvent : DependSceneEvent<ChangeMapLoadingStateEvent, ChangeMapLoadingStateEventArgs>
    { }

    public class ChangeMapLoadingStateEventArgs
    {
        public static readonly ChangeMapLoadingStateEventArgs CacheEvent = new ChangeMapLoadingStateEventArgs();

        public bool isStart;
    }
}
