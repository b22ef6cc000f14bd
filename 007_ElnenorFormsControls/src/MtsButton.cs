/*
 * Subclasses the standard button without adding any behaviour or settings.
 */
using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    public class MtsButton : Button
    {
        public MtsButton()
            : base()
        {
        }
    }
}
