using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Elnenor.Forms;
using System.Windows.Forms.Design;
using Elnenor.Forms.Utils;
using Engine.Utility;

namespace Engine.Controls.TimeCodeInput
{
	public class TimecodeInput : Control, IDataGridViewEditingControl
	{
		bool m_HandleCreated;
		MouseState m_MouseState;

		bool m_TimecodeChanged = false;
		ArrayList m_Numbers;
		BorderStyle m_BorderStyle;
		Color m_BorderColor;
		Digit[] m_Digits = new Digit[7];
		Color m_BackColorFocus;
		HorizontalAlignment m_TextElignment = HorizontalAlignment.Center;
		double m_FrameRate = 25;
		bool m_IsNTSC = false;

		bool m_IsDropFrame = false;

		string m_FrameRateNum = null;

		string m_FrameRateDen = null;


		/// <summary>
		/// Event which is raised when the Time Code is changed.
		/// </summary>
		[Category("Timecode")]
		public event TimeCodeChangeHandler OnTimecodeChanged;
		
		#region DataProperties
		
		/// <summary>
		/// Gets or sets the total amount of frames.
		/// </summary>
		/// <value>The Time Code in number of frames.</value>
		[Category("Timecode")]
		public long TotalFrames
		{
			// The getters read the even slots (0 hours, 2 minutes, 4 seconds, 6 frames); the odd
			// slots only hold separators. Convert.ToInt32 throws if a slot text is not numeric.
			get { int Hours = Convert.ToInt32(m_Digits[0].Text);
						int Min = Convert.ToInt32(m_Digits[2].Text); 
						int Sec = Convert.ToInt32(m_Digits[4].Text); 
						int Frames = Convert.ToInt32(m_Digits[6].Text); 
						// Each unit is scaled by the frame rate before summing, so at 29.97 fps
						// one hour gives 3600 * 29.97 = 107892 and Ceiling rounds any fraction up.
						// The result is cast to int, so very large totals can overflow.
						return (int) Math.Ceiling((Hours*60*60 * m_FrameRate) + (Min*60 * m_FrameRate) + (Sec * m_FrameRate) + Frames); 
					}
			set { TimeCode t = new TimeCode(value, m_FrameRate); this.Value = t; }
		}
		
		/// <summary>
		/// Gets or sets the TimeCode.
		/// </summary>
		/// <value>The Value of the Time Code.</value>
		[Category("Timecode")]
		public TimeCode Value
		{
			get 
			{ int Hours = Convert.ToInt32(m_Digits[0].Text); 
				int Min = Convert.ToInt32(m_Digits[2].Text); 
				int Sec = Convert.ToInt32(m_Digits[4].Text); 
				int Frames = Convert.ToInt32(m_Digits[6].Text); 
				return new TimeCode(Hours, Min, Sec, Frames, m_FrameRate); 
			} 
			set 
			{ 
				TimeCode TC = value;
				m_Digits[0].Text = TC.Hour.ToString("00"); 
				m_Digits[2].Text = TC.Minute.ToString("00"); 
				m_Digits[4].Text = TC.Second.ToString("00"); 
				m_Digits[6].Text = TC.Frame.ToString("00");
				// Clamps each field to its Max and applies the drop-frame rule before the change
				// is raised, so listeners see the corrected value.
				CheckMaxValues(false);
				SetOffStates();
				raiseTimecodeChanged();
				Invalidate(); 
			}
		}

		/// <summary>
		/// Gets or sets the FrameRateNum.
		/// </summary>
		/// <value>The Value of the FrameRateNum.</value>
		public string FrameRateNum
		{
			get { return m_FrameRateNum; }
			set { m_FrameRateNum = value; }
		}

		/// <summary>
		/// Gets or sets the FrameRateDen.
		/// </summary>
		/// <value>The Value of the FrameRateDen.</value>
		public string FrameRateDen
		{
			get { return m_FrameRateDen; }
			set { m_FrameRateDen = value; }
		}
		
		/// <summary>
		/// Gets or sets the framerate.
		/// </summary>
		/// <value>The framerate of the Time Code.</value>
		public double Framerate
		{
			set 
			{ 
				if (value == m_FrameRate)
					return;
				double OldRate = m_FrameRate; 
				m_FrameRate = value; 
				// The frames field accepts 0 to Max - 1, so at 29.97 fps Max is 30 and the highest
				// frame is 29.
				m_Digits[6].Max = (int)Math.Ceiling( value);
				// Drop frame only applies at 30 or 29.97; switching to another rate clears it.
				m_IsNTSC = ((value == 30) || (value == 29.97));
				m_IsDropFrame = m_IsDropFrame && m_IsNTSC;
				CheckMaxValues(false);
				Invalidate();
			}
			get { return m_FrameRate; }
		}

		/// <summary>
		/// Gets or sets if the timecode is Drop Frame or not.
		/// </summary>
		/// <value>Indicated the type of Timecode used.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDropFrame
		{
			set
			{
				bool OldDropFrame = m_IsDropFrame;
				m_IsDropFrame = value ;
				// Applied at once so a drop-frame value that does not exist is moved to a valid
				// frame. This setter raises no change event.
				fixDropFrame(false);
				Invalidate();
			}
			get
			{
				return m_IsDropFrame;
			}
		}
		
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the foreground color (used to draw the Frames) of the timecode.
		/// </summary>
		/// <value>The foreground color.</value>
		[Category("Appearance")]
		public Color RateForeColor
		{
			set { m_Digits[6].ForeColor = value; Invalidate(); }
			get { return m_Digits[6].ForeColor; }
		}

		/// <summary>
		/// Gets or sets the color of the back color focus.
		/// </summary>
		/// <value>The color of the back color focus.</value>
		[Category("Appearance")]
		public Color BackColorFocus
		{
			get
			{
				return m_BackColorFocus;
			}
			set
			{
				m_BackColorFocus = value;
				Invalidate();
			}
		}
		
		/// <summary>
		/// Gets or sets the border style.
		/// </summary>
		/// <value>The border style.</value>
		[Category("Appearance")]
		public BorderStyle BorderStyle
		{
			get { return this.m_BorderStyle; }
			set { this.m_BorderStyle = value; ArrangeDigits(); this.Invalidate();}
		}
		
		/// <summary>
		/// Gets or sets the color of the border.
		/// </summary>
		/// <value>The color of the border.</value>
		[Category("Appearance")]
		public Color BorderColor
		{
			get { return this.m_BorderColor;}
			set { this.m_BorderColor = value; this.Invalidate();}
		}
		
		/// <summary>
		/// Gets or sets the Text alignment of the TimeCode.
		/// </summary>
		/// <value>The Text alignment.</value>
		public HorizontalAlignment TextElignment
		{
			get { return m_TextElignment;}
			set { m_TextElignment  = value;  ArrangeDigits(); this.Invalidate(); }
		}
		#endregion

		/// <summary>
		/// Returns the first selected time field (even slot), or null when none is selected.
		/// </summary>
		private Digit Selected
		{
			get 
			{
				int Count = m_Digits.GetLength(0);
				for (int i = 0; i < Count; i++)
				{if ((i % 2) == 0 && m_Digits[i].Selected)
						return m_Digits[i];
				}
				return null;
			}
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TimecodeInput"/> class.
		/// </summary>
		public TimecodeInput()
		{
			this.SetStyle(
				ControlStyles.UserPaint |
				ControlStyles.Selectable |
				ControlStyles.UserMouse |
				ControlStyles.SupportsTransparentBackColor |
				ControlStyles.AllPaintingInWmPaint |
				ControlStyles.EnableNotifyMessage |
				ControlStyles.DoubleBuffer, true);
			
			// Starting in Leave lets keyboard focus select the hours field in OnGotFocus.
			this.m_MouseState = MouseState.Leave;
			
			// Builds HH:MM:SS.FF as seven slots; even slots are numbers shown as "00", odd slots
			// are ':' or '.'.
			for (int i = 0; i < this.m_Digits.GetLength(0); i++)
			{
				this.m_Digits[i] = new Digit();
				this.m_Digits[i].Index = i;
				if ((i % 2) == 0)
					this.m_Digits[i].Text = "00";
				else if (i == 1 || i == 3)
					this.m_Digits[i].Text = ":";
				else
					this.m_Digits[i].Text = ".";
				
				this.m_Digits[i].OffColor = SystemColors.GrayText;
				this.m_Digits[i].ForeColor = SystemColors.WindowText;
				this.m_Digits[i].Off = true;
			}
			m_Numbers = new ArrayList();
			// Max is exclusive: hours 0-23, minutes and seconds 0-59.
			this.m_Digits[0].Max = 24;
			this.m_Digits[2].Max = 60;
			this.m_Digits[4].Max = 60;
			this.m_Digits[6].Max = (int)Math.Ceiling(m_FrameRate);
			this.BackColor = MtsControlResources.ControlBackColor;
			this.m_BorderColor = MtsControlResources.ControlDarkDark;
			this.m_BorderStyle = BorderStyle.FixedSingle;
			
			this.m_BackColorFocus = MtsControlResources.ControlLight;
		}
		

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			this.m_HandleCreated = true;
			ArrangeDigits();
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			base.OnHandleDestroyed(e);
			this.m_HandleCreated = false;
		}
		
		/// <summary>
		/// Handles the Paint event of the TimecodeInput control.
		/// </summary>
		/// <param name="e">An instance of the <see cref="T:System.Windows.Forms.PaintEventArgs"/> class containing the event data.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Bounds are only computed once the handle exists, so nothing is drawn before that.
			if (!this.m_HandleCreated)
				return;

			Graphics g = e.Graphics;
			MtsUtils.DrawSunkenBorder(e.Graphics, this.DisplayRectangle, this.BorderStyle);
			StringFormat textFormat = new StringFormat();
			textFormat.LineAlignment = StringAlignment.Center;
			textFormat.Alignment = StringAlignment.Center;
			for (int i = 0; i < this.m_Digits.GetLength(0); i++)
			{
				if (this.m_Digits[i].Selected == true && (i % 2) == 0)
				{
					SolidBrush brush = new SolidBrush ( this.m_Digits[i].Off ? this.m_Digits[i].OffColor : Color.Brown );
					e.Graphics.FillRectangle(new SolidBrush(Color.FromArgb(214, 224, 244)), this.m_Digits[i].Bounds);
					e.Graphics.DrawString(this.m_Digits[i].Text, this.Font, brush, this.m_Digits[i].Bounds, textFormat);
					brush.Dispose();
				}
				else
				{
					SolidBrush brush = new SolidBrush (this.m_Digits[i].Off ? this.m_Digits[i].OffColor : this.m_Digits[i].ForeColor);
					e.Graphics.DrawString(this.m_Digits[i].Text, this.Font, brush, this.m_Digits[i].Bounds, textFormat);
					brush.Dispose();
				}
			}
		}
		
		/// <summary>
		/// Gets the display rectangle.
		/// </summary>
		/// <value></value>
		/// <returns>The display rectangle.</returns>
		public override Rectangle DisplayRectangle
		{
			get
			{
				if (!m_HandleCreated)
					return base.DisplayRectangle;
				return new Rectangle(
					this.ClientRectangle.Left,
					this.ClientRectangle.Top,
					this.ClientRectangle.Width,
					this.ClientRectangle.Height);
			}
		}
		#region Mouse
		
		/// <summary>
		/// Handles the MouseDown event of the TimecodeInput control.
		/// </summary>
		/// <param name="e">An instance of the <see cref="T:System.Windows.Forms.MouseEventArgs"/> class containing the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// A click starts a new number entry, so digits already typed are dropped.
			this.m_Numbers.Clear();
			this.m_MouseState = MouseState.Down;
			this.SelectTimeDigits(false);
			// A click on a separator selects the time field to its right.
			Digit pickedDigit = GetTimeDigit(new Point(e.X, e.Y));
			if (pickedDigit != null)
				pickedDigit.Selected = true;
			Invalidate();
		}
		
		/// <summary>
		/// Handles the MouseUp event of the TimecodeInput control.
		/// </summary>
		/// <param name="e">An instance of the <see cref="T:System.Windows.Forms.MouseEventArgs"/> class containing the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this.m_MouseState = MouseState.Up;
			this.Invalidate();
		}
		
		/// <summary>
		/// Handles the MouseEnter event of the TimecodeInput control.
		/// </summary>
		/// <param name="e">An instance of the <see cref="T:System.EventArgs"/> class containing the event data.</param>
		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			this.m_MouseState = MouseState.Enter;
			this.Cursor = Cursors.IBeam;
			this.Invalidate();
		}
		
		/// <summary>
		/// Handles the MouseMove event of the TimecodeInput control.
		/// </summary>
		/// <param name="e">An instance of the <see cref="T:System.Windows.Forms.MouseEventArgs"/> class containing the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			if (this.m_MouseState != MouseState.Enter)
				this.m_MouseState = MouseState.Move;
		}
		
		/// <summary>
		/// Handles the MouseLeave event of the TimecodeInput control.
		/// </summary>
		/// <param name="e">An instance of the <see cref="T:System.EventArgs"/> class containing the event data.</param>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			this.m_MouseState = MouseState.Leave;
			this.Cursor = Cursors.Default;
			this.Invalidate();
		}
		#endregion


		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			
			// Only keyboard focus selects hours; a mouse click has already picked its field in
			// OnMouseDown.
			if (m_MouseState == MouseState.Leave)
				m_Digits[0].Selected = true;
			m_Numbers.Clear();
			
			Invalidate();
		}
		
		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			this.SelectTimeDigits(false);
			// Typed digits raise the change event only once, on leaving or on Return, after
			// clamping.
			if (m_TimecodeChanged == true)
			{
				this.CheckMaxValues(false);
				m_TimecodeChanged = false;
				raiseTimecodeChanged( );
			}
			this.m_Numbers.Clear();
			this.Invalidate();
		}

		/// <summary>
		/// Handles the processing of a message and determines whether the message 
        /// has been processed. This member overrides <see cref="M:System.Windows.Forms.Control.ProcessCmdKey(System.Windows.Forms.Message@,System.Windows.Forms.Keys)"></see>.
		/// </summary>
		/// <param name="msg">A <see cref="T:System.Windows.Forms.Message"></see>, passed by reference, that represents 
        /// the Win32 message to process.</param>
		/// <param name="keyData">One of the <see cref="T:System.Windows.Forms.Keys"></see> 
        /// values that represents the key to process.</param>
		/// <returns>
		/// true if the message was processed by the control; otherwise, false.
		/// </returns>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// The base is called first so that its result is returned for ignored keys.
			bool selChanged = base.ProcessCmdKey(ref msg, keyData);
			//ignore key combinations with Control, Alt or Shift
			if ( (keyData & Keys.Control) == Keys.Control || 
					(keyData & Keys.Alt) == Keys.Alt ||
					(keyData & Keys.Shift) == Keys.Shift)
				return selChanged;
			
			//Check alphanumeric and numpad numbers
			int number = -1;
			//alphanumeric keys 0-9
			if (msg.WParam.ToInt32() >= 48 && msg.WParam.ToInt32() <= 57)
				number = msg.WParam.ToInt32() - 48;
			//numpad keys 0-9
			if (msg.WParam.ToInt32() >= 96 && msg.WParam.ToInt32() <= 105)
				number = msg.WParam.ToInt32() - 96;
			
			if (number != -1)
			{
				m_TimecodeChanged = true;
				this.m_Numbers.Add(number);
				int nbCount = m_Numbers.Count;
				Digit current = this.Selected;
				if (current != null)
				{
					// The typed digits are appended after a leading "0" and the last two kept:
					// typing 7 gives "07", then 3 gives "73". Clamping waits until the selection
					// moves or focus is lost.
					string val = "0";
					foreach (int nb in m_Numbers)
						val += nb.ToString();
					current.Text = val.Substring(val.Length - 2, 2);//Determine the value of the selected digit
				}
				this.SetOffStates();
				// After two digits the selection moves to the next field and a new entry starts.
				if (this.m_Numbers.Count == 2)
				{
					this.ChangeSelection(true);
					this.m_Numbers.Clear();
				}
				Invalidate();
				if (m_datagridView != null)
				{
					this.m_valueChanged = true;
					EditingControlDataGridView.NotifyCurrentCellDirty(true);
				}
				return selChanged;
			}
			
			// Any other key ends a partial two-digit entry.
			this.m_Numbers.Clear();
			switch (keyData)
			{
				case Keys.Return:
					// Check if we have changed the Timecode value and raise the event in that case
					if (m_TimecodeChanged == true)
					{
						this.CheckMaxValues(false);
						m_TimecodeChanged = false;
						m_Numbers.Clear();
						this.raiseTimecodeChanged();
					}
					SelectTimeDigits(false);
					Invalidate();
					break;
				case Keys.Delete:
					m_Numbers.Clear();
					// If the selected field was already "00", Delete moves on to the next field.
					if (this.DeleteSelectedTimeDigits() == true)
						this.ChangeSelection(true);	// If all the selection are 0, go to next digit
					SetOffStates();
					this.raiseTimecodeChanged();
					this.Invalidate();
					break;
				case Keys.Left:
					selChanged = this.ChangeSelection(false);// Go to previous digit
					break;
				case Keys.Right:
					selChanged = this.ChangeSelection(true);// Go to next digit
					break;
				case Keys.Up:
					this.ChangeSelectionValue(1); //increase the value of the selected digit
					selChanged = true;
					break;
				case Keys.Down:
					this.ChangeSelectionValue(-1); //decrease the value of the selected digit
					selChanged = true;
					break;
			}
			return selChanged;
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			// Layout is skipped at zero size or before the handle exists; OnHandleCreated arranges
			// them later.
			if (this.m_HandleCreated && this.Width != 0 && this.Height != 0)
			{
				this.ArrangeDigits();
				this.Invalidate();
			}
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			if (this.m_HandleCreated && this.Width != 0 && this.Height != 0)
			{
				this.ArrangeDigits();
				this.Invalidate();
			}
		}
		
		#region Internal Methods
        /// <summary>
        /// Returns the timecode text.
        /// </summary>
        /// <returns></returns>
		public override string ToString()
		{
			// Joins all seven slot texts, giving for example "01:02:03.04".
			string val = null;
			for (int i = 0; i < m_Digits.Length; i++)
			{
				val += m_Digits[i].Text;
			}
			return val;
		}

		private void ArrangeDigits()
		{
			if (!this.IsHandleCreated)
				return;
			int nbDigits = this.m_Digits.GetLength(0);
			Rectangle layout = this.DisplayRectangle;
			if (nbDigits == 0 || layout.Width == 0 || layout.Height == 0)
				return;

			Graphics g = this.CreateGraphics();
			int digitWidth = (int)Math.Ceiling(g.MeasureString("00", Font).Width);
			int colonWidth = (int)Math.Ceiling(g.MeasureString(":", Font).Width);
			int height = (int)Math.Ceiling(g.MeasureString("0", Font).Height);
			g.Dispose();
			// Centres the row vertically; a font taller than the control is pinned to the top
			// instead of a negative margin.
			int Ymargin = (layout.Height - height) / 2;
			if (Ymargin < 0)
				Ymargin = 0;
			if (this.TextElignment == HorizontalAlignment.Center)
			{
				// Width of four number fields plus three separators, split evenly on both sides.
				int margin = (layout.Width - (Convert.ToInt32(digitWidth * 4 + colonWidth * 3))) / 2;
				m_Digits[0].Bounds = new Rectangle(layout.Left + margin, layout.Top + Ymargin, digitWidth, height);
			}
			else
				m_Digits[0].Bounds = new Rectangle(layout.Left + 3, layout.Top + Ymargin, digitWidth, height);
			m_Digits[1].Bounds = new Rectangle(m_Digits[0].Bounds.Right, layout.Top + Ymargin, colonWidth, height);//:
			m_Digits[2].Bounds = new Rectangle(m_Digits[1].Bounds.Right, layout.Top + Ymargin, digitWidth, height);
			m_Digits[3].Bounds = new Rectangle(m_Digits[2].Bounds.Right, layout.Top + Ymargin, colonWidth, height);//:
			m_Digits[4].Bounds = new Rectangle(m_Digits[3].Bounds.Right , layout.Top + Ymargin, digitWidth, height);
			m_Digits[5].Bounds = new Rectangle(m_Digits[4].Bounds.Right , layout.Top + Ymargin, colonWidth, height);//.
			m_Digits[6].Bounds = new Rectangle(m_Digits[5].Bounds.Right, layout.Top + Ymargin, digitWidth, height);
		}	
		private Digit GetTimeDigit(Point _point)
		{
			for (int i = 0; i < this.m_Digits.GetLength(0); i++)
			{
				if (this.m_Digits[i].Bounds.Contains(_point))
					return this.m_Digits[i + (i % 2)];//Return the HH, MM, SS or FF
			}
			return null;
		}
		private void SelectTimeDigits(bool _select)
		{
			this.m_Digits[0].Selected = _select;
			this.m_Digits[2].Selected = _select;
			this.m_Digits[4].Selected = _select;
			this.m_Digits[6].Selected = _select;
		}
		
		/// <summary>
		/// Leading zero fields, and the separators before the first non-zero field, are greyed out;
		/// everything from the first non-zero field onward is shown normally.
		/// </summary>
		private void SetOffStates()
		{
			// Will set the digits with value 00 that are on the left of another digit turned On 
			bool Off = true;
			for (int i = 0; i < this.m_Digits.GetLength(0); i++)
			{
				if (((i % 2) == 0) && Off == true && this.m_Digits[i].Text != "00")
					Off = false;
				this.m_Digits[i].Off = Off;
			}
		}
		
		/// <summary>
		/// Clears only the selected fields; returns true when all of them were already "00".
		/// </summary>
		private bool DeleteSelectedTimeDigits()
		{
			// Return true if all the numbers are 00
			bool ret = true;
			for (int i = 0; i < this.m_Digits.GetLength(0); i++)
			{
				if ((i % 2) == 0 && this.m_Digits[i].Selected == true)
				{
					if (this.m_Digits[i].Text != "00")
					{
						this.m_Digits[i].Text = "00";
						ret = false;
					}
				}
			}
			return ret;
		}
		
		private void CheckMaxValues(bool forIncrement)
		{
			for (int i = 0; i < this.m_Digits.Length; i++)
			{
				// A field at or above Max is set to Max - 1, so a typed 75 minutes becomes 59. The
				// result has no leading zero.
				if ((i % 2) == 0 && Convert.ToInt32(m_Digits[i].Text) >= m_Digits[i].Max)
					m_Digits[i].Text = (m_Digits[i].Max - 1).ToString();
			}
			// check drop frame issue
			fixDropFrame(forIncrement);
		}
		
		/// <summary>
		/// In drop-frame timing frames 00 and 01 do not exist at second 00 of any minute not
		/// divisible by 10. Stepping forward lands on 02; otherwise it goes back to 29.
		/// </summary>
		private void fixDropFrame(bool toNextFrame)
		{
			if ((m_IsNTSC == true) && (m_IsDropFrame == true))
			{
				int frames = Convert.ToInt32(m_Digits[6].Text);
				int secs = Convert.ToInt32(m_Digits[4].Text);
				int mins = Convert.ToInt32(m_Digits[2].Text);
				if (secs == 0 && (frames == 0 || frames == 1) && (mins % 10) != 0)
				{
					if (toNextFrame)
						frames = 2;
					else
						frames = 29;
					m_Digits[6].Text = frames.ToString("00");
				}
			}
		}
		#endregion
		
		#region Navigation
		
		private bool ChangeSelection(bool _next)
		{
			Digit selected = this.Selected;
			if (selected == null)
				return false;
			
			// Selection stops at hours on the left and frames on the right; no wrap-around.
			if ((selected.Index == 0 && _next == false) || (selected.Index == 6 & _next == true))
				return false;
			
			// Time fields are two slots apart, so moving jumps over the separator.
			this.m_Digits[selected.Index + ((_next) ? 2 : -2)].Selected = true;
			selected.Selected = false;
			// Leaving a field clamps any typed value that is over its Max.
			this.CheckMaxValues(false);
			this.Invalidate();
			return true;
		}
		
		private void ChangeSelectionValue(int _increment)
		{
			Digit selected = this.Selected;
			if (selected == null)
				return;
			
			int value = Convert.ToInt32(selected.Text);
			value += _increment;
			// Wraps inside 0 to Max - 1: Down on minute 00 gives 59 and Up on 59 gives 00. Adding
			// Max first keeps the remainder positive.
			value = (value + selected.Max) % selected.Max;
			selected.Text = "0" + value.ToString();
			selected.Text = selected.Text.Substring(selected.Text.Length - 2, 2);
			m_TimecodeChanged = true;
			// A positive step tells the drop-frame rule to move forward to frame 02 instead of
			// back to 29.
			CheckMaxValues(_increment > 0);
			this.Invalidate();
			if (m_datagridView != null)
			{
				this.m_valueChanged = true;
				EditingControlDataGridView.NotifyCurrentCellDirty(true);
			}
		}
		#endregion

		private void raiseTimecodeChanged()
		{
			// Inside a grid the cell is marked dirty so the grid commits the edit.
			if (m_datagridView != null)
			{	// We are in a Grid
				this.m_valueChanged = true;
				EditingControlDataGridView.NotifyCurrentCellDirty(true);
			}
			if (OnTimecodeChanged != null)
				OnTimecodeChanged(this, this.TotalFrames);
		}
		#region IDataGridViewEditingControl
		
		/// <summary>
		/// Applies the cell style to the editing control.
		/// </summary>
		/// <param name="dataGridViewCellStyle">The data grid view cell style.</param>
		public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
		{
			this.Font = dataGridViewCellStyle.Font;
			this.BackColor = dataGridViewCellStyle.BackColor;
			this.ForeColor = dataGridViewCellStyle.ForeColor;
			this.Padding = dataGridViewCellStyle.Padding; 
		}

		/// <summary>
		/// Gets or sets the DataGridView.
		/// </summary>
		/// <value></value>
		/// <returns>The current data grid view.</returns>
		public DataGridView EditingControlDataGridView
		{
			get { return this.m_datagridView; }
			set { m_datagridView = value; }
		}

		/// <summary>
		/// Gets or sets the formatted value.
		/// </summary>
		/// <value></value>
		/// <returns>The current formatted value.</returns>
		/// <exception cref="T:System.ArgumentException">The specified value cannot be parsed or is otherwise invalid.</exception>
		public object EditingControlFormattedValue
		{
			get { return this.Value; }
			set { this.Value = (TimeCode)value.ToString(); }
		}

		/// <summary>
		/// Gets or sets the index of the cell.
		/// </summary>
		/// <value>
		/// An integer that represents the index of the cell that is being edited.
		/// </value>
		public int EditingControlRowIndex
		{
			get { return this.m_rowIndex; }
			set { this.m_rowIndex = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether [editing control value changed].
		/// </summary>
		/// <value></value>
		/// <returns>true if the value of the editing control has been changed; otherwise, false.</returns>
		public bool EditingControlValueChanged
		{
			get { return m_valueChanged; }
			set { m_valueChanged = value; }
		}

		/// <summary>
		/// Gets a value that indicates whether a character should be handled by the control or by the dialog box.
		/// </summary>
		/// <param name="keyData">A <see cref="T:System.Windows.Forms.Keys"></see> bit field that represents that pressed key.</param>
		/// <param name="dataGridViewWantsInputKey">true if the dialog box wants to process the <see cref="F:System.Windows.Forms.Keys.Return"></see> key.</param>
		/// <returns>
		/// true if the character is an ARROW, PAGE UP/DOWN, HOME or END key; otherwise, false.
		/// </returns>
		public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
		{
			// Only navigation keys are kept from the grid; digits arrive through ProcessCmdKey.
			switch (keyData & Keys.KeyCode)
			{
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.End:
				case Keys.Home:
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Gets the mouse cursor used for the editing panel.
		/// </summary>
		/// <value></value>
		/// <returns>The cursor used when the mouse pointer is over the <see cref="P:System.Windows.Forms.DataGridView.EditingPanel"></see>, but not over the editing control.</returns>
		public Cursor EditingPanelCursor
		{
			get { return base.Cursor; }
		}

		/// <summary>
		/// Gets the formatted value of the cell.
		/// </summary>
		/// <param name="context">A bitwise combination of <see cref="T:System.Windows.Forms.DataGridViewDataErrorContexts"></see> values that describes the context for which the formatted value is needed.</param>
		/// <returns>
		/// An <see cref="T:System.Object"></see> that is the formatted version of the cell contents.
		/// </returns>
		public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
		{
			return this.EditingControlFormattedValue;
		}

		/// <summary>
		/// Called when the value of the editing control needs to be reset.
		/// </summary>
		/// <param name="selectAll">true if all the text in the editing control should be selected; otherwise, false.</param>
		public void PrepareEditingControlForEdit(bool selectAll)
		{
		}

		/// <summary>
		/// Gets a value indicating whether the editing control needs to be repositioned when its value changes.
		/// </summary>
		/// <value></value>
		/// <returns>Always false.</returns>
		public bool RepositionEditingControlOnValueChange
		{
			get { return false; }
		}
		#endregion
		#region Member variables
		DataGridView m_datagridView;
		bool m_valueChanged;
		int m_rowIndex;
		#endregion
	}

	#region DataGridView Suport
	/// <summary>
	/// Exend the DataGridViewTextBoxCell cell and uses a TimecodeInput control
	/// </summary>
	public class TimecodeInputCell : DataGridViewTextBoxCell
	{
		public TimecodeInputCell() : base()
		{}
		
		/// <summary>
		/// Called when [initialize editing control].
		/// </summary>
		/// <param name="rowIndex">Index of the row.</param>
		/// <param name="initialFormattedValue">The initial formatted value.</param>
		/// <param name="dataGridViewCellStyle">The data grid view cell style.</param>
		public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
		{
			base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
			// Framerate and drop frame are copied from the column before Value, so the value is
			// clamped against the right frame rate.
			TimecodeInput ctrl = this.DataGridView.EditingControl as TimecodeInput;
			TimecodeInputColumn timeCodeCol = (TimecodeInputColumn)this.OwningColumn;
			ctrl.Framerate  = timeCodeCol.Framerate;
			ctrl.IsDropFrame = timeCodeCol.IsDropFrame;
			ctrl.BorderStyle = BorderStyle.None;
			// A cell without a TimeCode starts from zero at the column's frame rate.
			ctrl.Value = (this.Value is TimeCode) ? (TimeCode)this.Value : new TimeCode(0, timeCodeCol.Framerate);
		}
		
		/// <summary>
		/// Gets the type of the cell's editing control.
		/// </summary>
		/// <value></value>
		/// <returns>
		/// The type that all editing controls used by cells that have this style must be 
        /// derived from. If the cell does not use an editing control, this type is null.
		/// </returns>
		public override Type EditType
		{
			get
			{
				return typeof(TimecodeInput);
			}
		}

		/// <summary>
		/// Gets the type of the formatted value.
		/// </summary>
		/// <value></value>
		/// <returns>
		/// The <see cref="T:System.Type"></see> of the value stored in the <see cref="P:System.Windows.Forms.DataGridViewCell.FormattedValue"></see> 
        /// property of this cell type.
		/// </returns>
		public override Type ValueType
		{
			get
			{
				return typeof(TimeCode);
			}
		}

		/// <summary>
		/// Gets the value of a newly created cell.
		/// </summary>
		/// <value></value>
		/// <returns>An <see cref="T:System.Object"/> that represents the value to be stored in a new cell.</returns>
		public override object DefaultNewRowValue
		{
			get { return TimeCode.Empty; }
		}

		/// <summary>
		/// When overridden in a derived class, retrieves the formatted value of the cell.
		/// </summary>
		/// <param name="formattedValue">An <see cref="T:System.Object"></see> that represents the formatted version of the cell contents.</param>
		/// <param name="cellStyle">A <see cref="T:System.Windows.Forms.DataGridViewCellStyle"></see> that specifies characteristics of the cell, such as alignment and padding, that can be useful when converting the formatted value to the cell value.</param>
		/// <param name="formattedValueTypeConverter">A <see cref="T:System.ComponentModel.TypeConverter"></see> for the formatted value type, or null if the type does not have an associated type converter.</param>
		/// <param name="valueTypeConverter">A <see cref="T:System.ComponentModel.TypeConverter"></see> for the cell value type, or null if the type does not have an associated type converter.</param>
		/// <returns>
		/// An <see cref="T:System.Object"></see> that represents the value of the cell, or null if the cell has no value.
		/// </returns>
		public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
		{
			if (formattedValue != null)
			{
				if (formattedValue is string)
				{	// String representing a timecode, convert it.
					TimeCode tc = (TimeCode)formattedValue.ToString();
					// A parsed string takes the column's frame rate, not one it carried itself.
					tc.FrameRate = ((TimecodeInputColumn)this.DataGridView.Columns[this.ColumnIndex]).Framerate;
					return tc;
				}
				else
				{	// The TimeCode value in the cell
					return (TimeCode)formattedValue;
				}
			}
			// A null value becomes a zero timecode at the column's frame rate.
			return new TimeCode(0, ((TimecodeInputColumn)this.DataGridView.Columns[this.ColumnIndex]).Framerate);
		}
	}

	/// <summary>
	/// A Column which will use the TimecodeInputCell as template and the TimecodeInput control as Editor
	/// </summary>
	/// 
	public class TimecodeInputColumn : DataGridViewColumn
	{
		bool m_IsDropFrame = false;
		double m_Framerate = 25;

		public TimecodeInputColumn() : base(new TimecodeInputCell())
		{
		}

		/// <summary>
		/// Gets or sets the cell template.
		/// </summary>
		/// <value></value>
		/// <returns>
		/// A <see cref="T:System.Windows.Forms.DataGridViewCell"></see> that other cells in the column are cloned from if they are not set explicitly.
		/// </returns>
		/// <exception cref="T:System.InvalidCastException">The <see cref="P:System.Windows.Forms.DataGridViewColumn.CellTemplate"></see> is not null or a <see cref="T:System.Windows.Forms.DataGridViewTextBoxCell"></see> when you try to set this property.</exception>
		public override DataGridViewCell CellTemplate
		{
			get
			{
				return base.CellTemplate;
			}
			set
			{
				// Ensure that the cell used for the template is a TimecodeInputCell.
				if (value != null && !value.GetType().IsAssignableFrom(typeof(TimecodeInputCell)))
				{
					throw new InvalidCastException("Must be a TimeCodeInputCell");
				}
				base.CellTemplate = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the framerate.
		/// </summary>
		/// <value>The framerate.</value>
		public double Framerate
		{
			get { return m_Framerate; }
			set { m_Framerate = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="TimecodeInputColumn"/> is DropFame.
		/// </summary>
		/// <value><c>true</c> if this instance is DropFame; otherwise, <c>false</c> indicating it is NonDrop.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsDropFrame
		{
			get { return m_IsDropFrame; }
			set { m_IsDropFrame = value; }
		}
	}
	#endregion
}
