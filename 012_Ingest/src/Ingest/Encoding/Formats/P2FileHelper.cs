using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using P2FileNames = MBS.XFCA.ExConstants.P2FileNames;

namespace Engine.Formats.P2
{
    /// <summary>
    /// File names of a P2 card layout. A clip named with six characters (four digits and two
    /// letters, e.g. 0001AB) keeps its files in the folders under CONTENTS:
    /// CLIP\0001AB.MXF (video, the main file) and CLIP\0001AB.XML (the clip file),
    /// AUDIO\0001AB00.MXF.., EDIT\0001AB.TMX, ESSENCE\0001AB.SMIL, PROXY\0001AB.MP4, SUB\0001AB.MXF.
    /// The clip file names the files the clip needs in src attributes, relative to CONTENTS.
    /// </summary>
    public static class P2FileHelper
    {
        private const int ClipNameLength = 6;

        private static readonly string[] s_Folders =
        {
            P2FileNames.Clip, P2FileNames.Audio, P2FileNames.Edit, P2FileNames.Essence, P2FileNames.Proxy, P2FileNames.Sub
        };

        /// <summary>
        /// True for the main video file of a P2 clip (an .MXF in CONTENTS\CLIP).
        /// </summary>
        public static bool IsP2(string filePath)
        {
            return IsPartOfP2(filePath)
                && string.Equals(folderOf(filePath), P2FileNames.Clip, StringComparison.OrdinalIgnoreCase)
                && string.Equals(Path.GetExtension(filePath), ".mxf", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True for any file that lies in one of the P2 folders under a CONTENTS folder.
        /// </summary>
        public static bool IsPartOfP2(string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
                return false;
            string dir = Path.GetDirectoryName(filePath);
            if (string.IsNullOrEmpty(dir))
                return false;
            if (!string.Equals(Path.GetFileName(Path.GetDirectoryName(dir)), P2FileNames.Contents, StringComparison.OrdinalIgnoreCase))
                return false;
            string folder = Path.GetFileName(dir);
            foreach (string f in s_Folders)
            {
                if (string.Equals(folder, f, StringComparison.OrdinalIgnoreCase))
                    return Path.GetFileNameWithoutExtension(filePath).Length >= ClipNameLength;
            }
            return false;
        }

        /// <summary>
        /// The clip's video file (CONTENTS\CLIP\name.MXF) for any file of the clip; null when the
        /// file is not part of a P2 layout.
        /// </summary>
        public static string GetVideoFilePath(string filePath)
        {
            return clipPath(filePath, ".MXF");
        }

        /// <summary>
        /// The clip file (CONTENTS\CLIP\name.XML) for any file of the clip; null when the file is
        /// not part of a P2 layout.
        /// </summary>
        public static string GetClipFilePath(string filePath)
        {
            return clipPath(filePath, ".XML");
        }

        /// <summary>
        /// The files the clip file names (src attributes, relative to CONTENTS); null when the
        /// clip file cannot be read.
        /// </summary>
        public static List<string> GetRequiredFilePaths(string clipFilePath)
        {
            try
            {
                string contents = Path.GetDirectoryName(Path.GetDirectoryName(clipFilePath));
                XmlDocument doc = new XmlDocument();
                doc.Load(clipFilePath);
                List<string> files = new List<string>();
                foreach (XmlAttribute src in doc.SelectNodes("//@src"))
                {
                    string rel = src.Value.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
                    files.Add(Path.IsPathRooted(rel) ? rel : Path.Combine(contents, rel));
                }
                return files;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Every existing file of the clip, in all P2 folders, the video file first.
        /// </summary>
        public static List<string> GetAllFiles(string videoFilePath)
        {
            List<string> files = new List<string>();
            string contents = Path.GetDirectoryName(Path.GetDirectoryName(videoFilePath));
            string name = clipName(videoFilePath);
            if (File.Exists(videoFilePath))
                files.Add(videoFilePath);
            foreach (string folder in s_Folders)
            {
                string dir = Path.Combine(contents, folder);
                if (!Directory.Exists(dir))
                    continue;
                foreach (string file in Directory.GetFiles(dir, name + "*"))
                {
                    if (!string.Equals(file, videoFilePath, StringComparison.OrdinalIgnoreCase))
                        files.Add(file);
                }
            }
            return files;
        }

        /// <summary>
        /// Returns the path unchanged when no file of its clip exists yet; otherwise the same path
        /// with the next clip name that is free.
        /// </summary>
        public static string CheckFileExistsAndCreateNext(string filePath)
        {
            string dir = Path.GetDirectoryName(filePath) ?? string.Empty;
            string ext = Path.GetExtension(filePath);
            string name = Path.GetFileNameWithoutExtension(filePath);
            while (File.Exists(filePath) || (Directory.Exists(dir) && Directory.GetFiles(dir, name + "*").Length > 0))
            {
                name = GenerateFileName(name);
                filePath = Path.Combine(dir, name + ext);
            }
            return filePath;
        }

        /// <summary>
        /// The clip name after <paramref name="previous"/>: its four-digit number plus one, with
        /// the same two letters. Without a previous name: 0001 and two letters of the computer
        /// name.
        /// </summary>
        public static string GenerateFileName(string previous)
        {
            int number;
            if (previous != null && previous.Length >= ClipNameLength && int.TryParse(previous.Substring(0, 4), out number))
                return ((number % 9999) + 1).ToString("0000") + previous.Substring(4, 2);

            string letters = string.Empty;
            foreach (char c in Environment.MachineName.ToUpperInvariant())
            {
                if (c >= 'A' && c <= 'Z' && letters.Length < 2)
                    letters += c;
            }
            return "0001" + letters.PadRight(2, 'X');
        }

        private static string folderOf(string filePath)
        {
            return Path.GetFileName(Path.GetDirectoryName(filePath));
        }

        private static string clipName(string filePath)
        {
            return Path.GetFileNameWithoutExtension(filePath).Substring(0, ClipNameLength);
        }

        private static string clipPath(string filePath, string ext)
        {
            if (!IsPartOfP2(filePath))
                return null;
            string contents = Path.GetDirectoryName(Path.GetDirectoryName(filePath));
            return Path.Combine(Path.Combine(contents, P2FileNames.Clip), clipName(filePath) + ext);
        }
    }
}
