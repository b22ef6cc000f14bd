using System;

using Engine.Utility.IO;
using Engine.Utility.UI;

using Ingest.Services;
using Engine.Utility.Language;

namespace Elnenor.Ingest.SolriNoSupport
{
    /// <summary>
    /// Provides <see cref="IFileSystemType"/> for the SolriNo file system.
    /// </summary>
    internal class FCFileSystemType : IFileSystemType
    {
        #region IFileSystemType Members

        /// <summary>
        /// Gets the name of the type of the file system.
        /// </summary>
        public string TypeName
        {
            get { return "SolriNo"; }
        }

        /// <summary>
        /// Gets the display name of the file system's type.
        /// </summary>
        public string DisplayName
        {
            get
            {
                IObmenoLanguageProvider lp = ServiceLocator.GetService<IObmenoLanguageProvider>();
                return lp.GetStatement("TransferSettings", "FCServer");
            }
        }

        /// <summary>
        /// Checks whether the specified path (URI) targets this file system or not.
        /// </summary>
        /// <param name="pathToCheck">A path or URI to be checked.</param>
        /// <returns>True if the specified path (URI) targets this file system, otherwise false.</returns>
        public bool IsValidPath(string pathToCheck)
        {
            if (string.IsNullOrEmpty(pathToCheck))
                return false;
            return pathToCheck.StartsWith("fc://");
        }

        /// <summary>
        /// Creates a new instance of FCFileSystem
        /// </summary>
        /// <param name="serializedSettings">The serialized settings data.</param>
        /// <returns>The created file system's instance.</returns>
        public IFileSystem Create(string serializedSettings)
        {
            FCFileSystemSettings s = FCFileSystemSettings.Deserialize(serializedSettings);
            if (s == null)
                s = new FCFileSystemSettings();

            return new FCFileSystem()
            {
                Host = s.Host,
                RootDirectory = s.RootDirectory,
                UserName = s.UserName,
                Password = s.Password,

                Settings = s,
            };
        }

        /// <summary>
        /// Creates a new instance of file system by using the specified connection string.
        /// </summary>
        /// <param name="path">The connection string.</param>
        /// <returns>The created file system's instance.</returns>
        public IFileSystem CreateByConnectionString(string path)
        {
            if (string.IsNullOrEmpty(path))
                throw new Exception("Connection string is empty.");

            if (IsValidPath(path) == false)
                throw new Exception("Invalid connection string.");

            path = path.Trim();
            path = path.Remove(0, 5);
            #region divide user name, password and server
            //username
            string userName = path.Substring(0, path.IndexOf(':'));
            path = path.Remove(0, userName.Length + 1);
            //password
            string password = path.Substring(0, path.LastIndexOf('@', path.LastIndexOf(':')));
            path = path.Remove(0, password.Length + 1);
            //server
            string host = path.Substring(0, path.IndexOf(':'));
            path = path.Remove(0, host.Length + 1);
            string rootDir = path;
            #endregion

            // No Settings object is set here. On first use initAPI builds one from Host, UserName
            // and Password, with the constructor's default bitrates.
            return new FCFileSystem()
            {
                Host = host,
                RootDirectory = rootDir,
                UserName = userName,
                Password = password
            };
        }

        /// <summary>
        /// Gets the connection string that represents the specified settings.
        /// </summary>
        /// <param name="serializedSettings">The serialized representation of settings.</param>
        /// <returns>A connection string that represents the specified settings.
        /// If the settings format is invalid or an error occurs in the process <code>null</code> will be returned.</returns>
        public string GetConnectionString(string serializedSettings)
        {
            FCFileSystemSettings s = FCFileSystemSettings.Deserialize(serializedSettings);
            if (s == null)
                return null;

            return "fc://" + s.UserName + ":" + s.Password + "@" + s.Host + ":" + s.RootDirectory;
        }

        /// <summary>
        /// Creates <see cref="IGenericSettingsUIProvider"/> target this file system type.
        /// </summary>
        /// <returns>An instance of <see cref="IGenericSettingsUIProvider"/> target this file system type.</returns>
        public IGenericSettingsUIProvider CreateSettingsUIProvider()
        {
            return new FCFileSystemSettingsUIProvider();
        }
        #endregion
    }
}
