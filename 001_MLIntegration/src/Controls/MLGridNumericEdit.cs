/*
 * Numeric up-down used as a grid cell editor. It reports each value change to its grid so the cell
 * becomes dirty, and passes values to and from the cell as fixed-decimal text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Engine.Utility;

namespace MLIntegration.Controls
{
    class MLGridNumericEdit : NumericUpDown, IDataGridViewEditingControl
    {
        public MLGridNumericEdit()
        {
            this.DecimalPlaces = 0;
            // Values below zero or above two billion fall outside this range, so setting Value to
            // them throws.
            this.Minimum = Decimal.Zero;
            this.Maximum = new decimal(2000000000);
            // Subscribed after the range is set, so changes made while building the control never
            // reach the handler before a grid is attached.
            this.ValueChanged += new EventHandler(MLGridNumericEdit_ValueChanged);
        }

        private DataGridView m_Grid;

        public DataGridView EditingControlDataGridView
        {
            get
            {
                return m_Grid;
            }
            set
            {
                m_Grid = value;
            }
        }

        public object EditingControlFormattedValue
        {
            get
            {
                return this.GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting);
            }
            set
            {
                // Null or text that doesn't parse becomes zero before it is applied; "12.5" sets
                // 12.5.
                this.Value = convertFormattedValue(value);
            }
        }

        private int m_RowIndex;
        public int EditingControlRowIndex
        {
            get
            {
                return m_RowIndex;
            }
            set
            {
                m_RowIndex = value;
            }
        }

        private bool m_ValueChanged;
        public bool EditingControlValueChanged
        {
            get
            {
                return m_ValueChanged;
            }
            set
            {
                m_ValueChanged = value;
            }
        }

        public Cursor EditingPanelCursor
        {
            get
            {
                return this.Cursor;
            }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                return false;
            }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.ForeColor = dataGridViewCellStyle.ForeColor;
            this.BackColor = dataGridViewCellStyle.BackColor;
            
            this.Padding = dataGridViewCellStyle.Padding;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Navigation keys stay with the control; every other key returns false, so the grid
            // keeps its own handling of those keys.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    return false;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            decimal v = this.Value;
            // Fixed-point text with the control's current decimals: Value 7 with 2 places gives
            // "7.00".
            return v.ToString("F" + this.DecimalPlaces.ToString());
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        private decimal convertFormattedValue(object val)
        {
            if (val == null)
                return 0;
            decimal i;
            // Parsed with the current culture, so unparsable text gives 0 rather than an error.
            if (!decimal.TryParse(val.ToString(), out i))
                return 0;
            return i;
        }

        private void MLGridNumericEdit_ValueChanged(object sender, EventArgs e)
        {
            m_ValueChanged = true;
            // EditingControlDataGridView must be set first; this tells the grid that the current
            // cell holds an uncommitted change.
            m_Grid.NotifyCurrentCellDirty(true);
        }
    }
}
