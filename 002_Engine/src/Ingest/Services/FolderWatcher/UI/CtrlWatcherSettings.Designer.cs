using System.ComponentModel;
using System.Windows.Forms;
using Elnenor.Forms.Controls;

namespace Ingest.Services.FolderWatcher.UI
{
    public partial class CtrlWatcherSettings
    {
        #region Fields
        private IContainer components = null;
        private MtsLabel lblDelaySec;
        private MtsNumericUpDown nudDelay;
        private ObmenoCheckBox chkDelayTranscode;
        private MtsLabel lblName;
        private ObmenoTextBox txtName;
        private ObmenoCheckBox chkIncludeSubDirectories;
        private ObmenoCheckBox chkAutoStart;
        private MtsButton btnRemove;
        private MtsButton btnAdd;
        private ObmenoListBox lstDirectories;
        private MtsGroupBox grpWatchFolders;
        private ObmenoCheckBox chkPollingWatcher;
        private MtsLabel lblScanSec;
        private MtsNumericUpDown nudScanInterval;
        private MtsLabel lblScanInterval;
        private ObmenoCheckBox chkDoNotTrackProcessedFiles;
        #endregion

        #region Initialize
        private void InitializeComponent()
        {
            this.lblDelaySec = new MtsLabel();
            this.nudDelay = new MtsNumericUpDown();
            this.chkDelayTranscode = new ObmenoCheckBox();
            this.lblName = new MtsLabel();
            this.txtName = new ObmenoTextBox();
            this.chkIncludeSubDirectories = new ObmenoCheckBox();
            this.chkAutoStart = new ObmenoCheckBox();
            this.btnRemove = new MtsButton();
            this.btnAdd = new MtsButton();
            this.lstDirectories = new ObmenoListBox();
            this.grpWatchFolders = new MtsGroupBox();
            this.chkPollingWatcher = new ObmenoCheckBox();
            this.lblScanSec = new MtsLabel();
            this.nudScanInterval = new MtsNumericUpDown();
            this.lblScanInterval = new MtsLabel();
            this.chkDoNotTrackProcessedFiles = new ObmenoCheckBox();

            ((System.ComponentModel.ISupportInitialize)(this.nudDelay)).BeginInit();
            this.grpWatchFolders.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudScanInterval)).BeginInit();
            this.SuspendLayout();

            // lblDelaySec
            this.lblDelaySec.AutoSize = true;
            this.lblDelaySec.Enabled = false;
            this.lblDelaySec.Location = new System.Drawing.Point(109, 275);
            this.lblDelaySec.Name = "lblDelaySec";
            this.lblDelaySec.Size = new System.Drawing.Size(29, 14);
            this.lblDelaySec.TabIndex = 34;
            this.lblDelaySec.Text = "Sec.";
            // 
            // nudDelay
            // 
            this.nudDelay.Enabled = false;
            this.nudDelay.Location = new System.Drawing.Point(36, 270);
            this.nudDelay.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudDelay.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudDelay.Name = "nudDelay";
            this.nudDelay.Size = new System.Drawing.Size(67, 22);
            this.nudDelay.TabIndex = 33;
            this.nudDelay.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // chkDelayTranscode
            // 
            this.chkDelayTranscode.AutoSize = true;
            this.chkDelayTranscode.Location = new System.Drawing.Point(18, 246);
            this.chkDelayTranscode.Name = "chkDelayTranscode";
            this.chkDelayTranscode.Size = new System.Drawing.Size(149, 18);
            this.chkDelayTranscode.TabIndex = 32;
            this.chkDelayTranscode.Text = "Delay Transcode";
            this.chkDelayTranscode.UseVisualStyleBackColor = true;
            this.chkDelayTranscode.CheckedChanged += new System.EventHandler(this.chkDelayTranscode_CheckedChanged);
            // 
            // lblName
            // 
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(15, 8);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(38, 14);
            this.lblName.TabIndex = 26;
            this.lblName.Text = "Name";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(88, 5);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(232, 22);
            this.txtName.TabIndex = 25;
            // 
            // chkIncludeSubDirectories
            // 
            this.chkIncludeSubDirectories.AutoSize = true;
            this.chkIncludeSubDirectories.Location = new System.Drawing.Point(18, 166);
            this.chkIncludeSubDirectories.Name = "chkIncludeSubDirectories";
            this.chkIncludeSubDirectories.Size = new System.Drawing.Size(129, 18);
            this.chkIncludeSubDirectories.TabIndex = 31;
            this.chkIncludeSubDirectories.Text = "Include Sub Directories";
            this.chkIncludeSubDirectories.UseVisualStyleBackColor = true;
            // 
            // chkAutoStart
            // 
            this.chkAutoStart.AutoSize = true;
            this.chkAutoStart.Location = new System.Drawing.Point(18, 336);
            this.chkAutoStart.Name = "chkAutoStart";
            this.chkAutoStart.Size = new System.Drawing.Size(143, 18);
            this.chkAutoStart.TabIndex = 35;
            this.chkAutoStart.Text = "Resume On Startup";
            this.chkAutoStart.UseVisualStyleBackColor = true;
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.Location = new System.Drawing.Point(515, 16);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(80, 23);
            this.btnRemove.TabIndex = 39;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(429, 16);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(80, 23);
            this.btnAdd.TabIndex = 38;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lstDirectories
            // 
            this.lstDirectories.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
            this.lstDirectories.FormattingEnabled = true;
            this.lstDirectories.ItemHeight = 14;
            this.lstDirectories.Location = new System.Drawing.Point(10, 44);
            this.lstDirectories.Name = "lstDirectories";
            this.lstDirectories.Size = new System.Drawing.Size(585, 74);
            this.lstDirectories.TabIndex = 36;
            this.lstDirectories.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lstDirectories_KeyDown);
            // 
            // grpWatchFolders
            // 
            this.grpWatchFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
            this.grpWatchFolders.Controls.Add(this.btnAdd);
            this.grpWatchFolders.Controls.Add(this.btnRemove);
            this.grpWatchFolders.Controls.Add(this.lstDirectories);
            this.grpWatchFolders.Location = new System.Drawing.Point(7, 34);
            this.grpWatchFolders.Name = "grpWatchFolders";
            this.grpWatchFolders.Size = new System.Drawing.Size(602, 125);
            this.grpWatchFolders.TabIndex = 40;
            this.grpWatchFolders.TabStop = false;
            this.grpWatchFolders.Text = "Watch Folders";
            // 
            // chkPollingWatcher
            // 
            this.chkPollingWatcher.AutoSize = true;
            this.chkPollingWatcher.Location = new System.Drawing.Point(18, 194);
            this.chkPollingWatcher.Name = "chkPollingWatcher";
            this.chkPollingWatcher.Size = new System.Drawing.Size(156, 18);
            this.chkPollingWatcher.TabIndex = 41;
            this.chkPollingWatcher.Text = "Use Polling File Watcher";
            this.chkPollingWatcher.UseVisualStyleBackColor = true;
            this.chkPollingWatcher.CheckedChanged += new System.EventHandler(this.chkPollingWatcher_CheckedChanged);
            // 
            // lblScanSec
            // 
            this.lblScanSec.AutoSize = true;
            this.lblScanSec.Enabled = false;
            this.lblScanSec.Location = new System.Drawing.Point(231, 221);
            this.lblScanSec.Name = "lblScanSec";
            this.lblScanSec.Size = new System.Drawing.Size(29, 14);
            this.lblScanSec.TabIndex = 43;
            this.lblScanSec.Text = "Sec.";
            // 
            // nudScanInterval
            // 
            this.nudScanInterval.Enabled = false;
            this.nudScanInterval.Location = new System.Drawing.Point(158, 216);
            this.nudScanInterval.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudScanInterval.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudScanInterval.Name = "nudScanInterval";
            this.nudScanInterval.Size = new System.Drawing.Size(67, 22);
            this.nudScanInterval.TabIndex = 42;
            this.nudScanInterval.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // lblScanInterval
            // 
            this.lblScanInterval.AutoSize = true;
            this.lblScanInterval.Enabled = false;
            this.lblScanInterval.Location = new System.Drawing.Point(33, 221);
            this.lblScanInterval.Name = "lblScanInterval";
            this.lblScanInterval.Size = new System.Drawing.Size(76, 14);
            this.lblScanInterval.TabIndex = 44;
            this.lblScanInterval.Text = "Scan Interval";
            // 
            // chkDoNotTrackProcessedFiles
            // 
            this.chkDoNotTrackProcessedFiles.AutoSize = true;
            this.chkDoNotTrackProcessedFiles.Location = new System.Drawing.Point(18, 308);
            this.chkDoNotTrackProcessedFiles.Name = "chkDoNotTrackProcessedFiles";
            this.chkDoNotTrackProcessedFiles.Size = new System.Drawing.Size(178, 18);
            this.chkDoNotTrackProcessedFiles.TabIndex = 45;
            this.chkDoNotTrackProcessedFiles.Text = "Do Not Track Processed Files";
            this.chkDoNotTrackProcessedFiles.UseVisualStyleBackColor = true;
            // 
            // CtrlWatcherSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkDoNotTrackProcessedFiles);
            this.Controls.Add(this.lblScanInterval);
            this.Controls.Add(this.lblScanSec);
            this.Controls.Add(this.nudScanInterval);
            this.Controls.Add(this.chkPollingWatcher);
            this.Controls.Add(this.grpWatchFolders);
            this.Controls.Add(this.chkAutoStart);
            this.Controls.Add(this.lblDelaySec);
            this.Controls.Add(this.nudDelay);
            this.Controls.Add(this.chkDelayTranscode);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.chkIncludeSubDirectories);
            this.Font = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.Name = "CtrlWatcherSettings";
            this.Size = new System.Drawing.Size(612, 380);

            ((System.ComponentModel.ISupportInitialize)(this.nudDelay)).EndInit();
            this.grpWatchFolders.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudScanInterval)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion
    }
}
