using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    /// <summary>
    /// ToolStripProgressBar subclass that adds nothing to the base item.
    /// </summary>
    public class MtsToolStripProgressBar : ToolStripProgressBar
    {
        public MtsToolStripProgressBar()
        {
        }
    }
}
