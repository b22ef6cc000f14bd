/*
 * A double-buffered display panel that draws a current timecode, device mode, in and out points,
 * port and device names, and a not-responding mark. The drawing areas are derived from
 * GetTimecodeRectangle: the right half of the middle third of DisplayRectangle. The other areas
 * shift that rectangle up, down or left, except for the fixed port area. Setters that change what
 * is shown repaint through InvalidateSafe, so they can be called from threads other than the
 * control's own.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ComponentModel = System.ComponentModel;

using Elnenor.Forms.Utils;
using Engine.ExternalDevice;
using Engine.Utility;

namespace SyvoRix.Forms.BatchCapture
{
	public class LCDPanel : Control
	{
		private TimeCode timecode;
		private TimeCode inPoint;
		private TimeCode outPoint;
		private DeviceMode deviceMode;
		private string portName;
		private string deviceName;
		private bool deviceNotResponding = false;
		/// <summary>
		/// Stays null until TimecodeFont is set. OnPaint passes it to DrawString, so it must be set
		/// before the first paint.
		/// </summary>
		private Font timecodeFont = null;
		private Font smallFont = null;
		private Font modeFont = null;
		private StringFormat stringFormat = null;
		private Color infoColor = Color.FromArgb(214, 224, 240);

		public LCDPanel() : base()
		{
			portName = "";
			deviceName = "";
			DoubleBuffered = true;
			smallFont = new Font("LCDC7x10", 7.0f);
			modeFont = new Font("LCDC7x10", 9.0f);
			stringFormat = new StringFormat();
			// The vertical centring is set once here. Horizontal alignment is reassigned before
			// each string in OnPaint, because the single StringFormat is shared.
			stringFormat.LineAlignment = StringAlignment.Center;
		}
		
		[ComponentModel.Category("LCD")]
		public TimeCode Timecode
		{
			set { timecode = value; InvalidateSafe(); }
			get { return timecode; }
		}
		[ComponentModel.Category("LCD")]
		public DeviceMode Devicemode
		{
			set { deviceMode = value; InvalidateSafe(); }
			get { return deviceMode; }
		}
		[ComponentModel.Category("LCD")]
		public Font TimecodeFont
		{
			set { timecodeFont = value; }
			get { return timecodeFont; }
		}
		[ComponentModel.Category("LCD")]
		public TimeCode In { set { inPoint = value; } get { return inPoint; } }
		[ComponentModel.Category("LCD")]
		public TimeCode Out { set { outPoint = value; } get { return outPoint; } }
		[ComponentModel.Category("LCD")]
		public String PortName
		{
			set {
				if (value == portName)
					return;
				// Names longer than 8 characters are cut down: a 10-character name keeps its first
				// 8.
				if (value != null && value.Length > 8)
					portName = value.Substring(0, 8);
				else
					portName = value;
				InvalidateSafe();
				}
			get { return portName; }
		}
		[ComponentModel.Category("LCD")]
		public String DeviceName	
		{
			set 
			{
				if (value == deviceName)
					return;
				deviceName = value;
				InvalidateSafe();
			}
			get { return deviceName; }
		}
		
		[ComponentModel.Category("LCD")]
		public bool DeviceNotResponding
		{
			set
			{
				if (value == deviceNotResponding)
					return;
				deviceNotResponding = value;
				InvalidateSafe();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			MtsUtils.DrawSunkenBorder(e.Graphics, ClientRectangle, BorderStyle.Fixed3D);
			stringFormat.Alignment = StringAlignment.Center;
			LinearGradientBrush _brush = new LinearGradientBrush(GetTimecodeRectangle(), Color.Lime, Color.White, LinearGradientMode.Horizontal);
			e.Graphics.DrawString(timecode.ToString(), timecodeFont, _brush, GetTimecodeRectangle(), stringFormat);
			SolidBrush _brush_2 = new SolidBrush(Color.Orange);
			stringFormat.Alignment = StringAlignment.Near;
			e.Graphics.DrawString(deviceMode.ToString(), modeFont, _brush_2, GetModeRectangle(), stringFormat);
			_brush_2.Color = infoColor;
			stringFormat.Alignment = StringAlignment.Far;
			e.Graphics.DrawString(inPoint.ToString(), smallFont, _brush_2, GetInRectangle(), stringFormat);
			stringFormat.Alignment = StringAlignment.Far;
			e.Graphics.DrawString(outPoint.ToString(), smallFont, _brush_2, GetOutRectangle(), stringFormat);
			// The port and device are drawn as one string in a fixed area at the top-left.
			String _str = portName + ", " + deviceName;
			stringFormat.Alignment = StringAlignment.Near;
			e.Graphics.DrawString(_str, smallFont, _brush_2, GetPortRectangle(), stringFormat);
			// The mark is a 17 by 10 red box with an "X", near-aligned, in the bottom-left area.
			if (deviceNotResponding) {
				Rectangle _rect = GetErrorRectangle();
				e.Graphics.FillRectangle(Brushes.Red, _rect.X + 1, _rect.Y + 3, 17, 10);
				e.Graphics.DrawString("X", smallFont, _brush_2, _rect, stringFormat);
			}
			_brush_2.Dispose();
		}

		private Rectangle GetTimecodeRectangle()
		{
			Rectangle _rect = DisplayRectangle;
			// For a display rectangle of (0, 0, 300, 60), this gives (150, 20, 150, 20).
			Rectangle _rect_2 = new Rectangle(_rect.Left + _rect.Width / 2, _rect.Top + _rect.Height / 3, _rect.Width / 2, _rect.Height / 3);
			return _rect_2;
		}

		private Rectangle GetInRectangle()
		{
			Rectangle _rect = DisplayRectangle;
			Rectangle _rect_2 = GetTimecodeRectangle();
			// The In area moves to the top third: (150, 0) in the example.
			_rect_2.Y = _rect.Y;
			return _rect_2;
		}

		private Rectangle GetOutRectangle()
		{
			Rectangle _rect_2 = GetTimecodeRectangle();
			// The Out area moves to the bottom third: (150, 40) in the example.
			_rect_2.Y = _rect_2.Bottom;
			return _rect_2;
		}

		private Rectangle GetModeRectangle()
		{
			Rectangle _rect = DisplayRectangle;
			Rectangle _rect_2 = GetTimecodeRectangle();
			// The mode area moves to the left half of the middle third: (0, 20) in the example.
			_rect_2.X = _rect.Left;
			return _rect_2;
		}
		
		private Rectangle GetPortRectangle()
		{
			return new Rectangle(0, 0, 135, 17);
		}

		private Rectangle GetErrorRectangle()
		{
			Rectangle _rect = DisplayRectangle;
			Rectangle _rect_2 = GetTimecodeRectangle();
			_rect_2.X = _rect.Left;
			// The error area moves to the bottom-left, then offsets to (3, 41) in the example.
			_rect_2.Y = _rect_2.Bottom;
			_rect_2.Offset(3, 1);
			return _rect_2;
		}

		private void InvalidateSafe()
		{
			// From another thread, the call is queued to the control's thread with BeginInvoke and
			// then returns without waiting.
			if (InvokeRequired) {
				BeginInvoke(new Engine.Function(InvalidateSafe));
				return;
			}
			Invalidate();
		}

		internal void Reset()
		{
			// This clears the shown values but leaves deviceNotResponding and the fonts as they
			// were.
			inPoint = TimeCode.Empty;
			outPoint = TimeCode.Empty;
			timecode = TimeCode.Empty;
			deviceMode = default(DeviceMode);
			deviceName = "";
			portName = "";
			InvalidateSafe();
		}
	}
}
