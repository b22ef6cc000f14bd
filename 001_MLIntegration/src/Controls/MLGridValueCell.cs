/*
 * Grid cell whose value type, formatting, parsing and editor all come from an attached
 * MLDataTypeInfo, which also prepares the editor the grid creates. Multi-column text fields get
 * taller rows and an editor held one pixel below the top of the cell.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace MLIntegration.Controls
{
    public class MLGridValueCell : DataGridViewTextBoxCell
    {
        private MLDataTypeInfo m_MLDataTypeInfo;
        public MLDataTypeInfo DataTypeInfo
        {
            get { return m_MLDataTypeInfo; }
            internal set 
            {
                m_MLDataTypeInfo = value;
                // Assigning a type resets the cell value to that type's default, so any value set
                // before this is replaced.
                this.Value = m_MLDataTypeInfo.DefaultValue;
                if (m_MLDataTypeInfo.DataType == MLDataType.Text)
                {
                    if (m_MLDataTypeInfo.Field != null && m_MLDataTypeInfo.Field.ColumnCount > 1)
                    {
                        // 22 pixels per column, so a field with 3 columns needs 66; the row only
                        // grows, never shrinks.
                        int h = 22 * m_MLDataTypeInfo.Field.ColumnCount;
                        if (this.OwningRow.Height < h)
                            this.OwningRow.Height = h;
                    }

                }

            }
        }

        public override Type EditType
        {
            // EditType, ValueType and FormattedValueType all follow the current DataTypeInfo, so
            // changing it changes which editing control the grid creates.
            get { return m_MLDataTypeInfo.EditControlType; }
        }

        public override Type ValueType
        {
            get
            {
                return m_MLDataTypeInfo.ValueType;
            }
        }

        public override Type FormattedValueType
        {
            get
            {
                return m_MLDataTypeInfo.FormattedValueType;
            }
        }

        public MLGridValueCell()
            : base()
        {
            // Every cell starts as Text until DataTypeInfo is set again.
            this.DataTypeInfo = MLDataTypeInfo.Create(MLDataType.Text);
          
        }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue,
            DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);

            Control editControl = this.DataGridView.EditingControl;
            // Hooked here and unhooked in DetachEditingControl, so the handler runs only while
            // this cell is being edited.
            editControl.LocationChanged += EditControl_LocationChanged;
            try
            {
                m_MLDataTypeInfo.PrepareEditControl(editControl, this.Value);
                if (m_MLDataTypeInfo.DataType == MLDataType.Text)
                {
                    if (m_MLDataTypeInfo.Field != null && m_MLDataTypeInfo.Field.ColumnCount > 1)
                    {
                        int h = editControl.Height;
                        // Stretches the editor to the row height minus 2 and places it at (0, 1),
                        // so it fills a multi-line text row below a one-pixel gap.
                        editControl.Height = this.OwningRow.Height - 2;
                        editControl.Location = new System.Drawing.Point(0, 1);
                    }
                }
            }
            catch 
            { 
            }
        }

        public override void DetachEditingControl()
        {
            this.DataGridView.EditingControl.LocationChanged -= new EventHandler(EditControl_LocationChanged);
            base.DetachEditingControl();
        }

        private void EditControl_LocationChanged(object sender, EventArgs e)
        {
            try
            {
                Control ctrl = (Control)sender;
                // Moves the editor back to (0, 1) whenever something shifts it to another vertical
                // offset.
                if (ctrl.Location.Y != 1)
                    ctrl.Location = new System.Drawing.Point(0, 1);
            }
            catch
            {

            }

        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // Formatting and parsing ignore the cell style and type converters and use only the
            // data type info.
            return this.m_MLDataTypeInfo.GetFormattedValue(value);
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            return m_MLDataTypeInfo.ParseFormattedValue(formattedValue);
        }
    }

    public class MLGridValueColumn : DataGridViewColumn
    {
        /// <summary>
        /// The column's template is an MLGridValueCell, so new rows get cells of this type.
        /// </summary>
        public MLGridValueColumn()
            : base(new MLGridValueCell())
        {

        }
     
        public override DataGridViewCell CellTemplate
        {
            get
            {
                return base.CellTemplate;
            }
            set
            {
                base.CellTemplate = value;
            }

        }
    }

}
