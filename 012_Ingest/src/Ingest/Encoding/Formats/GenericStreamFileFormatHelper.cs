namespace Ingest.Encoding.Formats
{
	/// <summary>
	/// Summary description for GenericStreamFileFormatHelper.
	/// </summary>
	internal class GenericStreamFileFormatHelper : GenericFormatHelper
	{
        /// <summary>
        /// Takes all its behaviour from GenericFormatHelper.
        /// </summary>
        public GenericStreamFileFormatHelper()
        {
        }
    }
}
