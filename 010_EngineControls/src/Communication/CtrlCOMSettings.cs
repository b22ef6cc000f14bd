/*
 * Shows five drop-down lists for a serial port: port, baud rate, parity, data bits and stop bits.
 * The constructor builds the controls, sets label texts from the language service when one is
 * registered, and fills every list, so the lists are ready before Settings is assigned and its
 * stored values are selected. SaveSettings writes the current selections back into the same
 * settings object the caller assigned, so the caller sees the edits without copying anything back.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.ComponentModel;
using System.IO.Ports;

using Ingest.Services;

using Elnenor.Forms;
using Elnenor.Forms.Controls;

using Elnenor.Communication.COM;

using Engine.Utility.Language;

namespace Engine.Controls.Communication
{
    // ***********
    // This control allows the user to select
    // COM port settings. 
    // ***********
    public class CtrlCOMSettings : MtsUserControl
    {
      
        public CtrlCOMSettings()
        {
            InitializeComponent();

            // Both calls below use the labels and combo boxes, so InitializeComponent must have
            // created them first.
            loadLanguageTexts();

            fillCombos();
        }

        /// <summary>
        /// Null until Settings is assigned; while null, loadSettings does nothing and SaveSettings
        /// returns false.
        /// </summary>
        MtsCOMSettings m_Settings;

        private IContainer components;
        private MtsLabel m_lblPort;
        private MtsComboBox m_cmbPort;
        private MtsComboBox m_cmbBaudRate;
        private MtsLabel m_lblBaudRate;
        private MtsComboBox m_cmbParity;
        private MtsLabel m_lblParity;
        private MtsComboBox m_cmbDataBits;
        private MtsLabel m_lblDataBits;
        private MtsComboBox m_cmbStopBits;
        private MtsLabel m_lblStopBits;

        /// <summary>
        /// Hidden from designer serialization, so the forms designer does not write a settings
        /// object into generated code.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public MtsCOMSettings Settings
        {
            get
            {
                return m_Settings;
            }
            set
            {
                m_Settings = value;
                loadSettings();
            }
        }

     
        private void loadLanguageTexts()
        {
            IObmenoLanguageProvider lang = Ingest.Services.ServiceLocator.GetService<IObmenoLanguageProvider>();

            // Without a language provider the default English label texts from InitializeComponent
            // stay.
            if (lang == null)
                return;

            m_lblPort.Text = lang.GetStatement("General", "Port");
            m_lblBaudRate.Text = lang.GetStatement("ConSet", "BaudRate");
            m_lblParity.Text = lang.GetStatement("ConSet", "Parity");
            m_lblDataBits.Text = lang.GetStatement("ConSet", "DataBits");
            m_lblStopBits.Text = lang.GetStatement("ConSet", "StopBits");
        }

        private void fillCombos()
        {
            fillPortList();
            // Items are boxed ints, and loadSettings checks Contains first, so a stored rate
            // outside this list, such as 250000, leaves the current selection unchanged.
            m_cmbBaudRate.Items.AddRange(new object[] { 4800, 7200, 9600, 14400, 19200, 38400, 57600, 115200, 128000 }); //daten werden in liste gespeichert
            m_cmbParity.Items.AddRange(new object[] { Parity.None, Parity.Odd, Parity.Even, Parity.Mark, Parity.Space });
            m_cmbDataBits.Items.AddRange(new object[] { 4, 5, 6, 7, 8 });
            m_cmbStopBits.Items.AddRange(new object[] { StopBits.One, StopBits.OnePointFive, StopBits.Two });
        }

        private void fillPortList()
        {
            List<COMPortInfo> portList = MtsCOMPortElnenorPort.GetAvailablePorts();

            m_cmbPort.DisplayMember = "FullName";
            // Each port is shown by its FullName, while SelectedValue yields its Name, which
            // loadSettings matches against PortName and SaveSettings reads back.
            m_cmbPort.ValueMember = "Name";

            m_cmbPort.DataSource = portList;
        }

        private void loadSettings()
        {
            if (m_Settings == null)
                return;

            try
            {
                m_cmbPort.SelectedValue = m_Settings.PortName;
                // A name not in the list leaves SelectedIndex at -1, so a stored port that is no
                // longer present falls back to the first listed port.
                if (m_cmbPort.SelectedIndex < 0 && m_cmbPort.Items.Count > 0)
                    m_cmbPort.SelectedIndex = 0;
            }
            catch
            {
                // If setting the value throws, the port selection falls back to the first entry in
                // the same way.
                if (m_cmbPort.Items.Count > 0)
                    m_cmbPort.SelectedIndex = 0;
            }

            if (m_cmbBaudRate.Items.Contains(m_Settings.BaudRate))
                m_cmbBaudRate.SelectedItem = m_Settings.BaudRate;

            m_cmbParity.SelectedItem = m_Settings.Parity;
            m_cmbDataBits.SelectedItem = m_Settings.DataBits;
            m_cmbStopBits.SelectedItem = m_Settings.StopBits;
        }

        public bool SaveSettings()
        {
            if (m_Settings == null)
                return false;

            // The as-cast gives null if the selected value is not a string.
            m_Settings.PortName = m_cmbPort.SelectedValue as string;
            // These casts unbox the items added by fillCombos, so those lists must keep holding
            // int, Parity and StopBits values.
            m_Settings.BaudRate = (int)m_cmbBaudRate.SelectedItem;
            m_Settings.Parity = (System.IO.Ports.Parity)m_cmbParity.SelectedItem;
            m_Settings.DataBits = (int)m_cmbDataBits.SelectedItem;
            m_Settings.StopBits = (StopBits)m_cmbStopBits.SelectedItem;
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_lblPort = new MtsLabel();
            this.m_cmbPort = new MtsComboBox();
            this.m_cmbBaudRate = new MtsComboBox();
            this.m_lblBaudRate = new MtsLabel();
            this.m_cmbParity = new MtsComboBox();
            this.m_lblParity = new MtsLabel();
            this.m_cmbDataBits = new MtsComboBox();
            this.m_lblDataBits = new MtsLabel();
            this.m_cmbStopBits = new MtsComboBox();
            this.m_lblStopBits = new MtsLabel();
            this.SuspendLayout();
            // 
            // m_lblPort
            // 
            this.m_lblPort.AutoSize = true;
            this.m_lblPort.Location = new System.Drawing.Point(1, 9);
            this.m_lblPort.Name = "m_lblPort";
            this.m_lblPort.Size = new System.Drawing.Size(30, 14);
            this.m_lblPort.TabIndex = 0;
            this.m_lblPort.Text = "Port";
            // 
            // m_cmbPort
            // 
            this.m_cmbPort.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cmbPort.DropDownWidth = 200;
            this.m_cmbPort.FormattingEnabled = true;
            this.m_cmbPort.Location = new System.Drawing.Point(96, 4);
            this.m_cmbPort.Name = "m_cmbPort";
            this.m_cmbPort.Size = new System.Drawing.Size(140, 22);
            this.m_cmbPort.TabIndex = 1;
            // 
            // m_cmbBaudRate
            // 
            this.m_cmbBaudRate.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cmbBaudRate.FormattingEnabled = true;
            this.m_cmbBaudRate.Location = new System.Drawing.Point(96, 33);
            this.m_cmbBaudRate.Name = "m_cmbBaudRate";
            this.m_cmbBaudRate.Size = new System.Drawing.Size(140, 22);
            this.m_cmbBaudRate.TabIndex = 3;
            // 
            // m_lblBaudRate
            // 
            this.m_lblBaudRate.AutoSize = true;
            this.m_lblBaudRate.Location = new System.Drawing.Point(1, 38);
            this.m_lblBaudRate.Name = "m_lblBaudRate";
            this.m_lblBaudRate.Size = new System.Drawing.Size(63, 14);
            this.m_lblBaudRate.TabIndex = 2;
            this.m_lblBaudRate.Text = "Baud Rate";
            // 
            // m_cmbParity
            // 
            this.m_cmbParity.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cmbParity.FormattingEnabled = true;
            this.m_cmbParity.Location = new System.Drawing.Point(96, 62);
            this.m_cmbParity.Name = "m_cmbParity";
            this.m_cmbParity.Size = new System.Drawing.Size(140, 22);
            this.m_cmbParity.TabIndex = 5;
            // 
            // m_lblParity
            // 
            this.m_lblParity.AutoSize = true;
            this.m_lblParity.Location = new System.Drawing.Point(1, 67);
            this.m_lblParity.Name = "m_lblParity";
            this.m_lblParity.Size = new System.Drawing.Size(37, 14);
            this.m_lblParity.TabIndex = 4;
            this.m_lblParity.Text = "Parity";
            // 
            // m_cmbDataBits
            // 
            this.m_cmbDataBits.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cmbDataBits.FormattingEnabled = true;
            this.m_cmbDataBits.Location = new System.Drawing.Point(96, 91);
            this.m_cmbDataBits.Name = "m_cmbDataBits";
            this.m_cmbDataBits.Size = new System.Drawing.Size(140, 22);
            this.m_cmbDataBits.TabIndex = 7;
            // 
            // m_lblDataBits
            // 
            this.m_lblDataBits.AutoSize = true;
            this.m_lblDataBits.Location = new System.Drawing.Point(1, 96);
            this.m_lblDataBits.Name = "m_lblDataBits";
            this.m_lblDataBits.Size = new System.Drawing.Size(55, 14);
            this.m_lblDataBits.TabIndex = 6;
            this.m_lblDataBits.Text = "Data Bits";
            // 
            // m_cmbStopBits
            // 
            this.m_cmbStopBits.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cmbStopBits.FormattingEnabled = true;
            this.m_cmbStopBits.Location = new System.Drawing.Point(96, 120);
            this.m_cmbStopBits.Name = "m_cmbStopBits";
            this.m_cmbStopBits.Size = new System.Drawing.Size(140, 22);
            this.m_cmbStopBits.TabIndex = 9;
            // 
            // m_lblStopBits
            // 
            this.m_lblStopBits.AutoSize = true;
            this.m_lblStopBits.Location = new System.Drawing.Point(1, 125);
            this.m_lblStopBits.Name = "m_lblStopBits";
            this.m_lblStopBits.Size = new System.Drawing.Size(56, 14);
            this.m_lblStopBits.TabIndex = 8;
            this.m_lblStopBits.Text = "Stop Bits";
            // 
            // CtrlCOMSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.m_cmbStopBits);
            this.Controls.Add(this.m_lblStopBits);
            this.Controls.Add(this.m_cmbDataBits);
            this.Controls.Add(this.m_lblDataBits);
            this.Controls.Add(this.m_cmbParity);
            this.Controls.Add(this.m_lblParity);
            this.Controls.Add(this.m_cmbBaudRate);
            this.Controls.Add(this.m_lblBaudRate);
            this.Controls.Add(this.m_cmbPort);
            this.Controls.Add(this.m_lblPort);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.Name = "CtrlCOMSettings";
            this.Size = new System.Drawing.Size(237, 148);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
