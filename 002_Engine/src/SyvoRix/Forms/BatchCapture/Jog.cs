/*
 * A drag control that reports a knob's displacement from centre as scaled values. Pressing inside
 * the knob starts a drag. Mouse moves update a clamped pixel offset and raise OnChange with that
 * offset scaled by RangeX and RangeY. Releasing the mouse snaps the knob back and reports zero.
 * OnPaint reads the same drag fields through GetKnobBounds, so every state change ends with
 * Invalidate to redraw the knob where the mouse handlers left it.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using ComponentModel = System.ComponentModel;

using Elnenor.Forms;
using Elnenor.Forms.Utils;

namespace SyvoRix.Forms.BatchCapture
{        
	public class Jog : Control
	{
		/// <summary>
		/// Selects which axes the drawn knob follows while dragging.
		/// </summary>
		public enum Behaviour {
			Vertical, Horizontal, Both
		}

		private enum DragState {
			None, Left
		}

        public delegate void ChangeHandler(double _valueX, double _valueY);

		/// <summary>
		/// Size of the knob at rest. While dragging, the knob is drawn 4 px smaller on each axis.
		/// </summary>
		private Size knobSize = new Size(24, 18);
		private Point dragStart = Point.Empty;
		private DragState dragState = DragState.None;
		/// <summary>
		/// Pointer displacement from dragStart in pixels, clamped in OnMouseMove and cleared on
		/// mouse down and up.
		/// </summary>
		private Size dragOffset = Size.Empty;
		/// <summary>
		/// The value reported when the knob is pushed fully to one side; the opposite side reports
		/// the negative.
		/// </summary>
		private Double rangeX = 100.0;
		private Double rangeY = 100.0;
		private Behaviour behaviour = Behaviour.Horizontal;
		private ChangeHandler changeHandler;
		private BorderStyle borderStyle = BorderStyle.Fixed3D;
		public event ChangeHandler OnChange {
			add { this.changeHandler = (ChangeHandler)Delegate.Combine(this.changeHandler, value); }
			remove { this.changeHandler = (ChangeHandler)Delegate.Remove(this.changeHandler, value); }
		}
		public BorderStyle BorderStyle {set { borderStyle = value; } get { return borderStyle; }}

		public Jog() : base()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.Selectable | ControlStyles.UserMouse
				| ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint
				| ControlStyles.EnableNotifyMessage | ControlStyles.DoubleBuffer, true);
			DoubleBuffered = true;
			BorderStyle = BorderStyle.Fixed3D;
		}
	
		protected override void OnPaint(PaintEventArgs e)
		{
			Rectangle _rect = new Rectangle(0, 0, Width, Height);
			// The two colours given here are replaced by InterpolationColors below: light at both
			// edges and dark in the middle.
			LinearGradientBrush _brush = new LinearGradientBrush(_rect, SystemColors.Control, SystemColors.ControlDarkDark, LinearGradientMode.Horizontal);
			ColorBlend _cb = new ColorBlend();
			_cb.Colors = new Color[] {MtsControlResources.ControlLightLight, MtsControlResources.ControlDarkDark, MtsControlResources.ControlLightLight};
			_cb.Positions = new float[] {0.0f, 0.5f, 1.0f};
			_brush.InterpolationColors = _cb;
			e.Graphics.FillRectangle(_brush, _rect);
			_brush.Dispose();
			
			MtsUtils.DrawSunkenBorder(e.Graphics, _rect, BorderStyle);
			Rectangle _rect_2 = GetKnobBounds();
			// The knob is drawn after the background and border so it sits on top.
			MtsUtils.DrawRaisedBorder(e.Graphics, _rect_2, System.Windows.Forms.BorderStyle.Fixed3D);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
        }

		private Rectangle GetCenteredKnobRectangle()
		{
			Rectangle _rect = this.DisplayRectangle;
			// With a 124 px wide display rectangle and the 24 px knob, the knob's left edge is at
			// 50.
			int _left = _rect.Left + (_rect.Width -  knobSize.Width) / 2;
			int _top = _rect.Top + (_rect.Height - knobSize.Height) / 2;
			Rectangle _rect_2 = new Rectangle(_left, _top, knobSize.Width, knobSize.Height);
			return _rect_2;
		}

		private Rectangle GetKnobBounds()
		{
			if (dragState == DragState.None)
				return GetCenteredKnobRectangle();
			else
				if (dragState == DragState.Left)	{				
					Rectangle _rect = this.DisplayRectangle;
					// Insetting by 2 px and shrinking by 4 keeps the dragged knob centred on its
					// resting position but drawn smaller.
					int _left = _rect.Left + 2 + (_rect.Width - knobSize.Width) / 2;
					int _top = _rect.Top + 2 + (_rect.Height - knobSize.Height) / 2;
					Rectangle _rect_2 = new Rectangle(_left, _top, knobSize.Width - 4, knobSize.Height - 4);
					// The offset moves the drawn knob only on the axes enabled by behaviour.
					if (behaviour == Behaviour.Horizontal || behaviour == Behaviour.Both)
						_rect_2.X = _left + dragOffset.Width;
					if (behaviour == Behaviour.Vertical || behaviour == Behaviour.Both)
						_rect_2.Y = _top + dragOffset.Height;
					return _rect_2;
				}
			return Rectangle.Inflate(this.DisplayRectangle, -2, -2);
		}

        protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Point _point = new Point(e.X, e.Y);
			// A press outside the knob leaves dragState at None, so the following moves change
			// nothing.
			if (this.GetKnobBounds().Contains(_point))
				dragState = DragState.Left;
			dragStart = _point;
			dragOffset = Size.Empty;
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Point _point = new Point(e.X, e.Y);
			if (dragState == DragState.Left) {
				Size _oldSize = dragOffset;
				Rectangle _rDpRect = DisplayRectangle;
				Rectangle _rDisplayRect = GetCenteredKnobRectangle();
				// The largest offset that keeps the knob inside the control: (124 - 24) / 2 = 50
				// for the example above.
				Int32 _xMax = (_rDpRect.Width - _rDisplayRect.Width) / 2;
				Int32 _yMax = (_rDpRect.Height - _rDisplayRect.Height) / 2;
				dragOffset = new Size(_point.X - dragStart.X, _point.Y - dragStart.Y);
				// This clamps the offset to the range -_xMax to +_xMax.
				if (dragOffset.Width < 0 && dragOffset.Width < -_xMax)
					dragOffset.Width = -_xMax;
				else
					if (dragOffset.Width > 0 && dragOffset.Width > _xMax)
						dragOffset.Width = _xMax;
				if (dragOffset.Height < 0 && dragOffset.Height < -_yMax)
					dragOffset.Height = -_yMax;
				else
					if (dragOffset.Height > 0 && dragOffset.Height > _yMax)
						dragOffset.Height = _yMax;
				this.Cursor = Cursors.Hand;

				// OnChange is raised only when the clamped offset actually changes. Both axes are
				// reported whatever the behaviour mode. A 25 px drag with _xMax 50 and RangeX 100
				// reports 25 * 100 / 50 = 50.
				if (_oldSize != dragOffset)
					if (changeHandler != null) 
						changeHandler(dragOffset.Width * rangeX / _xMax, dragOffset.Height * rangeY / _yMax);
				Invalidate();
			} else
				this.Cursor = Cursors.Default;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			// Only a drag that was started reports the snap back to (0, 0).
			if (dragState == DragState.Left)
				if (changeHandler != null) 
					changeHandler(0.0, 0.0);
			dragState = DragState.None;
			dragStart = Point.Empty;
			dragOffset = Size.Empty;
			Invalidate();
		}

		[ComponentModel.Category("Jog")]
		public Double RangeX {
			set	{ rangeX = value; }
			get { return rangeX; }
		}

		[ComponentModel.Category("Jog")]
		public Double RangeY {
			set	{ rangeY = value; }
			get { return rangeY; }
		}

		[ComponentModel.Category("Jog")]
		public Behaviour BehaviourMode {
			set { behaviour = value; }
			get { return behaviour; }
		}
	}
}
