/*
 * Sets the output filename-extension tag to "mxf" for the AS10 profile. The profile is never read,
 * and success is always reported.
 */
using IM=Elnenor.Ingest.Operations;

using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
	/// <summary>
	/// Format helper for AS10 (MXF) profile.
	/// </summary>
	internal class AS10FormatHelper: FileFormatHelperBase
	{
		public AS10FormatHelper()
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
