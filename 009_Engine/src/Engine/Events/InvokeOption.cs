namespace Engine.Events
{
    /// <summary>	
    /// Specifies invoke thread option.
    /// </summary>	
    public enum InvokeOption
    {
        /// <summary>
        /// Invoke in thread pool.
        /// </summary>	
        ThreadPool,
        /// <summary>
        /// Invoke in UI thread.
        /// </summary>	
        UIThread,
        /// <summary>
        /// Invoke in UI thread and waiting for the execution.
        /// </summary>	
        Blocking,
        /// <summary>
        /// When publishing: each subscriber's own option.
        /// </summary>
        Default,
    }
}
