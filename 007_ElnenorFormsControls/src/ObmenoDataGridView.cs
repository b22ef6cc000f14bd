/*
 * Grid subclass whose constructor adds nothing to the standard DataGridView.
 */
using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    public class ObmenoDataGridView : DataGridView
    {
        public ObmenoDataGridView()
        {
        }
    }
}
