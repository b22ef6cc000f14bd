/*
 * Holds license limits and feature flags, each serialized as an XML attribute named exactly like
 * its property.
 */
using System.Xml.Serialization;

namespace Ingest.Services.RemoteControl.Agent
{
    public class LicenseInfo
    {
        [XmlAttribute]
        public int MaxEncoders { get; set; }
        [XmlAttribute]
        public int MaxProfiles { get; set; }
        [XmlAttribute]
        public string ProfileLicense { get; set; }
        [XmlAttribute]
        public string SourceLicenseType { get; set; }
        [XmlAttribute]
        public bool HasJ2KLicense { get; set; }
        [XmlAttribute]
        public bool HasPPPLicense { get; set; }
        /// <summary>
        /// Kept as plain text, so no date format is checked here.
        /// </summary>
        [XmlAttribute]
        public string ExpireDate { get; set; }
        [XmlAttribute]
        public string LicenseID { get; set; }
    }
}
