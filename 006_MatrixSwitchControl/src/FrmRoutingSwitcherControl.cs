/*
 * Runs a matrix switcher plugin from a form: the chosen preset's MatrixSettings shape a grid whose
 * rows are sources and whose checkbox columns are destinations. Ticked cells become
 * SwitcherCommands in a SwitcherOperation, which is either run at once (stand-alone) or handed
 * back through Operation when the form is used as a dialog. Plugin events for text messages and
 * connection state may arrive on another thread. They are marshalled onto the UI thread, where
 * they log text, rename grid headers and recolor the status panel. Presets are saved through the
 * plugin on OK, and static fields carry the window's placement from one closed instance to the
 * next.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Engine.Extensibility;
using Engine.Extensibility.Switchers;
using Engine.Security;
using Ingest.Services;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using Engine.Utility.Language;

namespace MatrixSwitchControl
{
    public partial class FrmRoutingSwitcherControl : ObmenoForm
    {
        /// <summary>
        /// Set only by setPreset, which runs whenever the list box selection changes; the
        /// grid-building, command-building and lookup methods all read it.
        /// </summary>
        private DevicePreset m_SelectedPreset; //the current selected Device Preset

        /// <summary>
        /// Also decides whether OK fills m_Operation, and which of the Cancel and Run Command
        /// buttons is hidden.
        /// </summary>
        private bool m_StandAlone; //stand alone means the form is a independent applicaiton from using it as dialog.
        private SwitcherPluginInfo m_PluginInfo;

        /// <summary>
        /// Holds the operation given to the editing constructor, or one created by OK in dialog
        /// mode; stays null in stand-alone use.
        /// </summary>
        private SwitcherOperation m_Operation;

        /// <summary>
        /// Created per form instance from the plugin type; FormClosing unsubscribes, disposes and
        /// nulls it.
        /// </summary>
        private MatrixSwitcherBase m_SwitcherPlugin;
        private bool m_LoadingOperation; //to avoid checkbox cell value change event be handled when loading operation into the form
        private bool m_AdjustingCellValues;   //to avoid checkbox cell value change event be handled when adjusting the cell value programmatically 

        /// <summary>
        /// These statics are shared by every instance, so a newly opened form restores where the
        /// last one was closed.
        /// </summary>
        private static Point s_LastPos;  //when using the form as a dialog, store the pop up position of the form
        private static Size s_LastSize; //when using the form as a dialog, store the size of the form
        private static bool s_ShowLeftPanel;
        /// <summary>
        /// Becomes true at the first FormClosing; until then the designer's placement and panel
        /// visibility stand.
        /// </summary>
        private static bool s_LastStateExists;

        /// <summary>
        /// Casts plg to SwitcherPluginInfo, then creates the plugin through its parameterless
        /// constructor and subscribes to its events. The controls are created next, because the
        /// following lines write to them.
        /// </summary>
        private FrmRoutingSwitcherControl(PluginInfo plg)
        {
            m_PluginInfo = (SwitcherPluginInfo)plg;
            m_SwitcherPlugin = (MatrixSwitcherBase)Activator.CreateInstance(m_PluginInfo.PluginType);
            m_SwitcherPlugin.ResponseTimeOut = 1000;
            m_SwitcherPlugin.OutputMessage += m_SwitcherPlugin_OutputData;
            m_SwitcherPlugin.IsConnectedChanged += m_SwitcherPlugin_IsConnectedChanged;

            InitializeComponent();
            loadLanguageTexts();
            Text = m_PluginInfo.Name;
            setConStatus(m_SwitcherPlugin.IsConnected);
            // Only these two name queries enable the button, even though refreshMatrix also checks
            // GetCrossPointStatus and GetAllOutputNames.
            m_btnRefreshMatrix.Enabled =
                m_SwitcherPlugin.SupportsCommand(SwitcherCommandType.GetInputName) ||
                m_SwitcherPlugin.SupportsCommand(SwitcherCommandType.GetOutputName);

            // Restores the placement and left-panel state saved by the last closed instance.
            if (s_LastStateExists)
            {
                this.Location = s_LastPos;
                this.Size = s_LastSize;
                m_pnlLeft.Visible = s_ShowLeftPanel;
            }
        }

        /// <summary>
        /// In stand-alone mode Cancel is hidden and OK is moved right into its place; in dialog
        /// mode Run Command is hidden. loadPresets then selects index 0, which builds the grid.
        /// </summary>
        public FrmRoutingSwitcherControl(PluginInfo plg, bool standAlone)
            : this(plg)
        {
            m_StandAlone = standAlone;
            if (m_StandAlone)
            {
                m_btnCancel.Visible = false;
                m_btnOK.Location = new Point(562, m_btnOK.Location.Y);
            }
            else
            {
                m_btnRunCommand.Visible = false;
            }

            loadPresets();
        }

        /// <summary>
        /// m_StandAlone stays false, so OK rewrites op in place. loadPresets must run before
        /// loadOperation, which searches the list box items for the operation's preset ID.
        /// </summary>
        public FrmRoutingSwitcherControl(PluginInfo plg, SwitcherOperation op)
            : this(plg)
        {
            m_PluginInfo = (SwitcherPluginInfo)plg;
            m_Operation = op;

            m_btnRunCommand.Visible = false;
            loadPresets();
            loadOperation();
        }

        /// <summary>
        /// The same object passed to the editing constructor. In the other dialog use it is null
        /// until OK creates one.
        /// </summary>
        public SwitcherOperation Operation
        {
            get { return m_Operation; }
        }

        /// <summary>
        /// Replaces the designer's captions with statements looked up by section and key. It must
        /// run after InitializeComponent, because it writes to the controls created there.
        /// </summary>
        private void loadLanguageTexts()
        {
            IObmenoLanguageProvider langSrv = Ingest.Services.ServiceLocator.GetService<IObmenoLanguageProvider>();
            m_btnOK.Text = langSrv.GetStatement("General", "OK");
            m_btnCancel.Text = langSrv.GetStatement("General", "Cancel");
            m_lblPresets.Text = langSrv.GetStatement("SwitchControl", "Presets");
            m_lblDest.Text = langSrv.GetStatement("SwitchControl", "Dests");
            colSrcHeader.HeaderText = langSrv.GetStatement("SwitchControl", "Srcs");
            m_btnRunCommand.Text = langSrv.GetStatement("SwitchControl", "RunCmd");
            m_btnClearMessages.Text = langSrv.GetStatement("SwitchControl", "ClrMsgs");

            m_mnuView.Text = langSrv.GetStatement("SwitchControl", "MnuView");
            m_mnuShowLeftPanel.Text = langSrv.GetStatement("SwitchControl", "MnuShowLeft");
        }

        /// <summary>
        /// load presets from the plugin settings.
        /// </summary>
        private void loadPresets()
        {
            // If the settings are missing or hold no presets, the plugin's default preset is
            // added, so the list never starts empty. Setting SelectedIndex to 0 raises
            // SelectedIndexChanged, which leads through setPreset to updateMatrixGrid.
            MatrixSwitcherSettings settings = m_SwitcherPlugin.LoadSettings();
            if (settings == null || settings.Presets == null || settings.Presets.Count == 0)
            {
                DevicePreset hivePreset = m_SwitcherPlugin.GetDefaultDevicePreset();
                m_lbxPresets.Items.Add(hivePreset);
            }
            else
            {
                for (int i = 0; i < settings.Presets.Count; i++)
                {
                    m_lbxPresets.Items.Add(settings.Presets[i]);
                }
            }
            m_lbxPresets.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds a fresh settings object from the list items in display order, which replaces
        /// whatever the plugin had stored. The new object's Presets list is used without a null
        /// check.
        /// </summary>
        private void savePresets()
        {
            MatrixSwitcherSettings settings = new MatrixSwitcherSettings();
            int num = m_lbxPresets.Items.Count;
            for (int i = 0; i < num; i++)
            {
                settings.Presets.Add((DevicePreset)m_lbxPresets.Items[i]);
            }
            m_SwitcherPlugin.SaveSettings(settings);
        }

        //update the device preset selector by the given operation
        private void loadOperation()
        {
            if (m_Operation == null)
            {
                return;
            }
            m_LoadingOperation = true;
            DevicePreset preset = null;
            for (int i = 0; i < m_lbxPresets.Items.Count; i++)
            {
                DevicePreset prs = (DevicePreset)m_lbxPresets.Items[i];
                if (prs.ID == m_Operation.PresetID)
                {
                    preset = prs;
                    break;
                }
            }
            if (preset == null)
            {
                //create if no preset found
                preset = new DevicePreset();
                preset.Name = "Preset";
                preset.ConnectionSettings = m_Operation.ConnectionSettings.Clone();
                m_lbxPresets.Items.Add(preset);
                if (m_Operation.Commands != null && m_Operation.Commands.Count > 0)
                {
                    int maxSrc = 0;
                    int maxDest = 0;
                    for (int i = 0; i < m_Operation.Commands.Count; i++)
                    {
                        SwitcherCommand cmd = m_Operation.Commands[i];
                        if (cmd.Source > maxSrc)
                        {
                            maxSrc = cmd.Source;
                        }
                        if (cmd.Destination > maxDest)
                        {
                            maxDest = cmd.Destination;
                        }
                    }
                    if (maxSrc >= 4)
                    {
                        preset.MatrixSettings.SourceCount = maxSrc;
                    }
                    if (maxDest >= 4)
                    {
                        preset.MatrixSettings.DestCount = maxDest;
                    }
                }
            }
            // Selecting the item raises SelectedIndexChanged, which sets m_SelectedPreset and
            // rebuilds the grid before any cells are ticked below.
            m_lbxPresets.SelectedItem = preset;

            //from here, should deal with the cell checkbox
            for (int i = 0; m_Operation.Commands != null && i < m_Operation.Commands.Count; i++)
            {
                SwitcherCommand cmd = m_Operation.Commands[i];
                // If either lookup returns -1, or the position lies outside the grid, the indexer
                // throws and the empty catch skips that command only.
                int srcIndex = m_SelectedPreset.MatrixSettings.GetSourcePosition(cmd.Source);
                int destIndex = m_SelectedPreset.MatrixSettings.GetDestinationPosition(cmd.Destination);
                if (destIndex > -1)
                {
                    destIndex += 1; //because the first column is the table header.
                }
                try
                {
                    m_dgMatrix.Rows[srcIndex].Cells[destIndex].Value = true;
                }
                catch
                {
                }
            }
            m_LoadingOperation = false;
        }

        //prepare the operation by current selected device pre-sets and selected cells of the matrix
        private void prepareOperation(SwitcherOperation op)
        {
            op.PresetID = m_SelectedPreset.ID;
            op.ConnectionSettings = m_SelectedPreset.ConnectionSettings.Clone();
            if (op.Commands == null)
            {
                op.Commands = new System.Collections.Generic.List<SwitcherCommand>();
            }
            else
            {
                op.Commands.Clear();
            }

            MatrixRangeOption srcRangeOption = m_SelectedPreset.MatrixSettings.SourceRangeOption;
            MatrixRangeOption destRangeOption = m_SelectedPreset.MatrixSettings.DestinationRangeOption;
            for (int r = 0; r < m_dgMatrix.Rows.Count; r++)
            {
                DataGridViewRow row = m_dgMatrix.Rows[r];
                for (int c = 1; c < m_dgMatrix.Columns.Count; c++)
                {
                    // Cells that were never ticked hold null, so the check must come before the
                    // cast to bool.
                    if (row.Cells[c].Value != null && (bool)row.Cells[c].Value == true)
                    {
                        SwitcherCommand cmd = new SwitcherCommand();
                        if (srcRangeOption == MatrixRangeOption.FixedNumber)
                        {
                            cmd.Source = r + 1;
                        }
                        else
                        {
                            MatrixIOPoint iop = (MatrixIOPoint)row.Tag;
                            cmd.Source = iop.Number;
                        }
                        if (destRangeOption == MatrixRangeOption.FixedNumber)
                        {
                            cmd.Destination = c;
                        }
                        else
                        {
                            MatrixIOPoint iop = (MatrixIOPoint)m_dgMatrix.Columns[c].Tag;
                            cmd.Destination = iop.Number;
                        }

                        cmd.Parameters = m_SelectedPreset.DeviceSettings.Clone();
                        op.Commands.Add(cmd);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a query operation for the selected preset. It asks for crosspoint status in a
        /// single command if the plugin supports that, otherwise for each source's name, and then
        /// for all output names at once or for each destination's name. Names reported back as
        /// InputOutputInfo are applied by processPluginMessage.
        /// </summary>
        private void refreshMatrix()
        {
            SwitcherOperation op = new SwitcherOperation();
            op.PresetID = m_SelectedPreset.ID;
            op.ConnectionSettings = m_SelectedPreset.ConnectionSettings.Clone();
            op.Commands = new System.Collections.Generic.List<SwitcherCommand>();

            //use interrogate routing command if plugin supports
            if (m_SwitcherPlugin.SupportsCommand(SwitcherCommandType.GetCrossPointStatus))
            {
                SwitcherCommand intRouteComm = new SwitcherCommand();
                intRouteComm.CmdType = SwitcherCommandType.GetCrossPointStatus;
                op.Commands.Add(intRouteComm);
            }
            else if (m_SwitcherPlugin.SupportsCommand(SwitcherCommandType.GetInputName))
            {
                for (int r = 0; r < m_dgMatrix.Rows.Count; r++)
                {
                    DataGridViewRow row = m_dgMatrix.Rows[r];
                    // Tag is null only in FixedNumber grids, where the source number is the row
                    // index plus one.
                    int no = row.Tag != null ? ((MatrixIOPoint)row.Tag).Number : r + 1;
                    SwitcherCommand intSrcComm = new SwitcherCommand();
                    intSrcComm.CmdType = SwitcherCommandType.GetInputName;
                    intSrcComm.Source = no;
                    op.Commands.Add(intSrcComm);
                }
            }

            if (m_SwitcherPlugin.SupportsCommand(SwitcherCommandType.GetAllOutputNames))
            {
                SwitcherCommand intDestComm = new SwitcherCommand();
                intDestComm.CmdType = SwitcherCommandType.GetAllOutputNames;
                op.Commands.Add(intDestComm);
            }
            else if (m_SwitcherPlugin.SupportsCommand(SwitcherCommandType.GetOutputName))
            {
                for (int c = 1; c < m_dgMatrix.Columns.Count; c++)
                {
                    DataGridViewColumn col = m_dgMatrix.Columns[c];
                    // In FixedNumber grids the destination number equals the column index, because
                    // column 0 is the source header.
                    int no = col.Tag != null ? ((MatrixIOPoint)col.Tag).Number : c;
                    SwitcherCommand intSrcComm = new SwitcherCommand();
                    intSrcComm.CmdType = SwitcherCommandType.GetOutputName;
                    intSrcComm.Destination = no;
                    op.Commands.Add(intSrcComm);
                }
            }
            // Nothing is sent when the plugin supports none of the queries.
            if (op.Commands.Count > 0)
            {
                m_SwitcherPlugin.Run(op);
            }
        }

        /// <summary>
        /// change the device preset of the form
        /// </summary>
        /// <param name="preset"></param>
        private void setPreset(DevicePreset preset)
        {
            m_SelectedPreset = preset;
            if (preset != null)
            {
                updateMatrixGrid(preset.MatrixSettings);
            }
        }

        /// <summary>
        /// Removes every column except the frozen source header at index 0, then adds destination
        /// columns and rebuilds the rows for the chosen option. FixedNumber gives columns headed 1
        /// to DestCount with no Tag. Range adds one column per number, both ends included:
        /// DestStart 5 and DestEnd 8 give four columns tagged 5 to 8. The Points option uses the
        /// preset's own MatrixIOPoint objects as tags. The find and refresh methods rely on Tag
        /// being null only in FixedNumber mode.
        /// </summary>
        private void updateMatrixGrid(MatrixSettings sett)
        {
            while (m_dgMatrix.Columns.Count > 1)
            {
                m_dgMatrix.Columns.RemoveAt(1);
            }

            if (sett.DestinationRangeOption == MatrixRangeOption.FixedNumber)
            {
                for (int i = 0; i < sett.DestCount; i++)
                {
                    DataGridViewCheckBoxColumn col = new DataGridViewCheckBoxColumn(false);
                    // Before Add, Columns.Count equals the index the new column will take, so the
                    // first added column is headed "1".
                    col.HeaderText = m_dgMatrix.Columns.Count.ToString();
                    col.Width = 35;
                    col.Resizable = DataGridViewTriState.False;
                    m_dgMatrix.Columns.Add(col);
                }
            }
            else if (sett.DestinationRangeOption == MatrixRangeOption.Range)
            {
                for (int i = sett.DestStart; i <= sett.DestEnd; i++)
                {
                    MatrixIOPoint iop = new MatrixIOPoint(i, null);
                    DataGridViewCheckBoxColumn col = new DataGridViewCheckBoxColumn(false);
                    col.HeaderText = iop.ToString();
                    col.Width = 35;
                    col.Tag = iop;
                    m_dgMatrix.Columns.Add(col);
                }
            }
            else if (sett.DestinationPoints != null)
            {
                for (int i = 0; i < sett.DestinationPoints.Count; i++)
                {
                    MatrixIOPoint iop = sett.DestinationPoints[i];
                    DataGridViewCheckBoxColumn col = new DataGridViewCheckBoxColumn(false);
                    col.HeaderText = iop.ToString();
                    col.Width = 75;
                    col.Tag = iop;
                    m_dgMatrix.Columns.Add(col);
                }
            }

            // Rows are rebuilt after the columns, so each new row gets a cell for every current
            // column.
            m_dgMatrix.Rows.Clear();
            if (sett.SourceRangeOption == MatrixRangeOption.FixedNumber)
            {
                for (int i = 0; i < sett.SourceCount; i++)
                {
                    m_dgMatrix.Rows.Add();
                    // Rows.Count read after Add is the 1-based number of the row just added.
                    m_dgMatrix.Rows[m_dgMatrix.Rows.Count - 1].Cells[0].Value = m_dgMatrix.Rows.Count.ToString();
                }
            }
            else if (sett.SourceRangeOption == MatrixRangeOption.Range)
            {
                MatrixIOPoint iop;
                for (int i = sett.SourceStart; i <= sett.SourceEnd; i++)
                {
                    iop = new MatrixIOPoint(i, null);
                    m_dgMatrix.Rows.Add();
                    DataGridViewRow newRow = m_dgMatrix.Rows[m_dgMatrix.Rows.Count - 1];
                    newRow.Cells[0].Value = iop.ToString();
                    newRow.Tag = iop;
                }
            }
            else if (sett.SourcePoints != null)
            {
                for (int i = 0; i < sett.SourcePoints.Count; i++)
                {
                    MatrixIOPoint iop = sett.SourcePoints[i];
                    m_dgMatrix.Rows.Add();
                    DataGridViewRow newRow = m_dgMatrix.Rows[m_dgMatrix.Rows.Count - 1];
                    newRow.Cells[0].Value = iop.ToString();
                    newRow.Tag = iop;
                }
            }
        }

        /// <summary>
        /// Prefixes the text with the current date and time and appends it to the log. When
        /// InputOutputInfo data arrives, identified by comparing type names, it relabels the
        /// matching column or row as "(n) name", or as just n when the name is empty. In the Points
        /// option the tag is the preset's own MatrixIOPoint, so the name is written back into the
        /// preset that savePresets stores. Any exception is swallowed.
        /// </summary>
        private void processPluginMessage(PluginMessageInfo msgInfo)
        {
            try
            {
                if (!string.IsNullOrEmpty(msgInfo.TextMessage))
                {
                    string txtMsg = "[" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + "] " + msgInfo.TextMessage;
                    m_txtMessages.AppendText(txtMsg + "\r\n");
                }
                if (msgInfo.Data != null)
                {
                    //process the input output info received
                    if (msgInfo.DataTypeName == typeof(InputOutputInfo).Name)
                    {
                        InputOutputInfo ioInfo = (InputOutputInfo)msgInfo.Data;
                        if (ioInfo.IsOutput) //destination
                        {
                            DataGridViewColumn col = findDestinationColumn(ioInfo.Number);
                            if (col != null)
                            {
                                col.HeaderText = string.IsNullOrEmpty(ioInfo.Name) ? ioInfo.Number.ToString() :
                                    "(" + ioInfo.Number.ToString() + ") " + ioInfo.Name;
                                if (col.Tag != null)
                                {
                                    ((MatrixIOPoint)col.Tag).Name = ioInfo.Name;
                                }
                            }
                        }
                        else //source
                        {
                            DataGridViewRow row = findSourceRow(ioInfo.Number);
                            if (row != null)
                            {
                                row.Cells[0].Value = string.IsNullOrEmpty(ioInfo.Name) ? ioInfo.Number.ToString() :
                                    "(" + ioInfo.Number.ToString() + ") " + ioInfo.Name;
                            }
                            if (row.Tag != null)
                            {
                                ((MatrixIOPoint)row.Tag).Name = ioInfo.Name;
                            }
                        }
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// With FixedNumber, source 3 maps to Rows[2], and numbers outside 1 to Rows.Count give
        /// null. Otherwise the rows are searched for a tag with that Number.
        /// </summary>
        private DataGridViewRow findSourceRow(int srcNo)
        {
            if (m_SelectedPreset.MatrixSettings.SourceRangeOption == MatrixRangeOption.FixedNumber)
            {
                if (srcNo > 0 && srcNo <= m_dgMatrix.Rows.Count)
                {
                    return m_dgMatrix.Rows[srcNo - 1];
                }
            }
            else
            {
                for (int i = 0; i < m_dgMatrix.Rows.Count; i++)
                {
                    DataGridViewRow row = m_dgMatrix.Rows[i];
                    MatrixIOPoint iop = (MatrixIOPoint)row.Tag;
                    if (iop.Number == srcNo)
                    {
                        return row;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// With FixedNumber, the destination number is used directly as the column index. Otherwise
        /// columns from index 1 on are searched by tag Number.
        /// </summary>
        private DataGridViewColumn findDestinationColumn(int destNo)
        {
            if (m_SelectedPreset.MatrixSettings.DestinationRangeOption == MatrixRangeOption.FixedNumber)
            {
                if (destNo < m_dgMatrix.Columns.Count)
                {
                    return m_dgMatrix.Columns[destNo];
                }
            }
            else
            {
                for (int i = 1; i < m_dgMatrix.Columns.Count; i++)
                {
                    DataGridViewColumn col = m_dgMatrix.Columns[i];
                    MatrixIOPoint iop = (MatrixIOPoint)col.Tag;
                    if (iop.Number == destNo)
                    {
                        return col;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// After the "SwitcherSettings" permission check, it adds a default preset under the
        /// entered name and selects it, which rebuilds the grid. The preset is kept only in memory
        /// until OK saves.
        /// </summary>
        private void m_btnAdd_Click(object sender, EventArgs e)
        {
            if (PluginModule.Instance.PluginHost.Security.CheckOperation(this, "SwitcherSettings", null, true) != MISecurityResult.OK)
            {
                return;
            }

            FrmTextInput frm = new FrmTextInput(ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("SwitchControl", "AdNwPrst"),
                ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("SwitchControl", "PrstNm"), null);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                DevicePreset preset = m_SwitcherPlugin.GetDefaultDevicePreset();
                preset.Name = frm.InputText;
                m_lbxPresets.Items.Add(preset);
                m_lbxPresets.SelectedItem = preset;
            }
            frm.Dispose();
        }

        /// <summary>
        /// It refuses to remove the last preset, so the list always keeps one. Afterwards index 0
        /// is selected, which rebuilds the grid.
        /// </summary>
        private void m_btnRemove_Click(object sender, EventArgs e)
        {
            if (m_lbxPresets.SelectedItem == null)
            {
                return;
            }

            if (m_lbxPresets.Items.Count == 1)
            {
                MessageBox.Show(ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Messages", "LastPrstErr"));
                return;
            }

            if (PluginModule.Instance.PluginHost.Security.CheckOperation(this, "SwitcherSettings", null, true) != MISecurityResult.OK)
            {
                return;
            }

            if (MessageBox.Show(ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement("Messages", "DelSelPrst"), "", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                m_lbxPresets.Items.Remove(m_lbxPresets.SelectedItem);
                m_lbxPresets.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// The preset is edited as a clone, so cancelling leaves it untouched. On OK the changes
        /// are copied into the existing object, which is the list item itself. The grid is then
        /// rebuilt and, if connected, the plugin reconnects with the new settings, ignoring any
        /// error.
        /// </summary>
        private void m_btnEdit_Click(object sender, EventArgs e)
        {
            if (m_lbxPresets.SelectedItem == null)
            {
                return;
            }

            if (PluginModule.Instance.PluginHost.Security.CheckOperation(this, "SwitcherSettings", null, true) != MISecurityResult.OK)
            {
                return;
            }

            FrmDevicePreset frm = new FrmDevicePreset(m_SelectedPreset.Clone(), m_SwitcherPlugin, m_PluginInfo);
            if (frm.ShowDialog() == DialogResult.OK)
            {
                frm.Preset.CopyTo(m_SelectedPreset);
                updateMatrixGrid(m_SelectedPreset.MatrixSettings);
                if (m_SwitcherPlugin.IsConnected)
                {
                    try
                    {
                        m_SwitcherPlugin.Connect(m_SelectedPreset.ConnectionSettings);
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Sends the current ticks at once; this button is visible only in stand-alone mode.
        /// </summary>
        private void m_btnRunCommand_Click(object sender, EventArgs e)
        {
            SwitcherOperation op = new SwitcherOperation();
            prepareOperation(op);
            m_SwitcherPlugin.Run(op);
        }

        /// <summary>
        /// Presets are saved in both modes; only dialog mode turns the ticks into m_Operation for
        /// the caller.
        /// </summary>
        private void m_btnOK_Click(object sender, EventArgs e)
        {
            savePresets();
            if (!m_StandAlone)
            {
                if (m_Operation == null)
                {
                    m_Operation = new SwitcherOperation();
                }
                prepareOperation(m_Operation);
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Remove and Edit are enabled only while an item is selected.
        /// </summary>
        private void m_lbxPresets_SelectedIndexChanged(object sender, EventArgs e)
        {
            DevicePreset preset = m_lbxPresets.SelectedItem != null ? (DevicePreset)m_lbxPresets.SelectedItem : null;
            m_btnRemove.Enabled = preset != null;
            m_btnEdit.Enabled = preset != null;
            setPreset(preset);
        }

        /// <summary>
        /// Handlers are removed before Dispose so the plugin no longer calls into this form.
        /// Placement and panel state are saved for the next instance on every way of closing.
        /// </summary>
        private void FrmRoutingSwitcherControl_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_SwitcherPlugin != null)
            {
                m_SwitcherPlugin.OutputMessage -= m_SwitcherPlugin_OutputData;
                m_SwitcherPlugin.IsConnectedChanged -= m_SwitcherPlugin_IsConnectedChanged;
                m_SwitcherPlugin.Dispose();
                m_SwitcherPlugin = null;
            }
            s_LastPos = this.Location;
            s_LastSize = this.Size;
            s_ShowLeftPanel = m_pnlLeft.Visible;
            s_LastStateExists = true;
        }

        /// <summary>
        /// Keeps at most one source per destination. Clicking row 2 in column 4 clears column 4 in
        /// every other row, while row 2 may still hold ticks in other columns. Header clicks (row
        /// -1) and the source name column are ignored.
        /// </summary>
        private void m_dgMatrix_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (m_AdjustingCellValues || m_LoadingOperation || e.ColumnIndex == 0)
            {
                return;
            }
            if (e.RowIndex < 0 || e.ColumnIndex < 1)
            {
                return;
            }
            m_AdjustingCellValues = true;
            for (int i = 0; i < m_dgMatrix.Rows.Count; i++)
            {
                if (i != e.RowIndex) m_dgMatrix.Rows[i].Cells[e.ColumnIndex].Value = false;
            }
            m_AdjustingCellValues = false;
        }

        /// <summary>
        /// Connect stays disabled while connected; the panel shows green when connected and red
        /// otherwise.
        /// </summary>
        private void setConStatus(bool isCon)
        {
            m_btnConnect.Enabled = !isCon;
            m_ctrlConStatus.BackColor = isCon ? Color.Green : Color.Red;
        }

        /// <summary>
        /// The plugin may raise this on another thread; Invoke runs setConStatus on the UI thread
        /// and waits for it.
        /// </summary>
        private void m_SwitcherPlugin_IsConnectedChanged(MatrixSwitcherBase plg, bool newVal)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<bool>(setConStatus), newVal);
                return;
            }
            setConStatus(newVal);
        }

        /// <summary>
        /// Marshals plugin messages to the UI thread before they touch the log or the grid.
        /// </summary>
        private void m_SwitcherPlugin_OutputData(IPlugin plg, PluginMessageInfo msgInfo)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new Action<PluginMessageInfo>(processPluginMessage), msgInfo);
                return;
            }
            processPluginMessage(msgInfo);
        }

        private void m_btnClearMessages_Click(object sender, EventArgs e)
        {
            m_txtMessages.Text = "";
        }

        /// <summary>
        /// Syncs the check mark with the panel's actual visibility each time the menu opens.
        /// </summary>
        private void m_mnuView_DropDownOpening(object sender, EventArgs e)
        {
            m_mnuShowLeftPanel.Checked = m_pnlLeft.Visible;
        }

        private void m_mnuShowLeftPanel_Click(object sender, EventArgs e)
        {
            m_pnlLeft.Visible = !m_pnlLeft.Visible;
        }

        /// <summary>
        /// Rereads the connection state before querying, so the indicator is current.
        /// </summary>
        private void m_btnRefreshMatrix_Click(object sender, EventArgs e)
        {
            setConStatus(m_SwitcherPlugin.IsConnected);
            refreshMatrix();
        }

        /// <summary>
        /// Connects with the selected preset's settings and ignores errors; the indicator changes
        /// only through IsConnectedChanged.
        /// </summary>
        private void m_btnConnect_Click(object sender, EventArgs e)
        {
            try
            {
                m_SwitcherPlugin.Connect(m_SelectedPreset.ConnectionSettings);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The designer sets this button's Visible to false.
        /// </summary>
        private void m_btnDisconnect_Click(object sender, EventArgs e)
        {
            m_SwitcherPlugin.Disconnect();
        }

        /// <summary>
        /// Keeps the destination header panel spanning the columns to the right of the source
        /// column. With the grid at x 3, width 507 and a source column 100 wide, the panel gets x
        /// 104 and width 406, the designer's own values.
        /// </summary>
        private void m_dgMatrix_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (e.Column == colSrcHeader)
            {
                int width = m_dgMatrix.Width - colSrcHeader.Width - 1;
                int x = m_dgMatrix.Location.X + colSrcHeader.Width + 1;
                m_pnlDestHeader.Width = width;
                m_pnlDestHeader.Location = new Point(x, m_pnlDestHeader.Location.Y);
            }
        }

        /// <summary>
        /// Sets the saved position again at load, after the constructor had already set it once.
        /// </summary>
        private void FrmRoutingSwitcherControl_Load(object sender, EventArgs e)
        {
            if (s_LastStateExists)
            {
                this.Location = s_LastPos;
            }
        }
    }
}
