/*
 * Shows and edits the output settings of the profiles of the ingest manager's current encoder, and
 * drives a simple record mode that swaps those profiles for one picked from a list. When the
 * current encoder changes, FillPanelProfiles builds one radio button per profile and checks the
 * first enabled one. ctlSubProfiles_SelectedChange then copies that profile's file name, folder
 * and split limits into the controls. Edits flow back from each control's change handler to the
 * Output.Settings of the checked profile, found through GetCurrentProfile. Three shared flags keep
 * handlers from writing back while the form itself fills controls or replaces profiles, and
 * encoder state events are marshalled to the UI thread before the buttons change.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Engine;
using Engine.Collections;
using Engine.Encoding;
using Engine.Settings;
using Engine.Utility.Language;
using IngestCoreLib;
using IngestCommands;
using Ingest.Services.UI;
using Elnenor.Forms.Controls;
using SyvoRix.Properties;

#endregion

namespace SyvoRix.Forms.Output
{
    /// <summary>
    /// Form pour le formulaire de sortie des fichiers
    /// </summary>
    public class FrmOutput : FrmBase
    {

        #region Variables locales

        /// <summary>
        /// Set while ctlSubProfiles_SelectedChange loads a profile into the controls; every
        /// value-changed handler that writes to a profile returns early while it is true, so
        /// loading never writes back.
        /// </summary>
        private bool m_bUpdate;
        /// <summary>
        /// Composite format for the radio button labels, where {0} receives the one-based profile
        /// index; TranslateStatements replaces it with the translated text.
        /// </summary>
        private string m_strOutputTracksFormat;
        private IObmenoLanguageProvider m_Lang;
        private IIngestManager m_Ingest;
        private IIngestEncoderFactory m_EncFactory;
        private IUserInterfaceService m_uiSrv;
        /// <summary>
        /// Set by AddNewOutputSettings while it removes and re-adds profiles; FillPanelProfiles and
        /// ctlSimpleRecord_SelectedChange return at once while it is set, so the panel is rebuilt
        /// only once, after the change.
        /// </summary>
        private bool m_bInEvent;
        /// <summary>
        /// Set while the simple record combo box is refilled or preselected, so the
        /// SelectedIndexChanged events raised by those programmatic changes are ignored by
        /// ctlSimpleRecord_SelectedChange.
        /// </summary>
        private bool m_bArchiveSimpleRecord;
        private IContainer components;
        private MtsGroupBox m_Box;
        private MtsButton m_btBrowse;
        private MtsComboBox m_AutoSaveFolder;
        private MtsComboBox m_AutoFilename;
        private MtsLabel m_lFolder;

        private MtsLabel m_lFilename;
        private MtsButton m_btFileNamingTags;
        private MtsGroupBox m_Profiles;
        private ObmenoCheckBox m_ccbLimitFileSize;
        private MtsGroupBox m_LimitSizeBox;
        private MtsLabel m_OldRecordFile;
        private ObmenoCheckBox m_ccbLimitRecordNumber;
        private MtsNumericUpDown m_RecordNumber;
        private DateTimePicker m_SplitDuration;
        private MtsRadioButton m_rbSplitDuration;
        private MtsRadioButton m_rbLimitSizeSize;
        private MtsLabel m_SplitSizeFile;
        private MtsPanel m_Bottom;
        private MtsLabel m_SubProfiles;
        /// <summary>
        /// Holds only RadioButtons created by AddControl, each tagged with the IIngestProfile it
        /// stands for; GetCurrentProfile and RemoveControl cast every child to RadioButton.
        /// </summary>
        private FlowLayoutPanel m_ctlSubProfiles;
        private MtsPanel m_pHGlobal;
        private MtsPanel m_ScrollPanel;
        /// <summary>
        /// Item 0 is an empty string meaning no profile; every later item is an
        /// MI2EncoderProfileSettings taken from the simple record settings.
        /// </summary>
        private MtsComboBox m_simpleRecordComboBox;
        private MtsGroupBox m_SimpleRecordProfiles;
        private MtsButton m_ccbSimpleRecord;
        private MtsButton m_ccbPauseSimpleRecord;
        private MtsNumericUpDown m_LimitSize;
        private MtsLabel m_OldHourlySplitFile;
        private MtsRadioButton m_rbHourlySplit;

        #endregion

        #region Constructeur

        /// <summary>
        /// Constructeur pour le formulaire
        /// </summary>
        /// <param name="_frmMain"></param>
        /// <param name="lang"></param>
        /// <param name="mng"></param>
        /// <param name="encFactory"></param>
        /// <param name="uiServ"></param>
        public FrmOutput(FrmMain _frmMain, IObmenoLanguageProvider lang, IIngestManager mng, IIngestEncoderFactory encFactory, IUserInterfaceService uiServ)
            : base(_frmMain)
        {
            // Fallback label format; it stays in use only when no language provider is given.
            m_strOutputTracksFormat = "Output {0}";

            m_Lang = lang;
            m_Ingest = mng;
            m_EncFactory = encFactory;
            m_uiSrv = uiServ;
            // InitializeComponent must run first because TranslateStatements writes texts onto the
            // controls it creates.
            InitializeComponent();
            TranslateStatements();
            // Evénement sur le changement de codeur courant
            m_tsMain.Visible = false;
            // No encoder is known until this event fires, so m_CurrentEncoder stays null until
            // then and the profile panel starts empty.
            m_Ingest.OnCurrentEncoderChanged += m_Ingest_OnCurrentEncoderChanged;
            m_EncFactory.Events.OnEncoderState += m_EncFactory_OnEncoderState;
            // Evénement sur la modification des profiles
            m_EncFactory.Events.OnProfileEdited += Encoder_ProfileEdited;
            // Removal and addition share the edit handler because each of them only needs the
            // radio buttons rebuilt.
            m_EncFactory.Events.OnProfileRemoved += Encoder_ProfileEdited;
            m_EncFactory.Events.OnProfileAdded += Encoder_ProfileEdited;
            // Initial fill of the file name history and the simple record list; each is refilled
            // later by its own change event.
            FillHistory();
            SimpleRecordProfilesInitialize();
            // Evénement sur la modification de l'enregistrement simple
            m_Ingest.ApplicationSettings.SimpleRecordSettings.Changed += SimpleRecordSettings_Changed;
            // This subscription is undone in Dispose.
            MI2OutputSettings.MRUList.CollectionChanged += OutputSettings_MRUList_CollectionChanged;
        }
        #endregion

        #region Méthodes privées

        /// <summary>
        /// Ajoute un fichier dans l'historique du fichier de sortie
        /// </summary>
        private void FillHistory()
        {
            // Cleared before refilling, so repeated calls on each MRU change never duplicate
            // entries; with history disabled the list is left empty.
            m_AutoFilename.Items.Clear();
            if (!m_Ingest.ApplicationSettings.General.DisableFileNamingHistory)
            {
                // Entries keep the MRU list's order.
                for (var i = 0; i < MI2OutputSettings.MRUList.Items.Count; i++)
                {
                    m_AutoFilename.Items.Add(MI2OutputSettings.MRUList.Items[i]);
                }
            }
        }

        /// <summary>
        /// Retourne le profil actuellement actif
        /// </summary>
        /// <returns>Le profil encoder actuellement actif.</returns>
        private IIngestProfile GetCurrentProfile()
        {
            // Returns the Tag of the first checked radio button, or null when the panel is empty
            // or nothing is checked; each caller that writes settings stops on null.
            IIngestProfile currentProfile = null;
            for (var i = 0; i < m_ctlSubProfiles.Controls.Count; i++)
            {
                // The cast holds because AddControl is the only place that adds children to this
                // panel.
                var subProfile = (RadioButton)m_ctlSubProfiles.Controls[i];
                if (subProfile.Checked)
                {
                    currentProfile = (IIngestProfile)subProfile.Tag;
                    break;
                }
            }

            return currentProfile;
        }

        /// <summary>
        /// Méthode pour traduire
        /// </summary>
        private void TranslateStatements()
        {
            var lang = m_Lang;
            // Without a provider the designer texts and the default label format remain.
            if (lang == null) return;

            m_Profiles.Text = lang.GetStatement("128", "Profile");

            m_Box.Text = lang.GetStatement("FrmOutput", "128");

            m_strOutputTracksFormat = lang.GetStatement("FrmOutput", "512");

            m_lFilename.Text = lang.GetStatement("128", "160");

            m_lFolder.Text = lang.GetStatement("128", "Folder");

            m_SplitSizeFile.Text = lang.GetStatement("FrmOutput", "864");

            m_OldRecordFile.Text = lang.GetStatement("128", "600");

            m_SubProfiles.Text = lang.GetStatement("FrmOutput", "736");

            m_ccbLimitFileSize.Text = lang.GetStatement("613", "672");

            m_rbLimitSizeSize.Text = lang.GetStatement("128", "Enable");

            m_rbSplitDuration.Text = lang.GetStatement("128", "Enable");

            m_btBrowse.Text = lang.GetStatement("128", "Browse");

            m_btFileNamingTags.Text = lang.GetStatement("FrmOutput", "Tags");

            m_SimpleRecordProfiles.Text = lang.GetStatement("613", "640");

            // The translated text must hold at least two parts separated by '|': the first labels
            // the record limit checkbox and the second the label beside the record count.
            var ccbLimitFileSize = lang.GetStatement("613", "896").Split(new[] { "|" }, StringSplitOptions.None);
            m_ccbLimitRecordNumber.Text = ccbLimitFileSize[0];
            m_OldHourlySplitFile.Text = ccbLimitFileSize[1];

            // Tooltips go through the shared tool tip provider of the user interface service, not
            // a provider owned by this form.
            m_uiSrv.ToolTipProvider.SetToolTip(m_ccbSimpleRecord, lang.GetStatement("128", "984"));
            m_uiSrv.ToolTipProvider.SetToolTip(m_ccbPauseSimpleRecord, lang.GetStatement("128", "1008"));
        }

        /// <summary>
        /// Méthode pour redessiner le contour du formulaire
        /// </summary>
        /// <param name="e">argument associé à l'évènement PaintEventArgs</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Drawn after the base paint so the border lies on top; the rectangle is one pixel
            // smaller because DrawRectangle covers width plus one pixels, so a 784-pixel-wide form
            // gets its border on columns 0 to 783.
            base.OnPaint(e);
            // Border 3D rectangle around the tool bar
            e.Graphics.DrawRectangle(SystemPens.ControlText, 0, 0, Width - 1,
                Height - 1);
        }

        /// <summary>
        /// Méthode callback pour les événements de modification des profils
        /// </summary>
        /// <param name="sender">Encoder sender.</param>
        /// <param name="p">New profile.</param>
        private void Encoder_ProfileEdited(IIngestEncoder sender, IIngestProfile p)
        {
            // Events from encoders other than the current one, or any event while no encoder is
            // current, leave the panel untouched.
            if (m_CurrentEncoder == null || sender.ID != m_CurrentEncoder.ID) return;

            FillPanelProfiles();
        }

        /// <summary>
        /// Fonction de mettre à jour l'historique du fichier désiré
        /// </summary>
        /// <param name="e">Arguments de l'événement.</param>
        private void OutputSettings_MRUList_CollectionChanged(ObmenoMRUList e)
        {
            // Any change to the MRU list rebuilds the whole drop-down list.
            FillHistory();
        }

        /// <summary>
        /// Méthode pour afficher les profils
        /// </summary>
        /// <param name="e">Source for a sender.</param>
        private void SimpleRecordSettings_Changed(MtsSimpleRecordSettings e)
        {
            // A settings change rebuilds the list and reselects the entry matching the checked
            // profile.
            SimpleRecordProfilesInitialize();
        }

        /// <summary>
        /// Fonction d'initialiser les profils et mémoriser l'actif
        /// </summary>
        private void SimpleRecordProfilesInitialize()
        {
            // Evite d'envoyer les évènements de mise à jour des réglages
            m_bArchiveSimpleRecord = true;

            // Selection du mode actuel
            var settings = m_Ingest.ApplicationSettings.SimpleRecordSettings;
            // The panel is shown only when simple record is enabled; the settings are read fresh
            // on each call.
            if (settings.EnableSimpleRecord)
            {
                m_pHGlobal.Visible = true;
                // Items are cleared only in the enabled branch; when disabled the panel is hidden
                // and its old items stay.
                m_simpleRecordComboBox.Items.Clear();
                // With no profiles the combo box stays empty, without even the blank entry, and no
                // preselection is made.
                if (settings.Profiles.Length > 0)
                {
                    // Picking this blank entry later makes ctlSimpleRecord_SelectedChange remove
                    // all profiles from the encoder without adding one.
                    m_simpleRecordComboBox.Items.Add("");
                    for (var i = 0; i < settings.Profiles.Length; i++)
                    {
                        m_simpleRecordComboBox.Items.Add(settings.Profiles[i]);
                    }

                    // This call resets m_bArchiveSimpleRecord to false itself; nothing runs
                    // between it and the end of this method.
                    PreselectSimpleRecordProfile();
                }
            }
            else
            {
                m_pHGlobal.Visible = false;
            }

            // Fin du bloc
            m_bArchiveSimpleRecord = false;
        }

        /// <summary>
        /// Méthode pour afficher le profil actif
        /// </summary>
        private void PreselectSimpleRecordProfile()
        {
            // If not use
            if (!m_Ingest.ApplicationSettings.SimpleRecordSettings.EnableSimpleRecord) return;

            // Evite d'envoyer les évènements de mise à jour des réglages
            m_bArchiveSimpleRecord = true;

            // Get current profile
            var activeProfile = GetCurrentProfile();
            // With no checked profile or no encoder the selection is cleared; the resulting
            // SelectedIndexChanged is ignored because of the guard flag and because SelectedItem
            // is then null.
            if (activeProfile == null || m_CurrentEncoder == null)
            {
                m_simpleRecordComboBox.SelectedIndex = -1;
            }
            else
            {
                // Search corresponding profile
                for (var i = 1; i < m_simpleRecordComboBox.Items.Count; i++)
                {
                    // The loop starts at 1 because item 0 is the blank string, which this cast
                    // would reject.
                    var ss = (MI2EncoderProfileSettings)m_simpleRecordComboBox.Items[i];
                    // Profiles are matched by compression GUID only; when none matches, the
                    // previous selection is left as it was.
                    if (activeProfile.Compression.GUID == ss.Compression.GUID)
                    {
                        m_simpleRecordComboBox.SelectedIndex = i;
                        break;
                    }
                }
            }

            // Fin du bloc
            m_bArchiveSimpleRecord = false;
        }

        /// <summary>
        /// Méthode pour afficher les sous-profils
        /// </summary>
        private void FillPanelProfiles()
        {
            // Skipped while AddNewOutputSettings is replacing profiles; it calls this method once
            // when done.
            if (m_bInEvent) return;

            // With no encoder every radio button goes through RemoveControl so its handler is
            // detached and its Tag cleared; the Clear call then empties anything left.
            if (m_CurrentEncoder == null)
            {
                // Layout is suspended so the panel does not reflow after each single add or
                // remove.
                m_ctlSubProfiles.SuspendLayout();
                while (m_ctlSubProfiles.Controls.Count > 0)
                    RemoveControl(0);
                m_ctlSubProfiles.Controls.Clear();
                m_ctlSubProfiles.ResumeLayout();
            }
            else
            {
                m_ctlSubProfiles.SuspendLayout();
                #region Ajoute ou supprime des controles

                var profiles = m_CurrentEncoder.Profiles;
                // Existing radio buttons are reused and only the surplus or shortfall is changed;
                // for example three buttons and two profiles remove index 0 once, and the two left
                // are relabelled below.
                if (profiles.Length < m_ctlSubProfiles.Controls.Count)
                {
                    while (m_ctlSubProfiles.Controls.Count > profiles.Length)
                        RemoveControl(0);
                }
                else if (profiles.Length > m_ctlSubProfiles.Controls.Count)
                {
                    while (m_ctlSubProfiles.Controls.Count < profiles.Length)
                        AddControl();
                }

                #endregion

                // The first enabled button gets checked, which raises CheckedChanged; profiles
                // whose compression format IsOutputFormat accepts are shown disabled. With
                // profiles A (such a format), B and C, the labels read Output 1 to 3, the first is
                // disabled and the second is checked. The loop never unchecks a button.
                var bOneTrack = false;
                for (var i = 0; i < profiles.Length; i++)
                {
                    var profile = profiles[i];
                    var ctl = m_ctlSubProfiles.Controls[i];
                    // One-based index, so the first profile reads "Output 1" with the default
                    // format.
                    ctl.Text = string.Format(m_strOutputTracksFormat,
                        (i + 1).ToString());
                    ctl.Enabled = !MI2EncoderCompressionSettings.IsOutputFormat(
                        profile.Compression.Format);
                    ctl.Tag = profile;
                    if (!bOneTrack && ctl.Enabled)
                    {
                        bOneTrack = true;
                        ((RadioButton)ctl).Checked = true;
                    }
                }

                m_ctlSubProfiles.ResumeLayout();
            }

            // Simple record controls are usable only while an encoder is current.
            m_SimpleRecordProfiles.Enabled = (m_CurrentEncoder != null);
            // Called directly so the limit controls refresh even when no CheckedChanged fires, for
            // example when the same button stays checked or the panel is empty.
            ctlSubProfiles_SelectedChange(null, null);
        }

        /// <summary>
        /// Méthode pour ajouter un sous-profil
        /// </summary>
        private void AddControl()
        {
            // Each button is wired to the selection handler here and unwired in RemoveControl.
            var rb = new RadioButton();
            rb.AutoSize = true;
            rb.CheckedChanged += ctlSubProfiles_SelectedChange;
            m_ctlSubProfiles.Controls.Add(rb);
        }

        /// <summary>
        /// Méthode pour retirer un sous-profil
        /// </summary>
        /// <param name="i">index du controle à retirer.</param>
        private void RemoveControl(int i)
        {
            // The handler is detached and the Tag cleared before removal, so the removed button
            // neither refers to a profile nor calls back into this form.
            var rb = (RadioButton)m_ctlSubProfiles.Controls[i];
            rb.CheckedChanged -= ctlSubProfiles_SelectedChange;
            rb.Tag = null;
            m_ctlSubProfiles.Controls.Remove(rb);
        }

        /// <summary>
        /// Méthode pour mettre à jour l'état du profil
        /// </summary>
        /// <param name="sender">Notifier.</param>
        /// <param name="e">Encoder sender.</param>
        private void m_Ingest_OnCurrentEncoderChanged(object sender, EncoderEventArgs e)
        {
            // Mise à jour du bouton Record
            m_CurrentEncoder = e.Encoder;
            // Record and the combo box are enabled only when the encoder is stopped or paused;
            // stop is enabled only when it is running or in the ES_Runned state.
            if (m_CurrentEncoder != null)
            {
                m_ccbSimpleRecord.Enabled = m_simpleRecordComboBox.Enabled = (m_CurrentEncoder.EncoderState == _MIEncoderState.ES_Stopped || m_CurrentEncoder.EncoderState == _MIEncoderState.ES_Paused);
                m_ccbPauseSimpleRecord.Enabled = (m_CurrentEncoder.EncoderState == _MIEncoderState.ES_Running || m_CurrentEncoder.EncoderState == _MIEncoderState.ES_Runned);
            }
            else
            {
                // With no encoder all three controls are disabled.
                m_ccbSimpleRecord.Enabled = m_ccbPauseSimpleRecord.Enabled = m_simpleRecordComboBox.Enabled = false;
            }

            // The profile panel is rebuilt for the new encoder, which also reloads the output
            // controls.
            FillPanelProfiles();
        }

        /// <summary>
        /// Méthode pour mettre à jour l'état du profil
        /// </summary>
        /// <param name="sender">Notifier.</param>
        /// <param name="state">Notified state.</param>
        private void m_EncFactory_OnEncoderState(IIngestEncoder sender, _MIEncoderState state)
        {
            // The filter runs before marshalling, so events for other encoders are dropped on the
            // calling thread.
            if (m_CurrentEncoder == null || sender.ID != m_CurrentEncoder.ID) return;

            if (InvokeRequired)
            {
                // BeginInvoke posts the same call asynchronously to the UI thread, where it passes
                // through the filter again and then updates the buttons.
                BeginInvoke(new EncoderStateHandler(m_EncFactory_OnEncoderState), new object[] { sender, state });
                return;
            }
            // Mise à jour du bouton Record
            if (m_CurrentEncoder != null)
            {
                // The state is read from m_CurrentEncoder rather than from the state argument; the
                // rules match those in m_Ingest_OnCurrentEncoderChanged.
                m_ccbSimpleRecord.Enabled = m_simpleRecordComboBox.Enabled = (m_CurrentEncoder.EncoderState == _MIEncoderState.ES_Stopped || m_CurrentEncoder.EncoderState == _MIEncoderState.ES_Paused);
                m_ccbPauseSimpleRecord.Enabled = (m_CurrentEncoder.EncoderState == _MIEncoderState.ES_Running || m_CurrentEncoder.EncoderState == _MIEncoderState.ES_Runned);
            }
        }
        #region Modification du profil actuel

        /// <summary>
        /// Méthode pour modifier les réglages de sortie
        /// </summary>
        /// <param name="type">type de profil.</param>
        private void SetCurrentSetting(int type)
        {
            // If changement in progress
            if (m_bUpdate) return;

            // Writes straight into the checked profile; nothing happens while controls are being
            // loaded or when no profile is checked.
            var currentProfile = GetCurrentProfile();
            if (currentProfile == null) return;

            // Type 0 stores the file name, type 1 the folder; any other value changes nothing.
            if (type == 0)
            {
                currentProfile.Output.Settings.Filename = m_AutoFilename.Text;
            }
            else if (type == 1)
            {
                currentProfile.Output.Settings.Folder.Folder = m_AutoSaveFolder.Text;
            }
        }

        #endregion

        /// <summary>
        /// Méthode pour activer les contrôles de limitation selon les options cochées
        /// </summary>
        private void EnableLimitControls()
        {
            // Every split option follows the master checkbox; the size and duration fields also
            // need their own radio button, while hourly split has no value field.
            m_rbSplitDuration.Enabled = m_ccbLimitFileSize.Checked;
            m_rbLimitSizeSize.Enabled = m_ccbLimitFileSize.Checked;
            m_rbHourlySplit.Enabled = m_ccbLimitFileSize.Checked;
            m_LimitSize.Enabled = m_ccbLimitFileSize.Checked && m_rbLimitSizeSize.Checked;
            m_SplitDuration.Enabled = m_ccbLimitFileSize.Checked && m_rbSplitDuration.Checked;
            m_ccbLimitRecordNumber.Enabled = m_ccbLimitFileSize.Checked;
            // Refreshes the record count field and writes the record limit settings to the checked
            // profile.
            ctlLimitSize_SelectedChange(null, null);
        }

        /// <summary>
        /// Méthode pour modifier les réglages d'enregistrement de l'encoder actif
        /// </summary>
        /// <param name="sender">envoyeur de l'évènement.</param>
        /// <param name="e">couple d'arguments à l'évènement EventArgs.</param>
        private void ModifyParameters(object sender, EventArgs e)
        {
            if (m_bUpdate) return;

            var currentProfile = GetCurrentProfile();
            if (currentProfile == null) return;

            #region Limit size settings

            var settings = currentProfile.Output.Settings;
            // LimitFile is written every time, but the other limit values only while it is
            // checked, so unchecking keeps the earlier values in the profile.
            settings.LimitFile = m_ccbLimitFileSize.Checked;

            if (m_ccbLimitFileSize.Checked)
            {
                // If active
                settings.LimitRecordNumber = m_ccbLimitRecordNumber.Checked;

                // Quantity of file
                settings.MaxRecords = (int)m_RecordNumber.Value;

                settings.SizeActive = m_rbLimitSizeSize.Checked;
                // The size control also allows 1 to 100000.
                settings.Size = (long)m_LimitSize.Value;

                var iDuration = MI2OutputSettings.GetDuration(m_SplitDuration.Value);
                // A duration of 0 is stored as 1, so a picker showing a span that GetDuration
                // turns into 0 never gives the profile a zero duration.
                if (iDuration == 0)
                {
                    // Impossible to use a record of 0 minutes
                    iDuration = 1;
                }
                
                // The three split modes are stored as separate flags, each taken from its radio
                // button.
                settings.DurationActive = m_rbSplitDuration.Checked;
                settings.Duration = iDuration;

                // The hourly split choice is written as its own flag next to the size and duration
                // ones.
                settings.HourlySplitActive = m_rbHourlySplit.Checked;
            }

            #endregion

            // Reset settings box
            EnableLimitControls();
        }

        /// <summary>
        /// Méthode pour ajouter un nouveau profil
        /// </summary>
        /// <param name="selected">Selected profile.</param>
        private void AddNewOutputSettings(MI2EncoderProfileSettings selected)
        {
            // While set, FillPanelProfiles and the simple record handler ignore the changes made
            // here.
            m_bInEvent = true;
            // When RemoveAllProfiles returns false the method returns and the panel is not
            // rebuilt; exceptions are swallowed, after which the flag is cleared and the panel
            // rebuilt.
            try
            {
                // Delete all profiles
                if (!m_CurrentEncoder.RemoveAllProfiles()) return;

                // if one profile is selected
                if (selected != null)
                {
                    // Redo an new profil, so it's always the same active profile
                    m_CurrentEncoder.AddProfile(selected);
                }
            }
            catch // when removal not possible
            {
            }
            finally
            {
                m_bInEvent = false;
            }

            // One rebuild after all profile changes, which checks the first enabled new profile.
            FillPanelProfiles();
        }

        /// <summary>
        /// Fonction de mettre à jour l'état des contrôleurs en fonction du profil sélectionné
        /// </summary>
        /// <param name="sender">Controleur envoyant l'évènement.</param>
        /// <param name="e">Arguments de l'evènement.</param>
        private void ctlSubProfiles_SelectedChange(object sender, EventArgs e)
        {
            var activeProfile = GetCurrentProfile();
            // All output and limit controls are disabled when no profile is checked.
            var bEnable = (activeProfile != null);

            m_Box.Enabled = m_LimitSizeBox.Enabled = bEnable;

            // Clears the simple record choice on each profile switch; PreselectSimpleRecordProfile
            // below selects the matching entry again.
            if (m_Ingest.ApplicationSettings.SimpleRecordSettings.EnableSimpleRecord)
            {
                m_simpleRecordComboBox.SelectedIndex = -1;
            }

            if (!bEnable) return;

            #region Update controls

            if (activeProfile != null)
            {
                // Guard raised so that setting the control values below does not write them back
                // into the same profile.
                m_bUpdate = true;
                var settings = activeProfile.Output.Settings;
                m_AutoFilename.Text = settings.Filename;
                m_AutoSaveFolder.Text = settings.Folder.Folder;
                m_ccbLimitFileSize.Checked = settings.LimitFile;
                m_ccbLimitRecordNumber.Checked = settings.LimitRecordNumber;
                // Values of 0 or less are shown as 1 because the control's minimum is 1, and
                // setting a NumericUpDown value below its minimum throws
                // ArgumentOutOfRangeException.
                m_RecordNumber.Value = settings.MaxRecords > 0 ? settings.MaxRecords : 1;
                m_rbLimitSizeSize.Checked = settings.SizeActive;
                m_LimitSize.Value = settings.Size > 0 ? settings.Size : 1;
                m_rbSplitDuration.Checked = settings.DurationActive;
                // GetDateTime turns the stored duration back into a picker value.
                m_SplitDuration.Value = MI2OutputSettings.GetDateTime(settings.Duration);

                m_rbHourlySplit.Checked = settings.HourlySplitActive;
                m_bUpdate = false;
            }

            #endregion

            #region Reactivate controls

            // Runs after the guard is lowered, so a stored MaxRecords of 0 that was shown as 1 is
            // written back to the profile as 1.
            EnableLimitControls();
            PreselectSimpleRecordProfile();

            #endregion

            // Set focus to the file name control
            m_AutoFilename.Focus();
        }

        /// <summary>
        /// Méthode pour modifier le tag du nommage du fichier
        /// </summary>
        /// <param name="sender">envoyeur de l'évènement.</param>
        /// <param name="e">couple d'arguments à l'évènement EventArgs.</param>
        private void btFileNamingTags_Click(object sender, EventArgs e)
        {
            // The tag dialog gets the current file name and returns the edited one; only OK
            // applies it, and setting Text stores it through the TextChanged handler.
            var frmTags = new Engine.Forms.Storage.FrmMI2Tags(null);
            frmTags.SourceName = m_AutoFilename.Text;

            if (frmTags.ShowDialog() == DialogResult.OK)
            {
                m_AutoFilename.Text = frmTags.SourceName;
            }
        }

        /// <summary>
        /// Méthode pour modifier le dossier de sauvegarde
        /// </summary>
        /// <param name="sender">envoyeur de l'évènement.</param>
        /// <param name="e">couple d'arguments à l'évènement EventArgs.</param>
        private void btBrowse_Click(object sender, EventArgs e)
        {
            // The dialog starts at the trimmed folder text and is disposed on both the cancel and
            // the OK path.
            var dlg = new FolderBrowserDialog();
            dlg.SelectedPath = m_AutoSaveFolder.Text.Trim();
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                dlg.Dispose();
                return;
            }
            // Setting Text raises TextChanged, which stores the folder in the checked profile.
            m_AutoSaveFolder.Text = dlg.SelectedPath;
            dlg.Dispose();
        }

        /// <summary>
        /// Fonction pour passer au dossier de sauvegarde avec la touche Entrée
        /// </summary>
        private void OnAutoFilenameKeyDown(object sender, KeyEventArgs e)
        {
            // Moving focus away also raises Leave on the file name box, which records the name in
            // the history.
            if (e.KeyCode == Keys.Return)
            {
                m_AutoSaveFolder.Focus();
            }
        }

        /// <summary>
        /// Fonction pour mettre à jour le fichier de sortie
        /// </summary>
        private void m_AutoFilename_TextChanged(object sender, EventArgs e)
        {
            // Stores each keystroke in the checked profile.
            SetCurrentSetting(0);
        }

        /// <summary>
        /// Fonction pour mettre à jour le dossier de sauvegarde
        /// </summary>
        private void m_AutoSaveFolder_TextChanged(object sender, EventArgs e)
        {
            // Stores each change of the folder text in the checked profile.
            SetCurrentSetting(1);
        }

        /// <summary>
        /// Fonction qui est appellée lorsque la limitation de fichier est cochée ou décochée
        /// </summary>
        private void m_ccbLimitFileSize_CheckedChanged(object sender, EventArgs e)
        {
            // Re-reads every limit control into the profile and refreshes which controls are
            // enabled.
            ModifyParameters(null, null);
        }

        /// <summary>
        /// Fonction pour mettre à jour la taille limite du fichier
        /// </summary>
        private void m_LimitSize_ValueChanged(object sender, EventArgs e)
        {
            // Only the size value is stored; the flag that activates it is written by
            // ModifyParameters.
            if (m_bUpdate) return;

            var currentProfile = GetCurrentProfile();
            if (currentProfile != null)
            {
                currentProfile.Output.Settings.Size = (long)m_LimitSize.Value;
            }
        }

        /// <summary>
        /// Fonction pour mettre à jour la durée de découpage
        /// </summary>
        private void m_SplitDuration_ValueChanged(object sender, EventArgs e)
        {
            if (m_bUpdate) return;

            // A picker value that GetDuration turns into 0 leaves the stored duration unchanged
            // here, whereas ModifyParameters stores 1 instead.
            if (m_rbSplitDuration.Checked && MI2OutputSettings.GetDuration(m_SplitDuration.Value) > 0)
            {
                var currentProfile = GetCurrentProfile();
                if (currentProfile == null) return;

                var settings = currentProfile.Output.Settings;
                var iDuration = MI2OutputSettings.GetDuration(m_SplitDuration.Value);
                if (iDuration == 0)
                {
                    // Impossible to use a record of 0 minutes
                    iDuration = 1;
                }

                settings.Duration = iDuration;
            }
        }

        /// <summary>
        /// Fonction qui est appellée lorsque c'est une limitation de taille de fichier
        /// </summary>
        private void ctlLimitSize_SelectedChange(object sender, EventArgs e)
        {
            // Enabled state is set before the guard so it also refreshes while a profile is being
            // loaded.
            m_RecordNumber.Enabled = m_ccbLimitRecordNumber.Enabled && m_ccbLimitRecordNumber.Checked;

            if (m_bUpdate) return;
            var currentProfile = GetCurrentProfile();
            if (currentProfile != null)
            {
                // The checkbox state and the current count are written together.
                currentProfile.Output.Settings.LimitRecordNumber = m_ccbLimitRecordNumber.Checked;
                currentProfile.Output.Settings.MaxRecords = (int)m_RecordNumber.Value;
            }
        }

        /// <summary>
        /// Fonction pour mettre à jour le nombre d'enregistrements maximum
        /// </summary>
        private void m_RecordNumber_ValueChanged(object sender, EventArgs e)
        {
            // Nothing is written while a profile is being loaded.
            if (m_bUpdate) return;

            var currentProfile = GetCurrentProfile();
            if (currentProfile != null)
            {
                currentProfile.Output.Settings.MaxRecords = (int)m_RecordNumber.Value;
            }
        }

        /// <summary>
        /// Fonction qui appelle une fonction pour sauvegarder les paramètres
        /// </summary>
        private void m_AutoFilename_Leave(object sender, EventArgs e)
        {
            // Stores the name, then adds its trimmed form to the shared MRU list, whose change
            // event refills the history list.
            SetCurrentSetting(0);
            MI2OutputSettings.MRUList.AddToList(m_AutoFilename.Text.Trim());
        }

        /// <summary>
        /// Method for notify change in current profile
        /// </summary>
        /// <param name="sender">Notifier.</param>
        /// <param name="e">Event data.</param>
        private void ctlSimpleRecord_SelectedChange(object sender, EventArgs e)
        {
            // Ignores changes made by the form itself while loading, replacing profiles or
            // refilling the list.
            if (m_bUpdate || m_bInEvent || m_bArchiveSimpleRecord) return;

            // Update profil with actual setting
            if (m_CurrentEncoder != null && (m_CurrentEncoder.EncoderState == _MIEncoderState.ES_Stopped || m_CurrentEncoder.EncoderState == _MIEncoderState.ES_Paused))
            {
                // SelectedItem is null when the selection was cleared to -1, and nothing happens
                // then.
                if (m_simpleRecordComboBox.SelectedItem != null)
                {
                    // Index 0 is the blank entry and removes every profile; a higher index
                    // replaces them all with the chosen one.
                    if (m_simpleRecordComboBox.SelectedIndex > 0)
                    {
                        // Select a setting
                        var settings = (MI2EncoderProfileSettings)m_simpleRecordComboBox.SelectedItem;
                        AddNewOutputSettings(settings);
                    }
                    else
                    {
                        // Empty selection
                        AddNewOutputSettings(null);
                    }
                }
            }
        }

        #endregion

        #region Contrôle des buttons d'enregistrement

        /// <summary>
        /// Méthode pour changer l'état en mode Record
        /// </summary>
        private void OnRecord(object sender, EventArgs e)
        {
            // The record button is enabled only while an encoder is current and stopped or paused.
            CommandRouter.RunEncoder(m_CurrentEncoder);
        }

        /// <summary>
        /// Méthode pour changer l'état en mode Idle
        /// </summary>
        private void OnStop(object sender, EventArgs e)
        {
            // The stop button is enabled only while the current encoder runs.
            CommandRouter.StopEncoder(m_CurrentEncoder);
        }
        #endregion

        #region Dispose controls

        /// <summary>
        /// Liberation des resources
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The static MRU list would otherwise keep calling into this form; failures while
            // unsubscribing are ignored, and this runs for both disposing values.
            try
            {
                MI2OutputSettings.MRUList.CollectionChanged -= OutputSettings_MRUList_CollectionChanged;
            }
            catch
            {
            }
            // Components are disposed only on an explicit Dispose, not from a finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Method required for the Designer which must not be modified
        /// with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(FrmOutput));
            m_Box = new MtsGroupBox();
            m_SplitSizeFile = new MtsLabel();
            m_btFileNamingTags = new MtsButton();
            m_AutoSaveFolder = new MtsComboBox();
            m_AutoFilename = new MtsComboBox();
            m_lFilename = new MtsLabel();
            m_lFolder = new MtsLabel();
            m_btBrowse = new MtsButton();
            m_Profiles = new MtsGroupBox();
            m_ctlSubProfiles = new FlowLayoutPanel();
            m_ccbLimitFileSize = new ObmenoCheckBox();
            m_LimitSizeBox = new MtsGroupBox();
            m_OldHourlySplitFile = new MtsLabel();
            m_RecordNumber = new MtsNumericUpDown();
            m_OldRecordFile = new MtsLabel();
            m_ccbLimitRecordNumber = new ObmenoCheckBox();
            m_LimitSize = new MtsNumericUpDown();
            m_SplitDuration = new DateTimePicker();
            m_rbSplitDuration = new MtsRadioButton();
            m_rbLimitSizeSize = new MtsRadioButton();
            m_SubProfiles = new MtsLabel();
            m_ScrollPanel = new MtsPanel();
            m_Bottom = new MtsPanel();
            m_pHGlobal = new MtsPanel();
            m_SimpleRecordProfiles = new MtsGroupBox();
            m_ccbSimpleRecord = new MtsButton();
            m_ccbPauseSimpleRecord = new MtsButton();
            m_simpleRecordComboBox = new MtsComboBox();
            m_rbHourlySplit = new MtsRadioButton();
            m_Box.SuspendLayout();
            m_Profiles.SuspendLayout();
            m_LimitSizeBox.SuspendLayout();
            ((ISupportInitialize)(m_RecordNumber)).BeginInit();
            ((ISupportInitialize)(m_LimitSize)).BeginInit();
            m_ScrollPanel.SuspendLayout();
            m_Bottom.SuspendLayout();
            m_pHGlobal.SuspendLayout();
            m_SimpleRecordProfiles.SuspendLayout();
            SuspendLayout();
            m_Box.Controls.Add(m_SplitSizeFile);
            m_Box.Controls.Add(m_btFileNamingTags);
            m_Box.Controls.Add(m_AutoSaveFolder);
            m_Box.Controls.Add(m_AutoFilename);
            m_Box.Controls.Add(m_lFilename);
            m_Box.Controls.Add(m_lFolder);
            m_Box.Controls.Add(m_btBrowse);
            m_Box.Dock = DockStyle.Top;
            m_Box.Enabled = false;
            m_Box.Location = new Point(0, 0);
            m_Box.Name = "m_Box";
            m_Box.Size = new Size(683, 107);
            m_Box.TabIndex = 1;
            m_Box.TabStop = false;
            m_Box.Text = "Save the data stream to a file";
            m_SplitSizeFile.AutoSize = true;
            m_SplitSizeFile.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(162)));
            m_SplitSizeFile.Location = new Point(8, 83);
            m_SplitSizeFile.Name = "m_SplitSizeFile";
            m_SplitSizeFile.Size = new Size(411, 14);
            m_SplitSizeFile.TabIndex = 8;
            m_SplitSizeFile.Text = "Use tag %S to add index of the splitted file to the original output file name";
            m_btFileNamingTags.Cursor = Cursors.Default;
            m_btFileNamingTags.FlatStyle = FlatStyle.Popup;
            m_btFileNamingTags.Location = new Point(560, 25);
            m_btFileNamingTags.Name = "m_btFileNamingTags";
            m_btFileNamingTags.Size = new Size(81, 23);
            m_btFileNamingTags.TabIndex = 1;
            m_btFileNamingTags.Text = "Tags";
            m_btFileNamingTags.Click += btFileNamingTags_Click;
            m_AutoSaveFolder.AutoCompleteMode = AutoCompleteMode.Suggest;
            m_AutoSaveFolder.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
            m_AutoSaveFolder.Location = new Point(94, 54);
            m_AutoSaveFolder.Name = "m_AutoSaveFolder";
            m_AutoSaveFolder.Size = new Size(458, 21);
            m_AutoSaveFolder.TabIndex = 2;
            m_AutoSaveFolder.TextChanged += m_AutoSaveFolder_TextChanged;
            m_AutoFilename.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            m_AutoFilename.AutoCompleteSource = AutoCompleteSource.ListItems;
            m_AutoFilename.Location = new Point(94, 26);
            m_AutoFilename.Name = "m_AutoFilename";
            m_AutoFilename.Size = new Size(456, 21);
            m_AutoFilename.TabIndex = 0;
            m_AutoFilename.TextChanged += m_AutoFilename_TextChanged;
            m_AutoFilename.KeyDown += OnAutoFilenameKeyDown;
            m_AutoFilename.Leave += m_AutoFilename_Leave;
            m_lFilename.Location = new Point(8, 26);
            m_lFilename.Name = "m_lFilename";
            m_lFilename.Size = new Size(82, 21);
            m_lFilename.TabIndex = 0;
            m_lFilename.Text = "Filename";
            m_lFolder.Location = new Point(8, 60);
            m_lFolder.Name = "m_lFolder";
            m_lFolder.Size = new Size(82, 21);
            m_lFolder.TabIndex = 0;
            m_lFolder.Text = "Folder";
            m_btBrowse.Cursor = Cursors.Default;
            m_btBrowse.FlatStyle = FlatStyle.Popup;
            m_btBrowse.Location = new Point(560, 53);
            m_btBrowse.Name = "m_btBrowse";
            m_btBrowse.Size = new Size(81, 23);
            m_btBrowse.TabIndex = 3;
            m_btBrowse.Text = "Browse";
            m_btBrowse.Click += btBrowse_Click;
            m_Profiles.Controls.Add(m_ctlSubProfiles);
            m_Profiles.Dock = DockStyle.Left;
            m_Profiles.Location = new Point(0, 0);
            m_Profiles.Name = "m_Profiles";
            m_Profiles.Size = new Size(101, 296);
            m_Profiles.TabIndex = 0;
            m_Profiles.TabStop = false;
            m_Profiles.Text = "Profile";
            m_ctlSubProfiles.Dock = DockStyle.Fill;
            m_ctlSubProfiles.Location = new Point(3, 16);
            m_ctlSubProfiles.Name = "m_ctlSubProfiles";
            m_ctlSubProfiles.Size = new Size(95, 277);
            m_ctlSubProfiles.TabIndex = 3;
            m_ccbLimitFileSize.AutoSize = true;
            m_ccbLimitFileSize.Location = new Point(12, 0);
            m_ccbLimitFileSize.Name = "m_ccbLimitFileSize";
            m_ccbLimitFileSize.Size = new Size(108, 17);
            m_ccbLimitFileSize.TabIndex = 4;
            m_ccbLimitFileSize.Text = "Limit File Settings";
            m_ccbLimitFileSize.CheckedChanged += m_ccbLimitFileSize_CheckedChanged;
            m_LimitSizeBox.Controls.Add(m_rbHourlySplit);
            m_LimitSizeBox.Controls.Add(m_OldHourlySplitFile);
            m_LimitSizeBox.Controls.Add(m_RecordNumber);
            m_LimitSizeBox.Controls.Add(m_OldRecordFile);
            m_LimitSizeBox.Controls.Add(m_ccbLimitRecordNumber);
            m_LimitSizeBox.Controls.Add(m_LimitSize);
            m_LimitSizeBox.Controls.Add(m_SplitDuration);
            m_LimitSizeBox.Controls.Add(m_rbSplitDuration);
            m_LimitSizeBox.Controls.Add(m_rbLimitSizeSize);
            m_LimitSizeBox.Controls.Add(m_ccbLimitFileSize);
            m_LimitSizeBox.Controls.Add(m_SubProfiles);
            m_LimitSizeBox.Dock = DockStyle.Top;
            m_LimitSizeBox.Enabled = false;
            m_LimitSizeBox.Location = new Point(0, 107);
            m_LimitSizeBox.Name = "m_LimitSizeBox";
            m_LimitSizeBox.Size = new Size(683, 133);
            m_LimitSizeBox.TabIndex = 3;
            m_LimitSizeBox.TabStop = false;
            m_OldHourlySplitFile.AutoSize = true;
            m_OldHourlySplitFile.Location = new Point(272, 108);
            m_OldHourlySplitFile.Name = "m_OldHourlySplitFile";
            m_OldHourlySplitFile.Size = new Size(30, 13);
            m_OldHourlySplitFile.TabIndex = 12;
            m_OldHourlySplitFile.Text = "Days";
            m_OldHourlySplitFile.TextAlign = ContentAlignment.MiddleLeft;
            m_RecordNumber.Enabled = false;
            m_RecordNumber.Location = new Point(191, 103);
            m_RecordNumber.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            m_RecordNumber.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            m_RecordNumber.Name = "m_RecordNumber";
            m_RecordNumber.Size = new Size(75, 20);
            m_RecordNumber.TabIndex = 11;
            m_RecordNumber.Value = new decimal(new int[] { 1, 0, 0, 0 });
            m_RecordNumber.ValueChanged += m_RecordNumber_ValueChanged;
            m_OldRecordFile.AutoSize = true;
            m_OldRecordFile.Location = new Point(270, 55);
            m_OldRecordFile.Name = "m_OldRecordFile";
            m_OldRecordFile.Size = new Size(42, 13);
            m_OldRecordFile.TabIndex = 6;
            m_OldRecordFile.Text = "";
            m_OldRecordFile.TextAlign = ContentAlignment.MiddleLeft;
            m_ccbLimitRecordNumber.AutoSize = true;
            m_ccbLimitRecordNumber.Location = new Point(26, 109);
            m_ccbLimitRecordNumber.Name = "m_ccbLimitRecordNumber";
            m_ccbLimitRecordNumber.Size = new Size(84, 17);
            m_ccbLimitRecordNumber.TabIndex = 9;
            m_ccbLimitRecordNumber.Text = "Max Files";
            m_ccbLimitRecordNumber.CheckedChanged += ctlLimitSize_SelectedChange;
            m_LimitSize.Location = new Point(154, 51);
            m_LimitSize.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
            m_LimitSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            m_LimitSize.Name = "m_LimitSize";
            m_LimitSize.Size = new Size(112, 20);
            m_LimitSize.TabIndex = 6;
            m_LimitSize.Value = new decimal(new int[] { 1, 0, 0, 0 });
            m_LimitSize.ValueChanged += m_LimitSize_ValueChanged;
            m_SplitDuration.CustomFormat = "HH:mm:ss";
            m_SplitDuration.Enabled = false;
            m_SplitDuration.Format = DateTimePickerFormat.Custom;
            m_SplitDuration.Location = new Point(154, 23);
            m_SplitDuration.Name = "m_SplitDuration";
            m_SplitDuration.ShowUpDown = true;
            m_SplitDuration.Size = new Size(112, 20);
            m_SplitDuration.TabIndex = 8;
            m_SplitDuration.Value = new DateTime(2005, 7, 6, 0, 0, 0, 0);
            m_SplitDuration.ValueChanged += m_SplitDuration_ValueChanged;
            m_rbSplitDuration.Enabled = false;
            m_rbSplitDuration.Location = new Point(26, 23);
            m_rbSplitDuration.Name = "m_rbSplitDuration";
            m_rbSplitDuration.Size = new Size(122, 25);
            m_rbSplitDuration.TabIndex = 7;
            m_rbSplitDuration.Text = "Enable";
            m_rbSplitDuration.CheckedChanged += ModifyParameters;
            m_rbLimitSizeSize.Location = new Point(26, 51);
            m_rbLimitSizeSize.Name = "m_rbLimitSizeSize";
            m_rbLimitSizeSize.Size = new Size(122, 25);
            m_rbLimitSizeSize.TabIndex = 5;
            m_rbLimitSizeSize.Text = "Enable";
            m_rbLimitSizeSize.CheckedChanged += ModifyParameters;
            m_SubProfiles.AutoSize = true;
            m_SubProfiles.Location = new Point(269, 26);
            m_SubProfiles.Name = "m_SubProfiles";
            m_SubProfiles.Size = new Size(61, 13);
            m_SubProfiles.TabIndex = 6;
            m_SubProfiles.Text = "Split Output:";
            m_SubProfiles.TextAlign = ContentAlignment.MiddleLeft;
            m_ScrollPanel.AutoScroll = true;
            m_ScrollPanel.Controls.Add(m_LimitSizeBox);
            m_ScrollPanel.Controls.Add(m_Box);
            m_ScrollPanel.Dock = DockStyle.Fill;
            m_ScrollPanel.Location = new Point(0, 50);
            m_ScrollPanel.Name = "m_ScrollPanel";
            m_ScrollPanel.Size = new Size(683, 246);
            m_ScrollPanel.TabIndex = 7;
            m_Bottom.Controls.Add(m_ScrollPanel);
            m_Bottom.Controls.Add(m_pHGlobal);
            m_Bottom.Dock = DockStyle.Fill;
            m_Bottom.Location = new Point(101, 0);
            m_Bottom.Name = "m_Bottom";
            m_Bottom.Size = new Size(683, 296);
            m_Bottom.TabIndex = 8;
            m_pHGlobal.Controls.Add(m_SimpleRecordProfiles);
            m_pHGlobal.Dock = DockStyle.Top;
            m_pHGlobal.Location = new Point(0, 0);
            m_pHGlobal.Name = "m_pHGlobal";
            m_pHGlobal.Size = new Size(683, 50);
            m_pHGlobal.TabIndex = 9;
            m_SimpleRecordProfiles.Controls.Add(m_ccbSimpleRecord);
            m_SimpleRecordProfiles.Controls.Add(m_ccbPauseSimpleRecord);
            m_SimpleRecordProfiles.Controls.Add(m_simpleRecordComboBox);
            m_SimpleRecordProfiles.Dock = DockStyle.Fill;
            m_SimpleRecordProfiles.Enabled = false;
            m_SimpleRecordProfiles.Location = new Point(0, 0);
            m_SimpleRecordProfiles.Name = "m_SimpleRecordProfiles";
            m_SimpleRecordProfiles.Size = new Size(683, 50);
            m_SimpleRecordProfiles.TabIndex = 4;
            m_SimpleRecordProfiles.TabStop = false;
            m_SimpleRecordProfiles.Text = "";
            m_ccbSimpleRecord.Enabled = false;
            m_ccbSimpleRecord.Image = Resources.record;
            m_ccbSimpleRecord.Location = new Point(408, 14);
            m_ccbSimpleRecord.Name = "m_ccbSimpleRecord";
            m_ccbSimpleRecord.Size = new Size(36, 30);
            m_ccbSimpleRecord.TabIndex = 5;
            m_ccbSimpleRecord.UseVisualStyleBackColor = true;
            m_ccbSimpleRecord.Click += OnRecord;
            m_ccbPauseSimpleRecord.Enabled = false;
            m_ccbPauseSimpleRecord.Image = Resources.stop;
            m_ccbPauseSimpleRecord.Location = new Point(449, 14);
            m_ccbPauseSimpleRecord.Name = "m_ccbPauseSimpleRecord";
            m_ccbPauseSimpleRecord.Size = new Size(36, 30);
            m_ccbPauseSimpleRecord.TabIndex = 6;
            m_ccbPauseSimpleRecord.UseVisualStyleBackColor = true;
            m_ccbPauseSimpleRecord.Click += OnStop;
            m_simpleRecordComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            m_simpleRecordComboBox.FormattingEnabled = true;
            m_simpleRecordComboBox.Location = new Point(10, 20);
            m_simpleRecordComboBox.Name = "m_simpleRecordComboBox";
            m_simpleRecordComboBox.Size = new Size(378, 21);
            m_simpleRecordComboBox.TabIndex = 1;
            m_simpleRecordComboBox.SelectedIndexChanged += ctlSimpleRecord_SelectedChange;
            m_rbHourlySplit.Location = new Point(26, 77);
            m_rbHourlySplit.Name = "m_rbHourlySplit";
            m_rbHourlySplit.Size = new Size(162, 25);
            m_rbHourlySplit.TabIndex = 15;
            m_rbHourlySplit.Text = "Enable Hourly split";
            m_rbHourlySplit.CheckedChanged += ModifyParameters;
            ClientSize = new Size(784, 296);
            Padding = new Padding(1);
            Controls.Add(m_Bottom);
            Controls.Add(m_Profiles);
            Name = "FrmOutput";
            Text = "Output";
            TopLevel = false;
            m_Box.ResumeLayout(false);
            m_Box.PerformLayout();
            m_Profiles.ResumeLayout(false);
            m_LimitSizeBox.ResumeLayout(false);
            m_LimitSizeBox.PerformLayout();
            ((ISupportInitialize)(m_RecordNumber)).EndInit();
            ((ISupportInitialize)(m_LimitSize)).EndInit();
            m_ScrollPanel.ResumeLayout(false);
            m_Bottom.ResumeLayout(false);
            m_pHGlobal.ResumeLayout(false);
            m_SimpleRecordProfiles.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
