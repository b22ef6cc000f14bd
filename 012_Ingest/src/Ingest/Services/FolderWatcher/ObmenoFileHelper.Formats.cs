using System;
using System.Collections.Generic;
using System.IO;
using Engine.Formats;
using Engine.Formats.P2;
using Engine.Utility.IO;

namespace Engine.Utility
{
    /// <summary>
    /// The members of ObmenoFileHelper that know the P2 card layout (CONTENTS\VIDEO, AUDIO, CLIP,
    /// ...) and the DNxHD one (an .aaf with its media files beside it): a clip is copied, moved
    /// and deleted with all its files.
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

        public static void DeleteFileWithParts(string path)
        {
            DeleteFileWithParts(path, null);
        }

        /// <summary>
        /// Deletes the file with its parts: all files of a P2 clip, the .aaf of a DNxHD clip with
        /// its media files, else the file alone.
        /// </summary>
        public static void DeleteFileWithParts(string path, string outputFormat)
        {
            if (P2FileHelper.IsPartOfP2(path))
            {
                foreach (string file in P2FileHelper.GetAllFiles(P2FileHelper.GetVideoFilePath(path)))
                    File.Delete(file);
            }
            else if (DNxHDFileHelper.IsDNxHD(path))
            {
                foreach (string file in getDNxHDParts(path))
                    File.Delete(file);
            }
            else
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Copies a DNxHD clip (its .aaf and the media files beside it with the same base name)
        /// into a folder of dstDir named like the clip's own folder.
        /// </summary>
        public static void CopyDNxHDFile(string src, string dstDir, Action<int> progress, Function<bool> cancelCheck, IFileSystem dstFileSys = null)
        {
            string folder = Path.GetFileName(Path.GetDirectoryName(src));
            string targetDir = dstFileSys == null ? Path.Combine(dstDir, folder) : dstFileSys.Combine(dstDir, folder);
            foreach (string part in getDNxHDParts(src))
            {
                if (cancelCheck != null && cancelCheck())
                    return;
                copyToTarget(part, targetDir, Path.GetFileName(part), progress, cancelCheck, dstFileSys);
            }
        }

        /// <summary>
        /// Moves a DNxHD clip the way CopyDNxHDFile lays it out.
        /// </summary>
        public static void MoveDNxHDFile(string src, string dstDir, Function<bool> cancelCheck)
        {
            string targetDir = Path.Combine(dstDir, Path.GetFileName(Path.GetDirectoryName(src)));
            Directory.CreateDirectory(targetDir);
            foreach (string part in getDNxHDParts(src))
            {
                if (cancelCheck != null && cancelCheck())
                    return;
                File.Move(part, Path.Combine(targetDir, Path.GetFileName(part)));
            }
        }

        static List<string> getDNxHDParts(string aafPath)
        {
            List<string> parts = new List<string>();
            string baseName = Path.GetFileNameWithoutExtension(aafPath);
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(aafPath)))
            {
                string name = Path.GetFileNameWithoutExtension(file);
                if (string.Compare(name, baseName, true) == 0 || name.StartsWith(baseName + "_", StringComparison.OrdinalIgnoreCase))
                    parts.Add(file);
            }
            return parts;
        }

        static void copyToTarget(string src, string targetDir, string relPath, Action<int> progress, Function<bool> cancelCheck, IFileSystem dstFileSys)
        {
            if (dstFileSys == null)
            {
                string dest = Path.Combine(targetDir, relPath);
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                CopyFile(src, dest, progress, cancelCheck);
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
