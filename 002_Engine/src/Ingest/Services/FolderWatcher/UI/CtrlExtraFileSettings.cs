/*
 * Edits one folder watcher's extra-file options in a user control. Assigning Settings copies the
 * options object into the radio buttons, target-directory list, checkboxes, extension text and
 * match controls; ApplySettings later writes the edited values back into that same object, so
 * Settings must be assigned before ApplySettings runs. CheckSettings is the validation step meant
 * to precede ApplySettings. The CheckedChanged handlers keep dependent controls enabled only when
 * their option is chosen.
 */
using System;
using System.Windows.Forms;
using Engine.Controls;
using Engine.Utility;
using Engine.Utility.Language;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;

namespace Ingest.Services.FolderWatcher.UI;

public partial class CtrlExtraFileSettings : MtsUserControl
{
	/// <summary>
	/// Options object being edited; it is written in place rather than copied.
	/// </summary>
	private MtsFolderWatcherSettings.WatcherExtraFileOptions _settings;

	private IObmenoLanguageProvider _languageProvider;

	private IUserInterfaceService _uiService;

	public MtsFolderWatcherSettings.WatcherExtraFileOptions Settings
	{
		set
		{
			_settings = value;
			UpdateSettings();
		}
	}

	/// <summary>
	/// The looked-up services may be null; UpdateUI tolerates a null language provider, but
	/// CheckSettings uses both services without a check.
	/// </summary>
	public CtrlExtraFileSettings()
	{
		InitializeComponent();
		_languageProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();
		_uiService = ServiceLocator.GetService<IUserInterfaceService>();
		UpdateUI();
	}

	private void UpdateUI()
	{
		IObmenoLanguageProvider languageProvider = _languageProvider;
		if (languageProvider != null)
		{
			grpOptions.Text = languageProvider.GetStatement("Control_ExtraFiles", "Field.Options");
			optKeep.Text = languageProvider.GetStatement("Control_ExtraFiles", "Field.Keep");
			optMove.Text = languageProvider.GetStatement("Control_ExtraFiles", "Move");
			optCopy.Text = languageProvider.GetStatement("Control_ExtraFiles", "Field.Copy");
			btnRemoveDir.Text = languageProvider.GetStatement("Control_ExtraFiles", "Remove");
			btnNewDir.Text = languageProvider.GetStatement("Control_ExtraFiles", "New");
			chkDelete.Text = languageProvider.GetStatement("Control_ExtraFiles", "Field.DeleteInSource");
			chkRename.Text = languageProvider.GetStatement("Control_ExtraFiles", "Field.RenameResult");
			lblTargetDirs.Text = languageProvider.GetStatement("Control_ExtraFiles", "Field.TargetDirs");
			lblExtensions.Text = languageProvider.GetStatement("Control_ExtraFiles", "Field.Extensions");
			grpSettings.Text = languageProvider.GetStatement("Control_ExtraFiles", "Match settings");
			optFullFileNameMatch.Text = languageProvider.GetStatement("Control_ExtraFiles", "Field.MatchFullFileName");
			lblFirstChar.Text = languageProvider.GetStatement("Control_ExtraFiles", "Field.FirstChars");
		}
	}

	/// <summary>
	/// Rejects Copy with no target directory, and extension text that parses to nothing, for
	/// example "" (null) or ",," (empty array).
	/// </summary>
	public bool CheckSettings()
	{
		if (optCopy.Checked && lstTargetDirs.Items.Count == 0)
		{
			_uiService.MessageBox.Show(_languageProvider.GetStatement("Messages", "Message.NoTargetDir"));
			return false;
		}
		string[] array = ParseExtensions(txtExtensions.Text);
		if (array == null || array.Length == 0)
		{
			_uiService.MessageBox.Show(_languageProvider.GetStatement("Messages", "Message.NoSoundFileExtension"));
			return false;
		}
		return true;
	}

	/// <summary>
	/// If no radio button is checked, AdditionalFileAction keeps its previous value.
	/// </summary>
	public void ApplySettings()
	{
		if (optKeep.Checked)
		{
			_settings.AdditionalFileAction = MI2SourceFileAction.Nothing;
		}
		else if (optMove.Checked)
		{
			_settings.AdditionalFileAction = MI2SourceFileAction.Delete;
		}
		else if (optCopy.Checked)
		{
			_settings.AdditionalFileAction = MI2SourceFileAction.Copy;
		}
		// An empty list is stored as null, not as an empty array.
		_settings.TargetDirectories = null;
		if (lstTargetDirs.Items.Count > 0)
		{
			_settings.TargetDirectories = new string[lstTargetDirs.Items.Count];
			for (int i = 0; i < lstTargetDirs.Items.Count; i++)
			{
				_settings.TargetDirectories[i] = (string)lstTargetDirs.Items[i];
			}
		}
		_settings.DeleteAfterCopy = chkDelete.Checked;
		_settings.RenameAsResultFile = chkRename.Checked;
		_settings.FileExtensions = ParseExtensions(txtExtensions.Text);
		_settings.MatchWholeFileName = optFullFileNameMatch.Checked;
		_settings.MatchCharCount = (int)numDigits.Value;
	}

	/// <summary>
	/// Setting a radio button's Checked raises the CheckedChanged handlers, so loading the values
	/// also sets which controls are enabled.
	/// </summary>
	private void UpdateSettings()
	{
		switch (_settings.AdditionalFileAction)
		{
		case MI2SourceFileAction.Nothing:
			optKeep.Checked = true;
			break;
		case MI2SourceFileAction.Delete:
			optMove.Checked = true;
			break;
		case MI2SourceFileAction.Copy:
			optCopy.Checked = true;
			break;
		}
		lstTargetDirs.Items.Clear();
		if (_settings.TargetDirectories != null)
		{
			for (int i = 0; i < _settings.TargetDirectories.Length; i++)
			{
				lstTargetDirs.Items.Add(_settings.TargetDirectories[i]);
			}
		}
		chkDelete.Checked = _settings.DeleteAfterCopy;
		chkRename.Checked = _settings.RenameAsResultFile;
		txtExtensions.Text = ObmenoStringHelper.Merge(_settings.FileExtensions, ",");
		if (_settings.MatchWholeFileName)
		{
			optFullFileNameMatch.Checked = true;
		}
		else
		{
			optFileNameMatch.Checked = true;
		}
		// NumericUpDown throws if MatchCharCount is outside its range; the designer sets Minimum
		// to 1 and leaves Maximum at its default.
		numDigits.Value = _settings.MatchCharCount;
	}

	/// <summary>
	/// Trims, removes spaces and asterisks, then splits on commas dropping empty parts: " *.wav,
	/// *.mp3 ," becomes [".wav", ".mp3"].
	/// </summary>
	private string[] ParseExtensions(string text)
	{
		string[] result = null;
		text = text.Trim().Replace(" ", "").Replace("*", "");
		if (!string.IsNullOrEmpty(text))
		{
			result = text.Split(new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries);
		}
		else
		{
			result = null;
		}
		return result;
	}

	private void btnNewDir_Click(object sender, EventArgs e)
	{
		// A null result means the dialog was cancelled.
		string targetDirectory = DialogHelper.SelectFolderWithInput(null, null, FindForm());
		if (targetDirectory == null)
		{
			return;
		}
		// Duplicates are skipped without regard to case, so "C:\Out" is not added when "c:\out" is
		// already listed.
		foreach (string item in lstTargetDirs.Items)
		{
			if (string.Compare(item, targetDirectory, ignoreCase: true) == 0)
			{
				return;
			}
		}
		lstTargetDirs.Items.Add(targetDirectory);
	}

	private void btnRemoveDir_Click(object sender, EventArgs e)
	{
		if (lstTargetDirs.SelectedItems.Count <= 0)
		{
			return;
		}
		// Removing an item shrinks SelectedItems, so the loop keeps taking the first selected item
		// until none remain.
		while (lstTargetDirs.SelectedItems.Count > 0)
		{
			lstTargetDirs.Items.Remove(lstTargetDirs.SelectedItems[0]);
		}
	}

	/// <summary>
	/// Wired to optCopy, but it also runs when optCopy loses its check; target directories, Delete
	/// in source and both buttons are enabled only for Copy.
	/// </summary>
	private void optCopyMove_CheckedChanged(object sender, EventArgs e)
	{
		Control control = lstTargetDirs;
		bool flag3 = (btnRemoveDir.Enabled = (chkDelete.Enabled = optCopy.Checked));
		control.Enabled = flag3;
		btnNewDir.Enabled = optCopy.Checked;
	}

	/// <summary>
	/// The character count only applies to prefix matching.
	/// </summary>
	private void optFileNameMatch_CheckedChanged(object sender, EventArgs e)
	{
		numDigits.Enabled = (lblFirstChar.Enabled = optFileNameMatch.Checked);
	}

	private void lstTargetDirs_KeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyData == Keys.Delete)
		{
			// The remove handler ignores its arguments, so nulls are passed.
			btnRemoveDir_Click(null, null);
		}
	}
}
