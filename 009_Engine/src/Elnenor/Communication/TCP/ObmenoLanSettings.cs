using System.Xml.Serialization;

namespace Elnenor.Communication.TCP
{
    /// <summary>
    /// Defines a LAN connection.
    /// </summary>
    public class ObmenoLANSettings
    {
        /// <summary>
        /// The IP address. Valid type of values are:
        /// 1. IP address in 4 octets decimal format. (xxx.xxx.xxx.xxx)
        /// 2. Sockets machine address.eg: myDevice => the EthernetAddress property will return 'myDevice'
        /// </summary>
        [XmlAttribute]
        public string IP;
        /// <summary>
        /// The port number. Defult is 1024.
        /// </summary>
        [XmlAttribute]
        public int PortNo;
        /// <summary>
        /// The socket protocol. Defult is TCP.
        /// </summary>
        [XmlAttribute]
        public ObmenoNetworkProtocolType Protocol;

        [XmlAttribute]
        public string LocalIPAddress;

        [XmlAttribute]
        public bool UseDefaultAdapter;

        /// <summary>
        /// Initialize default values.
        /// </summary>
        public ObmenoLANSettings()
        {
            UseDefaultAdapter = true;
            IP = "127.0.0.1";
            Protocol = ObmenoNetworkProtocolType.TCP;
            PortNo = 1024;
        }

        /// <summary>
        /// Returns the clone of this instance.
        /// </summary>
        /// <returns></returns>
        public ObmenoLANSettings Clone()
        {
            // MemberwiseClone is enough while every field is a string, number, bool or enum; a
            // reference-type field would be shared with the clone.
            return (ObmenoLANSettings)this.MemberwiseClone();
        }

        /// <summary>
        /// Determines whether [is same] [the specified other].
        /// </summary>
        /// <param name="other">The other.</param>
        /// <returns></returns>
        public bool IsSame(ObmenoLANSettings other)
        {
            if (other == null)
                return false;

            if (IP != other.IP ||
                PortNo != other.PortNo ||
                Protocol != other.Protocol ||
                LocalIPAddress != other.LocalIPAddress ||
                UseDefaultAdapter != other.UseDefaultAdapter)
                return false;

            return true;
        }
    }
}
