/*
 * Describes how a capture is written: file name and folder, handling of an existing name, size,
 * duration and hourly splitting, storage values, a post-capture action, safe and second copies,
 * and Avid media settings. The constructor fills in defaults, and CopyTo pushes most values onto
 * another instance. Two static helpers convert between seconds of the day and DateTime, and
 * CheckOutputTags rewrites the file name for P2 compression. A static MRU list is shared by every
 * instance.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Engine.Collections;

namespace Engine.Settings
{
    [Serializable()]
    public class MI2OutputSettings
    {
        /// <summary>
        /// Static, so a single list is shared by all instances; because it has only a getter, it
        /// belongs to no single settings object.
        /// </summary>
        private static ObmenoMRUList m_MRUList = new ObmenoMRUList();
        public static ObmenoMRUList MRUList
        {
            get { return m_MRUList; }
        }
        
        public string Filename
        {
            get { return m_Filename; }
            set { m_Filename = value; }
        }
        private string m_Filename;

        public string CurrentOutputFolder = "";
        public string CurrentOutputVolume = "";
        public MI2FolderSettings Folder;

        // ovjde se cuvaju pamete Add Folder vrijednosti
        public int StorageType;
        public int Life;
        public bool UseStorageTable = true;

        // what to do if file with same name exists ?
        // 0 - nothing, 1 rename new file, 2 overwrite file        
        public int IfExists = 0;
		// time/datum based limitation - new file is created after eae hour/minute/day/week/month
		public bool LimitFile;
		public bool SizeActive;
        public bool DurationActive = true;
        public bool HourlySplitActive;

        public long Size = 600;
        public long Duration = 1800;

        // start capture after adding new job
        public bool Run = false;
        public bool Protected = false;
        // Action
        private MI2Action m_Action = null;
        /// <summary>
        /// The setter stores a private copy of the assigned action, so later changes to the
        /// caller's object do not reach these settings. It also keeps PostActionGUID in step with
        /// the action's GUID, or sets it to null when the action is cleared.
        /// </summary>
        public MI2Action Action
        {
            get { return this.m_Action; }
            set
            {
                if (value != null)
                {
                    MI2Action tmp = new MI2Action();
                    value.CopyTo(tmp);
                    m_Action = tmp;

                    this.PostActionGUID = value.GUID;
                }
                else
                {
                    m_Action = null;
                    this.PostActionGUID = null;
                }
            }
        }
        private string postActionGuid;
        public string PostActionGUID
        {
            get { return this.postActionGuid; }
            set
            {
                this.postActionGuid = value;
            }
        }
        public bool CreateVideoIndex = false;

        public bool EnableTimeDifference = false;
        public int TimeDifference = 0;

        // Safe Copy settings
        public bool UseSafeCopy = false;
        public int SafeCopyPartSize = 10;

        // set safe copy dir to another location
        public bool UseCustomSafeCopyFolder = false;
        public string CustomSafeCopyFolder = null;

        public bool LimitRecordNumber = false;
        public int MaxRecords = 1;

        public bool PreserveSafeCopyTempFile;

		public bool EnableSecondCopy;
		public string SecondCopyDir;

		public MtsAvidMediaSettings AvidMediaSettings { get; set; }

		[XmlIgnore]
		public string FolderBeforeSchedulerRun { get; set; }

		[XmlIgnore]
		public string FileNameBeforeSchedulerRun { get; set; }

		public MI2OutputSettings()
        {
            MaxRecords = 1;
            UseStorageTable = true;
            CurrentOutputFolder = "";
            CurrentOutputVolume = "";
            IfExists = 0;
            DurationActive = true;
            // Folder comes from MI2FolderSettings.AnalyseFolder applied to
            // ModuleSettings.SyvoRixMediaFolder; CopyTo relies on Folder being non-null on both
            // sides.
            this.Folder = MI2FolderSettings.AnalyseFolder(ModuleSettings.SyvoRixMediaFolder);

            this.m_Filename = "Capture.rad";
            Protected = false;

            Size = 600;
            Duration = 1800;

            EnableTimeDifference = false;
            this.TimeDifference = 0;

            this.SafeCopyPartSize = 10;

            AvidMediaSettings = new MtsAvidMediaSettings();
        }

        /// <summary>
        /// Copies settings onto _dest, whose Folder must already exist because Folder is copied
        /// into it rather than replaced. Action goes through the setter, so _dest receives its own
        /// MI2Action and a matching PostActionGUID. CurrentOutputFolder, CurrentOutputVolume and
        /// the two scheduler-run properties are not transferred.
        /// </summary>
        public void CopyTo(MI2OutputSettings _dest)
        {
            _dest.m_Filename = this.Filename;
            this.Folder.CopyTo(_dest.Folder);
            _dest.IfExists = this.IfExists;
            _dest.LimitFile = this.LimitFile;
            _dest.SizeActive = this.SizeActive;
            _dest.DurationActive = this.DurationActive;
            _dest.HourlySplitActive = this.HourlySplitActive;
            _dest.Size = this.Size;
            _dest.Duration = this.Duration;
            _dest.UseStorageTable = this.UseStorageTable;
            _dest.StorageType = this.StorageType;
            _dest.Life = this.Life;
            _dest.Run = this.Run;
            _dest.Action = this.Action;
            _dest.Protected = this.Protected;
            _dest.CreateVideoIndex = CreateVideoIndex;
            _dest.UseSafeCopy = this.UseSafeCopy;
            _dest.SafeCopyPartSize = this.SafeCopyPartSize;
            _dest.EnableTimeDifference = this.EnableTimeDifference;
            _dest.TimeDifference = this.TimeDifference;
            _dest.LimitRecordNumber = this.LimitRecordNumber;
            _dest.MaxRecords = this.MaxRecords;
            _dest.UseCustomSafeCopyFolder = this.UseCustomSafeCopyFolder;
            _dest.CustomSafeCopyFolder = this.CustomSafeCopyFolder;
            _dest.PreserveSafeCopyTempFile = this.PreserveSafeCopyTempFile;
			// A null source AvidMediaSettings leaves the destination's value untouched; if the
			// destination's is null, one is created first so that CopyTo has a target.
			if (this.AvidMediaSettings != null)
			{
				if (_dest.AvidMediaSettings == null)
				{
					_dest.AvidMediaSettings = new MtsAvidMediaSettings();
				}
				this.AvidMediaSettings.CopyTo(_dest.AvidMediaSettings);
			}
			_dest.EnableSecondCopy = this.EnableSecondCopy;
			_dest.SecondCopyDir = this.SecondCopyDir;
		}

        // aux. functions to test for exact time value in a day
        public static DateTime GetDateTime(decimal val)
        {
            // Treats val as seconds since midnight, drops any fraction and returns today's date at
            // that time: 3725.9 becomes 3725, which is hour 1, minute 2, second 5, giving
            // 01:02:05. A negative value, or one of 86400 or more, yields an out-of-range field,
            // and the DateTime constructor throws.
            int ival = (int)val;
            int hour = ival / (60 * 60);
            int minute = (ival - hour * 60 * 60) / (60);
            int seconds = ival - (hour * 60 * 60 + minute * 60);
            DateTime dtVal = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                hour, minute, seconds);

            return dtVal;
        }

        /// <summary>
        /// Inverse of GetDateTime: returns seconds since midnight and ignores the date, so 01:02:05
        /// gives 3725.
        /// </summary>
        public static int GetDuration(DateTime val)
        {
            return val.Hour * 60 * 60 + (val.Minute * 60 + val.Second);
        }

        /// <summary>
        /// When comp reports IsP2 and the file name does not already end in ".mxf"
        /// (case-sensitive), everything after the last backslash is dropped and ".mxf" is appended.
        /// For example, D:\Cap\Capture.rad becomes D:\Cap\.mxf. A backslash at index 0 is not
        /// treated as a separator, and a missing trailing backslash is added before the extension.
        /// </summary>
        public static void CheckOutputTags(MI2OutputSettings sett, MI2EncoderCompressionSettings comp)
        {
            if ((comp.IsP2()) && (!sett.Filename.EndsWith(".mxf")))
            {
                string outputFilename = sett.Filename;
                int lastIndexOfSlash = outputFilename.LastIndexOf('\\');
                if (lastIndexOfSlash > 0)
                {
                    if (lastIndexOfSlash < outputFilename.Length - 1)
                    {
                        outputFilename = outputFilename.Remove(lastIndexOfSlash + 1);
                    }
                }
                if (!outputFilename.EndsWith(@"\"))
                {
                    outputFilename += @"\";
                }
                outputFilename += ".mxf";
                sett.Filename = outputFilename;
            }

        }
    }
}
