/*
 * Wraps the standard Windows Forms color, font, save, open and folder dialogs, plus a custom
 * folder form, into static calls that create a dialog, configure it, show it modally and return
 * the chosen value. A cancelled dialog yields null, or Color.Empty with result false for colors,
 * and each dialog is disposed before the method returns. The open-file variants share createDialog
 * for their setup. Both folder pickers share s_LastSelFolder, so a folder picked in either becomes
 * the default for the next call that passes a null directory.
 */
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using Ingest.Services;
using Engine.Utility.Language;
using Engine.Utility.UI;

namespace Engine.Controls {
	//================================================================================================
	/// <summary>
	/// ÉJÉâÅ[É_ÉCÉAÉçÉOÉNÉâÉX
	/// </summary>
	//================================================================================================
	public static class DialogHelper {

        public static Color SelectColor(Color initialCol, out bool result)
        {
            ColorDialog colorDlg = new ColorDialog();

            colorDlg.Color = initialCol;
            colorDlg.AnyColor = true;
            colorDlg.AllowFullOpen = true;
            colorDlg.ShowHelp = false;

            // result lets callers tell a cancel from a real choice, since Color.Empty is what
            // comes back on cancel.
            result = false;
            Color col = Color.Empty;
            if (colorDlg.ShowDialog() == DialogResult.OK)
            {
                col = colorDlg.Color;
                result = true;
            }

            colorDlg.Dispose();
            return col;
        }


        public static Font SelectFont(Font initialFont) {
			//FontDialog ÉNÉâÉXÇÃÉCÉìÉXÉ^ÉìÉXÇê∂çê¨Ç∑ÇÈ
			FontDialog fontDlg	 = new FontDialog();

			fontDlg.ShowEffects = false;
			fontDlg.ShowHelp = false;

			// A null initialFont leaves the dialog's own default font in place.
			if( initialFont != null ) {
				fontDlg.Font = initialFont;
			}

			Font ret = null;

			// The returned Font is the one the dialog holds; null means the user cancelled.
			if( fontDlg.ShowDialog( ) == DialogResult.OK ) {
				ret = fontDlg.Font;
			}

			fontDlg.Dispose( );

			return ret;
		} // end of SelectFont




		/// <summary>
		/// ÉtÉ@ÉCÉãëIëÇÉ_ÉCÉAÉçÉOÇï\é¶Ç∑ÇÈ(ï€ë∂)
		/// </summary>
		/// <param name="filter">ÉtÉ@ÉCÉãÉtÉBÉãÉ^</param>
		/// <param name="defDir">â˘ÇÇ≠Ç⁄Ç´äGñ </param>
		/// <param name="defaultExt">ä«óÌÇ∑ÇÈägí£éq</param>
		/// <returns>ï€ë∂ëŒè€ÉtÉ@ÉCÉãÇÃÉtÉãÉpÉX</returns>
		public static string NewFile( string filter, string defDir, string defaultExt ) {
			SaveFileDialog openFileDialog1	= new SaveFileDialog( );

			// RestoreDirectory puts the process's current directory back after the dialog closes,
			// so browsing does not change how relative paths resolve elsewhere.
			openFileDialog1.RestoreDirectory = true;

			// The target need not exist yet, and AddExtension lets the dialog append an extension
			// to a name typed without one.
			openFileDialog1.CheckFileExists = false;
			openFileDialog1.Filter			= filter;
			openFileDialog1.DefaultExt		= defaultExt;
			openFileDialog1.AddExtension	= true;
			
			if (!string.IsNullOrEmpty( defDir ))
				openFileDialog1.InitialDirectory = defDir;

			string path = null;
			if( openFileDialog1.ShowDialog( ) == DialogResult.OK ) {
				path = openFileDialog1.FileName;
			}

			openFileDialog1.Dispose( );

			return path;
		} // end of NewFile

		/// <summary>
		/// What a selection dialog picks.
		/// </summary>
		public enum SelectMode { File }

		/// <summary>
		/// Passes -1 as the filter index, which createDialog treats as keeping the dialog's
		/// default.
		/// </summary>
		public static string SelectFile(string filter, SelectMode mode, string defDir, string defFile)
		{
			return SelectFile(filter, -1, defDir, defFile);
		}

		public static string SelectFile(string filter, string defDir)
        {
            return SelectFile(filter, -1, defDir, null);
        }

        /// <summary>
        /// Reuses the shared single-file setup and only switches on Multiselect afterwards; returns
        /// all selected paths, or null on cancel.
        /// </summary>
        public static string[] SelectFileMulti(string filter, string defDir)
        {
            OpenFileDialog openFileDialog1 = createDialog(filter, -1, defDir, null);

            openFileDialog1.Multiselect     = true;
            string[]    path = null;

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                path = openFileDialog1.FileNames;
            }

            openFileDialog1.Dispose();

            return path;
        }


		/// <summary>
		/// ÉtÉ@ÉCÉãëIëÇÉ_ÉCÉAÉçÉOÇï\é¶Ç∑ÇÈ
		/// </summary>
		/// <param name="filter">Å`</param>
		/// <param name="filterIndex"></param>
		/// <param name="defDir"></param>
		/// <param name="defFile"></param>
		/// <returns></returns>
		public static string SelectFile( string filter, int filterIndex, string defDir, string defFile) {
			OpenFileDialog openFileDialog1	= createDialog(filter, filterIndex, defDir, defFile);

			string path = null;
			if( openFileDialog1.ShowDialog( ) == DialogResult.OK )
			{
				path = openFileDialog1.FileName;
			}

			openFileDialog1.Dispose( );

			return path;
		} // end of SelectFile

		/// <summary>
		/// ÉÅÉjÉààÍówÇÃÉtÉHÉãÉ_ëIëÇÉ_ÉCÉAÉçÉOÇï\é¶Ç∑ÇÈ
		/// </summary>
		/// <param name="defDir">â˘ÇÇ≠Ç⁄Ç´äGñ </param>
		/// <returns>ÉtÉHÉãÉ_ÉpÉXÇ∆ÉtÉHÉãÉ_ñº</returns>
		public static string SelectFolder( string defDir ) {
			FolderBrowserDialog dir = new FolderBrowserDialog( );

			// Only null falls back to the last folder; an empty string, like a path that no longer
			// exists, leaves the dialog's default selection.
			if (defDir == null)
				defDir = s_LastSelFolder;

			if ( !string.IsNullOrEmpty( defDir ) && Directory.Exists( defDir ) )
				dir.SelectedPath = defDir;

		    dir.ShowNewFolderButton = true;

            string path = null;
			if( dir.ShowDialog( ) == DialogResult.OK ) {
				path = dir.SelectedPath;
                // Remembered for the next call of either folder picker that passes null.
                s_LastSelFolder = path;
			}

			dir.Dispose( );

			return path;
		} // end of SelectFolder

        public static string SelectFolderWithInput(string defDir)
        {
            return SelectFolderWithInput(defDir, null, null);
        }

        /// <summary>
        /// Last folder chosen in either folder picker, shared by all callers for the life of the
        /// process; starts as null.
        /// </summary>
        private static string s_LastSelFolder;

        public static string SelectFolderWithInput(string defDir, string customTitle, Form ownerForm) {
		    // The language provider is fetched from the service locator on each call and handed to
		    // the form together with the starting folder.
		    FrmSelectFolder dir = new FrmSelectFolder(defDir ?? s_LastSelFolder, ServiceLocator.GetService<IObmenoLanguageProvider>());

		    // Owner and title are applied only when given; otherwise the form keeps its own.
		    if (ownerForm != null)
		        dir.Owner = ownerForm;

		    if (customTitle != null)
		        dir.Text = customTitle;

		    string path = null;
		    if (dir.ShowDialog() == DialogResult.OK) {
		        path = dir.SelectedPath;
                s_LastSelFolder = path;
		    }

		    dir.Dispose();
		    return path;
		} // end of SelectFolderWithInput

		/// <summary>
		/// Builds a single-file open dialog that requires an existing file; the caller shows and
		/// disposes it.
		/// </summary>
		private static OpenFileDialog createDialog(string filter, int filterIndex, string defDir, string defFile) {
			OpenFileDialog openFileDialog1	= new OpenFileDialog( );

			openFileDialog1.RestoreDirectory = true;

			openFileDialog1.Multiselect = false;
			openFileDialog1.CheckFileExists = true;
			openFileDialog1.Filter = filter;
			// The index is set only when there is a filter and filterIndex is not -1, so -1 means
			// keep the dialog's default.
			if (!string.IsNullOrEmpty(filter) && filterIndex > -1)
				openFileDialog1.FilterIndex = filterIndex;
			
			// Empty defaults are skipped so the dialog's own defaults apply.
			if (!string.IsNullOrEmpty(defFile))
				openFileDialog1.FileName = defFile;
			
			if ( !string.IsNullOrEmpty( defDir ) )
				openFileDialog1.InitialDirectory = defDir;
			
			return openFileDialog1;
		} // end of createDialog
	} // end of class DialogHelper
} // end of namespace Engine.Controls
