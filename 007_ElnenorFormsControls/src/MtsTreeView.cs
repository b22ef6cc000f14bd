using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    /// <summary>
    /// TreeView subclass that adds nothing to the base control.
    /// </summary>
    public class MtsTreeView : TreeView
    {
        public MtsTreeView()
        {
        }
    }
}
