using Engine.Encoding;
using Engine.Storage;
using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
    /// <summary>
    /// StreamCopy file format helper.
    /// </summary>
    internal class StreamCopyFileFormatHelper : ConfigurableFileFormatHelper
    {
        /// <summary>
        /// Update all tags for the file format profile.
        /// </summary>
        /// <param name="profile">The file format profile.</param>
        /// <param name="tags">The current profile tags.</param>
        /// <returns>True if operation completed sucessfully; else False.</returns>
        public override bool UpdateTags(IIngestProfile profile, Tags tags)
        {
            // Fixed tags are used; no encoder settings are read for stream copy.
            tags[Tags.Codec] = "KLV/Mov/StreamCopy";
            tags[Tags.Container] = "MXF SContainer";

            return true;
        }
    }
}
