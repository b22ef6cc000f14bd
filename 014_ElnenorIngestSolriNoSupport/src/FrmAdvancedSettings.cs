/*
 * Shows the transfer settings in a dialog and writes the user's choices back into the settings
 * object it was given. The constructor builds the controls, replaces label texts with localized
 * statements, fills the mode list and then loads the current values. OK copies the control values
 * into that same object, while Cancel closes without touching it.
 */
using System;
using System.Windows.Forms;
using Ingest.Services;
using Engine.Utility.Language;
using Elnenor.Forms;

namespace Elnenor.Ingest.SolriNoSupport
{
    public partial class FrmAdvancedSettings : ObmenoForm
    {
        FCFileSystemSettings m_Settings;

        public FrmAdvancedSettings(FCFileSystemSettings sett)
        {
            InitializeComponent();

            loadLanguageTexts();

            // Must run before loadSettings, since selecting the stored mode only works once the
            // enum values are in the list.
            fillTransferTypes();

            m_Settings = sett;
            loadSettings();
        }

        void loadLanguageTexts()
        {
            var lang = ServiceLocator.GetService<IObmenoLanguageProvider>();
            // Without a language provider the designer's English texts stay in place.
            if (lang == null) return;

            Text = lang.GetStatement("General", "Settings");
            m_lblTargetKbps.Text = lang.GetStatement("General", "UnitKbps");
            m_lblStartKbps.Text = lang.GetStatement("General", "UnitKbps");
            m_btnOK.Text = lang.GetStatement("General", "OK");
            m_btnCancel.Text = lang.GetStatement("General", "Cancel");

            m_lblStartBitrate.Text = lang.GetStatement("TransferSettings", "StartBitrate");
            m_lblTargetBitrate.Text = lang.GetStatement("TransferSettings", "TargetBitrate");
            m_lblTransferMode.Text = lang.GetStatement("TransferSettings", "TransferMode");
            m_chkUseCongestionControl.Text = lang.GetStatement("TransferSettings", "UseCongestionControl");
            m_chkVerifyIntegrity.Text = lang.GetStatement("TransferSettings", "CheckIntegrity");            
        }

        void fillTransferTypes()
        {
            // Enum.GetValues yields FTP, HTTP, UDP in value order, and the items are the enum
            // values themselves, not strings.
            foreach (TransferModeTypes t in Enum.GetValues(typeof(TransferModeTypes)))
                m_cmbTransferMode.Items.Add(t);
        }

        void loadSettings()
        {
            if (m_Settings == null) return;

            // Values outside the controls' range of 10 to 100000000 make these assignments throw.
            m_numTargetBitrate.Value = m_Settings.TargetBitrate;
            m_numStartBitrate.Value = m_Settings.StartBitrate;
            m_cmbTransferMode.SelectedItem = (TransferModeTypes)m_Settings.TransferMode;
            m_chkUseCongestionControl.Checked = m_Settings.UseCongestionControl;
            m_chkVerifyIntegrity.Checked = m_Settings.VerifyIntegrity;
        }

        void applySettings()
        {
            // With no settings object, OK still closes the dialog with DialogResult.OK, but
            // nothing is stored.
            if (m_Settings == null) return;

            // The decimal control values are cast to int, dropping any fraction.
            m_Settings.TargetBitrate = (int)m_numTargetBitrate.Value;
            m_Settings.StartBitrate = (int)m_numStartBitrate.Value;
            // Keeps the stored mode if no mode is selected, which happens when the stored mode
            // matched none of the items.
            if (m_cmbTransferMode.SelectedItem != null)
                m_Settings.TransferMode = (int)(TransferModeTypes)m_cmbTransferMode.SelectedItem;
            m_Settings.UseCongestionControl = m_chkUseCongestionControl.Checked;
            m_Settings.VerifyIntegrity = m_chkVerifyIntegrity.Checked;
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            applySettings();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
