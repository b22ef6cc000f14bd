/*
 * Sets the output filename-extension tag to "mxf" for the Matrox H.264 profile. The profile is not
 * read, and the method always returns true.
 */
using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
	/// <summary>
	/// Format helper for Matrox H.264 profile.
	/// </summary>
	internal class MatroxH264FileFormatHelper: FileFormatHelperBase
	{
		public MatroxH264FileFormatHelper()
		{
		}

		#region Public

        public override bool UpdateTags(Engine.Encoding.IIngestProfile profile, Engine.Storage.Tags tags)
		{
			tags["MC_OP1AFilenameExtension"] = "mxf";
			return true;
		}
		#endregion // Public
	}
}
