using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace MLIntegration.Controls
{
    /// <summary>
    /// Date/time picker used as a grid editing control; it tells the grid when the cell becomes
    /// dirty.
    /// </summary>
    class MLGridDateTimeEdit : DateTimePicker, IDataGridViewEditingControl
    {
        #region Constructor
        public MLGridDateTimeEdit()
            : base()
        {
            // Starts with Custom; the data type sets the real format before editing.
            this.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        }
        #endregion

        #region Implementing IDataGridViewEditingControl interface

        //Datagridview that current in edit mode.
        private DataGridView m_dataGridView;
        //If value was changed.
        private bool m_ValueChanged = false;
        //Index of the row that we are currently in.
        private int m_RowIndex;

        /// <summary>
        /// Returns the formatted value of the editing control's current value.
        /// This is get from the DateTimePicker which exposes a string value that is dependent from it's Value.
        /// </summary>
        public object EditingControlFormattedValue
        {
            get { return this.GetEditingControlFormattedValue(DataGridViewDataErrorContexts.Formatting); }
            // Text that will not parse sets today's date; a non-string value is ignored and leaves
            // the value unchanged.
            set
            {
                string valCandidate = value as string;
                if (valCandidate != null)
                {
                    DateTime temp;
                    if (DateTime.TryParse(valCandidate, out temp))
                    {
                        this.Value = DateTime.Parse(valCandidate);
                    }
                    else
                    {
                        this.Value = DateTime.Today;
                    }
                }
            }
        }

        /// <summary>
        /// Index of the row we are currently in.
        /// </summary>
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

        /// <summary>
        /// Changing the date never alters the editor's size, so the grid need not move it.
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Datagridview that is currently in edit mode.
        /// </summary>
        public DataGridView EditingControlDataGridView
        {
            get
            {
                return m_dataGridView;
            }
            set
            {
                m_dataGridView = value;
            }
        }

        /// <summary>
        /// If the value in DateTimePicker has been changed by user.
        /// </summary>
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

        /// <summary>
        /// Cursor to show when mouse is over datagridview.
        /// </summary>
        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }

        /// <summary>
        /// Get the formatted value of the cell.
        /// </summary>
        /// <param name="context">Cell state.</param>
        /// <returns>Formatted value of the cell.</returns>
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            // Must match the picker format chosen in PrepareEditControl so the grid gets back the
            // same text it formats.
            if (this.Format == DateTimePickerFormat.Short)
            {
                return this.Value.ToShortDateString();
            }
            else if (this.Format == DateTimePickerFormat.Time)
            {
                return this.Value.ToLongTimeString();
            }
            else
            {
                return this.Value.ToString(this.CustomFormat);
            }
            
        }

        //This method is responsible for synchronization between the controls display styles and the DataGridView.
        /// <summary>
        /// Applies the DataGridViewCellStyle to the editing control.
        /// <remarks> It should use the Font, ForeColor, and BackColor of the cell to ensure that the cell
        /// looks the same while being edited. </remarks>
        /// </summary>
        /// <param name="dataGridViewCellStyle"></param>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            this.Font = dataGridViewCellStyle.Font;
            this.CalendarForeColor = dataGridViewCellStyle.ForeColor;
            // Only the calendar colors follow the cell; the picker's text box keeps its own
            // colors.
            this.CalendarMonthBackground = dataGridViewCellStyle.BackColor;
        }

        /// <summary>
        /// Determines if a certain key is an input key.
        /// 
        /// <para>
        /// Right now it will determine just Tab key events. This is because Tab key causes
        /// DataGridView to gain control wich causes loss of focus of the editing control.
        /// This in turn causes irregularities in what is being witten inside.
        /// </para>
        /// 
        /// 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="dataGridViewWantsInputKey"></param>
        /// <returns></returns>
        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Tab and the navigation keys stay with the picker, so moving between date parts does
            // not end the edit; every other key goes to the grid.
            switch (key & Keys.KeyCode)
            {
                case Keys.Tab:
                    //MLette me handle tab keys
                    return true;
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

        /// <summary>
        /// Prepares the editing control for editting.
        /// </summary>
        /// <param name="selectAll">Wheather all of the input to be selected.</param>
        public void PrepareEditingControlForEdit(bool selectAll)
        {

        }

        /// <summary>
        /// Event triggered when the value inside the edit box is changed.
        /// </summary>
        /// <param name="eventargs"></param>
        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            m_ValueChanged = true;
            // The grid must be attached before the value changes, or this throws.
            this.EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }
        #endregion
    }
}
