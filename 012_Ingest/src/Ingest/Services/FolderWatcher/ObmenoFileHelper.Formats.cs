using System;
using System.IO;
using Engine.Formats;
using Engine.Formats.P2;
using Engine.Utility.IO;

namespace Engine.Utility
{
    /// <summary>
    /// The members of ObmenoFileHelper that know the P2 card layout (CONTENTS\VIDEO, AUDIO, CLIP,
    /// ...): a clip is copied, moved and deleted with all its files. DNxHD clips go through
    /// MtsFileHelper, except a copy to another file system.
    /// </summary>
    public static partial class ObmenoFileHelper
    {
        /// <summary>
        /// Copies every file of the P2 clip into dstDir, under the same path below the card's
        /// root (the folder holding CONTENTS).
        /// </summary>
        public static void CopyP2File(string src, string dstDir, Action<int> progress, Function<bool> cancelCheck, IFileSystem dstFileSys = null)
        {
            string root = getP2Root(src);
            foreach (string file in P2FileHelper.GetAllFiles(P2FileHelper.GetVideoFilePath(src)))
            {
                if (cancelCheck != null && cancelCheck())
                    return;
                copyToTarget(file, dstDir, file.Substring(root.Length).TrimStart('\\', '/'), progress, cancelCheck, dstFileSys);
            }
        }

        /// <summary>
        /// Moves every file of the P2 clip the way CopyP2File lays it out.
        /// </summary>
        public static void MoveP2File(string src, string dstDir, Function<bool> cancelCheck)
        {
            string root = getP2Root(src);
            foreach (string file in P2FileHelper.GetAllFiles(P2FileHelper.GetVideoFilePath(src)))
            {
                if (cancelCheck != null && cancelCheck())
                    return;
                string dest = Path.Combine(dstDir, file.Substring(root.Length).TrimStart('\\', '/'));
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                File.Move(file, dest);
            }
        }

        /// <summary>
        /// Copies a DNxHD clip with its files into dstDir of another file system.
        /// </summary>
        public static void CopyDNxHDFile(string src, string dstDir, Action<int> progress, Function<bool> cancelCheck, IFileSystem dstFileSys)
        {
            foreach (string file in DNxHDFileHelper.GetAllFiles(src))
            {
                if (cancelCheck != null && cancelCheck())
                    return;
                copyToTarget(file, dstDir, Path.GetFileName(file), progress, cancelCheck, dstFileSys);
            }
        }

        /// <summary>
        /// Deletes the file with its parts: all files of a P2 clip, else as MtsFileHelper does
        /// (a DNxHD clip with its files).
        /// </summary>
        public static void DeleteFileWithParts(string path, string outputFormat)
        {
            if (!P2FileHelper.IsPartOfP2(path))
            {
                MtsFileHelper.DeleteFileWithParts(path);
                return;
            }
            foreach (string file in P2FileHelper.GetAllFiles(P2FileHelper.GetVideoFilePath(path)))
                File.Delete(file);
        }

        static void copyToTarget(string src, string targetDir, string relPath, Action<int> progress, Function<bool> cancelCheck, IFileSystem dstFileSys)
        {
            if (dstFileSys == null)
            {
                string dest = Path.Combine(targetDir, relPath);
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                MtsFileHelper.CopyFile(src, dest, progress, cancelCheck);
            }
            else
            {
                string dest = dstFileSys.Combine(targetDir, relPath);
                dstFileSys.CreateDirectory(dstFileSys.GetDirectoryName(dest));
                dstFileSys.CopyFile(src, dest, progress, cancelCheck);
            }
        }

        static string getP2Root(string path)
        {
            string dir = Path.GetDirectoryName(path);
            while (dir != null && string.Compare(Path.GetFileName(dir), "CONTENTS", true) != 0)
                dir = Path.GetDirectoryName(dir);
            return dir == null ? Path.GetDirectoryName(path) : Path.GetDirectoryName(dir);
        }
    }
}
