/*
 * Registers the Windows network share as a file system type. It reports a fixed type name and a
 * localized display name, and decides whether a path looks like a UNC path. It builds
 * WinFileSystem instances rooted at an address taken either from serialized WinFileSystemSettings
 * or from a raw path. Settings editing goes to a new WinFileSystemSettingsUIProvider on each call.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Engine.Utility.Language;
using Engine.Utility.UI;
using Engine.Utility.IO;

using Ingest.Services;
using SyvoRix.FileSystemTypes.Windows;
using SettingsUI;
using System.Text.RegularExpressions;

namespace FileSystemProviders
{
    class WindowsFileSystemType : IFileSystemType
    {
        private Regex _uncNET4;

        public string TypeName
        {
            get { return @"Windows Network File System"; }
        }
        public string DisplayName
        {
            get
            {
                var provider = ServiceLocator.GetService<IObmenoLanguageProvider>();
                return provider.GetStatement("STR_ID_NETWORK", "Windows Network");
            }
        }

        public WindowsFileSystemType()
        {
            // Matches two leading backslashes, a server segment, a backslash and a share segment,
            // as in \\srv\share.
            _uncNET4 = new Regex(@"^\\\\[^\\]+\\[^\\]+");
        }

        public bool IsValidPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            // Any string that starts with two backslashes and has at least one more character is
            // accepted here, so "\\x" is valid, while "C:\data" and a bare "\\" go on to the
            // pattern check.
            if (path.StartsWith(@"\\") && path.Length > 2)
            {
                return true;
            }

            return _uncNET4.IsMatch(path);
        }

        public IFileSystem Create(string serialized)
        {
            WinFileSystemSettings settings = WinFileSystemSettings.Deserialize(serialized);
            // Unreadable settings fall back to defaults, so Create always returns a file system,
            // whereas GetConnectionString below returns null in that case.
            if (settings == null)
                settings = new WinFileSystemSettings();

            WinFileSystem fs = new WinFileSystem();
            fs.RootDirectory = settings.Address;
            return fs;
        }

        public IFileSystem CreateByConnectionString(string path)
        {
            var fs = new WinFileSystem();
            fs.RootDirectory = path;
            return fs;
        }

        public string GetConnectionString(string serialized)
        {
            WinFileSystemSettings settings = WinFileSystemSettings.Deserialize(serialized);
            if (settings == null)
                return null;

            return settings.Address;
        }

        public IGenericSettingsUIProvider CreateSettingsUIProvider()
        {
            return new WinFileSystemSettingsUIProvider();
        }
    }
}
