using System.Windows.Forms;

namespace Elnenor.Forms
{
    /// <summary>
    /// The renderer the program's menus, tool strips and status strips are drawn with.
    /// </summary>
    public class ElnenorToolStripRender : ToolStripProfessionalRenderer
    {
        public ElnenorToolStripRender()
        {
        }
    }
}
