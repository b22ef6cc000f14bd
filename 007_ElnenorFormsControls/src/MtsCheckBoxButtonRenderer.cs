/*
 * Paints a check box as a push button. The base class's one-time resource hooks are empty here.
 * Each paint clears the display area with the system control brush. It then passes the control's
 * text, font, alignments, image, mnemonic and ellipsis settings and enabled state to
 * ObmenoButtonRenderer. That call uses the pressed drawing when the box is checked and the normal
 * drawing otherwise.
 */
using System.Drawing;
using System.Windows.Forms;
using Elnenor.Forms.Utils;
using Elnenor.Forms.Properties;

namespace Elnenor.Forms.Controls
{
    internal class MtsCheckBoxButtonRenderer : MtsCheckBoxRenderer
    {
        #region Methods - Public

        public MtsCheckBoxButtonRenderer(ButtonBase control) : base(control)
        {
            m_control = control;
        }
        #endregion

        #region Members - Public - Override

        public override void CreateResources()
        {
        }

        public override void DisposeResources()
        {
        }

        public override void Paint(Graphics graphics, bool isChecked)
        {
            // Triggers the base class's one-time CreateResources call, which does nothing in this
            // renderer.
            base.Paint(graphics, isChecked);

            graphics.FillRectangle(MtsControlResources.ControlBackBrush, m_control.DisplayRectangle);

            // The checked state maps to the pressed look, so a checked box reads as a button held
            // down.
            if (isChecked)
            {
                ObmenoButtonRenderer.DrawPressedState(
                    graphics,
                    m_control.ClientRectangle,
                    m_control.Text,
                    m_control.Font,
                    m_control.TextAlign,
                    m_control.Image,
                    m_control.ImageAlign,
                    m_control.UseMnemonic,
                    m_control.AutoEllipsis,
                    m_control.Enabled);
            }
            else
            {
                ObmenoButtonRenderer.DrawNormalState(
                    graphics,
                    m_control.ClientRectangle,
                    m_control.Text,
                    m_control.Font,
                    m_control.TextAlign,
                    m_control.Image,
                    m_control.ImageAlign,
                    m_control.UseMnemonic,
                    m_control.AutoEllipsis,
                    m_control.Enabled);
            }
        }
        #endregion
    }
}
