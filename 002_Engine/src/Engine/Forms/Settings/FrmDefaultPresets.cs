/*
 * Edits three default encoder presets through a working copy. The constructor copies the caller's
 * MI2DefaultPresets into _defaultPresetsCopy, and LoadSettings fills the controls from that copy.
 * Each row's button opens the preset picker; the chosen file name goes into the text box's Tag and
 * its display name into Text. Save reads the controls back into the copy, then copies it onto the
 * caller's object, so nothing reaches that object before Save or ApplyChanges.
 */
using Engine.Settings;
using Engine.Utility.Language;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;
using System;

namespace Engine.Forms.Settings
{
	public partial class FrmDefaultPresets : FrmMI2SettingsBase, IFrmMI2SettingsBase, IApplicationSettingsPage
	{
		private MI2DefaultPresets _defaultPresets;

		/// <summary>
		/// The controls are loaded from and saved into this copy, which keeps the caller's object
		/// unchanged while the user edits.
		/// </summary>
		private MI2DefaultPresets _defaultPresetsCopy;

		private IObmenoLanguageProvider _languageProvider;

		private bool _isSettingsChanged;

		public bool IsSettingsChanged => _isSettingsChanged;

		public event EventHandler BeforeSaveSettings;

		public FrmDefaultPresets(MI2DefaultPresets _presets, IObmenoLanguageProvider lang)
		{
			_languageProvider = lang;
			// InitializeComponent must run before LocalizeControls, because the latter writes into
			// the controls it creates.
			InitializeComponent();
			LocalizeControls();
			_defaultPresets = _presets;
			// The copy has to exist before LoadSettings, which reads only from it.
			_defaultPresets.CopyTo(_defaultPresetsCopy = new MI2DefaultPresets());
			// The flag stays false while LoadSettings fills the controls and becomes true once
			// they hold the stored values.
			m_LoadingCompleted = false;
			LoadSettings();
			m_LoadingCompleted = true;
		}

		private void LocalizeControls()
		{
			IObmenoLanguageProvider mtsLanguageProvider = _languageProvider;
			// With no provider, the English texts assigned in InitializeComponent stay in place.
			if (mtsLanguageProvider != null)
			{
				groupBox1.Text = mtsLanguageProvider.GetStatement("FrmDefaultPresets", "Encoder Encoder presets");
				checkBoxEnco1.Text = mtsLanguageProvider.GetStatement("FrmDefaultPresets", "Preset 1:");
				checkBoxEnco2.Text = mtsLanguageProvider.GetStatement("FrmDefaultPresets", "Preset 2:");
				checkBoxEnco3.Text = mtsLanguageProvider.GetStatement("FrmDefaultPresets", "Preset 3:");
			}
		}

		public void Save()
		{
			// The controls are written into the copy first. Copying the copy onto the original
			// before this step would store the old values.
			SaveSettings();
			_defaultPresetsCopy.CopyTo(_defaultPresets);
		}

		public bool ApplyChanges()
		{
			// There is no validation here, so the result is always true.
			Save();
			return true;
		}

		public void Release()
		{
		}

		public void SaveSettings()
		{
			_defaultPresetsCopy.Preset1.Active = checkBoxEnco1.Checked;
			// The file name is kept in Tag, not shown to the user. It is set by LoadSettings or a
			// preset button.
			_defaultPresetsCopy.Preset1.Filename = (string)presetEnco1.Tag;
			_defaultPresetsCopy.Preset1.DisplayName = presetEnco1.Text;
			_defaultPresetsCopy.Preset2.Active = checkBoxEnco2.Checked;
			_defaultPresetsCopy.Preset2.Filename = (string)presetEnco2.Tag;
			_defaultPresetsCopy.Preset2.DisplayName = presetEnco2.Text;
			_defaultPresetsCopy.Preset3.Active = checkBoxEnco3.Checked;
			_defaultPresetsCopy.Preset3.Filename = (string)presetEnco3.Tag;
			_defaultPresetsCopy.Preset3.DisplayName = presetEnco3.Text;
		}

		public void LoadSettings()
		{
			checkBoxEnco1.Checked = _defaultPresetsCopy.Preset1.Active;
			checkBoxEnco2.Checked = _defaultPresetsCopy.Preset2.Active;
			checkBoxEnco3.Checked = _defaultPresetsCopy.Preset3.Active;
			presetEnco1.Tag = _defaultPresetsCopy.Preset1.Filename;
			presetEnco2.Tag = _defaultPresetsCopy.Preset2.Filename;
			presetEnco3.Tag = _defaultPresetsCopy.Preset3.Filename;
			presetEnco1.Text = _defaultPresetsCopy.Preset1.DisplayName;
			presetEnco2.Text = _defaultPresetsCopy.Preset2.DisplayName;
			presetEnco3.Text = _defaultPresetsCopy.Preset3.DisplayName;
		}

		public void CancelChanges()
		{
			// The caller's presets are left untouched, because edits live only in the controls and
			// the copy.
			Release();
		}

		private void OnButtonEnco1_Clicked(object sender, EventArgs e)
		{
			MI2DefaultPresets.PresetItem presetItem = FrmMI2EncoderAddPreset.SelectPreset();
			// A null result leaves the row as it was. The text boxes are disabled in the designer,
			// so this button is the only way to change a preset.
			if (presetItem != null)
			{
				presetEnco1.Tag = presetItem.Filename;
				presetEnco1.Text = presetItem.DisplayName;
			}
		}

		private void OnButtonEnco2_Clicked(object sender, EventArgs e)
		{
			MI2DefaultPresets.PresetItem presetItem = FrmMI2EncoderAddPreset.SelectPreset();
			if (presetItem != null)
			{
				presetEnco2.Tag = presetItem.Filename;
				presetEnco2.Text = presetItem.DisplayName;
			}
		}

		private void OnButtonEnco3_Clicked(object sender, EventArgs e)
		{
			MI2DefaultPresets.PresetItem presetItem = FrmMI2EncoderAddPreset.SelectPreset();
			if (presetItem != null)
			{
				presetEnco3.Tag = presetItem.Filename;
				presetEnco3.Text = presetItem.DisplayName;
			}
		}
	}
}
