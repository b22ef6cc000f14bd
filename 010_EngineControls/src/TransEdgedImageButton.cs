/*
 * A button-like control drawn from images: a left cap that follows press state, a tile repeated
 * across the middle, a right cap, and the text on top. A left mouse press shows LeftDown and a
 * left release shows LeftNormal again. The class never sets the Checked state. Nothing is drawn
 * unless LeftNormal, TextBacked and RightEdge are all set. The image setters don't call
 * Invalidate, so new images appear on the next repaint.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Engine.Controls
{
    /// <summary>
    /// control which draw via 3 images
    /// </summary>
    public class TransEdgedImageButton:Control
    {
        /// <summary>
        /// Chooses which left image OnPaint draws.
        /// </summary>
        private enum ButtonState
        {
            Normal = 0,
            Down = 1,
            Checked = 2,
        }

        /// <summary>
        /// m_TextBack is exposed as TextBacked.
        /// </summary>
        Image m_LeftNormal, m_LeftDown, m_LeftChecked, m_TextBack, m_RightEdge;
        ButtonState m_State;
        IContainer components;

        public Image LeftNormal
        {
            get
            {
                return this.m_LeftNormal;
            }
            set
            {
                m_LeftNormal = value;
            }
        }

        public Image LeftDown
        {
            get
            {
                return this.m_LeftDown;
            }
            set
            {
                m_LeftDown = value;
            }
        }

        public Image LeftChecked
        {
            get
            {
                return this.m_LeftChecked;
            }
            set
            {
                m_LeftChecked = value;
            }
        }

        public Image TextBacked
        {
            get
            {
                return this.m_TextBack;
            }
            set
            {
                m_TextBack = value;
            }
        }

        public Image RightEdge
        {
            get
            {
                return this.m_RightEdge;
            }
            set
            {
                m_RightEdge = value;
            }
        }

        public TransEdgedImageButton()
        {
            // SupportsTransparentBackColor must be on before BackColor is set to Transparent
            // below, or that assignment throws ArgumentException.
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor |
            ControlStyles.AllPaintingInWmPaint, true);

            m_State = ButtonState.Normal;
            InitializeComponent();
            this.BackColor = Color.Transparent;
            Size = new Size(100, 23);
            TextChanged += new EventHandler(TransEdgedImageButton_TextChanged);

        }

        void TransEdgedImageButton_TextChanged(object sender, EventArgs e)
        {
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button changes state; every press still reaches the base handler.
            if (e.Button == MouseButtons.Left)
            {
                m_State = ButtonState.Down;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                m_State = ButtonState.Normal;
                Invalidate();
            }
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Raises Paint for subscribers before the images are drawn over.
            base.OnPaint(pe);
            if ((m_LeftNormal != null) && (m_RightEdge != null) && (m_TextBack != null))
            {
                // The clip runs from x=10 to the right cap's left edge, so tiles can't cover the
                // right cap. E.g. Width 100 with an 8-pixel cap: the clip spans x 10 to 92.
                pe.Graphics.SetClip(new Rectangle(10, 0, Width - 10 - m_RightEdge.Width, Height));
                int i = 10;

                // Tiles start at x=10 and repeat while i < Width-7, and the clip trims the last
                // one. With a 20-pixel tile and Width 100, tiles go at 10, 30, 50, 70 and 90.
                while (i < Width - 7)
                {
                    pe.Graphics.DrawImage(m_TextBack, i, 0, m_TextBack.Width, m_TextBack.Height);
                    i = i + m_TextBack.Width;
                }

                // Resets the clip to the repaint area so the caps and text can draw outside the
                // tile band.
                pe.Graphics.SetClip(pe.ClipRectangle);

                if (m_State == ButtonState.Normal)
                {
                    // LeftNormal is non-null here because of the outer check. LeftDown and
                    // LeftChecked may be null, and then no left cap is drawn.
                    if (m_LeftNormal != null)
                        pe.Graphics.DrawImage(m_LeftNormal, 0, 0, m_LeftNormal.Width, m_LeftNormal.Height);
                }
                else if (m_State == ButtonState.Down)
                {
                    if (m_LeftDown != null)
                        pe.Graphics.DrawImage(m_LeftDown, 0, 0, m_LeftDown.Width, m_LeftDown.Height);
                }
                else if (m_State == ButtonState.Checked)
                {
                    if (m_LeftChecked != null)
                        pe.Graphics.DrawImage(m_LeftChecked, 0, 0, m_LeftChecked.Width, m_LeftChecked.Height);
                }

                // The right cap is pinned to the right edge at its own size.
                pe.Graphics.DrawImage(m_RightEdge, Width - m_RightEdge.Width, 0, m_RightEdge.Width, m_RightEdge.Height);

                if (!String.IsNullOrEmpty(Text))
                {
                    // Enabled text starts 5 pixels past the left cap, at y=2.
                    if (Enabled)
                        pe.Graphics.DrawString(this.Text, this.Font, Brushes.WhiteSmoke, (float)m_LeftNormal.Width + 5, 2);
                    else
                    {
                        // Disabled text is laid out from the left cap's right edge, in a width
                        // narrowed by the right cap plus 10 pixels.
                        ControlPaint.DrawStringDisabled(pe.Graphics, Text, Font, Color.Gray,
                            new Rectangle(m_LeftNormal.Width, 0, Width - m_LeftNormal.Width - m_RightEdge.Width - 10, Height), TextFormatFlags.Default);

                    }
                }


            }
        }

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent creates components in the constructor, so it is disposed along
            // with the control.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
