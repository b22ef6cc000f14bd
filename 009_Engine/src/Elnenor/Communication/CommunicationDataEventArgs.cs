namespace Elnenor.Communication
{
    /// <summary>
    /// Defines the root class the communication data events.
    /// </summary>
    public class CommunicationDataEventArgs
    {
        /// <summary>
        /// The array is stored as passed, not copied, so a change made by the sender or by a
        /// handler is seen by every later reader.
        /// </summary>
        private byte[] m_DataBytes;

        private object m_Source;

        /// <summary>
        /// Gets the data bytes.
        /// </summary>
        public byte[] DataBytes
        {
            get
            {
                return m_DataBytes;
            }

            private set
            {
                m_DataBytes = value;
            }
        }

        /// <summary>
        /// Gets the source agent.
        /// </summary>
        public object Source
        {
            get
            {
                return m_Source;
            }

            private set
            {
                m_Source = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationDataEventArgs"/> class.
        /// </summary>
        /// <param name="data">The data bytes.</param>
        public CommunicationDataEventArgs(byte[] data)
        {
            DataBytes = data;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationDataEventArgs"/> class.
        /// </summary>
        /// <param name="data">The data bytes.</param>
        /// <param name="src">The src.</param>
        public CommunicationDataEventArgs(byte[] data, object src)
            : this(data)
        {
            // Source stays null with the one-argument constructor; the UDP client passes itself
            // only when it was created by a server.
            Source = src;
        }
    }
}
