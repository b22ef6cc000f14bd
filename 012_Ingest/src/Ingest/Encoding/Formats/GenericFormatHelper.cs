namespace Ingest.Encoding.Formats
{
	/// <summary>
	/// Summary description for GenericFormatHelper.
	/// </summary>
	internal class GenericFormatHelper: MPEGFileFormatHelper
	{
		/// <summary>
		/// Takes all its behaviour from MPEGFileFormatHelper.
		/// </summary>
		public GenericFormatHelper()
		{
		}
	}
}
