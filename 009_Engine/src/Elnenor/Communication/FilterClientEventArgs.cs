namespace Elnenor.Communication
{
    /// <summary>
    /// Event data for filtering accepting connection.
    /// </summary>
    public class FilterClientEventArgs
    {
        /// <summary>
        /// Reject starts false and only a handler changes it. The client cannot be replaced,
        /// because its setter is private.
        /// </summary>
        private ICommunicationClient m_Client;

        private bool m_Reject;

        /// <summary>
        /// Gets the client.
        /// </summary>
        public ICommunicationClient Client
        {
            get
            {
                return m_Client;
            }

            private set
            {
                m_Client = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to reject.
        /// </summary>
        public bool Reject
        {
            get
            {
                return m_Reject;
            }

            set
            {
                m_Reject = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FilterClientEventArgs"/> class.
        /// </summary>
        /// <param name="client">The client.</param>
        public FilterClientEventArgs(ICommunicationClient client)
        {
            Client = client;
        }
    }
}
