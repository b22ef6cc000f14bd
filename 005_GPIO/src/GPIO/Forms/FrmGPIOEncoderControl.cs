/*
 * Edits the GPIO encoder-control settings held by an ObmenoGPIOEncoderController in a dialog. The
 * constructor localizes the texts and fills the device list with a "not selected" entry followed
 * by every plugin that supports IGPIODevice. It binds the action columns, initializes the
 * controller and then copies the stored settings into the grids. Choosing a device creates a
 * short-lived plugin instance only to read its input and output counts, and the grids are rebuilt
 * with one row per channel. On OK, the checked rows are validated, written into the settings
 * object and handed back to the controller.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using Engine.Extensibility;
using Engine.Extensibility.GPIO;
using Engine.Utility.Language;

using Elnenor.Forms;
using Elnenor.Forms.Controls;

using GPIO.Properties;
using Ingest.Services;
using Ingest.Services.UI;

namespace GPIO.Forms
{
    /// <summary>
    /// The form keeps one settings object in m_Settings for its lifetime and changes it only when
    /// OK is pressed.
    /// </summary>
    internal class FrmGPIOEncoderControl : ObmenoForm
    {
        private ObmenoGPIOEncoderController m_GPIOController;
        /// <summary>
        /// Comes from the controller, or is a new default object when the controller returns null.
        /// applySettings changes this same object in place and then passes it to SetSettings.
        /// </summary>
        private ObmenoGPIOEncoderControlSettings2 m_Settings;
        private IObmenoLanguageProvider m_Language;
        private IUserInterfaceService m_UIService;
        /// <summary>
        /// Output count of the selected device. The combo handler sets it before
        /// createInputOutputRows reads it, and it stays 0 when no device is selected or the device
        /// query fails.
        /// </summary>
        private int m_OutCount;

        /// <summary>
        /// Set by the constructor before anything else runs and reset to null in FormClosed, so it
        /// points at the most recently constructed dialog that has not yet closed.
        /// </summary>
        private static FrmGPIOEncoderControl s_Instance; /// singleton instance for this dialog

        #region IDE generated members

        private IContainer components;

        /// <summary>
        /// Item 0 is the localized "not selected" string and every later item is a PluginInfo. Code
        /// casts only items at index 1 or above.
        /// </summary>
        private MtsComboBox m_cmbGPIODevices;
        private MtsLabel m_lblDevice;
        private ObmenoCheckBox m_chkActivate;
        private MtsButton m_btnOK;
        private MtsButton m_btnCancel;
        private MtsPanel m_pnlSettings;
        private DataGridView m_dgInputs;
        private MtsButton m_btnTest;
        private MtsTabControl tabControl1;
        private TabPage m_tabIn;
        /// <summary>
        /// The input grid is read by cell index: 0 is the check box, 1 the number, 2 the encoder
        /// name, 3 the ON action and 4 the OFF action. Changing the column order in AddRange would
        /// break loadSettings, createInputOutputRows and applySettings.
        /// </summary>
        private MtsDataGridViewCheckBoxColumn m_colCheck;
        private ObmenoDataGridViewTextBoxColumn m_colIndex;
        private ObmenoDataGridViewTextBoxColumn m_colEncoderName;
        private MtsDataGridViewComboBoxColumn m_colOnAction;
        private MtsDataGridViewComboBoxColumn m_colOffAction;
        private TabPage m_tabOut;
        private DataGridView m_dgOutputs;
        /// <summary>
        /// The output grid uses cell index 0 for the check box, 1 for the number and 2 for the
        /// encoder name.
        /// </summary>
        private MtsDataGridViewCheckBoxColumn m_colCheckOut;
        private ObmenoDataGridViewTextBoxColumn m_colIndexOut;
        private ObmenoDataGridViewTextBoxColumn m_colEncoderNameOut;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. The settings panel starts disabled, and the combo's SelectedIndexChanged
        /// handler is wired here, so later code that sets SelectedIndex rebuilds the grids.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_cmbGPIODevices = new MtsComboBox();
            this.m_lblDevice = new MtsLabel();
            this.m_chkActivate = new ObmenoCheckBox();
            this.m_btnOK = new MtsButton();
            this.m_btnCancel = new MtsButton();
            this.m_pnlSettings = new MtsPanel();
            this.tabControl1 = new MtsTabControl();
            this.m_tabIn = new TabPage();
            this.m_dgInputs = new DataGridView();
            this.m_colCheck = new MtsDataGridViewCheckBoxColumn();
            this.m_colIndex = new ObmenoDataGridViewTextBoxColumn();
            this.m_colEncoderName = new ObmenoDataGridViewTextBoxColumn();
            this.m_colOnAction = new MtsDataGridViewComboBoxColumn();
            this.m_colOffAction = new MtsDataGridViewComboBoxColumn();
            this.m_tabOut = new TabPage();
            this.m_dgOutputs = new DataGridView();
            this.m_colCheckOut = new MtsDataGridViewCheckBoxColumn();
            this.m_colIndexOut = new ObmenoDataGridViewTextBoxColumn();
            this.m_colEncoderNameOut = new ObmenoDataGridViewTextBoxColumn();
            this.m_btnTest = new MtsButton();
            this.m_pnlSettings.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.m_tabIn.SuspendLayout();
            ((ISupportInitialize)(this.m_dgInputs)).BeginInit();
            this.m_tabOut.SuspendLayout();
            ((ISupportInitialize)(this.m_dgOutputs)).BeginInit();
            this.SuspendLayout();
            // 
            // m_cmbGPIODevices
            // 
            this.m_cmbGPIODevices.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.m_cmbGPIODevices.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_cmbGPIODevices.FormattingEnabled = true;
            this.m_cmbGPIODevices.Location = new Point(97, 3);
            this.m_cmbGPIODevices.Name = "m_cmbGPIODevices";
            this.m_cmbGPIODevices.Size = new Size(588, 22);
            this.m_cmbGPIODevices.TabIndex = 0;
            this.m_cmbGPIODevices.SelectedIndexChanged += new EventHandler(this.m_cmbGPIODevices_SelectedIndexChanged);
            // 
            // m_lblDevice
            // 
            this.m_lblDevice.AutoSize = true;
            this.m_lblDevice.Location = new Point(1, 9);
            this.m_lblDevice.Name = "m_lblDevice";
            this.m_lblDevice.Size = new Size(48, 14);
            this.m_lblDevice.TabIndex = 1;
            this.m_lblDevice.Text = "Device";
            // 
            // m_chkActivate
            // 
            this.m_chkActivate.AutoSize = true;
            this.m_chkActivate.Location = new Point(10, 13);
            this.m_chkActivate.Name = "m_chkActivate";
            this.m_chkActivate.Size = new Size(217, 18);
            this.m_chkActivate.TabIndex = 4;
            this.m_chkActivate.Text = "Activate GPIO Encoder Control";
            this.m_chkActivate.UseVisualStyleBackColor = true;
            this.m_chkActivate.CheckedChanged += new EventHandler(this.m_chkActivate_CheckedChanged);
            // 
            // m_btnOK
            // 
            this.m_btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnOK.Cursor = Cursors.Default;
            this.m_btnOK.Image = Resources.dialog_apply;
            this.m_btnOK.ImageAlign = ContentAlignment.BottomLeft;
            this.m_btnOK.Location = new Point(519, 538);
            this.m_btnOK.Name = "m_btnOK";
            this.m_btnOK.Size = new Size(85, 25);
            this.m_btnOK.TabIndex = 5;
            this.m_btnOK.Text = "OK";
            this.m_btnOK.TextAlign = ContentAlignment.MiddleRight;
            this.m_btnOK.Click += new EventHandler(this.m_btnOK_Click);
            // 
            // m_btnCancel
            // 
            this.m_btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.m_btnCancel.Cursor = Cursors.Default;
            this.m_btnCancel.Image = Resources.dialog_cancel;
            this.m_btnCancel.ImageAlign = ContentAlignment.BottomLeft;
            this.m_btnCancel.Location = new Point(610, 538);
            this.m_btnCancel.Name = "m_btnCancel";
            this.m_btnCancel.Size = new Size(85, 25);
            this.m_btnCancel.TabIndex = 6;
            this.m_btnCancel.Text = "Cancel";
            this.m_btnCancel.TextAlign = ContentAlignment.MiddleRight;
            this.m_btnCancel.Click += new EventHandler(this.m_btnCancel_Click);
            // 
            // m_pnlSettings
            // 
            this.m_pnlSettings.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_pnlSettings.Controls.Add(this.tabControl1);
            this.m_pnlSettings.Controls.Add(this.m_cmbGPIODevices);
            this.m_pnlSettings.Controls.Add(this.m_lblDevice);
            this.m_pnlSettings.Enabled = false;
            this.m_pnlSettings.Location = new Point(9, 37);
            this.m_pnlSettings.Name = "m_pnlSettings";
            this.m_pnlSettings.Size = new Size(691, 498);
            this.m_pnlSettings.TabIndex = 7;
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.tabControl1.Controls.Add(this.m_tabIn);
            this.tabControl1.Controls.Add(this.m_tabOut);
            this.tabControl1.Location = new Point(4, 41);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(682, 454);
            this.tabControl1.TabIndex = 2;
            // 
            // m_tabIn
            // 
            this.m_tabIn.Controls.Add(this.m_dgInputs);
            this.m_tabIn.Location = new Point(4, 23);
            this.m_tabIn.Name = "m_tabIn";
            this.m_tabIn.Padding = new Padding(3);
            this.m_tabIn.Size = new Size(674, 427);
            this.m_tabIn.TabIndex = 0;
            this.m_tabIn.Text = "Inputs";
            this.m_tabIn.UseVisualStyleBackColor = true;
            // 
            // m_dgInputs
            // 
            this.m_dgInputs.AllowUserToAddRows = false;
            this.m_dgInputs.AllowUserToDeleteRows = false;
            this.m_dgInputs.AllowUserToResizeRows = false;
            this.m_dgInputs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_dgInputs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dgInputs.Columns.AddRange(new DataGridViewColumn[] {
                this.m_colCheck,
                this.m_colIndex,
                this.m_colEncoderName,
                this.m_colOnAction,
                this.m_colOffAction});
            this.m_dgInputs.Location = new Point(6, 6);
            this.m_dgInputs.Name = "m_dgInputs";
            this.m_dgInputs.RowHeadersVisible = false;
            this.m_dgInputs.Size = new Size(662, 415);
            this.m_dgInputs.TabIndex = 4;
            // 
            // m_colCheck
            // 
            this.m_colCheck.HeaderText = "";
            this.m_colCheck.Name = "m_colCheck";
            this.m_colCheck.Width = 40;
            // 
            // m_colIndex
            // 
            this.m_colIndex.HeaderText = "In No";
            this.m_colIndex.Name = "m_colIndex";
            this.m_colIndex.ReadOnly = true;
            this.m_colIndex.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.m_colIndex.Width = 75;
            // 
            // m_colEncoderName
            // 
            this.m_colEncoderName.HeaderText = "Encoder Name";
            this.m_colEncoderName.Name = "m_colEncoderName";
            this.m_colEncoderName.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.m_colEncoderName.Width = 200;
            // 
            // m_colOnAction
            // 
            this.m_colOnAction.HeaderText = "Action ON";
            this.m_colOnAction.Name = "m_colOnAction";
            this.m_colOnAction.Width = 125;
            // 
            // m_colOffAction
            // 
            this.m_colOffAction.HeaderText = "Action Off";
            this.m_colOffAction.Name = "m_colOffAction";
            this.m_colOffAction.Width = 125;
            // 
            // m_tabOut
            // 
            this.m_tabOut.Controls.Add(this.m_dgOutputs);
            this.m_tabOut.Location = new Point(4, 23);
            this.m_tabOut.Name = "m_tabOut";
            this.m_tabOut.Padding = new Padding(3);
            this.m_tabOut.Size = new Size(674, 427);
            this.m_tabOut.TabIndex = 1;
            this.m_tabOut.Text = "Outputs";
            this.m_tabOut.UseVisualStyleBackColor = true;
            // 
            // m_dgOutputs
            // 
            this.m_dgOutputs.AllowUserToAddRows = false;
            this.m_dgOutputs.AllowUserToDeleteRows = false;
            this.m_dgOutputs.AllowUserToResizeRows = false;
            this.m_dgOutputs.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.m_dgOutputs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.m_dgOutputs.Columns.AddRange(new DataGridViewColumn[] {
                this.m_colCheckOut,
                this.m_colIndexOut,
                this.m_colEncoderNameOut});
            this.m_dgOutputs.Location = new Point(6, 6);
            this.m_dgOutputs.Name = "m_dgOutputs";
            this.m_dgOutputs.RowHeadersVisible = false;
            this.m_dgOutputs.Size = new Size(662, 415);
            this.m_dgOutputs.TabIndex = 5;
            // 
            // m_colCheckOut
            // 
            this.m_colCheckOut.HeaderText = "";
            this.m_colCheckOut.Name = "m_colCheckOut";
            this.m_colCheckOut.Width = 40;
            // 
            // m_colIndexOut
            // 
            this.m_colIndexOut.HeaderText = "Out No";
            this.m_colIndexOut.Name = "m_colIndexOut";
            this.m_colIndexOut.ReadOnly = true;
            this.m_colIndexOut.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.m_colIndexOut.Width = 75;
            // 
            // m_colEncoderNameOut
            // 
            this.m_colEncoderNameOut.HeaderText = "Encoder Name";
            this.m_colEncoderNameOut.Name = "m_colEncoderNameOut";
            this.m_colEncoderNameOut.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.m_colEncoderNameOut.Width = 200;
            // 
            // m_btnTest
            // 
            this.m_btnTest.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.m_btnTest.Location = new Point(55, 541);
            this.m_btnTest.Name = "m_btnTest";
            this.m_btnTest.Size = new Size(75, 23);
            this.m_btnTest.TabIndex = 8;
            this.m_btnTest.Text = "Test";
            this.m_btnTest.UseVisualStyleBackColor = true;
            this.m_btnTest.Visible = false;
            this.m_btnTest.Click += new EventHandler(this.m_btnTest_Click);
            // 
            // FrmGPIOEncoderControl
            // 
            this.AutoScaleDimensions = new SizeF(8F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(705, 575);
            this.Controls.Add(this.m_btnTest);
            this.Controls.Add(this.m_pnlSettings);
            this.Controls.Add(this.m_btnOK);
            this.Controls.Add(this.m_btnCancel);
            this.Controls.Add(this.m_chkActivate);
            this.Font = new Font("Verdana", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Margin = new Padding(4, 3, 4, 3);
            this.MaximizeBox = false;
            this.Name = "FrmGPIOEncoderControl";
            this.Text = "GPIO Encoder Control";
            this.FormClosed += new FormClosedEventHandler(this.FrmGPIOEncoderControl_FormClosed);
            this.m_pnlSettings.ResumeLayout(false);
            this.m_pnlSettings.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.m_tabIn.ResumeLayout(false);
            ((ISupportInitialize)(this.m_dgInputs)).EndInit();
            this.m_tabOut.ResumeLayout(false);
            ((ISupportInitialize)(this.m_dgOutputs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion


        #region Methods

        /// <summary>
        /// Returns null before any dialog has been constructed and after the last one has closed.
        /// </summary>
        public static FrmGPIOEncoderControl Instance
        {
            get
            {
                return s_Instance;
            }
        }

        /// <summary>
        /// The order matters. Controls must exist before texts are loaded. The placeholder item
        /// must be added before the plugins so that index 0 means "no device". Settings are loaded
        /// last, after the device list and action columns are ready.
        /// </summary>
        public FrmGPIOEncoderControl(ObmenoGPIOEncoderController controller)
        {
            m_Language = ServiceLocator.GetService<IObmenoLanguageProvider>();
            m_UIService = ServiceLocator.GetService<IUserInterfaceService>();

            m_GPIOController = controller;           
            s_Instance = this;

            InitializeComponent();                  // Init from IDE
            
            loadLanguageTexts();
            
            // This is a change from -1, so the handler runs and creates empty grids with
            // m_OutCount at 0.
            m_cmbGPIODevices.SelectedIndex = 0;
            prepareUI();

            m_GPIOController.Initialize();

            // If the stored device is found, selecting it fires the combo handler and creates the
            // rows that loadSettings then fills by number.
            loadSettings();
        }

        /// <summary>
        /// Loads resource text contents
        /// </summary>
        private void loadLanguageTexts()
        {
            IObmenoLanguageProvider lang = m_Language;

            m_btnOK.Text = lang.GetStatement("General", "OK");
            m_btnCancel.Text = lang.GetStatement("General", "Cancel");

            this.Text = lang.GetStatement("EncGPIOControl", "EncGPIOCnt");
            m_chkActivate.Text = lang.GetStatement("EncGPIOControl", "ActGPIO");
            m_lblDevice.Text = lang.GetStatement("EncGPIOControl", "Device");

            m_colIndex.HeaderText = lang.GetStatement("EncGPIOControl", "InNo");
            m_colEncoderName.HeaderText = lang.GetStatement("EncGPIOControl", "EncName");
            m_colOnAction.HeaderText = lang.GetStatement("EncGPIOControl", "ActON");
            m_colOffAction.HeaderText = lang.GetStatement("EncGPIOControl", "ActOFF");

            m_colIndexOut.HeaderText = lang.GetStatement("EncGPIOControl", "OutNo");
            m_colEncoderNameOut.HeaderText = lang.GetStatement("EncGPIOControl", "EncName");
            m_tabIn.Text = lang.GetStatement("EncGPIOControl", "Inputs");
            m_tabOut.Text = lang.GetStatement("EncGPIOControl", "Outputs");

            // This must be the first combo item, because index 0 is treated as "no device"
            // throughout and only items at index 1 and above are cast to PluginInfo.
            m_cmbGPIODevices.Items.Add(lang.GetStatement("EncGPIOControl", "NotSel"));
        }

        /// <summary>
        /// Prepares dialog controls with device-spefic selections
        /// </summary>
        private void prepareUI()
        {
            List<PluginInfo> gpioList = ServiceLocator.GetService<IPluginHost>().GetSupportingPlugins(typeof(IGPIODevice));

            for (int i = 0; i < gpioList.Count; i++)
            {
                m_cmbGPIODevices.Items.Add(gpioList[i]);
            }

            // Without this, setting a DataSource could make the grids generate columns of their
            // own alongside the designer columns whose indices the code relies on.
            m_dgInputs.AutoGenerateColumns = false;
            m_dgOutputs.AutoGenerateColumns = false;

            // Each pair maps display text to an enum value, and the combo columns store the enum
            // as the cell value. That lets createInputOutputRows and loadSettings assign
            // InputStateActionType values directly and lets applySettings cast them back.
            var statusList = new List<KeyValuePair<string, InputStateActionType>>(5);
            statusList.Add(new KeyValuePair<string, InputStateActionType>(m_Language.GetStatement("General", "None"), InputStateActionType.None));
            statusList.Add(new KeyValuePair<string, InputStateActionType>(m_Language.GetStatement("General", "Start"), InputStateActionType.Start));
            statusList.Add(new KeyValuePair<string, InputStateActionType>(m_Language.GetStatement("General", "Stop"), InputStateActionType.Stop));
            statusList.Add(new KeyValuePair<string, InputStateActionType>(m_Language.GetStatement("General", "Pause"), InputStateActionType.Pause));
            statusList.Add(new KeyValuePair<string, InputStateActionType>(m_Language.GetStatement("General", "Split"), InputStateActionType.Split));
            statusList.Add(new KeyValuePair<string, InputStateActionType>(m_Language.GetStatement("EncGPIOControl", "AddMarker"), InputStateActionType.AddMarker));
            statusList.Add(new KeyValuePair<string, InputStateActionType>(m_Language.GetStatement("General", "StartA"), InputStateActionType.StartAll));
            statusList.Add(new KeyValuePair<string, InputStateActionType>(m_Language.GetStatement("General", "StopA"), InputStateActionType.StopAll));
            statusList.Add(new KeyValuePair<string, InputStateActionType>(m_Language.GetStatement("General", "PauseA"), InputStateActionType.PauseAll));
            statusList.Add(new KeyValuePair<string, InputStateActionType>(m_Language.GetStatement("General", "SplitA"), InputStateActionType.SplitAll));

            m_colOnAction.DisplayMember = "Key";
            m_colOnAction.ValueMember = "Value";
            m_colOnAction.DataSource = statusList;
            m_colOffAction.DisplayMember = "Key";
            m_colOffAction.ValueMember = "Value";
            // The OFF column is bound to its own list object that holds the same pairs as the ON
            // column.
            m_colOffAction.DataSource = new List<KeyValuePair<string, InputStateActionType>>(statusList);
        }

        /// <summary>
        /// Loads GPIO device settings
        /// </summary>
        private void loadSettings()
        {
            // The fallback object means nothing later in this form dereferences a null settings
            // reference.
            m_Settings = m_GPIOController.GetSettings();
            if (m_Settings == null)
            {
                m_Settings = new ObmenoGPIOEncoderControlSettings2();
            }

            // Setting Checked raises CheckedChanged, which enables or disables the settings panel
            // to match.
            m_chkActivate.Checked = m_Settings.IsActive;

            if (!String.IsNullOrEmpty(m_Settings.DeviceID))
            {
                // The loop starts at 1 to skip the placeholder and matches on Identity. With no
                // match the selection stays at 0 and both grids stay empty.
                for (int i = 1; i < m_cmbGPIODevices.Items.Count; i++)
                {
                    if (((PluginInfo)m_cmbGPIODevices.Items[i]).Identity == m_Settings.DeviceID)
                    {
                        m_cmbGPIODevices.SelectedIndex = i;
                        break;
                    }
                }
            }

            if (m_Settings.InputSettings != null)
            {
                // config.No is 1-based and indexes rows created for the selected device. A number
                // with no row, for example No 9 on an 8-input device, throws; the empty catch then
                // stops the loop, so earlier entries stay loaded and later ones are skipped.
                try
                {
                    for (int i = 0; i < m_Settings.InputSettings.Length; i++)
                    {
                        ObmenoGPIOEncoderControlSettings2.InputConfiguration config = m_Settings.InputSettings[i];
                        // No 3 maps to row index 2.
                        m_dgInputs.Rows[config.No - 1].Cells[0].Value = true;
                        m_dgInputs.Rows[config.No - 1].Cells[2].Value = config.EncoderName;
                        m_dgInputs.Rows[config.No - 1].Cells[3].Value = config.ON_Action;
                        m_dgInputs.Rows[config.No - 1].Cells[4].Value = config.OFF_Action;
                    }
                }
                catch { }
            }

            if (m_Settings.OutputSettings != null)
            {
                // Same handling as for inputs: a number with no matching output row ends the loop
                // silently.
                try
                {
                    for (int i = 0; i < m_Settings.OutputSettings.Length; i++)
                    {
                        ObmenoGPIOEncoderControlSettings2.OutputConfiguration config = m_Settings.OutputSettings[i];
                        m_dgOutputs.Rows[config.No - 1].Cells[0].Value = true;
                        m_dgOutputs.Rows[config.No - 1].Cells[2].Value = config.EncoderName;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Inputs are sized by the argument but outputs by m_OutCount, so callers must set
        /// m_OutCount first. Every check cell gets an explicit false because applySettings casts
        /// the check cell value to bool.
        /// </summary>
        private void createInputOutputRows(int inCount)
        {
            m_dgInputs.Rows.Clear();
            for (int i = 0; i < inCount; i++)
            {
                m_dgInputs.Rows.Add();
                m_dgInputs.Rows[i].Cells[0].Value = false;
                // Row index 0 shows "1", matching the 1-based No used in the settings.
                m_dgInputs.Rows[i].Cells[1].Value = (i + 1).ToString();
                m_dgInputs.Rows[i].Cells[2].Value = "";
                m_dgInputs.Rows[i].Cells[3].Value = InputStateActionType.None;
                m_dgInputs.Rows[i].Cells[4].Value = InputStateActionType.None;
            }

            m_dgOutputs.Rows.Clear();
            for (int i = 0; i < m_OutCount; i++)
            {
                m_dgOutputs.Rows.Add();
                m_dgOutputs.Rows[i].Cells[0].Value = false;
                m_dgOutputs.Rows[i].Cells[1].Value = (i + 1).ToString();
                m_dgOutputs.Rows[i].Cells[2].Value = "";
            }
        }

        /// <summary>
        /// Updates setting parameters using dialog controls and applies new settings
        /// </summary>
        /// <returns>true if no errors</returns>
        private bool applySettings()
        {
            // IsActive is stored even when unchecked. In that case the device and channel lists on
            // the object are left as they were before being passed to the controller.
            m_Settings.IsActive = m_chkActivate.Checked;
            if (m_chkActivate.Checked)
            {
                // Index 0 is the placeholder and -1 means nothing is selected; both are rejected.
                if (m_cmbGPIODevices.SelectedIndex < 1)
                {
                    m_UIService.MessageBox.Show(m_Language.GetStatement("Messages", "SelGPIODev"));
                    return false;
                }

                PluginInfo sel = (PluginInfo)m_cmbGPIODevices.SelectedItem;
                m_Settings.DeviceID = sel.Identity;
                m_Settings.DeviceName = sel.Name;

                // Despite its name, this flag becomes true for a checked input or a checked
                // output. Saving requires at least one checked row in either grid.
                bool _foundInputs = false;
                // check if selected any inputs
                for (int i = 0; i < m_dgInputs.Rows.Count; i++)
                {
                    // The cast depends on every check cell holding a bool, which
                    // createInputOutputRows guarantees.
                    if ((bool)m_dgInputs.Rows[i].Cells[0].Value == true)
                    {
                        _foundInputs = true;
                        break;                        
                    }
                }

                // check if selected any outputs
                if (!_foundInputs)
                {
                    for (int i = 0; i < m_dgOutputs.Rows.Count; i++)
                    {
                        if ((bool)m_dgOutputs.Rows[i].Cells[0].Value == true)
                        {
                            _foundInputs = true;
                            break;
                        }
                    }
                }

                if (!_foundInputs)
                {
                    m_UIService.MessageBox.Show(m_Language.GetStatement("Messages", "SelOneGPIOInput"));
                    return false;
                }

                //inputs
                // -------------------------------------------
                m_Settings.InputSettings = null;
                // Only checked rows are stored, each with No set to its row index plus 1, the same
                // numbering loadSettings reads back.
                List<ObmenoGPIOEncoderControlSettings2.InputConfiguration> configs = new List<ObmenoGPIOEncoderControlSettings2.InputConfiguration>(6);
                for (int i = 0; i < m_dgInputs.Rows.Count; i++)
                {
                    DataGridViewRow row = m_dgInputs.Rows[i];
                    if ((bool)row.Cells[0].Value == true)
                    {
                        ObmenoGPIOEncoderControlSettings2.InputConfiguration config = new ObmenoGPIOEncoderControlSettings2.InputConfiguration();
                        config.No = i + 1;
                        // A non-string or null cell gives null here, and whitespace is trimmed so
                        // a name of spaces only counts as empty.
                        config.EncoderName = row.Cells[2].Value as string;
                        if (config.EncoderName != null)
                        {
                            config.EncoderName = config.EncoderName.Trim();
                        }
                        config.ON_Action = (InputStateActionType)row.Cells[3].Value;
                        config.OFF_Action = (InputStateActionType)row.Cells[4].Value;

                        // An unnamed input is rejected only when IsSingleEncoderOperation reports
                        // true for its ON or OFF action. The message shows the 1-based input
                        // number.
                        if (string.IsNullOrEmpty(config.EncoderName))
                        {
                            if (config.ON_Action.IsSingleEncoderOperation() || config.OFF_Action.IsSingleEncoderOperation())
                            {
                                m_UIService.MessageBox.Show(string.Format(m_Language.GetStatement("Messages", "EntEncNmForIn"), (i + 1).ToString()));
                                return false;
                            }
                        }

                        configs.Add(config);
                    }
                }
                m_Settings.InputSettings = configs.ToArray();

                // outputs 
                // -------------------------------------------
                m_Settings.OutputSettings = null;
                List<ObmenoGPIOEncoderControlSettings2.OutputConfiguration> configs2 = new List<ObmenoGPIOEncoderControlSettings2.OutputConfiguration>(6);
                for (int i = 0; i < m_dgOutputs.Rows.Count; i++)
                {
                    DataGridViewRow row = m_dgOutputs.Rows[i];
                    if ((bool)row.Cells[0].Value == true)
                    {
                        ObmenoGPIOEncoderControlSettings2.OutputConfiguration config = new ObmenoGPIOEncoderControlSettings2.OutputConfiguration();
                        config.No = i + 1;
                        config.EncoderName = row.Cells[2].Value as string;
                        if (config.EncoderName != null)
                        {
                            config.EncoderName = config.EncoderName.Trim();
                        }

                        // Unlike inputs, every checked output needs an encoder name.
                        if (string.IsNullOrEmpty(config.EncoderName))
                        {
                            m_UIService.MessageBox.Show(string.Format(m_Language.GetStatement("Messages", "EntEncNmForOut"), (i + 1).ToString()));
                            return false;
                        }

                        configs2.Add(config);
                    }
                }
                m_Settings.OutputSettings = configs2.ToArray();
            }

            // This is reached whether or not control is active, so an inactive state is also
            // pushed to the controller.
            m_GPIOController.SetSettings(m_Settings, false);
            return true;
        }

        #endregion


        #region UI Events

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            // Closes without touching m_Settings or the controller.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // If validation fails a message has already been shown, and the dialog stays open so
            // the user can correct the rows.
            if (applySettings())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void m_lvEncoders_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds the input and output rows for the selected device
        /// </summary>
        private void m_cmbGPIODevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The placeholder or no selection leaves both grids with zero rows.
            if (m_cmbGPIODevices.SelectedIndex < 1)
            {
                m_OutCount = 0;
                createInputOutputRows(0);
                return;
            }

            int inCount = 0;
            m_OutCount = 0;
            IGPIODevice gpioDevice = null;
            try
            {
                PluginInfo info = (PluginInfo)m_cmbGPIODevices.SelectedItem;
                // The instance is created only to read the channel counts. If the cast or a
                // property read throws, whatever was read before the failure is kept; for example,
                // if InputCount succeeds and OutputCount throws, input rows are created but no
                // output rows.
                gpioDevice = (IGPIODevice)ServiceLocator.GetService<IPluginHost>().GetPluginInstance(info);

                inCount = gpioDevice.InputCount;
                m_OutCount = gpioDevice.OutputCount;

                gpioDevice.Dispose();
                // Clearing the reference stops the finally block from disposing the device a
                // second time.
                gpioDevice = null;
            }
            catch
            {
            }
            finally
            {
                // Reached only when an exception was raised after the instance was created, so the
                // instance is still disposed.
                if (gpioDevice != null)
                {
                    gpioDevice.Dispose();
                }
            }

            // Rebuilding discards anything typed in the grids. loadSettings depends on this
            // running before it writes values into the rows.
            createInputOutputRows(inCount);
        }

        /// <summary>
        /// Clears the singleton instance
        /// </summary>
        private void FrmGPIOEncoderControl_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Clears the static reference so Instance no longer returns this closed form.
            s_Instance = null;
        }

        /// <summary>
        /// Enables the settings panel when activated
        /// </summary>
        private void m_chkActivate_CheckedChanged(object sender, EventArgs e)
        {
            // While unchecked, the device list and both grids cannot be edited.
            m_pnlSettings.Enabled = m_chkActivate.Checked;
        }

        /// <summary>
        /// Simple output control test
        /// </summary>
        private void m_btnTest_Click(object sender, EventArgs e)
        {
            // Switches output 1 on using a fresh device instance, then disposes it. Any failure is
            // swallowed, including the cast error when the placeholder string is selected.
            IGPIODevice device = null;
            try
            {
                PluginInfo info = (PluginInfo)m_cmbGPIODevices.SelectedItem;
                device = (IGPIODevice)ServiceLocator.GetService<IPluginHost>().GetPluginInstance(info);
                device.SetOutState(1, true);
            }
            catch
            {
            }
            finally
            {
                if (device != null)
                {
                    device.Dispose();
                }
            }
        }

        #endregion
    }
}
