using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace Engine.Controls
{
	/// <summary>
	/// Defines a control that behaves like a button with a drop-down arrow.
	/// </summary>
	public class MtsSplitButton : Control
	{
		/// <summary>
		/// Both areas are rebuilt from Width, Height and SecondButtonWidth in
		/// reCalculateButtonAreas; they are hit-tested on mouse down and click and used for the
		/// sunken borders.
		/// </summary>
		private Rectangle m_FirstButtonArea;
		private Rectangle m_SecondButtonArea;

		private bool m_FirstButtonDown;
		private bool m_SecondButtonDown;
		private bool m_IsMouseOver;
		/// <summary>
		/// Both enabled flags start false, so neither half reacts to the mouse until a caller sets
		/// them.
		/// </summary>
		private bool m_FirstButtonEnabled;
		private bool m_SecondButtonEnabled;
		private int m_SecondButtonWidth;

		#region Properties

		/// <summary>
		/// Defines an event triggered when the user clicks the first button.
		/// </summary>
		public event EventHandler FirstButtonClick;

		/// <summary>
		/// Defines an event triggered when the user clicks the second button.
		/// </summary>
		public event EventHandler SecondButtonClick;

		/// <summary>
		/// Gets or sets the text displayed in the first button.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string FirstButtonText { get; set; }

		/// <summary>
		/// Gets or sets the text displayed in the second button.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SecondButtonText { get; set; }

		/// <summary>
		/// Gets or sets the width in pixels of the second button.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int SecondButtonWidth
		{
			get { return m_SecondButtonWidth; }
			set
			{
				m_SecondButtonWidth = value;
				reCalculateButtonAreas();
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets the image displayed in the first button.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image Image { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the first button is enabled.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool FirstButtonEnabled
		{
			get { return m_FirstButtonEnabled; }
			set
			{
				m_FirstButtonEnabled = value;
				Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the second button is enabled.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SecondButtonEnabled
		{
			get { return m_SecondButtonEnabled; }
			set
			{
				m_SecondButtonEnabled = value;
				Invalidate();
			}
		}

		#endregion Properties

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="MtsSplitButton"/> class.
		/// </summary>
		public MtsSplitButton()
			: base()
		{
			// Opaque and AllPaintingInWmPaint skip the background erase, so OnPaint must fill the
			// whole client area itself, which the gradient fill does.
			SetStyle(ControlStyles.UserPaint |
				ControlStyles.Opaque |
				ControlStyles.ResizeRedraw |
				ControlStyles.AllPaintingInWmPaint, true);
			Size = new Size(150, 36);

			// Setting SecondButtonWidth recalculates the hit areas, so painting and hit-testing
			// use the new width at once.
			SecondButtonWidth = 50;

			this.Tag = "XC";

			reCalculateButtonAreas();
		}

		#endregion Constructors

		#region Utility functions

		private void reCalculateButtonAreas()
		{
			// With the default 150x36 size and width 50 this gives the first area (1,2,97,33) and
			// the second (99,2,50,33), leaving the separator column between them.
			m_FirstButtonArea = new Rectangle(1, 2, Width - SecondButtonWidth - 3, Height - 3);
			int x = Width - SecondButtonWidth - 1;
			m_SecondButtonArea = new Rectangle(x, 2, SecondButtonWidth, Height - 3);
		}

		#endregion Utility functions

		#region Overriden methods

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.MouseEnter"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if (!m_IsMouseOver)
			{
				m_IsMouseOver = true;
				Invalidate();
			}
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.MouseLeave"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (m_IsMouseOver)
			{
				m_IsMouseOver = false;
				Invalidate();
			}
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.MouseDown"/> event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Only a left press on an enabled control marks a half as pressed; any other press is
			// ignored.
			if (!Enabled || e.Button != MouseButtons.Left)
				return;

			// The first area is tested first and returns, so a point inside both rectangles counts
			// as the first button.
			if (m_FirstButtonEnabled && m_FirstButtonArea.Contains(e.Location))
			{
				m_FirstButtonDown = true;
				Invalidate();
				return;
			}

			if (m_SecondButtonEnabled && m_SecondButtonArea.Contains(e.Location))
			{
				m_SecondButtonDown = true;
				Invalidate();
			}
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.MouseUp"/> event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.Windows.Forms.MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			// Any button release clears both pressed states, even when the release lands outside
			// the control.
			m_FirstButtonDown = false;
			m_SecondButtonDown = false;
            Invalidate();
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.Click"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnClick(EventArgs e)
		{
			// Only clicks that carry a MouseEventArgs hit-test a half; any other click raises the
			// base Click only.
			MouseEventArgs e1 = e as MouseEventArgs;
			if (e1 != null)
			{
				if (m_FirstButtonEnabled && m_FirstButtonArea.Contains(e1.Location))
				{
					m_FirstButtonDown = false;
					Invalidate();

					if (FirstButtonClick != null)
						FirstButtonClick(this, EventArgs.Empty);
				}
				else if (m_SecondButtonEnabled && m_SecondButtonArea.Contains(e1.Location))
				{
					m_SecondButtonDown = false;
					Invalidate();

					if (SecondButtonClick != null)
						SecondButtonClick(this, EventArgs.Empty);
				}
			}

			// The base Click is raised after the half-specific event, so a Click subscriber runs
			// second.
			base.OnClick(e);
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.Resize"/> event.
		/// </summary>
		/// <param name="e">An <see cref="T:System.EventArgs"/> that contains the event data.</param>
		protected override void OnResize(EventArgs e)
		{
			// Areas are recalculated before base.OnResize so Resize handlers already see the new
			// hit rectangles.
			reCalculateButtonAreas();
			base.OnResize(e);
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Forms.Control.Paint"/> event.
		/// </summary>
		/// <param name="e">A <see cref="T:System.Windows.Forms.PaintEventArgs"/> that contains the event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			#region Draw Background
			if (Enabled && m_IsMouseOver)
			{
				using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
					ClientRectangle, Color.FromArgb(80, 80, 80), Color.FromArgb(60, 60, 60),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical))
				{
					e.Graphics.FillRectangle(brush, ClientRectangle);
				}
			}
			else
			{
				using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(
					ClientRectangle, Color.FromArgb(61, 61, 61), Color.FromArgb(46, 46, 46),
					System.Drawing.Drawing2D.LinearGradientMode.Vertical))
				{
					e.Graphics.FillRectangle(brush, ClientRectangle);
				}
			}
			#endregion Draw Background

			#region Draw Button Borders
			
			// Border
			Pen p = new Pen(Color.FromArgb(20, 20, 20));
			e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
			p.Color = Color.FromArgb(115, 115, 115);
			e.Graphics.DrawLine(p, 1, 1, Width - 2, 1);

			// sep line
			int x = Width - SecondButtonWidth - 1;
			p.Color = Color.FromArgb(97, 97, 97);
			e.Graphics.DrawLine(p, x, 2, x, Height - 2);
			x--;
			p.Color = Color.FromArgb(39, 39, 39);
			e.Graphics.DrawLine(p, x, 2, x, Height - 2);

			p.Dispose();
			#endregion Draw Button Borders

			drawFirstButton(e.Graphics);
			drawSecondButton(e.Graphics);
		}

		#endregion Overriden methods

		#region Utility functions

		private void drawFirstButton(Graphics g)
		{
			if (m_FirstButtonDown)
				Elnenor.Forms.Utils.MtsUtils.DrawSunkenBorder(g, m_FirstButtonArea, BorderStyle.Fixed3D);
			
			// x accumulates the left offset taken by the image: a 10 pixel margin plus its width,
			// so the text is centred in the space that remains.
			int x = 0;
			if (Image != null)
			{
				x += 10;
				x += Image.Width;

				if (m_FirstButtonEnabled)
					g.DrawImage(Image, 11, (Height - Image.Height) / 2 + 1, Image.Width, Image.Height);
				else
				{
					// Scaling RGB by 0.4 and keeping alpha darkens the image to 40 percent
					// brightness for the disabled look.
					System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes();
					System.Drawing.Imaging.ColorMatrix ci = new System.Drawing.Imaging.ColorMatrix(new float[][] 
					{                                           
                        new float[]{0.4f, 0, 0, 0, 0},
                        new float[]{0, 0.4f, 0, 0, 0},
                        new float[]{0, 0, 0.4f, 0, 0},
                        new float[]{0, 0, 0, 1f, 0},
                        new float[]{0, 0, 0, 0, 0}
                    });
					ia.SetColorMatrix(ci);
					g.DrawImage(Image, new Rectangle(11, (Height - Image.Height)/2  + 1, Image.Width, Image.Height), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, ia);
					ia.Dispose();
				}
			}

			if (!String.IsNullOrEmpty(FirstButtonText))
			{
				int width = (int)g.MeasureString(FirstButtonText, Font).Width;
				int maxWidth = Width - SecondButtonWidth - x;
				// Example: Width 150, SecondButtonWidth 50, a 16 pixel image (x = 26) and text 40
				// wide give maxWidth 74 and x = 26 + 17 - 1 = 42.
				x += (maxWidth - width)/2 - 1;

				if (m_FirstButtonEnabled)
					g.DrawString(FirstButtonText, Font, SystemBrushes.ControlText, x, (Height - Font.Height)/2);
				else
				{
					SolidBrush brush = new SolidBrush(Color.FromArgb(25, 25, 25));
					g.DrawString(FirstButtonText, Font, brush, x, (Height - Font.Height)/2);
					brush.Dispose();
				}
			}
		}

		private void drawSecondButton(Graphics g)
		{
			if (m_SecondButtonDown)
				Elnenor.Forms.Utils.MtsUtils.DrawSunkenBorder(g, m_SecondButtonArea, BorderStyle.Fixed3D);

			if (!String.IsNullOrEmpty(SecondButtonText))
			{
				int width = (int)g.MeasureString(SecondButtonText, Font).Width;
				// Example: Width 150, SecondButtonWidth 50, text 20 wide gives x = 100 + 15 = 115.
				int x = Width - SecondButtonWidth + (SecondButtonWidth - width)/2;

				if (m_SecondButtonEnabled)
					g.DrawString(SecondButtonText, Font, SystemBrushes.ControlText, x, (Height - Font.Height)/2);
				else
				{
                    SolidBrush brush = new SolidBrush(Color.FromArgb(25, 25, 25));
					g.DrawString(SecondButtonText, Font, brush, x, (Height - Font.Height)/2);
					brush.Dispose();
				}
			}
		}

		#endregion Utility functions
	}
}
