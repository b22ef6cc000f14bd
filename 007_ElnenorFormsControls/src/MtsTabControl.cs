/*
 * Subclasses the tab control and shows the TabControl icon in the designer toolbox.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    [ToolboxBitmapAttribute(typeof(TabControl))]
    public class MtsTabControl : TabControl
    {
        public MtsTabControl()
        {
        }
    }
}
