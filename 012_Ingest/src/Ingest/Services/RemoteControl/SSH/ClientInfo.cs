/*
 * Holds the state kept for one SSH client: whether it has authenticated and the SessionChannel it
 * uses. Both are plain get/set properties without checks, so whoever creates the object must set
 * them.
 */
using Engine.Utility;
using Engine.Utility.Language;
using Engine;
using Engine.Settings;
using Engine.Encoding;
using Elnenor.Communication;
using Elnenor.SSH.Services;
using MI2Database;

namespace Ingest.Services.RemoteControl.SSH
{
    class ClientInfo
    {
        #region private fields

        /// <summary>
        /// False until it is set.
        /// </summary>
        private bool m_IsAuthenticated;
        private SessionChannel m_Channel;
        #endregion
        public bool IsAuthenticated
        {
            get
            {
                return m_IsAuthenticated;
            }
            set
            {
                m_IsAuthenticated = value;
            }
        }

        public SessionChannel Channel
        {
            get
            {
                return m_Channel;
            }
            set
            {
                m_Channel = value;
            }
        }
    }
}
