/*
 * Button that paints itself as a flat BackColor fill with a centred image. It reads hover and
 * pressed state from the live cursor position and mouse buttons at paint time, not from tracked
 * events. Hovering adds a one-pixel bevel border, pressing drops the border and moves the image
 * one pixel down-right, and disabled draws the image faded.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace Elnenor.Forms.Controls
{
    public class ObmenoFlatButton : Button
    {
        public ObmenoFlatButton()
        {
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            // MousePosition is in screen coordinates; converting it to client coordinates lets it
            // be tested against DisplayRectangle.
            Point p = PointToClient(MousePosition);
            Rectangle r = this.DisplayRectangle;
            SolidBrush brush = new SolidBrush(BackColor);
            if (!this.Enabled)
            {
                g.FillRectangle(brush, r);
                brush.Dispose();
                drawButtonImage(g, false);
                return;
            }
            Boolean isHovering = DisplayRectangle.Contains(p);
            // Counts as pressed only when the cursor is inside and the left button is held at this
            // moment, since MouseButtons reports the current state.
            if (isHovering == true && MouseButtons == MouseButtons.Left)
            {
                g.FillRectangle(brush, r);
                drawButtonImage(g, true);
            }
            else
            {
                g.FillRectangle(brush, r);
                drawButtonImage(g, false);

                if (isHovering == true)
                {
                    // Light lines on the left and top, dark lines on the bottom and right, drawn
                    // on the last pixel row and column.
                    g.DrawLine(SystemPens.ControlLight, r.X, r.Y, 
                        r.X, r.Bottom);
                    g.DrawLine(SystemPens.ControlDark, r.X, r.Bottom - 1, 
                        r.Right - 1, r.Bottom - 1);
                    g.DrawLine(SystemPens.ControlDark, r.Right - 1, r.Bottom - 1,
                        r.Right - 1, r.Y);
                    g.DrawLine(SystemPens.ControlLight,
                        r.X + 1, r.Y, r.Right, r.Y);
                }
            }

            brush.Dispose();
        }

        private void drawButtonImage(Graphics g, Boolean isPressed)
        {
            if (Image != null)
            {
                // Centres the image in the control: a width of 40 and a 16-pixel image give x =
                // 12.
                Int32 x = (Width - Image.Width) / 2;
                Int32 y = (Height - Image.Height) / 2;
                if (isPressed == true)
                {
                    x++; y++;
                }
                Rectangle r = new Rectangle(x, y, Image.Width, Image.Height);

                if (this.Enabled)
                {
                    g.DrawImage(this.Image, r);
                }
                else
                {
                    ImageAttributes attr = new ImageAttributes();

                    // Keeps the colour channels and scales alpha to 20%, so an opaque pixel drops
                    // from 255 to 51.
                    ColorMatrix matrix = new ColorMatrix(
                        new float[][] 
                        {
                            new float[] {1, 0, 0, 0, 0}, 
                            new float[] {0, 1, 0, 0, 0}, 
                            new float[] {0, 0, 1, 0, 0}, 
                            new float[] {0, 0, 0, .2F, 0}, 
                            new float[] {0, 0, 0, 0, 0}});

                    attr.SetColorMatrix(matrix);
                    g.DrawImage(this.Image, r, 0, 0, 
                        Image.Width, Image.Height, 
                        GraphicsUnit.Pixel, attr);
                    attr.Dispose();
                }
            }

        }

    }
}
