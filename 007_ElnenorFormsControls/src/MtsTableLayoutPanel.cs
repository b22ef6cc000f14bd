using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    /// <summary>
    /// TableLayoutPanel subclass that adds nothing to the base control.
    /// </summary>
    public class MtsTableLayoutPanel : TableLayoutPanel
    {
        public MtsTableLayoutPanel()
        {
        }
    }
}
