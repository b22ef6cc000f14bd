/*
 * Edits a MatrixSettings object that decides which matrix sources and destinations are used: a
 * fixed count, a start–end range, or an explicit ordered list of points. Assigning Settings pushes
 * the object's values into the radio buttons, numeric boxes and list views, and SaveSettings
 * writes the current UI state back into that same object, so Settings has to be assigned before
 * SaveSettings is called. The radio-button handlers enable only the inputs that belong to the
 * checked option. Point lists are edited with add, remove and move buttons, and can be replaced
 * from or written to a CSV file of type, port and name rows.
 */
using Engine.Extensibility.Switchers;
using Ingest.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace MatrixSwitchControl
{
    public partial class CtrlMatrixSettings : Elnenor.Forms.Controls.MtsUserControl
    {
        public CtrlMatrixSettings()
        {
            InitializeComponent();

            // Runs after InitializeComponent because it overwrites captions of controls created
            // there.
            this.loadLanguageTexts();
        }

        /// <summary>
        /// The object being edited; SaveSettings changes this instance in place rather than
        /// producing a new one, so the caller sees the edits through its own reference.
        /// </summary>
        private MatrixSettings m_Settings;

        public MatrixSettings Settings
        {
            get { return m_Settings; }
            set
            {
                // A null assignment becomes a default MatrixSettings, so loadSettings and
                // SaveSettings can always dereference the field after Settings has been set.
                if (value == null)
                    value = new MatrixSettings();

                m_Settings = value;

                this.loadSettings();
            }
        }

        /// <summary>
        /// If no language provider is registered, the designer's English captions stay in place.
        /// Both number columns share the same "NumShort" text.
        /// </summary>
        private void loadLanguageTexts()
        {
            var lp = ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>();
            if (lp == null) return;

            this.colSrcNo.Text = lp.GetStatement("General", "NumShort");
            this.colSrcName.Text = lp.GetStatement("General", "Name");

            this.colDestNo.Text = lp.GetStatement("General", "NumShort");
            this.colDestName.Text = lp.GetStatement("General", "Name");

            this.m_rdSrcFixedRange.Text = lp.GetStatement("SwitchControl", "SrcCnt");
            this.m_rdSrcSelected.Text = lp.GetStatement("SwitchControl", "OnlySelSrcs");
            this.m_rdDestFixedRange.Text = lp.GetStatement("SwitchControl", "DestCnt");
            this.m_rdDestSelected.Text = lp.GetStatement("SwitchControl", "OnlySelDests");

            this.m_rdSrcRange.Text = lp.GetStatement("SwitchControl", "Range");
            this.m_rdDestRange.Text = lp.GetStatement("SwitchControl", "Range");
        }

        /// <summary>
        /// For each side, checks the radio button for the stored option, which raises
        /// CheckedChanged and enables the matching inputs. Only the values of the chosen option are
        /// loaded; the other boxes keep their designer defaults, which are limited to 1..1024.
        /// </summary>
        private void loadSettings()
        {
            if (m_Settings.SourceRangeOption == MatrixRangeOption.FixedNumber)
            {
                this.m_rdSrcFixedRange.Checked = true;
                this.m_numSource.Value = m_Settings.SourceCount;
            }
            else if (m_Settings.SourceRangeOption == MatrixRangeOption.Range)
            {
                this.m_rdSrcRange.Checked = true;
                this.m_numSrcRangeStart.Value = m_Settings.SourceStart;
                this.m_numSrcRangeEnd.Value = m_Settings.SourceEnd;
            }
            else if (m_Settings.SourceRangeOption == MatrixRangeOption.SelectedPoints)
            {
                this.m_rdSrcSelected.Checked = true;

                // A null point list leaves the list view as it is.
                if (m_Settings.SourcePoints != null)
                {
                    for (int i = 0; i < m_Settings.SourcePoints.Count; i++)
                        this.addPointToList(m_lvSources, m_Settings.SourcePoints[i]);
                }
            }

            if (m_Settings.DestinationRangeOption == MatrixRangeOption.FixedNumber)
            {
                this.m_rdDestFixedRange.Checked = true;
                this.m_numDest.Value = m_Settings.DestCount;
            }
            else if (m_Settings.DestinationRangeOption == MatrixRangeOption.Range)
            {
                this.m_rdDestRange.Checked = true;
                this.m_numDstRangeStart.Value = m_Settings.DestStart;
                this.m_numDstRangeEnd.Value = m_Settings.DestEnd;
            }
            else if (m_Settings.DestinationRangeOption == MatrixRangeOption.SelectedPoints)
            {
                this.m_rdDestSelected.Checked = true;

                if (m_Settings.DestinationPoints != null)
                {
                    for (int i = 0; i < m_Settings.DestinationPoints.Count; i++)
                        this.addPointToList(m_lvDestinations, m_Settings.DestinationPoints[i]);
                }
            }
        }

        /// <summary>
        /// The row shows number and name, while Tag keeps the MatrixIOPoint itself so SaveSettings
        /// and export read the object back instead of parsing the row text.
        /// </summary>
        private void addPointToList(ListView lv, MatrixIOPoint pt)
        {
            var lvi = new ListViewItem(new string[] { pt.Number.ToString(), pt.Name });
            lvi.Tag = pt;
            lv.Items.Add(lvi);
        }

        /// <summary>
        /// Count and range values are copied from every box whatever option is checked, so inactive
        /// values are kept as well. Point lists are rebuilt only for SelectedPoints with at least
        /// one row, so an empty list saves as null. Always returns true.
        /// </summary>
        public bool SaveSettings()
        {
            this.m_Settings.SourceCount = (int)this.m_numSource.Value;
            this.m_Settings.SourceStart = (int)this.m_numSrcRangeStart.Value;
            this.m_Settings.SourceEnd = (int)this.m_numSrcRangeEnd.Value;
            // Reset first so that switching away from SelectedPoints drops the previously saved
            // list.
            this.m_Settings.SourcePoints = null;

            if (this.m_rdSrcFixedRange.Checked)
                this.m_Settings.SourceRangeOption = MatrixRangeOption.FixedNumber;
            else if (this.m_rdSrcRange.Checked)
                this.m_Settings.SourceRangeOption = MatrixRangeOption.Range;
            else if (this.m_rdSrcSelected.Checked)
            {
                this.m_Settings.SourceRangeOption = MatrixRangeOption.SelectedPoints;

                if (this.m_lvSources.Items.Count > 0)
                {
                    // The list view order becomes the saved order, which is what the move up and
                    // down buttons change.
                    this.m_Settings.SourcePoints = new List<MatrixIOPoint>(m_lvSources.Items.Count);
                    for (int i = 0; i < this.m_lvSources.Items.Count; i++)
                        this.m_Settings.SourcePoints.Add((MatrixIOPoint)this.m_lvSources.Items[i].Tag);
                }
            }

            this.m_Settings.DestCount = (int)this.m_numDest.Value;
            this.m_Settings.DestStart = (int)this.m_numDstRangeStart.Value;
            this.m_Settings.DestEnd = (int)this.m_numDstRangeEnd.Value;
            this.m_Settings.DestinationPoints = null;

            if (this.m_rdDestFixedRange.Checked)
                this.m_Settings.DestinationRangeOption = MatrixRangeOption.FixedNumber;
            else if (this.m_rdDestRange.Checked)
                this.m_Settings.DestinationRangeOption = MatrixRangeOption.Range;
            else if (this.m_rdDestSelected.Checked)
            {
                this.m_Settings.DestinationRangeOption = MatrixRangeOption.SelectedPoints;

                if (this.m_lvDestinations.Items.Count > 0)
                {
                    this.m_Settings.DestinationPoints = new List<MatrixIOPoint>(m_lvDestinations.Items.Count);
                    for (int i = 0; i < this.m_lvDestinations.Items.Count; i++)
                        this.m_Settings.DestinationPoints.Add((MatrixIOPoint)this.m_lvDestinations.Items[i].Tag);
                }
            }

            return true;
        }

        /// <summary>
        /// Acts on the first selected row only; the designer turns MultiSelect off. The index is
        /// read before Remove, and the row is reinserted one place earlier, e.g. index 3 goes to 2.
        /// Selected is set again so the moved row stays highlighted for repeated clicks.
        /// </summary>
        private void moveItemUp(ListView lv)
        {
            if (lv.SelectedItems.Count == 0 || lv.Items.Count < 2)
                return;

            var lvi = lv.SelectedItems[0];
            if (lvi.Index == 0)
                return;

            int index = lvi.Index;
            lvi.Remove();
            lv.Items.Insert(index - 1, lvi);
            lvi.Selected = true;
        }

        /// <summary>
        /// After removing the row at index i, the following rows shift up by one, so inserting at i
        /// + 1 places it after its former neighbour: with A, B, C and A selected, removal gives B,
        /// C and insertion at 1 gives B, A, C.
        /// </summary>
        private void moveItemDown(ListView lv)
        {
            if (lv.SelectedItems.Count == 0 || lv.Items.Count < 2)
                return;

            var lvi = lv.SelectedItems[0];
            if (lvi.Index == lv.Items.Count - 1)
                return;

            int index = lvi.Index;
            lvi.Remove();
            lv.Items.Insert(index + 1, lvi);
            lvi.Selected = true;
        }

        /// <summary>
        /// Shared by all three source radio buttons. A change fires once for the button being
        /// cleared and once for the one being checked; the first call returns early. The count box
        /// stays enabled for both the fixed and the range option, the range boxes only for Range,
        /// and Remove only when a row is selected.
        /// </summary>
        private void m_rdSrcRangeSelected_CheckedChanged(object sender, EventArgs e)
        {
            if (!((RadioButton)sender).Checked) return;

            if (this.m_rdSrcSelected.Checked)
            {
                this.m_numSource.Enabled = false;
                this.m_lvSources.Enabled = this.m_btnSrcAdd.Enabled = true;
                this.m_btnSrcRemove.Enabled = this.m_lvSources.SelectedItems.Count > 0;
                this.m_btnSrcMvDown.Enabled = this.m_btnSrcMvUp.Enabled = true;
            }
            else
            {
                this.m_numSource.Enabled = true;
                this.m_lvSources.Enabled = this.m_btnSrcAdd.Enabled = this.m_btnSrcRemove.Enabled = false;
                this.m_btnSrcMvDown.Enabled = this.m_btnSrcMvUp.Enabled = false;
            }

            this.m_numSrcRangeStart.Enabled = this.m_numSrcRangeEnd.Enabled = this.m_rdSrcRange.Checked;
        }

        /// <summary>
        /// Destination counterpart of the source handler, with the same enabling rules.
        /// </summary>
        private void m_rdDestRangeSelected_CheckedChanged(object sender, EventArgs e)
        {
            if (!((RadioButton)sender).Checked) return;

            if (this.m_rdDestSelected.Checked)
            {
                this.m_numDest.Enabled = false;
                this.m_lvDestinations.Enabled = this.m_btnDestAdd.Enabled = true;
                this.m_btnDestRemove.Enabled = this.m_lvDestinations.SelectedItems.Count > 0;
                this.m_btnDestMvDown.Enabled = this.m_btnDestMvUp.Enabled = true;
            }
            else
            {
                this.m_numDest.Enabled = true;
                this.m_lvDestinations.Enabled = this.m_btnDestAdd.Enabled = this.m_btnDestRemove.Enabled = false;
                this.m_btnDestMvDown.Enabled = this.m_btnDestMvUp.Enabled = false;
            }

            this.m_numDstRangeStart.Enabled = this.m_numDstRangeEnd.Enabled = this.m_rdDestRange.Checked;
        }

        /// <summary>
        /// Requiring the list to be enabled keeps Remove disabled when a row is selected while
        /// another option is checked.
        /// </summary>
        private void m_lvSources_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.m_btnSrcRemove.Enabled = this.m_lvSources.Enabled && this.m_lvSources.SelectedItems.Count > 0;
        }

        private void m_lvDestinations_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.m_btnDestRemove.Enabled = this.m_lvDestinations.Enabled && this.m_lvDestinations.SelectedItems.Count > 0;
        }

        /// <summary>
        /// The point is added only when the dialog returns OK. The dialog is disposed in both cases
        /// because a form shown with ShowDialog is not disposed when it closes.
        /// </summary>
        private void m_btnSrcAdd_Click(object sender, EventArgs e)
        {
            var f = new FrmMatrixPoint();
            if (f.ShowDialog() == DialogResult.OK)
                this.addPointToList(m_lvSources, f.MatrixPoint);

            f.Dispose();
        }

        /// <summary>
        /// With MultiSelect off, the first selected item is the only one.
        /// </summary>
        private void m_btnSrcRemove_Click(object sender, EventArgs e)
        {
            if (this.m_lvSources.SelectedItems.Count > 0)
                this.m_lvSources.Items.Remove(this.m_lvSources.SelectedItems[0]);
        }

        private void m_btnDestAdd_Click(object sender, EventArgs e)
        {
            var f = new FrmMatrixPoint();
            if (f.ShowDialog() == DialogResult.OK)
                this.addPointToList(m_lvDestinations, f.MatrixPoint);

            f.Dispose();
        }

        private void m_btnDestRemove_Click(object sender, EventArgs e)
        {
            if (this.m_lvDestinations.SelectedItems.Count > 0)
                this.m_lvDestinations.Items.Remove(this.m_lvDestinations.SelectedItems[0]);
        }

        private void m_btnSrcMvUp_Click(object sender, EventArgs e)
        {
            moveItemUp(this.m_lvSources);
        }

        private void m_btnSrcMvDown_Click(object sender, EventArgs e)
        {
            moveItemDown(this.m_lvSources);
        }

        private void m_btnDestMvUp_Click(object sender, EventArgs e)
        {
            moveItemUp(this.m_lvDestinations);
        }

        private void m_btnDestMvDown_Click(object sender, EventArgs e)
        {
            moveItemDown(this.m_lvDestinations);
        }

        /// <summary>
        /// Reads a CSV file whose first line is a header and whose other lines are type, port and
        /// name. Each list is replaced only when the file held at least one point for it; otherwise
        /// its rows stay. The checked option is not changed by an import.
        /// </summary>
        private void m_btnImport_Click(object sender, EventArgs e)
        {
            string strFile = Engine.Controls.DialogHelper.SelectFile("*.csv|*.csv", null);
            if (strFile == null)
                return;

            var srcPoints = new List<MatrixIOPoint>();
            var dstPoints = new List<MatrixIOPoint>();

            StreamReader sr = null;
            try
            {
                sr = new StreamReader(strFile);
                //skip 1st line with header info
                sr.ReadLine();
                while (!sr.EndOfStream)
                {
                    string strLine = sr.ReadLine();
                    if (!string.IsNullOrEmpty(strLine))
                    {
                        // Splitting into at most three fields keeps commas inside the name:
                        // "DST,2,Mon,Left" gives port 2 named "Mon,Left". A line with fewer than
                        // three fields or a non-integer port throws and ends the read.
                        string[] fields = strLine.Split(new char[] { ',' }, 3);
                        var point = new MatrixIOPoint(int.Parse(fields[1]), fields[2]);
                        // The comparison is case-sensitive, and every type other than "SRC" is
                        // treated as a destination.
                        if (fields[0] == "SRC")
                            srcPoints.Add(point);
                        else
                            dstPoints.Add(point);
                    }
                }
                sr.Close();

            }
            catch (Exception ex)
            {
                if (sr != null)
                    sr.Close();

                // The error text comes from the language provider's "ErrMsg" statement with the
                // exception message inserted.
                System.Windows.Forms.MessageBox.Show(string.Format(ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement("Messages", "ErrMsg"), ex.Message), "cap", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }

            // Runs after the try/catch, so points parsed before a failing line still replace the
            // lists.
            if (srcPoints.Count > 0)
            {
                this.m_lvSources.Items.Clear();
                for (int i = 0; i < srcPoints.Count; i++)
                    this.addPointToList(m_lvSources, srcPoints[i]);
            }

            if (dstPoints.Count > 0)
            {
                this.m_lvDestinations.Items.Clear();
                for (int i = 0; i < dstPoints.Count; i++)
                    this.addPointToList(m_lvDestinations, dstPoints[i]);
            }
        }

        /// <summary>
        /// Writes the header that import skips, then every source row and then every destination
        /// row in list order, whatever option is checked. Names are written as they are; import's
        /// three-field split lets commas in names survive a round trip.
        /// </summary>
        private void m_btnExport_Click(object sender, EventArgs e)
        {
            string strFile = Engine.Controls.DialogHelper.NewFile("*.csv|*.csv", null, ".csv");
            if (strFile == null)
                return;

            StreamWriter sw = null;
            try
            {
                sw = new StreamWriter(strFile);
                sw.WriteLine("Type,Port,Name");

                for (int i = 0; i < this.m_lvSources.Items.Count; i++)
                {
                    var p = (MatrixIOPoint)this.m_lvSources.Items[i].Tag;
                    sw.WriteLine("SRC," + p.Number.ToString() + "," + p.Name);
                }

                for (int i = 0; i < this.m_lvDestinations.Items.Count; i++)
                {
                    var p = (MatrixIOPoint)this.m_lvDestinations.Items[i].Tag;
                    sw.WriteLine("DST," + p.Number.ToString() + "," + p.Name);
                }

                sw.Close();

                // Shown only after Close returned, with the file path inserted into the "FlSvd"
                // statement.
                System.Windows.Forms.MessageBox.Show(string.Format(ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement("Messages", "FlSvd"), strFile));

            }
            catch (Exception ex)
            {
                if (sw != null)
                    sw.Close();

                System.Windows.Forms.MessageBox.Show(string.Format(ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement("Messages", "ErrMsg"), ex.Message), "cap", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
    }
}
