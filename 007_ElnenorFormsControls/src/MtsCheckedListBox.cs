/*
 * Subclasses the checked list box without adding any behaviour or settings.
 */
using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    public class MtsCheckedListBox : CheckedListBox
    {
        public MtsCheckedListBox()
        {
        }
    }
}
