/*
 * Paints a dark button face in three states from static methods; each state method fills the
 * rectangle with its background brush, then draws frame, image and text on top. Normal and
 * disabled share the dark vertical gradient and the beveled frame. Pressed uses a blend that is
 * darkest at the top, draws no frame, and shifts image and text one pixel down-right. Brushes are
 * created per call and disposed by the state methods, images are placed by CalculateImagePosition
 * inside a 4-pixel padding, and text goes through TextRenderer with flags from
 * MtsUtils.CreateTextFormatFlags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elnenor.Forms.Controls
{
    public class ObmenoButtonRenderer
    {
        #region Methods

        /// <summary>
        /// Vertical gradient from grey 44 to grey 34 over the rectangle. When the width is below
        /// 0.1 it returns a solid grey-44 brush instead of a gradient over an almost empty area.
        /// The caller disposes the brush.
        /// </summary>
        public static Brush CreateNormalBackgroundBrush(RectangleF clipRectangle)
        {
            if (Math.Abs(clipRectangle.Width - 0F) < 0.1)
            {
                return new SolidBrush(Color.FromArgb(255, 44, 44, 44));
            }
            return new System.Drawing.Drawing2D.LinearGradientBrush(clipRectangle, Color.FromArgb(255, 44, 44, 44), 
                Color.FromArgb(255, 34, 34, 34), 
                System.Drawing.Drawing2D.LinearGradientMode.Vertical);
        }

        public static Brush CreateDisabledBackgroundBrush(RectangleF clipRectangle)
        {
            return new System.Drawing.Drawing2D.LinearGradientBrush(clipRectangle, Color.FromArgb(255, 252, 252, 252), Color.FromArgb(255, 239, 239, 239), System.Drawing.Drawing2D.LinearGradientMode.Vertical);
        }

        /// <summary>
        /// The two Black colours given to the constructor are replaced by InterpolationColors: grey
        /// 20 at the top blends to 34 by 10% of the height, then stays 34. For a 30-pixel button
        /// the dark part spans the top 3 rows.
        /// </summary>
        public static Brush CreatePressedBackgroundBrush(RectangleF clipRectangle)
        {
            System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(clipRectangle, Color.Black, Color.Black, System.Drawing.Drawing2D.LinearGradientMode.Vertical);
            System.Drawing.Drawing2D.ColorBlend colorBlend = new System.Drawing.Drawing2D.ColorBlend(3);
            System.Drawing.Drawing2D.ColorBlend colorBlend1 = colorBlend;
            // Positions are 0, 0.1 and 1, with index 0 keeping its default of 0; a blend has to
            // start at 0 and end at 1.
            System.Single[] singleArray1 = new float[3];
            singleArray1[1] = 0.1F;
            singleArray1[2] = 1F;
            colorBlend1.Positions = singleArray1;
            System.Drawing.Drawing2D.ColorBlend colorBlend2 = colorBlend;
            Color[] colorArray1 = new Color[3];
            colorArray1[0] = Color.FromArgb(255, 20, 20, 20);
            colorArray1[1] = Color.FromArgb(255, 34, 34, 34);
            colorArray1[2] = Color.FromArgb(255, 34, 34, 34);
            colorBlend2.Colors = colorArray1;
            brush.InterpolationColors = colorBlend;
            return brush;
        }

        /// <summary>
        /// Background first, then frame, image and text on top; a null image or empty text is
        /// skipped.
        /// </summary>
        public static void DrawNormalState(Graphics graphics, Rectangle clipRectangle, string text, Font font, ContentAlignment contentAlignment, Image image, ContentAlignment imageAlign, bool useMnemonic, bool autoEllipsis, bool enabled)
        {
            using (Brush clipRectangle1 = CreateNormalBackgroundBrush(clipRectangle))
            {
                graphics.FillRectangle(clipRectangle1, clipRectangle);
            }
            DrawButtonFrame(graphics, clipRectangle);
            if (image != null)
            {
                DrawImage(graphics, clipRectangle, imageAlign, image, enabled);
            }
            if (!String.IsNullOrEmpty(text))
            {
                TextFormatFlags flag = Utils.MtsUtils.CreateTextFormatFlags(contentAlignment, useMnemonic, autoEllipsis);
                DrawText(graphics, clipRectangle, text, font, MtsControlResources.TextColor, flag, enabled);
            }
        }

        /// <summary>
        /// No frame is drawn, and content moves one pixel right and down compared with the normal
        /// state, so the button looks pushed in.
        /// </summary>
        public static void DrawPressedState(Graphics graphics, Rectangle clipRectangle, string text, Font font, ContentAlignment contentAlignment, Image image, ContentAlignment imageAlign, bool useMnemonic, bool autoEllipsis, bool enabled)
        {
            using (Brush clipRectangle1 = CreatePressedBackgroundBrush(clipRectangle))
            {
                graphics.FillRectangle(clipRectangle1, clipRectangle);
            }
            Rectangle rectangle1 = clipRectangle;
            rectangle1.Offset(1, 1);
            if (image != null)
            {
                DrawImage(graphics, rectangle1, imageAlign, image, enabled);
            }
            if (!String.IsNullOrEmpty(text))
            {
                TextFormatFlags flag = Utils.MtsUtils.CreateTextFormatFlags(contentAlignment, useMnemonic, autoEllipsis);
                DrawText(graphics, rectangle1, text, font, MtsControlResources.TextColor, flag, enabled);
            }
        }

        /// <summary>
        /// Reuses the normal background and frame and draws text in DisabledTextColor. Image and
        /// text are passed on without the null and empty checks of the other states, and DrawImage
        /// itself skips a null image.
        /// </summary>
        public static void DrawDisabledState(Graphics graphics, Rectangle clipRectangle, string text, Font font, ContentAlignment contentAlignment, Image image, ContentAlignment imageAlign, bool useMnemonic, bool autoEllipsis, bool enabled)
        {
            using (Brush clipRectangle1 = CreateNormalBackgroundBrush(clipRectangle))
            {
                graphics.FillRectangle(clipRectangle1, clipRectangle);
                DrawButtonFrame(graphics, clipRectangle);
                DrawImage(graphics, clipRectangle, imageAlign, image, enabled);
                TextFormatFlags flag = Utils.MtsUtils.CreateTextFormatFlags(contentAlignment, useMnemonic, autoEllipsis);
                DrawText(graphics, clipRectangle, text, font, MtsControlResources.DisabledTextColor, flag, enabled);
            }
        }

        /// <summary>
        /// Draws the image unscaled at its aligned spot inside the rectangle shrunk by 4 pixels per
        /// side. When not enabled, it paints a greyed copy from ControlPaint.DrawImageDisabled over
        /// it and returns.
        /// </summary>
        static void DrawImage(Graphics graphics, Rectangle clipRectangle, ContentAlignment imageAlign, Image image, Boolean isEnabled)
        {
            Rectangle rectangle1 = clipRectangle;
            rectangle1.Inflate(-4, -4);
            if (image != null)
            {
                Point point1 = CalculateImagePosition(imageAlign, image.Size, rectangle1);
                graphics.DrawImageUnscaled(image, point1);
                if (!isEnabled)
                {
                    ControlPaint.DrawImageDisabled(graphics, image, point1.X, point1.Y, Color.Transparent);
                    return;
                }
                graphics.DrawImageUnscaled(image, point1);
            }
        }

        /// <summary>
        /// Places an image of imageSize for each of the nine alignments, halving the leftover space
        /// for centred positions: a 16x16 image at MiddleCenter in (4,4,92,22) lands at (42,7). A
        /// larger image gives negative offsets, and any other value returns Point.Empty.
        /// </summary>
        static Point CalculateImagePosition(ContentAlignment imageAlign, Size imageSize, Rectangle clipRectangle)
        {
            switch (imageAlign)
            {
                case ContentAlignment.MiddleCenter:
                    return new Point(clipRectangle.Left + (((clipRectangle.Width - imageSize.Width) / 2)), clipRectangle.Top + (((clipRectangle.Height - imageSize.Height) / 2)));

                case ContentAlignment.MiddleLeft:
                    return new Point(clipRectangle.Left, clipRectangle.Top + (((clipRectangle.Height - imageSize.Height) / 2)));

                case ContentAlignment.MiddleRight:
                    return new Point(clipRectangle.Left + (clipRectangle.Width - imageSize.Width), clipRectangle.Top + (((clipRectangle.Height - imageSize.Height) / 2)));

                case ContentAlignment.TopLeft:
                    return new Point(clipRectangle.Left, clipRectangle.Top);

                case ContentAlignment.TopCenter:
                    return new Point(clipRectangle.Left + (((clipRectangle.Width - imageSize.Width) / 2)), clipRectangle.Top);

                case ContentAlignment.TopRight:
                    return new Point(clipRectangle.Left + (clipRectangle.Width - imageSize.Width), clipRectangle.Top);

                case ContentAlignment.BottomLeft:
                    return new Point(clipRectangle.Left, clipRectangle.Top + (clipRectangle.Height - imageSize.Height));

                case ContentAlignment.BottomCenter:
                    return new Point(clipRectangle.Left + (((clipRectangle.Width - imageSize.Width) / 2)), clipRectangle.Top + (clipRectangle.Height - imageSize.Height));

                case ContentAlignment.BottomRight:
                    return new Point(clipRectangle.Left + (clipRectangle.Width - imageSize.Width), clipRectangle.Top + (clipRectangle.Height - imageSize.Height));
            }
            return Point.Empty;
        }

        /// <summary>
        /// Draws the text in color; when not enabled, it paints ControlPaint's disabled look over
        /// it in DisabledTextColor.
        /// </summary>
        public static void DrawText(Graphics graphics, Rectangle clipRectangle, String text, Font font, Color color, TextFormatFlags flags, Boolean enabled)
        {
            TextRenderer.DrawText(graphics, text, font, clipRectangle, color, flags);
            if (!enabled)
            {
                ControlPaint.DrawStringDisabled(graphics, text, font, MtsControlResources.DisabledTextColor, clipRectangle, flags);
            }
        }

        /// <summary>
        /// Uses 0 for the left and top edges but the rectangle's Right and Bottom, so the frame
        /// lines up only when the rectangle starts at (0,0). Row 0, the sides and the bottom are
        /// grey 20, rows 1 and 2 are lighter, and corner pixels are skipped.
        /// </summary>
        static void DrawButtonFrame(Graphics graphics, Rectangle clipRectangle)
        {
            using (Pen pen = new Pen(Color.FromArgb(255, 20, 20, 20)))
            {
                using (Pen pen1 = new Pen(Color.FromArgb(255, 58, 58, 58)))
                {
                    using (Pen pen2 = new Pen(Color.FromArgb(255, 49, 49, 49)))
                    {
                        graphics.DrawLine(pen, 1, 0, clipRectangle.Right - 2, 0);
                        graphics.DrawLine(pen1, 2, 1, clipRectangle.Right - 3, 1);
                        graphics.DrawLine(pen2, 0, 2, clipRectangle.Right, 2);
                        graphics.DrawLine(pen, clipRectangle.Right - 1, 1, clipRectangle.Right - 1, clipRectangle.Bottom - 2);
                        graphics.DrawLine(pen, 0, 1, 0, clipRectangle.Bottom - 2);
                        graphics.DrawLine(pen, 1, clipRectangle.Bottom - 1, clipRectangle.Right - 1, clipRectangle.Bottom - 1);
                    }
                }
            }
        }
        #endregion
    }
}
