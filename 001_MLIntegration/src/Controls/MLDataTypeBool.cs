/*
 * Boolean cell type: values show as the text of true or false and are edited in a drop-down list
 * holding false then true. Saved text is read back as a number, where 1 means true.
 */
using System;
using System.Windows.Forms;

namespace MLIntegration.Controls
{
    class MLDataTypeBool : MLDataTypeInfo
    {
        public override object DefaultValue
        {
            get { return false; }
        }

        public override Type FormattedValueType
        {
            get { return typeof(String); }
        }

        public override Type ValueType
        {
            get { return typeof(bool); }
        }

        public override Type EditControlType
        {
            get { return typeof(DataGridViewComboBoxEditingControl); }
        }

        public override object GetFormattedValue(object val)
        {
            if (val == null)
                return false.ToString();
            return val.ToString();
        }

        public override object ParseFormattedValue(object val)
        {
            if (val == null)
                return false;
            if (val is bool)
                return val;
            bool v = false;
            // Text other than "True" or "False" (bool.TryParse ignores case) falls back to
            // DefaultValue, which is false.
            if (!bool.TryParse(val.ToString(), out v))
                return this.DefaultValue;
            return v;
        }

        internal override void PrepareEditControl(Control ctrl, object value)
        {
            DataGridViewComboBoxEditingControl lst = (DataGridViewComboBoxEditingControl)ctrl;
            lst.DropDownStyle = ComboBoxStyle.DropDownList;
            lst.Items.Clear();
            lst.Items.Add(false);
            lst.Items.Add(true);
            try
            {
                bool vval = (bool)this.ParseFormattedValue(value);
                // True picks index 1 and false index 0, matching the order the items were added
                // above; if parsing fails, nothing is selected.
                lst.SelectedIndex = vval ? 1 : 0;
            }
            catch
            {
            }
        }

        protected override void OnFieldChanged()
        {
        }

        public override object DeserializeFromString(string strVal)
        {
            // ValueAsString saves booleans as i1 or i0; a number read back as 1 gives true, and
            // any other number, or no number, gives false.
            object numberVal = DeserializNumberValue(strVal);
            if (numberVal != null)
                return (int)numberVal == 1 ? true : false;
            return false;
        }
    }
}
