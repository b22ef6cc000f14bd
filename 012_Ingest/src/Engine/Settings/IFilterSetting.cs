using System.IO;

namespace Engine.Settings
{
    /// <summary>
    /// One video filter of a profile. Type is the filter name handed to the engine's
    /// AddVideoFilter, FileInfo a file holding the filter's settings for SetVideoFilter.
    /// </summary>
    [System.Xml.Serialization.XmlInclude(typeof(OverlayFilterSettings))]
    public abstract class IFilterSetting
    {
        [System.Xml.Serialization.XmlAttribute]
        public abstract string Type { get; set; }

        public abstract FileInfo FileInfo { get; }

        /// <summary>
        /// Copies this filter into _setting (a new one when null) and returns it.
        /// </summary>
        public abstract IFilterSetting CopyTo(IFilterSetting _setting);
    }
}
