using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    /// <summary>
    /// FlowLayoutPanel subclass that adds nothing to the base control.
    /// </summary>
    public class MtsFlowLayoutPanel : FlowLayoutPanel
    {
        public MtsFlowLayoutPanel()
        {
        }
    }
}
