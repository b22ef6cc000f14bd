namespace Engine.Utility.Collections
{
    /// <summary>
    /// Byte queue the serial port readers fill: Write appends at the end, Length is what is held,
    /// Clear drops it all. Thread-safe.
    /// </summary>
    public class SlidingStream
    {
        private byte[] m_Buffer = new byte[512];
        private int m_Length;

        public int Length
        {
            get { lock (this) { return m_Length; } }
        }

        public void Write(byte[] data, int offset, int count)
        {
            lock (this)
            {
                if (m_Length + count > m_Buffer.Length)
                {
                    byte[] bigger = new byte[System.Math.Max(m_Buffer.Length * 2, m_Length + count)];
                    System.Array.Copy(m_Buffer, bigger, m_Length);
                    m_Buffer = bigger;
                }
                System.Array.Copy(data, offset, m_Buffer, m_Length, count);
                m_Length += count;
            }
        }

        public void Clear()
        {
            lock (this) { m_Length = 0; }
        }
    }
}
