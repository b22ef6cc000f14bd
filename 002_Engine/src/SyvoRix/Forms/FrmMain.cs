/*
 * Builds and runs the main window of the ingest application: a toolbar of record and encoder
 * buttons, an encoder list on the left, tabbed child pages at the bottom, and a status strip
 * showing CPU, memory, disk and per-drive usage. The constructor loads texts, dependencies, layout
 * and view settings. OnHandleCreated then subscribes to ingest-manager and encoder-factory events,
 * creates the child manager and starts a background thread. That thread posts UpdateUITimerTick
 * back to the UI thread. Encoder events funnel into OnCurrentEncoderChanged, which enables buttons
 * from the current encoder's state. Closing asks for security and project-save confirmation, then
 * Suicide detaches every handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;

namespace SyvoRix.Forms
{
	/// <summary>
	/// Summary description for FrmMain.
	/// </summary> 
	/// 
	public class FrmMain : Elnenor.Forms.ObmenoForm
	{
		#region Variables
		/// <summary>
		/// Static handle to the form, assigned in the constructor and returned by GetInstance; each
		/// newly constructed FrmMain replaces the previous value.
		/// </summary>
		private static FrmMain currentMainWin; ///<summary>主界面引用</summary>
        private MenuStrip mainMenuStrip; ///<summary>主菜单引用</summary>
		private MainMenu mnMenu; ///<summary>主菜单</summary>
		/// <summary>
		/// Background worker created in OnHandleCreated with UpdateThreadTick as its function, and
		/// stopped by Suicide through Exit.
		/// </summary>
		private Engine.Threading.Thread updateThread; ///<summary>界面更新线程.</summary>

		private ChildManager childMan; ///<summary>Child窗体管理引用</summary>
		private System.Windows.Forms.Label lblTime; ///<summary>时间.</summary>
		private Elnenor.Forms.Controls.MtsPanel mainPanel; ///<summary>主面板.</summary>
		private Elnenor.Forms.Controls.MtsPanel pnLeft; ///<summary>左边面板.</summary>
		private Elnenor.Forms.Controls.MtsPanel pnRight; ///<summary>右边面板.</summary>
		private Elnenor.Forms.Controls.MtsPanel topPanel; ///<summary>顶部面板.</summary>
		private Elnenor.Forms.Controls.MtsFlowLayoutPanel ptControls; ///<summary>控制按钮面板.</summary>
		/// <summary>
		/// Together with norState and norLocation, holds the window bounds captured when entering
		/// full screen, so SetFullScreenMode can restore them when leaving it.
		/// </summary>
		private System.Drawing.Size norSize; ///<summary>界面大小记录.</summary>
		private System.Windows.Forms.FormWindowState norState; ///<summary>界面状态记录.</summary>
		private System.Drawing.Point norLocation; ///<summary>界面位置.</summary>
		
		/// <summary>
		/// Deserialized by LoadLayoutConfig; only BottomPanelHeight is read or written here, and it
		/// is saved back whenever the bottom tabs change height.
		/// </summary>
		private SyvoRix.Settings.MtsLayoutSettings layoutSettings; ///<summary>界面布局配置.</summary>

		/// <summary>
		/// Usage tracker: its launch count is incremented and saved in the constructor, it is saved
		/// again every 500 statistics callbacks, and its limits are checked in MainTimer_Update.
		/// </summary>
		private UsageTracking.UsageTracker ProgressTimer;
		private System.ComponentModel.IContainer components; ///<summary>.</summary>
		private SyvoRix.Controls.EncoderListBox encList;  ///<summary>.</summary>
		private System.Windows.Forms.Splitter splTagBpm; ///<summary>.</summary>
		private Elnenor.Forms.Controls.MtsLabel lblProject; ///<summary>项目显示.</summary>
		private System.Windows.Forms.StatusStrip stsBottom; ///<summary>.</summary>
		private System.Windows.Forms.StatusBarPanel pnlLeft; ///<summary>.</summary>
		private System.Windows.Forms.ToolStripMenuItem menuControl; ///<summary>.</summary>

		private System.Windows.Forms.ToolStripMenuItem menuResetPos1; ///<summary></summary>
		private System.Windows.Forms.ToolStripMenuItem menuViewConsole; ///<summary></summary>

		private Engine.Controls.TabEx mainTabs;
		// Cpu 当前使用
		private System.Windows.Forms.ToolStripStatusLabel IngestCpuText;
		private Elnenor.Forms.Controls.MtsToolStripProgressBar progressBar3;
		// 系统 Cpu 当前使用
		private System.Windows.Forms.ToolStripStatusLabel CpuText;
		private Elnenor.Forms.Controls.MtsToolStripProgressBar progressBar1;
		// Memory 当前使用
		private System.Windows.Forms.ToolStripStatusLabel MemoryText;
		private Elnenor.Forms.Controls.MtsToolStripProgressBar progressBar2;
		// Disk 当前使用
		private System.Windows.Forms.ToolStripStatusLabel DiskText;
		private Elnenor.Forms.Controls.MtsToolStripProgressBar progressBar4;
		private System.Windows.Forms.ToolStripStatusLabel NoLicToUse;
		private Elnenor.Forms.Controls.MtsToolStripProgressBar progressBar5;


		// Buttons
		private Engine.Controls.MtsSplitButton RecordStart;
		private Engine.Controls.MtsSplitButton RecordStop;

		private Engine.Controls.MtsSplitButton RecordPause;
		private Engine.Controls.MtsSplitButton RecordSplit;
		private Engine.Controls.MtsSimpleButton AddEncoder;
		private Engine.Controls.MtsSimpleButton RemoveEncoder;
		private Engine.Controls.MtsSimpleButton AudioVolume;
		private Engine.Controls.MtsSimpleButton EncoderProperties;
		private Engine.Controls.MtsSimpleButton ProfilesButton;
		private Engine.Controls.MtsSimpleButton BroadcastButton;
		private Engine.Controls.MtsSimpleButton HotPreview;

		private Engine.Controls.MtsSimpleButton PreviewButton;

        private ContextMenuStrip contextMenuStrip1;

		/// <summary>
		/// Three images for HotPreview, in the order quick capture, scheduler, batch capture,
		/// matching ImageIndex 0, 1 and 2 set from the encoder's recording mode.
		/// </summary>
		private List<System.Drawing.Image> bmpList;

		// 界面显示文本
		private string audioMutedText;
		private string audioOnText;
		private string projectCaption;
		private string pauseText;
		private string resumeText;
		private string streamingOffText;
		private string streamingOnText;
		private string cpuFormat;
		private string ingestCpuFormat;
		private string diskFormat;
		private string memoryFormat;

		private string[] mainArgs;
		private Engine.Utility.Language.IObmenoLanguageProvider languageProvider;
		private MI2Database.IReportRepository reportRepository;
		private MI2Database.IFileRepository fileRepository;
		private Engine.IIngestManager ingestManager;
		private Engine.Encoding.IIngestEncoderFactory encFactory;
		private Ingest.Services.UI.IUserInterfaceService uiService;
		private Engine.Security.ISecurityController securityController;
		private Engine.Utility.IHotkeyManager _hotkeyManager;

		/// <summary>
		/// One entry per fixed drive, filled once by timerDriveInfo_Tick and refreshed by
		/// UpdateDriveInfo.
		/// </summary>
		private List<DriveItem2> driveLabelInfoList;
		private System.Windows.Forms.Timer timerDriveUpdate;
		private Random random;
		/// <summary>
		/// Counts encoder statistics callbacks; MainTimer_Update saves usage when it reaches 500
		/// and then wraps it back with modulo 500.
		/// </summary>
		private int m_counter_updatesDone;
		/// <summary>
		/// Stays 0 until the limit message has been shown once, then set to 1 so later callbacks
		/// stop the encoder without repeating the message or the event-log entry.
		/// </summary>
		private int m_counter_expiredLicence;
		/// <summary>
		/// Null while no database window is open; ShowDatabaseWindow creates it on demand and
		/// databaseWindow_Closed clears it.
		/// </summary>
		private Engine.Forms.Database.FrmDatabase databaseWindow;
		#endregion

		#region Controls

		internal MainMenu GetMenu()
		{
			return mnMenu;
		}

		/// <summary>
		/// Returns the form most recently constructed, or null before any FrmMain exists.
		/// </summary>
		internal static FrmMain GetInstance()
		{
			return currentMainWin;
		}

		public ChildManager Childs
		{
			get { return childMan; }
		}

		public System.Windows.Forms.Panel TopTab
		{
			get { return pnRight; }
		}

		public Engine.Controls.TabEx BottomTab
		{
			get { return mainTabs; }
		}
		#endregion

		#region Delegate
		/// <summary>
		/// Created once in the constructor, so every tick of the background thread posts the same
		/// delegate to the UI thread.
		/// </summary>
		private Action UpdateStateDelegate;
		/// <summary>
		/// Date of the last day-rollover check in UpdateUITimerTick; when today's date differs,
		/// report pages are reset.
		/// </summary>
		private DateTime prevDate; 
		#endregion

		#region Constructors
		/// <summary>
		/// 主播放界面构造函数.
		/// </summary>
        /// <param name="args">命令行参数</param>
		public FrmMain(String[] args, Engine.Utility.Language.IObmenoLanguageProvider lang, MI2Database.IReportRepository reportRep, MI2Database.IFileRepository fileRep, Engine.IIngestManager mng, Engine.Encoding.IIngestEncoderFactory encFactory, Ingest.Services.UI.IUserInterfaceService uiServ, Engine.Security.ISecurityController secControl, Engine.Utility.IHotkeyManager hotkeyMng)
		{
			// Order matters here: fields and texts first, then InitializeComponent, and only after
			// that anything that touches controls, because the renderers,
			// FrmCaption_AppendApplication_AddVersion and the menu setup all dereference
			// designer-created controls.
			ProgressTimer = new UsageTracking.UsageTracker();
			audioMutedText = Resources2.CryptoHelper.DecryptPayloadText(20092);
			audioOnText = Resources2.CryptoHelper.DecryptPayloadText(20116);
			projectCaption = Resources2.CryptoHelper.DecryptPayloadText(20142);
			pauseText = Resources2.CryptoHelper.DecryptPayloadText(20162);
			resumeText = Resources2.CryptoHelper.DecryptPayloadText(20176);
			streamingOffText = string.Empty;
			streamingOnText = string.Empty;
			cpuFormat = Resources2.CryptoHelper.DecryptPayloadText(20192);
			ingestCpuFormat = Resources2.CryptoHelper.DecryptPayloadText(20214);
			diskFormat = Resources2.CryptoHelper.DecryptPayloadText(20250);
			memoryFormat = Resources2.CryptoHelper.DecryptPayloadText(20272);
			driveLabelInfoList = new List<DriveItem2>(4);
			random = new Random(100);
			mainArgs = args;
			languageProvider = lang;
			reportRepository = reportRep;
			fileRepository = fileRep;
			ingestManager = mng;
			this.encFactory = encFactory;
			uiService = uiServ;
			securityController = secControl;
			_hotkeyManager = hotkeyMng;
			bmpList = new List<System.Drawing.Image>(3);
			bmpList.Add(Properties.Resources.quickcapture);
			bmpList.Add(Properties.Resources.scheduler);
			bmpList.Add(Properties.Resources.batchcapture);
			// Required for Windows Form Designer support
			this.InitializeComponent();
			this.mainMenuStrip.Renderer = new Elnenor.Forms.ElnenorToolStripRender();
			this.stsBottom.Renderer = new Elnenor.Forms.ElnenorToolStripRender();
			// Assigned after InitializeComponent, so by the time GetInstance can return this form
			// its controls already exist.
			currentMainWin = this;
			FrmCaption_AppendApplication_AddVersion();

			ingestManager.Invoker = this;

			mnMenu = new MainMenu(this, this.mainMenuStrip, languageProvider, ingestManager);
			mnMenu.Menu.MenuActivate += new System.EventHandler(MainMenu_MenuActivate);
			prevDate = System.DateTime.Now;
			UpdateStateDelegate = new Action(UpdateUITimerTick);

			// Batch capture menu entry follows the LoadBatchCapture setting; the scheduler entry
			// also requires GetMainType to return 1.
			menuControl.Enabled = ingestManager.ApplicationSettings.General.LoadBatchCapture;
			menuViewConsole.Enabled = ingestManager.ApplicationSettings.General.LoadScheduler && ingestManager.GetMainType() == 1;
			// Statistics events are subscribed here in the constructor rather than in
			// OnHandleCreated; Suicide detaches the handler through encFactory.Events.
			Ingest.Services.ServiceLocator.GetService<Engine.Encoding.IIngestEncoderFactory>().Events.OnEncoderStatistics += MainTimer_Update;
			// Every construction of the main form counts as one launch and is persisted at once.
			ProgressTimer.IncrementLaunchCount();
			ProgressTimer.SaveUsage();
			// When starting in full screen, panel visibility is left to SetFullScreenMode in
			// OnLoad; leaving full screen later calls LoadParentConfig.
			if (!ingestManager.ApplicationSettings.General.StartWithFullScreenMode)
				LoadParentConfig();

			// The saved height is applied before the SizeChanged handler is attached, so restoring
			// it does not trigger a save of the same value.
			LoadLayoutConfig();
			this.mainTabs.SizeChanged += pnSplitter_SizeChanged;

			// One-shot timer: its first tick, 5 seconds after construction, builds the drive
			// indicators and then stops itself.
			System.Windows.Forms.Timer timerDriveInfo = new System.Windows.Forms.Timer(components);
			timerDriveInfo.Tick += new EventHandler(timerDriveInfo_Tick);
			timerDriveInfo.Interval = 5000;
			timerDriveInfo.Start();
		}

		/// <summary>
		/// Runs once. It stops its own timer, appends a label and a progress bar to the status
		/// strip for each fixed drive after the designer items, and fills them right away. It then
		/// starts a 30-second timer that keeps calling UpdateDriveInfo.
		/// </summary>
		void timerDriveInfo_Tick(object sender, EventArgs e)
		{
			((System.Windows.Forms.Timer)sender).Stop();
			
			// 获取所有驱动器
			DriveInfo[] allDrives = DriveInfo.GetDrives();
			for (int i = 0; i < allDrives.Length; i++)
			{
				DriveInfo driveInfo = allDrives[i];
				// Removable, network, optical and other non-fixed drives get no indicator.
				if (driveInfo.DriveType != DriveType.Fixed)
					continue;

				ToolStripStatusLabel text = new ToolStripStatusLabel();
				text.AutoSize = false;
				text.Font = new System.Drawing.Font(Resources2.CryptoHelper.DecryptPayloadText(2194), 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
				text.Text = "";
				text.Size = new System.Drawing.Size(70, 17);
				text.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
	
				Elnenor.Forms.Controls.MtsToolStripProgressBar bar = new Elnenor.Forms.Controls.MtsToolStripProgressBar();
				bar.Size = new System.Drawing.Size(60, 16);
				bar.Value = 0;

				stsBottom.Items.Add(text);
				stsBottom.Items.Add(bar);

				driveLabelInfoList.Add(new DriveItem2
				{
					Drive = driveInfo,
					ProgressBar = bar,
					StatusLabel = text
				});
			}

			// Immediate refresh, so the new labels are not blank for the first 30 seconds.
			UpdateDriveInfo(null, null);
			// 定时器刷新磁盘剩余容量
			// 必须是强引用的定时器才能持续执行，否则定时器会被自动释放掉，导致停止定时
			timerDriveUpdate = new System.Windows.Forms.Timer(components);
			timerDriveUpdate.Tick += new EventHandler(UpdateDriveInfo);
			timerDriveUpdate.Interval = 30 * 1000; //定时器 30 秒
			timerDriveUpdate.Start();
		}

		/// <summary>
		/// For each tracked drive, computes the used percentage and, when it changed, updates the
		/// bar and the label, switching the label to orange-red at 90 percent or more. A failure on
		/// one drive skips only that drive.
		/// </summary>
		void UpdateDriveInfo(object sender, EventArgs e)
		{
			foreach (DriveItem2 t in driveLabelInfoList)
			{
				try
				{
					// The pair is read as Key = available bytes and Value = total bytes.
					var netDriveSpaceInfo = Engine.Unmanaged.Storage.MI2StorageAPI.GetDiskFreeSpaceValues(t.Drive.Name);
					ulong avaiSpace = netDriveSpaceInfo.Key;
					ulong totalSpace = netDriveSpaceInfo.Value;
					// 计算驱动器已用空间比率
					int percentUsed = (int)(((totalSpace - avaiSpace) * 100) / totalSpace);
					if (percentUsed > 100)
						percentUsed = 100;
					// The empty-label test forces the first fill even when the percentage equals
					// the bar's initial value of 0.
					if (percentUsed != t.ProgressBar.Value || t.StatusLabel.Text == "")
					{
						t.ProgressBar.Value = percentUsed;
						t.StatusLabel.Text = t.Drive.Name + Resources2.CryptoHelper.DecryptPayloadText(1032) + percentUsed.ToString() + Resources2.CryptoHelper.DecryptPayloadText(20296);
						if (percentUsed >= 90)
						{
							t.StatusLabel.ForeColor = Color.OrangeRed;
						}
						else
						{
							t.StatusLabel.ForeColor = SystemColors.MenuText;
						}
					}
				}
				catch
				{
					// 临时为了解决用户 DVD-RW 驱动器出异常的错误
				}
			}
		}

		/// <summary>
		/// A null result from the deserializer falls back to default settings. The stored height is
		/// applied only when positive, so 0 keeps the designer height of the bottom tabs.
		/// </summary>
		private void LoadLayoutConfig()
		{
			layoutSettings = (SyvoRix.Settings.MtsLayoutSettings)Engine.Utility.ObmenoSerializationHelper.DeserializeXML_File(Engine.ModuleSettings.LayoutSettingsFile, typeof(SyvoRix.Settings.MtsLayoutSettings), false);
			if (layoutSettings == null)
			{
				layoutSettings = new SyvoRix.Settings.MtsLayoutSettings();
			}

			if (layoutSettings.BottomPanelHeight > 0)
			{
				mainTabs.Height = layoutSettings.BottomPanelHeight;
			}
		}

		private void SaveLayoutConfig()
		{
			Engine.Utility.ObmenoSerializationHelper.SerializeToXML_File(Engine.ModuleSettings.LayoutSettingsFile, layoutSettings, false);
		}

		/// <summary>
		/// With no language provider it returns at once, and the resource texts set in the
		/// constructor and the designer stay in place. Otherwise it replaces button captions,
		/// status texts, format strings and menu texts with statements from the provider. pauseText
		/// is looked up with the same keys as RecordPause's first caption, so the comparison in
		/// RecordPause_SecondButtonClick matches.
		/// </summary>
		private void FrmCaption_AppendApplication_AddVersion()
		{
			Engine.Utility.Language.IObmenoLanguageProvider langProvider = languageProvider;
			if (langProvider == null)
				return;
			// Append button tags
			{
				// One shared caption serves as the second-button text of all four split buttons.
				string strRecord = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(19982), Resources2.CryptoHelper.DecryptPayloadText(20304));
				RecordStart.FirstButtonText = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(7486));
				RecordStop.FirstButtonText = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(7516));
				RecordPause.FirstButtonText = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(20162));
				RecordSplit.FirstButtonText = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(20314));

				RecordStart.SecondButtonText = strRecord;
				RecordStop.SecondButtonText = strRecord;
				RecordPause.SecondButtonText = strRecord;
				RecordSplit.SecondButtonText = strRecord;
			}

			{
				AddEncoder.Text = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(20328));
				RemoveEncoder.Text = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(20344));
				pauseText = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(20162));
				resumeText = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(20176));
			}

			//
			// 状态栏显示文本
			//
			{
				audioMutedText = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(19982), Resources2.CryptoHelper.DecryptPayloadText(20366));
				audioOnText = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(19982), Resources2.CryptoHelper.DecryptPayloadText(20384));

				streamingOffText = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(19982), Resources2.CryptoHelper.DecryptPayloadText(20404));
				streamingOnText = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(19982), Resources2.CryptoHelper.DecryptPayloadText(20438));
				// The broadcast button starts with the off text; SwitchModeButtons swaps it from
				// then on.
				BroadcastButton.Text = streamingOffText;

				projectCaption = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(19982), Resources2.CryptoHelper.DecryptPayloadText(20142));
				PreviewButton.Text = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(20474));
				EncoderProperties.Text = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(20496));
				ProfilesButton.Text = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(5644));
				HotPreview.Text = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(20514));

				cpuFormat = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(19982), Resources2.CryptoHelper.DecryptPayloadText(20526));
				ingestCpuFormat = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(19982), Resources2.CryptoHelper.DecryptPayloadText(20542));
				memoryFormat = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(19982), Resources2.CryptoHelper.DecryptPayloadText(20564));
				diskFormat = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(19982), Resources2.CryptoHelper.DecryptPayloadText(20580));
				NoLicToUse.Text = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(19982), Resources2.CryptoHelper.DecryptPayloadText(20598));
			}

			//
			// 菜单
			//
			{
				menuResetPos1.Text = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(20622));
				menuViewConsole.Text = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(20636));
				menuControl.Text = langProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(602), Resources2.CryptoHelper.DecryptPayloadText(19624));
			}
		}

		/// <summary>
		/// Builds the context menu lazily on first use from the three designer menu items; later
		/// calls reuse the same strip.
		/// </summary>
		private void showMenu()
		{
			if (contextMenuStrip1 == null)
			{
				contextMenuStrip1 = new ContextMenuStrip();
				contextMenuStrip1.Items.Add(menuResetPos1);
				contextMenuStrip1.Items.Add(menuViewConsole);
				contextMenuStrip1.Items.Add(menuControl);
			}
		}

		/// <summary>
		/// Each time the main menu opens, and only if the view entry is found, the four view
		/// entries' check marks are synced with the current view settings.
		/// </summary>
		private void MainMenu_MenuActivate(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ToolStripMenuItem viewMenu = mnMenu[Resources2.CryptoHelper.DecryptPayloadText(14686)];
			if (viewMenu != null)
			{
                    mnMenu[Resources2.CryptoHelper.DecryptPayloadText(19368)].Checked = ingestManager.ApplicationSettings.ViewSettings.ShowToolbar;
                    mnMenu[Resources2.CryptoHelper.DecryptPayloadText(19396) ].Checked = ingestManager.ApplicationSettings.ViewSettings.ShowStatusbar;
                    mnMenu[Resources2.CryptoHelper.DecryptPayloadText(19452) ].Checked = ingestManager.ApplicationSettings.ViewSettings.ShowLeftPanel;
                    mnMenu[Resources2.CryptoHelper.DecryptPayloadText(19484) ].Checked = ingestManager.ApplicationSettings.ViewSettings.ShowBottomPanel;
			}
		}

		/// <summary>
		/// Closes the splash before the base load. It then replaces the designer's Minimized state
		/// with Minimized or Maximized from settings and enters full screen if configured. It
		/// prepares an initial project or loads the one named by the first argument, and finally
		/// logs a system report on a background task.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			FrmSplash.LifeEnd();
			base.OnLoad(e);
			this.WindowState = ingestManager.ApplicationSettings.General.MinimizeOnStartup ? FormWindowState.Minimized : FormWindowState.Maximized;
			if (ingestManager.ApplicationSettings.General.StartWithFullScreenMode)
			{
				SetFullScreenMode(true);
			}

			// 无命令行参数时准备初始项目，否则载入指定项目
			if (mainArgs == null || mainArgs.Length == 0)
			{
				ingestManager.PrepareInitialProject();
			}
			else
			{
				// Only the first command-line argument is used as the project to load.
				ingestManager.LoadProjectOrCreateDefault(mainArgs[0]);
			}

			System.Threading.Tasks.Task.Factory.StartNew(() => SystemReport.SystemReporter.LogSystemReport());
		}

		/// <summary>
		/// Event subscriptions happen here because several handlers call BeginInvoke or Invoke,
		/// which need a window handle. The child manager is created in LoadParentLayout before
		/// Simulate runs. The update thread starts last, so its first BeginInvoke finds a handle.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			ingestManager.OnEncoderAdded += new EventHandler<Engine.EncoderEventArgs>(OnAddEncoder);
			ingestManager.OnEncoderRemoved += new EventHandler<Engine.EncoderEventArgs>(OnRemoveEncoder);
			ingestManager.OnEncoderEdited += new EventHandler<Engine.EncoderEventArgs>(OnChangeEncoder);
			ingestManager.OnModeChange += new Engine.MI2Handler(OnModeChanged);
			ingestManager.OnCurrentEncoderChanged += new EventHandler<Engine.EncoderEventArgs>(OnCurrentEncoderChanged);
			ingestManager.OnMuteChanged += new Engine.MI2Handler(OnMobEvent);
			encFactory.Events.OnEncoderState += new Engine.EncoderStateHandler(UpdateUIAccordingEncoderStatus);
			encFactory.Events.OnRecordingModeChanged += new Engine.RecordingModeHandler(OnRecordingModeChanged);
			encFactory.Events.OnStreamingChanged += new EventHandler<Engine.EncoderEventArgs>(EncodersChanged);
			ingestManager.ProjectClosed += new Engine.MI2ProjectHandler(OnProjectClosed);
			ingestManager.ProjectOpened += new Engine.MI2ProjectHandler(OnProjectOpened);
			ingestManager.OnProjectSaved += new Engine.MI2ProjectHandler(OnProjectSaved);
			encList.OnSelectedEncoderChanged += new SyvoRix.Controls.EncoderListBox.SelectedEncoderChangeHandler(encList_OnSelectedEncoderChanged);
			FormCaption();
			encList.SetMI2(ingestManager, encFactory);
			LoadParentLayout();
			ingestManager.Simulate();
			// The third argument, 500, is passed to the engine thread together with
			// UpdateThreadTick.
			updateThread = new Engine.Threading.Thread(new Engine.Threading.Thread.ThreadFunction(UpdateThreadTick), Resources2.CryptoHelper.DecryptPayloadText(20656), 500);
			updateThread.Start();
		}

		/// <summary>
		/// Tear-down counterpart of OnHandleCreated. The manager is suspended and the update thread
		/// exited first. The same handlers are then detached, plus the statistics handler from the
		/// constructor, and the encoder list, tab control and child manager are cleaned up before
		/// the manager resumes.
		/// </summary>
		public void Suicide()
		{
			ingestManager.Suspend();
			updateThread.Exit();
			ingestManager.OnEncoderAdded -= new EventHandler<Engine.EncoderEventArgs>(OnAddEncoder);
			ingestManager.OnEncoderRemoved -= new EventHandler<Engine.EncoderEventArgs>(OnRemoveEncoder);
			ingestManager.OnEncoderEdited -= new EventHandler<Engine.EncoderEventArgs>(OnChangeEncoder);
			ingestManager.OnModeChange -= new Engine.MI2Handler(OnModeChanged);
			ingestManager.ProjectClosed -= new Engine.MI2ProjectHandler(OnProjectClosed);
			ingestManager.ProjectOpened -= new Engine.MI2ProjectHandler(OnProjectOpened);
			ingestManager.OnProjectSaved -= new Engine.MI2ProjectHandler(OnProjectSaved);
			encFactory.Events.OnEncoderState -= new Engine.EncoderStateHandler(UpdateUIAccordingEncoderStatus);
			encFactory.Events.OnRecordingModeChanged -= new Engine.RecordingModeHandler(OnRecordingModeChanged);
			ingestManager.OnCurrentEncoderChanged -= new EventHandler<Engine.EncoderEventArgs>(OnCurrentEncoderChanged);
			ingestManager.OnMuteChanged -= new Engine.MI2Handler(OnMobEvent);
			encFactory.Events.OnStreamingChanged -= new EventHandler<Engine.EncoderEventArgs>(EncodersChanged);
			encFactory.Events.OnEncoderStatistics -= MainTimer_Update;
			encList.OnSelectedEncoderChanged -= new SyvoRix.Controls.EncoderListBox.SelectedEncoderChangeHandler(encList_OnSelectedEncoderChanged);
			encList.Suicide();
			mainTabs.Suicide();
			childMan.Suicide();
			ingestManager.Resume();
		}
		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
			this.lblProject = new Elnenor.Forms.Controls.MtsLabel();
			this.lblTime = new Elnenor.Forms.Controls.MtsLabel();
			this.mainPanel = new Elnenor.Forms.Controls.MtsPanel();
			this.pnRight = new Elnenor.Forms.Controls.MtsPanel();
			this.splTagBpm = new System.Windows.Forms.Splitter();
			this.mainTabs = new Engine.Controls.TabEx();
			this.pnLeft = new Elnenor.Forms.Controls.MtsPanel();
			this.encList = new SyvoRix.Controls.EncoderListBox();
			this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
			this.stsBottom = new System.Windows.Forms.StatusStrip();
			this.IngestCpuText = new System.Windows.Forms.ToolStripStatusLabel();
			this.progressBar3 = new Elnenor.Forms.Controls.MtsToolStripProgressBar();
			this.CpuText = new System.Windows.Forms.ToolStripStatusLabel();
			this.progressBar1 = new Elnenor.Forms.Controls.MtsToolStripProgressBar();
			this.MemoryText = new System.Windows.Forms.ToolStripStatusLabel();
			this.progressBar2 = new Elnenor.Forms.Controls.MtsToolStripProgressBar();
			this.DiskText = new System.Windows.Forms.ToolStripStatusLabel();
			this.progressBar4 = new Elnenor.Forms.Controls.MtsToolStripProgressBar();
			this.NoLicToUse = new System.Windows.Forms.ToolStripStatusLabel();
			this.progressBar5 = new Elnenor.Forms.Controls.MtsToolStripProgressBar();
			this.pnlLeft = new System.Windows.Forms.StatusBarPanel();
			this.topPanel = new Elnenor.Forms.Controls.MtsPanel();
			this.ptControls = new Elnenor.Forms.Controls.MtsFlowLayoutPanel();
			this.menuResetPos1 = new System.Windows.Forms.ToolStripMenuItem();
			this.menuViewConsole = new System.Windows.Forms.ToolStripMenuItem();
			this.menuControl = new System.Windows.Forms.ToolStripMenuItem();
			this.RecordStart = new Engine.Controls.MtsSplitButton();
			this.RecordStop = new Engine.Controls.MtsSplitButton();
			this.RecordPause = new Engine.Controls.MtsSplitButton();
			this.RecordSplit = new Engine.Controls.MtsSplitButton();
			this.AddEncoder = new Engine.Controls.MtsSimpleButton();
			this.RemoveEncoder = new Engine.Controls.MtsSimpleButton();
			this.AudioVolume = new Engine.Controls.MtsSimpleButton();
			this.PreviewButton = new Engine.Controls.MtsSimpleButton();
			this.EncoderProperties = new Engine.Controls.MtsSimpleButton();
			this.ProfilesButton = new Engine.Controls.MtsSimpleButton();
			this.BroadcastButton = new Engine.Controls.MtsSimpleButton();
			this.HotPreview = new Engine.Controls.MtsSimpleButton();
			this.mainPanel.SuspendLayout();
			this.pnRight.SuspendLayout();
			this.pnLeft.SuspendLayout();
			this.stsBottom.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlLeft)).BeginInit();
			this.topPanel.SuspendLayout();
			this.ptControls.SuspendLayout();
			this.SuspendLayout();
			// 
			// RecordStart
			// 
			this.RecordStart.FirstButtonEnabled = false;
			this.RecordStart.SecondButtonEnabled = false;
			this.RecordStart.Image = SyvoRix.Properties.Resources.record;
			this.RecordStart.Name = Resources2.CryptoHelper.DecryptPayloadText(20694);
			this.RecordStart.Location = new System.Drawing.Point(2, 3);
			this.RecordStart.Size = new System.Drawing.Size(140, 36);
			this.RecordStart.FirstButtonText = Resources2.CryptoHelper.DecryptPayloadText(7486);
			this.RecordStart.SecondButtonText = Resources2.CryptoHelper.DecryptPayloadText(20304);
			this.RecordStart.FirstButtonClick += new System.EventHandler(this.RecordStart_FirstButtonClick);
			this.RecordStart.SecondButtonClick += new System.EventHandler(this.RecordStart_SecondButtonClick);
			// 
			// RecordStop
			// 
			this.RecordStop.FirstButtonEnabled = false;
			this.RecordStop.SecondButtonEnabled = false;
			this.RecordStop.Image = SyvoRix.Properties.Resources.stop;
			this.RecordStop.Name = Resources2.CryptoHelper.DecryptPayloadText(20724);
			this.RecordStop.Location = new System.Drawing.Point(145, 3);
			this.RecordStop.Size = new System.Drawing.Size(140, 36);
			this.RecordStop.FirstButtonText = Resources2.CryptoHelper.DecryptPayloadText(7516);
			this.RecordStop.SecondButtonText = Resources2.CryptoHelper.DecryptPayloadText(20304);
			this.RecordStop.FirstButtonClick += new System.EventHandler(this.RecordStop_FirstButtonClick);
			this.RecordStop.SecondButtonClick += new System.EventHandler(this.RecordStop_SecondButtonClick);
			// 
			// RecordPause
			// 
			this.RecordPause.FirstButtonEnabled = false;
			this.RecordPause.SecondButtonEnabled = false;
			this.RecordPause.Image = SyvoRix.Properties.Resources.pause;
			this.RecordPause.Name = Resources2.CryptoHelper.DecryptPayloadText(20752);
			this.RecordPause.Location = new System.Drawing.Point(288, 3);
			this.RecordPause.Size = new System.Drawing.Size(140, 36);
			this.RecordPause.FirstButtonText = Resources2.CryptoHelper.DecryptPayloadText(20162);
			this.RecordPause.SecondButtonText = Resources2.CryptoHelper.DecryptPayloadText(20304);
			this.RecordPause.FirstButtonClick += new System.EventHandler(this.Split_FirstButtonClick);
			this.RecordPause.SecondButtonClick += new System.EventHandler(this.RecordPause_SecondButtonClick);
			// 
			// RecordSplit
			// 
			this.RecordSplit.FirstButtonEnabled = false;
			this.RecordSplit.SecondButtonEnabled = false;
			this.RecordSplit.Image = SyvoRix.Properties.Resources.split;
			this.RecordSplit.Name = Resources2.CryptoHelper.DecryptPayloadText(20782);
			this.RecordSplit.Location = new System.Drawing.Point(431, 3);
			this.RecordSplit.Size = new System.Drawing.Size(140, 36);
			this.RecordSplit.FirstButtonText = Resources2.CryptoHelper.DecryptPayloadText(20314);
			this.RecordSplit.SecondButtonText = Resources2.CryptoHelper.DecryptPayloadText(20304);
			this.RecordSplit.FirstButtonClick += new System.EventHandler(this.bt_Split_Click);
			this.RecordSplit.SecondButtonClick += new System.EventHandler(this.RecordSplit_SecondButtonClick);
			// 
			// AddEncoder
			// 
			this.AddEncoder.Enabled = true;
			this.AddEncoder.Image = SyvoRix.Properties.Resources.add_encoder;
			this.AddEncoder.Name = Resources2.CryptoHelper.DecryptPayloadText(20812);
			this.AddEncoder.Location = new System.Drawing.Point(581, 3);
			this.AddEncoder.Size = new System.Drawing.Size(130, 36);
			this.AddEncoder.Text = Resources2.CryptoHelper.DecryptPayloadText(20848);
			this.AddEncoder.Click += new System.EventHandler(this.AddEncoder_Click);
			// 
			// RemoveEncoder
			// 
			this.RemoveEncoder.Enabled = false;
			this.RemoveEncoder.Image = SyvoRix.Properties.Resources.remove_encoder;
			this.RemoveEncoder.Name = Resources2.CryptoHelper.DecryptPayloadText(20874);
			this.RemoveEncoder.Location = new System.Drawing.Point(714, 3);
			this.RemoveEncoder.Size = new System.Drawing.Size(130, 36);
			this.RemoveEncoder.Text = Resources2.CryptoHelper.DecryptPayloadText(20916);
			this.RemoveEncoder.Click += new System.EventHandler(this.RemoveEncoder_Click);
			// 
			// AudioVolume
			// 
			this.AudioVolume.Enabled = true;
			this.AudioVolume.Name = Resources2.CryptoHelper.DecryptPayloadText(20948);
			this.AudioVolume.Location = new System.Drawing.Point(854, 3);
			this.AudioVolume.Size = new System.Drawing.Size(130, 36);
			this.AudioVolume.Text = Resources2.CryptoHelper.DecryptPayloadText(20986);
			this.AudioVolume.Click += new System.EventHandler(this.AudioVolume_Click);
			// 
			// PreviewButton
			// 
			this.PreviewButton.Enabled = false;
			this.PreviewButton.Name = Resources2.CryptoHelper.DecryptPayloadText(21008);
			this.PreviewButton.Location = new System.Drawing.Point(977, 3);
			this.PreviewButton.Size = new System.Drawing.Size(120, 36);
			this.PreviewButton.Text = Resources2.CryptoHelper.DecryptPayloadText(21050);
			this.PreviewButton.Click += new System.EventHandler(this.PreviewButton_Click);
			// 
			// EncoderProperties
			// 
			this.EncoderProperties.Enabled = false;
			this.EncoderProperties.Name = Resources2.CryptoHelper.DecryptPayloadText(21074);
			this.EncoderProperties.Location = new System.Drawing.Point(1107, 3);
			this.EncoderProperties.Size = new System.Drawing.Size(90, 36);
			this.EncoderProperties.Text = Resources2.CryptoHelper.DecryptPayloadText(20496);
			this.EncoderProperties.Click += new System.EventHandler(this.EncoderProperties_Click);
			// 
			// ProfilesButton
			// 
			this.ProfilesButton.Enabled = false;
			this.ProfilesButton.Name = Resources2.CryptoHelper.DecryptPayloadText(21102);
			this.ProfilesButton.Location = new System.Drawing.Point(1200, 3);
			this.ProfilesButton.Size = new System.Drawing.Size(90, 36);
			this.ProfilesButton.Text = Resources2.CryptoHelper.DecryptPayloadText(5644);
			this.ProfilesButton.Click += new System.EventHandler(this.ProfilesButton_Click);
			// 
			// BroadcastButton
			// 
			this.BroadcastButton.Enabled = false;
			this.BroadcastButton.Name = Resources2.CryptoHelper.DecryptPayloadText(21132);
			this.BroadcastButton.Location = new System.Drawing.Point(1290, 3);
			this.BroadcastButton.Size = new System.Drawing.Size(130, 36);
			this.BroadcastButton.Text = Resources2.CryptoHelper.DecryptPayloadText(21168);
			this.BroadcastButton.Click += new System.EventHandler(this.BroadcastButton_Click);
			// 
			// HotPreview
			// 
			this.HotPreview.Enabled = false;
			this.HotPreview.Name = Resources2.CryptoHelper.DecryptPayloadText(21200);
			this.HotPreview.Location = new System.Drawing.Point(1420, 3);
			this.HotPreview.Size = new System.Drawing.Size(90, 36);
			this.HotPreview.Text = Resources2.CryptoHelper.DecryptPayloadText(20514);
			this.HotPreview.ImageList = this.bmpList;
			this.HotPreview.ImageIndex = 0;
			this.HotPreview.ShowDropDownIcon = true;
			this.HotPreview.Click += new System.EventHandler(this.HotPreview_Click);
			// 
			// lblTime
			// 
			this.lblTime.BackColor = System.Drawing.Color.Transparent;
			this.lblTime.Dock = System.Windows.Forms.DockStyle.Right;
			this.lblTime.AutoSize = true;
			this.lblTime.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblTime.Font = new System.Drawing.Font(Resources2.CryptoHelper.DecryptPayloadText(2194), 18f);
			this.lblTime.Location = new System.Drawing.Point(1128, 4);
			this.lblTime.Margin = new System.Windows.Forms.Padding(1);
			this.lblTime.Name = Resources2.CryptoHelper.DecryptPayloadText(21236);
			this.lblTime.Size = new System.Drawing.Size(26, 29);
			this.lblTime.TabIndex = 12;
			this.lblTime.Text = Resources2.CryptoHelper.DecryptPayloadText(21268);
			this.lblTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblTime.SizeChanged += new System.EventHandler(this.lblTime_SizeChanged);
			// 
			// mainPanel
			// 
			this.mainPanel.Controls.Add(this.pnRight);
			this.mainPanel.Controls.Add(this.pnLeft);
			this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainPanel.Location = new System.Drawing.Point(0, 84);
			this.mainPanel.Name = Resources2.CryptoHelper.DecryptPayloadText(21274);
			this.mainPanel.Size = new System.Drawing.Size(1168, 623);
			this.mainPanel.TabIndex = 0;
			// 
			// pnRight
			// 
			this.pnRight.Controls.Add(this.splTagBpm);
			this.pnRight.Controls.Add(this.mainTabs);
			this.pnRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnRight.Location = new System.Drawing.Point(225, 0);
			this.pnRight.Name = Resources2.CryptoHelper.DecryptPayloadText(21296);
			this.pnRight.Padding = new System.Windows.Forms.Padding(1, 1, 0, 1);
			this.pnRight.Size = new System.Drawing.Size(943, 623);
			this.pnRight.TabIndex = 1;
			this.pnRight.Paint += new System.Windows.Forms.PaintEventHandler(this.tabPanel_Paint);
			// 
			// splTagBpm
			// 
			this.splTagBpm.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splTagBpm.Location = new System.Drawing.Point(3, 390);
			this.splTagBpm.Name = Resources2.CryptoHelper.DecryptPayloadText(21328);
			this.splTagBpm.Size = new System.Drawing.Size(937, 3);
			this.splTagBpm.Margin = new System.Windows.Forms.Padding(0);
			this.splTagBpm.Padding = new System.Windows.Forms.Padding(0);
			this.splTagBpm.TabIndex = 1;
			this.splTagBpm.TabStop = false;
			// 
			// mainTabs
			// 
			this.mainTabs.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.mainTabs.Font = new System.Drawing.Font(Resources2.CryptoHelper.DecryptPayloadText(2194), 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.mainTabs.Location = new System.Drawing.Point(3, 393);
			this.mainTabs.Name = Resources2.CryptoHelper.DecryptPayloadText(21360);
			this.mainTabs.Selected = null;
			this.mainTabs.Size = new System.Drawing.Size(937, 227);
			this.mainTabs.TabIndex = 2;
			// 
			// pnLeft
			// 
			this.pnLeft.Controls.Add(this.encList);
			this.pnLeft.Controls.Add(this.lblProject);
			this.pnLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnLeft.Location = new System.Drawing.Point(0, 0);
			this.pnLeft.Name = Resources2.CryptoHelper.DecryptPayloadText(21394);
			this.pnLeft.Padding = new System.Windows.Forms.Padding(1);
			this.pnLeft.Size = new System.Drawing.Size(225, 623);
			this.pnLeft.TabIndex = 0;
			this.pnLeft.Paint += new System.Windows.Forms.PaintEventHandler(this.lpPanel_Paint);
			// 
			// lblProject
			// 
			this.lblProject.Cursor = System.Windows.Forms.Cursors.Default;
			this.lblProject.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblProject.Font = new System.Drawing.Font(Resources2.CryptoHelper.DecryptPayloadText(21424), 12f);
			this.lblProject.Location = new System.Drawing.Point(3, 6);
			this.lblProject.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			this.lblProject.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblProject.Name = Resources2.CryptoHelper.DecryptPayloadText(21444);
			this.lblProject.Size = new System.Drawing.Size(219, 24);
			this.lblProject.TabIndex = 7;
			// 
			// encList
			// 
			this.encList.AutoScroll = true;
			this.encList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.encList.Location = new System.Drawing.Point(3, 27);
			this.encList.Name = Resources2.CryptoHelper.DecryptPayloadText(21472);
			this.encList.Size = new System.Drawing.Size(219, 593);
			this.encList.TabIndex = 8;
			// 
			// mainMenuStrip
			// 
			this.mainMenuStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
			this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.mainMenuStrip.Name = Resources2.CryptoHelper.DecryptPayloadText(21502);
			this.mainMenuStrip.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
			this.mainMenuStrip.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
			this.mainMenuStrip.Size = new System.Drawing.Size(1168, 24);
			this.mainMenuStrip.TabIndex = 0;
			// 
			// stsBottom
			// 
			this.stsBottom.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.IngestCpuText,
				this.progressBar3,
				this.CpuText,
				this.progressBar1,
				this.MemoryText,
				this.progressBar2,
				this.DiskText,
				this.progressBar4,
				this.NoLicToUse,
				this.progressBar5});
			this.stsBottom.Location = new System.Drawing.Point(0, 707);
			this.stsBottom.Name = Resources2.CryptoHelper.DecryptPayloadText(21518);
			this.stsBottom.Size = new System.Drawing.Size(1168, 22);
			this.stsBottom.TabIndex = 1;
			this.stsBottom.Text = Resources2.CryptoHelper.DecryptPayloadText(21540);
			// 
			// IngestCpuText
			// 
			this.IngestCpuText.AutoSize = false;
			this.IngestCpuText.Font = new System.Drawing.Font(Resources2.CryptoHelper.DecryptPayloadText(2194), 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.IngestCpuText.Name = Resources2.CryptoHelper.DecryptPayloadText(21564);
			this.IngestCpuText.Size = new System.Drawing.Size(95, 17);
			this.IngestCpuText.Text = Resources2.CryptoHelper.DecryptPayloadText(21598);
			this.IngestCpuText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// progressBar3
			// 
			this.progressBar3.Name = Resources2.CryptoHelper.DecryptPayloadText(21622);
			this.progressBar3.Size = new System.Drawing.Size(60, 16);
			// 
			// CpuText
			// 
			this.CpuText.AutoSize = false;
			this.CpuText.Font = new System.Drawing.Font(Resources2.CryptoHelper.DecryptPayloadText(2194), 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.CpuText.Name = Resources2.CryptoHelper.DecryptPayloadText(21656);
			this.CpuText.Size = new System.Drawing.Size(80, 17);
			this.CpuText.Text = Resources2.CryptoHelper.DecryptPayloadText(21678);
			this.CpuText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// progressBar1
			// 
			this.progressBar1.Name = Resources2.CryptoHelper.DecryptPayloadText(21688);
			this.progressBar1.Size = new System.Drawing.Size(60, 16);
			// 
			// MemoryText
			// 
			this.MemoryText.AutoSize = false;
			this.MemoryText.Font = new System.Drawing.Font(Resources2.CryptoHelper.DecryptPayloadText(2194), 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.MemoryText.Name = Resources2.CryptoHelper.DecryptPayloadText(21710);
			this.MemoryText.Size = new System.Drawing.Size(80, 17);
			this.MemoryText.Text = Resources2.CryptoHelper.DecryptPayloadText(21732);
			this.MemoryText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// progressBar2
			// 
			this.progressBar2.Name = Resources2.CryptoHelper.DecryptPayloadText(21742);
			this.progressBar2.Size = new System.Drawing.Size(60, 16);
			this.progressBar2.Step = 5;
			// 
			// DiskText
			// 
			this.DiskText.AutoSize = false;
			this.DiskText.Font = new System.Drawing.Font(Resources2.CryptoHelper.DecryptPayloadText(2194), 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.DiskText.Name = Resources2.CryptoHelper.DecryptPayloadText(21764);
			this.DiskText.Size = new System.Drawing.Size(90, 17);
			this.DiskText.Text = Resources2.CryptoHelper.DecryptPayloadText(21788);
			this.DiskText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// progressBar4
			// 
			this.progressBar4.Name = Resources2.CryptoHelper.DecryptPayloadText(21800);
			this.progressBar4.Size = new System.Drawing.Size(60, 16);
			// 
			// NoLicToUse
			// 
			this.NoLicToUse.AutoSize = false;
			this.NoLicToUse.Font = new System.Drawing.Font(Resources2.CryptoHelper.DecryptPayloadText(2194), 6.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.NoLicToUse.Name = Resources2.CryptoHelper.DecryptPayloadText(21824);
			this.NoLicToUse.Size = new System.Drawing.Size(90, 17);
			this.NoLicToUse.Text = Resources2.CryptoHelper.DecryptPayloadText(21856);
			this.NoLicToUse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.NoLicToUse.Visible = false;
			// 
			// progressBar5
			// 
			this.progressBar5.Name = Resources2.CryptoHelper.DecryptPayloadText(21876);
			this.progressBar5.Size = new System.Drawing.Size(60, 16);
			this.progressBar5.Visible = false;
			// 
			// pnlLeft
			// 
			this.pnlLeft.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.pnlLeft.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.pnlLeft.Name = Resources2.CryptoHelper.DecryptPayloadText(21908);
			this.pnlLeft.Width = 10;
			// 
			// ptControls
			// 
			this.ptControls.Controls.Add(this.RecordStart);
			this.ptControls.Controls.Add(this.RecordStop);
			this.ptControls.Controls.Add(this.RecordPause);
			this.ptControls.Controls.Add(this.RecordSplit);
			this.ptControls.Controls.Add(this.AddEncoder);
			this.ptControls.Controls.Add(this.RemoveEncoder);
			this.ptControls.Controls.Add(this.AudioVolume);
			this.ptControls.Controls.Add(this.PreviewButton);
			this.ptControls.Controls.Add(this.EncoderProperties);
			this.ptControls.Controls.Add(this.ProfilesButton);
			this.ptControls.Controls.Add(this.BroadcastButton);
			this.ptControls.Controls.Add(this.HotPreview);
			this.ptControls.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ptControls.Location = new System.Drawing.Point(0, 24);
			this.ptControls.Name = Resources2.CryptoHelper.DecryptPayloadText(21940);
			this.ptControls.Size = new System.Drawing.Size(1168, 42);
			this.ptControls.BackColor = System.Drawing.Color.Transparent;
			this.ptControls.TabIndex = 2;
			this.ptControls.TabStop = true;
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.ptControls);
			this.topPanel.Controls.Add(this.lblTime);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Font = new System.Drawing.Font(Resources2.CryptoHelper.DecryptPayloadText(2194), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.topPanel.Location = new System.Drawing.Point(0, 24);
			this.topPanel.Name = Resources2.CryptoHelper.DecryptPayloadText(21940);
			this.topPanel.Size = new System.Drawing.Size(1168, 42);
			this.topPanel.TabIndex = 2;
			this.topPanel.TabStop = true;
			this.topPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.TopPanel_Paint);
			// 
			// menuResetPos1
			// 
			this.menuResetPos1.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.CryptoHelper.DecryptPayloadText(21968))));
			this.menuResetPos1.Name = Resources2.CryptoHelper.DecryptPayloadText(22004);
			this.menuResetPos1.Size = new System.Drawing.Size(122, 22);
			this.menuResetPos1.Text = Resources2.CryptoHelper.DecryptPayloadText(20622);
			this.menuResetPos1.Click += new System.EventHandler(this.thihTopMenuItem_Click);
			// 
			// menuViewConsole
			// 
			this.menuViewConsole.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.CryptoHelper.DecryptPayloadText(22028))));
			this.menuViewConsole.Name = Resources2.CryptoHelper.DecryptPayloadText(22070);
			this.menuViewConsole.Size = new System.Drawing.Size(122, 22);
			this.menuViewConsole.Text = Resources2.CryptoHelper.DecryptPayloadText(20636);
			this.menuViewConsole.Click += new System.EventHandler(this.secondTopMenuItem_Click);
			// 
			// menuControl
			// 
			this.menuControl.Image = ((System.Drawing.Image)(resources.GetObject(Resources2.CryptoHelper.DecryptPayloadText(22100))));
			this.menuControl.Name = Resources2.CryptoHelper.DecryptPayloadText(22136);
			this.menuControl.Size = new System.Drawing.Size(122, 22);
			this.menuControl.Text = Resources2.CryptoHelper.DecryptPayloadText(19624);
			this.menuControl.Click += new System.EventHandler(this.thirdtTopMenuItem_Click);
			// 
			// FrmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(1168, 729);
			this.Controls.Add(this.mainPanel);
			this.Controls.Add(this.stsBottom);
			this.Controls.Add(this.topPanel);
			this.Controls.Add(this.mainMenuStrip);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject(Resources2.CryptoHelper.DecryptPayloadText(20038))));
			this.MinimumSize = new System.Drawing.Size(600, 400);
			this.Name = Resources2.CryptoHelper.DecryptPayloadText(22160);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = Resources2.CryptoHelper.DecryptPayloadText(13812);
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.SizeChanged += new System.EventHandler(this.FrmMain_SizeChanged);
			this.mainPanel.ResumeLayout(false);
			this.pnRight.ResumeLayout(false);
			this.pnLeft.ResumeLayout(false);
			this.stsBottom.ResumeLayout(false);
			this.stsBottom.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlLeft)).EndInit();
			this.ptControls.ResumeLayout(false);
			this.ptControls.PerformLayout();
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		#region Functions

		/// <summary>
		/// 载入界面布局.
		/// </summary>
		private void LoadParentLayout()
		{
			// The child manager exists only after OnHandleCreated; since WinForms creates the
			// handle before raising Load, SetFullScreenMode can use childMan when OnLoad enters
			// full screen.
			childMan = new ChildManager(this, languageProvider, reportRepository, fileRepository, encFactory, ingestManager, uiService, securityController);
		}

		/// <summary>
		/// 窗体标题.
		/// </summary>
		private void FormCaption()
		{
			this.lblProject.Text = projectCaption;
		}

		#region switch
		/// <summary>
		/// Parent窗体界面改变响应.
		/// </summary>
		private void LoadParentConfig()
		{
			// Applies the four view flags; the top panel and the button flow panel share the
			// toolbar flag.
			pnLeft.Visible = ingestManager.ApplicationSettings.ViewSettings.ShowLeftPanel;
			mainTabs.Visible = ingestManager.ApplicationSettings.ViewSettings.ShowBottomPanel;
			topPanel.Visible = ptControls.Visible = ingestManager.ApplicationSettings.ViewSettings.ShowToolbar;
			stsBottom.Visible = ingestManager.ApplicationSettings.ViewSettings.ShowStatusbar;
		}

		/// <summary>
		/// Persists the bottom tab height only while the tabs are visible and the height differs
		/// from the stored value, so a hidden panel or an unchanged height writes nothing.
		/// </summary>
		private void pnSplitter_SizeChanged(object sender, EventArgs e)
		{
			if (this.mainTabs.Visible && this.mainTabs.Height != layoutSettings.BottomPanelHeight)
			{
				layoutSettings.BottomPanelHeight = this.mainTabs.Height;
				SaveLayoutConfig();
			}
		}

		/// <summary>
		/// The twelve toolbar buttons need about 1,510 pixels on one row. Below a 1500-pixel window
		/// width, the top panel is doubled to 84 so the flow panel can wrap onto a second row: a
		/// width of 1200 gives 84. At 1500 or more it returns to 42.
		/// </summary>
		private void FrmMain_SizeChanged(object sender, EventArgs e)
		{
			if (this.Width < 1500)
			{
				this.topPanel.Height = 84;
			}
			else if (this.topPanel.Height > 42)
			{
				this.topPanel.Height = 42;
			}
		}
		#endregion

		/// <summary>
		/// Draws a top edge line and a bottom edge line, plus a middle divider when the panel holds
		/// two rows: at height 84 the divider is at y = 84 / 2 - 1 = 41. The pen is disposed at the
		/// end because each paint creates a new one.
		/// </summary>
		private void TopPanel_Paint(object sender, PaintEventArgs e)
		{
			Pen whitePencil = new Pen(Color.FromArgb(0x74, 0x74, 0x74));
			e.Graphics.DrawLine(whitePencil, 0, 0, this.Width, 0);
			whitePencil.Color = Color.FromArgb(0x52, 0x52, 0x52);
			e.Graphics.DrawLine(whitePencil, 0, this.topPanel.Height - 1, this.topPanel.Width, this.topPanel.Height - 1);
			if (this.topPanel.Height > 42)
			{
				e.Graphics.DrawLine(whitePencil, 0, this.topPanel.Height / 2 - 1, this.topPanel.Width, this.topPanel.Height / 2 - 1);
			}
			whitePencil.Dispose();
		}

		/// <summary>
		/// Draws the left panel's top and right border lines in the same dark grey as the other
		/// panels.
		/// </summary>
		private void lpPanel_Paint(object sender, PaintEventArgs e)
		{
			Pen whitePencil = new Pen(Color.FromArgb(0x52, 0x52, 0x52));

			e.Graphics.DrawLine(whitePencil, 0, 0, this.pnLeft.Width, 0);
			e.Graphics.DrawLine(whitePencil, this.pnLeft.Width - 1, 0, this.pnLeft.Width - 1, this.pnLeft.Height);

			whitePencil.Dispose();
		}

		/// <summary>
		/// Draws the right panel's top and left border lines.
		/// </summary>
		private void tabPanel_Paint(object sender, PaintEventArgs e)
		{
			Pen whitePencil = new Pen(Color.FromArgb(0x52, 0x52, 0x52));

			e.Graphics.DrawLine(whitePencil, 0, 0, this.pnRight.Width, 0);
			e.Graphics.DrawLine(whitePencil, 0, 0, 0, this.pnRight.Height);

			whitePencil.Dispose();
		}

		#region Controls
		/// <summary>
		/// Prefers the newly selected encoder, falls back to the previous one, and clears the
		/// current encoder only when both are null; a deselection therefore keeps the previous
		/// encoder current.
		/// </summary>
		private void encList_OnSelectedEncoderChanged(Engine.Encoding.IIngestEncoder o, Engine.Encoding.IIngestEncoder n)
		{
			if (n != null)
			{
				ingestManager.CurrentEncoder = n;
				return;
			}

			if (o != null)
			{
				ingestManager.CurrentEncoder = o;
				return;
			}

			ingestManager.CurrentEncoder = null;
		}
		#endregion

		#region Buttons
		#region Record start
		/// <summary>
		/// Each split button's first half acts on the current encoder through CommandRouter, and
		/// its second half acts on all encoders.
		/// </summary>
		private void RecordStart_FirstButtonClick(object sender, System.EventArgs e)
		{
			IngestCommands.CommandRouter.RunCurrentEncoder();
		}
		#endregion
		#region Record Stop
		private void RecordStop_FirstButtonClick(object sender, System.EventArgs e)
		{
			IngestCommands.CommandRouter.StopCurrentEncoder();
		}
		#endregion
		#region Pause
		/// <summary>
		/// Wired to RecordPause's first button; it runs or pauses the current encoder.
		/// </summary>
		private void Split_FirstButtonClick(object sender, System.EventArgs e)
		{
			IngestCommands.CommandRouter.RunOrPauseCurrentEncoder();
		}
		#endregion
		#region Split
		private void bt_Split_Click(object sender, System.EventArgs e)
		{
			IngestCommands.CommandRouter.SplitCurrentEncoder();
		}
		#endregion
		#region Add
		private void AddEncoder_Click(object sender, System.EventArgs e)
		{
			IngestCommands.CommandRouter.AddEncoder();
		}
		#endregion
		#region Remove
		private void RemoveEncoder_Click(object sender, System.EventArgs e)
		{
			IngestCommands.CommandRouter.RemoveEncoder();
		}
		#endregion
		#region Edit
		private void EncoderProperties_Click(object sender, System.EventArgs e)
		{
			IngestCommands.CommandRouter.EditEncoder();
		}
		#endregion
		#region Profiles
		private void ProfilesButton_Click(object sender, System.EventArgs e)
		{
			IngestCommands.CommandRouter.ShowProfilesEditor2();
		}
		#endregion
		#region 
		/// <summary>
		/// Opens the recording-mode menu directly below the button, converting the button's
		/// bottom-left corner to screen coordinates.
		/// </summary>
		private void HotPreview_Click(object sender, System.EventArgs e)
		{
			showMenu();

			System.Drawing.Point point = HotPreview.PointToScreen(new System.Drawing.Point(0, (int)HotPreview.Height));
			contextMenuStrip1.Show(point);
		}

		private void RecordStop_SecondButtonClick(object sender, System.EventArgs e)
		{
			IngestCommands.CommandRouter.StopAllEncoders();
		}

		private void RecordStart_SecondButtonClick(object sender, System.EventArgs e)
		{
			IngestCommands.CommandRouter.StartAllEncoders();
		}

		/// <summary>
		/// Pause-all or resume-all is chosen from RecordPause's first caption, which
		/// OnCurrentEncoderChanged sets to resumeText only while the current encoder is paused; in
		/// any other state this pauses all encoders.
		/// </summary>
		private void RecordPause_SecondButtonClick(object sender, System.EventArgs e)
		{
			if (RecordPause.FirstButtonText == pauseText)
			{
				IngestCommands.CommandRouter.PauseAllEncoders();
			}
			else
			{
				IngestCommands.CommandRouter.ResumeAllEncoders();
			}
		}

		private void RecordSplit_SecondButtonClick(object sender, System.EventArgs e)
		{
			IngestCommands.CommandRouter.SplitAllEncoders();
		}

		/// <summary>
		/// Only flips MuteAll; the button caption and image are updated when the manager raises
		/// OnMuteChanged, handled by OnMobEvent.
		/// </summary>
		private void AudioVolume_Click(object sender, System.EventArgs e)
		{
			ingestManager.MuteAll = !ingestManager.MuteAll;
		}

		/// <summary>
		/// Toggles streaming on the current encoder and refreshes the caption at once; with no
		/// current encoder it does nothing.
		/// </summary>
		private void BroadcastButton_Click(object sender, System.EventArgs e)
		{
			if (ingestManager.CurrentEncoder != null)
			{
				ingestManager.CurrentEncoder.Streaming = !ingestManager.CurrentEncoder.Streaming;
				SwitchModeButtons(ingestManager.CurrentEncoder);
			}
		}

		private void PreviewButton_Click(object sender, System.EventArgs e)
		{
			uiService.ShowAudioDialog();
		}
		#endregion

		#endregion

		#region Callbacks

		/// <summary>
		/// Second buttons (all-encoder actions) are enabled exactly when at least one encoder
		/// exists.
		/// </summary>
		private void OnAddEncoder(object sender, Engine.EncoderEventArgs e)
		{
			Engine.Controls.MtsSplitButton recordBtn = this.RecordStart;
			Engine.Controls.MtsSplitButton stopBtn = this.RecordStop;
			bool bEnable;
			RecordPause.SecondButtonEnabled = RecordSplit.SecondButtonEnabled = bEnable = (ingestManager.Encoders.Length != 0);
			stopBtn.SecondButtonEnabled = bEnable;
			recordBtn.SecondButtonEnabled = bEnable;
		}

		/// <summary>
		/// Removes the encoder from the list first, then recomputes the same enable rule as
		/// OnAddEncoder from the remaining count.
		/// </summary>
		private void OnRemoveEncoder(object sender, Engine.EncoderEventArgs e)
		{
			encList.RemoveEncoder(e.Encoder);

			Engine.Controls.MtsSplitButton recordBtn = this.RecordStart;
			Engine.Controls.MtsSplitButton stopBtn = this.RecordStop;
			bool bEnable;
			RecordPause.SecondButtonEnabled = RecordSplit.SecondButtonEnabled = bEnable = (ingestManager.Encoders.Length != 0);
			stopBtn.SecondButtonEnabled = bEnable;
			recordBtn.SecondButtonEnabled = bEnable;
		}

		private void OnChangeEncoder(object sender, Engine.EncoderEventArgs e)
		{
			encList.UpdateEncoder(e.Encoder);
		}

		/// <summary>
		/// May be raised off the UI thread, so it posts asynchronously to the UI thread; the state
		/// argument is not used, because OnCurrentEncoderChanged reads the encoder's state itself.
		/// </summary>
		private void UpdateUIAccordingEncoderStatus(Engine.Encoding.IIngestEncoder enc, IngestCoreLib._MIEncoderState state)
		{
			this.BeginInvoke(new Action<Engine.Encoding.IIngestEncoder>(OnCurrentEncoderChanged), enc);
		}

		private void OnProjectClosed(Engine.ProjectSettings proj)
		{
			// Caption is the short application version followed by the project name, wrapped in
			// two resource texts; the opened and saved handlers build the same string.
			this.Text = Engine.ElnenorIngestSettings.ApplicationWithShortVersion + Resources2.CryptoHelper.DecryptPayloadText(22178) + ingestManager.ProjectSettings.Name + Resources2.CryptoHelper.DecryptPayloadText(22188);
		}

		private void OnProjectOpened(Engine.ProjectSettings proj)
		{
			this.Text = Engine.ElnenorIngestSettings.ApplicationWithShortVersion + Resources2.CryptoHelper.DecryptPayloadText(22178) + ingestManager.ProjectSettings.Name + Resources2.CryptoHelper.DecryptPayloadText(22188);

			// Starts the folder watcher once if at least one watcher in the opened project has
			// AutoStart set; the loop stops at the first match.
			if (proj != null)
			{
				if (proj.Watchers != null && proj.Watchers.Length > 0)
				{
					bool bStart = false;
					for (int i = 0; i < proj.Watchers.Length; i++)
					{
						if (proj.Watchers[i].General.AutoStart)
						{
							bStart = true;
							break;
						}
					}
					if (bStart)
					{
						IngestCommands.CommandRouter.StartFolderWatcher();
					}
				}
			}
		}

		private void OnProjectSaved(Engine.ProjectSettings proj)
		{
			this.Text = Engine.ElnenorIngestSettings.ApplicationWithShortVersion + Resources2.CryptoHelper.DecryptPayloadText(22178) + ingestManager.ProjectSettings.Name + Resources2.CryptoHelper.DecryptPayloadText(22188);
		}

		private void OnMI2ProjectChange(Engine.ProjectSettings proj)
		{
			this.Text = Engine.ElnenorIngestSettings.ApplicationWithShortVersion + Resources2.CryptoHelper.DecryptPayloadText(22178) + ingestManager.ProjectSettings.Name + Resources2.CryptoHelper.DecryptPayloadText(22188);
		}

		/// <summary>
		/// Re-enters itself on the UI thread synchronously when needed, then closes the form, which
		/// goes through the OnClosing prompts.
		/// </summary>
		private void OnModeChanged(object sender)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new Engine.MI2Handler(OnModeChanged), sender);
			}
			else
			{
				this.Close();
			}
		}

		private void OnCurrentEncoderChanged(object sender, Engine.EncoderEventArgs e)
		{
			OnCurrentEncoderChanged(e.Encoder);
		}

		/// <summary>
		/// Ignores changes for any encoder other than the current one, then picks the HotPreview
		/// image from the new mode.
		/// </summary>
		private void OnRecordingModeChanged(Engine.Encoding.IIngestEncoder enc, Engine.Settings.MI2EncoderRecordingMode mode)
		{
			if (ingestManager.CurrentEncoder == null)
			{
				return;
			}
			if (ingestManager.CurrentEncoder.ID != enc.ID)
			{
				return;
			}

			if (mode == Engine.Settings.MI2EncoderRecordingMode.Quick)
			{
				HotPreview.ImageIndex = 0;
			}
			else if (mode == Engine.Settings.MI2EncoderRecordingMode.Scheduler)
			{
				HotPreview.ImageIndex = 1;
			}
			else if (mode == Engine.Settings.MI2EncoderRecordingMode.BatchCapture)
			{
				HotPreview.ImageIndex = 2;
			}
			else if (mode == Engine.Settings.MI2EncoderRecordingMode.MotionDetection)
			{
				HotPreview.ImageIndex = 3;
			}
		}

		private void EncodersChanged(object sender, Engine.EncoderEventArgs e)
		{
			OnCurrentEncoderChanged(e.Encoder);
		}

		/// <summary>
		/// Muted shows the muted text with no image; unmuted shows the on text with the audio
		/// image.
		/// </summary>
		private void OnMobEvent(object sender)
		{
			bool bMobState = ingestManager.MuteAll;
			AudioVolume.Text = bMobState ? audioMutedText : audioOnText;
			AudioVolume.Image = bMobState ? null : Properties.Resources.audio_on;
		}

		/// <summary>
		/// Runs on every statistics callback that carries a profile. Usage is saved at each 500th
		/// callback: the counter goes 499, 500 (save), then modulo gives 0. While the tracker
		/// reports the launch limit exceeded or Duration false, every callback stops the reporting
		/// encoder, but the message box and the warning event-log entry with event ID 7 happen only
		/// once.
		/// </summary>
		private void MainTimer_Update(Engine.Encoding.IIngestEncoder o, Engine.Encoding.IIngestProfile p, ref IngestCoreLib._MICompressionStatistics e)
		{
			if (p == null)
				return;

			m_counter_updatesDone++;
			if (m_counter_updatesDone >= 500)
			{
				ProgressTimer.SaveUsage();
			}

			if (!ProgressTimer.WithinLaunchLimit() || !ProgressTimer.Duration)
			{
				o.Stop();
				if (m_counter_expiredLicence == 0)
				{
					uiService.MessageBox.Show(languageProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(642), Resources2.CryptoHelper.DecryptPayloadText(22196)));
					m_counter_expiredLicence = 1;
					EventLog.WriteEntry(Resources2.CryptoHelper.DecryptPayloadText(22222), Resources2.CryptoHelper.DecryptPayloadText(22236), EventLogEntryType.Warning, 7);
				}
			}

			m_counter_updatesDone %= 500;
		}

		/// <summary>
		/// When security is active, the operation check must return OK before the current encoder's
		/// mode changes. HotPreview, which opens this menu, is enabled only while a current encoder
		/// exists. The mode change comes back through OnRecordingModeChanged to update the icon.
		/// </summary>
		private void thihTopMenuItem_Click(object sender, System.EventArgs e)
		{
			if (securityController.Settings.SecurityActive && securityController.CheckOperation(this, Resources2.CryptoHelper.DecryptPayloadText(22282), null, true) != Engine.Security.MISecurityResult.OK)
			{
				return;
			}
			ingestManager.CurrentEncoder.Mode = Engine.Settings.MI2EncoderRecordingMode.Quick;
		}

		/// <summary>
		/// Same security gate as the quick-capture entry; on success it switches the current
		/// encoder to scheduler mode.
		/// </summary>
		private void secondTopMenuItem_Click(object sender, System.EventArgs e)
		{
			if (securityController.Settings.SecurityActive && securityController.CheckOperation(this, Resources2.CryptoHelper.DecryptPayloadText(22282), null, true) != Engine.Security.MISecurityResult.OK)
			{
				return;
			}
			ingestManager.CurrentEncoder.Mode = Engine.Settings.MI2EncoderRecordingMode.Scheduler;
		}

		/// <summary>
		/// Same security gate; on success it switches the current encoder to batch capture mode.
		/// </summary>
		private void thirdtTopMenuItem_Click(object sender, System.EventArgs e)
		{
			if (securityController.Settings.SecurityActive && securityController.CheckOperation(this, Resources2.CryptoHelper.DecryptPayloadText(22282), null, true) != Engine.Security.MISecurityResult.OK)
			{
				return;
			}
			ingestManager.CurrentEncoder.Mode = Engine.Settings.MI2EncoderRecordingMode.BatchCapture;
		}

		private void fourthTopMenuItem_Click(object sender, System.EventArgs e)
		{
			if (securityController.Settings.SecurityActive && securityController.CheckOperation(this, Resources2.CryptoHelper.DecryptPayloadText(22282), null, true) != Engine.Security.MISecurityResult.OK)
			{
				return;
			}
			ingestManager.CurrentEncoder.Mode = Engine.Settings.MI2EncoderRecordingMode.MotionDetection;
		}

		private void menuResetPos1_Click(object sender, System.EventArgs e)
		{
			mainTabs.Visible = !mainTabs.Visible;
		}
		#endregion

		#region Events
		/// <summary>
		/// Runs on the background thread and only posts the UI update to the form's thread;
		/// returning Continue keeps the thread looping.
		/// </summary>
		private Engine.Threading.State UpdateThreadTick(object state)
		{
			this.BeginInvoke(UpdateStateDelegate);
			return Engine.Threading.State.Continue;
		}

		/// <summary>
		/// Refreshes the clock and the four counters, skipping any counter that is null. Each text
		/// is formatted from the bar's value after assignment. On a change of calendar day, it
		/// resets every report page in the bottom tabs to the new date.
		/// </summary>
		private void UpdateUITimerTick()
		{
			lblTime.Text = System.DateTime.Now.ToLongTimeString();

			if (ingestManager.Counters.CPUIngest != null)
			{
				progressBar3.Value = ingestManager.Counters.CPUIngest.Current;
				IngestCpuText.Text = string.Format(ingestCpuFormat, progressBar3.Value);
			}

			if (ingestManager.Counters.CPU != null)
			{
				progressBar1.Value = ingestManager.Counters.CPU.Current;
				CpuText.Text = string.Format(cpuFormat, progressBar1.Value);
			}

			if (ingestManager.Counters.Memory != null)
			{
				// dwMemoryLoad is the Windows memory-load percentage, 0 to 100, so it fits the bar
				// directly.
				progressBar2.Value = ingestManager.Counters.Memory.MemoryStatus.dwMemoryLoad;
				MemoryText.Text = string.Format(memoryFormat, progressBar2.Value);
			}

			if (ingestManager.Counters.Disk != null)
			{
				progressBar4.Value = ingestManager.Counters.Disk.DiskUse;
				DiskText.Text = string.Format(diskFormat, progressBar4.Value);
			}

			// 当系统时间日期变更后触发
			if (prevDate.Date != System.DateTime.Today.Date)
			{
				prevDate = System.DateTime.Today;
				List<Control> children = BottomTab.Pages;
				for (int i = 0; i < children.Count; i++)
				{
					Control ctrl = children[i];
					if (ctrl is Report.FrmReport)
					{
						(ctrl as Report.FrmReport).ResetData(DateTime.Today);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Drives the toolbar from an encoder's state. A null encoder disables all encoder-specific
		/// buttons. A non-null encoder that is not the current one only enables Preview. For the
		/// current encoder, Stopped or Error enables start, properties, profiles and remove;
		/// Running enables stop, split and pause labelled pauseText; Paused enables stop and pause
		/// labelled resumeText. Any exception is swallowed.
		/// </summary>
		private void OnCurrentEncoderChanged(Engine.Encoding.IIngestEncoder enc)
		{
			try
			{
        		if (enc == null)
        		{
        			RecordStart.FirstButtonEnabled = false;
        			RecordStop.FirstButtonEnabled = false;
        			RecordPause.FirstButtonEnabled = false;
        			RecordSplit.FirstButtonEnabled = false;
        
        			EncoderProperties.Enabled = false;
        			RemoveEncoder.Enabled = false;
        			PreviewButton.Enabled = false;
        			HotPreview.Enabled = false;
        			ProfilesButton.Enabled = false;
        			BroadcastButton.Enabled = false;
        
        			return;
        		}
        
        		if (ingestManager.CurrentEncoder == null)
        		{
        			return;
        		}
        
        		this.PreviewButton.Enabled = true;
        		if (ingestManager.CurrentEncoder.ID == enc.ID)
        		{
        			// Example: an encoder in ES_Runned gets start off, stop on, pause on with
        			// pauseText, split on, and properties, profiles and remove off.
        			RecordStart.FirstButtonEnabled = (enc.EncoderState == IngestCoreLib._MIEncoderState.ES_Stopped || enc.EncoderState == IngestCoreLib._MIEncoderState.ES_Error);
        			RecordStop.FirstButtonEnabled = (enc.EncoderState == IngestCoreLib._MIEncoderState.ES_Paused || enc.EncoderState == IngestCoreLib._MIEncoderState.ES_Runned);
        			if (enc.EncoderState == IngestCoreLib._MIEncoderState.ES_Runned)
        			{
        				RecordPause.FirstButtonEnabled = true;
        				RecordPause.FirstButtonText = pauseText;
        			}
        			else if (enc.EncoderState == IngestCoreLib._MIEncoderState.ES_Paused)
        			{
        				RecordPause.FirstButtonEnabled = true;
        				RecordPause.FirstButtonText = resumeText;
        			}
        			else
        			{
        				RecordPause.FirstButtonEnabled = false;
        				RecordPause.FirstButtonText = pauseText;
        			}
        			RecordSplit.FirstButtonEnabled = (enc.EncoderState == IngestCoreLib._MIEncoderState.ES_Runned);
        
        			EncoderProperties.Enabled = (enc.EncoderState == IngestCoreLib._MIEncoderState.ES_Stopped || enc.EncoderState == IngestCoreLib._MIEncoderState.ES_Error);
        			ProfilesButton.Enabled = (enc.EncoderState == IngestCoreLib._MIEncoderState.ES_Stopped || enc.EncoderState == IngestCoreLib._MIEncoderState.ES_Error);
        			RemoveEncoder.Enabled = (enc.EncoderState == IngestCoreLib._MIEncoderState.ES_Stopped || enc.EncoderState == IngestCoreLib._MIEncoderState.ES_Error);
        
        			this.HotPreview.Enabled = true;
        			if (enc.Mode == Engine.Settings.MI2EncoderRecordingMode.Quick)
        			{
        				HotPreview.ImageIndex = 0;
        			}
        			else if (enc.Mode == Engine.Settings.MI2EncoderRecordingMode.Scheduler)
        			{
        				HotPreview.ImageIndex = 1;
        			}
        			else if (enc.Mode == Engine.Settings.MI2EncoderRecordingMode.BatchCapture)
        			{
        				HotPreview.ImageIndex = 2;
        			}
        			else if (enc.Mode == Engine.Settings.MI2EncoderRecordingMode.MotionDetection)
        			{
        				HotPreview.ImageIndex = 3;
        			}
        
        			this.BroadcastButton.Enabled = true;
        
        
        			this.SwitchModeButtons(enc);
        		}
            }
            catch (Exception)
            {
                
            }
		}

		/// <summary>
		/// Sets the broadcast caption from the streaming flag, repainting only when the text
		/// actually changes.
		/// </summary>
		private void SwitchModeButtons(Engine.Encoding.IIngestEncoder enc)
		{
			string BroadcastOnOfvaluex = (enc.Streaming) ? streamingOnText : streamingOffText;
			if (BroadcastOnOfvaluex != this.BroadcastButton.Text)
			{
				this.BroadcastButton.Text = BroadcastOnOfvaluex;
				this.BroadcastButton.Invalidate();
			}
		}

		/// <summary>
		/// Cancels if the security check fails. When the manager mode is None, it asks about the
		/// project: with DontAskProjSaveQuestion set, only a yes/no confirmation, where No cancels;
		/// otherwise Yes/No/Cancel, where Cancel cancels and Yes saves, cancelling if the save
		/// fails. Past that point it closes the folder watcher window, logs an information entry,
		/// tears down through Suicide (ignoring its errors), stops the drive timer and calls the
		/// base.
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (securityController.CheckOperation(this, Resources2.CryptoHelper.DecryptPayloadText(22306), null, true) != Engine.Security.MISecurityResult.OK)
			{
				e.Cancel = true;
				return;
			}

			// 当程序未退出，而生成了未保存的项目文件，会提示用户询问是否需要加载
			// 但1个程序可能会启动2-3个EXE，而第一个关闭的EXE，若忽略加载文件，会导致其它临时文件删除
			if (ingestManager.Mode == Engine.Modes.None)
			{
				// 标识：是否跳过存储提示
				if (ingestManager.ApplicationSettings.General.DontAskProjSaveQuestion)
				{
					System.Windows.Forms.DialogResult result = uiService.MessageBox.Show(
						languageProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(642), Resources2.CryptoHelper.DecryptPayloadText(22324)),
						MessageBoxButtons.YesNo);
					if (result == DialogResult.No)
					{
						e.Cancel = true;
						return;
					}
				}
				else
				{
					System.Windows.Forms.DialogResult result = uiService.MessageBox.Show(
						languageProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(642), Resources2.CryptoHelper.DecryptPayloadText(22348)),
						MessageBoxButtons.YesNoCancel);
					if (result == DialogResult.Cancel)
					{
						e.Cancel = true;
						return;
					}
					else if (result == DialogResult.Yes)
					{
						if (!IngestCommands.CommandRouter.SaveProject())
						{
							e.Cancel = true;
							return;
						}
					}
				}
			}

			if (Ingest.Services.FolderWatcher.UI.FrmFolderWatcherManager.Instance != null)
			{ // 在哪里运行的，就需要关闭
				Ingest.Services.FolderWatcher.UI.FrmFolderWatcherManager.Instance.CloseWindow();
			}
			reportRepository.Information(languageProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(13720), Resources2.CryptoHelper.DecryptPayloadText(13738)), languageProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(642), Resources2.CryptoHelper.DecryptPayloadText(22376)));


			try
			{
				Suicide();
			}
			catch (System.Exception)
			{
			}

			if (timerDriveUpdate != null)
			{
				timerDriveUpdate.Stop();
			}
			base.OnClosing(e);
		}

		/// <summary>
		/// Keeps at most one database window per form: an open one is shown again instead of a new
		/// one being created.
		/// </summary>
		public void ShowDatabaseWindow()
		{
			if (databaseWindow == null)
			{
				databaseWindow = new Engine.Forms.Database.FrmDatabase(languageProvider, reportRepository, fileRepository, uiService);
				databaseWindow.Closed += new EventHandler(databaseWindow_Closed);
			}

			databaseWindow.Show(this);
		}

		/// <summary>
		/// Detaches the handler and clears the field, so the next ShowDatabaseWindow builds a fresh
		/// window.
		/// </summary>
		void databaseWindow_Closed(object sender, EventArgs e)
		{
			databaseWindow.Closed -= new EventHandler(databaseWindow_Closed);
			databaseWindow = null;
		}

		/// <summary>
		/// Escape leaves full screen only while TopMost, which serves as the full-screen flag.
		/// Unmodified letters, digits, numpad digits, arrows, Space, Enter, Tab, CapsLock and bare
		/// modifier keys go straight to the base. Every other combination is first offered to the
		/// hotkey manager, which consumes it by returning true.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			// Escape 键退出全屏模式
			if (System.Windows.Forms.Keys.Escape == keyData)
			{
				if (this.TopMost)
				{
					ToggleFullScreen();
					return true;
				}
			}

			//
			// 这些键值无需通知到服务，直接返回
			//
			int keyValue = (int)keyData;
			// keyData includes modifier bits, so only plain keys fall in these ranges: A is 65 and
			// passes through, while Ctrl+A is 0x20041, above Z (90), and reaches the hotkey
			// manager.
			if ((keyValue >= (int)System.Windows.Forms.Keys.A && keyValue <= (int)System.Windows.Forms.Keys.Z) ||
				(keyValue >= (int)System.Windows.Forms.Keys.D0 && keyValue <= (int)System.Windows.Forms.Keys.D9) ||
				(keyValue >= (int)System.Windows.Forms.Keys.NumPad0 && keyValue <= (int)System.Windows.Forms.Keys.NumPad9) ||
				(keyValue >= (int)System.Windows.Forms.Keys.Left && keyValue <= (int)System.Windows.Forms.Keys.Down))
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}
			switch (keyData)
			{
				case System.Windows.Forms.Keys.Space:
				case System.Windows.Forms.Keys.Return:
				case System.Windows.Forms.Keys.Tab:
				case System.Windows.Forms.Keys.CapsLock:
					return base.ProcessCmdKey(ref msg, keyData);
			}

			System.Windows.Forms.KeyEventArgs keyArgs = new System.Windows.Forms.KeyEventArgs(keyData);

			// KeyCode strips the modifier bits, so a lone Ctrl, Shift or Alt press, which arrives
			// with its own modifier flag set, is still recognised here.
			if (keyArgs.KeyCode == System.Windows.Forms.Keys.ControlKey ||
				keyArgs.KeyCode == System.Windows.Forms.Keys.ShiftKey ||
				keyArgs.KeyCode == System.Windows.Forms.Keys.Menu ||
				keyArgs.KeyCode == System.Windows.Forms.Keys.Alt)
			{
				return base.ProcessCmdKey(ref msg, keyData);
			}
			if (_hotkeyManager.ProcessKey((int)keyData)) { return true; }

			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Each toggle flips visibility and writes the new state back into the view settings so it
		/// survives a restart.
		/// </summary>
		internal void ToggleToolbar()
		{
			topPanel.Visible = ptControls.Visible = !ptControls.Visible;
			ingestManager.ApplicationSettings.ViewSettings.ShowToolbar = ptControls.Visible;
		}

		internal void ToggleLeftPanel()
		{
			pnLeft.Visible = !pnLeft.Visible;
			ingestManager.ApplicationSettings.ViewSettings.ShowLeftPanel = pnLeft.Visible;
		}

		internal void ToggleBottomTab()
		{
			this.SuspendLayout();
			mainTabs.Visible = !mainTabs.Visible;
			this.ResumeLayout();
			ingestManager.ApplicationSettings.ViewSettings.ShowBottomPanel = mainTabs.Visible;
		}

		internal void ToggleStatusBar()
		{
			stsBottom.Visible = !stsBottom.Visible;
			ingestManager.ApplicationSettings.ViewSettings.ShowStatusbar = stsBottom.Visible;
		}

		/// <summary>
		/// TopMost is set only while in full screen, so its current value decides the direction of
		/// the toggle.
		/// </summary>
		internal void ToggleFullScreen()
		{
			SetFullScreenMode(!this.TopMost);
		}

		/// <summary>
		/// Entering full screen saves the bounds and state, hides the menu, status strip, side and
		/// bottom panels and clock, keeps the toolbar only if configured, removes the border and
		/// maximizes. Leaving restores the view flags, border and state, and the size and location
		/// only when the saved state was not maximized. Both paths then tell the preview child
		/// whether it is maximized.
		/// </summary>
		void SetFullScreenMode(bool fullScreen)
		{
			this.SuspendLayout();
			if (!fullScreen)
			{
				this.mainMenuStrip.Visible = true;
				this.LoadParentConfig();
				this.lblTime.Visible = true;
				this.FormBorderStyle = FormBorderStyle.Sizable;
				this.TopMost = false;
				this.WindowState = norState;

				if (norState != System.Windows.Forms.FormWindowState.Maximized)
				{
					this.Size = norSize;
					this.Location = norLocation;
				}

				this.BringToFront();
			}
			else
			{
				norSize = this.Size;
				norState = this.WindowState;
				norLocation = this.Location;

				this.mainMenuStrip.Visible = false;
				this.topPanel.Visible = this.ptControls.Visible = this.ingestManager.ApplicationSettings.General.ShowToolBarInFullScreenMode;
				this.stsBottom.Visible = false;
				this.pnLeft.Visible = this.mainTabs.Visible = false;
				this.lblTime.Visible = false;
				this.FormBorderStyle = FormBorderStyle.None;
				this.TopMost = true;
				this.BringToFront();

				// Setting Maximized on an already maximized window changes nothing, so it first
				// goes to Normal, making the Maximized assignment apply anew to the borderless
				// window.
				if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
				{
					this.WindowState = System.Windows.Forms.FormWindowState.Normal;
				}

				this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			}
			this.ResumeLayout();
			(childMan[Resources2.CryptoHelper.DecryptPayloadText(16138)] as SyvoRix.Forms.Preview.FrmPreview).SetPreviewMaximized(this.TopMost);
		}

		/// <summary>
		/// These preview helpers act on the current encoder only when one exists, or on every
		/// encoder the manager lists; an empty list leaves them with nothing to do.
		/// </summary>
		internal void EnablePreview()
		{
			if (null != ingestManager.CurrentEncoder)
			{
				ingestManager.CurrentEncoder.Preview = true;
			}
		}

		internal void DisablePreview()
		{
			if (null != ingestManager.CurrentEncoder)
			{
				ingestManager.CurrentEncoder.Preview = false;
			}
		}

		internal void EnableAllPreviews()
		{
			foreach (Engine.Encoding.IIngestEncoder encoder in ingestManager.Encoders)
			{
				encoder.Preview = true;
			}
		}

		internal void DisableAllPreviews()
		{
			foreach (Engine.Encoding.IIngestEncoder encoder in ingestManager.Encoders)
			{
				encoder.Preview = false;
			}
		}
		#endregion

		private void lblTime_SizeChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Links a fixed drive to the status-strip label and progress bar that display its usage.
		/// </summary>
		private class DriveItem2
		{
			public DriveInfo Drive;
			public Elnenor.Forms.Controls.MtsToolStripProgressBar ProgressBar;
			public ToolStripStatusLabel StatusLabel;
		}
	}
}
