/*
 * Edits a DevicePreset in a dialog. The constructor binds the preset's matrix and connection
 * settings to two built-in tabs and adds one tab for each extra settings panel type the plugin
 * info lists. On OK, each editor is asked in turn to save, and the dialog closes with OK only if
 * all of them succeed. Cancel closes with Cancel, and Preset returns the same reference that was
 * passed in.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Engine.Extensibility.Switchers;
using Engine.Controls.Communication;
using Engine.Utility;
using Ingest.Services;
using Engine.Utility.Language;
using Elnenor.Forms;

namespace MatrixSwitchControl
{
    public partial class FrmDevicePreset : ObmenoForm
    {
        #region Members

        private DevicePreset m_Preset;
        private MatrixSwitcherBase m_SwitcherPlugin;
        /// <summary>
        /// Null unless the plugin info lists extra panel types; otherwise it holds one panel per
        /// type, in list order.
        /// </summary>
        private List<IPluginSettingsPanel> m_AdditionalPanels;
        private SwitcherPluginInfo m_PluginInfo;

        #endregion Members

        #region Constructors

        /// <summary>
        /// plgInfo must be a SwitcherPluginInfo, or the cast throws. InitializeComponent must run
        /// before the other two calls, because they write to controls it creates, and
        /// loadLanguageTexts also reads m_Preset.Name.
        /// </summary>
        internal FrmDevicePreset(DevicePreset prst, MatrixSwitcherBase swPlugin, Engine.Extensibility.PluginInfo plgInfo)
        {
            m_Preset = prst;
            m_SwitcherPlugin = swPlugin;
            m_PluginInfo = (SwitcherPluginInfo)plgInfo;

            InitializeComponent();
            loadLanguageTexts();
            loadSettings();
        }

        #endregion Constructors

        #region Properties

        public DevicePreset Preset
        {
            get { return m_Preset; }
        }

        #endregion Properties

        #region Private control handling

        private void loadLanguageTexts()
        {
            var langProv = ServiceLocator.GetService<IObmenoLanguageProvider>();
            m_btnOK.Text = langProv.GetStatement("General", "OK");
            m_btnCancel.Text = langProv.GetStatement("General", "Cancel");
            // The DevPrst statement is used as a format string, with the preset name as its first
            // argument.
            Text = string.Format(langProv.GetStatement("SwitchControl", "DevPrst"), m_Preset.Name);
            m_tabMatrixSettings.Text = langProv.GetStatement("SwitchControl", "MatrixSet");
            m_tabConnection.Text = langProv.GetStatement("SwitchControl", "ConSet");
        }

        private void loadSettings()
        {
            m_ctrlMatrixSettings.Settings = m_Preset.MatrixSettings;
            m_ctrlConSettings.SupportedConnections = m_SwitcherPlugin.GetSupportedConnectionTypes();
            m_ctrlConSettings.Settings = m_Preset.ConnectionSettings;

            // load additional plugin settings panels
            if ((m_PluginInfo.AdditionalSettingsPanels != null) && (m_PluginInfo.AdditionalSettingsPanels.Count > 0))
            {
                // The extra panels are created only when at least one type is listed; otherwise
                // m_AdditionalPanels stays null, and saveSettings checks for that.
                m_AdditionalPanels = new List<IPluginSettingsPanel>(m_PluginInfo.AdditionalSettingsPanels.Count);
                for (int i = 0; i < m_PluginInfo.AdditionalSettingsPanels.Count; ++i)
                {
                    // Each listed type needs a public parameterless constructor, must implement
                    // IPluginSettingsPanel and must derive from Control, or creation or one of the
                    // casts throws.
                    IPluginSettingsPanel panel = (IPluginSettingsPanel)Activator.CreateInstance(m_PluginInfo.AdditionalSettingsPanels[i]);
                    panel.LoadSettings(m_Preset, m_SwitcherPlugin, m_PluginInfo);
                    m_AdditionalPanels.Add(panel);

                    // New tabs are appended after the two built-in ones in list order, so the
                    // first extra panel sits at tab index 2.
                    TabPage newTab = new TabPage(panel.Title);
                    var panelAsCtrl = (Control)panel;
                    panelAsCtrl.Dock = DockStyle.Fill;
                    newTab.Controls.Add(panelAsCtrl);
                    m_tbcSettings.TabPages.Add(newTab);
                }
            }
        }

        /// <summary>
        /// Saves in a fixed order: matrix, then connection, then the extra panels. It returns false
        /// at the first editor that refuses, so later editors are not saved while earlier ones
        /// already have been.
        /// </summary>
        private bool saveSettings()
        {
            if (!m_ctrlMatrixSettings.SaveSettings())
            {
                return false;
            }

            if (!m_ctrlConSettings.SaveSettings())
            {
                return false;
            }

            if (m_AdditionalPanels != null)
            {
                for (int i = 0; i < m_AdditionalPanels.Count; ++i)
                {
                    if (!m_AdditionalPanels[i].SaveSettings())
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // If saving fails, the dialog stays open with DialogResult unchanged, so the user can
            // correct the input.
            if (saveSettings())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        #endregion Private control handling
    }
}
