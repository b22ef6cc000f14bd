namespace Engine.Threading
{
    /// <summary>
    /// Specifies the running state of a worker loop.
    /// </summary>
    public enum State : int
    {
        /// <summary>
        /// 0 keeps looping, 1 lets the loop idle, and 2 ends it.
        /// </summary>
        Continue = 0,
        Idle = 1,
        Exit = 2,
    }
}
