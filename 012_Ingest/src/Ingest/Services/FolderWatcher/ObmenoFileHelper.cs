using System;
using System.IO;

namespace Engine.Utility
{
    /// <summary>
    /// File operations of the services that MtsFileHelper does not hold: moves and deletes that
    /// report success, truncation, names, disk space. Managed code only. The members that know
    /// the P2 layout (a clip's files go together) stand in ObmenoFileHelper.Formats.cs.
    /// </summary>
    public static partial class ObmenoFileHelper
    {
        /// <summary>
        /// Returns false when the move fails; the source then stays where it was.
        /// </summary>
        public static bool MoveFile(string src, string dest)
        {
            try
            {
                File.Move(src, dest);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True when the file is gone afterwards (also when it was not there).
        /// </summary>
        public static bool DeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                    File.Delete(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the now empty folders above a deleted file, nearest first, up to the first one
        /// that still holds something.
        /// </summary>
        public static void DeleteFilesEmptyParents(string path, string outputFormat)
        {
            DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(path));
            while (dir != null && dir.Parent != null && dir.Exists && dir.GetFileSystemInfos().Length == 0)
            {
                dir.Delete();
                dir = dir.Parent;
            }
        }

        /// <summary>
        /// Cuts the file at the stream's current position.
        /// </summary>
        public static bool SetEndOfFile(FileStream file)
        {
            file.SetLength(file.Position);
            return true;
        }

        /// <summary>
        /// "D:\a\clip.mxf", 2, "_" gives "D:\a\clip_2.mxf".
        /// </summary>
        public static string AddNumberToFileName(string path, int number, string separator)
        {
            return Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + separator + number + Path.GetExtension(path));
        }

        /// <summary>
        /// Drops the surrounding spaces and the trailing dots a file name may not end with.
        /// </summary>
        public static string TrimFilePath(string name)
        {
            return name.Trim().TrimEnd('.', ' ');
        }

        /// <summary>
        /// True when the drive of root has free space left for recording.
        /// </summary>
        public static bool DiskSpaceIsAvailable(string root)
        {
            return new DriveInfo(root).AvailableFreeSpace > 0;
        }
    }
}
