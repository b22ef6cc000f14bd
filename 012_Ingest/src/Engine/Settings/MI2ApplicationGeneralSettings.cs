/*
 * Holds application-wide preferences: which modules load, full-screen button and toolbar
 * visibility, startup behaviour, muting, a RAM limit, an optional action for unhandled exceptions,
 * project folder, UI language, VU meter placement and logging. Field initializers and the
 * constructor supply defaults. CopyTo writes every field onto an existing instance one by one, so
 * a caller can edit a copy and then commit it back. Reference-typed fields are assigned as
 * references and are not cloned.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace Engine.Settings
{
    [Serializable()]
    public class MI2ApplicationGeneralSettings
    {
        public bool DontPrompt;
		/// <summary>
		/// Left unassigned, so a new instance starts at EmptyProject, the enum's zero value.
		/// </summary>
		public ObmenoInitialProjectOption InitialProjectOp;
		public string InitialProjectPath;

        public bool LoadPlayer = false;
        public bool LoadBatchCapture = true;
        public bool LoadBatchRecorder = true;
        public bool LoadScheduler = true;
        public bool LoadMetadata = true;
        public bool LoadFilesList = true;
        public bool LoadReport = true;

        // Full Screen Mode
        public bool ShowActionButtonsInFullScreenMode = false;
        public bool ShowStartBtn = true;
        public bool ShowStopBtn = true;
        public bool ShowPauseBtn = true;
        public bool ShowSplitBtn = true;
        public bool ShowButtonsOnProfile = false;
        public bool ShowToolBarInFullScreenMode = false;
        public bool StartWithFullScreenMode = false;
        public bool MinimizeOnStartup = false;
        public bool ShowPreviewToolbar = true;

        public bool Mute = false;
        public int RamLimit = 80;

        public bool RunUnhandledExceptionAction = false;
        public MI2Action UnhandledExceptionAction = null;

        /// <summary>
        /// Evaluated when the object is constructed, so it points at a "Project Files" folder
        /// beside the running executable unless it is overwritten later.
        /// </summary>
        public string DefaultProjectFolder = Path.Combine(Application.StartupPath, @"Project Files");
        public string UILanguageCode = "engb";

		public bool DontAskProjSaveQuestion;
		public bool RenameCurrentFile;
		public bool DisableFileNamingHistory;

		public MtsVumeterPlacement VumeterPlacement;

        public string LogFolder;
        public IngestCoreLib._LogLevel LogLevel = IngestCoreLib._LogLevel.MILOG_INFO;


		/// <summary>
		/// VumeterPlacement has no initializer, so the constructor sets it to LeftAndRight.
		/// </summary>
		public MI2ApplicationGeneralSettings()
        {
            VumeterPlacement = MtsVumeterPlacement.LeftAndRight;
		}

        /// <summary>
        /// Overwrites each setting on _dest with this instance's value, and _dest must not be null.
        /// UnhandledExceptionAction is assigned by reference, so afterwards both objects share the
        /// same MI2Action; MI2OutputSettings.Action differs because its setter makes a copy.
        /// </summary>
        public void CopyTo(MI2ApplicationGeneralSettings _dest)
        {
            _dest.Mute = this.Mute;
            _dest.DontPrompt = this.DontPrompt;
            _dest.LoadPlayer = this.LoadPlayer;
            _dest.LoadBatchCapture = this.LoadBatchCapture;
            _dest.LoadBatchRecorder = this.LoadBatchRecorder;
            _dest.LoadScheduler = this.LoadScheduler;
            _dest.LoadReport = this.LoadReport;
            _dest.LoadMetadata = this.LoadMetadata;
            _dest.LoadFilesList = this.LoadFilesList;
            _dest.ShowActionButtonsInFullScreenMode = this.ShowActionButtonsInFullScreenMode;
            _dest.ShowStartBtn = this.ShowStartBtn;
            _dest.ShowStopBtn = this.ShowStopBtn;
            _dest.ShowPauseBtn = this.ShowPauseBtn;
            _dest.ShowSplitBtn = this.ShowSplitBtn;
            _dest.ShowButtonsOnProfile = this.ShowButtonsOnProfile;

            _dest.RamLimit = this.RamLimit;
            _dest.RunUnhandledExceptionAction = this.RunUnhandledExceptionAction;
            _dest.UnhandledExceptionAction = this.UnhandledExceptionAction;
            _dest.DefaultProjectFolder = this.DefaultProjectFolder;
            _dest.UILanguageCode = this.UILanguageCode;
            _dest.DontAskProjSaveQuestion = this.DontAskProjSaveQuestion;
            _dest.InitialProjectOp = this.InitialProjectOp;
            _dest.InitialProjectPath = this.InitialProjectPath;
			_dest.RenameCurrentFile = this.RenameCurrentFile;
            _dest.DisableFileNamingHistory = this.DisableFileNamingHistory;
            _dest.VumeterPlacement = this.VumeterPlacement;
            _dest.ShowToolBarInFullScreenMode = this.ShowToolBarInFullScreenMode;
            _dest.StartWithFullScreenMode = this.StartWithFullScreenMode;
            _dest.MinimizeOnStartup = this.MinimizeOnStartup;
            _dest.ShowPreviewToolbar = this.ShowPreviewToolbar;
            _dest.LogLevel = this.LogLevel;
            _dest.LogFolder = this.LogFolder;
        }

		/// <summary>
		/// Nested enum stored in InitialProjectOp; EmptyProject is explicitly zero, which is the
		/// default for an unassigned field.
		/// </summary>
		public enum ObmenoInitialProjectOption
		{
			EmptyProject = 0,
			LastProject,
			SelectedProject
		}

	}
}
