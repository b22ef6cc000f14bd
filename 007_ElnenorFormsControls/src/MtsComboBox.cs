/*
 * Subclasses the combo box. Its ForeColor override only passes reads and writes straight through
 * to the base class.
 */
using System.Drawing;
using System.Windows.Forms;


namespace Elnenor.Forms.Controls
{
    public class MtsComboBox : ComboBox
    {
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        public MtsComboBox()
        {
        }
    }
}
