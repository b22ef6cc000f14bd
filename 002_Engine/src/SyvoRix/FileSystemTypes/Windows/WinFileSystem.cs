/*
 * Implements the same IFileSystem contract as the FTP type by forwarding each call to System.IO,
 * with full local or UNC paths used as given. The info classes wrap FileInfo and DirectoryInfo
 * objects created at the time of the call. The path helpers use the platform separator, and Fix
 * returns its input unchanged because no conversion is needed.
 */
using System;
using System.IO;
using Engine;
using Engine.Utility;
using Engine.Utility.IO;

namespace SyvoRix.FileSystemTypes.Windows
{
    /// <summary>
    /// File system of a local folder or a Windows network share (UNC path), through System.IO.
    /// Paths are full paths, starting at RootDirectory.
    /// </summary>
    public class WinFileSystem : IFileSystem
    {
        /// <summary>
        /// FileInfo.Length throws FileNotFoundException for a missing file, so callers should check
        /// Exists before reading Length.
        /// </summary>
        private class WinFileInfo : IFileInfo
        {
            private readonly FileInfo m_Info;

            public WinFileInfo(string filePath)
            {
                m_Info = new FileInfo(filePath);
            }

            public string Name { get { return m_Info.Name; } }

            public bool Exists { get { return m_Info.Exists; } }

            public long Length { get { return m_Info.Length; } }
        }

        /// <summary>
        /// LastWriteTimeUtc is read from DirectoryInfo as it is, not converted from local time.
        /// </summary>
        private class WinDirectoryInfo : IDirectoryInfo
        {
            private readonly DirectoryInfo m_Info;

            public WinDirectoryInfo(string dirPath)
            {
                m_Info = new DirectoryInfo(dirPath);
            }

            public bool Exists { get { return m_Info.Exists; } }

            public string Name { get { return m_Info.Name; } }

            public DateTime LastWriteTime { get { return m_Info.LastWriteTime; } }

            public DateTime LastWriteTimeUtc { get { return m_Info.LastWriteTimeUtc; } }
        }

        public string RootDirectory { get; set; }

        public string DirectorySeperator
        {
            // On Windows this is a backslash; FixEndString appends it.
            get { return Path.DirectorySeparatorChar.ToString(); }
        }

        public char DirectorySeparatorChar
        {
            get { return Path.DirectorySeparatorChar; }
        }

        public bool FileExists(string filePath)
        {
            return File.Exists(filePath);
        }

        public IFileInfo GetFileInfo(string filePath)
        {
            return new WinFileInfo(filePath);
        }

        public void CreateFile(string filePath)
        {
            // File.Create truncates an existing file and returns an open stream, which is closed
            // at once so that later calls can open the file.
            File.Create(filePath).Dispose();
        }

        public void CopyFile(string srcPath, string destPath, Action<int> progressCallback, Function<bool> cancelCheck)
        {
            MtsFileHelper.CopyFile(srcPath, destPath, progressCallback, cancelCheck);
        }

        public void MoveFile(string srcPath, string destPath)
        {
            // File.Move throws if the destination already exists, whereas the FTP MoveFile
            // overwrites it.
            File.Move(srcPath, destPath);
        }

        public void RenameFile(string sourceFileName, string destFileName)
        {
            // A rename is the same File.Move, so the destination may also be in another folder.
            File.Move(sourceFileName, destFileName);
        }

        public void DeleteFile(string filePath)
        {
            // File.Delete does nothing when the file is missing but its directory exists.
            File.Delete(filePath);
        }

        public bool DirectoryExists(string dirPath)
        {
            return Directory.Exists(dirPath);
        }

        public IDirectoryInfo GetDirectoryInfo(string dirPath)
        {
            return new WinDirectoryInfo(dirPath);
        }

        public void CreateDirectory(string dirPath)
        {
            Directory.CreateDirectory(dirPath);
        }

        public void DeleteDirectory(string dirPath)
        {
            // The delete is recursive: the folder's files and subfolders go with it.
            Directory.Delete(dirPath, true);
        }

        public string[] GetFiles(string dirPath)
        {
            return Directory.GetFiles(dirPath);
        }

        public string[] GetFiles(string dirPath, string searchPattern)
        {
            return Directory.GetFiles(dirPath, searchPattern);
        }

        public string[] GetFiles(string dirPath, string searchPattern, SearchOption searchOption)
        {
            // searchPattern follows System.IO wildcard rules, which the FTP type imitates with a
            // regex.
            return Directory.GetFiles(dirPath, searchPattern, searchOption);
        }

        public string Combine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        public string Combine(params string[] paths)
        {
            // If a later part is rooted, Path.Combine drops all the parts before it.
            return Path.Combine(paths);
        }

        public string GetDirectoryName(string filePath)
        {
            return Path.GetDirectoryName(filePath);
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
            return pathOrUri;
        }

        public string FixEndString(string pathOrUri)
        {
            // "C:\in" gives "C:\in\"; a path that already ends with the separator is returned
            // unchanged.
            return pathOrUri.EndsWith(DirectorySeperator) ? pathOrUri : pathOrUri + DirectorySeperator;
        }
    }
}
