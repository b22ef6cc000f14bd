namespace Elnenor.Communication
{
    /// <summary>
    /// Event data for authentication.
    /// </summary>
    public class AuthenticateClientEventArgs
    {
        /// <summary>
        /// Handlers set Deny to refuse the client. Client, user and password are fixed at
        /// construction, because their setters are private.
        /// </summary>
        private ICommunicationClient m_Client;

        private string m_User;

        private string m_Password;

        /// <summary>
        /// Deny starts as the value passed to the constructor, so a handler sees any earlier
        /// decision and may change it.
        /// </summary>
        private bool m_Deny;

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
        /// Gets the username.
        /// </summary>
        public string User
        {
            get
            {
                return m_User;
            }

            private set
            {
                m_User = value;
            }
        }

        /// <summary>
        /// Gets the password.
        /// </summary>
        public string Password
        {
            get
            {
                return m_Password;
            }

            private set
            {
                m_Password = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to authenticate the client.
        /// </summary>
        public bool Deny
        {
            get
            {
                return m_Deny;
            }

            set
            {
                m_Deny = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthenticateClientEventArgs"/> class.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="deny">if set to <c>true</c> [deny].</param>
        /// <param name="user">The user.</param>
        /// <param name="pass">The pass.</param>
        public AuthenticateClientEventArgs(ICommunicationClient client, bool deny, string user, string pass)
        {
            Client = client;
            User = user;
            Password = pass;
            Deny = deny;
        }
    }
}
