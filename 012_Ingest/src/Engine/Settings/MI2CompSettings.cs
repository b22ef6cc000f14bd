/*
 * Turns engine property groups into a tree of serializable records: a group holds properties and
 * nested groups, and each property keeps its value as text plus a type name. The group constructor
 * that takes an engine group walks its items recursively. When XML is read, the XmlArrayItem
 * element names decide which class each child becomes.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Globalization;

namespace Engine.Settings
{
    public class MI2CompPropertyInfo : MI2CompProperty
    {
        [XmlAttribute]
        public string Name;
        [XmlAttribute]
        public string Value;
        [XmlAttribute]
        public string Type;
        [XmlAttribute]
        public string UpdatePolicy;
        [XmlAttribute]
        public bool IsVisible;
        [XmlAttribute]
        public bool Serializable;

        /// <summary>
        /// IsVisible defaults to true here, while Serializable stays false.
        /// </summary>
        public MI2CompPropertyInfo()
        {
            IsVisible = true;
        }

        public MI2CompPropertyInfo(IngestCoreLib.IMIProperty prop)
        {
            this.Name = prop.Name;
            // Byte arrays become Base64 text and other values use ToString; a null Value throws
            // NullReferenceException.
            this.Value = prop.Value is byte[] ? Convert.ToBase64String((byte[])prop.Value) : prop.Value.ToString();
            // Cuts the first seven characters of the full type name, which removes "System." for
            // types in that namespace: System.Int32 becomes "int32" and System.Byte[] becomes
            // "byte[]".
            this.Type = prop.Value.GetType().ToString().Remove(0, 7).ToLower(CultureInfo.InvariantCulture);
            // Stored as the enum's numeric value in text form.
            this.UpdatePolicy = ((Int32)prop.UpdatePolicy).ToString();
            this.IsVisible = prop.IsVisible;
            this.Serializable = prop.Serializable;
        }

        public MI2CompPropertyInfo(string _Name, string _Value, string _Type, string _UpdatePolicy) : this(_Name, _Value, _Type, _UpdatePolicy, true)
        {
        }

        public MI2CompPropertyInfo(string _Name, string _Value, string _Type, string _UpdatePolicy, bool _isVisible)
        {
            this.Name = _Name;
            this.Value = _Value;
            this.Type = _Type;
            this.UpdatePolicy = _UpdatePolicy;
            this.IsVisible = _isVisible;
        }
    }

    [XmlRoot("PropertyGroup")]
    public class MI2CompPropertyGroupInfo : MI2CompProperty
    {
        [XmlAttribute]
        public string Name;
        /// <summary>
        /// The two XmlArrayItem entries let one list hold both classes, written as PropertyGroup or
        /// Property elements and read back by those names.
        /// </summary>
        [XmlArrayItem(Type = typeof(MI2CompPropertyGroupInfo), ElementName = "PropertyGroup")]
        [XmlArrayItem(Type = typeof(MI2CompPropertyInfo), ElementName = "Property")]
        public List<MI2CompProperty> Properties;

        public MI2CompPropertyGroupInfo()
        {
        }

        public MI2CompPropertyGroupInfo(string _Name)
        {
            this.Name = _Name;
            this.Properties = new List<MI2CompProperty>();
        }

        /// <summary>
        /// Copies an engine property group with its nested groups and properties.
        /// </summary>
        public MI2CompPropertyGroupInfo(IngestCoreLib.IMIPropertyGroup group)
            : this(group.Name)
        {
            // Only an object[] is walked, and any other Properties value leaves the group empty.
            // Groups are tested before properties, and items that are neither are skipped.
            object[] props = group.Properties as object[];
            if (props == null)
                return;
            foreach (object obj in props)
            {
                if (obj is IngestCoreLib.IMIPropertyGroup subGroup)
                    this.Properties.Add(new MI2CompPropertyGroupInfo(subGroup));
                else if (obj is IngestCoreLib.IMIProperty prop)
                    this.Properties.Add(new MI2CompPropertyInfo(prop));
            }
        }
    }
}
