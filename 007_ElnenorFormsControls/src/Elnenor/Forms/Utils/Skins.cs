/*
 * Static GDI+ painting helpers that take most of their colours from MtsControlResources and keep
 * no state between calls. DrawEdge turns a DrawEdgeFlags mask into one or two one-pixel bevel
 * rings plus an optional fill, and the edit-box helpers are built on it. DrawButtonEdge fills a
 * rounded path from MakeRoundedRect with a two-band brush from CreateGlassBrush, choosing the
 * gradient colours from the pressed and hover state. DrawTriangle paints a filled arrow inside a
 * padded rectangle.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using Elnenor.Forms.Controls;

namespace Elnenor.Forms.Utils
{
    /// <summary>
    /// Static drawing helpers for edges, arrows, rounded outlines and glass gradients, with colours
    /// taken from MtsControlResources.
    /// </summary>
    public class Skins
    {
        /// <summary>
        /// Bit flags for DrawEdge: the style bits Mono and Flat, the outer and inner bevel kinds,
        /// the sides to draw (Rect is all four), Soft to swap the top colours, and Fill to paint
        /// the area left inside the drawn lines.
        /// </summary>
        [FlagsAttribute]
        public enum DrawEdgeFlags : ulong
        {
            Mono = 1 << 0,
            Flat = 1 << 1,
            RaisedOuter = 1 << 2,
            SunkenOuter = 1 << 3,
            RasiedInner = 1 << 4,
            SunkenInner = 1 << 5,
            Left = 1 << 6,
            Right = 1 << 7,
            Top = 1 << 8,
            Bottom = 1 << 9,
            Rect = Left | Right | Top | Bottom,
            Soft = 1 << 10,
            Fill = 1 << 11
        }

        /// <summary>
        /// Which way the tip of a DrawTriangle arrow points.
        /// </summary>
        public enum Direction
        {
            Up,
            Down,
            Left,
            Right
        }

        public static bool UsingCustomColors
        {
            set
            {
            }
            get
            {
                return true;
            }
        }

        /// <summary>
        /// True when the two masks share at least one bit, so the arguments can be given in either
        /// order, and a combined mask such as Rect tests for any of its sides rather than all of
        /// them.
        /// </summary>
        public static bool IsDrawEdgeFlagSet(DrawEdgeFlags flags, DrawEdgeFlags flagsset)
        {
            return (flags & flagsset) != 0;
        }

        /// <summary>
        /// Same as the full overload with ButtonFace as the fill colour, which is used only when
        /// the Fill flag is set.
        /// </summary>
        public static void DrawEdge(Graphics g, Rectangle r, DrawEdgeFlags flags)
        {
            DrawEdge(g, r, flags, MtsControlResources.ButtonFace);
        }

        /// <summary>
        /// Chooses outer and inner line colours from the bevel flags and lets Mono or Flat override
        /// them. It then draws the inner ring one pixel in from r and the outer ring on r's own
        /// edge. fillRect shrinks by one pixel for each drawn side before the optional fill.
        /// </summary>
        public static void DrawEdge(Graphics g, Rectangle r, DrawEdgeFlags flags, Color fillColor)
        {
            Color raisedOuterOuter = MtsControlResources.ButtonHighlight;
            Color raisedOuterInner = MtsControlResources.ButtonShadow;
            Color sunkenOuterOuter = MtsControlResources.ControlLight;
            Color sunkenOuterInner = MtsControlResources.ControlDarkDark;
            Color fill = fillColor;

            // Black placeholders; each flag combination that draws a ring assigns that ring's
            // colours first.
            Color outerTopColor = Color.Black;
            Color outerBottomColor = Color.Black;
            Color innerTopColor = Color.Black;
            Color innerBottomColor = Color.Black;
            Boolean inner = false;
            // outer starts true and is cleared only when no bevel flag is set; inner becomes true
            // only when an outer bevel is combined with an inner one.
            Boolean outer = true;
            Boolean soft = IsDrawEdgeFlagSet(DrawEdgeFlags.Soft, flags);

            // Soft swaps the top colour: a soft raised outer edge uses ButtonHighlight on top and
            // a plain one uses ControlLight, while the bottom stays ControlDarkDark either way.
            if (IsDrawEdgeFlagSet(DrawEdgeFlags.RaisedOuter, flags))
            {
                // Raised outer
                outerTopColor = soft ? raisedOuterOuter : sunkenOuterOuter;
                outerBottomColor = sunkenOuterInner;
                if (IsDrawEdgeFlagSet(DrawEdgeFlags.RasiedInner, flags))
                {
                    innerTopColor = soft ? sunkenOuterOuter : raisedOuterOuter;
                    innerBottomColor = raisedOuterInner;
                    inner = true;
                }
                else if (IsDrawEdgeFlagSet(DrawEdgeFlags.SunkenInner, flags))
                {
                    innerTopColor = soft ? raisedOuterInner : sunkenOuterInner;
                    innerBottomColor = sunkenOuterOuter;
                    inner = true;
                }
            }
            else if (IsDrawEdgeFlagSet(DrawEdgeFlags.SunkenOuter, flags))
            {
                // Sunken outer
                outerTopColor = soft ? sunkenOuterInner : raisedOuterInner ;
                outerBottomColor = raisedOuterOuter;
                if (IsDrawEdgeFlagSet(DrawEdgeFlags.RasiedInner, flags))
                {
                    innerTopColor = soft ? sunkenOuterOuter : raisedOuterOuter;
                    innerBottomColor = raisedOuterInner;
                    inner = true;
                }
                else if (IsDrawEdgeFlagSet(DrawEdgeFlags.SunkenInner, flags))
                {
                    innerTopColor = soft? raisedOuterInner : sunkenOuterInner;
                    innerBottomColor = sunkenOuterOuter;
                    inner = true;
                }
            }
            else if (IsDrawEdgeFlagSet(DrawEdgeFlags.RasiedInner, flags))
            {
                outerTopColor = soft ? sunkenOuterOuter : raisedOuterOuter;
                outerBottomColor = raisedOuterInner;
            }
            else if (IsDrawEdgeFlagSet(DrawEdgeFlags.SunkenInner, flags))
            {
                outerTopColor = soft ? raisedOuterInner : sunkenOuterInner;
                outerBottomColor = sunkenOuterOuter;
            }
            else
            {
                // No bevel flag means no lines are drawn, and a Fill then covers all of r.
                outer = false;
            }

            // Mono is checked before Flat, so Flat is ignored when both are set. Either one gives
            // each ring a single colour, e.g. Mono with an outer bevel gives ControlDarkDark on
            // all outer sides and ButtonHighlight on all inner ones.
            if (IsDrawEdgeFlagSet(DrawEdgeFlags.Mono, flags))
            {
                if (IsDrawEdgeFlagSet(DrawEdgeFlags.RaisedOuter, flags)
                    || IsDrawEdgeFlagSet(DrawEdgeFlags.SunkenOuter, flags))
                {
                    outerTopColor = sunkenOuterInner;
                    outerBottomColor = sunkenOuterInner;

                    innerTopColor = raisedOuterOuter;
                    innerBottomColor = raisedOuterOuter;
                }
                else if (IsDrawEdgeFlagSet(DrawEdgeFlags.RasiedInner, flags)
                    || IsDrawEdgeFlagSet(DrawEdgeFlags.SunkenInner, flags))
                {
                    outerTopColor = raisedOuterOuter;
                    outerBottomColor = raisedOuterOuter;
                }
            }
            else if (IsDrawEdgeFlagSet(DrawEdgeFlags.Flat, flags))
            {
                if (IsDrawEdgeFlagSet(DrawEdgeFlags.RaisedOuter, flags)
                    || IsDrawEdgeFlagSet(DrawEdgeFlags.SunkenOuter, flags))
                {
                    outerTopColor = raisedOuterInner;
                    outerBottomColor = raisedOuterInner;

                    innerTopColor = sunkenOuterInner;
                    innerBottomColor = sunkenOuterInner;
                }
                else if (IsDrawEdgeFlagSet(DrawEdgeFlags.RasiedInner, flags)
                    || IsDrawEdgeFlagSet(DrawEdgeFlags.SunkenInner, flags))
                {
                    outerTopColor = sunkenOuterInner;
                    outerBottomColor = sunkenOuterInner;
                }
            }

            // Worked example: r = (0,0,10,10) with Rect, RaisedOuter, RasiedInner and Fill loses
            // one pixel per side for each ring, leaving fillRect = (2,2,6,6).
            Rectangle fillRect = r;
            Pen p = new Pen(Color.Black);

            if (inner)
            {
                Pen pTopPen = new Pen(innerTopColor);
                if (IsDrawEdgeFlagSet(DrawEdgeFlags.Left, flags))
                {
                    // Inner lines sit one pixel in from r (Left+1, Top+1, Right-2, Bottom-2) so
                    // they nest inside the outer ring.
                    g.DrawLine(pTopPen, r.Left + 1, r.Top, r.Left + 1, r.Bottom - 2);
                    fillRect.X += 1; fillRect.Width -= 1;
                }
                if (IsDrawEdgeFlagSet(DrawEdgeFlags.Top, flags))
                {
                    g.DrawLine(pTopPen, r.Left, r.Top + 1, r.Right - 2, r.Top + 1);
                    fillRect.Y += 1; fillRect.Height -= 1;
                }
                Pen pBottomPen = new Pen(innerBottomColor);
                if (IsDrawEdgeFlagSet(DrawEdgeFlags.Right, flags))
                {
                    g.DrawLine(pBottomPen, r.Right - 2, r.Top, r.Right - 2, r.Bottom - 2);
                    fillRect.Width -= 1;
                }
                if (IsDrawEdgeFlagSet(DrawEdgeFlags.Bottom, flags))
                {
                    g.DrawLine(pBottomPen, r.Left, r.Bottom - 2, r.Right - 2, r.Bottom - 2);
                    fillRect.Height -= 1;
                }
            }

            if (outer)
            {
                Pen pTopPen = new Pen(outerTopColor);
                if (IsDrawEdgeFlagSet(DrawEdgeFlags.Left, flags))
                {
                    g.DrawLine(pTopPen, r.Left, r.Top, r.Left, r.Bottom - 1);
                    fillRect.X +=1; fillRect.Width -= 1;
                }
                if (IsDrawEdgeFlagSet(DrawEdgeFlags.Top, flags))
                {
                    g.DrawLine(pTopPen, r.Left, r.Top, r.Right - 1, r.Top);
                    fillRect.Y += 1; fillRect.Height -= 1;
                }
                Pen pBottomPen = new Pen(outerBottomColor);
                if (IsDrawEdgeFlagSet(DrawEdgeFlags.Right, flags))
                {
                    // Rectangle.Right and Bottom lie one past the last pixel, so Right-1 and
                    // Bottom-1 are r's last column and row.
                    g.DrawLine(pBottomPen, r.Right - 1, r.Top, r.Right - 1, r.Bottom - 1);
                    fillRect.Width -= 1;
                }
                if (IsDrawEdgeFlagSet(DrawEdgeFlags.Bottom, flags))
                {
                    g.DrawLine(pBottomPen, r.Left, r.Bottom - 1, r.Right - 1, r.Bottom - 1);
                    fillRect.Height -= 1;
                }
            }

            if(IsDrawEdgeFlagSet(DrawEdgeFlags.Fill, flags))
            {
                // Fills only what the drawn sides left uncovered.
                g.FillRectangle(new SolidBrush(fill), fillRect);
            }
        }

        /// <summary>
        /// Pads r by 4 pixels horizontally and 3 vertically and shifts it up-left by one pixel
        /// unless pressed, so a pressed arrow appears to move down-right. It then fills and
        /// outlines a three-point triangle in color.
        /// </summary>
        public static void DrawTriangle(Graphics g, Rectangle r, Direction d, Boolean pressed, Boolean enabled, Color color)
        {
            Rectangle tr = r;
            tr.Inflate(-4, -3);
            if (pressed == false)
            {
                tr.Offset(-1, -1);
            }
            Point[] pts = new Point[3];
            switch (d)
            {
                case Direction.Up:
                    pts[0] = new Point(tr.Left, tr.Bottom);
                    pts[1] = new Point((tr.Left + tr.Right) / 2, tr.Top);
                    // The base end is mirrored from the apex rather than taken from tr.Right,
                    // which keeps the triangle symmetric when the width is odd: Left 4 and Right
                    // 11 give apex 7 and base end 10.
                    pts[2] = new Point(tr.Left + (pts[1].X - tr.Left) * 2, tr.Bottom);
                    break;
                case Direction.Down:
                    pts[0] = new Point(tr.Left, tr.Top);
                    pts[1] = new Point((tr.Left + tr.Right) / 2, tr.Bottom);
                    pts[2] = new Point(tr.Left + (pts[1].X - tr.Left) * 2, tr.Top);
                    break;
                case Direction.Left:
                    pts[0] = new Point(tr.Right, tr.Top);
                    pts[1] = new Point(tr.Left, (tr.Top + tr.Bottom) / 2);
                    pts[2] = new Point(tr.Right, tr.Top + (pts[1].Y - tr.Top) * 2);
                    break;
                case Direction.Right:
                    pts[0] = new Point(tr.Left, tr.Top);
                    pts[1] = new Point(tr.Right, (tr.Top + tr.Bottom) / 2);
                    pts[2] = new Point(tr.Left, tr.Top + (pts[1].Y - tr.Top) * 2);
                    break;
            }
            using (SolidBrush brush = new SolidBrush(color))
            {
                using (Pen pen = new Pen(color))
                {
                    g.FillPolygon(brush, pts);
                    g.DrawPolygon(pen, pts);
                }
            }
        }

        /// <summary>
        /// Builds a closed path from four quarter arcs, clockwise from the top-left, which AddArc
        /// joins with straight edges. The right and bottom arcs start corner+2 in and are corner+1
        /// wide. For r = (0,0,50,20) and corner 5 they span x 43..49 and y 13..19, ending on the
        /// last pixel column and row. The returned path belongs to the caller.
        /// </summary>
        public static GraphicsPath MakeRoundedRect(Rectangle r, Int32 corner)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddArc(r.X, r.Y, corner, corner, 180, 90);
            path.AddArc(r.Right - corner - 2, r.Y, corner + 1, corner, 270, 90);
            path.AddArc(r.Right - corner - 2, r.Bottom - corner - 2, corner + 1, corner + 1, 0, 90);
            path.AddArc(r.X, r.Bottom - corner - 2, corner, corner + 1, 90, 90);
            path.CloseFigure();
            return path;
        }


        /// <summary>
        /// Linear interpolation from a to b, truncated toward zero: a 0, b 255 and percent 0.25
        /// give 63.
        /// </summary>
        private static Int32 ScaleInt(Int32 a, Int32 b, Double percent)
        {
            return (Int32)(((b - a) * percent) + a);
        }


        /// <summary>
        /// Blends every channel, alpha included, so percent 0 gives a and percent 1 gives b.
        /// </summary>
        private static Color ScaleColor(Color a, Color b, Double percent)
        {
            return Color.FromArgb(ScaleInt(a.A, b.A, percent),
                ScaleInt(a.R, b.R, percent),
                ScaleInt(a.G, b.G, percent),
                ScaleInt(a.B, b.B, percent));
        }

        /// <summary>
        /// Paints a two-band vertical gradient into a bitmap the size of r and returns it as a
        /// tiled TextureBrush that the caller disposes. The top band runs from top to a 25% blend
        /// and the lower band starts at a 50% blend, so the colour jumps at the middle. r needs a
        /// positive width and height for the Bitmap.
        /// </summary>
        public static Brush CreateGlassBrush(Rectangle r, Color top, Color bottom)
        {
            using (Bitmap bmp = new Bitmap(r.Width, r.Height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    Color middle = ScaleColor(top, bottom, 0.25);
                    Color middle2 = ScaleColor(top, bottom, 0.5);
                    Rectangle r2 = r;
                    r2.X = 0;
                    r2.Y = 0;
                    // Height of the top band is (Height+1)/2 + 1, e.g. 13 for a height of 23.
                    r2.Height = (r.Height + 1) / 2 + 1;
                    Rectangle r3 = r2;
                    // The lower band starts two rows above the end of the top band, is four rows
                    // taller, and is drawn one row lower. For height 23 it covers rows 12 to 28:
                    // it overlaps the top band by one row, and rows past the bitmap are clipped.
                    r3.Y = r2.Height - 2;
                    r3.Height = r2.Height + 4;

                    // Top Gradient
                    g.FillRectangle(new LinearGradientBrush(r2, top, middle, 90F), r2);

                    // Bottom Gradient
                    g.FillRectangle(new LinearGradientBrush(r3, middle2, bottom, 90F), r3.X, r3.Y + 1, r3.Width, r3.Height);

                    return new TextureBrush(bmp, WrapMode.Tile);
                }
            }
        }

        /// <summary>
        /// Overload that also fills r with WindowBackground before drawing.
        /// </summary>
        public static void DrawButtonEdge(Graphics g, Rectangle r, Boolean pressed, Boolean over, Boolean enabled, Boolean focused)
        {
            DrawButtonEdge(g, r, pressed, over, enabled, focused, true);
        }

        /// <summary>
        /// Draws a rounded button body with corner 3 below 20 pixels of height and 5 otherwise. The
        /// body gets a glass gradient picked by state and a ButtonShadow outline, plus a focus
        /// rectangle inset 2 pixels when focused. Disabled buttons get a flat ButtonFace fill with
        /// a ButtonHighlight outline and no focus cue.
        /// </summary>
        public static void DrawButtonEdge(Graphics g, Rectangle r, Boolean pressed, Boolean over, Boolean enabled, Boolean focused, Boolean background)
        {
            if (background)
            {
                g.FillRectangle(new SolidBrush(MtsControlResources.WindowBackground), r);
            }
            Int32 corner = r.Height < 20 ? 3 : 5;
            GraphicsPath path = Skins.MakeRoundedRect(r, corner);
            if (enabled)
            {
                // Pressed with the cursor over the button starts dark at the top, inverting the
                // idle gradient; pressed-but-outside and hover share the same light gradient.
                if (pressed && over)
                {
                    using (Brush brush = Skins.CreateGlassBrush(r, 
                        MtsControlResources.ControlDarkDark, 
                        MtsControlResources.ButtonFace))
                    {
                        g.FillPath(brush, path);
                        g.DrawPath(new Pen(MtsControlResources.ButtonShadow), path);
                    }
                }
                else if (pressed && !over)
                {
                    using (Brush brush = Skins.CreateGlassBrush(r, 
                        MtsControlResources.ButtonHighlight, 
                        MtsControlResources.ButtonFace))
                    {
                        g.FillPath(brush, path);
                        g.DrawPath(new Pen(MtsControlResources.ButtonShadow), path);
                    }
                }
                else if (!pressed && over)
                {
                    using (Brush brush = Skins.CreateGlassBrush(r,
                        MtsControlResources.ButtonHighlight,
                        MtsControlResources.ButtonFace))
                    {
                        g.FillPath(brush, path);
                        g.DrawPath(new Pen(MtsControlResources.ButtonShadow), path);
                    }
                }
                else
                {
                    // Idle state: ButtonFace at the top fading to ControlDarkDark.
                    using (Brush brush = Skins.CreateGlassBrush(r, 
                        MtsControlResources.ButtonFace, 
                        MtsControlResources.ControlDarkDark))
                    {
                        g.FillPath(brush, path);
                        g.DrawPath(new Pen(MtsControlResources.ButtonShadow), path);
                    }
                }

                if (focused)
                {
                    Rectangle r2 = r;
                    r2.Inflate(-2, -2);
                    ControlPaint.DrawFocusRectangle(g, r2);
                }

            }
            else
            {
                g.FillPath(new SolidBrush(MtsControlResources.ButtonFace), path);
                g.DrawPath(new Pen(MtsControlResources.ButtonHighlight), path);
            }
        }

        /// <summary>
        /// When enabled, draws a sunken one-pixel ring on all four sides and fills the inside, r
        /// shrunk by one pixel per side, with ButtonHighlight. When disabled, draws a ButtonFace
        /// fill with a ButtonHighlight outline.
        /// </summary>
        public static void DrawEditEdgeAndFill(Graphics g, Rectangle r, Boolean enabled)
        {
            if (enabled)
            {
                Skins.DrawEdge(g, r, Skins.DrawEdgeFlags.SunkenOuter |
                    Skins.DrawEdgeFlags.Left | Skins.DrawEdgeFlags.Right |
                    Skins.DrawEdgeFlags.Top | Skins.DrawEdgeFlags.Bottom
                    | Skins.DrawEdgeFlags.Fill, MtsControlResources.ButtonHighlight);
            }
            else
            {
                g.FillRectangle(new SolidBrush(MtsControlResources.ButtonFace), r);
                Rectangle r2 = r;
                // DrawRectangle covers Width+1 by Height+1 pixels, so shrinking by one keeps the
                // outline inside r.
                --r2.Width; --r2.Height;
                g.DrawRectangle(new Pen(MtsControlResources.ButtonHighlight), r2);
            }
        }

        /// <summary>
        /// Like DrawEditEdgeAndFill without the fill; disabled draws a ButtonHighlight outline with
        /// a ButtonFace outline nested one pixel inside it.
        /// </summary>
        public static void DrawEditEdge(Graphics g, Rectangle r, Boolean enabled)
        {
            if (enabled)
            {
                Skins.DrawEdge(g, r, Skins.DrawEdgeFlags.SunkenOuter |
                    Skins.DrawEdgeFlags.Left | Skins.DrawEdgeFlags.Right |
                    Skins.DrawEdgeFlags.Top | Skins.DrawEdgeFlags.Bottom);
            }
            else
            {
                Rectangle r2 = r;
                --r2.Width; --r2.Height;
                g.DrawRectangle(new Pen(MtsControlResources.ButtonHighlight), r2);
                Rectangle r3 = r2;
                r3.Inflate(-1, -1);
                g.DrawRectangle(new Pen(MtsControlResources.ButtonFace), r3);
            }
        }
    }
}
