/*
 * Subclasses the group box without adding any behaviour or settings.
 */
using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    public class MtsGroupBox : GroupBox
    {
        public MtsGroupBox()
        {
        }
    }
}
