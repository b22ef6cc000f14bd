/*
 * Implements IFileSystem over an FTP server through a FluentFTP client. RemotePath turns paths of
 * the form ftp:host[:port]/dir into server paths, and FullPath turns listing results back into
 * that form; the host and optional port are always taken from RootDirectory. The client is built
 * from RootDirectory, UserName and Password on the first access to Client and is reconnected
 * whenever it is not connected. These properties therefore have to be set before any file call,
 * and later changes do not reach an existing client. Dispose drops the client, and the next call
 * builds a new one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Engine;
using Engine.Utility.IO;
using FluentFTP;

namespace SyvoRix.FileSystemTypes.FTP
{
    /// <summary>
    /// File system on an FTP server (FluentFTP client). Paths are written "ftp:host[:port]/dir/file"
    /// (or "ftp://..."), starting at RootDirectory; the client connects on first use.
    /// </summary>
    public class FTPFileSystem : IFileSystem, IDisposable
    {
        /// <summary>
        /// One class serves both file and directory info: GetFileInfo fills in Length, and
        /// GetDirectoryInfo fills in LastWriteTime.
        /// </summary>
        private class FTPFileInfo : IFileInfo, IDirectoryInfo
        {
            public string Name { get; set; }

            public bool Exists { get; set; }

            public long Length { get; set; }

            public DateTime LastWriteTime { get; set; }

            /// <summary>
            /// Converts LastWriteTime to UTC, treating it as local time.
            /// </summary>
            public DateTime LastWriteTimeUtc { get { return LastWriteTime.ToUniversalTime(); } }
        }

        private FtpClient m_Client;

        public string RootDirectory { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string DirectorySeperator
        {
            get { return "/"; }
        }

        public char DirectorySeparatorChar
        {
            get { return '/'; }
        }

        /// <summary>Connects to the root's server and lists the root; throws when either fails.</summary>
        public bool Connect()
        {
            // The Client getter connects first, so a bad host or login fails here; the result is
            // whether the root directory exists on the server.
            return Client.DirectoryExists(RemotePath(RootDirectory));
        }

        public void Dispose()
        {
            if (m_Client != null)
                m_Client.Dispose();
            m_Client = null;
        }

        private FtpClient Client
        {
            get
            {
                if (m_Client == null)
                {
                    string host = HostPart(RootDirectory);
                    int colon = host.IndexOf(':');
                    // The host part is split at the first colon, so "ftp:srv:2121/in" gives host
                    // "srv" and port 2121; with no colon the client's default port is used. A port
                    // that is not numeric makes int.Parse throw.
                    m_Client = colon < 0 ? new FtpClient(host, UserName, Password) : new FtpClient(host.Substring(0, colon), UserName, Password, int.Parse(host.Substring(colon + 1)));
                }
                // Checked on every access, so a dropped connection is reopened by the next call.
                if (!m_Client.IsConnected)
                    m_Client.Connect();
                return m_Client;
            }
        }

        private static string StripScheme(string path)
        {
            return path.StartsWith("ftp:", StringComparison.OrdinalIgnoreCase) ? path.Substring(4).TrimStart('/') : path;
        }

        private static string HostPart(string path)
        {
            string rest = StripScheme(path);
            int slash = rest.IndexOf('/');
            return slash < 0 ? rest : rest.Substring(0, slash);
        }

        /// <summary>The path on the server: "ftp:host/dir/file" gives "/dir/file".</summary>
        private static string RemotePath(string path)
        {
            // A path without the prefix is taken as a server path already. Otherwise
            // "ftp:srv:2121/in/a.mxf" gives "/in/a.mxf", and a bare host gives "/".
            if (!path.StartsWith("ftp:", StringComparison.OrdinalIgnoreCase))
                return path;
            string rest = StripScheme(path);
            int slash = rest.IndexOf('/');
            return slash < 0 ? "/" : rest.Substring(slash);
        }

        private string FullPath(string remotePath)
        {
            return "ftp:" + HostPart(RootDirectory) + remotePath;
        }

        public bool FileExists(string filePath)
        {
            return Client.FileExists(RemotePath(filePath));
        }

        public IFileInfo GetFileInfo(string filePath)
        {
            long size = Client.GetFileSize(RemotePath(filePath));
            // A negative size is taken to mean that the file is missing, giving Exists false and
            // Length 0.
            return new FTPFileInfo { Name = GetFileName(filePath), Exists = size >= 0, Length = Math.Max(size, 0) };
        }

        public void CreateFile(string filePath)
        {
            // Uploading zero bytes creates the file, replacing an existing one and creating any
            // missing directories.
            Client.UploadBytes(new byte[0], RemotePath(filePath), FtpRemoteExists.Overwrite, true);
        }

        /// <summary>Uploads a local file, reporting the percentage done; stops when cancelCheck says so.</summary>
        public void CopyFile(string srcPath, string destPath, Action<int> progressCallback, Function<bool> cancelCheck)
        {
            // Cancelling is done by throwing from the progress callback, which aborts the upload.
            // The filter swallows that exception, and any other failure, only while cancelCheck
            // still reports cancellation; otherwise the error propagates.
            try
            {
                Client.UploadFile(srcPath, RemotePath(destPath), FtpRemoteExists.Overwrite, true, FtpVerify.None, progress =>
                {
                    if (cancelCheck != null && cancelCheck())
                        throw new OperationCanceledException();
                    // Negative progress values are skipped, and the percentage is truncated to an
                    // int.
                    if (progressCallback != null && progress.Progress >= 0)
                        progressCallback((int)progress.Progress);
                });
            }
            catch (Exception) when (cancelCheck != null && cancelCheck())
            {
            }
        }

        public void MoveFile(string srcPath, string destPath)
        {
            Client.MoveFile(RemotePath(srcPath), RemotePath(destPath), FtpRemoteExists.Overwrite);
        }

        public void RenameFile(string sourceFileName, string destFileName)
        {
            Client.Rename(RemotePath(sourceFileName), RemotePath(destFileName));
        }

        public void DeleteFile(string filePath)
        {
            Client.DeleteFile(RemotePath(filePath));
        }

        public bool DirectoryExists(string dirPath)
        {
            return Client.DirectoryExists(RemotePath(dirPath));
        }

        public IDirectoryInfo GetDirectoryInfo(string dirPath)
        {
            string remote = RemotePath(dirPath);
            bool exists = Client.DirectoryExists(remote);
            // The modified time is requested only when the directory exists, otherwise it is
            // DateTime.MinValue; trailing slashes are trimmed first, so "/in/" gives the name
            // "in".
            return new FTPFileInfo { Name = GetFileName(remote.TrimEnd('/')), Exists = exists, LastWriteTime = exists ? Client.GetModifiedTime(remote) : DateTime.MinValue };
        }

        public void CreateDirectory(string dirPath)
        {
            // The second argument also creates missing parent directories.
            Client.CreateDirectory(RemotePath(dirPath), true);
        }

        public void DeleteDirectory(string dirPath)
        {
            Client.DeleteDirectory(RemotePath(dirPath));
        }

        public string[] GetFiles(string dirPath)
        {
            return GetFiles(dirPath, "*", SearchOption.TopDirectoryOnly);
        }

        public string[] GetFiles(string dirPath, string searchPattern)
        {
            return GetFiles(dirPath, searchPattern, SearchOption.TopDirectoryOnly);
        }

        public string[] GetFiles(string dirPath, string searchPattern, SearchOption searchOption)
        {
            // Turns the wildcard into an anchored, case-insensitive regex: "*.mxf" becomes
            // "^.*\.mxf$", and "?" matches exactly one character.
            Regex pattern = new Regex("^" + Regex.Escape(searchPattern).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", RegexOptions.IgnoreCase);
            FtpListOption options = searchOption == SearchOption.AllDirectories ? FtpListOption.Recursive : FtpListOption.Auto;
            List<string> files = new List<string>();
            // Only entries of file type whose names match are kept, and they are returned as full
            // ftp: paths that can be passed back to this class.
            foreach (FtpListItem item in Client.GetListing(RemotePath(dirPath), options))
                if (item.Type == FtpObjectType.File && pattern.IsMatch(item.Name))
                    files.Add(FullPath(item.FullName));
            return files.ToArray();
        }

        public string Combine(string path1, string path2)
        {
            if (string.IsNullOrEmpty(path2))
                return path1;
            if (string.IsNullOrEmpty(path1))
                return path2;
            // Backslashes in the second part become slashes, and separators at the join collapse
            // to one: "ftp:srv/in/" and "\sub\a.mxf" give "ftp:srv/in/sub/a.mxf".
            return path1.TrimEnd('/', '\\') + "/" + path2.Replace('\\', '/').TrimStart('/');
        }

        public string Combine(params string[] paths)
        {
            // An empty array throws IndexOutOfRangeException; null or empty later parts are
            // skipped by the two-argument Combine.
            string result = paths[0];
            for (int i = 1; i < paths.Length; i++)
                result = Combine(result, paths[i]);
            return result;
        }

        public string GetDirectoryName(string filePath)
        {
            // Trailing slashes are ignored when the last separator is found, so "/in/sub/" gives
            // "/in"; a path without any slash gives an empty string.
            int slash = filePath.TrimEnd('/').LastIndexOf('/');
            return slash < 0 ? string.Empty : filePath.Substring(0, slash);
        }

        public string GetFileName(string filePath)
        {
            // Takes everything after the last slash, so a path ending in "/" gives an empty name.
            return filePath.Substring(filePath.LastIndexOf('/') + 1);
        }

        public string GetFileNameWithoutExtension(string filePath)
        {
            // Only the name part is passed to System.IO.Path, so a dot in a directory name is not
            // taken as an extension.
            return Path.GetFileNameWithoutExtension(GetFileName(filePath));
        }

        public string GetExtension(string filePath)
        {
            return Path.GetExtension(GetFileName(filePath));
        }

        public string Fix(string pathOrUri)
        {
            return pathOrUri.Replace('\\', '/');
        }

        public string FixEndString(string pathOrUri)
        {
            return pathOrUri.EndsWith("/") ? pathOrUri : pathOrUri + "/";
        }
    }
}
