using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    /// <summary>
    /// RadioButton subclass that adds nothing to the base control.
    /// </summary>
    public class MtsRadioButton : RadioButton
    {
        public MtsRadioButton()
        {
        }
    }
}
