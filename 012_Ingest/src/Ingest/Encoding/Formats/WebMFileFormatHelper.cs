/*
 * Writes fixed WebM tags: the output extension becomes "webm" and the header-at-close tag "False".
 * Nothing is read from the profile, and the method always returns true.
 */
using IM=Elnenor.Ingest.Operations;
using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
	/// <summary>
	/// Format helper for h.264(WEBM/MKV) profile.
	/// </summary>
	internal class WebMFileFormatHelper : FileFormatHelperBase
	{
		public WebMFileFormatHelper()
		{
		}

		#region Public

        public override bool UpdateTags(Engine.Encoding.IIngestProfile profile, Engine.Storage.Tags tags)
		{
			tags["MC_OP1AFilenameExtension"] = "webm";
			tags["MC_MXFWithHeaderAtClose"] = "False";
			return true;
		}
		#endregion // Public
	}
}
