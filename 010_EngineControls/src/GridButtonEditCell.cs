using System;
using System.Windows.Forms;

namespace Engine.Controls
{
    /// <summary>
    /// Cell whose editor is GridButtonEdit and whose value is always a string, which matches the
    /// cast in EditingControlFormattedValue.
    /// </summary>
    public class GridButtonEditCell : DataGridViewTextBoxCell
    {
        public GridButtonEditCell() : base() {}

        public override Type EditType
        {
            get { return typeof(GridButtonEdit); }
        }

        public override Type ValueType
        {
            // Return the type of the value that DataGridViewCell contains.
            get { return typeof(string); }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            // Set the value of the editing control to the current cell value.
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
        }
    }
}
