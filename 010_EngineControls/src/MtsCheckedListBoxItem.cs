/*
 * A list entry holding display text, a separate value and a three-state check. The combo and its
 * popup share these objects, so a check changed in the popup is seen by the combo without copying.
 */
using System.Windows.Forms;
using System.ComponentModel;

namespace Engine.Controls
{
    public class MtsCheckedListBoxItem
    {
        private CheckState m_CheckState;

        public MtsCheckedListBoxItem(string text, object val, CheckState chkState)
        {
            // The text goes into Value, which ToString shows; val goes into RealValue.
            this.Value = text;
            this.RealValue = val;
            this.CheckState = chkState;
        }

        public object Value
        {
            get; 
            set; 
        }

        public object RealValue
        {
            get;
            set;
        }


        [Description("Gets or sets the item's state.")]
        public virtual CheckState CheckState
        {
            get { return m_CheckState; }
            set
            {
                // Assigning the current state changes nothing.
                if (value != m_CheckState)
                {
                    m_CheckState = value;
                }
            }
        }
        public override string ToString()
        {
            // Throws NullReferenceException when Value is null.
            return Value.ToString();
        }
    }
}
