using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    /// <summary>
    /// UserControl subclass that adds nothing to the base control; the base of the settings panels.
    /// </summary>
    public class MtsUserControl : UserControl
    {
        public MtsUserControl()
        {
        }
    }
}
