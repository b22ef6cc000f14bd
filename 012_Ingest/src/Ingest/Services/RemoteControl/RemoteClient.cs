/*
 * Holds one remote connection's address and the password it sent, checked against the
 * application's remote settings.
 */
using static Elnenor.Utility.CASCarrier;

namespace Ingest.Services.RemoteControl
{
    class RemoteClient
    {
        public string m_IP;
        public string m_Password;
        Engine.IIngestManager m_IngestManager;

        public RemoteClient(ConnectionInfo _connectionInfo, Engine.IIngestManager mng) {
            m_IngestManager = mng;
            this.m_IP = _connectionInfo.IP;
        }

        public bool Login(string _password) {
            this.m_Password = _password;

            // The attempted password is stored even when it does not match, and PasswordIsEnabled
            // is not consulted here.
            if (this.m_Password == m_IngestManager.ApplicationSettings.RemoteSettings.Password)
            {
                //Authenticated
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool IsAuthenticated
        {
            get
            {
                // Settings are read again on each call, so a changed password applies to existing
                // clients; when passwords are disabled, every client counts as authenticated.
                if (m_IngestManager.ApplicationSettings.RemoteSettings.PasswordIsEnabled)
                    return this.m_Password == m_IngestManager.ApplicationSettings.RemoteSettings.Password;
                else
                    return true;
            }
        }

    }
}
