/*
 * A text box used as a DataGridView editing control for cells of GridButtonEditColumn. Each edit
 * session, PrepareEditingControlForEdit rebuilds a "..." child button on the right edge, and its
 * click is forwarded to the owning column's ButtonClick event. Every text change marks the control
 * changed and the grid's current cell dirty. EditingControlWantsInputKey keeps keys the text box
 * can still act on, such as caret moves inside the text, deletion and line movement. Other keys go
 * to the grid.
 */
using System;
using System.Windows.Forms;

using Elnenor.Forms.Controls;

namespace Engine.Controls
{
    public class GridButtonEdit : TextBox, IDataGridViewEditingControl
    {
        DataGridView m_dataGridView;
        int m_editingRowIndex;
        bool m_valueChanged;

        public GridButtonEdit()
        {
            this.TabStop = false;
        }

        private void GridButtonEdit_TextChanged(object sender, EventArgs e)
        {
            m_valueChanged = true;
        }

        #region IDataGridViewEditingControl Members
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.BackColor = dataGridViewCellStyle.BackColor;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.Font = dataGridViewCellStyle.Font;
        }

        public DataGridView EditingControlDataGridView
        {
            get { return m_dataGridView; }
            set { m_dataGridView = value; }
        }

        /// <summary>
        /// The setter casts to string, so a formatted value of another type throws
        /// InvalidCastException.
        /// </summary>
        public object EditingControlFormattedValue
        {
            get
            {
                return GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting);
            }
            set
            {
                Text = (string)value;
            }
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
        /// Only the key code is switched on, so modifiers do not change which case applies. Enter
        /// is the exception and checks the modifiers itself.
        /// </summary>
        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            Keys key = (keyData & Keys.KeyCode);
            switch (key)
            {
                // Page Up and Page Down stay in the editor only once the text has changed.
                case Keys.Prior:
                case Keys.Next:
                    if (m_valueChanged)
                        return true;
                    break;

                case Keys.End:
                case Keys.Home:
                    if (SelectionLength != Text.Length)
                        return true;
                    break;

                // The key is kept while the caret can still move toward the start of the text in
                // the current reading direction, or while a selection exists. With RightToLeft.No
                // and the caret at 0 with no selection, this case returns nothing and the final
                // line decides.
                case Keys.Left:
                    if (RightToLeft == RightToLeft.No && (SelectionLength != 0 || SelectionStart != 0) || RightToLeft == RightToLeft.Yes && (SelectionLength != 0 || SelectionStart != Text.Length))
                        return true;
                    break;

                case Keys.Up:
                    // For "ab\r\ncd" the first break is at 2. A caret at 4 gives 4 >= 2, so Up
                    // stays in the editor.
                    if (Text.IndexOf("\r\n") >= 0 && SelectionStart + SelectionLength >= Text.IndexOf("\r\n"))
                        return true;
                    break;

                case Keys.Right:
                    if (RightToLeft == RightToLeft.No && (SelectionLength != 0 || SelectionStart != Text.Length) || RightToLeft == RightToLeft.Yes && (SelectionLength != 0 || SelectionStart != 0))
                        return true;
                    break;

                case Keys.Down:
                    // Down is kept when a line break follows the caret or selection end. For
                    // "ab\r\ncd" with the caret at 1, the search finds 2.
                    int index = SelectionStart + SelectionLength;
                    if (Text.IndexOf("\r\n", index) != -1)
                        return true;
                    break;

                case Keys.Delete:
                    if (SelectionLength > 0 || SelectionStart < Text.Length)
                        return true;
                    break;

                case Keys.Enter:
                    // Enter is kept only with Shift as the sole modifier and a multiline text box
                    // that accepts returns.
                    if ((keyData & (Keys.Shift | Keys.Control | Keys.Alt)) == Keys.Shift && Multiline && AcceptsReturn)
                        return true;
                    break;
            }

            // Keys not claimed above go to the editor only when the grid does not want them.
            return !dataGridViewWantsInputKey;
        }

        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return Text;
        }
        #endregion

        /// <summary>
        /// This dereferences the grid unconditionally, so EditingControlDataGridView must be
        /// assigned before any text change.
        /// </summary>
        private void NotifyDataGridViewOfValueChange()
        {
            m_valueChanged = true;
            m_dataGridView.NotifyCurrentCellDirty(true);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            NotifyDataGridViewOfValueChange();
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            this.Margin = new Padding(0, 0, 40, 0);
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // Select all the text if the current cell is selected.
            if (selectAll)
                this.SelectAll();
            else
                // Set the caret at the end of the text.
                this.SelectionStart = Text.Length;

            // The same control instance can be prepared again, so earlier buttons are disposed and
            // removed first. This leaves exactly one "..." button.
            if (this.Controls.Count > 0)
            {
                for (int i = this.Controls.Count - 1; i >= 0; i--)
                    this.Controls[i].Dispose();
                this.Controls.Clear();
            }

            // The button is 25 pixels wide and as tall as the box when prepared. It is anchored to
            // the top-right so it stays at the right edge when the box resizes, and it shows an
            // arrow cursor instead of the text cursor.
            MtsButton cmdButton = new MtsButton();
            cmdButton.Width = 25;
            cmdButton.Height = this.Height;
            cmdButton.Text = "...";
            cmdButton.Location = new System.Drawing.Point(this.Width - 25, 0);
            cmdButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            cmdButton.Cursor = Cursors.Arrow;
            cmdButton.Click += new EventHandler(this.Button_Click);
            this.Controls.Add(cmdButton);
        }

        /// <summary>
        /// This casts the current cell's column to GridButtonEditColumn, which throws
        /// InvalidCastException for any other column type. The sender passed on is the "..."
        /// button, not the cell.
        /// </summary>
        private void Button_Click(object sender, EventArgs e)
        {
            ((GridButtonEditColumn)m_dataGridView.CurrentCell.OwningColumn).OnButtonClick(sender, e);
        }
    }
}
