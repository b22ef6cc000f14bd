using Ingest.Services.FolderWatcher.UI;
using Elnenor.Forms.Controls;

namespace Engine.Forms
{
	partial class FrmMI2FolderWatcher2
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this._labelTitle = new MtsLabel();
			this._buttonStartCanon2FolderWatcher = new MtsButton();
			this._buttonStopCanon2FolderWatcher = new MtsButton();
			this.pageTabControl = new MtsTabControl();
			this._pageLog = new System.Windows.Forms.TabPage();
			this._settingsTabControl = new MtsTabControl();
			this._pageWatcherSettings = new System.Windows.Forms.TabPage();
			this._watcherSettings = new CtrlWatcherSettings();
			this._pageTranscodeSettings = new System.Windows.Forms.TabPage();
			this._transcodeSettings = new CtrlTranscodeSettings();
			this._pageSourceFileSettings = new System.Windows.Forms.TabPage();
			this._sourceFileSettings = new CtrlSourceFileSettings();
			this._pageExtraFileSettings = new System.Windows.Forms.TabPage();
			this._extraFileSettings = new CtrlExtraFileSettings();
			this._pageFailedFileSettings = new System.Windows.Forms.TabPage();
			this._failedFileSettings = new CtrlFailedFileSettings();
			this._pageOtherSettings = new System.Windows.Forms.TabPage();
			this._otherSettings = new CtrlAdditionalRules();
			this._pageWatcherEntry = new System.Windows.Forms.TabPage();
			this._lbFolderWatcherQueueCount = new MtsLabel();
			this._fileListDone = new ObmenoListView();
			this._clmStatus = new System.Windows.Forms.ColumnHeader();
			this._clmCreated = new System.Windows.Forms.ColumnHeader();
			this._clmMessage2 = new System.Windows.Forms.ColumnHeader();
			this._lbFolderWatcherProgress = new MtsLabel();
			this._fileListRunning = new ObmenoListView();
			this._clmPath = new System.Windows.Forms.ColumnHeader();
			this._clmTask = new System.Windows.Forms.ColumnHeader();
			this._clmProgress = new System.Windows.Forms.ColumnHeader();
			this._clmMessage = new System.Windows.Forms.ColumnHeader();
			this._buttonClearFinishedList = new MtsButton();
			this._lbFolderWatcherFinished = new MtsLabel();
			this._lbFolderWatcherQueue = new MtsLabel();
			this._eventList = new ObmenoListBox();
			this._buttonApply = new MtsButton();
			this.pageTabControl.SuspendLayout();
			this._pageLog.SuspendLayout();
			this._settingsTabControl.SuspendLayout();
			this._pageWatcherSettings.SuspendLayout();
			this._pageTranscodeSettings.SuspendLayout();
			this._pageSourceFileSettings.SuspendLayout();
			this._pageExtraFileSettings.SuspendLayout();
			this._pageFailedFileSettings.SuspendLayout();
			this._pageOtherSettings.SuspendLayout();
			this._pageWatcherEntry.SuspendLayout();
			this.SuspendLayout();
			// 
			// _labelTitle
			// 
			this._labelTitle.AutoSize = true;
			this._labelTitle.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this._labelTitle.Location = new System.Drawing.Point(430, 8);
			this._labelTitle.Name = "_labelTitle";
			this._labelTitle.Size = new System.Drawing.Size(60, 14);
			this._labelTitle.TabIndex = 11;
			this._labelTitle.Text = "Stopped";
			// 
			// _buttonStartCanon2FolderWatcher
			// 
			this._buttonStartCanon2FolderWatcher.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._buttonStartCanon2FolderWatcher.Location = new System.Drawing.Point(192, 701);
			this._buttonStartCanon2FolderWatcher.Name = "_buttonStartCanon2FolderWatcher";
			this._buttonStartCanon2FolderWatcher.Size = new System.Drawing.Size(85, 23);
			this._buttonStartCanon2FolderWatcher.TabIndex = 3;
			this._buttonStartCanon2FolderWatcher.Text = "Start";
			this._buttonStartCanon2FolderWatcher.UseVisualStyleBackColor = true;
			this._buttonStartCanon2FolderWatcher.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// _buttonStopCanon2FolderWatcher
			// 
			this._buttonStopCanon2FolderWatcher.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._buttonStopCanon2FolderWatcher.Enabled = false;
			this._buttonStopCanon2FolderWatcher.Location = new System.Drawing.Point(283, 701);
			this._buttonStopCanon2FolderWatcher.Name = "_buttonStopCanon2FolderWatcher";
			this._buttonStopCanon2FolderWatcher.Size = new System.Drawing.Size(85, 23);
			this._buttonStopCanon2FolderWatcher.TabIndex = 4;
			this._buttonStopCanon2FolderWatcher.Text = "Stop";
			this._buttonStopCanon2FolderWatcher.UseVisualStyleBackColor = true;
			this._buttonStopCanon2FolderWatcher.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// pageTabControl
			// 
			this.pageTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.pageTabControl.Controls.Add(this._pageLog);
			this.pageTabControl.Controls.Add(this._pageWatcherEntry);
			this.pageTabControl.Location = new System.Drawing.Point(7, 8);
			this.pageTabControl.Name = "pageTabControl";
			this.pageTabControl.SelectedIndex = 0;
			this.pageTabControl.Size = new System.Drawing.Size(642, 673);
			this.pageTabControl.TabIndex = 5;
			// 
			// _pageLog
			// 
			this._pageLog.Controls.Add(this._settingsTabControl);
			this._pageLog.Location = new System.Drawing.Point(4, 23);
			this._pageLog.Name = "_pageLog";
			this._pageLog.Padding = new System.Windows.Forms.Padding(3);
			this._pageLog.Size = new System.Drawing.Size(634, 507);
			this._pageLog.TabIndex = 0;
			this._pageLog.Text = "Log";
			this._pageLog.UseVisualStyleBackColor = true;
			// 
			// _settingsTabControl
			// 
			this._settingsTabControl.Appearance = System.Windows.Forms.TabAppearance.FlatButtons;
			this._settingsTabControl.Controls.Add(this._pageWatcherSettings);
			this._settingsTabControl.Controls.Add(this._pageTranscodeSettings);
			this._settingsTabControl.Controls.Add(this._pageSourceFileSettings);
			this._settingsTabControl.Controls.Add(this._pageExtraFileSettings);
			this._settingsTabControl.Controls.Add(this._pageFailedFileSettings);
			this._settingsTabControl.Controls.Add(this._pageOtherSettings);
			this._settingsTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._settingsTabControl.Location = new System.Drawing.Point(3, 3);
			this._settingsTabControl.Name = "_settingsTabControl";
			this._settingsTabControl.SelectedIndex = 0;
			this._settingsTabControl.Size = new System.Drawing.Size(628, 671);
			this._settingsTabControl.TabIndex = 0;
			// 
			// _pageWatcherSettings
			// 
			this._pageWatcherSettings.Controls.Add(this._watcherSettings);
			this._pageWatcherSettings.Location = new System.Drawing.Point(4, 26);
			this._pageWatcherSettings.Name = "_pageWatcherSettings";
			this._pageWatcherSettings.Padding = new System.Windows.Forms.Padding(3);
			this._pageWatcherSettings.Size = new System.Drawing.Size(620, 471);
			this._pageWatcherSettings.TabIndex = 0;
			this._pageWatcherSettings.Text = "Watcher";
			this._pageWatcherSettings.UseVisualStyleBackColor = true;
			// 
			// _watcherSettings
			// 
			this._watcherSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this._watcherSettings.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this._watcherSettings.Location = new System.Drawing.Point(3, 3);
			this._watcherSettings.Name = "_watcherSettings";
			this._watcherSettings.Size = new System.Drawing.Size(614, 465);
			this._watcherSettings.TabIndex = 0;
			// 
			// _pageTranscodeSettings
			// 
			this._pageTranscodeSettings.Controls.Add(this._transcodeSettings);
			this._pageTranscodeSettings.Location = new System.Drawing.Point(4, 26);
			this._pageTranscodeSettings.Name = "_pageTranscodeSettings";
			this._pageTranscodeSettings.Padding = new System.Windows.Forms.Padding(3);
			this._pageTranscodeSettings.Size = new System.Drawing.Size(620, 471);
			this._pageTranscodeSettings.TabIndex = 1;
			this._pageTranscodeSettings.Text = "Transcode";
			this._pageTranscodeSettings.UseVisualStyleBackColor = true;
			// 
			// _transcodeSettings
			// 
			this._transcodeSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this._transcodeSettings.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this._transcodeSettings.Location = new System.Drawing.Point(3, 3);
			this._transcodeSettings.Name = "_transcodeSettings";
			this._transcodeSettings.Size = new System.Drawing.Size(614, 465);
			this._transcodeSettings.TabIndex = 0;
			// 
			// _pageSourceFileSettings
			// 
			this._pageSourceFileSettings.Controls.Add(this._sourceFileSettings);
			this._pageSourceFileSettings.Location = new System.Drawing.Point(4, 26);
			this._pageSourceFileSettings.Name = "_pageSourceFileSettings";
			this._pageSourceFileSettings.Size = new System.Drawing.Size(620, 471);
			this._pageSourceFileSettings.TabIndex = 2;
			this._pageSourceFileSettings.Text = "Source Files";
			this._pageSourceFileSettings.UseVisualStyleBackColor = true;
			// 
			// _sourceFileSettings
			// 
			this._sourceFileSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this._sourceFileSettings.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this._sourceFileSettings.Location = new System.Drawing.Point(0, 0);
			this._sourceFileSettings.Name = "_sourceFileSettings";
			this._sourceFileSettings.Size = new System.Drawing.Size(620, 471);
			this._sourceFileSettings.TabIndex = 0;
			// 
			// _pageExtraFileSettings
			// 
			this._pageExtraFileSettings.Controls.Add(this._extraFileSettings);
			this._pageExtraFileSettings.Location = new System.Drawing.Point(4, 26);
			this._pageExtraFileSettings.Name = "_pageExtraFileSettings";
			this._pageExtraFileSettings.Size = new System.Drawing.Size(620, 471);
			this._pageExtraFileSettings.TabIndex = 3;
			this._pageExtraFileSettings.Text = "Extra Files";
			this._pageExtraFileSettings.UseVisualStyleBackColor = true;
			// 
			// _extraFileSettings
			// 
			this._extraFileSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this._extraFileSettings.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this._extraFileSettings.Location = new System.Drawing.Point(0, 0);
			this._extraFileSettings.Name = "_extraFileSettings";
			this._extraFileSettings.Size = new System.Drawing.Size(620, 471);
			this._extraFileSettings.TabIndex = 0;
			// 
			// _pageFailedFileSettings
			// 
			this._pageFailedFileSettings.Controls.Add(this._failedFileSettings);
			this._pageFailedFileSettings.Location = new System.Drawing.Point(4, 26);
			this._pageFailedFileSettings.Name = "_pageFailedFileSettings";
			this._pageFailedFileSettings.Size = new System.Drawing.Size(620, 471);
			this._pageFailedFileSettings.TabIndex = 4;
			this._pageFailedFileSettings.Text = "Failed Files";
			this._pageFailedFileSettings.UseVisualStyleBackColor = true;
			// 
			// _failedFileSettings
			// 
			this._failedFileSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this._failedFileSettings.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this._failedFileSettings.Location = new System.Drawing.Point(0, 0);
			this._failedFileSettings.Name = "_failedFileSettings";
			this._failedFileSettings.Size = new System.Drawing.Size(620, 471);
			this._failedFileSettings.TabIndex = 0;
			// 
			// _pageOtherSettings
			// 
			this._pageOtherSettings.Controls.Add(this._otherSettings);
			this._pageOtherSettings.Location = new System.Drawing.Point(4, 26);
			this._pageOtherSettings.Name = "_pageOtherSettings";
			this._pageOtherSettings.Size = new System.Drawing.Size(620, 471);
			this._pageOtherSettings.TabIndex = 5;
			this._pageOtherSettings.Text = "Other";
			this._pageOtherSettings.UseVisualStyleBackColor = true;
			// 
			// _otherSettings
			// 
			this._otherSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this._otherSettings.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this._otherSettings.Location = new System.Drawing.Point(0, 0);
			this._otherSettings.Name = "_otherSettings";
			this._otherSettings.Size = new System.Drawing.Size(620, 471);
			this._otherSettings.TabIndex = 0;
			// 
			// _pageWatcherEntry
			// 
			this._pageWatcherEntry.Controls.Add(this._lbFolderWatcherQueueCount);
			this._pageWatcherEntry.Controls.Add(this._fileListDone);
			this._pageWatcherEntry.Controls.Add(this._lbFolderWatcherProgress);
			this._pageWatcherEntry.Controls.Add(this._fileListRunning);
			this._pageWatcherEntry.Controls.Add(this._buttonClearFinishedList);
			this._pageWatcherEntry.Controls.Add(this._lbFolderWatcherFinished);
			this._pageWatcherEntry.Controls.Add(this._lbFolderWatcherQueue);
			this._pageWatcherEntry.Controls.Add(this._eventList);
			this._pageWatcherEntry.Location = new System.Drawing.Point(4, 23);
			this._pageWatcherEntry.Name = "_pageWatcherEntry";
			this._pageWatcherEntry.Size = new System.Drawing.Size(634, 507);
			this._pageWatcherEntry.TabIndex = 2;
			this._pageWatcherEntry.Text = "Entry";
			this._pageWatcherEntry.UseVisualStyleBackColor = true;
			// 
			// _lbFolderWatcherQueueCount
			// 
			this._lbFolderWatcherQueueCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this._lbFolderWatcherQueueCount.AutoSize = true;
			this._lbFolderWatcherQueueCount.Location = new System.Drawing.Point(534, 10);
			this._lbFolderWatcherQueueCount.Name = "_lbFolderWatcherQueueCount";
			this._lbFolderWatcherQueueCount.Size = new System.Drawing.Size(55, 14);
			this._lbFolderWatcherQueueCount.TabIndex = 9;
			this._lbFolderWatcherQueueCount.Text = "Items: 0";
			// 
			// _fileListDone
			// 
			this._fileListDone.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._fileListDone.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this._clmStatus,
			this._clmCreated,
			this._clmMessage2});
			this._fileListDone.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this._fileListDone.FullRowSelect = true;
			this._fileListDone.HideSelection = false;
			this._fileListDone.Location = new System.Drawing.Point(12, 335);
			this._fileListDone.MultiSelect = false;
			this._fileListDone.Name = "_fileListDone";
			this._fileListDone.Size = new System.Drawing.Size(610, 142);
			this._fileListDone.TabIndex = 8;
			this._fileListDone.UseCompatibleStateImageBehavior = false;
			this._fileListDone.View = System.Windows.Forms.View.Details;
			// 
			// _clmStatus
			// 
			this._clmStatus.Text = "Status";
			this._clmStatus.Width = 85;
			// 
			// _clmCreated
			// 
			this._clmCreated.Text = "Path";
			this._clmCreated.Width = 320;
			// 
			// _clmMessage2
			// 
			this._clmMessage2.Text = "Message";
			this._clmMessage2.Width = 175;
			// 
			// _lbFolderWatcherProgress
			// 
			this._lbFolderWatcherProgress.AutoSize = true;
			this._lbFolderWatcherProgress.Location = new System.Drawing.Point(9, 170);
			this._lbFolderWatcherProgress.Name = "_lbFolderWatcherProgress";
			this._lbFolderWatcherProgress.Size = new System.Drawing.Size(74, 14);
			this._lbFolderWatcherProgress.TabIndex = 7;
			this._lbFolderWatcherProgress.Text = "Progress";
			// 
			// _fileListRunning
			// 
			this._fileListRunning.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._fileListRunning.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this._clmPath,
			this._clmTask,
			this._clmProgress,
			this._clmMessage});
			this._fileListRunning.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this._fileListRunning.FullRowSelect = true;
			this._fileListRunning.HideSelection = false;
			this._fileListRunning.Location = new System.Drawing.Point(12, 189);
			this._fileListRunning.MultiSelect = false;
			this._fileListRunning.Name = "_fileListRunning";
			this._fileListRunning.Size = new System.Drawing.Size(610, 123);
			this._fileListRunning.TabIndex = 6;
			this._fileListRunning.UseCompatibleStateImageBehavior = false;
			this._fileListRunning.View = System.Windows.Forms.View.Details;
			// 
			// _clmPath
			// 
			this._clmPath.Text = "Path";
			this._clmPath.Width = 265;
			// 
			// _clmTask
			// 
			this._clmTask.Text = "Task";
			this._clmTask.Width = 100;
			// 
			// _clmProgress
			// 
			this._clmProgress.Text = "Progress";
			this._clmProgress.Width = 70;
			// 
			// _clmMessage
			// 
			this._clmMessage.Text = "Message";
			this._clmMessage.Width = 145;
			// 
			// _buttonClearFinishedList
			// 
			this._buttonClearFinishedList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this._buttonClearFinishedList.Location = new System.Drawing.Point(356, 481);
			this._buttonClearFinishedList.Name = "_buttonClearFinishedList";
			this._buttonClearFinishedList.Size = new System.Drawing.Size(267, 23);
			this._buttonClearFinishedList.TabIndex = 5;
			this._buttonClearFinishedList.Text = "Clear list";
			this._buttonClearFinishedList.UseVisualStyleBackColor = true;
			this._buttonClearFinishedList.Click += new System.EventHandler(this.btnFailedList_Click);
			// 
			// _lbFolderWatcherFinished
			// 
			this._lbFolderWatcherFinished.AutoSize = true;
			this._lbFolderWatcherFinished.Location = new System.Drawing.Point(9, 316);
			this._lbFolderWatcherFinished.Name = "_lbFolderWatcherFinished";
			this._lbFolderWatcherFinished.Size = new System.Drawing.Size(76, 14);
			this._lbFolderWatcherFinished.TabIndex = 3;
			this._lbFolderWatcherFinished.Text = "Finished";
			// 
			// _lbFolderWatcherQueue
			// 
			this._lbFolderWatcherQueue.AutoSize = true;
			this._lbFolderWatcherQueue.Location = new System.Drawing.Point(9, 10);
			this._lbFolderWatcherQueue.Name = "_lbFolderWatcherQueue";
			this._lbFolderWatcherQueue.Size = new System.Drawing.Size(74, 14);
			this._lbFolderWatcherQueue.TabIndex = 1;
			this._lbFolderWatcherQueue.Text = "Queue";
			// 
			// _eventList
			// 
			this._eventList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this._eventList.FormattingEnabled = true;
			this._eventList.HorizontalScrollbar = true;
			this._eventList.ItemHeight = 14;
			this._eventList.Location = new System.Drawing.Point(12, 29);
			this._eventList.Name = "_eventList";
			this._eventList.Size = new System.Drawing.Size(610, 130);
			this._eventList.TabIndex = 0;
			// 
			// _buttonApply
			// 
			this._buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this._buttonApply.Location = new System.Drawing.Point(6, 701);
			this._buttonApply.Name = "_buttonApply";
			this._buttonApply.Size = new System.Drawing.Size(150, 23);
			this._buttonApply.TabIndex = 6;
			this._buttonApply.Text = "Apply";
			this._buttonApply.UseVisualStyleBackColor = true;
			this._buttonApply.Click += new System.EventHandler(this._buttonApply_Click);
			// 
			// FrmMI2FolderWatcher2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(656, 738);
			this.Controls.Add(this._labelTitle);
			this.Controls.Add(this._buttonApply);
			this.Controls.Add(this.pageTabControl);
			this.Controls.Add(this._buttonStopCanon2FolderWatcher);
			this.Controls.Add(this._buttonStartCanon2FolderWatcher);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.Name = "FrmMI2FolderWatcher2";
			this.Text = "Folder Watcher";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmCanon2TskFolder2_FormClosing);
			this.pageTabControl.ResumeLayout(false);
			this._pageLog.ResumeLayout(false);
			this._settingsTabControl.ResumeLayout(false);
			this._pageWatcherSettings.ResumeLayout(false);
			this._pageTranscodeSettings.ResumeLayout(false);
			this._pageSourceFileSettings.ResumeLayout(false);
			this._pageExtraFileSettings.ResumeLayout(false);
			this._pageFailedFileSettings.ResumeLayout(false);
			this._pageOtherSettings.ResumeLayout(false);
			this._pageWatcherEntry.ResumeLayout(false);
			this._pageWatcherEntry.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private MtsButton _buttonStartCanon2FolderWatcher;
		private MtsButton _buttonStopCanon2FolderWatcher;
		private MtsLabel _labelTitle;
		private MtsTabControl pageTabControl;
		private System.Windows.Forms.TabPage _pageLog;
		private System.Windows.Forms.TabPage _pageWatcherEntry;
		private MtsLabel _lbFolderWatcherQueue;
		private ObmenoListBox _eventList;
		private MtsLabel _lbFolderWatcherFinished;
		private MtsButton _buttonClearFinishedList;
		private ObmenoListView _fileListRunning;
		private System.Windows.Forms.ColumnHeader _clmPath;
		private System.Windows.Forms.ColumnHeader _clmTask;
		private System.Windows.Forms.ColumnHeader _clmProgress;
		private System.Windows.Forms.ColumnHeader _clmMessage;
		private MtsLabel _lbFolderWatcherProgress;
		private ObmenoListView _fileListDone;
		private System.Windows.Forms.ColumnHeader _clmCreated;
		private System.Windows.Forms.ColumnHeader _clmStatus;
		private System.Windows.Forms.ColumnHeader _clmMessage2;
		private MtsButton _buttonApply;
		private MtsTabControl _settingsTabControl;
		private System.Windows.Forms.TabPage _pageWatcherSettings;
		private System.Windows.Forms.TabPage _pageTranscodeSettings;
		private System.Windows.Forms.TabPage _pageSourceFileSettings;
		private System.Windows.Forms.TabPage _pageExtraFileSettings;
		private System.Windows.Forms.TabPage _pageFailedFileSettings;
		private CtrlWatcherSettings _watcherSettings;
		private CtrlTranscodeSettings _transcodeSettings;
		private CtrlSourceFileSettings _sourceFileSettings;
		private CtrlExtraFileSettings _extraFileSettings;
		private CtrlFailedFileSettings _failedFileSettings;
		private MtsLabel _lbFolderWatcherQueueCount;
		private System.Windows.Forms.TabPage _pageOtherSettings;
		private CtrlAdditionalRules _otherSettings;
	}
}
