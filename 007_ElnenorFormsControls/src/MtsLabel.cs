using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    /// <summary>
    /// Label subclass that adds nothing to the base control.
    /// </summary>
    public class MtsLabel : Label
    {
        public MtsLabel()
        {
        }
    }
}
