/*
 * Paints the timeline control's parts in the order OnPaint calls them: the sunken border, the left
 * bar, the header with hour ticks, rotated hour labels and day cells, and then the item band with
 * its parts. It reads layout only from the control, including positions, offset, widths and
 * months, and draws most elements in the control's scrolled timeline coordinates. Part colours
 * come from hashing each part's text, and the selected part, together with periodic parts sharing
 * its related object, gets a border.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;

namespace Engine.Controls.Timeline
{
    internal class TimeLineDrawer
    {
        #region Variables
        private ObmenoTimeLineControl m_TimeLineControl;
        /// <summary>
        /// The font, brush and pen are shared across draw calls and their colours are reassigned
        /// before each use, so every caller must set Color before drawing.
        /// </summary>
        private Font m_HeaderFont = new Font("Tahoma", 8, FontStyle.Bold);
        private SolidBrush m_SolidBrush = new SolidBrush(Color.FromArgb(200, 180, 102));
        private Pen m_Pen = new Pen(Color.White, 1f);
        private StringFormat m_TextFormat;

        TimeLineSkin m_Skin;
        #endregion Variables

        #region Properties
        public ObmenoTimeLineControl TimeLineControl
        {
            get { return m_TimeLineControl; }
        }
        #endregion Properties

        public TimeLineDrawer(ObmenoTimeLineControl owner)
        {
            m_TimeLineControl = owner;
            m_TextFormat = new StringFormat(StringFormatFlags.NoWrap);
            m_TextFormat.Alignment = StringAlignment.Center;
            m_TextFormat.LineAlignment = StringAlignment.Near;

            m_Skin = TimeLineSkin.GetDefaultSkin();
        }

        public void DrawBorder(Graphics g)
        {
            g.DrawLine(SystemPens.ControlDark, 0, 0, m_TimeLineControl.Width - 1, 0);
            g.DrawLine(SystemPens.ControlDark, 0, 0, 0, m_TimeLineControl.Height - 1);
            g.DrawLine(SystemPens.ControlLightLight, m_TimeLineControl.Width - 1, 0, m_TimeLineControl.Width - 1, m_TimeLineControl.Height - 1);
            g.DrawLine(SystemPens.ControlLightLight, 0, m_TimeLineControl.Height - 1, m_TimeLineControl.Width - 1, m_TimeLineControl.Height - 1);
            g.DrawRectangle(SystemPens.ControlLight, 1, 1, m_TimeLineControl.Width - 3, m_TimeLineControl.Height - 3);
        }

        /// <summary>
        /// The gradient is laid out over three times the bar width, but only the first bar width is
        /// filled, so the bar shows the lighter part of the gradient.
        /// </summary>
        public void DrawLeftBar(Graphics g)
        {
            Rectangle rect = new Rectangle(1, 2, m_TimeLineControl.LeftBarWidth * 3, m_TimeLineControl.Height - 4);
            LinearGradientBrush brush = getHBrush(m_Skin.HeaderBackLigth, m_Skin.HeaderBackDark, rect);

            rect.Width = m_TimeLineControl.LeftBarWidth;
            g.FillRectangle(brush, rect);
            brush.Dispose();
            // border
            g.DrawLine(SystemPens.ControlLightLight, rect.Left, rect.Top, rect.Right, rect.Top);
            g.DrawLine(SystemPens.ControlDark, rect.Left, rect.Bottom - 1, rect.Right, rect.Bottom - 1);
            g.DrawLine(SystemPens.ControlDark, rect.Right, rect.Top, rect.Right, rect.Bottom - 1);
            g.DrawLine(SystemPens.ControlLightLight, rect.Left, rect.Top, rect.Left, rect.Bottom - 1);

            // These lines line up with the bottom edge of the header band drawn at y 2 with height
            // 40.
            g.DrawLine(SystemPens.ControlDark, rect.Left, 41, rect.Right, 41);
            g.DrawLine(SystemPens.ControlLightLight, rect.Left, 42, rect.Right, 42);
        }

        /// <summary>
        /// Fills only the visible stretch, from offset plus 2 across the visible width, and then
        /// draws every day, relying on the control's clip to drop the off-screen ones. The gradient
        /// spans 70 pixels but only the top 38 are filled.
        /// </summary>
        public void DrawHeaderBands(Graphics g)
        {
            // prepare total area
            int control_offset = m_TimeLineControl.TimeLineOffset;
            int control_width = m_TimeLineControl.Width - m_TimeLineControl.LeftBarWidth;

            Rectangle rect = new Rectangle(control_offset + 2, 3, control_width - 4, 70);
            LinearGradientBrush brush = getVBrush(m_Skin.HeaderBackLigth, m_Skin.HeaderBackDark, rect);

            g.FillRectangle(brush, new Rectangle(control_offset + 2, 3, control_width - 4, 38));
            brush.Dispose();

            // draw month area boundary
            this.drawHeaderBandLines(control_offset + 2, control_offset + control_width - 3, 2, 40, g);

            for (int i = 0; i < m_TimeLineControl.Months.Count; i++)
            {
                ObmenoMonthPart month = m_TimeLineControl.Months[i];

                for (int j = 0; j < month.Days.Count; j++)
                {
                    ObmenoDayPart day = month.Days[j];

                    // draw hour lines
                    float thirtyMinLength = (float)((day.Width) / 24f);
                    m_Pen.Color = m_Skin.HeaderBackDark;
                    for (int k = 1; k < 24; k++)
                    {
                        int posX = (int)(day.StartPos + (thirtyMinLength * k));
                        g.DrawLine(m_Pen, posX, k % 3 == 0 ? 27 : 35, posX, 40);
                    }

                    // write hours
                    GraphicsContainer gContainer = g.BeginContainer();
                    g.RotateTransform(-45);

                    for (int k = 3; k < 24; k += 6)
                    {
                        // x,y hd ama rotate aci -45 oldugu icin y ayni degerde olacak. Onun icin x in yi bolduk
                        // 45 derecenin kosinusu

                        int newX = (int)((day.StartPos + (thirtyMinLength * (k - 1))));
                        // With the axes rotated by -45 degrees, the point (X/√2, X/√2 + 20) maps
                        // back to about (X + 14.1, 14.1), so every label sits at the same height,
                        // just right of x = X. X is the position of hour k - 1, and labels are
                        // drawn for hours 3, 9, 15 and 21.
                        newX = (int)(newX / (Math.Sqrt(2)));
                        g.DrawString(k.ToString("00") + ":00", m_HeaderFont,
                            Brushes.DarkGray, newX, newX + 20, m_TextFormat);
                    }
                    g.EndContainer(gContainer);
                    // draw day region
                    drawHeaderPart(day.StartPos, day.Width, 2, 42, day.Text, g);
                }
            }
        }

        private void drawHeaderBandLines(int leftX, int rightX, int startY, int height, Graphics g)
        {
            int x1 = leftX;
            int x2 = rightX;
            int y1 = startY;
            int y2 = startY + height;

            g.DrawLine(SystemPens.ControlLight, x1, y1 - 1, x2, y1 - 1);
            g.DrawLine(SystemPens.ControlLightLight, x1, y1, x2, y1);
            g.DrawLine(SystemPens.ControlDark, x1, y2 - 1, x2, y2 - 1);
        }

        /// <summary>
        /// Draws a light line near the left edge and a dark line just past the right edge of the
        /// cell, then draws the text centred at the top without wrapping.
        /// </summary>
        private void drawHeaderPart(int leftX, int width, int startY, int height, string text, Graphics g)
        {
            // draw only borders left and right
            // do not write borders to right area
            g.DrawLine(SystemPens.ControlLightLight, leftX + 2, startY + 1, leftX + 2, startY + height - 3);
            g.DrawLine(SystemPens.ControlDark, leftX + width + 1, startY, leftX + width + 1, startY + height - 3);

            if (String.IsNullOrEmpty(text) == false)
            {
                RectangleF rect = new RectangleF(leftX + 1, startY, width - 2, height);
                m_SolidBrush.Color = m_Skin.HeaderText;
                g.DrawString(text, m_HeaderFont, m_SolidBrush, rect, m_TextFormat);
            }
        }

        /// <summary>
        /// Fills the band background across the visible range passed in, which is the scroll offset
        /// to the offset plus the visible width, and draws top and bottom lines. Only the parts
        /// overlapping that range are drawn. The gradient rectangle is taller than the band, so
        /// only its upper portion shows.
        /// </summary>
        public void DrawInnerBand(ObmenoTimeLineBand band, int startX, int endX, Graphics g)
        {
            Rectangle rect = new Rectangle(startX + 2, band.StartY, endX - startX - 4, 180);
            LinearGradientBrush brush = getVBrush(m_Skin.BandBackLight, m_Skin.BandBackDark, rect);
            g.FillRectangle(brush, 2 + m_TimeLineControl.TimeLineOffset, band.StartY, endX - startX - 4, band.Height);
            brush.Dispose();

            m_Pen.Color = m_Skin.BandTopLine;
            g.DrawLine(m_Pen, startX + 2, band.StartY, endX - 3, band.StartY);
            m_Pen.Color = m_Skin.BandBottomLine;
            g.DrawLine(m_Pen, startX + 2, band.StartY + band.Height, endX - 3, band.StartY + band.Height);

            // draw parts
            List<ObmenoIntervalPart> parts = band.GetPartsBetween(startX, endX);
            rect.Height = 90;
            for(int i=0; i<parts.Count; i++)
            {
                // Each part shades vertically from a common light colour to a colour derived from
                // its text, so parts with the same text share a colour.
                brush = getVBrush(m_Skin.BandItemBackLight, TimeLineDrawer.GetColorFromText(parts[i].Text), rect);
                drawIntervalPart(parts[i], g, brush);
                brush.Dispose();
            }
        }
        private void drawIntervalPart(ObmenoIntervalPart part, Graphics g, Brush brush)
        {
            // A part with zero or negative width is still drawn one pixel wide.
            int width = (part.Width > 0) ? part.Width : 1;
            Rectangle rect = new Rectangle(part.StartPos, part.Band.StartY + 1, width, part.Band.Height - 1);
            // fill background
            g.FillRectangle(brush, rect);
            // write text
            if (String.IsNullOrEmpty(part.Text) == false)
            {
                RectangleF text_rect = new RectangleF(part.StartPos + 2, part.Band.StartY + 2, width - 2, 15);
                m_SolidBrush.Color = m_Skin.BandItemText;
                g.DrawString(part.Text, m_HeaderFont, m_SolidBrush, text_rect, m_TextFormat);
            }

            // search selected and focus on if found
            if (m_TimeLineControl.SelectedPart != null)
            {
                // A periodic part is outlined when its related object matches the selected part's,
                // so a whole periodic group is shown as selected together. Parts one pixel wide
                // get no outline.
                if (part == m_TimeLineControl.SelectedPart ||
                    (part.IsPeriodic && part.RelatedObject == m_TimeLineControl.SelectedPart.RelatedObject))
                {
                    if (rect.Width > 1)
                    {
                        // DrawRectangle strokes a rectangle one pixel larger than its size, so the
                        // height is reduced to keep the bottom edge inside the band, and the
                        // outline starts one pixel to the left.
                        rect.X -= 1;
                        rect.Height -= 1;
                        m_Pen.Color = m_Skin.BandItemSelectionBorder;
                        g.DrawRectangle(m_Pen, rect);
                    }
                }
            }
        }



        private LinearGradientBrush getHBrush(Color colLight, Color colDark, Rectangle rect)
        {
            return new LinearGradientBrush(rect, colLight, colDark, LinearGradientMode.Horizontal);
        }

        private LinearGradientBrush getVBrush(Color colLight, Color colDark, Rectangle rect)
        {
            return new LinearGradientBrush(rect, colLight, colDark, LinearGradientMode.Vertical);
        }

        /// <summary>
        /// Creates a fixed color for any string. Bright colors are darkened.
        /// </summary>
        public static Color GetColorFromText(string text)
        {
            // Null or empty text always gives gray.
            if (String.IsNullOrEmpty(text))
            {
                return Color.Gray;
            }

            using (var md5 = MD5.Create())
            {
                // The MD5 hash of the UTF-8 text supplies its first three bytes as red, green and
                // blue, so equal text always gives an equal colour.
                byte[] bytes = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text));
                int r = (int)bytes[0], g = (int)bytes[1], b = (int)bytes[2];

                int avg = (r + g + b) / 3;
                // Bright results are scaled to 60 percent: (240, 220, 210) averages 223 and
                // becomes (144, 132, 126).
                if (avg > 200)
                {
                    r = (int)(r * 0.6);
                    g = (int)(g * 0.6);
                    b = (int)(b * 0.6);
                }

                return Color.FromArgb(r, g, b);
            }
        }
    }
}
