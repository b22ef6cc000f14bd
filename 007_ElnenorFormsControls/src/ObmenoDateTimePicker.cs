using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    /// <summary>
    /// DateTimePicker subclass that adds nothing to the base control.
    /// </summary>
    public class ObmenoDateTimePicker : DateTimePicker
    {
        public ObmenoDateTimePicker()
        {
        }
    }
}
