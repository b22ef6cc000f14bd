/*
 * Provides a settings page that edits transfer settings and a list of transfer folders, each with
 * its own timing, delete and protocol options. The constructor copies the caller's
 * TransferSettings into a working copy, and LoadSettings fills the controls from that copy.
 * Selecting a folder loads its options into grpItem, and deselecting or editing writes them back.
 * Save flushes the controls and copies the working copy onto the caller's object. The list view
 * items and TransferFolders are matched by index, and m_LoadingCompleted stops handlers from
 * writing back while controls are being filled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Ingest.Services;
using Ingest.Services.Transfer;
using Ingest.Services.UI;

using Elnenor.Forms.Controls;
using Engine;
using Engine.Utility.IO;
using Engine.Utility.Language;
using Engine.Utility.UI;
using Engine.Settings;

using Engine.Controls;
using Engine.Utility;
using Engine.Forms;

namespace Engine.Forms.Settings
{
    public class FrmMI2TransferSettings : FrmMI2SettingsBase, IFrmMI2SettingsBase
    {
        /// <summary>
        /// orgTransferSettings is the caller's object and is written only by Save. transferSettings
        /// is the copy every other method edits, so leaving without Save leaves the caller's object
        /// unchanged.
        /// </summary>
        private TransferSettings orgTransferSettings;
        private TransferSettings transferSettings;

        /// <summary>
        /// Holds the provider for the protocol chosen in cmbProtocols, or null when none is chosen.
        /// While it is null, SaveTransferFolderSettings does not touch a folder's protocol fields.
        /// </summary>
        private IGenericSettingsUIProvider m_ProtocolSettingsProvider = null;

        private IObmenoLanguageProvider m_LangProvider;
        private IUserInterfaceService m_UIService = null;
        private IIngestManager m_IngestManager;

        public event System.EventHandler BeforeSaveSettings;

        private MtsGroupBox obmenoGroupBox3;
        private DateTimePicker dtpFinishTime;
        private DateTimePicker dtpStartTime;
        private MtsLabel obmenoLabel4;
        private MtsLabel obmenoLabel3;
        private ObmenoCheckBox chkEnable;
        private MtsGroupBox obmenoGroupBox2;
        private ObmenoListView obmenoListView1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private MtsButton btnDel;
        private MtsButton btnAdd;
        private MtsGroupBox grpItem;
        private MtsRadioButton btnMinutesAfterCreationType;
        private MtsNumericUpDown nudMinutesAfterCreation;
        private MtsPanel m_ProtocolSettingsPanel;
        private ObmenoCheckBox chkRunAction;
        private MtsComboBox cmbRunAction;
        private MtsRadioButton btnAfterNormalization;
        private ObmenoCheckBox chkDeleteAfterTransfer;
        private MtsLabel obmenoLabel5;
        private MtsLabel obmenoLabel7;
        private MtsLabel obmenoLabel1;
        private MtsPanel pnlProtocolSettings;
        private MtsLabel obmenoLabel10;
        private MtsComboBox cmbProtocols;
        private MtsNumericUpDown numMaxConcurrentTransfers;
        private MtsLabel obmenoLabel2;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent must run first because the next two calls set control properties.
        /// InitProtocolList binds cmbProtocols before LoadSettings, so LoadTransferFolder can
        /// select a folder's protocol by value.
        /// </summary>
        public FrmMI2TransferSettings(TransferSettings _tSettings, IObmenoLanguageProvider lang, IIngestManager mng, IUserInterfaceService uiServ)
        {
            m_LangProvider = lang;
            m_UIService = uiServ;
            m_IngestManager = mng;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            initMultilanguages();
            InitProtocolList();

            orgTransferSettings = _tSettings;
            orgTransferSettings.CopyTo(transferSettings = new TransferSettings());

            m_LoadingCompleted = false;
            LoadSettings();
            m_LoadingCompleted = true;
        }

        /// <summary>
        /// With no provider, the designer's placeholder texts stay on the controls.
        /// </summary>
        private void initMultilanguages()
        {
            if (m_LangProvider == null) return;

            obmenoGroupBox3.Text = m_LangProvider.GetStatement("obmenoGroupBox3", "obmenoGroupBox3");
            chkEnable.Text = m_LangProvider.GetStatement("FrmMI2TransferSettings", "chkEnable");
            chkDeleteAfterTransfer.Text = m_LangProvider.GetStatement("FrmMI2TransferSettings", "chkDeleteAfterTransfer");

            obmenoGroupBox2.Text = m_LangProvider.GetStatement("obmenoGroupBox3", "obmenoGroupBox2");
            columnHeader1.Text = m_LangProvider.GetStatement("obmenoGroupBox3", "Path");
            btnAdd.Text = m_LangProvider.GetStatement("obmenoGroupBox3", "Add");
            btnDel.Text = m_LangProvider.GetStatement("obmenoGroupBox3", "Remove");

            grpItem.Text = m_LangProvider.GetStatement("FrmMI2TransferSettings", "grpItem");
            btnAfterNormalization.Text = m_LangProvider.GetStatement("FrmMI2TransferSettings", "btnAfterNormalization");
            btnMinutesAfterCreationType.Text = m_LangProvider.GetStatement("FrmMI2TransferSettings", "btnMinutesAfterCreationType");

            chkRunAction.Text = m_LangProvider.GetStatement("FrmMI2TransferSettings", "chkRunAction");

            obmenoLabel1.Text = m_LangProvider.GetStatement("FrmMI2TransferSettings", "obmenoLabel1");
            obmenoLabel2.Text = m_LangProvider.GetStatement("FrmMI2TransferSettings", "obmenoLabel2");
            obmenoLabel3.Text = m_LangProvider.GetStatement("FrmMI2TransferSettings", "obmenoLabel3");
            obmenoLabel4.Text = m_LangProvider.GetStatement("FrmMI2TransferSettings", "obmenoLabel4");
            obmenoLabel5.Text = m_LangProvider.GetStatement("FrmMI2TransferSettings", "obmenoLabel5");

            obmenoLabel10.Text = m_LangProvider.GetStatement("FrmMI2TransferSettings", "obmenoLabel10");
            obmenoLabel7.Text = m_LangProvider.GetStatement("FrmMI2TransferSettings", "obmenoLabel7");
        }

        /// <summary>
        /// Returns the folder at the selected item's index, or null when nothing is selected.
        /// MultiSelect is off, so at most one item is selected.
        /// </summary>
        private TransferFolderSettings GetActiveClient()
        {
            if (obmenoListView1.SelectedItems.Count == 0)
                return null;

            return transferSettings.TransferFolders[obmenoListView1.SelectedItems[0].Index];
        }

        /// <summary>
        /// ValueMember is TypeName, so SelectedValue matches the FileSystemName stored per folder.
        /// Setting SelectedIndex to -1 after binding leaves no protocol chosen until a folder is
        /// loaded.
        /// </summary>
        private void InitProtocolList()
        {
            var factory = ServiceLocator.GetService<IFileSystemFactory>();
            var list = new System.Collections.Generic.List<IFileSystemType>(factory.RegisteredTypes);

            cmbProtocols.ValueMember = "TypeName";
            cmbProtocols.DisplayMember = "Name";
            cmbProtocols.DataSource = list;
            cmbProtocols.SelectedIndex = -1;
        }

        /// <summary>
        /// SaveSettings runs first so the folder currently shown is flushed into the working copy
        /// before it is copied out.
        /// </summary>
        public void Save()
        {
            SaveSettings();

            transferSettings.CopyTo(orgTransferSettings);
        }

        public void Release()
        {
        }

        public void SaveSettings()
        {
            transferSettings.Enabled = this.chkEnable.Checked;

            // Times are stored as minutes since midnight, for example 22:30 gives 22*60+30 = 1350.
            transferSettings.PreferredTransferStartTime = dtpStartTime.Value.Hour * 60 + dtpStartTime.Value.Minute;
            transferSettings.PreferredTransferFinishTime = dtpFinishTime.Value.Hour * 60 + dtpFinishTime.Value.Minute;

            transferSettings.RunAction = chkRunAction.Checked;
            // The cast yields null when no action is selected.
            transferSettings.Action = cmbRunAction.SelectedItem as MI2Action;
            transferSettings.MaxConcurrentTransfers = (int)numMaxConcurrentTransfers.Value;

            // The folder shown in grpItem is flushed last. With no selection, GetActiveClient
            // returns null and the call does nothing.
            SaveTransferFolderSettings(GetActiveClient());
        }

        public void LoadSettings()
        {
            m_LoadingCompleted = false;

            chkEnable.Checked = transferSettings.Enabled;

            // Adds the stored minutes to a fixed midnight, and only hour and minute are read back.
            // For example, 1350 shows as 22:30, and 1500 rolls into the next day and shows as
            // 01:00.
            dtpStartTime.Value = new System.DateTime(2011, 1, 1, 0, 0, 0) + new TimeSpan(0, transferSettings.PreferredTransferStartTime, 0);
            dtpFinishTime.Value = new System.DateTime(2011, 1, 1, 0, 0, 0) + new TimeSpan(0, transferSettings.PreferredTransferFinishTime, 0);

            chkRunAction.Checked = transferSettings.RunAction;

            // The control's range is 0 to 20, and NumericUpDown throws when Value is set outside
            // its range.
            numMaxConcurrentTransfers.Value = (decimal)transferSettings.MaxConcurrentTransfers;

            // Only Execute actions are offered. The currently saved action is appended so
            // SelectedItem can match it even when the filter leaves it out.
            var actions = m_IngestManager.ApplicationSettings.Actions.Actions.FindAll(e => e.ActionType == MI2Action.ActionTypes.Execute);
            if (transferSettings.Action != null)
                actions.Add(transferSettings.Action);

            cmbRunAction.DataSource = actions;
            cmbRunAction.SelectedItem = transferSettings.Action;

            // The first insert selects its item, which runs LoadTransferFolder. That method sets
            // m_LoadingCompleted to true before this method finishes.
            foreach (var fs in transferSettings.TransferFolders)
                InsertTransferFolder(fs);

            m_LoadingCompleted = true;
        }

        /// <summary>
        /// Discards edits only by not copying them. The working copy keeps whatever the controls
        /// already wrote into it.
        /// </summary>
        public void CancelChanges()
        {
            Release();
        }

        private void btnAdd_Click(object sender, System.EventArgs e)
        {
            // A null path means the dialog was cancelled.
            string path = DialogHelper.SelectFolderWithInput(null, null, FindForm());

            if (path == null)
                return;

            if (!transferSettings.CheckTransferFolderCandicate(path))
            {
                m_UIService.MessageBox.Show(m_LangProvider.GetStatement("FrmMI2TransferSettings", "TransferFolderAlreadyExists"), MessageBoxIcon.Asterisk);
                return;
            }

            // The folder is appended to both collections, so its index is the same in
            // TransferFolders and the list view. It gets the default values until the user edits
            // it.
            TransferFolderSettings tfs = new TransferFolderSettings();
            tfs.Folder = path;
            transferSettings.TransferFolders.Add(tfs);

            InsertTransferFolder(tfs);
        }

        /// <summary>
        /// Selects the new item only when nothing is selected, so adding a folder does not move an
        /// existing selection.
        /// </summary>
        private void InsertTransferFolder(TransferFolderSettings tfs)
        {
            var li = obmenoListView1.Items.Add(tfs.Folder);

            if (obmenoListView1.SelectedItems.Count == 0)
                li.Selected = true;
        }

        private void btnDel_Click(object sender, System.EventArgs e)
        {
            if (GetActiveClient() == null) return;

            // The selected index is read again for the second removal because the item is still
            // selected until it is removed. Both collections lose the same position, so they stay
            // aligned.
            transferSettings.TransferFolders.RemoveAt(obmenoListView1.SelectedItems[0].Index);
            obmenoListView1.Items.RemoveAt(obmenoListView1.SelectedItems[0].Index);

            if (obmenoListView1.Items.Count == 0)
                return;

            // Selecting the first remaining folder loads it into grpItem.
            obmenoListView1.Items[0].Selected = true;
        }

        /// <summary>
        /// This event also fires on deselection, for example while the selection moves from one
        /// item to another. grpItem is then briefly disabled.
        /// </summary>
        private void obmenoListView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (obmenoListView1.SelectedItems.Count == 0)
            {
                grpItem.Enabled = false;
                return;
            }

            grpItem.Enabled = true;
            LoadTransferFolder(transferSettings.TransferFolders[obmenoListView1.SelectedItems[0].Index]);
        }

        /// <summary>
        /// Handles the radio and check box changes and the numeric box losing focus. The early
        /// return stops values set by LoadTransferFolder from being written back into the folder
        /// being loaded.
        /// </summary>
        private void RefreshTransferFolder(object sender, System.EventArgs e)
        {
            if (!m_LoadingCompleted)
                return;

            controlStatus();

            SaveTransferFolderSettings(GetActiveClient());
        }

        /// <summary>
        /// If TransferTimeType is neither value, both radios end up unchecked and
        /// SaveTransferFolderSettings keeps the stored type. Setting SelectedValue raises the combo
        /// handler, which creates a new provider. SerializedSettings must therefore be assigned
        /// after that, as it is here.
        /// </summary>
        private void LoadTransferFolder(TransferFolderSettings tfs)
        {
            m_LoadingCompleted = false;

            btnAfterNormalization.Checked = (tfs.TransferTimeType == TransferTimeTypes.BetweenThePreferredTransferTimes);
            btnMinutesAfterCreationType.Checked = (tfs.TransferTimeType == TransferTimeTypes.AfterXMinutesAfterCreation);
            nudMinutesAfterCreation.Value = System.Convert.ToDecimal(tfs.MinutesAfterCreation);
            chkDeleteAfterTransfer.Checked = tfs.DeleteAfterTransfer;

            if (tfs.FileSystemName == null)
                cmbProtocols.SelectedIndex = -1;
            else
                cmbProtocols.SelectedValue = tfs.FileSystemName;

            if (m_ProtocolSettingsProvider != null)
                m_ProtocolSettingsProvider.SerializedSettings = tfs.FileSystemSettings;

            m_LoadingCompleted = true;

            controlStatus();
        }

        /// <summary>
        /// The minutes box is editable only in the minutes-after-creation mode.
        /// </summary>
        private void controlStatus()
        {
            if (!m_LoadingCompleted)
                return;

            this.nudMinutesAfterCreation.Enabled = this.btnMinutesAfterCreationType.Checked;
        }

        private void SaveTransferFolderSettings(TransferFolderSettings tfs)
        {
            if (tfs == null)
                return;

            // If neither radio is checked, the folder keeps its stored TransferTimeType.
            if (btnAfterNormalization.Checked)
                tfs.TransferTimeType = TransferTimeTypes.BetweenThePreferredTransferTimes;
            else if (btnMinutesAfterCreationType.Checked)
                tfs.TransferTimeType = TransferTimeTypes.AfterXMinutesAfterCreation;

            tfs.MinutesAfterCreation = System.Convert.ToInt32(nudMinutesAfterCreation.Value);
            tfs.DeleteAfterTransfer = chkDeleteAfterTransfer.Checked;

            // A provider exists only after the combo has a selection, so SelectedItem is a
            // registered type here.
            if (m_ProtocolSettingsProvider != null)
            {
                var ft = ((IFileSystemType)cmbProtocols.SelectedItem);
                tfs.FileSystemName = ft.TypeName;
                tfs.FileSystemSettings = m_ProtocolSettingsProvider.SerializedSettings;
            }
        }

        /// <summary>
        /// A fresh provider and panel are built on every change, and the old panel is removed. The
        /// new panel keeps the provider's own values until LoadTransferFolder assigns
        /// SerializedSettings.
        /// </summary>
        private void cmbProtocols_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            m_ProtocolSettingsProvider = null;

            if (cmbProtocols.SelectedIndex < 0)
                return;

            var ft = (IFileSystemType)cmbProtocols.SelectedItem;

            m_ProtocolSettingsProvider = ft.CreateSettingsUIProvider();

            Control gui = (Control)m_ProtocolSettingsProvider.GetSettingsPanel();
            gui.Dock = DockStyle.Fill;

            m_ProtocolSettingsPanel.Controls.Clear();

            m_ProtocolSettingsPanel.Controls.Add(gui);
        }

        /// <summary>
        /// When an item is deselected, this flushes the controls into that item's folder, so edits
        /// reach the folder being left rather than the one selected next. The Contains check skips
        /// items that are no longer in the list. Any exception here is swallowed.
        /// </summary>
        private void ProtocolSettings(object sender, System.Windows.Forms.ListViewItemSelectionChangedEventArgs e)
        {
            try
            {
                if (!e.IsSelected && obmenoListView1.Items.Contains(e.Item))
                    SaveTransferFolderSettings(transferSettings.TransferFolders[e.ItemIndex]);
            }
            catch
            { }
        }

        /// <summary>
        /// Disposes the designer components container and then lets the base form release its
        /// resources.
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
        /// Builds the layout and wires the handlers. grpItem starts disabled until a folder is
        /// selected, btnAfterNormalization starts checked, minutes range from 0 to 1000, and
        /// concurrent transfers range from 0 to 20.
        /// </summary>
        private void InitializeComponent()
        {
            obmenoGroupBox3 = new MtsGroupBox();
            chkRunAction = new ObmenoCheckBox();
            cmbRunAction = new MtsComboBox();
            chkEnable = new ObmenoCheckBox();
            obmenoLabel4 = new MtsLabel();
            obmenoGroupBox2 = new MtsGroupBox();
            obmenoListView1 = new ObmenoListView();
            columnHeader1 = new System.Windows.Forms.ColumnHeader();
            btnDel = new MtsButton();
            btnAdd = new MtsButton();
            grpItem = new MtsGroupBox();
            obmenoLabel2 = new MtsLabel();
            obmenoLabel1 = new MtsLabel();
            obmenoLabel3 = new MtsLabel();
            dtpFinishTime = new DateTimePicker();
            dtpStartTime = new DateTimePicker();
            obmenoLabel5 = new MtsLabel();
            chkDeleteAfterTransfer = new ObmenoCheckBox();
            pnlProtocolSettings = new MtsPanel();
            m_ProtocolSettingsPanel = new MtsPanel();
            obmenoLabel10 = new MtsLabel();
            cmbProtocols = new MtsComboBox();
            nudMinutesAfterCreation = new MtsNumericUpDown();
            btnMinutesAfterCreationType = new MtsRadioButton();
            btnAfterNormalization = new MtsRadioButton();
            obmenoLabel7 = new MtsLabel();
            numMaxConcurrentTransfers = new MtsNumericUpDown();
            obmenoGroupBox3.SuspendLayout();
            obmenoGroupBox2.SuspendLayout();
            grpItem.SuspendLayout();
            pnlProtocolSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)nudMinutesAfterCreation).BeginInit();
            ((System.ComponentModel.ISupportInitialize)numMaxConcurrentTransfers).BeginInit();
            SuspendLayout();
            // 
            // obmenoGroupBox3
            // 
            obmenoGroupBox3.Controls.Add(numMaxConcurrentTransfers);
            obmenoGroupBox3.Controls.Add(obmenoLabel7);
            obmenoGroupBox3.Controls.Add(chkRunAction);
            obmenoGroupBox3.Controls.Add(cmbRunAction);
            obmenoGroupBox3.Controls.Add(chkEnable);
            obmenoGroupBox3.Dock = DockStyle.Top;
            obmenoGroupBox3.Location = new Point(0, 0);
            obmenoGroupBox3.Name = "obmenoGroupBox3";
            obmenoGroupBox3.Padding = new System.Windows.Forms.Padding(4);
            obmenoGroupBox3.Size = new Size(488, 113);
            obmenoGroupBox3.TabIndex = 0;
            obmenoGroupBox3.TabStop = false;
            obmenoGroupBox3.Text = "obmenoGroupBox3";
            // 
            // chkRunAction
            // 
            chkRunAction.Location = new Point(14, 45);
            chkRunAction.Name = "chkRunAction";
            chkRunAction.Size = new Size(158, 19);
            chkRunAction.TabIndex = 4;
            chkRunAction.Text = "chkRunAction";
            // 
            // cmbRunAction
            // 
            cmbRunAction.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cmbRunAction.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbRunAction.Location = new Point(176, 45);
            cmbRunAction.Name = "cmbRunAction";
            cmbRunAction.Size = new Size(300, 22);
            cmbRunAction.TabIndex = 5;
            // 
            // chkEnable
            // 
            chkEnable.AutoSize = true;
            chkEnable.Location = new Point(14, 22);
            chkEnable.Name = "chkEnable";
            chkEnable.Size = new Size(111, 18);
            chkEnable.TabIndex = 1;
            chkEnable.Text = "chkEnable";
            chkEnable.UseVisualStyleBackColor = true;
            // 
            // obmenoLabel4
            // 
            obmenoLabel4.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            obmenoLabel4.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            obmenoLabel4.ForeColor = Color.MediumVioletRed;
            obmenoLabel4.Location = new Point(7, 68);
            obmenoLabel4.Name = "obmenoLabel4";
            obmenoLabel4.Size = new Size(471, 42);
            obmenoLabel4.TabIndex = 2;
            obmenoLabel4.Text = "obmenoLabel4";
            // 
            // dtpFinishTime
            // 
            dtpFinishTime.CustomFormat = "HH:mm";
            dtpFinishTime.Format = DateTimePickerFormat.Custom;
            dtpFinishTime.Location = new Point(240, 40);
            dtpFinishTime.MinDate = new System.DateTime(2005, 5, 11, 0, 0, 0, 0);
            dtpFinishTime.Name = "dtpFinishTime";
            dtpFinishTime.ShowUpDown = true;
            dtpFinishTime.Size = new Size(63, 22);
            dtpFinishTime.TabIndex = 3;
            dtpFinishTime.Value = new System.DateTime(2006, 5, 12, 0, 0, 0, 0);
            // 
            // dtpStartTime
            // 
            dtpStartTime.CustomFormat = "HH:mm";
            dtpStartTime.Format = DateTimePickerFormat.Custom;
            dtpStartTime.Location = new Point(92, 41);
            dtpStartTime.MinDate = new System.DateTime(2005, 5, 11, 0, 0, 0, 0);
            dtpStartTime.Name = "dtpStartTime";
            dtpStartTime.ShowUpDown = true;
            dtpStartTime.Size = new Size(63, 22);
            dtpStartTime.TabIndex = 2;
            dtpStartTime.Value = new System.DateTime(2006, 5, 11, 0, 0, 0, 0);
            // 
            // obmenoLabel5
            // 
            obmenoLabel5.AutoSize = true;
            obmenoLabel5.Location = new Point(185, 44);
            obmenoLabel5.Name = "obmenoLabel5";
            obmenoLabel5.Size = new Size(32, 14);
            obmenoLabel5.TabIndex = 0;
            obmenoLabel5.Text = "obmenoLabel5";
            // 
            // obmenoGroupBox2
            // 
            obmenoGroupBox2.Controls.Add(obmenoListView1);
            obmenoGroupBox2.Controls.Add(btnDel);
            obmenoGroupBox2.Controls.Add(btnAdd);
            obmenoGroupBox2.Dock = DockStyle.Fill;
            obmenoGroupBox2.Location = new Point(0, 113);
            obmenoGroupBox2.Name = "obmenoGroupBox2";
            obmenoGroupBox2.Size = new Size(488, 142);
            obmenoGroupBox2.TabIndex = 1;
            obmenoGroupBox2.TabStop = false;
            obmenoGroupBox2.Text = "obmenoGroupBox2";
            // 
            // obmenoListView1
            // 
            obmenoListView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            obmenoListView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader1 });
            obmenoListView1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(162)));
            obmenoListView1.FullRowSelect = true;
            obmenoListView1.HideSelection = false;
            obmenoListView1.Location = new Point(7, 18);
            obmenoListView1.MultiSelect = false;
            obmenoListView1.Name = "obmenoListView1";
            obmenoListView1.Size = new Size(394, 119);
            obmenoListView1.TabIndex = 1;
            obmenoListView1.UseCompatibleStateImageBehavior = false;
            obmenoListView1.View = System.Windows.Forms.View.Details;
            obmenoListView1.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(ProtocolSettings);
            obmenoListView1.SelectedIndexChanged += new System.EventHandler(obmenoListView1_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            columnHeader1.Text = "Path";
            columnHeader1.Width = 370;
            // 
            // btnDel
            // 
            btnDel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnDel.Location = new Point(404, 47);
            btnDel.Name = "btnDel";
            btnDel.Size = new Size(80, 23);
            btnDel.TabIndex = 3;
            btnDel.Text = "Remove";
            btnDel.UseVisualStyleBackColor = true;
            btnDel.Click += new System.EventHandler(btnDel_Click);
            // 
            // btnAdd
            // 
            btnAdd.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnAdd.Location = new Point(404, 18);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(80, 23);
            btnAdd.TabIndex = 2;
            btnAdd.Text = "Add";
            btnAdd.UseVisualStyleBackColor = true;
            btnAdd.Click += new System.EventHandler(btnAdd_Click);
            // 
            // grpItem
            // 
            grpItem.Controls.Add(obmenoLabel2);
            grpItem.Controls.Add(obmenoLabel1);
            grpItem.Controls.Add(obmenoLabel3);
            grpItem.Controls.Add(chkDeleteAfterTransfer);
            grpItem.Controls.Add(pnlProtocolSettings);
            grpItem.Controls.Add(obmenoLabel4);
            grpItem.Controls.Add(nudMinutesAfterCreation);
            grpItem.Controls.Add(btnMinutesAfterCreationType);
            grpItem.Controls.Add(dtpFinishTime);
            grpItem.Controls.Add(btnAfterNormalization);
            grpItem.Controls.Add(dtpStartTime);
            grpItem.Controls.Add(obmenoLabel5);
            grpItem.Dock = DockStyle.Bottom;
            grpItem.Enabled = false;
            grpItem.Location = new Point(0, 255);
            grpItem.Name = "grpItem";
            grpItem.Size = new Size(488, 322);
            grpItem.TabIndex = 2;
            grpItem.TabStop = false;
            grpItem.Text = "obmenoGroupBox1";
            // 
            // obmenoLabel2
            // 
            obmenoLabel2.AutoSize = true;
            obmenoLabel2.Location = new Point(173, 136);
            obmenoLabel2.Name = "obmenoLabel2";
            obmenoLabel2.Size = new Size(50, 14);
            obmenoLabel2.TabIndex = 21;
            obmenoLabel2.Text = "obmenoLabel2";
            // 
            // obmenoLabel1
            // 
            obmenoLabel1.AutoSize = true;
            obmenoLabel1.Location = new Point(28, 135);
            obmenoLabel1.Name = "obmenoLabel1";
            obmenoLabel1.Size = new Size(32, 14);
            obmenoLabel1.TabIndex = 20;
            obmenoLabel1.Text = "obmenoLabel1";
            // 
            // obmenoLabel3
            // 
            obmenoLabel3.AutoSize = true;
            obmenoLabel3.Location = new Point(28, 44);
            obmenoLabel3.Name = "obmenoLabel3";
            obmenoLabel3.Size = new Size(38, 14);
            obmenoLabel3.TabIndex = 6;
            obmenoLabel3.Text = "item3";
            // 
            // chkDeleteAfterTransfer
            // 
            chkDeleteAfterTransfer.AutoSize = true;
            chkDeleteAfterTransfer.Location = new Point(12, 164);
            chkDeleteAfterTransfer.Name = "chkDeleteAfterTransfer";
            chkDeleteAfterTransfer.Size = new Size(138, 18);
            chkDeleteAfterTransfer.TabIndex = 14;
            chkDeleteAfterTransfer.Text = "chkDeleteAfterTransfer";
            chkDeleteAfterTransfer.CheckedChanged += new System.EventHandler(RefreshTransferFolder);
            // 
            // pnlProtocolSettings
            // 
            pnlProtocolSettings.Controls.Add(m_ProtocolSettingsPanel);
            pnlProtocolSettings.Controls.Add(obmenoLabel10);
            pnlProtocolSettings.Controls.Add(cmbProtocols);
            pnlProtocolSettings.Dock = DockStyle.Bottom;
            pnlProtocolSettings.Location = new Point(3, 186);
            pnlProtocolSettings.Name = "pnlProtocolSettings";
            pnlProtocolSettings.Size = new Size(482, 133);
            pnlProtocolSettings.TabIndex = 19;
            // 
            // m_ProtocolSettingsPanel
            // 
            m_ProtocolSettingsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_ProtocolSettingsPanel.Location = new Point(6, 38);
            m_ProtocolSettingsPanel.Name = "m_ProtocolSettingsPanel";
            m_ProtocolSettingsPanel.Size = new Size(473, 90);
            m_ProtocolSettingsPanel.TabIndex = 20;
            // 
            // obmenoLabel10
            // 
            obmenoLabel10.AutoSize = true;
            obmenoLabel10.Location = new Point(8, 11);
            obmenoLabel10.Name = "obmenoLabel10";
            obmenoLabel10.Size = new Size(119, 14);
            obmenoLabel10.TabIndex = 7;
            obmenoLabel10.Text = "File Transfer Protocol";
            // 
            // cmbProtocols
            // 
            cmbProtocols.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cmbProtocols.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbProtocols.Location = new Point(173, 6);
            cmbProtocols.Name = "cmbProtocols";
            cmbProtocols.Size = new Size(171, 22);
            cmbProtocols.TabIndex = 6;
            cmbProtocols.SelectedIndexChanged += new System.EventHandler(cmbProtocols_SelectedIndexChanged);
            // 
            // nudMinutesAfterCreation
            // 
            nudMinutesAfterCreation.Location = new Point(94, 133);
            nudMinutesAfterCreation.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            nudMinutesAfterCreation.Name = "nudMinutesAfterCreation";
            nudMinutesAfterCreation.Size = new Size(66, 22);
            nudMinutesAfterCreation.TabIndex = 3;
            nudMinutesAfterCreation.TextAlign = HorizontalAlignment.Right;
            nudMinutesAfterCreation.Value = new decimal(new int[] { 3, 0, 0, 0 });
            nudMinutesAfterCreation.Leave += new System.EventHandler(RefreshTransferFolder);
            // 
            // btnMinutesAfterCreationType
            // 
            btnMinutesAfterCreationType.AutoSize = true;
            btnMinutesAfterCreationType.Location = new Point(12, 110);
            btnMinutesAfterCreationType.Name = "btnMinutesAfterCreationType";
            btnMinutesAfterCreationType.Size = new Size(263, 18);
            btnMinutesAfterCreationType.TabIndex = 2;
            btnMinutesAfterCreationType.Text = "btnMinutesAfterCreationType";
            btnMinutesAfterCreationType.UseVisualStyleBackColor = true;
            btnMinutesAfterCreationType.CheckedChanged += new System.EventHandler(RefreshTransferFolder);
            // 
            // btnAfterNormalization
            // 
            btnAfterNormalization.AutoSize = true;
            btnAfterNormalization.Checked = true;
            btnAfterNormalization.Location = new Point(12, 20);
            btnAfterNormalization.Name = "btnAfterNormalization";
            btnAfterNormalization.Size = new Size(232, 18);
            btnAfterNormalization.TabIndex = 1;
            btnAfterNormalization.TabStop = true;
            btnAfterNormalization.Text = "btnAfterNormalization";
            btnAfterNormalization.UseVisualStyleBackColor = true;
            btnAfterNormalization.CheckedChanged += new System.EventHandler(RefreshTransferFolder);
            // 
            // obmenoLabel7
            // 
            obmenoLabel7.AutoSize = true;
            obmenoLabel7.Location = new Point(12, 81);
            obmenoLabel7.Name = "obmenoLabel7";
            obmenoLabel7.Size = new Size(147, 14);
            obmenoLabel7.TabIndex = 21;
            obmenoLabel7.Text = "Max concurrent export";
            // 
            // numMaxConcurrentTransfers
            // 
            numMaxConcurrentTransfers.Location = new Point(176, 76);
            numMaxConcurrentTransfers.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
            numMaxConcurrentTransfers.Name = "numMaxConcurrentTransfers";
            numMaxConcurrentTransfers.Size = new Size(66, 22);
            numMaxConcurrentTransfers.TabIndex = 22;
            numMaxConcurrentTransfers.TextAlign = HorizontalAlignment.Right;
            numMaxConcurrentTransfers.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // FrmMI2TransferSettings
            // 
            AutoScaleDimensions = new SizeF(7F, 14F);
            AutoScroll = true;
            ClientSize = new Size(488, 577);
            Controls.Add(obmenoGroupBox2);
            Controls.Add(grpItem);
            Controls.Add(obmenoGroupBox3);
            Name = "FrmMI2TransferSettings";
            obmenoGroupBox3.ResumeLayout(false);
            obmenoGroupBox3.PerformLayout();
            obmenoGroupBox2.ResumeLayout(false);
            grpItem.ResumeLayout(false);
            grpItem.PerformLayout();
            pnlProtocolSettings.ResumeLayout(false);
            pnlProtocolSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)nudMinutesAfterCreation).EndInit();
            ((System.ComponentModel.ISupportInitialize)numMaxConcurrentTransfers).EndInit();
            ResumeLayout(false);
        }
    }
}
