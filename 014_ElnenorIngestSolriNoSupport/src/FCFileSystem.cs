/*
 * Implements IFileSystem for one server connection and holds the host, credentials and root
 * directory. Every file and directory operation first calls initAPI, which builds a NetApi object
 * from Settings on first use, and then forwards the call unchanged. When no Settings object was
 * supplied, initAPI creates one from Host, UserName and Password, so those must be set before the
 * first operation. The path helpers need no connection: they work on strings only, use backslash
 * as the separator and turn forward slashes into backslashes.
 */
using System;
using System.IO;

using Engine;
using Engine.Utility.IO;

namespace Elnenor.Ingest.SolriNoSupport
{
    /// <summary>
    /// Represents a file system service over the SolriNo protocol.
    /// </summary>
    internal class FCFileSystem : IFileSystem
    {
        #region Fields

        /// <summary>
        /// Starts as an empty string, and the RootDirectory setter maps null back to empty, so this
        /// field is never null.
        /// </summary>
        private string m_RootDirectory = "";
        private string m_Host;
        private string m_UserName;
        private string m_Password;

        private object m_SyncLock;
        /// <summary>
        /// Null until the first file or directory operation, when initAPI creates it. After that it
        /// is kept for the object's lifetime.
        /// </summary>
        private Elnenor.Ingest.SolriNoSupport.API.IFileSystemAPI m_API;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the host where will be connected
        /// </summary>
        public string Host
        {
            get { return m_Host; }
            set { m_Host = value; }
        }

        /// <summary>
        /// Gets or sets the root directory on file server. This directory will not be changed.
        /// </summary>
        public string RootDirectory
        {
            get { return m_RootDirectory; }
            set { m_RootDirectory = (value != null ? value : ""); }
        }

        /// <summary>
        /// Gets or sets the user name for login to the file server.
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        /// <summary>
        /// Gets or sets the password for login to the file server.
        /// </summary>
        public string Password
        {
            get { return m_Password; }
            set { m_Password = value; }
        }

        /// <summary>
        /// Gets or sets the file system settings object.
        /// </summary>
        public FCFileSystemSettings Settings { get; set; }

        public string DirectorySeperator
        {
            get
            {
                return "\\";
            }
        }

        public char DirectorySeparatorChar
        {
            get
            {
                return '\\';
            }
        }


        #endregion

        #region Constructor

        /// <summary>
        /// Creates new instance of FCFileSystem class.
        /// </summary>
        public FCFileSystem()
        {
            m_SyncLock = new object();
        }

        #endregion

        #region Private Functions

        private void initAPI()
        {
            // Once the API exists, later changes to Host, the credentials or Settings do not reach
            // it, because this early return skips initializing again.
            if (m_API != null)
                return;

            // The fallback copies only Host, UserName and Password. RootDirectory is not placed in
            // the new settings object, which stays assigned to Settings for later calls.
            if (Settings == null)
            {
                Settings = new FCFileSystemSettings();
                Settings.Host = Host;
                Settings.UserName = UserName;
                Settings.Password = Password;
            }

            m_API = new Elnenor.Ingest.SolriNoSupport.API.NetApi();
            m_API.Initialize(Settings);
        }


        #endregion

        /// <summary>
        /// Like every operation below, this builds the API if needed and then delegates. Exceptions
        /// from initialization or from the API go straight to the caller.
        /// </summary>
        public bool FileExists(string filePath)
        {
            initAPI();

            return m_API.FileExists(filePath);
        }

        public IFileInfo GetFileInfo(string filePath)
        {
            initAPI();

            return m_API.GetFileInfo(filePath);
        }

        public void CreateFile(string filePath)
        {
            initAPI();

            m_API.CreateFile(filePath);
        }

        public void CopyFile(string srcPath, string destPath, Action<int> progressCallback, Function<bool> cancelCheck)
        {
            initAPI();

            m_API.CopyFile(srcPath, destPath, progressCallback, cancelCheck);
        }

        public void MoveFile(string srcPath, string destPath)
        {
            initAPI();

            m_API.MoveFile(srcPath, destPath);
        }

        public void RenameFile(string sourceFileName, string destFileName)
        {
            initAPI();

            m_API.RenameFile(sourceFileName, destFileName);
        }

        public void DeleteFile(string filePath)
        {
            initAPI();

            m_API.DeleteFile(filePath);
        }

        public bool DirectoryExists(string dirPath)
        {
            initAPI();

            return m_API.DirectoryExists(dirPath);
        }

        public IDirectoryInfo GetDirectoryInfo(string dirPath)
        {
            initAPI();

            return m_API.GetDirectoryInfo(dirPath);
        }

        public void CreateDirectory(string dirPath)
        {
            initAPI();

            m_API.CreateDirectory(dirPath);
        }

        public void DeleteDirectory(string dirPath)
        {
            initAPI();

            m_API.DeleteDirectory(dirPath);
        }

        public string[] GetFiles(string dirPath)
        {
            initAPI();

            return m_API.GetFiles(dirPath);
        }

        public string[] GetFiles(string dirPath, string searchPattern)
        {
            initAPI();

            return m_API.GetFiles(dirPath, searchPattern);
        }

        public string[] GetFiles(string dirPath, string searchPattern, SearchOption searchOption)
        {
            initAPI();

            return m_API.GetFiles(dirPath, searchPattern, searchOption);
        }

        public string Combine(string path1, string path2)
        {
            // Both arguments must be non-null, since Replace runs before the emptiness checks. If
            // one side is empty, the other side is returned after slash conversion.
            path1 = path1.Replace('/', '\\');
            path2 = path2.Replace('/', '\\');

            if (string.IsNullOrEmpty(path2) == true)
                return path1;
            
            if (string.IsNullOrEmpty(path1) == true)
                return path2;

            // Trailing backslashes are removed from path1 only, so a/b\ combined with c gives
            // a\b\c. A leading backslash on path2 is kept, which doubles the separator.
            return string.Format("{0}\\{1}", path1.TrimEnd(new char[] { '\\' }), path2);
        }

        public string Combine(params string[] paths)
        {
            // Folds from left to right through the two-argument overload, so Combine("x", "y/z",
            // "w") gives x\y\z\w. A single element is returned as is, without slash conversion,
            // and an empty array throws on the index.
            string pathCombine = paths[0];
            for (int i = 1; i < paths.Length; i++)
                pathCombine = Combine(pathCombine, paths[i]);

            return pathCombine;
        }

        public string GetDirectoryName(string filePath)
        {
            // Path.GetDirectoryName returns null for a root or null path, and the Replace call
            // then throws. Callers therefore need a path that has a directory part.
            return Path.GetDirectoryName(filePath).Replace('/', '\\');
        }

        public string GetFileName(string filePath)
        {
            return Path.GetFileName(filePath);
        }

        public string GetFileNameWithoutExtension(string filePath)
        {
            return Path.GetFileNameWithoutExtension(filePath);
        }

        public string GetExtension(string filePath)
        {
            return Path.GetExtension(filePath);
        }

        public string Fix(string pathOrUri)
        {
            // On FC file system we are using only windows style of path names.
            pathOrUri = pathOrUri.Replace('/', '\\');
            return pathOrUri;
        }

        public string FixEndString(string pathOrUri)
        {
            // Only a trailing backslash counts as an end separator. root becomes root\, but root/
            // becomes root/\ because forward slashes are not converted here.
            if (pathOrUri.EndsWith("\\") == true)
                return pathOrUri;

            return pathOrUri + "\\";
        }
    }
}
