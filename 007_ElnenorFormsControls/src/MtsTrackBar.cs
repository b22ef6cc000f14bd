using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    /// <summary>
    /// TrackBar subclass that adds nothing to the base control.
    /// </summary>
    public class MtsTrackBar : TrackBar
    {
        public MtsTrackBar()
        {
        }
    }
}
