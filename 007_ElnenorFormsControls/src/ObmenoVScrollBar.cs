/*
 * Vertical scroll bar subclass that keeps all VScrollBar behaviour unchanged.
 */
using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    public class ObmenoVScrollBar : VScrollBar
    {
        public ObmenoVScrollBar()
        {
        }
    }
}
