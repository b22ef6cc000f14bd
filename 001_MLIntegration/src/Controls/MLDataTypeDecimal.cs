/*
 * Decimal and integer cell type: values format with a fixed number of decimals taken from the
 * field, and are edited in a numeric up-down set to the same number of places.
 */
using System;
using System.Windows.Forms;

namespace MLIntegration.Controls
{
    class MLDataTypeDecimal : MLDataTypeInfo
    {
        /// <summary>
        /// Decimals shared by the display format and the editor; set together with Format each time
        /// the field changes.
        /// </summary>
        int m_DecimalPlaces=0;
        public override object DefaultValue
        {
            get { return Decimal.Zero; }
        }

        public override Type FormattedValueType
        {
            get { return typeof(String); }
        }

        public override Type ValueType
        {
            get { return typeof(Decimal); }
        }

        public override Type EditControlType
        {
            get { return typeof(MLGridNumericEdit); }
        }

        public override object GetFormattedValue(object val)
        {
            if (val == null)
                val = Decimal.Zero;
            try
            {
                // Format is "F" plus the decimals, so "F2" turns 3.14159 into "3.14"; values that
                // can't convert show as zero in that format.
                return Convert.ToDecimal(val).ToString(this.Format);
            }
            catch
            {
                return ((decimal)this.DefaultValue).ToString(this.Format);
            }
        }

        public override object ParseFormattedValue(object val)
        {
            if (val == null)
                return this.DefaultValue;
            if (val is decimal)
                return val;
            Decimal v;
            if (!Decimal.TryParse(val.ToString(), out v))
                return this.DefaultValue;
            return v;
        }

        internal override void PrepareEditControl(Control ctrl, object value)
        {
            MLGridNumericEdit lst = (MLGridNumericEdit)ctrl;
            lst.BorderStyle = BorderStyle.None;
            lst.DecimalPlaces = m_DecimalPlaces;
            try
            {
                // Falls back to zero when setting Value throws, which a NumericUpDown does for
                // values outside its Minimum and Maximum.
                lst.Value = (Decimal)this.ParseFormattedValue(value);
            }
            catch
            {
                lst.Value = (Decimal)this.DefaultValue;
            }
        }

        protected override void OnFieldChanged()
        {
            // Int always gets zero decimals whatever the field says; a Decimal field with
            // DecimalDigits 3 gets "F3".
            m_DecimalPlaces = DataType == MLDataType.Int ? 0 : Field.DecimalDigits;
            Format = "F" + m_DecimalPlaces.ToString();
        }

        public override object DeserializeFromString(string strVal)
        {
            return DeserializNumberValue(strVal);
        }
    }
}
