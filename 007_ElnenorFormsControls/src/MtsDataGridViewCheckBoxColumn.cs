/*
 * Subclasses the grid check box column without adding any behaviour.
 */
using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    public class MtsDataGridViewCheckBoxColumn : DataGridViewCheckBoxColumn
    {
        public MtsDataGridViewCheckBoxColumn()
        {
        }
    }
}
