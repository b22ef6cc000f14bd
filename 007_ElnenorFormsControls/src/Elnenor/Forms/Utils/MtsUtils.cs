using System.Drawing;
using System.Windows.Forms;

namespace Elnenor.Forms.Utils
{
    /// <summary>
    /// Border and text-format helpers shared by the painted controls.
    /// </summary>
    public static class MtsUtils
    {
        /// <summary>
        /// Fixed3D: a two-ring sunken edge; FixedSingle: a one-pixel dark frame; None: nothing.
        /// </summary>
        public static void DrawSunkenBorder(Graphics g, Rectangle r, BorderStyle borderStyle)
        {
            DrawBorder(g, r, borderStyle, Skins.DrawEdgeFlags.SunkenOuter | Skins.DrawEdgeFlags.SunkenInner);
        }

        /// <summary>
        /// Fixed3D: a two-ring raised edge; FixedSingle: a one-pixel dark frame; None: nothing.
        /// </summary>
        public static void DrawRaisedBorder(Graphics g, Rectangle r, BorderStyle borderStyle)
        {
            DrawBorder(g, r, borderStyle, Skins.DrawEdgeFlags.RaisedOuter | Skins.DrawEdgeFlags.RasiedInner);
        }

        private static void DrawBorder(Graphics g, Rectangle r, BorderStyle borderStyle, Skins.DrawEdgeFlags edge)
        {
            if (borderStyle == BorderStyle.Fixed3D)
            {
                Skins.DrawEdge(g, r, edge | Skins.DrawEdgeFlags.Rect);
            }
            else if (borderStyle == BorderStyle.FixedSingle)
            {
                ControlPaint.DrawBorder(g, r, MtsControlResources.ControlDarkDark, ButtonBorderStyle.Solid);
            }
        }

        /// <summary>
        /// TextRenderer flags for a ContentAlignment, breaking words; without mnemonics an '&amp;'
        /// is shown as is, and autoEllipsis ends cut text with "...".
        /// </summary>
        public static TextFormatFlags CreateTextFormatFlags(ContentAlignment alignment, bool useMnemonic, bool autoEllipsis)
        {
            TextFormatFlags flags = TextFormatFlags.WordBreak;
            const ContentAlignment anyRight = ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight;
            const ContentAlignment anyCenter = ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter;
            const ContentAlignment anyMiddle = ContentAlignment.MiddleLeft | ContentAlignment.MiddleCenter | ContentAlignment.MiddleRight;
            const ContentAlignment anyBottom = ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight;
            if ((alignment & anyRight) != 0)
                flags |= TextFormatFlags.Right;
            else if ((alignment & anyCenter) != 0)
                flags |= TextFormatFlags.HorizontalCenter;
            if ((alignment & anyBottom) != 0)
                flags |= TextFormatFlags.Bottom;
            else if ((alignment & anyMiddle) != 0)
                flags |= TextFormatFlags.VerticalCenter;
            if (!useMnemonic)
                flags |= TextFormatFlags.NoPrefix;
            if (autoEllipsis)
                flags |= TextFormatFlags.EndEllipsis;
            return flags;
        }
    }
}
