/*
 * Text column type that keeps all DataGridViewTextBoxColumn behaviour unchanged.
 */
using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    public class ObmenoDataGridViewTextBoxColumn : DataGridViewTextBoxColumn
    {
        public ObmenoDataGridViewTextBoxColumn()
        {
        }


    }
}
