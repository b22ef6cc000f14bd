/*
 * A tabbed settings page for the capture and encode card options (Decklink, AJA, Osprey, Bluefish,
 * Magewell, Dante and common timecode or sync options). The constructor copies the caller's
 * settings object into a private working copy, fills the timecode combo, and then loads every
 * control from the working copy and from MIRegistrySettings. SaveSettings reads the controls back.
 * The reinit, sync and delay values go into the working copy, which Save then copies onto the
 * caller's object. The other values are written straight through MIRegistrySettings setters, so
 * they are stored as soon as SaveSettings runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Engine.Utility.Language;
using Elnenor.Forms.Controls;
using Engine.Settings;
using Engine.Tools;
using Ingest.Services.UI;

namespace Engine.Forms.Settings
{
    public class FrmEncodeCardSettings : FrmMI2SettingsBase, IFrmMI2SettingsBase, IApplicationSettingsPage
    {
        /// <summary>
        /// The caller's object. It is written only in Save, through Settings.CopyTo.
        /// </summary>
        MtsEncodeCardSettings OriginalSettings;
        /// <summary>
        /// The working copy that the controls are saved into, so the caller's object stays
        /// unchanged until Save.
        /// </summary>
        MtsEncodeCardSettings Settings;
        IObmenoLanguageProvider Language;
        bool settingsChanged = false;
        public bool IsSettingsChanged { get { return settingsChanged; } }

        public event EventHandler BeforeSaveSettings;

        private IContainer components;
        private ObmenoCheckBox chkReinitDecklink;
        private MtsLabel lblReinitDecklinkNote;
        private ObmenoCheckBox chkReinitOsprey;
        private ObmenoCheckBox chkReinitDRC;
        private MtsLabel lblDecklinkSourceMode;
        private MtsComboBox cmbDecklinkSourceMode;
        private MtsComboBox cmbDecklinkOutputMode;
        private MtsLabel lblDecklinkOutputMode;
        private MtsComboBox cmbTCSourceType;
        private MtsLabel lblTCSourceType;
        private ObmenoCheckBox chkSyncEncoderActions;
        private MtsLabel lblSyncEncoderActionsDelay;
        private MtsLabel lblSec;
        private MtsNumericUpDown numSyncEncoderActionsDelay;
        private ObmenoCheckBox chkAJAUse4K;
        private TabControl tabControl;
        private TabPage tabCommon;
        private TabPage tabDecklink;
        private TabPage tabAJA;
        private TabPage tabOsprey;
        private MtsLabel lblReinitOspreyNote;
        private ObmenoCheckBox chkShowDecklinkMirror;
        private TabPage tabBluefish;
        private ObmenoCheckBox chkBluefishUse4K;
        private TabPage tabMagewell;
        private MtsLabel lblMagewellSourceMode;
        private MtsComboBox cmbMagewellSourceMode;
        private ObmenoCheckBox chkUseDecklinkExternalAudio;
        private TabPage tabDante;
        private MtsLabel lblDanteBitsPerSample;
        private MtsComboBox cmbDanteBitsPerSample;
        private MtsLabel lblDanteSampleRate;
        private MtsComboBox cmbDanteSampleRate;

        /// <summary>
        /// The order matters here. LoadItemsInCombo must bind the timecode combo before
        /// LoadSettings selects a value in it. m_LoadingCompleted comes from the base class and
        /// stays false for the whole load.
        /// </summary>
        public FrmEncodeCardSettings(MtsEncodeCardSettings sett, IObmenoLanguageProvider lang)
        {
            InitializeComponent();
            this.Language = lang;

            Localize();

            OriginalSettings = sett;
            Settings = new MtsEncodeCardSettings();
            // Copies the caller's values into the fresh working copy.
            OriginalSettings.CopyTo(Settings);

            m_LoadingCompleted = false;
            LoadItemsInCombo();
            LoadSettings();

            m_LoadingCompleted = true;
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
        /// Returns early when there is no language provider, which leaves the designer's default
        /// texts in place.
        /// </summary>
        void Localize()
        {
            var lang = Language;
            if (lang == null)
                return;

            chkReinitDecklink.Text = lang.GetStatement("IngestSettings", "ReinitDecklink");
            chkReinitOsprey.Text = lang.GetStatement("IngestSettings", "ReinitOsprey");
            chkReinitDRC.Text = lang.GetStatement("IngestSettings", "ReinitDRC");
            // Both note labels, on the Decklink and Osprey tabs, share one localized statement.
            lblReinitDecklinkNote.Text = lblReinitOspreyNote.Text = lang.GetStatement("IngestSettings", "ReinitDecklinkNote");
            lblDecklinkSourceMode.Text = lang.GetStatement("IngestSettings", "DecklinkSourceMode");
            lblDecklinkOutputMode.Text = lang.GetStatement("IngestSettings", "DecklinkOutputMode");
            chkShowDecklinkMirror.Text = lang.GetStatement("IngestSettings", "ShowDecklinkMirrorOption");
            chkUseDecklinkExternalAudio.Text = lang.GetStatement("IngestSettings", "UseDecklinkExternalAudioMode");
            lblTCSourceType.Text = lang.GetStatement("IngestSettings", "TCSourceType");
            chkSyncEncoderActions.Text = lang.GetStatement("IngestSettings", "SyncEncoderActionSetting");
            lblSyncEncoderActionsDelay.Text = lang.GetStatement("IngestSettings", "SyncEncoderActionSetting2");
            lblSec.Text = lang.GetStatement("Common", "Sec");
            chkAJAUse4K.Text = lang.GetStatement("IngestSettings", "AJAUse4K");
            chkBluefishUse4K.Text = lang.GetStatement("IngestSettings", "BluefishUse4K");
            lblMagewellSourceMode.Text = lang.GetStatement("IngestSettings", "MagewellSourceMode");
            lblDanteBitsPerSample.Text = lang.GetStatement("IngestSettings", "DanteBitsPerSample");
            lblDanteSampleRate.Text = lang.GetStatement("IngestSettings", "DanteSampleRate");
        }

        /// <summary>
        /// Each pair keeps the key, such as "LTC", as the combo's SelectedValue and shows the
        /// localized text. LoadSettings and SaveSettings exchange the key with MIRegistrySettings.
        /// Index 0 (LTC) is the starting selection. With no language provider the combo stays
        /// unbound.
        /// </summary>
        void LoadItemsInCombo()
        {
            var lang = Language;
            if (lang == null)
                return;

            var coll = new List<KeyValuePair<string, string>>();
            coll.Add(new KeyValuePair<string, string>("LTC", lang.GetStatement("IngestSettings", "TCSourceTypeLTC")));
            coll.Add(new KeyValuePair<string, string>("VITC", lang.GetStatement("IngestSettings", "TCSourceTypeVITC")));
            coll.Add(new KeyValuePair<string, string>("EmbeddedSDISMPTE293M", lang.GetStatement("IngestSettings", "EmbeddedSDISMPTE293M")));
            
            cmbTCSourceType.ValueMember = "Key";
            cmbTCSourceType.DisplayMember = "Value";
            cmbTCSourceType.DataSource = coll;
            cmbTCSourceType.SelectedIndex = 0;
        }

        /// <summary>
        /// SaveSettings must run first, so that CopyTo passes on the values just read from the
        /// controls.
        /// </summary>
        public void Save()
        {
            SaveSettings();
            Settings.CopyTo(OriginalSettings);
        }

        /// <summary>
        /// Returns true on every call; any failure would surface as an exception from Save.
        /// </summary>
        public bool ApplyChanges()
        {
            Save();
            return true;
        }

        public void Release()
        {
        }

        /// <summary>
        /// Only the first five values land in Settings; everything after them is written directly
        /// through MIRegistrySettings.
        /// </summary>
        public void SaveSettings()
        {
            Settings.ReinitDecklinkOnRun = chkReinitDecklink.Checked;
            Settings.ReinitOspreyOnRun = chkReinitOsprey.Checked;
            Settings.ReinitDRCOnRun = chkReinitDRC.Checked;
            Settings.SyncEncoderActions = chkSyncEncoderActions.Checked;
            // The NumericUpDown's decimal is truncated to an int; the designer limits it to
            // 100..10000.
            Settings.SyncEncoderActionsDelay = (int)numSyncEncoderActionsDelay.Value;

            // Index 0 ("Native") maps to LowLevel, and any other index maps to DirectShow.
            MIRegistrySettings.SetDecklinkSourceMode(cmbDecklinkSourceMode.SelectedIndex == 0 ? FeatureImplementationMode.LowLevel : FeatureImplementationMode.DirectShow);
            // The combo index is cast straight to the enum, so the item order must match the
            // enum's underlying values. Index 1 ("Alternative") becomes
            // (FeatureImplementationMode)1.
            MIRegistrySettings.SetDecklinkOutputMode((FeatureImplementationMode)cmbDecklinkOutputMode.SelectedIndex);
            MIRegistrySettings.SetDecklinkShowMirrorOption(chkShowDecklinkMirror.Checked);
            MIRegistrySettings.SetDecklinkUseExternalAudioOption(chkUseDecklinkExternalAudio.Checked);
            MIRegistrySettings.SetTCSourceType((string)cmbTCSourceType.SelectedValue);
            MIRegistrySettings.SetAJAUse4K(chkAJAUse4K.Checked);
            MIRegistrySettings.SetBluefishUse4K(chkBluefishUse4K.Checked);
            MIRegistrySettings.SetMagewellSourceMode((FeatureImplementationMode)cmbMagewellSourceMode.SelectedIndex);

            // The selected item text is parsed back into a number, so "24" is stored as 24. This
            // needs an item to be selected in each Dante combo.
            MIRegistrySettings.SetASIODanteBPS(int.Parse(cmbDanteBitsPerSample.SelectedItem.ToString()));
            MIRegistrySettings.SetASIODanteSampleRate(int.Parse(cmbDanteSampleRate.SelectedItem.ToString()));
        }

        /// <summary>
        /// The reverse of SaveSettings, reading each value from the same source it is saved to.
        /// </summary>
        public void LoadSettings()
        {
            chkReinitDecklink.Checked = Settings.ReinitDecklinkOnRun;
            chkReinitOsprey.Checked = Settings.ReinitOspreyOnRun;
            chkReinitDRC.Checked = Settings.ReinitDRCOnRun;
            var mode = MIRegistrySettings.GetDecklinkSourceMode();
            // Any mode other than LowLevel shows as index 1.
            cmbDecklinkSourceMode.SelectedIndex = mode == FeatureImplementationMode.LowLevel ? 0 : 1;
            cmbDecklinkOutputMode.SelectedIndex = (int)MIRegistrySettings.GetDecklinkOutputMode();
            var csource = MIRegistrySettings.GetDecklinkHDMISourceColorspace();
            chkShowDecklinkMirror.Checked = MIRegistrySettings.GetDecklinkShowMirrorOption();
            chkUseDecklinkExternalAudio.Checked = MIRegistrySettings.GetDecklinkUseExternalAudioOption();
            // Any exception from selecting the stored timecode key is swallowed, and the combo
            // keeps its earlier selection.
            try
            {
                cmbTCSourceType.SelectedValue = MIRegistrySettings.GetTCSourceType();
            }
            catch { }
            // When this turns the checkbox on, CheckedChanged fires and enables the delay
            // controls.
            chkSyncEncoderActions.Checked = Settings.SyncEncoderActions;
            // NumericUpDown throws ArgumentOutOfRangeException for a value outside 100..10000.
            numSyncEncoderActionsDelay.Value = Settings.SyncEncoderActionsDelay;
            chkAJAUse4K.Checked = MIRegistrySettings.GetAJAUse4K();
            chkBluefishUse4K.Checked = MIRegistrySettings.GetBluefishUse4K();
            cmbMagewellSourceMode.SelectedIndex = (int)MIRegistrySettings.GetMagewellSourceMode();

            // The stored numbers are turned into strings to match the string items; for example,
            // 48000 selects "48000".
            cmbDanteBitsPerSample.SelectedItem = MIRegistrySettings.GetSIODanteBPS().ToString();
            cmbDanteSampleRate.SelectedItem = MIRegistrySettings.GetSIODanteSampleRate().ToString();
        }

        /// <summary>
        /// Control values reach Settings and MIRegistrySettings only in SaveSettings, so cancelling
        /// writes nothing.
        /// </summary>
        public void CancelChanges()
        {
            Release();
        }

        /// <summary>
        /// The designer creates the delay label, the seconds label and the number box disabled.
        /// This handler keeps all three enabled exactly when synchronization is checked.
        /// </summary>
        void SyncEncoderActions_CheckedChanged(object sender, EventArgs e)
        {
            bool enb = chkSyncEncoderActions.Checked;
            lblSyncEncoderActionsDelay.Enabled = 
            lblSec.Enabled = 
            numSyncEncoderActionsDelay.Enabled = enb;
        }

        /// <summary>
        /// Builds seven tabs. The item order in the Decklink, Magewell and Dante combos fixes the
        /// indices and strings used by LoadSettings and SaveSettings. chkReinitDRC is hidden, yet
        /// it is still loaded and saved.
        /// </summary>
        void InitializeComponent()
        {
            chkReinitDecklink = new ObmenoCheckBox();
            lblReinitDecklinkNote = new MtsLabel();
            chkReinitOsprey = new ObmenoCheckBox();
            chkReinitDRC = new ObmenoCheckBox();
            lblDecklinkSourceMode = new MtsLabel();
            cmbDecklinkSourceMode = new MtsComboBox();
            cmbDecklinkOutputMode = new MtsComboBox();
            lblDecklinkOutputMode = new MtsLabel();
            cmbTCSourceType = new MtsComboBox();
            lblTCSourceType = new MtsLabel();
            chkSyncEncoderActions = new ObmenoCheckBox();
            lblSyncEncoderActionsDelay = new MtsLabel();
            lblSec = new MtsLabel();
            numSyncEncoderActionsDelay = new MtsNumericUpDown();
            chkAJAUse4K = new ObmenoCheckBox();
            tabControl = new TabControl();
            tabCommon = new TabPage();
            tabDecklink = new TabPage();
            chkUseDecklinkExternalAudio = new ObmenoCheckBox();
            chkShowDecklinkMirror = new ObmenoCheckBox();
            tabAJA = new TabPage();
            tabOsprey = new TabPage();
            lblReinitOspreyNote = new MtsLabel();
            tabBluefish = new TabPage();
            chkBluefishUse4K = new ObmenoCheckBox();
            tabMagewell = new TabPage();
            lblMagewellSourceMode = new MtsLabel();
            cmbMagewellSourceMode = new MtsComboBox();
            tabDante = new TabPage();
            lblDanteSampleRate = new MtsLabel();
            cmbDanteSampleRate = new MtsComboBox();
            lblDanteBitsPerSample = new MtsLabel();
            cmbDanteBitsPerSample = new MtsComboBox();
            ((ISupportInitialize)numSyncEncoderActionsDelay).BeginInit();
            tabControl.SuspendLayout();
            tabCommon.SuspendLayout();
            tabDecklink.SuspendLayout();
            tabAJA.SuspendLayout();
            tabOsprey.SuspendLayout();
            tabBluefish.SuspendLayout();
            tabMagewell.SuspendLayout();
            tabDante.SuspendLayout();
            SuspendLayout();
            // 
            // chkReinitDecklink
            // 
            chkReinitDecklink.AutoSize = true;
            chkReinitDecklink.Location = new Point(11, 6);
            chkReinitDecklink.Name = "chkReinitDecklink";
            chkReinitDecklink.Size = new Size(195, 18);
            chkReinitDecklink.TabIndex = 0;
            chkReinitDecklink.Text = "Reinitialize Decklink on run";
            chkReinitDecklink.UseVisualStyleBackColor = true;
            // 
            // lblReinitDecklinkNote
            // 
            lblReinitDecklinkNote.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblReinitDecklinkNote.Font = new Font("Tahoma", 9F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(162)));
            lblReinitDecklinkNote.Location = new Point(27, 27);
            lblReinitDecklinkNote.Name = "lblReinitDecklinkNote";
            lblReinitDecklinkNote.Size = new Size(665, 38);
            lblReinitDecklinkNote.TabIndex = 1;
            lblReinitDecklinkNote.Text = "Reinitialize note";
            // 
            // chkReinitOsprey
            // 
            chkReinitOsprey.AutoSize = true;
            chkReinitOsprey.Location = new Point(11, 6);
            chkReinitOsprey.Name = "chkReinitOsprey";
            chkReinitOsprey.Size = new Size(189, 18);
            chkReinitOsprey.TabIndex = 2;
            chkReinitOsprey.Text = "Reinitialize Osprey on run";
            chkReinitOsprey.UseVisualStyleBackColor = true;
            // 
            // chkReinitDRC
            // 
            chkReinitDRC.AutoSize = true;
            chkReinitDRC.Location = new Point(11, 214);
            chkReinitDRC.Name = "chkReinitDRC";
            chkReinitDRC.Size = new Size(173, 18);
            chkReinitDRC.TabIndex = 3;
            chkReinitDRC.Text = "Reinitialize DRC on run";
            chkReinitDRC.UseVisualStyleBackColor = true;
            chkReinitDRC.Visible = false;
            // 
            // lblDecklinkSourceMode
            // 
            lblDecklinkSourceMode.AutoSize = true;
            lblDecklinkSourceMode.Location = new Point(12, 99);
            lblDecklinkSourceMode.Name = "lblDecklinkSourceMode";
            lblDecklinkSourceMode.Size = new Size(127, 14);
            lblDecklinkSourceMode.TabIndex = 4;
            lblDecklinkSourceMode.Text = "Decklink source mode";
            // 
            // cmbDecklinkSourceMode
            // 
            cmbDecklinkSourceMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDecklinkSourceMode.FormattingEnabled = true;
            cmbDecklinkSourceMode.Items.AddRange(new object[] { "Native", "Simplified" });
            cmbDecklinkSourceMode.Location = new Point(260, 94);
            cmbDecklinkSourceMode.Name = "cmbDecklinkSourceMode";
            cmbDecklinkSourceMode.Size = new Size(70, 22);
            cmbDecklinkSourceMode.TabIndex = 5;
            // 
            // cmbDecklinkOutputMode
            // 
            cmbDecklinkOutputMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDecklinkOutputMode.FormattingEnabled = true;
            cmbDecklinkOutputMode.Items.AddRange(new object[] { "Native", "Alternative" });
            cmbDecklinkOutputMode.Location = new Point(260, 122);
            cmbDecklinkOutputMode.Name = "cmbDecklinkOutputMode";
            cmbDecklinkOutputMode.Size = new Size(70, 22);
            cmbDecklinkOutputMode.TabIndex = 7;
            // 
            // lblDecklinkOutputMode
            // 
            lblDecklinkOutputMode.AutoSize = true;
            lblDecklinkOutputMode.Location = new Point(12, 127);
            lblDecklinkOutputMode.Name = "lblDecklinkOutputMode";
            lblDecklinkOutputMode.Size = new Size(129, 14);
            lblDecklinkOutputMode.TabIndex = 6;
            lblDecklinkOutputMode.Text = "Decklink output mode";
            // 
            // cmbTCSourceType
            // 
            cmbTCSourceType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbTCSourceType.FormattingEnabled = true;
            cmbTCSourceType.Location = new Point(260, 8);
            cmbTCSourceType.Name = "cmbTCSourceType";
            cmbTCSourceType.Size = new Size(261, 22);
            cmbTCSourceType.TabIndex = 9;
            // 
            // lblTCSourceType
            // 
            lblTCSourceType.AutoSize = true;
            lblTCSourceType.Location = new Point(12, 11);
            lblTCSourceType.Name = "lblTCSourceType";
            lblTCSourceType.Size = new Size(64, 14);
            lblTCSourceType.TabIndex = 10;
            lblTCSourceType.Text = "TC source";
            // 
            // chkSyncEncoderActions
            // 
            chkSyncEncoderActions.AutoSize = true;
            chkSyncEncoderActions.Location = new Point(11, 55);
            chkSyncEncoderActions.Name = "chkSyncEncoderActions";
            chkSyncEncoderActions.Size = new Size(357, 18);
            chkSyncEncoderActions.TabIndex = 11;
            chkSyncEncoderActions.Text = "Synchronize encoder actions";
            chkSyncEncoderActions.UseVisualStyleBackColor = true;
            chkSyncEncoderActions.CheckedChanged += new EventHandler(SyncEncoderActions_CheckedChanged);
            // 
            // lblSyncEncoderActionsDelay
            // 
            lblSyncEncoderActionsDelay.AutoSize = true;
            lblSyncEncoderActionsDelay.Enabled = false;
            lblSyncEncoderActionsDelay.Location = new Point(27, 81);
            lblSyncEncoderActionsDelay.Name = "lblSyncEncoderActionsDelay";
            lblSyncEncoderActionsDelay.Size = new Size(78, 14);
            lblSyncEncoderActionsDelay.TabIndex = 12;
            lblSyncEncoderActionsDelay.Text = "Action delay";
            // 
            // lblSec
            // 
            lblSec.AutoSize = true;
            lblSec.Enabled = false;
            lblSec.Location = new Point(340, 82);
            lblSec.Name = "lblSec";
            lblSec.Size = new Size(35, 14);
            lblSec.TabIndex = 14;
            lblSec.Text = "sec";
            // 
            // numSyncEncoderActionsDelay
            // 
            numSyncEncoderActionsDelay.Enabled = false;
            numSyncEncoderActionsDelay.Location = new Point(256, 79);
            numSyncEncoderActionsDelay.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            numSyncEncoderActionsDelay.Minimum = new decimal(new int[] { 100, 0, 0, 0 });
            numSyncEncoderActionsDelay.Name = "numSyncEncoderActionsDelay";
            numSyncEncoderActionsDelay.Size = new Size(75, 22);
            numSyncEncoderActionsDelay.TabIndex = 13;
            numSyncEncoderActionsDelay.TextAlign = HorizontalAlignment.Right;
            numSyncEncoderActionsDelay.Value = new decimal(new int[] { 500, 0, 0, 0 });
            // 
            // chkAJAUse4K
            // 
            chkAJAUse4K.AutoSize = true;
            chkAJAUse4K.Location = new Point(11, 6);
            chkAJAUse4K.Name = "chkAJAUse4K";
            chkAJAUse4K.Size = new Size(100, 18);
            chkAJAUse4K.TabIndex = 15;
            chkAJAUse4K.Text = "Use 4K";
            chkAJAUse4K.UseVisualStyleBackColor = true;
            // 
            // tabControl
            // 
            tabControl.Appearance = TabAppearance.FlatButtons;
            tabControl.Controls.Add(tabCommon);
            tabControl.Controls.Add(tabDecklink);
            tabControl.Controls.Add(tabAJA);
            tabControl.Controls.Add(tabOsprey);
            tabControl.Controls.Add(tabBluefish);
            tabControl.Controls.Add(tabMagewell);
            tabControl.Controls.Add(tabDante);
            tabControl.Dock = DockStyle.Fill;
            tabControl.Location = new Point(0, 0);
            tabControl.Name = "tabControl";
            tabControl.SelectedIndex = 0;
            tabControl.Size = new Size(706, 412);
            tabControl.TabIndex = 18;
            // 
            // tabCommon
            // 
            tabCommon.Controls.Add(cmbTCSourceType);
            tabCommon.Controls.Add(chkReinitDRC);
            tabCommon.Controls.Add(lblSec);
            tabCommon.Controls.Add(lblTCSourceType);
            tabCommon.Controls.Add(numSyncEncoderActionsDelay);
            tabCommon.Controls.Add(chkSyncEncoderActions);
            tabCommon.Controls.Add(lblSyncEncoderActionsDelay);
            tabCommon.Location = new Point(4, 26);
            tabCommon.Name = "tabCommon";
            tabCommon.Size = new Size(698, 382);
            tabCommon.TabIndex = 3;
            tabCommon.Text = "Common";
            tabCommon.UseVisualStyleBackColor = true;
            // 
            // tabDecklink
            // 
            tabDecklink.Controls.Add(chkUseDecklinkExternalAudio);
            tabDecklink.Controls.Add(chkShowDecklinkMirror);
            tabDecklink.Controls.Add(lblDecklinkSourceMode);
            tabDecklink.Controls.Add(lblReinitDecklinkNote);
            tabDecklink.Controls.Add(cmbDecklinkSourceMode);
            tabDecklink.Controls.Add(lblDecklinkOutputMode);
            tabDecklink.Controls.Add(cmbDecklinkOutputMode);
            tabDecklink.Controls.Add(chkReinitDecklink);
            tabDecklink.Location = new Point(4, 26);
            tabDecklink.Name = "tabDecklink";
            tabDecklink.Padding = new Padding(3);
            tabDecklink.Size = new Size(698, 382);
            tabDecklink.TabIndex = 0;
            tabDecklink.Text = "Decklink";
            tabDecklink.UseVisualStyleBackColor = true;
            // 
            // chkUseDecklinkExternalAudio
            // 
            chkUseDecklinkExternalAudio.AutoSize = true;
            chkUseDecklinkExternalAudio.Location = new Point(11, 210);
            chkUseDecklinkExternalAudio.Name = "chkUseDecklinkExternalAudio";
            chkUseDecklinkExternalAudio.Size = new Size(127, 18);
            chkUseDecklinkExternalAudio.TabIndex = 19;
            chkUseDecklinkExternalAudio.Text = "Use external audio";
            chkUseDecklinkExternalAudio.UseVisualStyleBackColor = true;
            // 
            // chkShowDecklinkMirror
            // 
            chkShowDecklinkMirror.AutoSize = true;
            chkShowDecklinkMirror.Location = new Point(11, 235);
            chkShowDecklinkMirror.Name = "chkShowDecklinkMirror";
            chkShowDecklinkMirror.Size = new Size(147, 18);
            chkShowDecklinkMirror.TabIndex = 18;
            chkShowDecklinkMirror.Text = "Show mirror option";
            chkShowDecklinkMirror.UseVisualStyleBackColor = true;
            // 
            // tabAJA
            // 
            tabAJA.Controls.Add(chkAJAUse4K);
            tabAJA.Location = new Point(4, 26);
            tabAJA.Name = "tabAJA";
            tabAJA.Size = new Size(698, 382);
            tabAJA.TabIndex = 1;
            tabAJA.Text = "AJA";
            tabAJA.UseVisualStyleBackColor = true;
            // 
            // tabOsprey
            // 
            tabOsprey.Controls.Add(lblReinitOspreyNote);
            tabOsprey.Controls.Add(chkReinitOsprey);
            tabOsprey.Location = new Point(4, 26);
            tabOsprey.Name = "tabOsprey";
            tabOsprey.Size = new Size(698, 382);
            tabOsprey.TabIndex = 2;
            tabOsprey.Text = "Osprey";
            tabOsprey.UseVisualStyleBackColor = true;
            // 
            // lblReinitOspreyNote
            // 
            lblReinitOspreyNote.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            lblReinitOspreyNote.Font = new Font("Tahoma", 9F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(162)));
            lblReinitOspreyNote.Location = new Point(27, 27);
            lblReinitOspreyNote.Name = "lblReinitOspreyNote";
            lblReinitOspreyNote.Size = new Size(665, 38);
            lblReinitOspreyNote.TabIndex = 17;
            lblReinitOspreyNote.Text = "Reinitialize note";
            // 
            // tabBluefish
            // 
            tabBluefish.Controls.Add(chkBluefishUse4K);
            tabBluefish.Location = new Point(4, 26);
            tabBluefish.Name = "tabBluefish";
            tabBluefish.Size = new Size(698, 382);
            tabBluefish.TabIndex = 4;
            tabBluefish.Text = "Bluefish";
            tabBluefish.UseVisualStyleBackColor = true;
            // 
            // chkBluefishUse4K
            // 
            chkBluefishUse4K.AutoSize = true;
            chkBluefishUse4K.Location = new Point(11, 6);
            chkBluefishUse4K.Name = "chkBluefishUse4K";
            chkBluefishUse4K.Size = new Size(115, 18);
            chkBluefishUse4K.TabIndex = 16;
            chkBluefishUse4K.Text = "Use 4K";
            chkBluefishUse4K.UseVisualStyleBackColor = true;
            // 
            // tabMagewell
            // 
            tabMagewell.Controls.Add(lblMagewellSourceMode);
            tabMagewell.Controls.Add(cmbMagewellSourceMode);
            tabMagewell.Location = new Point(4, 26);
            tabMagewell.Name = "tabMagewell";
            tabMagewell.Size = new Size(698, 382);
            tabMagewell.TabIndex = 5;
            tabMagewell.Text = "Magewell";
            tabMagewell.UseVisualStyleBackColor = true;
            // 
            // lblMagewellSourceMode
            // 
            lblMagewellSourceMode.AutoSize = true;
            lblMagewellSourceMode.Location = new Point(12, 12);
            lblMagewellSourceMode.Name = "lblMagewellSourceMode";
            lblMagewellSourceMode.Size = new Size(79, 14);
            lblMagewellSourceMode.TabIndex = 8;
            lblMagewellSourceMode.Text = "Source mode";
            // 
            // cmbMagewellSourceMode
            // 
            cmbMagewellSourceMode.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbMagewellSourceMode.FormattingEnabled = true;
            cmbMagewellSourceMode.Items.AddRange(new object[] { "Native", "Alternative" });
            cmbMagewellSourceMode.Location = new Point(159, 7);
            cmbMagewellSourceMode.Name = "cmbMagewellSourceMode";
            cmbMagewellSourceMode.Size = new Size(70, 22);
            cmbMagewellSourceMode.TabIndex = 9;
            // 
            // tabDante
            // 
            tabDante.Controls.Add(lblDanteSampleRate);
            tabDante.Controls.Add(cmbDanteSampleRate);
            tabDante.Controls.Add(lblDanteBitsPerSample);
            tabDante.Controls.Add(cmbDanteBitsPerSample);
            tabDante.Location = new Point(4, 26);
            tabDante.Name = "tabDante";
            tabDante.Size = new Size(698, 382);
            tabDante.TabIndex = 6;
            tabDante.Text = "Dante";
            tabDante.UseVisualStyleBackColor = true;
            // 
            // lblDanteSampleRate
            // 
            lblDanteSampleRate.AutoSize = true;
            lblDanteSampleRate.Location = new Point(12, 40);
            lblDanteSampleRate.Name = "lblDanteSampleRate";
            lblDanteSampleRate.Size = new Size(75, 14);
            lblDanteSampleRate.TabIndex = 12;
            lblDanteSampleRate.Text = "Sample rate";
            // 
            // cmbDanteSampleRate
            // 
            cmbDanteSampleRate.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDanteSampleRate.FormattingEnabled = true;
            cmbDanteSampleRate.Items.AddRange(new object[] { "44100", "48000", "96000" });
            cmbDanteSampleRate.Location = new Point(159, 35);
            cmbDanteSampleRate.Name = "cmbDanteSampleRate";
            cmbDanteSampleRate.Size = new Size(70, 22);
            cmbDanteSampleRate.TabIndex = 13;
            // 
            // lblDanteBitsPerSample
            // 
            lblDanteBitsPerSample.AutoSize = true;
            lblDanteBitsPerSample.Location = new Point(12, 12);
            lblDanteBitsPerSample.Name = "lblDanteBitsPerSample";
            lblDanteBitsPerSample.Size = new Size(91, 14);
            lblDanteBitsPerSample.TabIndex = 10;
            lblDanteBitsPerSample.Text = "Bits per sample";
            // 
            // cmbDanteBitsPerSample
            // 
            cmbDanteBitsPerSample.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbDanteBitsPerSample.FormattingEnabled = true;
            cmbDanteBitsPerSample.Items.AddRange(new object[] { "16", "24" });
            cmbDanteBitsPerSample.Location = new Point(159, 7);
            cmbDanteBitsPerSample.Name = "cmbDanteBitsPerSample";
            cmbDanteBitsPerSample.Size = new Size(70, 22);
            cmbDanteBitsPerSample.TabIndex = 11;
            // 
            // FrmEncodeCardSettings
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScaleMode = AutoScaleMode.Font;
            Caption = "FrmEncodeCardSettings";
            ClientSize = new Size(706, 412);
            Controls.Add(tabControl);
            Name = "FrmEncodeCardSettings";
            Text = "FrmEncodeCardSettings";
            ((ISupportInitialize)numSyncEncoderActionsDelay).EndInit();
            tabControl.ResumeLayout(false);
            tabCommon.ResumeLayout(false);
            tabCommon.PerformLayout();
            tabDecklink.ResumeLayout(false);
            tabDecklink.PerformLayout();
            tabAJA.ResumeLayout(false);
            tabAJA.PerformLayout();
            tabOsprey.ResumeLayout(false);
            tabOsprey.PerformLayout();
            tabBluefish.ResumeLayout(false);
            tabBluefish.PerformLayout();
            tabMagewell.ResumeLayout(false);
            tabMagewell.PerformLayout();
            tabDante.ResumeLayout(false);
            tabDante.PerformLayout();
            ResumeLayout(false);
        }
    }
}
