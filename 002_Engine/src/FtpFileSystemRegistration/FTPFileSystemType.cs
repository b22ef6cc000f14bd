/*
 * Registers FTP as a file system type: it recognises "ftp:" paths, builds FTPFileSystem instances
 * from serialized FTPFileSystemSettings or from a connection string, turns stored settings back
 * into a connection string, and supplies the settings editor. Create and GetConnectionString both
 * read settings through FTPFileSystemSettings.Deserialize. When that yields null, Create falls
 * back to default settings and GetConnectionString returns null. CreateByConnectionString parses
 * credentials and root from the string itself instead.
 */
using System;
using System.Collections.Generic;
using Engine.Utility;
using Engine.Utility.IO;
using Engine.Utility.UI;
using Ingest.Services;
using SyvoRix.FileSystemTypes.FTP;
using FtpSettingsUI;

namespace FtpFileSystemRegistration
{
    class FtpFileSystemType : IFileSystemType
    {
        #region IFileSystemType Members

        public string TypeName
        {
            get { return "FTP"; }
        }

        public string DisplayName
        {
            // Looked up through the language provider on every read, so the text follows the
            // current language.
            get { return ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement("Elnenor", "FTPFileSystemType.cs.1"); }
        }

        public bool IsValidPath(string path)
        {
            if (string.IsNullOrEmpty(path) == true) return false;
            return path.StartsWith("ftp:");
        }

        public IFileSystem Create(string serializedFileSystemSettings)
        {
            FTPFileSystemSettings settings = FTPFileSystemSettings.Deserialize(serializedFileSystemSettings);
            if (settings == null) settings = new FTPFileSystemSettings();

            FTPFileSystem fileSystem = new FTPFileSystem();
            fileSystem.RootDirectory = settings.Address;
            fileSystem.UserName = settings.UserName;
            fileSystem.Password = settings.Password;

            return fileSystem;
        }

        public IFileSystem CreateByConnectionString(string connectionString)
        {
            // The empty check runs before the prefix check so each case gets its own message.
            if (string.IsNullOrEmpty(connectionString) == true) throw new Exception("Can not create FTP filesystem by empty connectionstring.");
            if (IsValidPath(connectionString) == false) throw new Exception("Passed connection string is not a valid FTP connection string.");

            // Only UserName and Password are taken from this parse. The root directory is cut out
            // of the raw string below.
            UriBuilder temp = new UriBuilder(connectionString);

            // Root is everything after the first '@', with "ftp:" put back in front, e.g.
            // "ftp:user:pw@host/dir/" gives "ftp:host/dir/". Without an '@', the connection
            // string is used as it is.
            int atIndex = connectionString.IndexOf('@');
            string rootDir = atIndex < 0 ? connectionString : "ftp:" + connectionString.Remove(0, atIndex + 1);
            string username = temp.UserName;
            string password = temp.Password;

            FTPFileSystem fileSystem = new FTPFileSystem();
            fileSystem.RootDirectory = rootDir;
            fileSystem.UserName = username;
            fileSystem.Password = password;

            return fileSystem;
        }

        public string GetConnectionString(string serializedFileSystemSettings)
        {
            FTPFileSystemSettings settings = FTPFileSystemSettings.Deserialize(serializedFileSystemSettings);
            // Null marks unreadable settings; callers get no connection string rather than one
            // built from defaults.
            if (settings == null) return null;

            // FTP Connection String:
            // ftp:user:password@host
            string connectionString = "ftp:" + settings.UserName + ":" + settings.Password + "@" + settings.Address.Replace("ftp:","");
            // Every "ftp:" is stripped from Address before it follows the '@'. For example,
            // Address "ftp:host/dir/" with user "u" and password "p" gives "ftp:u:p@host/dir/",
            // which CreateByConnectionString can read back.
            return connectionString;
        }

        public IGenericSettingsUIProvider CreateSettingsUIProvider()
        {
            // A fresh provider is returned on each call, so no editor state is shared between
            // callers.
            return new FtpSettingsUIProvider();
        }

        #endregion
    }// End of class.
}// End of namespace.
