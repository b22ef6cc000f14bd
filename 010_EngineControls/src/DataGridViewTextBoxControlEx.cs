/*
 * Text box the grid hosts as a cell editor. The grid assigns the owning grid, the row index and
 * the value-changed flag through the interface members. After that, each text change sets the flag
 * and marks the current cell dirty, and the grid reads Text back as the cell's formatted value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Engine.Controls
{
    public class DataGridViewTextBoxControlEx : Elnenor.Forms.Controls.ObmenoTextBox, IDataGridViewEditingControl
    {
        private DataGridView m_dataGridView;
        private int m_editingRowIndex;
        private bool m_valueChanged;

        protected override void OnTextChanged(EventArgs e)
        {
            // Until the grid attaches the control the field is null, so text set during setup
            // neither sets the flag nor dirties a cell.
            if (m_dataGridView != null)
            {
                m_valueChanged = true;
                m_dataGridView.NotifyCurrentCellDirty(true);
            }
            base.OnTextChanged(e);
        }

		#region IDataGridViewEditingControl Members

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            BackColor = dataGridViewCellStyle.BackColor;
            ForeColor = dataGridViewCellStyle.ForeColor;
            Font = dataGridViewCellStyle.Font;
        }

        public DataGridView EditingControlDataGridView
        {
            get { return m_dataGridView; }
            set { m_dataGridView = value; }
        }

        public object EditingControlFormattedValue
        {
            get { return Text; }
            // ToString is called on the value, so a null value throws NullReferenceException.
            set { Text = value.ToString(); }
        }

        
        public int EditingControlRowIndex
        {
            get { return m_editingRowIndex; }
            set { m_editingRowIndex = value; }
        }

        public bool EditingControlValueChanged
        {
            get { return m_valueChanged; }
            set { m_valueChanged = value; }
        }

        /// <summary>
        /// Returning false for every key leaves keys to the grid, so navigation keys such as arrows
        /// move between cells rather than inside the text.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            return false;
        }

        public Cursor EditingPanelCursor
        {
            get { return Cursor; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        /// <summary>
        /// The selectAll argument is not used; the text box keeps whatever selection it already
        /// has.
        /// </summary>
        public void PrepareEditingControlForEdit(bool selectAll)
        {

        }

        /// <summary>
        /// The grid does not move or resize the editor when its value changes.
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

		#endregion
    }
}
