/*
 * Lets the user pick a connection type and shows the matching COM or LAN settings control in a
 * panel below the type list. Assigning Settings takes the COM settings, LAN settings and type out
 * of one DeviceConnectionSettings and selects that type, and the selection handler then swaps the
 * child control in the panel. The child controls are created on first use and reused afterwards.
 * They edit the same settings objects that SaveSettings later writes back into the connection
 * settings.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.ComponentModel;

using Ingest.Services;

using Elnenor.Forms;
using Elnenor.Forms.Controls;

using Elnenor.Communication;
using Elnenor.Communication.COM;
using Elnenor.Communication.TCP;

using Engine.Utility.Language;

namespace Engine.Controls.Communication
{
    // ***********
    // This control allows the user to select
    // COM and LAN port settings. 
    // ***********
    public class CtrlConSettings : MtsUserControl
    {
        public CtrlConSettings()
        {
            InitializeComponent();
            loadLanguageTexts();
        }

        /// <summary>
        /// Follows the combo box selection; showSettings and SaveSettings branch on it.
        /// </summary>
        ObmenoConnectionType m_ConType;
        /// <summary>
        /// Taken from the assigned Settings, or created empty by showSettings when missing;
        /// SaveSettings stores them back.
        /// </summary>
        MtsCOMSettings m_COMSettings;
        ObmenoLANSettings m_LANSettings;

        /// <summary>
        /// Created on first need and kept, so switching types back and forth reuses one instance of
        /// each.
        /// </summary>
        CtrlCOMSettings m_ctrlCOM;
        CtrlLANSettings m_ctrlLAN;

        private IContainer components;
        private MtsLabel m_lblConType;
        private MtsComboBox m_cmbConType;
        private MtsPanel m_pnlSettings;

        /// <summary>
        /// Items must be ObmenoConnectionType values, because the selection handler casts to that
        /// type. Assign this before Settings so the stored type can be found.
        /// </summary>
        public List<ObmenoConnectionType> SupportedConnections
        {
            set
            {
                m_cmbConType.Items.Clear();
                for (int i = 0; i < value.Count; i++)
                {
                    m_cmbConType.Items.Add(value[i]);
                }
            }
        }

        DeviceConnectionSettings m_Settings;

        public DeviceConnectionSettings Settings
        {
            get
            {
                return m_Settings;
            }
            set
            {
                // A null assignment becomes a new DeviceConnectionSettings, so after the first
                // assignment m_Settings is never null.
                if (value == null) value = new DeviceConnectionSettings();

                m_Settings = value;

                m_COMSettings = m_Settings.COMSettings;
                m_LANSettings = m_Settings.LANSettings;
                m_ConType = m_Settings.ConnectionType;

                // Changing SelectedItem raises SelectedIndexChanged, which calls showSettings;
                // when the type is unchanged no event fires, so showSettings is called directly to
                // load the new settings objects.
                object previous = m_cmbConType.SelectedItem;
                m_cmbConType.SelectedItem = m_ConType;
                if (Equals(previous, m_ConType)) showSettings();
            }
        }

        private void loadLanguageTexts()
        {
            IObmenoLanguageProvider lang = Ingest.Services.ServiceLocator.GetService<IObmenoLanguageProvider>();

            if (lang == null)
                return;

            m_lblConType.Text = lang.GetStatement("SwitchControl", "ConType");
        }

        private void showSettings()
        {
            // Clear removes the child control without disposing it, so the cached instance can be
            // added again later.
            m_pnlSettings.Controls.Clear();

            if (m_ConType == ObmenoConnectionType.COM)
            {
                if (m_ctrlCOM == null)
                    m_ctrlCOM = new CtrlCOMSettings();

                // When the connection settings carry no COM settings, an empty object is made here
                // and SaveSettings later assigns it into m_Settings.
                if (m_COMSettings == null)
                    m_COMSettings = new MtsCOMSettings();

                m_ctrlCOM.Location = new System.Drawing.Point(3, 0);
                m_ctrlCOM.Settings = m_COMSettings;
                m_pnlSettings.Controls.Add(m_ctrlCOM);
            }

            else if (m_ConType == ObmenoConnectionType.LAN)
            {
                if (m_ctrlLAN == null)
                    m_ctrlLAN = new CtrlLANSettings();

                if (m_LANSettings == null)
                    m_LANSettings = new ObmenoLANSettings();

                m_ctrlLAN.Location = new System.Drawing.Point(3, 0);
                m_ctrlLAN.Settings = m_LANSettings;
                m_pnlSettings.Controls.Add(m_ctrlLAN);
            }
        }

        public bool SaveSettings()
        {
            // Only the branch for the current type writes back; the other type's settings object
            // in m_Settings is left as it was.
            if (m_ConType == ObmenoConnectionType.COM)
            {
                // A child control that was never shown is null and is skipped; a false from the
                // child returns before anything, including the type, is written.
                if (m_ctrlCOM != null && !m_ctrlCOM.SaveSettings()) return false;
                m_Settings.COMSettings = m_COMSettings;
            }
            else if (m_ConType == ObmenoConnectionType.LAN)
            {
                if (m_ctrlLAN != null && !m_ctrlLAN.SaveSettings()) return false;
                m_Settings.LANSettings = m_LANSettings;
            }
            // The type is written even when it matches neither branch above.
            m_Settings.ConnectionType = m_ConType;
            
            return true;
        }

        private void m_cmbConType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing Items in SupportedConnections can leave no selection, and that event is
            // ignored.
            if (m_cmbConType.SelectedItem == null) return;
            m_ConType = (ObmenoConnectionType)m_cmbConType.SelectedItem;
            showSettings();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_lblConType = new MtsLabel();
            this.m_cmbConType = new MtsComboBox();
            this.m_pnlSettings = new MtsPanel();
            this.SuspendLayout();
            // 
            // m_lblConType
            // 
            this.m_lblConType.AutoSize = true;
            this.m_lblConType.Location = new System.Drawing.Point(11, 9);
            this.m_lblConType.Name = "m_lblConType";
            this.m_lblConType.Size = new System.Drawing.Size(101, 14);
            this.m_lblConType.TabIndex = 13;
            this.m_lblConType.Text = "Connection Type";
            // 
            // m_cmbConType
            // 
            this.m_cmbConType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cmbConType.FormattingEnabled = true;
            this.m_cmbConType.Items.AddRange(new object[] {
            "COM",
            "LAN"});
            this.m_cmbConType.Location = new System.Drawing.Point(120, 5);
            this.m_cmbConType.Name = "m_cmbConType";
            this.m_cmbConType.Size = new System.Drawing.Size(126, 22);
            this.m_cmbConType.TabIndex = 12;
            this.m_cmbConType.SelectedIndexChanged += new EventHandler(this.m_cmbConType_SelectedIndexChanged);
            // 
            // m_pnlSettings
            // 
            this.m_pnlSettings.Location = new System.Drawing.Point(7, 36);
            this.m_pnlSettings.Name = "m_pnlSettings";
            this.m_pnlSettings.Size = new System.Drawing.Size(270, 161);
            this.m_pnlSettings.TabIndex = 11;
            // 
            // CtrlConSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_lblConType);
            this.Controls.Add(this.m_cmbConType);
            this.Controls.Add(this.m_pnlSettings);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.Name = "CtrlConSettings";
            this.Size = new System.Drawing.Size(285, 207);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
