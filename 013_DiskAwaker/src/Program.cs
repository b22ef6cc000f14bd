/*
 * Wakes disks by writing a throwaway file to each target drive on its own background thread, then
 * deleting those files. Main loads an XML configuration, falling back to a default instance when
 * the file is missing or unreadable. It picks either every fixed drive or the listed drive names,
 * then starts one writer thread per drive. It waits on their events for up to 30 seconds before
 * cleanup. Each thread fills in its file path on a WakeUpThreadParams object that Main reads
 * afterward.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Xml.Serialization;

namespace DiskAwaker
{
    class Program
    {
        static void Main(string[] args)
        {
            ToolConfiguration configuration = loadConfiguration();
            List<string> drivesForWakeUp = null;
            List<WakeUpThreadParams> wakeUpThreadsParams = null;

            // A default ToolConfiguration has Enabled false, so a missing or unreadable config
            // file makes the program exit here.
            if (!configuration.Enabled)
                return;

            // WakeUpAllDrives takes precedence; the disk list is read only when it is false.
            if (configuration.WakeUpAllDrives)
                drivesForWakeUp = GetHardDriveList();
            else if (configuration.WakeUpDisklist != null && configuration.WakeUpDisklist.Count > 0)
            {
                drivesForWakeUp = new List<string>(configuration.WakeUpDisklist.Count);
                foreach (var diskItem in configuration.WakeUpDisklist)
                    drivesForWakeUp.Add(diskItem.Name);
            }

            // Covers finding no fixed drives as well as an absent or empty disk list.
            if (drivesForWakeUp == null || drivesForWakeUp.Count == 0)
                return;

            wakeUpThreadsParams = new List<WakeUpThreadParams>(drivesForWakeUp.Count);
            var wakeUpThreadWaitHandles = new List<ManualResetEvent>(drivesForWakeUp.Count);

            WakeUpThreadParams threadParam;
            foreach (string drive in drivesForWakeUp)
            {
                threadParam = wakeUpDisk(drive);
                wakeUpThreadsParams.Add(threadParam);
                wakeUpThreadWaitHandles.Add(threadParam.WaitHandle);
            }

            WaitHandle[] waitHandles = wakeUpThreadWaitHandles.ToArray();
            // Waits at most 30000 ms and ignores the result, so cleanup runs even while slow
            // threads may still hold their files open; deleting such a file fails silently in the
            // catch below.
            WaitHandle.WaitAll(waitHandles, 30000);

            foreach (var thread in wakeUpThreadsParams)
            {
                try
                {
                    // CreatedFilePath is set by the worker thread; File.Exists returns false for
                    // null, so an entry whose thread has not set it yet is skipped.
                    if (File.Exists(thread.CreatedFilePath))
                        File.Delete(thread.CreatedFilePath);
                }
                catch { }
            }
        }

        private static ToolConfiguration loadConfiguration()
        {
            ToolConfiguration configuration = null;
            // A relative name resolves against the current working directory.
            string configFilePath = Path.GetFullPath("DiskWakeUpConfig.xml");
            configuration = deserializeConfigFile(configFilePath);
            if (configuration == null)
                return new ToolConfiguration();
            else
                return configuration;
        }

        /// <summary>
        /// Returns null for a missing file, any deserialization exception, or a null result; the
        /// stream is disposed in every case by the finally block.
        /// </summary>
        public static ToolConfiguration deserializeConfigFile(string filePath)
        {
            if (!File.Exists(filePath))
                return null;

            FileStream configFile = null;
            try
            {
                configFile = File.OpenRead(filePath);
                XmlSerializer serializer = new XmlSerializer(typeof(ToolConfiguration));
                object configObj = serializer.Deserialize(configFile);
                if (configObj != null)
                    return (ToolConfiguration)configObj;
            }
            catch(Exception) //error deserializing
            {
                return null;
            }
            finally
            {
                if(configFile != null)
                    configFile.Dispose();
            }

            return null;
        }

        private static List<string> GetHardDriveList()
        {
            DriveInfo[] drives = DriveInfo.GetDrives();

            List<string> hardDrives = new List<string>(drives.Length);

            foreach (var drive in drives)
            {
                // Only DriveType.Fixed drives are kept, so removable, network and optical drives
                // are never touched; Name is the root path, such as C:\.
                if (drive.DriveType == DriveType.Fixed) //hard drives are of fixed type
                    hardDrives.Add(drive.Name);
            }

            return hardDrives;
        }

        /// <summary>
        /// The thread is a background thread, so a drive that never answers cannot keep the process
        /// alive after Main returns; the returned object is shared with that thread.
        /// </summary>
        private static WakeUpThreadParams wakeUpDisk(string drive)
        {
            WakeUpThreadParams diskPrms = new WakeUpThreadParams();
            diskPrms.DriveName = drive;
            diskPrms.WaitHandle = new ManualResetEvent(false);
            Thread diskThread = new Thread(wakeUpDiskThread);
            diskThread.IsBackground = true;
            diskThread.Start(diskPrms);
            return diskPrms;
        }

        private static void wakeUpDiskThread(object prms)
        {
            WakeUpThreadParams diskPrms = (WakeUpThreadParams)prms;
            // DriveName serves as the directory, so for C:\ the file lands at the drive root under
            // a random GUID name.
            diskPrms.CreatedFilePath = Path.Combine(diskPrms.DriveName, Guid.NewGuid().ToString() + ".tmp");

            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(diskPrms.CreatedFilePath);
                // Writes 1000 GUID lines; the flush at i = 0, 100, …, 900 pushes ten batches out
                // early, and the finally block flushes the rest.
                for (int i = 0; i < 1000; i++)
                {
                    sw.WriteLine(Guid.NewGuid().ToString());
                    if (i % 100 == 0) //write to disk in batches of 100 lines
                        sw.Flush();
                }
            }
            catch { } //ABSORB ANY EXCEPTION
            finally
            {
                if (sw != null)
                {
                    try
                    {
                        sw.Flush();
                        sw.Close();
                        sw.Dispose();
                    }
                    catch { }
                }

                // Set in finally so Main's wait ends even when creating or writing the file
                // throws.
                diskPrms.WaitHandle.Set();
            }
        }
    }

    /// <summary>
    /// Expects a Configuration root with Enabled, WakeUpAllDrives and a WakeUpDisklist of Disk
    /// elements, each carrying a Name attribute.
    /// </summary>
    [XmlRoot("Configuration")]
    public class ToolConfiguration
    {
        public bool Enabled { get; set; }
        public bool WakeUpAllDrives { get; set; }
        [XmlArrayItem("Disk")]
        public List<DiskItem> WakeUpDisklist { get; set; }
    }

    public class DiskItem
    {
        [XmlAttribute]
        public string Name { get; set; }
    }

    class WakeUpThreadParams
    {
        public string DriveName;
        public ManualResetEvent WaitHandle;
        public string CreatedFilePath;
    }
}
