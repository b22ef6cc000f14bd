/*
 * Declares the MPEG format settings, which take all behavior from MIConfigurableSettings.
 */
using IngestCoreLib;

namespace Engine.Settings
{
    public class MI2MPEGSettings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MI2MPEGSettings()
        {
        }
    }
}
