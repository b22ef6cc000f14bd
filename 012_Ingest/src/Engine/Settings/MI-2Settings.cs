/*
 * Holds XML-serializable encoder settings: a parameter record that copies five fields from a
 * _MIParameter, and a profile that groups compression, output, filter and metadata settings, with
 * its display text taken from the compression part.
 */
using Engine.Utility;
using IngestCoreLib;
using System.Xml.Serialization;

namespace Engine.Settings
{
    public class MI2EncoderSourceParameter
    {
        /// <summary>
        /// The three fields tagged XmlAttribute serialize as attributes; Value and FriendlyValue,
        /// being object, serialize as child elements.
        /// </summary>
        [XmlAttribute]
        public ushort OwnerID;
        [XmlAttribute]
        public string GroupName;
        [XmlAttribute]
        public string Name;
        public object Value;
        public object FriendlyValue;

        /// <summary>
        /// XmlSerializer needs this parameterless constructor to build instances.
        /// </summary>
        public MI2EncoderSourceParameter()
        { }

        public MI2EncoderSourceParameter(_MIParameter parameter)
        {
            GroupName = parameter.GroupName;
            Name = parameter.Name;
            OwnerID = parameter.OwnerID;
            Value = parameter.Value;
            FriendlyValue = parameter.FriendlyValue;
        }

        public MI2EncoderSourceParameter Clone()
        {
            // The copy is shallow, so reference-typed Value or FriendlyValue objects stay shared
            // with the clone.
            return (MI2EncoderSourceParameter)this.MemberwiseClone();
        }
    }

    public class MI2EncoderProfileSettings
    {
        public MI2EncoderCompressionSettings Compression;
        public MI2OutputSettings Output;
        public FilterSettings Filters;
        public MLIntegration.MLMetadata Metadata;

        public override string ToString()
        {
            // Without compression settings, the type name from object.ToString is shown.
            if (Compression != null)
            {
                return Compression.ToString();
            }
            else
            {
                return base.ToString();
            }
        }
    }
}
