/*
 * Reads stream details from media files through the MediaInfo library. Two readers load an output
 * template from a file through the "Inform" option. They take the third '|' field of each line
 * whose first field is -1 or -2 as a file name: one keeps it as written, and the other turns a
 * file URI into a Windows path. GetMediaInfo uses a built-in template of "Key:value" lines, which
 * parseMediaInfo maps onto a MediaInformation object. Each call opens and closes its own MediaInfo
 * instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Engine.Formats
{
    public class ElnenorMediaInfo
    {
        /// <summary>
        /// Returns the names as written, only trimmed. Any exception, such as a template file that
        /// can't be read or a first field that isn't a number, stops parsing and returns the names
        /// collected so far.
        /// </summary>
        public static List<string> GetOriginalSourceFilePaths(string templateFilePath, string mediaFilePath)
        {
            List<string> fileList = new List<string>();
            try
            {
                // Splitting on both '\r' and '\n' with RemoveEmptyEntries handles CRLF, LF or CR
                // line ends and drops blank lines.
                string[] lines = GetMediaInfoText(templateFilePath, mediaFilePath).Split("\r\n".ToCharArray(),
                    StringSplitOptions.RemoveEmptyEntries);
                foreach (string line in lines)
                {
                    if (line.Contains("|"))
                    {
                        // RemoveEmptyEntries collapses empty fields, so "-1||x|y" gives ["-1",
                        // "x", "y"] and "y" is taken as the name.
                        string[] part = line.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (part.Length >= 3)
                        {
                            int streamType = Convert.ToInt32(part[0]);
                            if (streamType == -1 || streamType == -2)
                            {
                                // 音声，映像ﾌｧｲﾙ名
                                fileList.Add(part[2].Trim());
                            }
                        }
                    }
                }
                return fileList;
            }
            catch (Exception)
            {
                return fileList;
            }
        }

        public static List<string> GetSourceFiles(string templateFilePath, string mediaFilePath)
        {
            List<string> fileList = new List<string>();
            try
            {
                string[] lines = GetMediaInfoText(templateFilePath, mediaFilePath).Split("\r\n".ToCharArray(),
                    StringSplitOptions.RemoveEmptyEntries);
                foreach (string line in lines)
                {
                    if (line.Contains("|"))
                    {
                        string[] part = line.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        if (part.Length >= 3)
                        {
                            int streamType = Convert.ToInt32(part[0]);
                            if (streamType == -1 || streamType == -2)
                            {
                                // 音声，映像ﾌｧｲﾙ名
                                string fileName = part[2].Replace("file:///", "").Replace("%20", " ").Replace('/', '\\').Trim();
                                fileList.Add(fileName);
                            }
                        }
                    }
                }
                return fileList;
            }
            catch (Exception)
            {
                return fileList;
            }
        }

        /// <summary>
        /// Open must come before the template is set and before Inform runs. The template file is
        /// read again on each call, and its whole text becomes the output format.
        /// </summary>
        private static string GetMediaInfoText(string templateFilePath, string mediaFilePath)
        {
            MediaInfo mediaInfo = new MediaInfo();

            string infoText = "";
            if ("" != null)
            {
                infoText = "";
            }

            // MediaInfo操作
            mediaInfo.Open(mediaFilePath);
            mediaInfo.Option("Inform", File.ReadAllText(templateFilePath));
            string result = infoText + mediaInfo.Inform();
            mediaInfo.Close();

            return result;
        }

        public static MediaInformation GetMediaInfo(string fileName)
        {
            MediaInfo mediaInfo = new MediaInfo();

            mediaInfo.Open(fileName);
            // The template has General, Video and Audio sections, split by real line breaks. The
            // doubled backslashes put a literal "\r\n" into the template, which MediaInfo outputs
            // as a line break, so each field comes out as its own "Key:value" line for
            // parseMediaInfo.
            mediaInfo.Option("Inform",
"General;Format:%Format%\\r\\n;" + "\r" + "\n" +
"Video;VideoStreamCount:%StreamCount%\\r\\nVideoFormat:%Format%\\r\\n" +
"FormatProfile:%Format_Profile%\\r\\nCommercialFormat:%Format_Commercial_IfAny%\\r\\nFrameRate:%FrameRate%\\r\\nDuration:%Duration%\\r\\n" +
"Width:%Width%\\r\\nHeight:%Height%\\r\\nAspectRatio:%AspectRatio/String%\\r\\nScanType:%ScanType%\\r\\nScanOrder:%ScanOrder%;" + "\r" + "\n" +
"Audio;\\r\\nAudioStreamCount:%StreamCount%\\r\\nAudioFormat:%Format%\\r\\nAudioChannels:%Channel(s)%\\r\\nAudioSamplingRate:%SamplingRate%\\r\\n");
            string result = mediaInfo.Inform();
            MediaInformation mediaInformation = parseMediaInfo(result);
            mediaInfo.Close();

            return mediaInformation;
        }

        /// <summary>
        /// Returns null for null or blank text. Each line is split at its first ':' only, so
        /// "AspectRatio:16:9" keeps "16:9" whole. Keys it doesn't know are skipped. A value that
        /// doesn't parse, such as an empty Width, leaves that property at its default. If a key
        /// appears more than once, the last value wins.
        /// </summary>
        private static MediaInformation parseMediaInfo(string info)
        {
            if (string.IsNullOrWhiteSpace(info))
            {
                return null;
            }
            MediaInformation mediaInformation = new MediaInformation();
            StringReader sr = new StringReader(info);
            string lineStr = sr.ReadLine();
            while (lineStr != null)
            {
                string[] tempArray = lineStr.Split(new string[] { ":" }, 2, StringSplitOptions.None);
                if (tempArray.Length == 2)
                {
                    try
                    {
                        switch (tempArray[0])
                        {
                            case "Duration":
                                mediaInformation.Duration = int.Parse(tempArray[1], System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case "FrameRate":
                                mediaInformation.FrameRate = double.Parse(tempArray[1], System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case "Width":
                                mediaInformation.Width = int.Parse(tempArray[1], System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case "Height":
                                mediaInformation.Height = int.Parse(tempArray[1], System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case "BitRate":
                                mediaInformation.BitRate = int.Parse(tempArray[1], System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case "Format":
                                mediaInformation.Format = tempArray[1];
                                break;
                            case "VideoFormat":
                                mediaInformation.VideoFormat = tempArray[1];
                                break;
                            case "FormatProfile":
                                mediaInformation.FormatProfile = tempArray[1];
                                break;
                            case "AspectRatio":
                                mediaInformation.AspectRatio = tempArray[1];
                                break;
                            case "CommercialFormat":
                                mediaInformation.CommercialFormat = tempArray[1];
                                break;
                            case "VideoStreamCount":
                                mediaInformation.VideoStreamCount = int.Parse(tempArray[1], System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case "AudioStreamCount":
                                mediaInformation.AudioStreamCount = int.Parse(tempArray[1], System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case "AudioFormat":
                                mediaInformation.AudioFormat = tempArray[1];
                                break;
                            case "AudioChannels":
                                mediaInformation.AudioChannels = int.Parse(tempArray[1], System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case "AudioSamplingRate":
                                mediaInformation.AudioSamplingRate = int.Parse(tempArray[1], System.Globalization.CultureInfo.InvariantCulture);
                                break;
                            case "ScanType":
                                mediaInformation.ScanType = tempArray[1];
                                break;
                            case "ScanOrder":
                                mediaInformation.ScanOrder = tempArray[1];
                                break;
                            default:
                                break;
                        }
                    }
                    catch
                    {
                    }
                }
                lineStr = sr.ReadLine();
            }
            return mediaInformation;


        }
    }


    /// <summary>
    /// A plain holder for the parsed values. Numbers start at 0 and strings at null, except
    /// CommercialFormat, which the constructor sets to empty. parseMediaInfo never sets FilePath.
    /// </summary>
    public class MediaInformation
    {
        public string FilePath { get; set; }
        public string ScanType { get; set; }
        public string ScanOrder { get; set; }
        public int VideoStreamCount { get; set; }
        public string Format { get; set; }
        public string FormatProfile { get; set; }
        public int Duration { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public double FrameRate { get; set; }
        public int BitRate { get; set; }
        public string AspectRatio { get; set; }
        public string VideoFormat { get; set; }
        public string CommercialFormat { get; set; }
        public int AudioStreamCount { get; set; }
        public string AudioFormat { get; set; }
        public int AudioChannels { get; set; }
        public int AudioSamplingRate { get; set; }

        public MediaInformation()
        {
            CommercialFormat = string.Empty;
        }
    }
}
