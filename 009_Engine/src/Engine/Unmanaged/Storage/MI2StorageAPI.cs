using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Engine.Unmanaged.Storage
{
    /// <summary>
    /// Free and total space of the disk (local, mapped or share) a path lies on.
    /// </summary>
    public static class MI2StorageAPI
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool GetDiskFreeSpaceEx(string directoryName, out ulong freeBytesAvailable, out ulong totalBytes, out ulong totalFreeBytes);

        /// <summary>
        /// Key: the space free for the caller, Value: the disk's size, both in MB.
        /// </summary>
        public static KeyValuePair<ulong, ulong> GetDiskFreeSpaceValues(string path)
        {
            ulong free, total;
            try
            {
                if (!GetDiskFreeSpaceEx(path, out free, out total, out _))
                    throw new IOException("No disk space information for " + path);
            }
            catch (Exception ex) when (ex is DllNotFoundException || ex is EntryPointNotFoundException)
            {
                // no kernel32 (Mono on Unix): the mounted drive holding the path
                string full = Path.GetFullPath(path);
                DriveInfo drive = null;
                foreach (DriveInfo d in DriveInfo.GetDrives())
                    if (full.StartsWith(d.RootDirectory.FullName, StringComparison.Ordinal) && (drive == null || d.RootDirectory.FullName.Length > drive.RootDirectory.FullName.Length))
                        drive = d;
                if (drive == null)
                    throw new IOException("No drive holds " + path);
                free = (ulong)drive.AvailableFreeSpace;
                total = (ulong)drive.TotalSize;
            }
            return new KeyValuePair<ulong, ulong>(free / (1024 * 1024), total / (1024 * 1024));
        }
    }
}
