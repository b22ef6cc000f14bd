/*
 * Paints a check box as a state image followed by its text. The constructor sets the control's
 * colours from MtsControlResources. On the first paint, the base class's CreateResources loads the
 * checked and unchecked images from project resources. Each paint then clears the display area,
 * draws the image that matches the state at the left edge and renders the text beside it. A static
 * helper draws only the box image into an area the caller supplies.
 */
using System.Drawing;
using System.Windows.Forms;
using Elnenor.Forms.Utils;
using Elnenor.Forms.Properties;

namespace Elnenor.Forms.Controls
{
    internal class MtsCheckBoxNormalRenderer : MtsCheckBoxRenderer
    {
        #region Members - Internal

        internal Image CheckedImage { get; set; }
        internal Image UncheckedImage { get; set; }
        #endregion
        #region Methods - Public
        public MtsCheckBoxNormalRenderer(ButtonBase control) : base(control)
        {
            m_control = control;
            m_control.BackColor = MtsControlResources.ControlBackColor;
            m_control.ForeColor = MtsControlResources.TextColor;
        }
        #endregion

        #region Members - Public - Override

        public override void CreateResources()
        {
            CheckedImage = Resources.CheckBox_Checked;
            UncheckedImage = Resources.CheckBox_Unchecked;
        }

        public override void DisposeResources()
        {
        }

        public override void Paint(Graphics graphics, bool isChecked)
        {
            base.Paint(graphics, isChecked);

            graphics.FillRectangle(MtsControlResources.ControlBackBrush, m_control.DisplayRectangle);

            // Integer arithmetic: for a display area 25 pixels high, 25/2 - 20/2 = 12 - 10 = 2, so
            // the image starts two pixels down.
            int yLoc = (m_control.DisplayRectangle.Height / 2) - (20 / 2);

            if (isChecked)
            {
                graphics.DrawImageUnscaled(CheckedImage, 0, yLoc);
            }
            else
            {
                graphics.DrawImageUnscaled(UncheckedImage, 0, yLoc);
            }

            Rectangle textRect = m_control.DisplayRectangle;
            // Moves the text rectangle 20 pixels right and keeps its width, so the text starts to
            // the right of the image's left edge.
            textRect.Offset(20, 0);

            TextFormatFlags textFlags = MtsUtils.CreateTextFormatFlags(m_control.TextAlign, m_control.UseMnemonic, m_control.AutoEllipsis);
            TextRenderer.DrawText(graphics, m_control.Text, m_control.Font, textRect, m_control.ForeColor, textFlags);
        }

        #endregion

        #region Methods - Public - Static

        /// <summary>
        /// Does not use any renderer instance, because the caller supplies both images. The image
        /// is drawn at the area's top-left corner without centering.
        /// </summary>
        public static void DrawCheckBoxBox(Graphics graphics, bool isChecked, Rectangle area, Image imgChecked, Image imgUnchecked)
        {
            graphics.FillRectangle(MtsControlResources.ControlBackBrush, area);

            int yLoc = area.Y;

            if (isChecked)
            {
                graphics.DrawImageUnscaled(imgChecked, area.X, yLoc);
            }
            else
            {
                graphics.DrawImageUnscaled(imgUnchecked, area.X, yLoc);
            }
        }
        #endregion
    }
}
