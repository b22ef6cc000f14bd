/*
 * A Windows Forms user control that edits a LAN settings object: remote IP address, protocol, port
 * and an optional local adapter address. The constructor builds the child controls, applies
 * localized label texts, adds TCP and UDP to the protocol list and lists this host's IPv4
 * addresses. Assigning Settings copies the object's values into the controls. SaveSettings
 * validates the typed IP and then writes the control values back into that same object, so
 * Settings must be assigned before saving. The adapter list is enabled only while the
 * default-adapter box is unchecked.
 */
using Elnenor.Communication;
using Elnenor.Communication.TCP;
using Elnenor.Forms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Engine.Utility.Language;
using Ingest.Services;

namespace Engine.Controls.Communication
{
    /// <summary>
    /// User control to view and edit the LAN connection settings.
    /// </summary>
    public class CtrlLANSettings : MtsUserControl
    {
        //private members
        private ObmenoLANSettings m_Settings;
        /// <summary>
        /// Holds the same IPv4 addresses as the adapter combo box, in the same order, so
        /// loadSettings can match a stored address string to an existing combo item.
        /// </summary>
        private List<IPAddress> m_IpAddresses;
        IObmenoLanguageProvider m_Language;

        //designer members
        private IContainer components;
        private MtsComboBox m_cmbProtocol;
        private MtsLabel m_lblProtocol;
        private MtsLabel m_lblPort;
        private MtsNumericUpDown m_numPort;
        private MtsLabel m_lblIP;
        private ObmenoTextBox m_txtMachine;
        private MtsComboBox m_cmbAdapters;
        private MtsLabel m_lblAdapter;
        private ObmenoCheckBox m_chkUseDefAdapter;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CtrlLANSettings()
        {
            // The provider may be null; loadLanguageTexts then keeps the designer's default
            // English texts.
            m_Language = ServiceLocator.GetService<IObmenoLanguageProvider>();
            InitializeComponent();
            //load the language strings
            loadLanguageTexts();
            //fill the protocols combobox
            fillProtocols();
            // The adapter list is built once, here, from the addresses the host resolves at
            // construction time.
            listIPAdresses();
        }

        /// <summary>
        /// Sets or returns the LAN settings for the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObmenoLANSettings Settings
        {
            get { return m_Settings; }
            set
            {
                m_Settings = value;
                // A null assignment is replaced by a new default settings object, so the getter
                // afterwards returns that object rather than null.
                if (m_Settings == null)
                    m_Settings = new ObmenoLANSettings();
                loadSettings();
            }
        }

        /// <summary>
        /// Loads the riquired language strings to the displayed controls.
        /// </summary>
        private void loadLanguageTexts()
        {
            if (m_Language == null)
                return;
            this.m_lblPort.Text = m_Language.GetStatement("General", "Port");
            this.m_chkUseDefAdapter.Text = m_Language.GetStatement("ConSet", "UseDefAdap");
            this.m_lblAdapter.Text = m_Language.GetStatement("ConSet", "NetAdapter");
            this.m_lblProtocol.Text = m_Language.GetStatement("ConSet", "Protocol");
            this.m_lblIP.Text = m_Language.GetStatement("ConSet", "IP");
        }

        /// <summary>
        /// Fills the Protocol combobox with options.
        /// </summary>
        private void fillProtocols()
        {
            m_cmbProtocol.Items.Add(ObmenoNetworkProtocolType.TCP);
            m_cmbProtocol.Items.Add(ObmenoNetworkProtocolType.UDP);
        }

        /// <summary>
        /// Fills the network adapters combobox with the available LAN interfaces IP addresses.
        /// </summary>
        private void listIPAdresses()
        {
            m_IpAddresses = new List<IPAddress>();
            IPHostEntry host;
            //collect the IPv4 addresses of the local host
            host = Dns.GetHostEntry(Environment.MachineName);
            foreach (IPAddress ip in host.AddressList)
            {
                // Only IPv4 addresses are offered; IPv6 entries are skipped.
                if (ip.AddressFamily != AddressFamily.InterNetwork)
                    continue;
                m_IpAddresses.Add(ip);
                m_cmbAdapters.Items.Add(ip);
            }
            //select the first adapter
            if (m_cmbAdapters.Items.Count > 0)
                m_cmbAdapters.SelectedIndex = 0;
        }

        /// <summary>
        /// Loads the Network configuration controls with the settings.
        /// </summary>
        private void loadSettings()
        {
            if (m_Settings == null)
                return;

            this.m_txtMachine.Text = m_Settings.IP;
            this.m_cmbProtocol.SelectedItem = m_Settings.Protocol;
            // NumericUpDown rejects values outside Minimum 0 and the designer Maximum of 1,000,000
            // with an ArgumentOutOfRangeException.
            this.m_numPort.Value = m_Settings.PortNo;

            //select the adapter with the given local IP address
            if (!String.IsNullOrEmpty(m_Settings.LocalIPAddress))
            {
                for (int i = 0; i < m_IpAddresses.Count; ++i)
                {
                    if (m_IpAddresses[i].ToString() != m_Settings.LocalIPAddress)
                        continue;
                    m_cmbAdapters.SelectedItem = m_IpAddresses[i];
                    break;
                }
            }

            // Setting Checked raises CheckedChanged only when the value actually changes, and that
            // handler updates whether the adapter list is enabled.
            this.m_chkUseDefAdapter.Checked = m_Settings.UseDefaultAdapter;
        }

        /// <summary>
        /// Save the current settings.
        /// </summary>
        /// <returns>True if all setting were succesfull otherwise false.</returns>
        public bool SaveSettings()
        {
            if (m_Settings == null)
                return false;
            //validate the IP address
            this.m_txtMachine.Text = this.m_txtMachine.Text.Trim();
            // Text is trimmed first, so input made only of spaces counts as empty.
            if (string.IsNullOrEmpty(m_txtMachine.Text))
            {
                MessageBox.Show(m_Language.GetStatement("Messages", "InvIPAdr"));
                return false;
            }
            try
            {
                // IPAddress.Parse throws FormatException on text it cannot read, e.g. "abc", and
                // that case is handled by the catch below.
                if(IPAddress.Parse(m_txtMachine.Text) == null)
                {
                    MessageBox.Show(m_Language.GetStatement("Messages", "InvIPAdr"));
                    return false;
                }
            }
            catch
            {
                MessageBox.Show(m_Language.GetStatement("Messages", "InvIPAdr"));
                return false;
            }
            //change the settings
            m_Settings.IP = this.m_txtMachine.Text;
            m_Settings.Protocol = (ObmenoNetworkProtocolType)m_cmbProtocol.SelectedItem;
            m_Settings.PortNo = (int)m_numPort.Value;
            if (!m_chkUseDefAdapter.Checked && m_cmbAdapters.SelectedItem != null)
                m_Settings.LocalIPAddress = m_cmbAdapters.SelectedItem.ToString();
            else
                m_Settings.LocalIPAddress = null;
            m_Settings.UseDefaultAdapter = m_chkUseDefAdapter.Checked;
            return true;
        }

        /// <summary>
        /// Wired to the checkbox in InitializeComponent, it keeps the adapter list disabled while
        /// the default adapter is used; the designer starts with the box checked and the list
        /// disabled, which matches.
        /// </summary>
        private void m_chkUseDefAdapter_CheckedChanged(object sender, EventArgs e)
        {
            m_cmbAdapters.Enabled = !m_chkUseDefAdapter.Checked;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_cmbProtocol = new MtsComboBox();
            this.m_lblProtocol = new MtsLabel();
            this.m_lblPort = new MtsLabel();
            this.m_numPort = new MtsNumericUpDown();
            this.m_lblIP = new MtsLabel();
            this.m_txtMachine = new ObmenoTextBox();
            this.m_cmbAdapters = new MtsComboBox();
            this.m_lblAdapter = new MtsLabel();
            this.m_chkUseDefAdapter = new ObmenoCheckBox();
            ((ISupportInitialize)(this.m_numPort)).BeginInit();
            this.SuspendLayout();
            // 
            // m_cmbProtocol
            // 
            this.m_cmbProtocol.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cmbProtocol.FormattingEnabled = true;
            this.m_cmbProtocol.Location = new Point(96, 82);
            this.m_cmbProtocol.Name = "m_cmbProtocol";
            this.m_cmbProtocol.Size = new Size(140, 22);
            this.m_cmbProtocol.TabIndex = 3;
            // 
            // m_lblProtocol
            // 
            this.m_lblProtocol.AutoSize = true;
            this.m_lblProtocol.Location = new Point(1, 88);
            this.m_lblProtocol.Name = "m_lblProtocol";
            this.m_lblProtocol.Size = new Size(52, 14);
            this.m_lblProtocol.TabIndex = 2;
            this.m_lblProtocol.Text = "Protocol";
            // 
            // m_lblPort
            // 
            this.m_lblPort.AutoSize = true;
            this.m_lblPort.Location = new Point(1, 120);
            this.m_lblPort.Name = "m_lblPort";
            this.m_lblPort.Size = new Size(30, 14);
            this.m_lblPort.TabIndex = 4;
            this.m_lblPort.Text = "Port";
            // 
            // m_numPort
            // 
            this.m_numPort.Location = new Point(96, 111);
            this.m_numPort.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
            this.m_numPort.Name = "m_numPort";
            this.m_numPort.Size = new Size(140, 22);
            this.m_numPort.TabIndex = 5;
            // 
            // m_lblIP
            // 
            this.m_lblIP.AutoSize = true;
            this.m_lblIP.Location = new Point(1, 58);
            this.m_lblIP.Name = "m_lblIP";
            this.m_lblIP.Size = new Size(18, 14);
            this.m_lblIP.TabIndex = 6;
            this.m_lblIP.Text = "IP";
            // 
            // m_txtMachine
            // 
            this.m_txtMachine.Location = new Point(96, 53);
            this.m_txtMachine.Name = "m_txtMachine";
            this.m_txtMachine.Size = new Size(140, 22);
            this.m_txtMachine.TabIndex = 7;
            // 
            // m_cmbAdapters
            // 
            this.m_cmbAdapters.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cmbAdapters.Enabled = false;
            this.m_cmbAdapters.FormattingEnabled = true;
            this.m_cmbAdapters.Location = new Point(96, 25);
            this.m_cmbAdapters.Name = "m_cmbAdapters";
            this.m_cmbAdapters.Size = new Size(140, 22);
            this.m_cmbAdapters.TabIndex = 8;
            // 
            // m_lblAdapter
            // 
            this.m_lblAdapter.AutoSize = true;
            this.m_lblAdapter.Location = new Point(1, 28);
            this.m_lblAdapter.Name = "m_lblAdapter";
            this.m_lblAdapter.Size = new Size(51, 14);
            this.m_lblAdapter.TabIndex = 9;
            this.m_lblAdapter.Text = "Adapter";
            // 
            // m_chkUseDefAdapter
            // 
            this.m_chkUseDefAdapter.AutoSize = true;
            this.m_chkUseDefAdapter.Checked = true;
            this.m_chkUseDefAdapter.CheckState = CheckState.Checked;
            this.m_chkUseDefAdapter.Location = new Point(96, 3);
            this.m_chkUseDefAdapter.Name = "m_chkUseDefAdapter";
            this.m_chkUseDefAdapter.Size = new Size(134, 18);
            this.m_chkUseDefAdapter.TabIndex = 10;
            this.m_chkUseDefAdapter.Text = "Use default adapter";
            this.m_chkUseDefAdapter.UseVisualStyleBackColor = true;
            this.m_chkUseDefAdapter.CheckedChanged += new EventHandler(this.m_chkUseDefAdapter_CheckedChanged);
            // 
            // CtrlLANSettings
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_chkUseDefAdapter);
            this.Controls.Add(this.m_lblAdapter);
            this.Controls.Add(this.m_cmbAdapters);
            this.Controls.Add(this.m_txtMachine);
            this.Controls.Add(this.m_lblIP);
            this.Controls.Add(this.m_numPort);
            this.Controls.Add(this.m_lblPort);
            this.Controls.Add(this.m_cmbProtocol);
            this.Controls.Add(this.m_lblProtocol);
            this.Font = new Font("Tahoma", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.Name = "CtrlLANSettings";
            this.Size = new Size(236, 149);
            ((ISupportInitialize)(this.m_numPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
