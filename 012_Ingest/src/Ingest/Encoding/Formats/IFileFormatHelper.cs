using Engine.Encoding;
using Engine.ExternalDevice;
using Engine.Settings;
using Engine.Storage;
using Engine.Utility;
using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
    /// <summary>
    /// Per-format answers about output: whether a recording is elementary, multi-pass, multi-file
    /// or encrypted, and which files follow from a base path.
    /// </summary>
    public interface IFileFormatHelper
   {
        bool IsElementary { get; }
        bool IsElementaryAudioEnabled { get; }
        string ElementaryAudioFileExtension { get; }
        bool IsMultiPass { get; }
        bool IsEncryptedRecord { get; }
        /// <summary>
        /// Indicates whether the selected format/profile supports multi file saving.
        /// </summary>
        bool IsMultiFile { get; }
        bool UpdateTags(IIngestProfile profile, Tags tags);

        RecordOutputFilesInfo GetOutputFiles(string baseFile);

        /// <summary>
        /// There are some cases that the main file uploaded is suffixed as "_audio.1". (i.e. AVC-Intra dual format recording, uncompressed with audio, etc.)
        /// This method will return the correct file to be used as the main file to pass to <see cref="MI2FastTransferItem"/> class.
        /// </summary>
        string GetFinalMainFilePath(string baseFile);

        /// <summary>
        /// Takes both output and compression settings, so the next path can depend on either.
        /// </summary>
        string PrepareNextFilePath(MI2OutputSettings outputSettings, string baseFilePath, MI2EncoderCompressionSettings formatSettings);
   }
}
