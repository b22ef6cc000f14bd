/*
 * A text box that paints a gray hint while empty. The hint is drawn after each WM_PAINT and after
 * each text change. It appears only when ShowEmptyText is true, Text is empty and EmptyText is
 * non-empty.
 */
using System;

namespace Engine.Controls
{
	public class MtsTextBoxEx : Elnenor.Forms.Controls.ObmenoTextBox
	{
		private string m_EmptyText = null;
		private bool m_ShowEmptyText = false;

		private const int WM_PAINT = 0xF;

		public string EmptyText
		{
			get { return m_EmptyText; }
			set
			{
				m_EmptyText = value;
				Invalidate();
			}
		}

		public bool ShowEmptyText
		{
			get { return m_ShowEmptyText; }
			set
			{
				// Assigning the current value skips the repaint.
				if (value == m_ShowEmptyText)
					return;

				m_ShowEmptyText = value;
				Invalidate();
			}
		}

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// Base painting runs first, so the hint is drawn over the box rather than being
			// painted over.
			base.WndProc(ref m);

			if (m.Msg == WM_PAINT)
				writeEmptyText();
		}

		private void writeEmptyText()
		{
			if (m_ShowEmptyText && String.IsNullOrEmpty(Text) && m_EmptyText != null && m_EmptyText != String.Empty)
			{
				// Drawing goes straight onto a fresh Graphics, bounded by the client rectangle.
				using (System.Drawing.Graphics g = CreateGraphics())
					g.DrawString(m_EmptyText, Font, System.Drawing.SystemBrushes.GrayText, new System.Drawing.RectangleF(
						ClientRectangle.X, ClientRectangle.Y, ClientRectangle.Width, ClientRectangle.Height));
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			writeEmptyText();
		}
	}
}
