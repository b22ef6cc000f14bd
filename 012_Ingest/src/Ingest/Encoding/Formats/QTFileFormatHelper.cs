using Engine.Encoding;
using Engine.Storage;
using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
    /// <summary>
    /// QT file format helper.
    /// </summary>
    internal class QTFileFormatHelper : ConfigurableFileFormatHelper
    {
        /// <summary>
        /// Update all tags for the file format profile.
        /// </summary>
        /// <param name="profile">The file format profile.</param>
        /// <param name="tags">The current profile tags.</param>
        /// <returns>True if operation completed sucessfully; else False.</returns>
        public override bool UpdateTags(IIngestProfile profile, Tags tags)
        {
            // Fixed tags are used; no encoder settings are read for this format.
            tags[Tags.Codec] = "MPEG-4 Video";
            tags[Tags.Container] = "Quicktime";
            return true;
        }
    }
}
