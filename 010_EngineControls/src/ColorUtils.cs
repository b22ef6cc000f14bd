using System.Drawing;
using System.Windows.Forms;

namespace Engine.Controls
{
    /// <summary>
    /// Lighter and darker shades of a base colour, as the 3D control edges use them.
    /// </summary>
    public static class ColorUtils
    {
        public static Color GetLightColor(Color baseColor)
        {
            return ControlPaint.Light(baseColor);
        }

        public static Color GetDarkColor(Color baseColor)
        {
            return ControlPaint.Dark(baseColor);
        }

        public static Color GetDarkDarkColor(Color baseColor)
        {
            return ControlPaint.DarkDark(baseColor);
        }
    }
}
