using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    /// <summary>
    /// DataGridViewButtonColumn subclass that adds nothing to the base column.
    /// </summary>
    public class MtsDataGridViewButtonColumn : DataGridViewButtonColumn
    {
        public MtsDataGridViewButtonColumn()
        {
        }
    }
}
