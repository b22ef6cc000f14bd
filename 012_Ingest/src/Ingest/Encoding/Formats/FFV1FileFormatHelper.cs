using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
	/// <summary>
	/// Format helper for FFV1 (matroxffv1) profile.
	/// </summary>
	internal class FFV1FileFormatHelper: ConfigurableFileFormatHelper
	{
		public FFV1FileFormatHelper()
		{
		}

		#region Public

        /// <summary>
        /// Sets the muxer before writing tags; the extension tag gets the string "False" rather
        /// than a file extension.
        /// </summary>
        public override bool UpdateTags(Engine.Encoding.IIngestProfile profile, Engine.Storage.Tags tags)
		{
			// Set the muxer type
			this.MuxerType = "MLMuxAVC";
			tags["MC_OP1AFilenameExtension"] = "False";
			return true;
		}
		#endregion // Public
	}
}
