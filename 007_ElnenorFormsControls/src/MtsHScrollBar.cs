/*
 * Subclasses the horizontal scroll bar without adding any behaviour or settings.
 */
using Elnenor.Forms.Utils;
using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    public class MtsHScrollBar : HScrollBar
    {
        public MtsHScrollBar()
        {
        }
    }
}
