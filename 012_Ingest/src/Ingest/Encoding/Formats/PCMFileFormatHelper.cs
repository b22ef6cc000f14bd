using Engine.Encoding;
using Engine.Storage;
using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
    /// <summary>
    /// The PCM file format helper.
    /// </summary>
    internal class PCMFileFormatHelper : ConfigurableFileFormatHelper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PCMFileFormatHelper"/> class.
        /// </summary>
        public PCMFileFormatHelper()
        {
            // The audio output type is set at construction so callers treat this profile as
            // audio-only before any tags exist.
            OutputType = FileFormatHelperBase.ProfileOutputType.Audio;
        }

        /// <summary>
        /// Update all tags for the file format profile.
        /// </summary>
        /// <param name="profile">The file format profile.</param>
        /// <param name="tags">The current profile tags.</param>
        /// <returns>True if operation completed sucessfully; else False.</returns>
        public override bool UpdateTags(IIngestProfile profile, Tags tags)
        {
            // Fixed tags are used because no encoder settings are read for PCM, so width, height
            // and frame rate are never set.
            tags[Tags.Codec] = "MXF OP1a (PCM)";
            tags[Tags.Container] = "PCM Audio";
            return true;
        }
    }
}
