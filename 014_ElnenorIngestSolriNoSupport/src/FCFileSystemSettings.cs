using Engine.Utility;

namespace Elnenor.Ingest.SolriNoSupport
{
    /// <summary>
    /// Provides a container for the SolriNo settings.
    /// </summary>
    public class FCFileSystemSettings
    {
        #region Constructor

        /// <summary>
        /// Creates a new instance of FCFileSystemSettings class.
        /// </summary>
        public FCFileSystemSettings()
        {
            // These defaults apply to every new instance, including the fallbacks callers create
            // when Deserialize returns null. TargetBitrate 1000000 bit/s is 1 Mbit/s, and
            // StartBitrate 10000 bit/s is 10 kbit/s.
            TargetBitrate = 1000000;
            StartBitrate = 10000;
            TransferMode = 4;
            UseCongestionControl = true;
            VerifyIntegrity = true;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the host.
        /// </summary>
        public string Host { get; set; }

        /// <summary>
        /// Gets or sets the root directory.
        /// </summary>
        public string RootDirectory { get; set; }

        /// <summary>
        /// Gets or sets the user name.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        ///  Gets or sets the target bitrate (bit/sec).
        /// </summary>
        public int TargetBitrate { get; set; }

        /// <summary>
        /// Gets or sets the start bitrate (bit/sec).
        /// </summary>
        public int StartBitrate { get; set; }

        /// <summary>
        /// Gets or sets the transfer mode.
        /// </summary>
        public int TransferMode { get; set; }

        /// <summary>
        /// Gets or sets the use congestion control.
        /// </summary>
        public bool UseCongestionControl { get; set; }

        /// <summary>
        /// Gets or sets the check file CRC.
        /// </summary>
        public bool VerifyIntegrity { get; set; }
        #endregion

        #region Deserializing

        /// <summary>
        /// Gets a FCFileSystemSettings object from a serialized XML string.
        /// </summary>
        /// <param name="base64XML">A Base64 encoded XML string containing the serialized object.</param>
        /// <returns>Base64 decoded FCFileSystemSettings object.
        /// <code>Null</code> will be returned if the serialization failed.</returns>
        public static FCFileSystemSettings Deserialize(string base64XML)
        {
            // Null means the text could not be read. FCFileSystemType.Create and the settings
            // panel then use defaults, while GetConnectionString returns null.
            return (FCFileSystemSettings)ObmenoSerializationHelper.DeserializeXML(base64XML, typeof(FCFileSystemSettings), true);
        }

        #endregion

        #region Serializing

        /// <summary>
        /// Serializes the current FCFileSystemSettings object to a XML string.
        /// </summary>
        /// <returns>XML string containing this object.
        /// <code>Null</code> will be returned if the serialization failed.</returns>
        public string SerializeToBase64String()
        {
            // The returned string is what Deserialize reads back. The settings UI provider stores
            // it as SerializedSettings.
            return ObmenoSerializationHelper.SerializeToXML(this, true);
        }

        #endregion
    }
}
