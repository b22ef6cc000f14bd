/*
 * Releases a COM object's runtime callable wrapper completely. Null and non-COM objects are
 * ignored, and a release error is shown in a message box instead of being rethrown.
 */
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Engine
{
	public class ObmenoCOMHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void RemoveAllComReferences(object _comObject)
		{
			if (_comObject != null && Marshal.IsComObject(_comObject))
			{
				try
				{
					// Frees the wrapper for every holder at once, not just for this caller.
					Marshal.FinalReleaseComObject(_comObject);
				}
				catch (System.Exception exception)
				{
					ServiceLocator.GetService<IUserInterfaceService>().MessageBox.Show(string.Format(ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Error", ".ERR_COM_RELEASE_FAILED"), exception.Message));
				}
			}
		}
	}
}
