using System;
using System.Collections.Generic;
using System.IO;

namespace Engine.Utility
{
    /// <summary>
    /// File operations of the services: copies with progress and cancel, moves, deletes, and
    /// checks on files and disks. Managed code only. The members that know the P2 and DNxHD
    /// layouts (a clip's files go together) stand in ObmenoFileHelper.Formats.cs.
    /// </summary>
    public static partial class ObmenoFileHelper
    {
        const int CopyBufferSize = 1024 * 1024;

        /// <summary>
        /// Copies in chunks, reporting the percentage done; stops when cancelCheck returns true
        /// and leaves the partial target for the caller to remove.
        /// </summary>
        public static void CopyFile(string src, string dest, Action<int> progress, Function<bool> cancelCheck)
        {
            byte[] buffer = new byte[CopyBufferSize];
            using (FileStream input = new FileStream(src, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (FileStream output = new FileStream(dest, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                long total = input.Length, done = 0;
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (cancelCheck != null && cancelCheck())
                        return;
                    output.Write(buffer, 0, read);
                    done += read;
                    if (progress != null)
                        progress(total == 0 ? 100 : (int)(done * 100 / total));
                }
                if (progress != null && total == 0)
                    progress(100);
            }
        }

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
        /// Files of dir whose names start with namePrefix (case-insensitive) and end with one of
        /// the extensions.
        /// </summary>
        public static List<string> FindFilesInFolder(string dir, string namePrefix, string[] extensions)
        {
            List<string> found = new List<string>();
            if (!Directory.Exists(dir) || extensions == null)
                return found;
            foreach (string file in Directory.GetFiles(dir))
            {
                string name = Path.GetFileName(file);
                if (!name.StartsWith(namePrefix, StringComparison.OrdinalIgnoreCase))
                    continue;
                foreach (string ext in extensions)
                {
                    if (name.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
                    {
                        found.Add(file);
                        break;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// True while another writer holds the file: it cannot be opened denying others write
        /// access.
        /// </summary>
        public static bool FileIsOpenInWriteMode(string path)
        {
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
                    return false;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            catch (IOException)
            {
                return true;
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
        /// Replaces what may not stand in a file name, path separators left as they are.
        /// </summary>
        public static string ReplaceInvalidChars(string name, char replacement)
        {
            char[] chars = name.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] != '\\' && (chars[i] < 32 || "<>:\"/|?*".IndexOf(chars[i]) >= 0))
                    chars[i] = replacement;
            }
            return new string(chars);
        }

        /// <summary>
        /// Drops the spaces and dots a file name may not start or end with.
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
