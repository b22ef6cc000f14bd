/*
 * Shows two check boxes for warning options and maps them onto a DialogAndWarningSettings object.
 * The constructor copies the caller's settings into a private working copy and fills the boxes
 * from it. SaveSettings writes the boxes back into that copy, and Save, which ApplyChanges also
 * reaches, then copies it into the caller's object. Until Save runs, the object passed in stays as
 * it was, so cancelling needs no undo. Captions come from the language provider when one is given;
 * otherwise the designer text stays.
 */
using Engine.Utility.Language;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using System;
using System.Windows.Forms;

namespace Engine.Forms.Settings
{
    /// <summary>
    /// Settings form for warning.
    /// </summary>
    public class FrmWarningSettings : FrmMI2SettingsBase, Ingest.Services.UI.IApplicationSettingsPage
    {
        #region /              --- MEMBERS ---                  /

        // settings objects
        private DialogAndWarningSettings m_Settings;
		/// <summary>
		/// Working copy that the form edits; only Save copies it back into m_Settings.
		/// </summary>
		private DialogAndWarningSettings m_SettingsTemp;

		// language service
		private IObmenoLanguageProvider m_lanGageProvider;

        /// <summary>
        /// Whether the settings of the form is changed.
        /// </summary>
        public bool IsSettingsChanged
        {
            get
            {
                return _IsSettingsChanged;
            }
        }
		private bool _IsSettingsChanged;
		/// <summary>
		/// Triggers before settings are saves by Save().
		/// </summary>
		public event EventHandler BeforeSaveSettings;

		private System.ComponentModel.IContainer components;

        #endregion

        #region /              --- CONSTRUCTOR ---              /

        /// <summary>
        /// Creates a new FrmWarningSettings object.
        /// </summary>
        /// <param name="sett"></param>
        public FrmWarningSettings(DialogAndWarningSettings sett, IObmenoLanguageProvider lang)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// dil
			m_lanGageProvider = lang;

			// assign sett
			m_Settings = sett;

			// temp
			m_SettingsTemp = new DialogAndWarningSettings();
			// Copying into a separate object keeps edits out of the caller's settings until Save
			// runs. sett must not be null here, or this call throws a NullReferenceException.
			m_Settings.CopyTo(m_SettingsTemp);

			// set statements
			SetStatements();

            // LoadSettings runs while m_LoadingCompleted is false, and the flag turns true only
            // once the boxes hold the stored values.
            m_LoadingCompleted = false;
            LoadSettings();
            m_LoadingCompleted = true;
		}

        #endregion

        #region /              --- METHODS ---                  /

        private void SetStatements()
        {
            var lang = m_lanGageProvider;
            // Without a provider, the English captions set in InitializeComponent stay in place.
            if (lang == null)
                return;

            groupBox1.Text = lang.GetStatement(MtsLanguageLayer.APPLICATION, MtsLanguageLayer.APPLICATION);
            cb_ShowReminderMes.Text = lang.GetStatement(MtsLanguageLayer.APPLICATION, MtsLcId.LBL_SHOW_REMINDER_MESSAGE);
            dontShowAudioEncoderAgainCheckBox.Text = lang.GetStatement(MtsLanguageLayer.APPLICATION, "DontShowAudioEncoderErrorAgain");
        }

        /// <summary>
        /// Save settings
        /// </summary>
        public void Save()
        {
            // Order matters: the check box states must reach m_SettingsTemp before it is copied,
            // or the copy would carry the previous values.
            this.SaveSettings();            
            m_SettingsTemp.CopyTo(m_Settings);
        }

        public bool ApplyChanges()
        {
            Save();
            // Reports success whenever Save returns without throwing.
            return true;
        }

        public void Release()
        {
            
        }

        /// <summary>
        /// Save settings.
        /// </summary>
        public void SaveSettings()
        {
            // The reminder box is captioned as "show", so its checked state is stored inverted as
            // the disable flag.
            m_SettingsTemp.DisableMaintenanceWarning = !cb_ShowReminderMes.Checked;
            m_SettingsTemp.DisableEncoderErrorMessages = dontShowAudioEncoderAgainCheckBox.Checked;
        }

        /// <summary>
        /// Load settings.
        /// </summary>
        public void LoadSettings()
        {
            // This is the inverse of SaveSettings, so a load followed by a save leaves both flags
            // unchanged.
            cb_ShowReminderMes.Checked = !m_SettingsTemp.DisableMaintenanceWarning;
            dontShowAudioEncoderAgainCheckBox.Checked = m_SettingsTemp.DisableEncoderErrorMessages;
        }

        /// <summary>
        /// Cancel changes
        /// </summary>
        public void CancelChanges()
        {
            // Edits live only in the check boxes and m_SettingsTemp until Save runs, so cancelling
            // leaves m_Settings as it was.
            Release();
        }

        /// <summary>
        /// Release resources
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // InitializeComponent here never assigns components, so it stays null unless
                // something else sets it.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

		private MtsGroupBox groupBox1;
		private ObmenoCheckBox dontShowAudioEncoderAgainCheckBox;
		private ObmenoCheckBox cb_ShowReminderMes;
		/// <summary>
		/// Component Designer generated code
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBox1 = new Elnenor.Forms.Controls.MtsGroupBox();
			this.cb_ShowReminderMes = new Elnenor.Forms.Controls.ObmenoCheckBox();
			this.dontShowAudioEncoderAgainCheckBox = new Elnenor.Forms.Controls.ObmenoCheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.dontShowAudioEncoderAgainCheckBox);
			this.groupBox1.Controls.Add(this.cb_ShowReminderMes);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(376, 300);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "groupBox1";
			// 
			// cb_ShowReminderMes
			// 
			this.cb_ShowReminderMes.AutoSize = true;
			this.cb_ShowReminderMes.Location = new System.Drawing.Point(10, 22);
			this.cb_ShowReminderMes.Name = "cb_ShowReminderMes";
			this.cb_ShowReminderMes.Size = new System.Drawing.Size(184, 18);
			this.cb_ShowReminderMes.TabIndex = 1;
			this.cb_ShowReminderMes.Text = "Show the reminder message";
			// 
			// dontShowAudioEncoderAgainCheckBox
			// 
			this.dontShowAudioEncoderAgainCheckBox.AutoSize = true;
			this.dontShowAudioEncoderAgainCheckBox.Location = new System.Drawing.Point(10, 51);
			this.dontShowAudioEncoderAgainCheckBox.Name = "dontShowAudioEncoderAgainCheckBox";
			this.dontShowAudioEncoderAgainCheckBox.Size = new System.Drawing.Size(256, 18);
			this.dontShowAudioEncoderAgainCheckBox.TabIndex = 2;
			this.dontShowAudioEncoderAgainCheckBox.Text = "Do not show audio encoder warning message again";
			// 
			// FrmWarningSettings
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Caption = "FrmWarningSettings";
			this.ClientSize = new System.Drawing.Size(376, 300);
			this.Controls.Add(this.groupBox1);
			this.Name = "FrmWarningSettings";
			this.Text = "FrmWarningSettings";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);

		}

        #endregion
	}
}
