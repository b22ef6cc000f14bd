/*
 * Subclasses the grid combo box column without adding any behaviour.
 */
using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    public class MtsDataGridViewComboBoxColumn : DataGridViewComboBoxColumn
    {
        public MtsDataGridViewComboBoxColumn()
        {
        }
    }
}
