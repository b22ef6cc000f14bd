/*
 * Implements IDebugLogger with empty methods, so code can log unconditionally while every start,
 * stop and write call is discarded.
 */
namespace Engine.Utility.Logging
{
    public class NullLogger : IDebugLogger
    {
        #region Implements

        public void Start()
        { }

        public void Stop()
        { }


        public void WriteByte(string text, byte data)
        { }

        public void WriteBytes(string text, byte[] data)
        { }

        public void WriteText(string text)
        {}
        #endregion        
    }
}
