/*
 * Exports a profile's metadata to an XML file next to its recording and can report the outcome in
 * a message box. The path comes from filePath or the profile's created filename and is mapped to
 * the main file for multi-file formats. The exporter's returned string is both shown and returned.
 */
using Engine.Encoding;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using System.Runtime.CompilerServices;

namespace Engine
{
	public static class MetadataHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string ExportMetadata(IIngestProfile profile, bool showMessage, string filePath = null)
		{
			if (profile != null && profile.Metadata != null)
			{
				string path;
				if (filePath == null)
				{
					path = profile.CreatedFilename;
				}
				else
				{
					path = filePath;
				}
				if (string.IsNullOrEmpty(path))
				{
					return null;
				}
				if (profile.CurrentFormatHelper.IsMultiFile)
				{
					path = profile.CurrentFormatHelper.GetFinalMainFilePath(path);
				}
				// Set before the XML suffix is added, so the metadata points at the media file
				// rather than at the XML file.
				profile.Metadata.SourceFilePath = path;
				// The exporter swaps this extension for its own, so "clip.mov" gives "clip.mov.xml"
				// beside the recording.
				path += ".XML";
				string result = profile.Metadata.Export(ServiceLocator.GetService<IIngestManager>().ApplicationSettings.MetadataSettings.ExporterID, (double)profile.Encoder.SourceFrameRate, path);
				if (showMessage)
				{
					// A non-null result counts as success and is formatted into the message.
					if (result != null)
					{
						ServiceLocator.GetService<IUserInterfaceService>().MessageBox.Show(string.Format(ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Error", ".ERR_ELNENOR_STATUS_LOG_FILE_SUCCESS"), result), false);
					}
					else
					{
						ServiceLocator.GetService<IUserInterfaceService>().MessageBox.Show(ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Error", ".ERR_ELNENOR_STATUS_LOG_FILE_FAILED"), false);
					}
				}
				return result;
			}
			return null;
		}
	}
}
