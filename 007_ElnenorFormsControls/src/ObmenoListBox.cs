/*
 * ListBox subclass with an empty constructor and no added behaviour.
 */
using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    public class ObmenoListBox : ListBox
    {
        public ObmenoListBox()
        {
        }
    }
}
