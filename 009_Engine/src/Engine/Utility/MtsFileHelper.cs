using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Engine.Utility
{
    /// <summary>
    /// File and folder helpers: mapped drives, folders, unique and valid file names, copying
    /// with progress and cancel, and opening files with their program.
    /// </summary>
    public static class MtsFileHelper
    {
        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);

        /// <summary>
        /// The share path ("\\server\share") a drive such as "Z:" is mapped to, or null when it
        /// is not a mapped drive (or the system has no drive mapping).
        /// </summary>
        public static string GetSharePathForMappedDrive(string drive)
        {
            try
            {
                StringBuilder remote = new StringBuilder(512);
                int length = remote.Capacity;
                return WNetGetConnection(drive, remote, ref length) == 0 ? remote.ToString() : null;
            }
            catch (DllNotFoundException)
            {
                return null;
            }
            catch (EntryPointNotFoundException)
            {
                return null;
            }
        }

        public static void CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        /// <summary>
        /// The path the file would have one folder up: "a\b\c.mxf" gives "a\c.mxf".
        /// </summary>
        public static string GetFilePathForParentDirectory(string filePath)
        {
            string parent = Path.GetDirectoryName(Path.GetDirectoryName(filePath));
            return Path.Combine(parent, Path.GetFileName(filePath));
        }

        /// <summary>
        /// Opens a document or link with the program the system gives it.
        /// </summary>
        public static void View(string target)
        {
            RunFile(target, null);
        }

        /// <summary>
        /// Starts a program, or opens a file with its program, with the given arguments.
        /// </summary>
        public static void RunFile(string path, string arguments)
        {
            ProcessStartInfo info = new ProcessStartInfo(path) { UseShellExecute = true };
            if (!string.IsNullOrEmpty(arguments))
                info.Arguments = arguments;
            Process.Start(info);
        }

        /// <summary>
        /// The name with every character a file name may not hold replaced by replacement.
        /// </summary>
        public static string ReplaceInvalidChars(string name, char replacement)
        {
            foreach (char c in Path.GetInvalidFileNameChars())
                name = name.Replace(c, replacement);
            return name;
        }

        /// <summary>
        /// The path itself when no file stands there, else the first free "name (n).ext".
        /// </summary>
        public static string GenerateFileName(string filePath)
        {
            string dir = Path.GetDirectoryName(filePath);
            string name = Path.GetFileNameWithoutExtension(filePath);
            string ext = Path.GetExtension(filePath);
            string path = filePath;
            for (int n = 1; File.Exists(path); n++)
                path = Path.Combine(dir, name + " (" + n.ToString() + ")" + ext);
            return path;
        }

        /// <summary>
        /// Copies src to dest, reporting the percentage done; stops (leaving the partial copy)
        /// when cancelCheck says so.
        /// </summary>
        public static void CopyFile(string src, string dest, Action<int> progressCallback, Function<bool> cancelCheck)
        {
            byte[] buffer = new byte[1024 * 1024];
            using (FileStream input = new FileStream(src, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (FileStream output = new FileStream(dest, FileMode.Create, FileAccess.Write))
            {
                long total = input.Length, done = 0;
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (cancelCheck != null && cancelCheck())
                        return;
                    output.Write(buffer, 0, read);
                    done += read;
                    progressCallback?.Invoke(total == 0 ? 100 : (int)(done * 100 / total));
                }
                progressCallback?.Invoke(100);
            }
        }

        /// <summary>
        /// Deletes a file and, for a DNxHD clip, the files that belong to it; stops between files
        /// when cancelCheck says so.
        /// </summary>
        public static void DeleteFileWithParts(string filePath, Function<bool> cancelCheck = null)
        {
            foreach (string file in withParts(filePath))
            {
                if (cancelCheck != null && cancelCheck())
                    return;
                File.Delete(file);
            }
        }

        /// <summary>
        /// Copies a DNxHD clip, its files with it, into destDir.
        /// </summary>
        public static void CopyDNxHDFile(string src, string destDir, Action<int> progressCallback, Function<bool> cancelCheck)
        {
            foreach (string file in withParts(src))
            {
                if (cancelCheck != null && cancelCheck())
                    return;
                CopyFile(file, Path.Combine(destDir, Path.GetFileName(file)), progressCallback, cancelCheck);
            }
        }

        /// <summary>
        /// Moves a DNxHD clip, its files with it, into destDir.
        /// </summary>
        public static void MoveDNxHDFile(string src, string destDir, Function<bool> cancelCheck)
        {
            foreach (string file in withParts(src))
            {
                if (cancelCheck != null && cancelCheck())
                    return;
                File.Move(file, Path.Combine(destDir, Path.GetFileName(file)));
            }
        }

        /// <summary>
        /// The files in folder whose names start with namePrefix and end in one of extensions
        /// (".xml"; case ignored).
        /// </summary>
        public static List<string> FindFilesInFolder(string folder, string namePrefix, string[] extensions)
        {
            List<string> found = new List<string>();
            foreach (string file in Directory.GetFiles(folder))
            {
                string name = Path.GetFileName(file);
                if (name.StartsWith(namePrefix, StringComparison.OrdinalIgnoreCase) && extensions != null && Array.Exists(extensions, e => name.EndsWith(e, StringComparison.OrdinalIgnoreCase)))
                    found.Add(file);
            }
            return found;
        }

        /// <summary>
        /// Whether another program holds the file open for writing (it cannot be opened shared
        /// for reading).
        /// </summary>
        public static bool FileIsOpenInWriteMode(string filePath)
        {
            try
            {
                using (new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    return false;
            }
            catch (IOException)
            {
                return File.Exists(filePath);
            }
        }

        private static List<string> withParts(string filePath)
        {
            return Formats.DNxHDFileHelper.IsDNxHD(filePath) ? Formats.DNxHDFileHelper.GetAllFiles(filePath) : new List<string> { filePath };
        }
    }
}
