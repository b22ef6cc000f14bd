/*
 * Edits the playback part of the application settings on a settings page. The constructor copies
 * the supplied settings into a private working copy and fills the radio buttons and path box from
 * the original. Save first writes the controls into the working copy through SaveSettings, then
 * copies that copy back onto the original object. Only the choose option enables the browse button
 * and the path box, and the path box is read-only, so a player path can only be set through the
 * file dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ingest.Services;
using Engine.Settings;
using Engine.Utility.Language;
using Engine.Controls;
using System.IO;
using Ingest.Services.UI;

namespace Engine.Forms.Settings
{
    /// <summary>
    /// MI-2 playback settings form implementation
    /// </summary>
    public class FrmMI2PlaybackSettings : FrmMI2SettingsBase, IFrmMI2SettingsBase, IApplicationSettingsPage, IDisposable
    {
        // Main settings to edit
        private MIPlaybackSettings m_MISettings = null;

        // A copy for editing, this is what is actually updated on the form
        private MIPlaybackSettings m_MISettingsCopy = null;

        // Language
        private IObmenoLanguageProvider m_LanguageProvider = null;

		// Indicate if settings has changed
		private bool m_IsSettingsChanged = false;

        private System.ComponentModel.IContainer components = null;
        private Elnenor.Forms.Controls.MtsGroupBox gbPlayer;
        private Elnenor.Forms.Controls.MtsRadioButton rbChoose;
        private Elnenor.Forms.Controls.MtsRadioButton rbMediaplayerclassic;
        private Elnenor.Forms.Controls.MtsRadioButton rbShellplay;
        private Elnenor.Forms.Controls.ObmenoTextBox tbPlayer;
        private Elnenor.Forms.Controls.MtsButton btnChoose;

		public bool IsSettingsChanged
		{
			get
			{
				return m_IsSettingsChanged;
			}
		}

		// Event to inform that settings are about to be changed
		public event EventHandler BeforeSaveSettings;

		/// <summary>
		/// Constructor
		/// </summary>
		public FrmMI2PlaybackSettings(MIPlaybackSettings sett, IObmenoLanguageProvider lang)
        {
            // The provider is stored before SetPageText reads it, and InitializeComponent must run
            // first so the controls being labelled exist.
            m_LanguageProvider = lang;
            InitializeComponent();
            SetPageText();

            this.m_MISettings = sett;
            // LoadSettings below reads the original settings, not this copy; the copy only takes
            // form values when SaveSettings runs.
            this.m_MISettings.CopyTo(this.m_MISettingsCopy = new MIPlaybackSettings());
            m_LoadingCompleted = false;
            this.LoadSettings();
            m_LoadingCompleted = true;
        }

        /// <summary>
        /// Set the language for the page
        /// </summary>
        private void SetPageText()
        {
            IObmenoLanguageProvider prvLanguage = m_LanguageProvider;
            // Without a provider the designer texts stay in place.
            if (prvLanguage == null)
                return;
            this.gbPlayer.Text = prvLanguage.GetStatement(LanguageConstants.APPLICATION_SETTINGS, LanguageConstants.PLAYBACK);
            this.rbShellplay.Text = prvLanguage.GetStatement(LanguageConstants.APPLICATION_SETTINGS, LanguageConstants.SHELLPLAY);
            this.rbMediaplayerclassic.Text = prvLanguage.GetStatement(LanguageConstants.APPLICATION_SETTINGS, LanguageConstants.MEDIA_PLAYER_CLASSIC);
            this.rbChoose.Text = prvLanguage.GetStatement(LanguageConstants.APPLICATION_SETTINGS, LanguageConstants.CHOOSE);
            this.btnChoose.Text = prvLanguage.GetStatement(LanguageConstants.GENERAL_TITLE, LanguageConstants.BROWSE);
        }

        /// <summary>
        /// Updates the content of the screen from the settings object
        /// </summary>
        public void LoadSettings()
        {
            // An Ingest choice is rewritten to SistemDeafult on the original settings object
            // itself, so rbMediaplayerclassic ends up checked for it.
            if (this.m_MISettings.PlayerChoice == MIPlaybackSettings.PlaybackOption.Ingest)
                this.m_MISettings.PlayerChoice = MIPlaybackSettings.PlaybackOption.SistemDeafult;

            // A choice matching none of these branches leaves the current radio selection
            // unchanged; on first load that is rbMediaplayerclassic, which the designer checks.
            if (this.m_MISettings.PlayerChoice == MIPlaybackSettings.PlaybackOption.Ingest)
                rbShellplay.Checked = true;
            else if (this.m_MISettings.PlayerChoice == MIPlaybackSettings.PlaybackOption.SistemDeafult)
                rbMediaplayerclassic.Checked = true;
            else if (this.m_MISettings.PlayerChoice == MIPlaybackSettings.PlaybackOption.UserSelected)
                rbChoose.Checked = true;

            // The stored path is shown whatever the choice, though the box is only enabled while
            // rbChoose is checked.
            this.tbPlayer.Text = this.m_MISettings.PlayerPath;
        }

        /// <summary>
        /// Implement to persist any content on the page
        /// </summary>
        public void Save()
        {
            // Order matters: the working copy must hold the form values before it is copied onto
            // the original.
            this.SaveSettings();
            this.m_MISettingsCopy.CopyTo(this.m_MISettings);
        }

        public bool ApplyChanges()
        {
            // Saving has no failure path here, so this always returns true.
            this.Save();
            return true;
        }
        /// <summary>
        /// Saves the content of the settings from the screen
        /// </summary>
        public void SaveSettings()
        {
            // A chosen player whose path is blank falls back to rbMediaplayerclassic, and so does
            // a path to no existing file. For example, "   " trims to length 0. The fallback is
            // visible on the form.
            if (rbChoose.Checked)
            {
                if (tbPlayer.Text.Trim().Length == 0)
                {
                    rbMediaplayerclassic.Checked = true;
                }
                else if (!File.Exists(tbPlayer.Text))
                {
                    rbMediaplayerclassic.Checked = true;
                }
            }
            if (rbShellplay.Checked)
                this.m_MISettingsCopy.PlayerChoice = MIPlaybackSettings.PlaybackOption.Ingest;
            else if (rbMediaplayerclassic.Checked)
                this.m_MISettingsCopy.PlayerChoice = MIPlaybackSettings.PlaybackOption.SistemDeafult;
            else if (rbChoose.Checked)
                this.m_MISettingsCopy.PlayerChoice = MIPlaybackSettings.PlaybackOption.UserSelected;

            // The path is stored even when another option is selected.
            this.m_MISettingsCopy.PlayerPath = this.tbPlayer.Text;
        }
        /// <summary>
        /// Release any resources
        /// </summary>
        public void Release()
        {
        }
        /// <summary>
        /// Cancel any changes to the content on the page
        /// </summary>
        public void CancelChanges()
        {
            // Release has an empty body, so cancelling leaves the working copy and the controls as
            // they are.
            this.Release();
        }
        private void btnChoose_Click(object p_sender, EventArgs p_e)
        {
            string selectFile = DialogHelper.SelectFile("exe|*.exe", null);

            // A null result leaves the current path in place.
            if (selectFile != null)
            {
                tbPlayer.Text = selectFile;
            }
        }
        private void rbCombine_CheckedChanged(object p_sender, EventArgs p_e)
        {
            // Wired to rbChoose only. The radios share a group, so selecting another option
            // unchecks rbChoose and raises this too, which disables the button and box.
            this.btnChoose.Enabled = this.tbPlayer.Enabled = this.rbChoose.Checked;
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// rbShellplay is created hidden and rbMediaplayerclassic starts checked. The path box and
        /// browse button start disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbPlayer = new Elnenor.Forms.Controls.MtsGroupBox();
            this.btnChoose = new Elnenor.Forms.Controls.MtsButton();
            this.tbPlayer = new Elnenor.Forms.Controls.ObmenoTextBox();
            this.rbChoose = new Elnenor.Forms.Controls.MtsRadioButton();
            this.rbMediaplayerclassic = new Elnenor.Forms.Controls.MtsRadioButton();
            this.rbShellplay = new Elnenor.Forms.Controls.MtsRadioButton();
            this.gbPlayer.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbPlayer
            // 
            this.gbPlayer.Controls.Add(this.btnChoose);
            this.gbPlayer.Controls.Add(this.tbPlayer);
            this.gbPlayer.Controls.Add(this.rbChoose);
            this.gbPlayer.Controls.Add(this.rbMediaplayerclassic);
            this.gbPlayer.Controls.Add(this.rbShellplay);
            this.gbPlayer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbPlayer.Location = new System.Drawing.Point(0, 0);
            this.gbPlayer.Name = "gbPlayer";
            this.gbPlayer.Size = new System.Drawing.Size(471, 322);
            this.gbPlayer.TabIndex = 0;
            this.gbPlayer.TabStop = false;
            this.gbPlayer.Text = LanguageConstants.PLAYBACK;
            // 
            // btnChoose
            // 
            this.btnChoose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnChoose.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnChoose.Enabled = false;
            this.btnChoose.Location = new System.Drawing.Point(388, 71);
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.Size = new System.Drawing.Size(78, 23);
            this.btnChoose.TabIndex = 4;
            this.btnChoose.Text = LanguageConstants.BROWSE;
            this.btnChoose.Click += new System.EventHandler(this.btnChoose_Click);
            // 
            // tbPlayer
            // 
            this.tbPlayer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbPlayer.Enabled = false;
            this.tbPlayer.Location = new System.Drawing.Point(27, 72);
            this.tbPlayer.Name = "tbPlayer";
            this.tbPlayer.ReadOnly = true;
            this.tbPlayer.Size = new System.Drawing.Size(357, 22);
            this.tbPlayer.TabIndex = 3;
            // 
            // rbChoose
            // 
            this.rbChoose.AutoSize = true;
            this.rbChoose.Location = new System.Drawing.Point(11, 49);
            this.rbChoose.Name = "rbChoose";
            this.rbChoose.Size = new System.Drawing.Size(142, 18);
            this.rbChoose.TabIndex = 2;
            this.rbChoose.Text = "Choose player";
            this.rbChoose.UseVisualStyleBackColor = true;
            this.rbChoose.CheckedChanged += new System.EventHandler(this.rbCombine_CheckedChanged);
            // 
            // rbMediaplayerclassic
            // 
            this.rbMediaplayerclassic.AutoSize = true;
            this.rbMediaplayerclassic.Checked = true;
            this.rbMediaplayerclassic.Location = new System.Drawing.Point(11, 25);
            this.rbMediaplayerclassic.Name = "rbMediaplayerclassic";
            this.rbMediaplayerclassic.Size = new System.Drawing.Size(165, 18);
            this.rbMediaplayerclassic.TabIndex = 1;
            this.rbMediaplayerclassic.TabStop = true;
            this.rbMediaplayerclassic.Text = "Media Player Classic";
            this.rbMediaplayerclassic.UseVisualStyleBackColor = true;
            // 
            // rbShellplay
            // 
            this.rbShellplay.AutoSize = true;
            this.rbShellplay.Location = new System.Drawing.Point(11, 101);
            this.rbShellplay.Name = "rbShellplay";
            this.rbShellplay.Size = new System.Drawing.Size(172, 18);
            this.rbShellplay.TabIndex = 0;
            this.rbShellplay.Text = "Shell play";
            this.rbShellplay.UseVisualStyleBackColor = true;
            this.rbShellplay.Visible = false;
            // 
            // FrmMI2PlaybackSettings
            // 
            this.ClientSize = new System.Drawing.Size(471, 322);
            this.Controls.Add(this.gbPlayer);
            this.Name = "FrmMI2PlaybackSettings";
            this.gbPlayer.ResumeLayout(false);
            this.gbPlayer.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
