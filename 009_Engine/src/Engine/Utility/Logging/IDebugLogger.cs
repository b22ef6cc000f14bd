namespace Engine.Utility.Logging
{
    /// <summary>
    /// Defines a logger for debug output.
    /// </summary>
    public interface IDebugLogger
    {
        void Start();
        void Stop();
        /// <summary>
        /// Writes a label followed by the byte data.
        /// </summary>
        void WriteByte(string text, byte data);
        void WriteBytes(string text, byte[] data);
        void WriteText(string text);
    }
}
