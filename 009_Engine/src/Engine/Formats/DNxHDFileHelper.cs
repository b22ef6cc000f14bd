/*
 * Builds unique output paths for MXF media written under a target folder, and finds and joins the
 * media files that an AAF refers to. GetNextFileNameForFolder turns a target folder into numbered
 * subfolders, each holding at most maxFilesPerFolder files, and picks the first free
 * counter-suffixed name in the current one. It keeps the subfolder number and last counter for
 * each folder in a static dictionary, and a single lock makes callers in this process take turns.
 * GetPlayPath gets the AAF plus its source names from GetRequiredFilesList, resolves them on disk
 * with FindFiles and joins the results with '>'. GetMainFilePathFromPlayPath takes the first entry
 * back out. DeleteDirectories and MoveFilesToParentDirectory clear up a folder once its files have
 * been moved up one level.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Engine.Utility;

namespace Engine.Formats
{
    public static class DNxHDFileHelper
    {
        #region Public

        /// <summary>
        /// A cursor for each folder. LastSubFolderNo is the numbered subfolder being filled and is
        /// 1 for a folder not yet seen. LastFileCounter is the last counter handed out in that
        /// subfolder, and 0 means none yet, which makes the next call rescan the subfolders.
        /// </summary>
        private struct MediaFolderInfo
        {
            public int LastFileCounter;
            public int LastSubFolderNo;
        }

        static DNxHDFileHelper()
        {
            s_SyncFileName = new object();

            s_MediaFolders = new Dictionary<string, MediaFolderInfo>(4);
        }

        /// <summary>
        /// Keyed by the lower-cased folder path after any mapped drive has been rewritten to its
        /// share, so "D:\Media" and "d:\media" share one entry. It is only read or written inside
        /// lock(s_SyncFileName) and is never cleared.
        /// </summary>
        static private Dictionary<string, MediaFolderInfo> s_MediaFolders;

        static private readonly object s_SyncFileName;

        public static bool IsDNxHD(string path)
        {
            // This is only an extension test, without case: "clip.AAF" matches, "clip.aaf.bak"
            // does not.
            return path.EndsWith(".aaf", System.StringComparison.InvariantCultureIgnoreCase);
        }

        public static string GetNextFileNameForFolder(string aafname, string mxfPath, string PMRhostname, int maxFilesPerFolder)
        {
            // Drops one trailing backslash unless the path is a drive root, so "D:\Media\" becomes
            // "D:\Media" but "D:\" stays as it is. This keeps the cache key and the combined paths
            // the same however the caller wrote the folder.
            if (mxfPath.EndsWith("\\") && Path.GetPathRoot(mxfPath) != mxfPath)
            {
                mxfPath = mxfPath.Remove(mxfPath.Length - 1);
            }
            string hostend = "";
            // A path that starts with a backslash, such as a UNC share, counts as network without
            // querying any drive.
            bool isnetwork = mxfPath.StartsWith("\\");

            if (!isnetwork)
                isnetwork = IsNetworkOrAvidShareDrive(Path.GetPathRoot(mxfPath));

            // Network targets always get a host prefix in the subfolder name: the given host
            // upper-cased, or else this machine's name, for example "PC01.0001". If getHostName
            // returns empty, the prefix is just ".". Local targets get a prefix only when one is
            // passed.
            if (isnetwork)
            {
                if (string.IsNullOrEmpty(PMRhostname))
                {
                    hostend = getHostName() + ".";

                }
                else
                {
                    hostend = PMRhostname.ToUpperInvariant() + ".";
                }

                // Rewrites a mapped drive letter to its share when
                // MtsFileHelper.GetSharePathForMappedDrive returns one. For "N:\Media", drive is
                // "N:", Remove(0, 3) leaves "Media", and with share "\\srv\vol" the result is
                // "\\srv\vol\Media".
                if (mxfPath.StartsWith("\\") == false)
                {
                    string drive = Path.GetPathRoot(mxfPath).Replace("\\", "");
                    string sharePath = MtsFileHelper.GetSharePathForMappedDrive(drive);
                    if (!string.IsNullOrEmpty(sharePath))
                    {
                        mxfPath = mxfPath.Remove(0, drive.Length + 1);
                        mxfPath = Path.Combine(sharePath, mxfPath);
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(PMRhostname))
                {
                    hostend = PMRhostname.ToUpperInvariant() + ".";
                }


            }

            string key = mxfPath.ToLowerInvariant();
            string mediaFolderPath = null;
            lock (s_SyncFileName)
            {
                MediaFolderInfo mediaFolderInfo;
                if (s_MediaFolders.ContainsKey(key))
                {
                    mediaFolderInfo = s_MediaFolders[key];
                }
                else
                {
                    mediaFolderInfo = new MediaFolderInfo();
                    mediaFolderInfo.LastSubFolderNo = 1;
                }


                if (!Directory.Exists(mxfPath))
                {
                    Directory.CreateDirectory(mxfPath);
                }

                mediaFolderPath = Path.Combine(mxfPath, hostend + mediaFolderInfo.LastSubFolderNo.ToString("0000"));

                // Scans only when nothing has been handed out yet for this key or the cached
                // subfolder is gone. It moves forward to the first subfolder that is missing or
                // holds fewer than maxFilesPerFolder files, testing numbers below 1000. Example
                // with max 100: 0001 has 100 files and 0002 has 40, so it stops at 0002.
                if (mediaFolderInfo.LastFileCounter == 0 || !Directory.Exists(mediaFolderPath))
                {
                    while (mediaFolderInfo.LastSubFolderNo < 1000)
                    {
                        mediaFolderPath = Path.Combine(mxfPath, hostend + mediaFolderInfo.LastSubFolderNo.ToString("0000"));
                        if (!Directory.Exists(mediaFolderPath) || Directory.GetFiles(mediaFolderPath).Length < maxFilesPerFolder)
                            break;

                        mediaFolderInfo.LastSubFolderNo++;

                    }
                }

                if (!Directory.Exists(mediaFolderPath))
                {
                    Directory.CreateDirectory(mediaFolderPath);
                }

                // Counts again even when the subfolder came from the cache, because other writers
                // may have filled it. When full, it steps one number ahead and resets the counter,
                // and it does not check how many files the next subfolder holds.
                int fileCount = Directory.GetFiles(mediaFolderPath).Length;
                if (fileCount >= maxFilesPerFolder)
                {
                    mediaFolderInfo.LastSubFolderNo++;
                    mediaFolderInfo.LastFileCounter = 0;
                    mediaFolderPath = Path.Combine(mxfPath, hostend + mediaFolderInfo.LastSubFolderNo.ToString("0000"));
                }

                MtsFileHelper.CreateDirectory(mediaFolderPath);
                int counter = mediaFolderInfo.LastFileCounter;
                string path = null;
                string aafnameWithCounter = null;

                //
                // Spaces, dashes and dots are removed from the name, then a file counter is appended.
                // If MY_FILE_0001.mxf exists, then we can't use that and must use the next new
                // number that we can use, so 0002, 0003 etc.
                // Each host must have its own unique name, so that is why we take the host name and put it in the path.

                aafname = aafname.Replace(" ", "").Replace("-", "").Replace(".", ""); //improve performance and name by removing space and dot from name
                // Picks up after the cached counter. "My Clip-1.v2" becomes "MyClip1v2", and with
                // counter 4 cached the first try is "MyClip1v2_0005". That name is free only if no
                // "MyClip1v2_0005*.mxf" file and no directory of that name exist. If no slot is
                // free before maxFilesPerFolder, the last name tried is returned. If the cached
                // counter has already reached the limit, the loop does not run and null is
                // returned. The returned path has no extension.
                while (counter < maxFilesPerFolder)
                {
                    counter++;
                    aafnameWithCounter = aafname + "_" + counter.ToString("0000");
                    path = Path.Combine(mediaFolderPath, aafnameWithCounter);
                    if (Directory.GetFiles(mediaFolderPath, aafnameWithCounter + "*.mxf").Length == 0)
                    {
                        path = Path.Combine(mediaFolderPath, aafnameWithCounter);
                        if (!Directory.Exists(path))
                        {
                            break;
                        }
                    }
                }

                // MediaFolderInfo is a struct, so the changes made to this local copy reach the
                // cache only through this store.
                mediaFolderInfo.LastFileCounter = counter;
                s_MediaFolders[key] = mediaFolderInfo;
                return path;
            }
        }

        /// <summary>
        /// Returns the DNS host name upper-cased. If that is empty it uses the COMPUTERNAME
        /// variable, which is not upper-cased in that branch. Any exception gives an empty string.
        /// </summary>
        private static string getHostName()
        {
            string hostend = string.Empty;
            try
            {
                hostend = System.Net.Dns.GetHostName().ToUpperInvariant();
                if (string.IsNullOrEmpty(hostend))
                {
                    hostend = Environment.GetEnvironmentVariable("COMPUTERNAME");
                }
            }
            catch (System.Exception)
            {
                hostend = string.Empty;
            }

            return hostend;
        }

        /// <summary>
        /// True for network drives or for either of the two drive format names listed, compared
        /// without case. Any exception, such as a drive that is not ready and whose DriveFormat
        /// throws, gives false.
        /// </summary>
        private static bool IsNetworkOrAvidShareDrive(string mediaDrive)
        {
            try
            {
                DriveInfo driveInfo = new DriveInfo(mediaDrive);
                if (driveInfo.DriveType.Equals(DriveType.Network)
                    || driveInfo.DriveFormat.Equals("AVIDFOS",
                   System.StringComparison.CurrentCultureIgnoreCase) || driveInfo.DriveFormat.Equals("AVIDFS", 
                   System.StringComparison.CurrentCultureIgnoreCase))
                    return true;
            }

            catch (System.Exception)
            {
            }

            return false;
        }


        /// <summary>
        /// Makes a directory named after the file without its extension, next to it. If that
        /// exists, it appends a four-digit number with no separator: "C:\out\clip.mxf" gives
        /// "C:\out\clip", then "C:\out\clip0001". A failed create retries the same path, and after
        /// 101 failures it returns that path even though it was not created.
        /// </summary>
        public static string CheckDirExistsAndCreateNext(string filePath)
        {
            string fileName = Path.GetFileNameWithoutExtension(filePath);
            string directory = Path.GetDirectoryName(filePath);
            string path = Path.Combine(directory, fileName);

            int i = 1;
            int notInvalidpath = 0;
            while (true)
            {
                if (Directory.Exists(path))
                {
                    path = Path.Combine(directory, fileName + (i++).ToString("0000"));
                }
                else
                {
                    try
                    {
                        Directory.CreateDirectory(path);
                    }
                    catch
                    {
                        notInvalidpath++;
                        if (notInvalidpath > 100)
                        {
                            break;
                        }
                        continue;
                    }
                    break;
                }
            }
            return path;
        }

        public static string GetPlayPath(string aafPath)
        {
            // Paths that are not AAF come back unchanged. An AAF path becomes its found files
            // joined by '>', with the AAF first.
            if (Path.GetExtension(aafPath).ToLowerInvariant() != ".aaf")
            {
                return aafPath;
            }
            return getPlayPath(FindFiles(GetRequiredFilesList(aafPath)));
        }

        public static List<string> GetRequiredFilesList(string aafPath)
        {
            // The template "IngestMediaInfo.csv" is resolved against the current working
            // directory. The AAF goes in at index 0 because FindFiles and
            // GetMainFilePathFromPlayPath treat the first entry as the main file.
            List<string> filesList = ElnenorMediaInfo.GetSourceFiles(Path.GetFullPath("IngestMediaInfo.csv"), aafPath);
            filesList.Insert(0, aafPath);
            return filesList;
        }

        public static List<string> FindFiles(string aafPath)
        {
            return FindFiles(GetRequiredFilesList(aafPath));
        }

        /// <summary>
        /// Needs at least one entry, because filesOfAAF[0] is read first. It runs up to four
        /// passes, and each later pass runs only while fewer files have been found than were
        /// listed. First it keeps paths that exist as given. Then it matches file names, without
        /// case, against .mxf files in the AAF's folder, then in each subfolder directly under it,
        /// and then in the parent of the first listed .mxf's folder.
        /// </summary>
        public static List<string> FindFiles(List<string> filesOfAAF)
        {
            List<string> fileList = new List<string>();
            string aafPath = filesOfAAF[0];

            int fileCounter = 0;
            for (int i = 0; i < filesOfAAF.Count; i++)
            {
                if (File.Exists(filesOfAAF[i]))
                {
                    fileList.Add(filesOfAAF[i]);
                    fileCounter++;
                }
            }

            if (fileCounter != filesOfAAF.Count)
            {
                string[] mxfFiles = Directory.GetFiles(Path.GetDirectoryName(aafPath), "*.mxf",
                    SearchOption.TopDirectoryOnly);
                foreach (string file in filesOfAAF)
                {
                    string fileName = Path.GetFileName(file);
                    for (int i = 0; i < mxfFiles.Length; i++)
                    {
                        if (Path.GetFileName(mxfFiles[i]).ToLowerInvariant() == fileName.ToLowerInvariant())
                        {
                            fileList.Add(mxfFiles[i]);
                            fileCounter++;
                            break;
                        }
                    }
                }
            }

            if (fileCounter != filesOfAAF.Count)
            {
                string[] directories = Directory.GetDirectories(Path.GetDirectoryName(aafPath), "*.*",
                    SearchOption.TopDirectoryOnly);
                foreach (string directory in directories)
                {
                    string[] mxfFiles = Directory.GetFiles(directory, "*.mxf",
                         SearchOption.TopDirectoryOnly);

                    foreach (string file in filesOfAAF)
                    {
                        string fileName = Path.GetFileName(file);
                        for (int i = 0; i < mxfFiles.Length; i++)
                        {
                            if (Path.GetFileName(mxfFiles[i]).ToLowerInvariant() == fileName.ToLowerInvariant())
                            {
                                fileList.Add(mxfFiles[i]);
                                fileCounter++;
                                break;
                            }
                        }
                        if (filesOfAAF.Count == fileCounter)
                        {
                            break;
                        }
                    }
                }
            }

            if (fileCounter != filesOfAAF.Count)
            {
                // For "D:\a\b\c.mxf" the search runs in "D:\a", the folder above the one the
                // listed file was in.
                string file1 = filesOfAAF.FirstOrDefault(x => x.EndsWith("mxf", System.StringComparison.InvariantCultureIgnoreCase));

                if (file1 != null)
                {
                    string[] mediaFiles = Directory.GetFiles(Path.GetDirectoryName(Path.GetDirectoryName(file1)), "*.mxf");
                    foreach (string file in filesOfAAF)
                    {
                        string fileName = Path.GetFileName(file);
                        for (int i = 0; i < mediaFiles.Length; i++)
                        {
                            if (Path.GetFileName(mediaFiles[i]).ToLowerInvariant() == fileName.ToLowerInvariant())
                            {
                                fileList.Add(mediaFiles[i]);
                                fileCounter++;
                                break;
                            }
                        }
                    }
                }
            }
            return fileList;

        }

        /// <summary>
        /// Joins with '&gt;' and removes the trailing one, so ["x.aaf", "y.mxf"] becomes
        /// "x.aaf&gt;y.mxf". An empty list makes Remove throw ArgumentOutOfRangeException.
        /// </summary>
        private static string getPlayPath(List<string> fileList)
        {
            string playPath = "";
            for (int i = 0; i < fileList.Count; i++)
            {
                playPath += fileList[i] + ">";
            }
            return playPath.Remove(playPath.Length - 1, 1);
        }

        /// <summary>
        /// Returns the part before the first '&gt;', which is the AAF in a play path built by
        /// getPlayPath. A path with no '&gt;' comes back unchanged.
        /// </summary>
        public static string GetMainFilePathFromPlayPath(string aafPlayPath)
        {
            if (aafPlayPath.Contains(">"))
            {
                aafPlayPath = aafPlayPath.Split('>')[0];
            }
            return aafPlayPath;
        }

        public static List<string> GetAllFiles(string mainFilePath)
        {

            return new List<string>(new string[] { mainFilePath });
        }


        /// <summary>
        /// Directory.Delete without the recursive flag only removes empty directories, and failures
        /// are ignored. So the "Creating" subfolder and then the folder go away only if they are
        /// empty by then.
        /// </summary>
        public static void DeleteDirectories(string folder)
        {
            string creatingFolder = Path.Combine(folder, "Creating");
            if (Directory.Exists(creatingFolder))
            {
                try
                {
                    Directory.Delete(creatingFolder);
                }
                catch
                {
                }
            }
            try
            {
                Directory.Delete(folder);
            }
            catch
            {
            }


        }


        /// <summary>
        /// Each file moves to the path that MtsFileHelper.GetFilePathForParentDirectory gives. A
        /// failed move is ignored and the remaining files are still tried, and then the folder is
        /// removed if it is now empty.
        /// </summary>
        public static void MoveFilesToParentDirectory(List<string> files, string folder)
        {
            for (int i = 0; i < files.Count; i++)
            {
                try
                {
                    File.Move(files[i], MtsFileHelper.GetFilePathForParentDirectory(files[i]));
                }
                catch
                {
                }
            }
            DeleteDirectories(folder);
        }
        #endregion
    }
}
