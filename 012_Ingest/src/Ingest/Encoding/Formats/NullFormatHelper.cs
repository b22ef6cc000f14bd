using Engine.Encoding;
using Engine.Settings;
using Engine.Storage;
using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
    /// <summary>
    /// The file format has no helper.
    /// </summary>
    internal class NullFormatHelper : IFileFormatHelper
    {
        /// <summary>
        /// Is Elementary?
        /// </summary>
        public bool IsElementary { get; private set; }

        /// <summary>
        /// Is Elementary audio enabled?
        /// </summary>
        public bool IsElementaryAudioEnabled { get; private set; }

        /// <summary>
        /// The extension of the elementary audio output file
        /// </summary>
        public string ElementaryAudioFileExtension { get; private set; }

        /// <summary>
        /// Is Multi Pass?
        /// </summary>
        public bool IsMultiPass { get; private set; }

        /// <summary>
        /// Is the ouput file encrpyted?
        /// </summary>
        public bool IsEncryptedRecord { get; private set; }

        /// <summary>
        /// Is the format write out multiple output files?
        /// </summary>
        public bool IsMultiFile { get; private set; }

        /// <summary>
        /// Update all tags for the file format profile.
        /// </summary>
        /// <param name="profile">The file format profile.</param>
        /// <param name="tags">The current profile tags.</param>
        /// <returns>True if operation completed sucessfully; else False.</returns>
        public bool UpdateTags(IIngestProfile profile, Tags tags)
        {
            // Nothing is read from the profile and the tags are left as they are, yet success is
            // reported, so a format with no helper never fails tag updates.
            return true;
        }

        /// <summary>
        /// Gets all the ouput files.
        /// </summary>
        /// <param name="baseFile">The base file</param>
        /// <returns>The output info.</returns>
        public RecordOutputFilesInfo GetOutputFiles(string baseFile)
        {
            // Callers get null rather than an empty info object, so they must check for null
            // before reading the output files.
            return null;
        }

        /// <summary>
        /// Gets the final record file path.
        /// </summary>
        /// <param name="baseFile">The base file.</param>
        /// <returns>THe final record file path.</returns>
        public string GetFinalMainFilePath(string baseFile)
        {
            // Null here means there is no final path; no default is built from the base file.
            return null;
        }

        /// <summary>
        /// Prepares the next file path for writing.
        /// </summary>
        /// <param name="outputSettings">The helper output settings.</param>
        /// <param name="baseFilePath">The base file path.</param>
        /// <param name="formatSettings">The encoding format settings.</param>
        /// <returns>The next elementary or audio file path.</returns>
        public string PrepareNextFilePath(MI2OutputSettings outputSettings, string baseFilePath, MI2EncoderCompressionSettings formatSettings)
        {
            // Null here means no further elementary or audio file path is produced for this
            // format.
            return null;
        }
    }
}
