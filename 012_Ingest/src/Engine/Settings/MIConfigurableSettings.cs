/*
 * Keeps a component's configuration either as a raw XML string in CustomSettings or as property
 * groups in Settings, filled from an IMIConfigurable by RefreshSettings. GetProperty and GetValue
 * walk only the first group, searching its sub-groups depth first. Custom XML serialization writes
 * CustomSettings when it is non-empty and otherwise the first group inside a Settings element.
 * ReadXml reads back whichever of the two forms comes first, and CopyTo and Clone carry both
 * fields over.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json;
using IngestCoreLib;

namespace Engine.Settings
{
    /// <summary>
    /// Generic settings for configurable format settings
    /// </summary>
    public class MIConfigurableSettings : IFileFormatSettings, ICopyable, IXmlSerializable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MIConfigurableSettings()
        {
            // Starts empty rather than null so CopyTo, addGroups and ReadXml can clear or append
            // without creating it.
            Settings = new List<MI2CompPropertyGroupInfo>();
        }

        /// <summary>
        /// Clone the settings to the other object
        /// </summary>
        /// <param name="dest">Destation object</param>
        public void CopyTo(ICopyable dest)
        {
            // The cast throws for any other ICopyable. The group list is cleared and refilled with
            // the same group objects, so source and destination share the groups themselves rather
            // than copies.
            MIConfigurableSettings mid = (MIConfigurableSettings)dest;
            mid.CustomSettings = CustomSettings;
            mid.Settings.Clear();
            mid.Settings.AddRange(Settings);
        }

        /// <summary>
        /// Clone the current object
        /// </summary>
        /// <returns>Cloned object</returns>
        public MIConfigurableSettings Clone()
        {
            // Activator creates the runtime type, so cloning an MI2H264Settings yields an
            // MI2H264Settings. This needs a public parameterless constructor, which each subclass
            // shown declares.
            MIConfigurableSettings t = (MIConfigurableSettings)Activator.CreateInstance(this.GetType());
            this.CopyTo(t);
            return t;
        }
        /// <summary>
        /// Custom settings - Marked serialized xml
        /// </summary>
        public string CustomSettings;
        /// <summary>
        /// Property group hierarchy
        /// </summary>
        [XmlArrayItem(ElementName = "PropertyGroup")]
        public List<MI2CompPropertyGroupInfo> Settings;

        /// <summary>
        /// Refresh settings
        /// </summary>
        /// <param name="comp">Configurable object</param>
        public void RefreshSettings(IMIConfigurable comp)
        {
            // A custom-serializing component replaces the groups with its own string. Otherwise
            // the groups are rebuilt while CustomSettings is left as it was, and WriteXml prefers
            // a non-empty CustomSettings over the groups.
            if (comp.CustomSerialization)
            {
                Settings.Clear();
                CustomSettings = comp.Serialize();
            }
            else
            {
                addGroups(Settings, comp.Properties as object[]);
            }
        }

        /// <summary>
        /// Recursive function to process property group hierarchy into settings
        /// </summary>
        /// <param name="list"></param>
        /// <param name="propGroups"></param>
        private void addGroups(List<MI2CompPropertyGroupInfo> list, object[] propGroups)
        {
            // The list is cleared first so repeated refreshes do not accumulate. Entries that are
            // not IMIPropertyGroup are skipped, and this method wraps only the top-level groups
            // without recursing itself.
            list.Clear();
            for (int i = 0; i < propGroups.Length; i++)
            {
                IMIPropertyGroup ct = propGroups[i] as IMIPropertyGroup;
                if (ct != null)
                {
                    list.Add(new MI2CompPropertyGroupInfo(ct));
                }
            }
        }

        /// <summary>
        /// Get the value of the property
        /// </summary>
        /// <param name="groupName">Groupname</param>
        /// <param name="name">Property name</param>
        /// <returns>Value or null</returns>
        public object GetValue(string groupName, string name)
        {
            // A null result cannot tell a missing property from one whose value is null;
            // GetProperty can.
            MI2CompPropertyInfo pinfo = GetProperty(groupName, name);
            if (pinfo != null)
                return pinfo.Value;
            return null;
        }

        /// <summary>
        /// Get the property
        /// </summary>
        /// <param name="groupName">Group name</param>
        /// <param name="name">Property name</param>
        /// <returns>The property or null</returns>
        public MI2CompPropertyInfo GetProperty(string groupName, string name)
        {
            // Only Settings[0] is searched; any further groups in the list are never looked at.
            if (Settings != null && Settings.Count > 0)
                return GetProperty(Settings[0], groupName, name);
            return null;
        }

        /// <summary>
        /// Get the properrty recursevely
        /// </summary>
        /// <param name="groupName">Group name</param>
        /// <param name="name">Property name</param>
        /// <returns>The property or null</returns>
        private MI2CompPropertyInfo GetProperty(MI2CompPropertyGroupInfo group, string groupName, string name)
        {
            if (group == null)
                return null;
            // Names match by exact, case-sensitive comparison. When the group name matches, only
            // its direct properties are checked and its sub-groups are not entered. For example,
            // asking for group Video and property Bitrate finds Bitrate directly under Video, but
            // this call returns null when Bitrate sits in a group nested inside Video.
            if (group.Name == groupName)
            {
                for (int i = 0; i < group.Properties.Count; i++)
                {
                    MI2CompPropertyInfo ct = group.Properties[i] as MI2CompPropertyInfo;
                    if (ct != null && ct.Name == name)
                        return ct;
                }
            }
            else if (group.Properties != null)
            {
                for (int i = 0; i < group.Properties.Count; i++)
                {
                    MI2CompPropertyGroupInfo ct = group.Properties[i] as MI2CompPropertyGroupInfo;
                    if (ct != null)
                    {
                        // Depth-first search: the first match in list order wins, and later groups
                        // with the same names are never reached.
                        MI2CompPropertyInfo res = GetProperty(ct, groupName, name);
                        if (res != null)
                            return res;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Processes seri/deserialize
        /// </summary>
        /// <returns>Schema or null</returns>
        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read XML
        /// </summary>
        /// <param name="reader">XML Reader</param>
        public void ReadXml(XmlReader reader)
        {
            // Consumes the start tag of the element that wraps this object; the first child after
            // it decides which of the two forms is read.
            reader.ReadStartElement();

            if (reader.Name == "CustomSettings")
            {
                // ReadInnerXml returns the child's content as a raw string and moves the reader
                // past its end tag, mirroring WriteRaw in WriteXml.
                CustomSettings = reader.ReadInnerXml();
            }
            else if (reader.Name == "Settings")
            {
                if (Settings == null)
                {
                    Settings = new List<MI2CompPropertyGroupInfo>();
                }
                try
                {
                    if (!reader.IsEmptyElement)
                    {
                        // Enters Settings and deserializes a single group, matching WriteXml,
                        // which writes at most one. Any exception while reading it is swallowed,
                        // and the groups read so far stay.
                        reader.ReadStartElement();
                        XmlSerializer xs = new XmlSerializer(typeof(MI2CompPropertyGroupInfo));
                        MI2CompPropertyGroupInfo pi = (MI2CompPropertyGroupInfo)xs.Deserialize(reader);
                        if (pi != null)
                        {
                            Settings.Add(pi);
                        }
                        reader.ReadEndElement();
                    }
                }
                catch
                {
                }
            }
            // The reader can still be on an empty element here, for example a Settings element
            // with no group. Skip steps over it so the next call meets the wrapper's end tag.
            if (reader.IsEmptyElement)
                reader.Skip();
            reader.ReadEndElement();
        }

        /// <summary>
        /// Write the settings
        /// </summary>
        /// <param name="writer">XmlWriter</param>
        public void WriteXml(XmlWriter writer)
        {
            // The string goes out unescaped, so it must already be well-formed XML for
            // ReadInnerXml to return it intact on reading.
            if (!string.IsNullOrEmpty(CustomSettings))
            {
                writer.WriteStartElement("CustomSettings");
                writer.WriteRaw(CustomSettings);
                writer.WriteEndElement();
            }
            else
            {
                XmlSerializer xs = new XmlSerializer(typeof(MI2CompPropertyGroupInfo));
                try
                {
                    // With an empty list this writes an empty Settings element, which ReadXml
                    // passes over through its empty-element path. Any exception during writing is
                    // ignored.
                    writer.WriteStartElement("Settings");
                    if (Settings != null && Settings.Count > 0)
                    {
                        xs.Serialize(writer, Settings[0]);
                    }
                    writer.WriteEndElement();
                }
                catch
                {
                }
            }
        }
    }
}
