/*
 * A single static ToolTip shared by every caller, created once with a one-second delay and shown
 * even over inactive forms.
 */
using System.Windows.Forms;

namespace MI2Controls
{
    public class MI2TooltipService
    {
        private static System.Windows.Forms.ToolTip m_Tooltip;

        static MI2TooltipService()
        {
            m_Tooltip = new ToolTip();
            m_Tooltip.InitialDelay = 1000;
            m_Tooltip.ShowAlways = true;
            m_Tooltip.Active = true;
        }

        public static void SetToolTip(System.Windows.Forms.Control ctrl, string text)
        {
            m_Tooltip.SetToolTip(ctrl, text);
        }

        public static void RemoveAll()
        {
            // Clears the tip text of every control registered through this service.
            m_Tooltip.RemoveAll();
        }

    }
}
