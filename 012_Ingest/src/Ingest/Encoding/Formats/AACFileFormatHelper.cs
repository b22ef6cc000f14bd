/*
 * Writes fixed tags for the AAC profile without reading the profile: the output extension becomes
 * "m4a" and the header-at-close tag "False". It always returns true.
 */
using IM=Elnenor.Ingest.Operations;
using IngestCoreLib;

namespace Ingest.Encoding.Formats
{
	/// <summary>
	/// Format helper for AAC(M4A/ADTS) profile.
	/// </summary>
	internal class AACFileFormatHelper : ConfigurableFileFormatHelper
	{
		public AACFileFormatHelper()
		{
			// Marks the helper's output as audio.
			this.OutputType = FileFormatHelperBase.ProfileOutputType.Audio;
		}

		#region Public

        public override bool UpdateTags(Engine.Encoding.IIngestProfile profile, Engine.Storage.Tags tags)
		{
			tags["MC_OP1AFilenameExtension"] = "m4a";
			tags["MC_MXFWithHeaderAtClose"] = "False";
			return true;
		}
		#endregion // Public
	}
}
