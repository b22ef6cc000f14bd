namespace Engine.Events
{
    /// <summary>	
    /// This enum type is to specify the event type
    /// </summary>	
    public enum ObmenoEventType : int
    {
        /// <summary>	
        /// represent this event is something info, this is the defaule value
        /// </summary>	
        Info = 0,
        /// <summary>	
        /// represent this event is something warning
        /// </summary>		
        Warning = 1,
        /// <summary>	
        /// represent this event is something hapends with error
        /// </summary>		
        Error = 2,
    }
}
