namespace Engine.Events
{
    /// <summary>	
    /// Specifies priority of event handlers in the invocation list. 
    /// </summary>  
    public enum InvokePriority : int
    {
        /// <summary>
        /// The lowest priority.
        /// </summary>	
        Lowest = 0,
        /// <summary>
        /// The low priority.
        /// </summary>	
        Low = 1,
        /// <summary>
        /// The normal priority.
        /// </summary>	
        Normal = 2,
        /// <summary>
        /// The high priority.
        /// </summary>	
        High = 3,
        /// <summary>
        /// The higest priority.
        /// </summary>	
        Highest = 4,
    }
}
