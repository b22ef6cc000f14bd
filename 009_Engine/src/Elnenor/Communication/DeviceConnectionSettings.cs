using System.Xml.Serialization;
using Elnenor.Communication.COM;
using Elnenor.Communication.TCP;

namespace Elnenor.Communication
{
    /// <summary>
    /// Defines a device's connection settings.
    /// </summary>
    public class DeviceConnectionSettings
    {
        /// <summary>
        /// The connection type of the device.
        /// </summary>
        [XmlAttribute]
        public ObmenoConnectionType ConnectionType;

        /// <summary>
        /// <see cref="Elnenor.Communication.TCP.ObmenoLANSettings"/>LAN connection parameters.
        /// </summary>
        public ObmenoLANSettings LANSettings;

        /// <summary>
        /// The <see cref="Elnenor.Communication.COM.MtsCOMSettings"/> COM port connection parameters.
        /// </summary>
        public MtsCOMSettings COMSettings;

        /// <summary>
        /// Initialize default values.
        /// </summary>
        public DeviceConnectionSettings()
        {
            // LANSettings stays null by default, so IsSame returns false for LAN settings until it
            // is assigned.
            ConnectionType = ObmenoConnectionType.COM;
            COMSettings = new MtsCOMSettings();
        }

        /// <summary>
        /// Returns the clone this instance.
        /// </summary>
        /// <returns></returns>
        public DeviceConnectionSettings Clone()
        {
            DeviceConnectionSettings clone = new DeviceConnectionSettings();
            clone.ConnectionType = ConnectionType;
            // Each settings object is replaced by the result of its own Clone, and a null stays
            // null.
            clone.COMSettings = COMSettings != null ? COMSettings.Clone() : null;
            clone.LANSettings = LANSettings != null ? LANSettings.Clone() : null;

            return clone;
        }

        /// <summary>
        /// Determines whether [is same] [the specified other].
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns></returns>
        public bool IsSame(DeviceConnectionSettings other)
        {
            if (other == null)
                return false;

            if (ConnectionType != other.ConnectionType)
                return false;

            // Only the settings of the active connection type are compared, so the other kind may
            // differ. Two null settings count as different, not equal.
            if (ConnectionType == ObmenoConnectionType.COM)
            {
                if (COMSettings == null || other.COMSettings == null)
                    return false;

                return COMSettings.IsSame(other.COMSettings);
            }

            if (LANSettings == null || other.LANSettings == null)
                return false;

            return LANSettings.IsSame(other.LANSettings);
        }
    }
}
