/*
 * Configures the DNxHD compression plugin and writes the AAF output tags, then gathers a finished
 * recording into a RecordOutputFilesInfo that lists the AAF, an optional .pacc sidecar and the
 * media files read from the AAF, each with a type and size. Most path inputs take the form
 * "dir?resultFile", split at the first '?': the left side is a working folder or an .mxf path, and
 * the right side is the final AAF path. GetOutputFiles moves the files to their final places and
 * removes the working folders, while GetOutputFiles1 flattens a media folder next to an existing
 * AAF. UpdatePathsToParentDirectoryInAAF rewrites the UTF-16 source paths stored inside an AAF,
 * keeping their byte length, so that they point one folder level up.
 */
namespace Ingest.Encoding.Formats
{
    using Engine.Encoding;
    using Engine.Formats;
    using Engine.Storage;
    using IngestCoreLib;
    using Elnenor.Ingest.Db;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;

    internal class DNxHDFileFormatHelper : ConfigurableFileFormatHelper
    {
        public DNxHDFileFormatHelper()
        {
            // The output of one recording is a set of files: the AAF plus its media, which
            // GetOutputFiles collects.
            this.IsMultiFile = true;
        }

        public override bool UpdateTags(IIngestProfile profile, Tags tags)
        {
            // Only a plugin that implements IMIConfigurable can be read; otherwise false is
            // returned and the tags stay unchanged.
            IMIConfigurable plugin = profile.EncoderPluginCompression as IMIConfigurable;
            if (plugin == null)
            {
                return false;
            }
            // StartConfiguration is paired with CompleteConfiguration(true) further down, and
            // every property read and write happens between the two calls.
            plugin.StartConfiguration();
            object[] groups = plugin.Properties as object[];
            // Only the children of the first top-level group are searched, and each child is
            // matched as a property group by its Name.
            groups = ((IMIPropertyGroup)groups[0]).Properties as object[];
            string videoScan = null;
            int frameWidth = 0;
            int frameHeight = 0;
            for (int i = 0; i < groups.Length; i++)
            {
                IMIPropertyGroup group = groups[i] as IMIPropertyGroup;
                if (group.Name == "DATA_FORMAT")
                {
                    frameWidth = Convert.ToInt32(getCompPropertyValue(group, "FRAME_WIDTH"));
                    frameHeight = Convert.ToInt32(getCompPropertyValue(group, "FRAME_HEIGHT"));
                    videoScan = (string) getCompPropertyValue(group, "VIDEO_SCAN");
                    // MULTIPASS_MODE is optional; when it is absent, IsMultiPass keeps whatever
                    // value it already had.
                    object multiPass = getCompPropertyValue(group, "MULTIPASS_MODE");
                    if (multiPass != null)
                    {
                        base.IsMultiPass = Convert.ToBoolean(multiPass);
                    }
                }
                else if (group.Name == "AVID_MEDIA_SETTINGS")
                {
                    IMIProperty prop = getCompProperty(group, "ENABLE_EWI");
                    if (prop != null)
                    {
                        // Writes the profile's edit-while-ingest flag back into the plugin as 1 or
                        // 0, before the configuration is completed.
                        prop.Value = profile.Output.Settings.AvidMediaSettings.EnableEditWhileIngest ? 1 : 0;
                    }
                }
            }
            plugin.CompleteConfiguration(true);
            plugin = null;
            // Frame size falls back to 0 and video_scan to null when no DATA_FORMAT group is
            // found.
            tags["format"] = ".aaf";
            tags["r_frame_rate"] = "DN_ENC_AVID";
            tags["video_scan"] = videoScan;
            tags["frame_width"] = frameWidth.ToString();
            tags["frame_height"] = frameHeight.ToString();
            return true;
        }

        public override RecordOutputFilesInfo GetOutputFiles(string baseFile)
        {
            RecordOutputFilesInfo outputInfo = new RecordOutputFilesInfo();
            // A '?' is required here. For example, "C:\w\clip?D:\out\clip.aaf" gives dir
            // "C:\w\clip" and, after the '?' is dropped as well, resultFile "D:\out\clip.aaf".
            string dir = baseFile.Substring(0, baseFile.IndexOf('?'));
            string resultFile = baseFile.Remove(0, dir.Length + 1);
            string aafPath = null;
            bool isDirCreatedFiles = true;
            if (dir.EndsWith(".mxf"))
            {
                // When the left side is an .mxf path, the AAF is expected in a folder named after
                // the result file: "D:\out\clip.aaf" gives "D:\out\clip\clip.aaf". In this case
                // the media stay where they are.
                aafPath = Path.Combine(Path.GetDirectoryName(resultFile), Path.GetFileNameWithoutExtension(resultFile), Path.GetFileNameWithoutExtension(resultFile) + ".aaf");
                dir = Path.GetDirectoryName(dir);
                isDirCreatedFiles = false;
            }
            else
            {
                // Otherwise the AAF sits inside the working folder and is named after it:
                // "C:\w\clip" gives "C:\w\clip\clip.aaf".
                aafPath = Path.Combine(dir, Path.GetFileName(dir) + ".aaf");
            }
            // The media list is read from the AAF before the AAF itself is moved away.
            List<string> mediaFiles = this.getMediaFiles(aafPath);
            if (isDirCreatedFiles)
            {
                // Media move one level up, into the parent of the working folder, so
                // "C:\w\clip\a.mxf" becomes "C:\w\a.mxf". Existing targets are overwritten, and a
                // failed move leaves that entry at its old path.
                string destFileDir = Path.GetDirectoryName(dir);
                for (int i = 0; i < mediaFiles.Count; i++)
                {
                    try
                    {
                        string file = mediaFiles[i];
                        string dest = Path.Combine(destFileDir, Path.GetFileName(file));
                        if (File.Exists(dest))
                        {
                            File.Delete(dest);
                        }
                        File.Move(file, dest);
                        mediaFiles[i] = dest;
                    }
                    catch
                    {
                    }
                }
            }
            // A .pacc file beside the AAF follows it to the result name and is placed ahead of the
            // media in the list.
            string paccPath = Path.ChangeExtension(aafPath, ".pacc");
            if (File.Exists(paccPath))
            {
                string destPath = Path.ChangeExtension(resultFile, ".pacc");
                if (File.Exists(destPath))
                {
                    File.Delete(destPath);
                }
                File.Move(paccPath, destPath);
                if (File.Exists(paccPath))
                {
                    File.Delete(paccPath);
                }
                mediaFiles.Insert(0, destPath);
            }
            if (File.Exists(resultFile))
            {
                File.Delete(resultFile);
            }
            // The AAF moves last and is inserted at index 0, so the list order is AAF, .pacc, then
            // media.
            File.Move(aafPath, resultFile);
            mediaFiles.Insert(0, resultFile);
            if (isDirCreatedFiles)
            {
                // In the folder case, the working folder is handed to DeleteDirectories; in the
                // .mxf case, the AAF's own folder is handed over instead.
                DNxHDFileHelper.DeleteDirectories(dir);
            }
            if (!isDirCreatedFiles)
            {
                DNxHDFileHelper.DeleteDirectories(Path.GetDirectoryName(aafPath));
            }
            // Each file is typed by its extension, and an .aaf entry also becomes ReferanceFile
            // and MainFile. Files that are missing, or whose size cannot be read, are left out of
            // both the list and TotalFileSize.
            for (int i = 0; i < mediaFiles.Count; i++)
            {
                string filePath = mediaFiles[i];
                string ext = Path.GetExtension(filePath).ToLowerInvariant();
                OutputFileType type = OutputFileType.UNKNOWN;
                if (ext == ".aaf")
                {
                    type = OutputFileType.AAF;
                    outputInfo.ReferanceFile = filePath;
                    outputInfo.MainFile = filePath;
                }
                else if (ext == ".pacc")
                {
                    type = OutputFileType.PACC;
                }
                else if (ext == ".mxf")
                {
                    type = OutputFileType.OUTPUT_FILE;
                }
                if (File.Exists(filePath))
                {
                    try
                    {
                        RecordOutputFile outputFile = new RecordOutputFile(filePath, type, new FileInfo(filePath).Length);
                        outputInfo.OutputFiles.Add(outputFile);
                        outputInfo.TotalFileSize += outputFile.FileSize;
                    }
                    catch
                    {
                    }
                }
            }
            return outputInfo;
        }

        public override string GetFinalMainFilePath(string baseFile)
        {
            // Returns the part after the first '?', so "C:\w\clip?D:\out\clip.aaf" gives
            // "D:\out\clip.aaf"; a path with no '?' is returned unchanged.
            if (baseFile.Contains("?"))
            {
                string dir = baseFile.Substring(0, baseFile.IndexOf('?'));
                string resultFile = baseFile.Remove(0, dir.Length + 1);
                return resultFile;
            }
            return baseFile;
        }

        public RecordOutputFilesInfo GetOutputFiles1(string baseFile)
        {
            String mediaDir = null;
            List<String> list;
            RecordOutputFilesInfo info = new RecordOutputFilesInfo();
            String path = null;
            String tempFile = null;
            // If the result AAF does not exist yet, baseFile falls back to the left side. That
            // drops the '?' and sends control into the else branch below.
            if(baseFile.IndexOf('?') > 0)
            {
                path = baseFile.Substring(0, baseFile.IndexOf('?'));
                tempFile = baseFile.Remove(0, path.Length + 1);
                if(!File.Exists(tempFile))
                {
                    baseFile = path;
                }
            }
            if(baseFile.IndexOf('?') > 0)
            {
                // The result AAF exists, so its media are read from it, and the folder beside it
                // that shares its name becomes the folder to flatten. The list order is AAF,
                // media, then .pacc.
                list = getMediaFiles(tempFile);
                mediaDir = Path.Combine(Path.GetDirectoryName(tempFile), Path.GetFileNameWithoutExtension(tempFile));
                list.Insert(0, tempFile);
                String pacc = Path.ChangeExtension(tempFile, ".pacc");
                if (File.Exists(pacc))
                {
                    list.Add(pacc);
                }
            }
            else
            {
                String ext = Path.GetExtension(baseFile);
                // A path without an .aaf extension is treated as a folder holding "<folder
                // name>.aaf", split at the last backslash; "C:\w\clip" gives "C:\w\clip\clip.aaf".
                if (String.IsNullOrEmpty(ext) || ext.ToLowerInvariant() != ".aaf")
                {
                    path = baseFile;
                    tempFile = Path.Combine(baseFile, baseFile.Substring(baseFile.LastIndexOf('\\') + 1) + ".aaf");
                    list = this.getMediaFiles(tempFile);
                    list.Insert(0, tempFile);
                    String pacc = Path.ChangeExtension(tempFile, ".pacc");
                    if (File.Exists(pacc))
                    {
                        list.Add(pacc);
                    }
                }
                else
                {
                    // A direct .aaf path is used as it stands.
                    tempFile = baseFile;
                    path = Path.GetDirectoryName(tempFile);
                    list = this.getMediaFiles(tempFile);
                    list.Insert(0, baseFile);
                    String pacc = Path.ChangeExtension(baseFile, ".pacc");
                    if (File.Exists(pacc))
                    {
                        list.Add(pacc);
                    }
                }
            }
            // mediaDir is set only in the '?' branch, so flattening happens only when the result
            // AAF already exists.
            if ((mediaDir != null) && Directory.Exists(mediaDir))
            {
                String[] files = Directory.GetFiles(mediaDir);
                String fileName = Path.GetFileNameWithoutExtension(tempFile);
                for(int i = 0; i < files.Length; i++)
                {
                    String sourceFile = files[i];
                    String fileExt = Path.GetExtension(sourceFile).ToLowerInvariant();
                    try
                    {
                        // Every file in the folder is renamed after the AAF base name while
                        // keeping its own extension; further files with the same extension also
                        // keep their own name after the AAF base name.
                        String destFile = Path.Combine(Path.GetDirectoryName(tempFile), fileName + fileExt);
                        if (list.Contains(destFile))
                        {
                            // For example, with AAF "D:\out\clip.aaf" and folder files "v.mxf"
                            // then "a.mxf", the first becomes "clip.mxf" and the second
                            // "clip_a.mxf".
                            destFile = Path.Combine(Path.GetDirectoryName(tempFile), fileName + "_" + Path.GetFileNameWithoutExtension(sourceFile) + fileExt);
                        }
                        if (File.Exists(destFile))
                        {
                            File.Delete(destFile);
                        }
                        File.Move(sourceFile, destFile);
                        list.Add(destFile);
                    }catch(Exception)
                    {
                    }
                }
                try
                {
                    // A non-recursive delete succeeds only on an empty folder, so if any move
                    // failed, the folder stays and the error is ignored.
                    Directory.Delete(mediaDir);
                }catch(Exception)
                {

                }
            }
            // Typing and size totals follow the same rules as in GetOutputFiles.
            for(int i = 0; i < list.Count;i++)
            {
                String filePath = list[i];
                String ext = Path.GetExtension(filePath).ToLowerInvariant();
                OutputFileType type = OutputFileType.UNKNOWN;
                if (ext == ".aaf")
                {
                    type = OutputFileType.AAF;
                    info.ReferanceFile = filePath;
                    info.MainFile = filePath;
                }else if (ext == ".pacc")
                {
                    type = OutputFileType.PACC;
                }else if (ext == ".mxf")
                {
                    type = OutputFileType.OUTPUT_FILE;
                }
                if (File.Exists(filePath))
                {
                    try
                    {
                        RecordOutputFile file = new RecordOutputFile(filePath, type, new FileInfo(filePath).Length);
                        info.OutputFiles.Add(file);
                        info.TotalFileSize += file.FileSize;
                    }
                    catch
                    {
                    }
                }
            }
            return info;
        }

        private List<string> getMediaFiles(string aafPath)
        {
            List<string> files = new List<string>();
            String ext = Path.GetExtension(aafPath);
            // A path without an .aaf extension yields an empty list, and nothing is read.
            if (ext.ToLowerInvariant() != ".aaf")
            {
                return files;
            }
            // The folder name is resolved against the process's current directory and passed along
            // with the AAF path to read the AAF's source file list.
            List<String> list = ElnenorMediaInfo.GetSourceFiles(Path.GetFullPath("Elnenor_Updates"), aafPath);
            for(int i = 0; i < list.Count; i++)
            {
                String sourcePath = list[i];
                // Each returned path is normalised: the long-path prefix is stripped from Z:
                // paths, and a network share and a mount point are both mapped to the Z: drive.
                sourcePath = sourcePath.Replace(@"\\?\Z:", "").Replace(@"\\nas.example\", @"z:\").Replace(@"/mnt/nas", @"Z:");
                sourcePath = sourcePath.Replace(@"\\nas.example\Areas\IngestAreas\", "");
                files.Add(sourcePath);
            }
            return files;
        }

        public static void UpdatePathsToParentDirectoryInAAF(string aafPath)
        {
            // These are the source paths exactly as stored, without the normalisation that
            // getMediaFiles applies, so they can be found byte for byte in the file.
            List<string> pathList = ElnenorMediaInfo.GetOriginalSourceFilePaths(Path.GetFullPath("Elnenor_Updates"), aafPath);
            byte[] fileContent = File.ReadAllBytes(aafPath);
            List<Tuple<string, int>> positions = findPathPositions(pathList, fileContent);
            // Sorting by offset lets the copy loop walk forward through the file in a single pass.
            positions.Sort((x1, x2) => x1.Item2.CompareTo(x2.Item2));
            string tempFile = Path.GetTempFileName();
            string copyFile = aafPath + ".tmp";
            FileStream fs = null;
            try
            {
                fs = File.Create(tempFile);
                int offset = 0;
                for (int i = 0; i < positions.Count; i++)
                {
                    var item = positions[i];
                    // Copies the unchanged bytes between the end of the previous path and the
                    // start of this one.
                    fs.Write(fileContent, offset, item.Item2 - offset);
                    fs.Flush();
                    offset = item.Item2;
                    // The shorter parent-folder path is padded with spaces to the old character
                    // count, so the UTF-16 byte length and every later offset in the AAF stay the
                    // same.
                    string newPath = changePathToParentDirectory(item.Item1).PadRight(item.Item1.Length);
                    byte[] pathBytes = Encoding.Unicode.GetBytes(newPath);
                    fs.Write(pathBytes, 0, pathBytes.Length);
                    fs.Flush();
                    // Skips the original path's bytes in the source, because its replacement has
                    // already been written.
                    offset += Encoding.Unicode.GetByteCount(item.Item1);
                }
                // Copies whatever follows the last path, or the whole file when no paths were
                // found.
                if (offset < fileContent.Length)
                {
                    fs.Write(fileContent, offset, fileContent.Length - offset);
                }
                fs.Close();

                // The copy is made beside the original first, so a failed copy leaves the AAF in place.
                File.Copy(tempFile, copyFile, true);
                // The original is deleted and the copy is renamed into its place.
                File.Delete(aafPath);
                File.Move(copyFile, aafPath);
                File.Delete(tempFile);
            }
            catch (Exception)
            {
            }
            finally
            {
                if(fs != null) fs.Dispose();
                // Cleanup runs on success and on failure. The .tmp copy is removed only while the
                // AAF exists, so if the rename failed after the delete, the copy survives as the
                // only version.
                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
                if (File.Exists(copyFile) && File.Exists(aafPath))
                {
                    File.Delete(copyFile);
                }
            }
        }

        private static List<Tuple<string, int>> findPathPositions(List<string> pathList, byte[] fileContent)
        {
            List<Tuple<string, int>> found = new List<Tuple<string, int>>(pathList.Count);

            int fileLen = fileContent.Length;
            for (int i = 0; i < pathList.Count; i++)
            {
                int pos = 0;
                byte[] pathBytes = Encoding.Unicode.GetBytes(pathList[i]);
                // Each path is searched as UTF-16 bytes from the start of the file. A quick check
                // of the first four bytes, which are two characters, comes before the full
                // compare. Only the first match per path is recorded, and paths that are not found
                // are omitted.
                while (pos + pathBytes.Length <= fileLen)
                {
                    if (fileContent[pos] == pathBytes[0] && fileContent[pos + 1] == pathBytes[1] && fileContent[pos + 2] == pathBytes[2] && fileContent[pos + 3] == pathBytes[3])
                    {
                        bool match = true;
                        for (int j = 0; j < pathBytes.Length; j++)
                        {
                            if (fileContent[pos + j] != pathBytes[j])
                            {
                                match = false;
                                break;
                            }
                        }

                        if (match)
                        {
                            found.Add(new Tuple<string, int>(pathList[i], pos));
                            break;
                        }
                        else
                        {
                            pos++;
                        }
                    }
                    else
                    {
                        pos++;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Drops the last folder level and uses forward slashes. A "\\?\Z:" path keeps that
        /// prefix; any other path has its first seven characters replaced with "\\?\UNC", which
        /// assumes the input starts with that long-UNC prefix.
        /// </summary>
        private static string changePathToParentDirectory(string path)
        {
            string newPath = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(path)), Path.GetFileName(path)).Replace( '\\', '/');
            //Replace Path to start \\?\UNC
            if (path.StartsWith(@"\\?\Z:"))
            {
                // The slash replacement turned the prefix into "//?/Z:", which is six characters,
                // so those are dropped and the prefix is restored with backslashes while the rest
                // keeps forward slashes.
                newPath = @"\\?\Z:" + newPath.Remove(0, 6);
            }
            else
            {
                // In the same way, the seven characters "//?/UNC" are replaced with the backslash
                // form.
                newPath = @"\\?\UNC" + newPath.Remove(0, 7);
            }
            return newPath;
        }
    }
}
