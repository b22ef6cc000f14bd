/*
 * Holds the full configuration of one folder watcher as public fields grouped into nested option
 * classes shaped for XmlSerializer. The outer constructor creates every group, so none of the
 * seven group fields starts null. Each group's constructor sets its own non-zero defaults, and
 * fields it leaves alone start at false, zero or null, so Directories and every TargetDirectories
 * array start null. XmlSerializer runs the parameterless constructors before it reads, so a
 * setting missing from the XML keeps the value set here.
 */
using System;
using System.Xml.Serialization;
using Engine.Settings;

namespace Ingest.Services.FolderWatcher
{
    public class MtsFolderWatcherSettings
    {
        #region Fields

        public WatcherGeneralSettings General;
        public WatcherTranscodeSettings Transcode;
        public WatcherSourceFileOptions SourceFiles;
        public WatcherExtraFileOptions ExtraFiles;
        public WatcherFailedFileOptions FailedFiles;
        public WatcherDirectCopyOptions DirectCopy;
        public WatcherAutoDeletionOptions AutoDeletion;

        #endregion

        #region Constructors

        public MtsFolderWatcherSettings()
        {
            // Creating every group here lets code read, for example, General.Name or
            // Transcode.Profiles on a new instance without a null check.
            General = new WatcherGeneralSettings();

            Transcode = new WatcherTranscodeSettings();

            SourceFiles = new WatcherSourceFileOptions();
            ExtraFiles = new WatcherExtraFileOptions();
            FailedFiles = new WatcherFailedFileOptions();
            DirectCopy = new WatcherDirectCopyOptions();
            AutoDeletion = new WatcherAutoDeletionOptions();
        }

        #endregion

        #region Public Classes

        public class WatcherGeneralSettings
        {
            public String Name;
            public String[] Directories;
            public bool IcludeSubDirectories;

            public bool DelayTranscode;
            public int TranscodeDelayDuration;

            public bool UseManualWatcher;
            public bool AutoStart;
            public int DirWatcherType;
            public int ManualScanInterval;

            public bool DoNotTrackProcessedFiles;

            public WatcherGeneralSettings()
            {
                // ManualScanInterval and TranscodeDelayDuration both default to 120, but
                // DelayTranscode and UseManualWatcher start false; the unit comes from the code
                // that reads these values.
                ManualScanInterval = 120;
                Name = "Folder Watcher";
                TranscodeDelayDuration = 120;
            }
        }

        public class WatcherTranscodeSettings
        {
            /// <summary>
            /// Profiles starts as an empty array rather than null, so a watcher with no profiles
            /// can be looped over without a null check.
            /// </summary>
            public MI2EncoderProfileSettings[] Profiles;
            public int MaxEncoders;
            public int MaxProgressWait;
            public bool EncryptOnly;
            public String EncryptedFileOutput;

            public WatcherTranscodeSettings()
            {
                // The defaults are one encoder and a MaxProgressWait of 10; zero or negative
                // values are not rejected here.
                MaxEncoders = 1;
                MaxProgressWait = 10;
                Profiles = new MI2EncoderProfileSettings[0];
            }
        }

        public class WatcherSourceFileOptions
        {
            public MI2SourceFileAction SourceFileAction;
            /// <summary>
            /// XmlArray and XmlArrayItem write this field as a TargetDirectories element holding
            /// one Directory element per path. The other arrays in these classes follow the same
            /// pattern with their own names.
            /// </summary>
            [XmlArrayItem("Directory")]
            [XmlArray("TargetDirectories")]
            public String[] TargetDirectories;
            public bool DeleteAfterCopy;
            public bool RenameAsResultFile;
            public bool FilterByExtension;
            [XmlArrayItem("Extension")]
            [XmlArray("AcceptedExtensions")]
            public string[] AcceptedExtensions;

            //Ready File Settings
            public bool CheckReadyFile;
            [XmlArray("ReadyFileExtensions")]
            [XmlArrayItem("Extension")]
            public String[] ReadyFileExtensions;

            //Size Settings
            public int MinFileSize;
            
            //Date Settings
            public bool FilterByFileCreatedDate;
            /// <summary>
            /// This value is kept as a string, so XmlSerializer stores it unchanged, and its format
            /// is whatever the reader of this setting parses.
            /// </summary>
            public String MinFileCreatedFile;

            //File Name Settings
            public bool IncludeByName;
            /// <summary>
            /// The include and exclude name filters each pair a flag, a MtsTextSearchType condition
            /// and a text. They stay false, the zero enum value and null until they are set.
            /// </summary>
            public MtsTextSearchType IncludeByNameCondition;
            public String IncludeByNameText;

            public bool ExcludeByName;
            public MtsTextSearchType ExcludeByNameCondition;
            public String ExcludeByNameText;
        
            public WatcherSourceFileOptions()
            {
                SourceFileAction = MI2SourceFileAction.Nothing;
                // These defaults keep the leading dot, and the same two extensions are also the
                // defaults for extra files and direct copy below.
                ReadyFileExtensions = new string[] { ".xml", ".scr" };
            }
        }

        public class WatcherExtraFileOptions
        {
            public MI2SourceFileAction AdditionalFileAction;
            [XmlArrayItem("Directory")]
            [XmlArray("TargetDirectories")]
            public String[] TargetDirectories;
            public bool DeleteAfterCopy;
            public bool RenameAsResultFile;
            [XmlArray("FileExtensions")]
            [XmlArrayItem("Extension")]
            public String[] FileExtensions;

            public bool MatchWholeFileName;
            public int MatchCharCount;

            public WatcherExtraFileOptions()
            {
                AdditionalFileAction = MI2SourceFileAction.Nothing;
                FileExtensions = new String[] { ".xml", ".scr" };
                // MatchWholeFileName defaults to true and MatchCharCount to 1, instead of the
                // false and 0 the fields would otherwise get.
                MatchWholeFileName = true;
                MatchCharCount = 1;
            }
        }

        public class WatcherFailedFileOptions
        {
            public MI2SourceFileAction FailedFileAction;
            public String CopyToFolderPath;
            public bool DeleteAfterCopy;
            public bool DontRetry;

            public WatcherFailedFileOptions()
            {
                // Failed files default to no action, and CopyToFolderPath, DeleteAfterCopy and
                // DontRetry stay null or false until configured.
                FailedFileAction = MI2SourceFileAction.Nothing;
            }
        }

        public class WatcherDirectCopyOptions
        { 
            public bool EnableDirectCopy;
            public bool CheckFileName;
            public bool CheckExtension;
            public MtsTextSearchType NameSearchType;
            public String NameText;
            [XmlArray("FileExtensions")]
            [XmlArrayItem("Extension")]
            public string[] FileExtensions;            
            [XmlArray("TargetDirectories")]
            [XmlArrayItem("Directory")]
            public string[] TargetDirectories;
            public bool DeleteAfterCopy;

            public WatcherDirectCopyOptions()
            {
                // Only the extensions get a default here, and EnableDirectCopy starts false.
                FileExtensions = new String[] { ".xml", ".scr" };
            }
        }

        public class WatcherAutoDeletionOptions
        {
            public bool DeleteOldSourceFiles;
            public int MaxAgeInDays;
            public bool CheckFileProccessed;
            public int CheckHour;

            public WatcherAutoDeletionOptions()
            {
                // MaxAgeInDays defaults to 10, while DeleteOldSourceFiles stays false and
                // CheckHour stays 0.
                MaxAgeInDays = 10;
            }
        }

        #endregion
    }
}
