/*
 * Keeps the list of application settings pages that other code registers, and exposes it as a
 * read-only view that the settings dialog walks when it opens.
 */
using System.Collections.Generic;
using Ingest.Services.UI;

namespace SettingsWindows
{
	#region SettingsWindowManager class
	/// <summary>manages app settings pages</summary>
	internal class SettingsWindowManager : IApplicationSettingsWindowManager
	{
		/// <summary>registered pages</summary>
		private List<IApplicationSettingsPageExtension> pages;

		/// <summary>read only view of the registered pages</summary>
		private IList<IApplicationSettingsPageExtension> registeredPages;

		/// <summary>
		/// A live read-only view over pages. AsReadOnly wraps the list, so pages registered later
		/// appear here without rebuilding the view.
		/// </summary>
		public IList<IApplicationSettingsPageExtension> RegisteredPages
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return registeredPages;
			}

			
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private set
			{
				registeredPages = value;
			}
		}

		/// <summary>Constructor method</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public SettingsWindowManager()
		{
			pages = new List<IApplicationSettingsPageExtension>();
			RegisteredPages = pages.AsReadOnly();
		}

		/// <summary>registers a new settings page</summary>
		/// <param name="e"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void RegisterPage(IApplicationSettingsPageExtension e)
		{
			// No null or duplicate check. Registering the same page twice adds it twice to the
			// settings dialog.
			pages.Add(e);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ShowSettingsWindow()
		{
		}
	}
	#endregion SettingsWindowManager class
}
