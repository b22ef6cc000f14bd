using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Elnenor.Forms.Controls;

namespace Ingest.Services.FolderWatcher.UI;
public partial class CtrlExtraFileSettings
{
	private IContainer components;

	private MtsGroupBox grpSettings;

	private MtsRadioButton optFileNameMatch;

	private MtsRadioButton optFullFileNameMatch;

	private MtsLabel lblFirstChar;

	private MtsNumericUpDown numDigits;

	private MtsGroupBox grpOptions;

	private MtsButton btnRemoveDir;

	private MtsButton btnNewDir;

	private ObmenoCheckBox chkRename;

	private MtsLabel lblTargetDirs;

	private ObmenoListBox lstTargetDirs;

	private ObmenoCheckBox chkDelete;

	private MtsRadioButton optCopy;

	private MtsRadioButton optMove;

	private MtsRadioButton optKeep;

	private MtsLabel lblExtensions;

	private ObmenoTextBox txtExtensions;

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.grpSettings = new Elnenor.Forms.Controls.MtsGroupBox();
		this.optFileNameMatch = new Elnenor.Forms.Controls.MtsRadioButton();
		this.optFullFileNameMatch = new Elnenor.Forms.Controls.MtsRadioButton();
		this.lblFirstChar = new Elnenor.Forms.Controls.MtsLabel();
		this.numDigits = new Elnenor.Forms.Controls.MtsNumericUpDown();
		this.grpOptions = new Elnenor.Forms.Controls.MtsGroupBox();
		this.btnRemoveDir = new Elnenor.Forms.Controls.MtsButton();
		this.btnNewDir = new Elnenor.Forms.Controls.MtsButton();
		this.chkRename = new Elnenor.Forms.Controls.ObmenoCheckBox();
		this.lblTargetDirs = new Elnenor.Forms.Controls.MtsLabel();
		this.lstTargetDirs = new Elnenor.Forms.Controls.ObmenoListBox();
		this.chkDelete = new Elnenor.Forms.Controls.ObmenoCheckBox();
		this.optCopy = new Elnenor.Forms.Controls.MtsRadioButton();
		this.optMove = new Elnenor.Forms.Controls.MtsRadioButton();
		this.optKeep = new Elnenor.Forms.Controls.MtsRadioButton();
		this.lblExtensions = new Elnenor.Forms.Controls.MtsLabel();
		this.txtExtensions = new Elnenor.Forms.Controls.ObmenoTextBox();
		this.grpSettings.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.numDigits).BeginInit();
		this.grpOptions.SuspendLayout();
		base.SuspendLayout();
		this.grpSettings.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.grpSettings.Controls.Add(this.optFileNameMatch);
		this.grpSettings.Controls.Add(this.optFullFileNameMatch);
		this.grpSettings.Controls.Add(this.lblFirstChar);
		this.grpSettings.Controls.Add(this.numDigits);
		this.grpSettings.Location = new System.Drawing.Point(6, 333);
		this.grpSettings.Name = "grpSettings";
		this.grpSettings.Size = new System.Drawing.Size(593, 82);
		this.grpSettings.TabIndex = 22;
		this.grpSettings.TabStop = false;
		this.grpSettings.Text = "Match settings";
		this.optFileNameMatch.AutoSize = true;
		this.optFileNameMatch.Location = new System.Drawing.Point(8, 52);
		this.optFileNameMatch.Name = "optFileNameMatch";
		this.optFileNameMatch.Size = new System.Drawing.Size(14, 13);
		this.optFileNameMatch.TabIndex = 19;
		this.optFileNameMatch.UseVisualStyleBackColor = true;
		this.optFileNameMatch.CheckedChanged += new System.EventHandler(optFileNameMatch_CheckedChanged);
		this.optFullFileNameMatch.AutoSize = true;
		this.optFullFileNameMatch.Checked = true;
		this.optFullFileNameMatch.Location = new System.Drawing.Point(8, 22);
		this.optFullFileNameMatch.Name = "optFullFileNameMatch";
		this.optFullFileNameMatch.Size = new System.Drawing.Size(113, 18);
		this.optFullFileNameMatch.TabIndex = 18;
		this.optFullFileNameMatch.TabStop = true;
		this.optFullFileNameMatch.Text = "Full file name match";
		this.optFullFileNameMatch.UseVisualStyleBackColor = true;
		this.lblFirstChar.AutoSize = true;
		this.lblFirstChar.Enabled = false;
		this.lblFirstChar.Location = new System.Drawing.Point(88, 52);
		this.lblFirstChar.Name = "lblFirstChar";
		this.lblFirstChar.Size = new System.Drawing.Size(101, 14);
		this.lblFirstChar.TabIndex = 17;
		this.lblFirstChar.Text = "\u200b... first characters";
		this.numDigits.Enabled = false;
		this.numDigits.Location = new System.Drawing.Point(31, 46);
		this.numDigits.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
		this.numDigits.Name = "numDigits";
		this.numDigits.Size = new System.Drawing.Size(51, 22);
		this.numDigits.TabIndex = 16;
		this.numDigits.Value = new decimal(new int[4] { 1, 0, 0, 0 });
		this.grpOptions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.grpOptions.Controls.Add(this.btnRemoveDir);
		this.grpOptions.Controls.Add(this.btnNewDir);
		this.grpOptions.Controls.Add(this.chkRename);
		this.grpOptions.Controls.Add(this.lblTargetDirs);
		this.grpOptions.Controls.Add(this.lstTargetDirs);
		this.grpOptions.Controls.Add(this.chkDelete);
		this.grpOptions.Controls.Add(this.optCopy);
		this.grpOptions.Controls.Add(this.optMove);
		this.grpOptions.Controls.Add(this.optKeep);
		this.grpOptions.Location = new System.Drawing.Point(6, 6);
		this.grpOptions.Name = "grpOptions";
		this.grpOptions.Size = new System.Drawing.Size(593, 252);
		this.grpOptions.TabIndex = 21;
		this.grpOptions.TabStop = false;
		this.grpOptions.Text = "Options";
		this.btnRemoveDir.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.btnRemoveDir.Enabled = false;
		this.btnRemoveDir.Location = new System.Drawing.Point(509, 89);
		this.btnRemoveDir.Name = "btnCopy";
		this.btnRemoveDir.Size = new System.Drawing.Size(80, 23);
		this.btnRemoveDir.TabIndex = 21;
		this.btnRemoveDir.Text = "Remove";
		this.btnRemoveDir.UseVisualStyleBackColor = true;
		this.btnRemoveDir.Click += new System.EventHandler(btnRemoveDir_Click);
		this.btnNewDir.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.btnNewDir.Enabled = false;
		this.btnNewDir.Location = new System.Drawing.Point(423, 89);
		this.btnNewDir.Name = "btnNew";
		this.btnNewDir.Size = new System.Drawing.Size(80, 23);
		this.btnNewDir.TabIndex = 20;
		this.btnNewDir.Text = "New";
		this.btnNewDir.UseVisualStyleBackColor = true;
		this.btnNewDir.Click += new System.EventHandler(btnNewDir_Click);
		this.chkRename.AutoSize = true;
		this.chkRename.Location = new System.Drawing.Point(8, 224);
		this.chkRename.Name = "chkRename";
		this.chkRename.Size = new System.Drawing.Size(138, 18);
		this.chkRename.TabIndex = 19;
		this.chkRename.Text = "Rename as result file";
		this.chkRename.UseVisualStyleBackColor = true;
		this.lblTargetDirs.AutoSize = true;
		this.lblTargetDirs.Location = new System.Drawing.Point(5, 96);
		this.lblTargetDirs.Name = "lblTargetDirs";
		this.lblTargetDirs.Size = new System.Drawing.Size(104, 14);
		this.lblTargetDirs.TabIndex = 18;
		this.lblTargetDirs.Text = "Target directories::";
		this.lstTargetDirs.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.lstTargetDirs.Enabled = false;
		this.lstTargetDirs.FormattingEnabled = true;
		this.lstTargetDirs.ItemHeight = 14;
		this.lstTargetDirs.Location = new System.Drawing.Point(8, 116);
		this.lstTargetDirs.Name = "lstTargetDirs";
		this.lstTargetDirs.Size = new System.Drawing.Size(581, 74);
		this.lstTargetDirs.TabIndex = 17;
		this.lstTargetDirs.KeyDown += new System.Windows.Forms.KeyEventHandler(lstTargetDirs_KeyDown);
		this.chkDelete.AutoSize = true;
		this.chkDelete.Enabled = false;
		this.chkDelete.Location = new System.Drawing.Point(8, 196);
		this.chkDelete.Name = "chkDelete";
		this.chkDelete.Size = new System.Drawing.Size(122, 18);
		this.chkDelete.TabIndex = 16;
		this.chkDelete.Text = "Delete in source";
		this.chkDelete.UseVisualStyleBackColor = true;
		this.optCopy.AutoSize = true;
		this.optCopy.Location = new System.Drawing.Point(8, 71);
		this.optCopy.Name = "optCopy";
		this.optCopy.Size = new System.Drawing.Size(103, 18);
		this.optCopy.TabIndex = 14;
		this.optCopy.Text = "Copy or move";
		this.optCopy.UseVisualStyleBackColor = true;
		this.optCopy.CheckedChanged += new System.EventHandler(optCopyMove_CheckedChanged);
		this.optMove.AutoSize = true;
		this.optMove.Location = new System.Drawing.Point(8, 47);
		this.optMove.Name = "optMove";
		this.optMove.Size = new System.Drawing.Size(61, 18);
		this.optMove.TabIndex = 10;
		this.optMove.Text = "Move";
		this.optMove.UseVisualStyleBackColor = true;
		this.optKeep.AutoSize = true;
		this.optKeep.Checked = true;
		this.optKeep.Location = new System.Drawing.Point(8, 23);
		this.optKeep.Name = "optCopyMove";
		this.optKeep.Size = new System.Drawing.Size(86, 18);
		this.optKeep.TabIndex = 9;
		this.optKeep.TabStop = true;
		this.optKeep.Text = "Copy and move";
		this.optKeep.UseVisualStyleBackColor = true;
		this.lblExtensions.AutoSize = true;
		this.lblExtensions.Location = new System.Drawing.Point(11, 266);
		this.lblExtensions.Name = "lblExtensions";
		this.lblExtensions.Size = new System.Drawing.Size(279, 14);
		this.lblExtensions.TabIndex = 19;
		this.lblExtensions.Text = "Additional files with the extension (seperated by commas):";
		this.txtExtensions.Location = new System.Drawing.Point(11, 291);
		this.txtExtensions.Name = "txtExtensions";
		this.txtExtensions.Size = new System.Drawing.Size(291, 22);
		this.txtExtensions.TabIndex = 20;
		base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 14f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.Controls.Add(this.grpSettings);
		base.Controls.Add(this.grpOptions);
		base.Controls.Add(this.lblExtensions);
		base.Controls.Add(this.txtExtensions);
		this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 162);
		base.Name = "CtrlExtraFileSettings";
		base.Size = new System.Drawing.Size(608, 439);
		this.grpSettings.ResumeLayout(false);
		this.grpSettings.PerformLayout();
		((System.ComponentModel.ISupportInitialize)this.numDigits).EndInit();
		this.grpOptions.ResumeLayout(false);
		this.grpOptions.PerformLayout();
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
