/*
 * Grid text cells edit through DataGridViewTextBoxControlEx, and each time a cell starts editing
 * that editor gets folder-path autocompletion.
 */
using System;
using System.Windows.Forms;


namespace Engine.Controls
{
    public class DataGridViewTextBoxCellEx : DataGridViewTextBoxCell
    {
        public override Type EditType
        {
            get { return typeof(DataGridViewTextBoxControlEx); }
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            // The grid builds EditingControl from EditType above, so it is a
            // DataGridViewTextBoxControlEx here; the cast to TextBox reaches the autocomplete
            // properties.
            TextBox ctrlTextBoxControlEx = (TextBox)(DataGridView.EditingControl as DataGridViewTextBoxControlEx);
            ctrlTextBoxControlEx.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            // Suggestions come from directory names, so typed text completes to folder paths.
            ctrlTextBoxControlEx.AutoCompleteSource = AutoCompleteSource.FileSystemDirectories;
        }
    }
}
