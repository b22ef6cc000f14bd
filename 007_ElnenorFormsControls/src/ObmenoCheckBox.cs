/*
 * Checkbox subclass that adds no behaviour to the standard CheckBox.
 */
using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    public class ObmenoCheckBox : CheckBox
    {
        public ObmenoCheckBox()
        {
        }

    }
}
