/*
 * Forces the output filename-extension tag to "mxf" for this profile. The profile argument is
 * ignored and success is always reported, so no plugin settings affect the result.
 */
using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
	/// <summary>
	/// Format helper for FFV1 (matroxpanasonicultra) profile.
	/// </summary>
	internal class MatroxPanasonicUltraFileFormatHelper: FileFormatHelperBase
	{
		public MatroxPanasonicUltraFileFormatHelper()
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
