/*
 * An owner-drawn dark button that paints a gradient background, borders, an optional image,
 * centred text and an optional drop-down arrow. Hover and pressed states are kept in fields set by
 * the mouse overrides, and each change triggers a repaint. The image can be set directly or picked
 * from ImageList by ImageIndex. The arrow triangle is computed on resize and when the arrow is
 * turned on.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Elnenor.Forms.Utils;

namespace Engine.Controls
{
    public class MtsSimpleButton : Control
    {
        #region -= declare =-

        private bool m_ButtonPressed;

        /// <summary>
        /// These are the three corners of the drop-down triangle, filled by calculateArrowPoints.
        /// </summary>
        private Point[] m_ArrowPoints = new Point[3];

        private List<Image> m_ImageList;
        private Image m_Image;

        private bool m_IsMouseOver;

        private int m_ImageIndex;
        private bool m_ShowDropDownIcon;

        #endregion

        #region -= properties =-

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image Image
        {
            get { return m_Image; }
            set
            {
                m_Image = value;
                this.Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Image> ImageList
        {
            get { return m_ImageList; }
            set
            {
                m_ImageList = value;
                // The image is replaced only when the index lies within the list. With two images
                // and index 3, the previous Image stays.
                if ((m_ImageList != null) && (m_ImageList.Count > m_ImageIndex))
                {
                    this.Image = m_ImageList[m_ImageIndex];
                    this.Invalidate();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int ImageIndex
        {
            get { return m_ImageIndex; }
            set
            {
                m_ImageIndex = value;
                if ((m_ImageList != null) && (m_ImageList.Count > m_ImageIndex))
                {
                    this.Image = m_ImageList[m_ImageIndex];
                    this.Invalidate();
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ShowDropDownIcon
        {
            get { return m_ShowDropDownIcon; }
            set
            {
                m_ShowDropDownIcon = value;
                // Points are computed only when the arrow is switched on. While it stays on,
                // OnResize keeps them current.
                if (value)
                {
                    calculateArrowPoints();

                    Invalidate();
                }
            }
        }
        #endregion

        #region -= constructor =-

        public MtsSimpleButton()
        {
            // Set styles for the control; the control paints itself completely.
            SetStyle(ControlStyles.UserPaint |
              ControlStyles.Opaque |
              ControlStyles.ResizeRedraw |
              ControlStyles.AllPaintingInWmPaint
              , true);
            this.Size = new Size(150, 36);
            this.Tag = "XC";
        }
        #endregion

        #region -= mouse functions =-

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);

            // The check avoids a repaint when the state does not change.
            if (!m_IsMouseOver)
            {
                m_IsMouseOver = true;
                this.Invalidate();             
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            if (m_IsMouseOver)
            {
                m_IsMouseOver = false;
                this.Invalidate();             
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only a left press on an enabled button inside the client area shows the pressed
            // look. The base method is not called, so MouseDown subscribers are not notified.
            if (!this.Enabled || e.Button != MouseButtons.Left)
                return;

            if (this.ClientRectangle.Contains(e.Location))
            {
                m_ButtonPressed = true;
                this.Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (m_ButtonPressed)
            {
                m_ButtonPressed = false;
                this.Invalidate();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // The pressed state is cleared before base.OnClick raises Click, so handlers see the
            // button already released.
            if (m_ButtonPressed)
            {
                m_ButtonPressed = false;
                this.Invalidate();
            }

            base.OnClick(e);
        }
        #endregion

        #region -= resize functions =-
        protected override void OnResize(EventArgs e)
        {
            if (m_ShowDropDownIcon)
                calculateArrowPoints();

            base.OnResize(e);
        }

        private void calculateArrowPoints()
        {
            // This builds a downward triangle 10 pixels wide and 5 tall whose right corner sits 4
            // pixels from the edge. For 150x36, arrowY = 31 / 2 = 15 and arrowX = 136, giving
            // (136,15), (146,15) and (141,20).
            int arrowY = (Height - 5) / 2;
            int arrowX = Width - 14;

            m_ArrowPoints[0].X = arrowX;
            m_ArrowPoints[0].Y = arrowY;

            m_ArrowPoints[1].X = arrowX + 10;
            m_ArrowPoints[1].Y = arrowY;

            m_ArrowPoints[2].X = arrowX + 5;
            m_ArrowPoints[2].Y = arrowY + 5;
        }
        #endregion

        #region -= appearence =-

        protected override void OnPaint(PaintEventArgs e)
        {
            // Hovering over an enabled button uses a lighter gradient, from 80 to 60 gray.
            // Otherwise the gradient runs from 61 to 46.
            if ((Enabled) && (m_IsMouseOver))
            {
                using (LinearGradientBrush backgroundBrush = new LinearGradientBrush(ClientRectangle, Color.FromArgb(80, 80, 80), Color.FromArgb(60, 60, 60), LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(backgroundBrush, ClientRectangle);
                }
            }
            else
            {
                using (LinearGradientBrush backgroundBrush = new LinearGradientBrush(ClientRectangle, Color.FromArgb(61, 61, 61), Color.FromArgb(46, 46, 46), LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(backgroundBrush, ClientRectangle);
                }
            }

            // A dark outer frame is drawn first, then a lighter line along the top inner edge
            // gives a raised highlight.
            Pen borderPen = new Pen(Color.FromArgb(20, 20, 20));
            e.Graphics.DrawRectangle(borderPen, 0, 0, Width - 1, Height - 1);
            borderPen.Color = Color.FromArgb(115, 115, 115);
            e.Graphics.DrawLine(borderPen, 1, 1, Width - 2, 1);
            borderPen.Dispose();

            // If the butten is pressed, create a sunken border
            if (m_ButtonPressed)
                MtsUtils.DrawSunkenBorder(e.Graphics, new Rectangle(1, 1, Width - 2, Height - 2), BorderStyle.Fixed3D);

            // Make inner borders
            Rectangle innerRectangle = new Rectangle(1, 1, Width - 2, Height - 2);

            // Draw image if specified
            if (Image != null)
            {
                // The image is drawn 11 pixels from the left and centred vertically, then moved 1
                // pixel down.
                if (Enabled)
                    e.Graphics.DrawImage(Image, 11, (Height - Image.Height) / 2 + 1, Image.Width, Image.Height);
                else
                {
                    ImageAttributes ia = new ImageAttributes();

                    // The matrix scales red, green and blue to 40% and leaves alpha unchanged,
                    // which dims the image while the button is disabled.
                    ColorMatrix cm = new ColorMatrix(new float[][]  {
                                                        new float[]{0.4f, 0,    0,     0, 0},
			                                            new float[]{0,    0.4f, 0,     0, 0},
                                                        new float[]{0,    0,    0.4f,  0, 0},
			                                            new float[]{0,    0,    0,     1, 0},
                                                        new float[]{0,    0,    0,     0, 0}});

                    ia.SetColorMatrix(cm);

                    e.Graphics.DrawImage(Image, new Rectangle(11, (Height - Image.Height) / 2 + 1, Image.Width, Image.Height), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, ia);
                    ia.Dispose();
                }

                // The text area starts after the image. For width 150 and a 16-pixel image, the
                // area of x 1, width 148 becomes x 27, width 121.
                innerRectangle.X = 11 + Image.Width;
                innerRectangle.Width -= Image.Width + 11;
            }

            // This reserves room for the arrow. In the example above, 121 becomes 107.
            if (m_ShowDropDownIcon)
                innerRectangle.Width -= 14;

            // Draw text
            if (!string.IsNullOrEmpty(Text))
            {
                // Find out x value for centering the text
                int x = (int)e.Graphics.MeasureString(Text, Font).Width;
                // The text is centred in the remaining area horizontally and in the full height
                // vertically. Text wider than the area gets a negative offset and starts left of
                // it.
                if (Enabled)
                    e.Graphics.DrawString(Text, Font, SystemBrushes.ControlText, innerRectangle.X + ((innerRectangle.Width - x) / 2), (Height - Font.Height) / 2);
                else
                {
                    SolidBrush sb = new SolidBrush(Color.FromArgb(25, 25, 25));
                    e.Graphics.DrawString(Text, Font, sb, innerRectangle.X + ((innerRectangle.Width - x) / 2), (Height - Font.Height) / 2);
                    sb.Dispose();
                }
            }

            // Draw drop down icon
            if (m_ShowDropDownIcon)
                e.Graphics.FillPolygon(SystemBrushes.ControlText, m_ArrowPoints);
        }
        #endregion
    }
}
