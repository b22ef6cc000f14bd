using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    /// <summary>
    /// PictureBox subclass that adds nothing to the base control.
    /// </summary>
    public class MtsPictureBox : PictureBox
    {
        public MtsPictureBox()
        {
        }
    }
}
