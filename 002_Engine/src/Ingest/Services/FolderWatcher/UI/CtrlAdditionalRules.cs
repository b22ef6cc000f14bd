/*
 * Edits a folder watcher's direct-copy rules and its automatic deletion of old source files, using
 * a WinForms control that is bound to two settings objects. The host sets DirectCopySettings first
 * and then AutoDeletionSettings, because the second setter fills every control from both objects.
 * Before saving, CheckSettings checks the direct-copy inputs and reports the first problem in a
 * message box. ApplySettings then writes the control values back into the same two held objects.
 * The CheckedChanged handlers enable or disable the dependent inputs so that they match their
 * checkboxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Engine.Controls;
using Engine.Utility;
using Ingest.Services;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;

namespace Ingest.Services.FolderWatcher.UI
{
	public class CtrlAdditionalRules : MtsUserControl
	{
		private MtsFolderWatcherSettings.WatcherDirectCopyOptions directCopySettings;

		private MtsFolderWatcherSettings.WatcherAutoDeletionOptions autoDeletionSettings;

		private Engine.Utility.Language.IObmenoLanguageProvider langProvider;

		private IUserInterfaceService userInterfaceService;

		private IContainer components = null;

		private MtsGroupBox grpAdditionalRules;

		private MtsButton btnDelTargetDir;

		private MtsButton btnSelectTargetDir;

		private MtsLabel lbTargetDir;

		private ObmenoListBox lstTargetDirectories;

		private ObmenoCheckBox chkDeleteAfterCopy;

		private ObmenoCheckBox chkDirectCopyEnabled;

		private ObmenoCheckBox chkFileName;

		private ObmenoTextBox txtExtensions;

		private ObmenoCheckBox chkFileExtension;

		private ObmenoTextBox txtFilterText;

		private MtsRadioButton rbSelectName;

		private MtsRadioButton rbTextStart;

		private MtsRadioButton rbTextContain;

		private ObmenoCheckBox chkOldSourceDeletion;

		private MtsLabel lbOlderThan;

		private MtsNumericUpDown nudMaxAge;

		private MtsLabel lbCheckFilesAt;

		private MtsGroupBox grpDeletionSettings;

		private MtsNumericUpDown nudCheckHour;

		private MtsLabel lbCheckHour;

		public MtsFolderWatcherSettings.WatcherDirectCopyOptions DirectCopySettings
		{
			set
			{
				directCopySettings = value;
			}
		}

		/// <summary>
		/// Besides storing the object, this setter refreshes the controls from both settings
		/// objects, so it must come after DirectCopySettings has been assigned.
		/// </summary>
		public MtsFolderWatcherSettings.WatcherAutoDeletionOptions AutoDeletionSettings
		{
			set
			{
				autoDeletionSettings = value;
				ApplyControls();
			}
		}

		public CtrlAdditionalRules()
		{
			// The services are resolved before the controls exist; LocalizeControls below is the
			// only place that tolerates a missing language provider.
			langProvider = ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>();
			userInterfaceService = ServiceLocator.GetService<IUserInterfaceService>();
			InitializeComponent();
			LocalizeControls();
		}

		private void LocalizeControls()
		{
			Engine.Utility.Language.IObmenoLanguageProvider obmenoLanguageProvider = langProvider;
			// Without a provider, the designer's default texts stay in place.
			if (obmenoLanguageProvider == null)
			{
				return;
			}
			btnSelectTargetDir.Text = obmenoLanguageProvider.GetStatement("OBMENO_10FOLDERWATCHER.30.2488", "TXT_SELECT_DIR");
			btnDelTargetDir.Text = obmenoLanguageProvider.GetStatement("OBMENO_10FOLDERWATCHER.30.2488", "TXT_DEL_DIR");
			chkDeleteAfterCopy.Text = obmenoLanguageProvider.GetStatement("OBMENO_10FOLDERWATCHER.30.2489", "TXT_DELETE_FILES_COPY");
			lbTargetDir.Text = obmenoLanguageProvider.GetStatement("OBMENO_10FOLDERWATCHER.30.2489", "TXT_TARGET_DIR");
			chkDirectCopyEnabled.Text = obmenoLanguageProvider.GetStatement("OBMENO_10FOLDERWATCHER.30.2489", "TXT_DIRECT_COPY");
			chkFileName.Text = obmenoLanguageProvider.GetStatement("OBMENO_10FOLDERWATCHER.30.2489", "TXT_CHECK_FILENAME");
			chkFileExtension.Text = obmenoLanguageProvider.GetStatement("OBMENO_10FOLDERWATCHER.30.2489", "TXT_CHECK_EXTENSION");
			rbSelectName.Text = obmenoLanguageProvider.GetStatement("OBMENO_10FOLDERWATCHER.30.2489", "TXT_SELECT_NAME");
			rbTextStart.Text = obmenoLanguageProvider.GetStatement("OBMENO_10FOLDERWATCHER.30.2489", "TXT_TEXT_START");
			rbTextContain.Text = obmenoLanguageProvider.GetStatement("OBMENO_10FOLDERWATCHER.30.2489", "TXT_TEXT_CONTAIN");
			chkOldSourceDeletion.Text = obmenoLanguageProvider.GetStatement("OBMENO_10FOLDERWATCHER.30.2489", "TXT_DELETE_OLDER");
			lbOlderThan.Text = obmenoLanguageProvider.GetStatement("OBMENO_10FOLDERWATCHER.30.2489", "TXT_OLDER_THAN");
			lbCheckFilesAt.Text = obmenoLanguageProvider.GetStatement("OBMENO_10FOLDERWATCHER.30.2489", "TXT_AT");
		}

		/// <summary>
		/// When direct copy is off, nothing is checked and true is returned.
		/// </summary>
		public bool CheckSettings()
		{
			if (chkDirectCopyEnabled.Checked)
			{
				// Trimmed text is written back into the boxes, so a later ApplySettings stores the
				// trimmed values.
				txtFilterText.Text = txtFilterText.Text.Trim();
				txtExtensions.Text = txtExtensions.Text.Trim();
				if (!chkFileName.Checked && !chkFileExtension.Checked)
				{
					userInterfaceService.MessageBox.Show(langProvider.GetStatement("OBMENO_20CONFIGURATION.30.2671", "ERROR_NO_RULE"));
					return false;
				}
				if (chkFileName.Checked && string.IsNullOrEmpty(txtFilterText.Text))
				{
					userInterfaceService.MessageBox.Show(langProvider.GetStatement("OBMENO_20CONFIGURATION.30.2671", "ERROR_NO_NAME"));
					return false;
				}
				// For example, " .jpg; png ,tif" becomes "jpg; png ,tif" and then splits into jpg,
				// png and tif; blank input yields null.
				string[] array = SplitExtensions(txtExtensions.Text);
				if (chkFileExtension.Checked && (array == null || array.Length == 0))
				{
					userInterfaceService.MessageBox.Show(langProvider.GetStatement("OBMENO_20CONFIGURATION.30.2671", "ERROR_NO_EXTENSIONS"));
					return false;
				}
				// At least one target directory is required, whatever filters are chosen.
				if (lstTargetDirectories.Items.Count == 0)
				{
					userInterfaceService.MessageBox.Show(langProvider.GetStatement("OBMENO_20CONFIGURATION.30.2671", "ERROR_NO_TARGETDIR"));
					return false;
				}
			}
			return true;
		}

		public void ApplySettings()
		{
			// When direct copy is disabled, only this flag changes and the rest of the direct-copy
			// settings keep their old values.
			directCopySettings.EnableDirectCopy = chkDirectCopyEnabled.Checked;
			if (directCopySettings.EnableDirectCopy)
			{
				directCopySettings.CheckFileName = chkFileName.Checked;
				// The first radio button maps to EndsWith; if none of the three is checked, the
				// else branch stores Contains.
				if (rbSelectName.Checked)
				{
					directCopySettings.NameSearchType = MtsTextSearchType.EndsWith;
				}
				else if (rbTextStart.Checked)
				{
					directCopySettings.NameSearchType = MtsTextSearchType.StartsWith;
				}
				else
				{
					directCopySettings.NameSearchType = MtsTextSearchType.Contains;
				}
				directCopySettings.NameText = txtFilterText.Text;
				directCopySettings.CheckExtension = chkFileExtension.Checked;
				directCopySettings.FileExtensions = SplitExtensions(txtExtensions.Text);
				// Cleared first so that an empty list is stored as null rather than as a
				// zero-length array.
				directCopySettings.TargetDirectories = null;
				if (lstTargetDirectories.Items.Count > 0)
				{
					directCopySettings.TargetDirectories = new string[lstTargetDirectories.Items.Count];
					for (int i = 0; i < lstTargetDirectories.Items.Count; i++)
					{
						directCopySettings.TargetDirectories[i] = (string)lstTargetDirectories.Items[i];
					}
				}
				directCopySettings.DeleteAfterCopy = chkDeleteAfterCopy.Checked;
			}
			// The deletion settings are written whether or not direct copy is enabled.
			autoDeletionSettings.DeleteOldSourceFiles = chkOldSourceDeletion.Checked;
			// The designer limits the age to 1–180 and the hour to 0–23, so these casts from
			// decimal cannot lose data.
			autoDeletionSettings.MaxAgeInDays = (int)nudMaxAge.Value;
			autoDeletionSettings.CheckHour = (int)nudCheckHour.Value;
		}

		private void ApplyControls()
		{
			chkDirectCopyEnabled.Checked = directCopySettings.EnableDirectCopy;
			chkFileName.Checked = directCopySettings.CheckFileName;
			txtFilterText.Text = directCopySettings.NameText;
			// Any other search type leaves the radio buttons as they were, which is "starts with"
			// as the designer initially sets it.
			if (directCopySettings.NameSearchType == MtsTextSearchType.EndsWith)
			{
				rbSelectName.Checked = true;
			}
			else if (directCopySettings.NameSearchType == MtsTextSearchType.StartsWith)
			{
				rbTextStart.Checked = true;
			}
			else if (directCopySettings.NameSearchType == MtsTextSearchType.Contains)
			{
				rbTextContain.Checked = true;
			}
			chkFileExtension.Checked = directCopySettings.CheckExtension;
			// Extensions are joined with ";", a separator that SplitExtensions accepts when the
			// text is read back.
			txtExtensions.Text = ObmenoStringHelper.Merge(directCopySettings.FileExtensions, ";");
			lstTargetDirectories.Items.Clear();
			if (directCopySettings.TargetDirectories != null)
			{
				for (int i = 0; i < directCopySettings.TargetDirectories.Length; i++)
				{
					lstTargetDirectories.Items.Add(directCopySettings.TargetDirectories[i]);
				}
			}
			chkDeleteAfterCopy.Checked = directCopySettings.DeleteAfterCopy;
			chkOldSourceDeletion.Checked = autoDeletionSettings.DeleteOldSourceFiles;
			// NumericUpDown.Value throws ArgumentOutOfRangeException outside its range, so a
			// stored age below 1 or above 180, or an hour above 23, fails here.
			nudMaxAge.Value = autoDeletionSettings.MaxAgeInDays;
			nudCheckHour.Value = autoDeletionSettings.CheckHour;
		}

		/// <summary>
		/// Returns null for blank text, so callers must treat null as "no extensions"; extText
		/// itself must not be null, since Trim is called on it.
		/// </summary>
		private string[] SplitExtensions(string extText)
		{
			string[] separator = null;
			extText = extText.Trim().Replace(".", string.Empty);
			if (!string.IsNullOrEmpty(extText))
			{
				separator = extText.Split(new char[3] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries);
				return separator;
			}
			return null;
		}

		private void BtnSelectDir_Click(object sender, EventArgs e)
		{
			// A null result means the dialog was cancelled.
			string text = DialogHelper.SelectFolderWithInput(null, null, FindForm());
			if (text == null)
			{
				return;
			}
			// A folder is added only if it isn't already listed, comparing case-insensitively; for
			// example, "D:\Out" is ignored when "d:\out" is present.
			foreach (string item in lstTargetDirectories.Items)
			{
				if (string.Compare(item, text, ignoreCase: true) == 0)
				{
					return;
				}
			}
			lstTargetDirectories.Items.Add(text);
		}

		private void btnDelTargetDir_Click(object sender, EventArgs e)
		{
			if (lstTargetDirectories.SelectedItems.Count <= 0)
			{
				return;
			}
			// Each removal shrinks SelectedItems, so index 0 is removed repeatedly until no
			// selection remains.
			while (lstTargetDirectories.SelectedItems.Count > 0)
			{
				lstTargetDirectories.Items.Remove(lstTargetDirectories.SelectedItems[0]);
			}
		}

		private void lstTargetDirectories_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Delete)
			{
				// The Delete key reuses the button's logic, which ignores its sender and event
				// arguments.
				btnDelTargetDir_Click(null, null);
			}
		}

		private void chkDirectCopyEnabled_CheckedChanged(object sender, EventArgs e)
		{
			// The group starts disabled in the designer; because CheckedChanged fires only on an
			// actual change, loading a false value leaves it disabled.
			grpAdditionalRules.Enabled = chkDirectCopyEnabled.Checked;
		}

		private void chkFileName_CheckedChanged(object sender, EventArgs e)
		{
			ObmenoTextBox obmenoTextBox = txtFilterText;
			MtsRadioButton radioButton = rbSelectName;
			bool enabled;
			// A chained assignment gives both radio buttons the checkbox state, and the next two
			// lines copy it to the first radio button and the filter box.
			bool enabledState = (rbTextStart.Enabled = (rbTextContain.Enabled = chkFileName.Checked));
			enabled = enabledState;
			radioButton.Enabled = enabled;
			obmenoTextBox.Enabled = enabled;
		}

		private void chkFileExtension_CheckedChanged(object sender, EventArgs e)
		{
			txtExtensions.Enabled = chkFileExtension.Checked;
		}

		private void chkOldSourceDeletion_CheckedChanged(object sender, EventArgs e)
		{
			// The age and hour inputs are usable only while old-file deletion is checked.
			grpDeletionSettings.Enabled = chkOldSourceDeletion.Checked;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the control tree; the filter inputs and both groups start disabled and are
		/// enabled only through the CheckedChanged handlers.
		/// </summary>
		private void InitializeComponent()
		{
			grpAdditionalRules = new MtsGroupBox();
			rbTextContain = new MtsRadioButton();
			rbSelectName = new MtsRadioButton();
			rbTextStart = new MtsRadioButton();
			txtExtensions = new ObmenoTextBox();
			chkFileExtension = new ObmenoCheckBox();
			txtFilterText = new ObmenoTextBox();
			chkFileName = new ObmenoCheckBox();
			btnDelTargetDir = new MtsButton();
			btnSelectTargetDir = new MtsButton();
			lbTargetDir = new MtsLabel();
			lstTargetDirectories = new ObmenoListBox();
			chkDeleteAfterCopy = new ObmenoCheckBox();
			chkDirectCopyEnabled = new ObmenoCheckBox();
			chkOldSourceDeletion = new ObmenoCheckBox();
			lbOlderThan = new MtsLabel();
			nudMaxAge = new MtsNumericUpDown();
			lbCheckFilesAt = new MtsLabel();
			grpDeletionSettings = new MtsGroupBox();
			nudCheckHour = new MtsNumericUpDown();
			lbCheckHour = new MtsLabel();
			grpAdditionalRules.SuspendLayout();
			((ISupportInitialize)nudMaxAge).BeginInit();
			grpDeletionSettings.SuspendLayout();
			((ISupportInitialize)nudCheckHour).BeginInit();
			SuspendLayout();
			grpAdditionalRules.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			grpAdditionalRules.Controls.Add(rbTextContain);
			grpAdditionalRules.Controls.Add(rbSelectName);
			grpAdditionalRules.Controls.Add(rbTextStart);
			grpAdditionalRules.Controls.Add(txtExtensions);
			grpAdditionalRules.Controls.Add(chkFileExtension);
			grpAdditionalRules.Controls.Add(txtFilterText);
			grpAdditionalRules.Controls.Add(chkFileName);
			grpAdditionalRules.Controls.Add(btnDelTargetDir);
			grpAdditionalRules.Controls.Add(btnSelectTargetDir);
			grpAdditionalRules.Controls.Add(lbTargetDir);
			grpAdditionalRules.Controls.Add(lstTargetDirectories);
			grpAdditionalRules.Controls.Add(chkDeleteAfterCopy);
			grpAdditionalRules.Enabled = false;
			grpAdditionalRules.Location = new Point(6, 6);
			grpAdditionalRules.Name = "grpAdditionalRules";
			grpAdditionalRules.Size = new Size(593, 313);
			grpAdditionalRules.TabIndex = 22;
			grpAdditionalRules.TabStop = false;
			rbTextContain.AutoSize = true;
			rbTextContain.Enabled = false;
			rbTextContain.Location = new Point(305, 49);
			rbTextContain.Name = "rbTextContain";
			rbTextContain.Size = new Size(79, 18);
			rbTextContain.TabIndex = 28;
			rbTextContain.Text = "Contains";
			rbTextContain.UseVisualStyleBackColor = true;
			rbSelectName.AutoSize = true;
			rbSelectName.Enabled = false;
			rbSelectName.Location = new Point(26, 49);
			rbSelectName.Name = "rbSelectName";
			rbSelectName.Size = new Size(85, 18);
			rbSelectName.TabIndex = 27;
			rbSelectName.Text = "Exact name";
			rbSelectName.UseVisualStyleBackColor = true;
			rbTextStart.AutoSize = true;
			rbTextStart.Checked = true;
			rbTextStart.Enabled = false;
			rbTextStart.Location = new Point(178, 49);
			rbTextStart.Name = "rbTextStart";
			rbTextStart.Size = new Size(71, 18);
			rbTextStart.TabIndex = 26;
			rbTextStart.TabStop = true;
			rbTextStart.Text = "Starts with";
			rbTextStart.UseVisualStyleBackColor = true;
			txtExtensions.Enabled = false;
			txtExtensions.Location = new Point(26, 137);
			txtExtensions.Name = "txtExtensions";
			txtExtensions.Size = new Size(350, 22);
			txtExtensions.TabIndex = 25;
			chkFileExtension.AutoSize = true;
			chkFileExtension.Location = new Point(8, 113);
			chkFileExtension.Name = "chkFileExtension";
			chkFileExtension.Size = new Size(241, 18);
			chkFileExtension.TabIndex = 24;
			chkFileExtension.Text = "Check file extension";
			chkFileExtension.UseVisualStyleBackColor = true;
			chkFileExtension.CheckedChanged += chkFileExtension_CheckedChanged;
			txtFilterText.Enabled = false;
			txtFilterText.Location = new Point(26, 73);
			txtFilterText.Name = "txtFilterText";
			txtFilterText.Size = new Size(350, 22);
			txtFilterText.TabIndex = 23;
			chkFileName.AutoSize = true;
			chkFileName.Location = new Point(8, 25);
			chkFileName.Name = "chkFileName";
			chkFileName.Size = new Size(77, 18);
			chkFileName.TabIndex = 22;
			chkFileName.Text = "File name";
			chkFileName.UseVisualStyleBackColor = true;
			chkFileName.CheckedChanged += chkFileName_CheckedChanged;
			btnDelTargetDir.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnDelTargetDir.Location = new Point(509, 179);
			btnDelTargetDir.Name = "btnDelTargetDir";
			btnDelTargetDir.Size = new Size(80, 23);
			btnDelTargetDir.TabIndex = 21;
			btnDelTargetDir.Text = "TXT_DEL_DIR";
			btnDelTargetDir.UseVisualStyleBackColor = true;
			btnDelTargetDir.Click += btnDelTargetDir_Click;
			btnSelectTargetDir.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			btnSelectTargetDir.Location = new Point(423, 179);
			btnSelectTargetDir.Name = "btnSelectTargetDir";
			btnSelectTargetDir.Size = new Size(80, 23);
			btnSelectTargetDir.TabIndex = 20;
			btnSelectTargetDir.Text = "TXT_SELECT_DIR";
			btnSelectTargetDir.UseVisualStyleBackColor = true;
			btnSelectTargetDir.Click += BtnSelectDir_Click;
			lbTargetDir.AutoSize = true;
			lbTargetDir.Location = new Point(5, 186);
			lbTargetDir.Name = "lbTargetDir";
			lbTargetDir.Size = new Size(104, 14);
			lbTargetDir.TabIndex = 18;
			lbTargetDir.Text = "Target directories";
			lstTargetDirectories.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			lstTargetDirectories.FormattingEnabled = true;
			lstTargetDirectories.ItemHeight = 14;
			lstTargetDirectories.Location = new Point(8, 206);
			lstTargetDirectories.Name = "lstTargetDirectories";
			lstTargetDirectories.Size = new Size(581, 74);
			lstTargetDirectories.TabIndex = 17;
			lstTargetDirectories.KeyDown += lstTargetDirectories_KeyDown;
			chkDeleteAfterCopy.AutoSize = true;
			chkDeleteAfterCopy.Location = new Point(8, 286);
			chkDeleteAfterCopy.Name = "chkDeleteAfterCopy";
			chkDeleteAfterCopy.Size = new Size(122, 18);
			chkDeleteAfterCopy.TabIndex = 16;
			chkDeleteAfterCopy.Text = "Delete after copy";
			chkDeleteAfterCopy.UseVisualStyleBackColor = true;
			chkDirectCopyEnabled.AutoSize = true;
			chkDirectCopyEnabled.Location = new Point(14, 6);
			chkDirectCopyEnabled.Name = "chkDirectCopyEnabled";
			chkDirectCopyEnabled.Size = new Size(120, 18);
			chkDirectCopyEnabled.TabIndex = 22;
			chkDirectCopyEnabled.Text = "Direct copy";
			chkDirectCopyEnabled.UseVisualStyleBackColor = true;
			chkDirectCopyEnabled.CheckedChanged += chkDirectCopyEnabled_CheckedChanged;
			chkOldSourceDeletion.AutoSize = true;
			chkOldSourceDeletion.Location = new Point(14, 331);
			chkOldSourceDeletion.Name = "chkOldSourceDeletion";
			chkOldSourceDeletion.Size = new Size(242, 18);
			chkOldSourceDeletion.TabIndex = 23;
			chkOldSourceDeletion.Text = "Delete old source files";
			chkOldSourceDeletion.UseVisualStyleBackColor = true;
			chkOldSourceDeletion.CheckedChanged += chkOldSourceDeletion_CheckedChanged;
			lbOlderThan.AutoSize = true;
			lbOlderThan.Location = new Point(24, 32);
			lbOlderThan.Name = "lbOlderThan";
			lbOlderThan.Size = new Size(65, 14);
			lbOlderThan.TabIndex = 26;
			lbOlderThan.Text = "Older than";
			nudMaxAge.Location = new Point(114, 26);
			nudMaxAge.Maximum = new decimal(new int[4] { 180, 0, 0, 0 });
			nudMaxAge.Minimum = new decimal(new int[4] { 1, 0, 0, 0 });
			nudMaxAge.Name = "nudMaxAge";
			nudMaxAge.Size = new Size(61, 22);
			nudMaxAge.TabIndex = 25;
			nudMaxAge.Value = new decimal(new int[4] { 7, 0, 0, 0 });
			lbCheckFilesAt.AutoSize = true;
			lbCheckFilesAt.Location = new Point(181, 29);
			lbCheckFilesAt.Name = "lbCheckFilesAt";
			lbCheckFilesAt.Size = new Size(31, 14);
			lbCheckFilesAt.TabIndex = 24;
			lbCheckFilesAt.Text = "days";
			grpDeletionSettings.Controls.Add(nudCheckHour);
			grpDeletionSettings.Controls.Add(lbCheckHour);
			grpDeletionSettings.Controls.Add(lbOlderThan);
			grpDeletionSettings.Controls.Add(lbCheckFilesAt);
			grpDeletionSettings.Controls.Add(nudMaxAge);
			grpDeletionSettings.Enabled = false;
			grpDeletionSettings.Location = new Point(6, 332);
			grpDeletionSettings.Name = "grpDeletionSettings";
			grpDeletionSettings.Size = new Size(593, 91);
			grpDeletionSettings.TabIndex = 27;
			grpDeletionSettings.TabStop = false;
			nudCheckHour.Location = new Point(114, 54);
			nudCheckHour.Maximum = new decimal(new int[4] { 23, 0, 0, 0 });
			nudCheckHour.Name = "nudCheckHour";
			nudCheckHour.Size = new Size(61, 22);
			nudCheckHour.TabIndex = 28;
			lbCheckHour.AutoSize = true;
			lbCheckHour.Location = new Point(24, 60);
			lbCheckHour.Name = "lbCheckHour";
			lbCheckHour.Size = new Size(33, 14);
			lbCheckHour.TabIndex = 27;
			lbCheckHour.Text = "Hour";
			AutoScaleDimensions = new SizeF(7f, 14f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(chkOldSourceDeletion);
			Controls.Add(grpDeletionSettings);
			Controls.Add(chkDirectCopyEnabled);
			Controls.Add(grpAdditionalRules);
			Font = new Font("Tahoma", 9f, FontStyle.Regular, GraphicsUnit.Point, 162);
			Name = "CtrlAdditionalRules";
			Size = new Size(608, 435);
			grpAdditionalRules.ResumeLayout(false);
			grpAdditionalRules.PerformLayout();
			((ISupportInitialize)nudMaxAge).EndInit();
			grpDeletionSettings.ResumeLayout(false);
			grpDeletionSettings.PerformLayout();
			((ISupportInitialize)nudCheckHour).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
