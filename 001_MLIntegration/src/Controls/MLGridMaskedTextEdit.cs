using System;
using System.Windows.Forms;
using System.Drawing;
using Engine.Controls;


namespace MLIntegration.Controls
{
    #region MLGridMaskedTextEdit Class

    /// <summary>
    /// A masked text box control to be used as an editor in a DataGridView control.
    /// </summary>
    public class MLGridMaskedTextEdit : MaskedTextBox, IDataGridViewEditingControl
    {
        #region Fields

        // Constants 
        static readonly DataGridViewContentAlignment anyRight =
            DataGridViewContentAlignment.TopRight |
            DataGridViewContentAlignment.MiddleRight |
            DataGridViewContentAlignment.BottomRight;

        /// <summary>
        /// Any-column masks, so one bitwise test covers top, middle and bottom rows of an
        /// alignment.
        /// </summary>
        static readonly DataGridViewContentAlignment anyCenter =
            DataGridViewContentAlignment.TopCenter |
            DataGridViewContentAlignment.MiddleCenter |
            DataGridViewContentAlignment.BottomCenter;

        static readonly DataGridViewContentAlignment anyTop =
            DataGridViewContentAlignment.TopLeft |
            DataGridViewContentAlignment.TopCenter |
            DataGridViewContentAlignment.TopRight;

        // Member variables
        private DataGridView dataGridView;
        private bool valueChanged;
        bool repositionOnValueChange;
        private int rowIndex;

        #endregion // End of Fields

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public MLGridMaskedTextEdit() 
        {
            // Not a tab stop, so the grid keeps control of Tab navigation between cells.
            this.TabStop = false;
        }
        #endregion // End of Constructors

        #region Properties

        /// <summary>
        /// Get or set the data grid view or the parent of the editing control.
        /// </summary>
        public virtual DataGridView EditingControlDataGridView
        {
            get
            {
                return this.dataGridView;
            }
            set
            {
                this.dataGridView = value;
            }
        }

        /// <summary>
        /// Get or set the property value of the editing control.
        /// </summary>
        public virtual object EditingControlFormattedValue
        {
            get
            {
                return GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting);
            }
            set
            {
                // Only string values are accepted; any other type throws here.
                this.Text = (string)value;
            }
        }
        
        /// <summary>
        /// Get or set the index of the row associated with the cell being edited.
        /// </summary>
        public virtual int EditingControlRowIndex
        {
            get
            {
                return this.rowIndex;
            }
            set
            {
                this.rowIndex = value;
            }
        }
        
        /// <summary>
        /// Get or set an indication whether the value of the editing control has changed or not.
        /// </summary>
        public virtual bool EditingControlValueChanged
        {
            get
            {
                return this.valueChanged;
            }
            set
            {
                this.valueChanged = value;
            }
        }

        /// <summary>
        /// Get the cursor to be used when the pointer is over the editing panel area.
        /// </summary>
        public virtual Cursor EditingPanelCursor
        {
            get
            {
                return Cursors.Default;
            }
        }

        /// <summary>
        /// Get an indication of whether the editing control needs 
        /// to be repositioned when its value changes.
        /// </summary>
        public virtual bool RepositionEditingControlOnValueChange
        {
            get
            {
                return this.repositionOnValueChange;
            }
        }

        #endregion // End of Properties

        #region Methods

        /// <summary>
        /// Applies the style of the cell to the editing control.
        /// </summary>
        /// <param name="dataGridViewCellStyle">The cell style to apply.</param>
        public virtual void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;

            if (dataGridViewCellStyle.BackColor.A < 255)
            {
                // The DataGridView doesn't support transparent backcolors.
                Color opaqueBackColor = Color.FromArgb(255, dataGridViewCellStyle.BackColor);
                this.BackColor = opaqueBackColor;
                // The editing panel also gets the opaque color so no transparent area shows around
                // the box.
                this.dataGridView.EditingPanel.BackColor = opaqueBackColor;
            }
            else
            {
                this.BackColor = dataGridViewCellStyle.BackColor;
            }

            this.ForeColor = dataGridViewCellStyle.ForeColor;

            if (dataGridViewCellStyle.WrapMode == DataGridViewTriState.True)
            {
                // Wrap is only switched on, never off, so it stays on once set for this control.
                this.WordWrap = true;
            }

            this.TextAlign = TranslateAlignment(dataGridViewCellStyle.Alignment);
            // Wrapped text that is not top-aligned can change height as it is typed, so the grid
            // must re-place the editor.
            this.repositionOnValueChange = dataGridViewCellStyle.WrapMode == DataGridViewTriState.True && (dataGridViewCellStyle.Alignment & anyTop) == 0;
        }

        /// <summary>
        /// Determines whether the specified key is a regular input key that the editing control
        ///  should process or a special key that the DataGridView should process.
        /// </summary>
        /// <param name="keyData">One of the Keys values that represents the key to test.</param>
        /// <param name="dataGridViewWantsInputKey">vrue when the DataGridView wants to process the Keys 
        /// value in keyData; otherwise, false.</param>
        /// <returns>true if the specified key is a regular input key that should be handled by the editing 
        /// control; otherwise, false.</returns>
        public virtual bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Each key stays with the box only while it still has somewhere to go inside the text;
            // at an edge it passes to the grid to move between cells.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.PageUp:
                case Keys.PageDown:
                    {
                        // Paging is kept only once the value has been edited.
                        if (this.valueChanged)
                        {
                            return true;
                        }

                        break;
                    }
                case Keys.End:
                case Keys.Home:
                    {
                        // Home and End stay in the box unless the whole text is already selected.
                        if (this.SelectionLength != this.Text.Length)
                        {
                            return true;
                        }

                        break;
                    }
                case Keys.Left:
                    {
                        // Left stays in the box unless the caret is at the start of the text with
                        // nothing selected, which is the end of the text in right-to-left layout.
                        if ((this.RightToLeft == RightToLeft.No && (this.SelectionLength != 0 || this.SelectionStart != 0)) ||
                            (this.RightToLeft == RightToLeft.Yes && (this.SelectionLength != 0 || this.SelectionStart != this.Text.Length)))
                        {
                            return true;
                        }

                        break;
                    }
                case Keys.Up:
                    {
                        // Up stays only when the text contains a line break at or before the
                        // selection end.
                        if (this.Text.IndexOf(Environment.NewLine) >= 0 &&
                            this.SelectionStart + this.SelectionLength >= this.Text.IndexOf(Environment.NewLine))
                        {
                            return true;
                        }

                        break;
                    }

                case Keys.Right:
                    {
                        if ((this.RightToLeft == RightToLeft.No && (this.SelectionLength != 0 || this.SelectionStart != this.Text.Length)) ||
                            (this.RightToLeft == RightToLeft.Yes && (this.SelectionLength != 0 || this.SelectionStart != 0)))
                        {
                            return true;
                        }

                        break;
                    }

                case Keys.Down:
                    {
                        int startIndex = this.SelectionStart + this.SelectionLength;
                        // Down stays only while a line break follows the selection.
                        if (this.Text.IndexOf(Environment.NewLine, startIndex) != -1)
                        {
                            return true;
                        }

                        break;
                    }

                case Keys.Delete:
                    {
                        // Delete stays while there is a selection or text after the caret.
                        if (this.SelectionLength > 0 || this.SelectionStart < this.Text.Length)
                        {
                            return true;
                        }
                        break;
                    }
            }

            // Keys not handled above go to the box only when the grid does not want them.
            return !dataGridViewWantsInputKey;
        }

        /// <summary>
        /// Retrieves the formatted value of the cell.
        /// </summary>
        /// <param name="context">A bitwise combination of DataGridViewDataErrorContexts values that specifies the context in which the data is needed.</param>
        /// <returns>An Object that represents the formatted cell value.</returns>
        public virtual object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.Text;
        }

        /// <summary>
        /// Notify the data grid view of the masked text box cell contents changes.
        /// </summary>
        private void NotifyDataGridViewOfValueChange()
        {
            this.valueChanged = true;
            this.dataGridView.NotifyCurrentCellDirty(true);
        }

        /// <summary>
        /// Raises the System.Windows.Forms.TextBoxBase.TextChanged event.
        /// </summary>
        /// <param name="e">An System.EventArgs that contains the event data.</param>
        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Every text change, including ones set in code, marks the cell dirty, so the grid
            // must already be attached.
            NotifyDataGridViewOfValueChange();
        }

        /// <summary>
        /// Prepares the currently selected cell for editing.
        /// </summary>
        /// <param name="selectAll">true to select all of the cell's content; 
        /// otherwise, false.</param>
        public virtual void PrepareEditingControlForEdit(bool selectAll)
        {
            if (selectAll)
            {
                this.SelectAll();
            }
            else
            {
                // Do not select all the text, but
                // position the caret at the end of the text.
                this.SelectionStart = this.Text.Length;
            }
        }

        /// <summary>
        /// Convert a data grid view cell alignment value into a
        /// horizontal alignment value of the masked text box
        /// </summary>
        /// <param name="align">The data grid view cell alignment value.</param>
        /// <returns>Horizontal alignment of the masked text box contents.</returns>
        private static HorizontalAlignment TranslateAlignment(DataGridViewContentAlignment align)
        {
            // Right takes priority over center when both bits are set; anything else is left.
            if ((align & MLGridMaskedTextEdit.anyRight) != 0)
            {
                return HorizontalAlignment.Right;
            }
            else if ((align & MLGridMaskedTextEdit.anyCenter) != 0)
            {
                return HorizontalAlignment.Center;
            }

            return HorizontalAlignment.Left;
        }
        #endregion // End of Methods
    }
    #endregion
}
