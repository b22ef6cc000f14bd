using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    /// <summary>
    /// NumericUpDown subclass that adds nothing to the base control.
    /// </summary>
    public class MtsNumericUpDown : NumericUpDown
    {
        public MtsNumericUpDown()
        {
        }
    }
}
