/*
 * Dialog that loads the quick-add button definitions from an XML file in the start-up folder into
 * a five-column grid and lets the user add, remove and recolour rows. On OK it turns the rows back
 * into a button collection and writes that over the same file; Cancel closes without touching the
 * file. Cells are read and written by position, so the column order set in InitializeComponent
 * (name, type, description, width, colour) is relied on throughout. The colour lives only in the
 * colour cell's style, not in its value.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Elnenor.Forms;
using Elnenor.Forms.Controls;
using Engine.Utility;
using MLIntegration.Misc;

namespace MLIntegration.Forms
{
    /// <summary>
    /// Edits the quick-add marker buttons of the mark-point list, kept in MetadataCustomButtons.xml
    /// in the start-up folder. OK writes the file; a click in the colour column picks the colour.
    /// </summary>
    public class FrmEditCustomButtons : ObmenoForm
    {
        public static string FilePath
        {
            get { return Path.Combine(Application.StartupPath, "MetadataCustomButtons.xml"); }
        }

        private ObmenoDataGridView m_dgButtons;
        private DataGridViewTextBoxColumn m_colName;
        private DataGridViewComboBoxColumn m_colType;
        private DataGridViewTextBoxColumn m_colDescription;
        private DataGridViewTextBoxColumn m_colWidth;
        private DataGridViewTextBoxColumn m_colColor;
        private MtsButton m_btnAdd;
        private MtsButton m_btnRemove;
        private MtsButton m_btnOK;
        private MtsButton m_btnCancel;

        public FrmEditCustomButtons()
        {
            InitializeComponent();

            // When nothing of the expected collection type comes back, the grid simply starts
            // empty.
            ObmenoMetadataCustomButtonCollection buttons = ObmenoSerializationHelper.DeserializeXML_File(FilePath, typeof(ObmenoMetadataCustomButtonCollection), false) as ObmenoMetadataCustomButtonCollection;
            if (buttons != null)
            {
                foreach (ObmenoMetadataCustomButton bi in buttons)
                {
                    int index = m_dgButtons.Rows.Add(bi.Name, bi.TypeName, bi.Description, bi.Width.ToString(), "");
                    // A stored 0 becomes transparent black rather than Color.Empty, and GetButtons
                    // turns that back into 0, so the value round-trips.
                    m_dgButtons.Rows[index].Cells[4].Style.BackColor = Color.FromArgb(bi.ColorValue);
                }
            }
        }

        /// <summary>
        /// The buttons as the grid holds them; a width that is not a number becomes 0.
        /// </summary>
        public ObmenoMetadataCustomButtonCollection GetButtons()
        {
            ObmenoMetadataCustomButtonCollection buttons = new ObmenoMetadataCustomButtonCollection();
            foreach (DataGridViewRow row in m_dgButtons.Rows)
            {
                int width;
                // TryParse leaves width at 0 on failure, so a cell holding "abc" or nothing saves
                // as width 0.
                int.TryParse(Convert.ToString(row.Cells[3].Value), out width);
                buttons.Add(new ObmenoMetadataCustomButton
                {
                    Name = Convert.ToString(row.Cells[0].Value),
                    TypeName = Convert.ToString(row.Cells[1].Value),
                    Description = Convert.ToString(row.Cells[2].Value),
                    Width = width,
                    ColorValue = row.Cells[4].Style.BackColor.IsEmpty ? 0 : row.Cells[4].Style.BackColor.ToArgb()
                });
            }
            return buttons;
        }

        private void m_btnAdd_Click(object sender, EventArgs e)
        {
            // The type given must be one of the combo column's items, or the combo cell raises a
            // data error.
            m_dgButtons.Rows.Add("", "Regular", "", "60", "");
        }

        private void m_btnRemove_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in m_dgButtons.SelectedRows)
            {
                m_dgButtons.Rows.Remove(row);
            }
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // The file receives every row as currently edited, so removed rows disappear from it.
            ObmenoSerializationHelper.SerializeToXML_File(FilePath, GetButtons(), false);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void m_dgButtons_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks (row -1) and clicks outside the read-only colour column are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex != 4)
                return;
            using (ColorDialog dlg = new ColorDialog())
            {
                DataGridViewCell cell = m_dgButtons.Rows[e.RowIndex].Cells[4];
                // The picker starts at the cell's current colour; a new row's colour is still
                // empty, which GetButtons saves as 0 unless a colour is chosen here.
                dlg.Color = cell.Style.BackColor;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    cell.Style.BackColor = dlg.Color;
            }
        }

        private void InitializeComponent()
        {
            m_dgButtons = new ObmenoDataGridView();
            m_colName = new DataGridViewTextBoxColumn();
            m_colType = new DataGridViewComboBoxColumn();
            m_colDescription = new DataGridViewTextBoxColumn();
            m_colWidth = new DataGridViewTextBoxColumn();
            m_colColor = new DataGridViewTextBoxColumn();
            m_btnAdd = new MtsButton();
            m_btnRemove = new MtsButton();
            m_btnOK = new MtsButton();
            m_btnCancel = new MtsButton();
            ((System.ComponentModel.ISupportInitialize)m_dgButtons).BeginInit();
            SuspendLayout();
            m_colName.HeaderText = "Name";
            m_colType.HeaderText = "Type";
            m_colType.Items.AddRange("Regular", "Marker In", "Marker Out");
            m_colDescription.HeaderText = "Description";
            m_colDescription.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            m_colWidth.HeaderText = "Width";
            m_colWidth.Width = 50;
            m_colColor.HeaderText = "Color";
            m_colColor.ReadOnly = true;
            m_colColor.Width = 50;
            m_dgButtons.AllowUserToAddRows = false;
            m_dgButtons.AllowUserToDeleteRows = false;
            m_dgButtons.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_dgButtons.Columns.AddRange(new DataGridViewColumn[] { m_colName, m_colType, m_colDescription, m_colWidth, m_colColor });
            m_dgButtons.Location = new Point(6, 6);
            m_dgButtons.RowHeadersVisible = false;
            m_dgButtons.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            m_dgButtons.Size = new Size(520, 240);
            m_dgButtons.CellClick += m_dgButtons_CellClick;
            m_btnAdd.Image = Properties.Resources.add;
            m_btnAdd.Location = new Point(6, 252);
            m_btnAdd.Size = new Size(40, 25);
            m_btnAdd.Click += m_btnAdd_Click;
            m_btnRemove.Image = Properties.Resources.remove;
            m_btnRemove.Location = new Point(52, 252);
            m_btnRemove.Size = new Size(40, 25);
            m_btnRemove.Click += m_btnRemove_Click;
            m_btnOK.Image = Properties.Resources.dialog_apply;
            m_btnOK.Location = new Point(350, 252);
            m_btnOK.Size = new Size(85, 25);
            m_btnOK.Text = "OK";
            m_btnOK.Click += m_btnOK_Click;
            m_btnCancel.Image = Properties.Resources.dialog_cancel;
            m_btnCancel.Location = new Point(441, 252);
            m_btnCancel.Size = new Size(85, 25);
            m_btnCancel.Text = "Cancel";
            m_btnCancel.Click += m_btnCancel_Click;
            ClientSize = new Size(532, 284);
            Controls.AddRange(new Control[] { m_dgButtons, m_btnAdd, m_btnRemove, m_btnOK, m_btnCancel });
            Font = new Font("Tahoma", 9F);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Custom Buttons";
            ((System.ComponentModel.ISupportInitialize)m_dgButtons).EndInit();
            ResumeLayout(false);
        }
    }
}
