namespace Engine.Settings
{
	using System.IO;
	using System.Windows.Forms;

	/// <summary>
	/// class to hold the information of a folder (root logic)
	/// </summary>
	public class MI2FolderSettings
	{
		/// <summary>
		/// filepath containing the concatenation of Root and Folder
		/// </summary>
		public string Folder;

		/// <summary>
		/// minimum disk space used for recording
		/// </summary>
		public int MinFreeSpace;

		/// <summary>
		/// "C:\" for example
		/// </summary>
		public string Root;

		/// <summary>
		/// Constructor
		/// </summary>
		public MI2FolderSettings()
		{
		}

		/// <summary>
		/// copies this instance to given destination instance
		/// </summary>
		/// <param name="_dest">destination folder object the instance gets copied to</param>
		public void CopyTo(MI2FolderSettings _dest)
		{
			_dest.Folder = this.Folder;
			_dest.Root = this.Root;
			_dest.MinFreeSpace = this.MinFreeSpace;
		}

		/// <summary>
		/// returns an initialized MI2Folder instance
		/// </summary>
		/// <param name="_foldername"></param>
		/// <returns></returns>
		public static MI2FolderSettings AnalyseFolder(string _foldername)
		{
			MI2FolderSettings result = new MI2FolderSettings();

			// ein "\" am ende einfuegen
			if (_foldername[_foldername.Length - 1] != '\\')
				_foldername += @"\";

			result.Folder = _foldername;
			// Every analysed folder gets a minimum free space of 1, whatever it was before.
			result.MinFreeSpace = 1;

			string sTemp = "";

			// Fix for long paths that would cause a crash in GetPathRoot
			// No coding for paths longer than 248:
			if (_foldername.Length > 248)
			{
				// cut off the unsupported ending of the path:
				sTemp = _foldername.Substring(0, 248);

				// get the path root:
				result.Root = Path.GetPathRoot(sTemp);
			}
			else
			{
				result.Root = Path.GetPathRoot(_foldername);
			}

			return result;
		}

		/// <summary>
		/// Shows Windows Directory selection dialog
		/// </summary>
		/// <returns></returns>
		public static MI2FolderSettings SelectFolder(string defaultDir = null)
		{
			MI2FolderSettings returnFolder = null;
			FolderBrowserDialog fbd = new FolderBrowserDialog();
			if (!string.IsNullOrEmpty(defaultDir))
			{
				fbd.SelectedPath = defaultDir;
			}

			if (fbd.ShowDialog() == DialogResult.OK)
			{
				// The selected path gets a trailing backslash and its root is worked out; a
				// cancelled dialog leaves the result null.
				returnFolder = AnalyseFolder(fbd.SelectedPath);
			}

			fbd.Dispose();
			return returnFolder;
		}
	}
}
