/*
 * Draws a two-channel level meter as a Windows Forms control: two gradient bars (one in single-bar
 * mode), scaled between Min and Max, with a peak line on each bar and a tick-labelled scale strip
 * between them, laid out horizontally or vertically. A full paint goes from OnPaint into
 * Invalidate, which double-buffers, works out the bar and scale rectangles, stores them in shared
 * RectElem objects and rebuilds their pens. Setting Values instead redraws at once through
 * InvalidateWhenValueChanged, which reuses those cached rectangles and pens, so a full paint has
 * to happen first. A right-click opens either a per-channel menu that raises events or a menu of
 * preset ranges that set Min.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Engine.Controls {
	public class Vumeter : Control {
		private bool m_Vertical;
		private bool m_SingleBar;
		/// <summary>
		/// X holds the first channel's level and Y the second's, in the same units as Min and Max;
		/// single-bar mode draws only Y.
		/// </summary>
		protected Point m_Values;
		/// <summary>
		/// Max and Min bound the scale. Their setters keep Max strictly above Min, so the (Max -
		/// Min) divisor in every level calculation stays positive.
		/// </summary>
		private int m_Max;
		private int m_Min;
		private int m_RedThreshold;
		private int m_OrangeThreshold;
		private Color m_ColorLow;
		private Color m_ColorMedium;
		private Color m_ColorHigh;
		/// <summary>
		/// The inactive alpha dims the full-range background pass and the active alpha paints the
		/// filled part. The drawing methods tell the two passes apart only by comparing the alpha
		/// they are given with the active value.
		/// </summary>
		private int m_ColorAlphaInactive;
		private int m_ColorAlphaActive;
		private Color m_PeakColor;
		private bool m_ValueDisplay;
		/// <summary>
		/// Each coordinate of the two padding points feeds a different edge. In horizontal layout
		/// m_PaddingHorizontal.X is the left inset, .Y the right inset, and m_PaddingVertical.Y the
		/// top inset. In vertical layout m_PaddingVertical.Y is the left inset,
		/// m_PaddingHorizontal.Y the top and m_PaddingHorizontal.X the bottom.
		/// </summary>
		private Point m_PaddingVertical;
		private Point m_PaddingHorizontal;
		/// <summary>
		/// Scale strip rectangle cached by the last full paint and reused by the value-change
		/// redraw.
		/// </summary>
		private Rectangle m_valueBarRect;
		private System.ComponentModel.Container components;
		private ContextMenu m_RightClickMenu;
		private MenuItem menuItem1;
		private MenuItem menuItem2;
		private MenuItem menuItem3;
		private MenuItem menuItem4;
		private MenuItem menuItem5;
		private MenuItem menuItem6;
		private MenuItem menuItem7;
		/// <summary>
		/// Per-bar cache of rectangle, gradient brushes and pens. The full paint fills it; the
		/// value-change redraw and the right-click hit test read it.
		/// </summary>
		private RectElem m_RightRE = new RectElem();
		private RectElem m_LeftRE = new RectElem();
		private Font m_UserSelectedFont;
		/// <summary>
		/// Both fonts are rebuilt on every full paint from m_UserSelectedFont, and are smaller in
		/// vertical layout.
		/// </summary>
		private Font m_ValueBarFont;
		private Font m_HorizontalPadFont;
		private int m_ValueBarHeight;
		private ContextMenu m_mnuChannel;
		private bool m_EnableChannelMenu;
		/// <summary>
		/// 1 for the first channel's bar, 2 for the second. OnMouseUp sets it just before the
		/// channel menu opens, and both channel events receive it.
		/// </summary>
		private int m_ClickedChannel;
		private string m_FirstChannelName = "L";
		private string m_SecondChannelName = "R";
		private bool m_FirstChEnabled = true;
		private bool m_SecondChEnabled = true;
		private int m_FirstChNo = 1;
		/// <summary>
		/// A SecondChNo of 0 stops the channel menu from opening for the second bar.
		/// </summary>
		private int m_SecondChNo = 2;
		/// <summary>
		/// Static, so one caption serves every instance. It is read only when a control builds its
		/// channel menu for the first time.
		/// </summary>
		private static string s_strEnable;
		private bool m_EnableContextMenu = true;
		private StringFormat m_horizontalSubTextFormat = new StringFormat() { Alignment = StringAlignment.Near, LineAlignment = StringAlignment.Center };
		private StringFormat m_verticalSubTextFormat = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
		/// <summary>
		/// DrawSubText recolours this brush whenever ForeColor has changed since the last draw.
		/// </summary>
		private SolidBrush m_ForeColorBrush;

		/// <summary>
		/// InitializeComponent and createMenu run first. The rest sets defaults: a -90..0 range
		/// with both levels at the bottom, paddings, and a 20-pixel scale strip on the 200x32 size
		/// set by InitializeComponent.
		/// </summary>
		public Vumeter() {
			this.InitializeComponent();
			this.createMenu();
			this.m_RedThreshold = -6;
			this.m_OrangeThreshold = -12;

			this.SetStyle( ControlStyles.ResizeRedraw, true );

			this.m_Vertical = false;

			this.m_Max = 0;
			this.m_Min = -90;

			this.m_Values.X = -90;
			this.m_Values.Y = -90;

			this.m_PaddingVertical = new Point( 1, 2 );
			this.m_PaddingHorizontal = new Point( 15, 2 );

			this.m_ValueBarHeight = 20;

			this.m_ColorLow = Color.LightBlue;
			this.m_ColorMedium = Color.Pink;
			this.m_ColorHigh = Color.Red;

			this.m_ColorAlphaActive = 255;
			this.m_ColorAlphaInactive = 100;

			this.m_PeakColor = Color.White;

			// All three font fields start as the control's Font; each full paint replaces the
			// scale and label fonts.
			this.m_HorizontalPadFont = this.m_UserSelectedFont = this.m_ValueBarFont = Font;

			this.m_ValueDisplay = false;

			// Falls back to white when ForeColor is empty.
			this.m_ForeColorBrush = new SolidBrush( ForeColor.IsEmpty ? Color.White : ForeColor );
		}

		/// <summary>
		/// Raised when the channel menu's single item is clicked, with the clicked channel number.
		/// The control changes no enabled flag itself, so the handler decides what the click does.
		/// </summary>
		public event VumeterChannelEventHandler ChannelMenuClick;

		/// <summary>
		/// Raised before the channel menu is shown, so a handler can update FirstChEnabled or
		/// SecondChEnabled in time for the check mark that is set right after.
		/// </summary>
		public event VumeterChannelEventHandler BeforeOpenChannelMenu;

		protected override void Dispose( bool disposing ) {
			if ( disposing && this.components != null )
				this.components.Dispose();

			base.Dispose( disposing );
		}

		private void InitializeComponent() {
			this.SuspendLayout();
			// 
			// Vumeter
			// 
			this.Name = "Vumeter";
			this.Size = new System.Drawing.Size( 200, 32 );
			this.ResumeLayout( false );

		}

		/// <summary>
		/// Write-only. Set it before a control opens its channel menu for the first time, because
		/// later changes do not reach an item that has already been built.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public static string EnableText {
			set { s_strEnable = value; }
		}

		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool EnableContextMenu {
			get { return this.m_EnableContextMenu; }
			set { this.m_EnableContextMenu = value; }
		}

		public int FirstChNo {
			get { return this.m_FirstChNo; }
			set { this.m_FirstChNo = value; }
		}

		public int SecondChNo {
			get { return this.m_SecondChNo; }
			set { this.m_SecondChNo = value; }
		}

		public bool FirstChEnabled {
			get { return this.m_FirstChEnabled; }
			set { this.m_FirstChEnabled = value; }
		}

		public bool SecondChEnabled {
			get { return this.m_SecondChEnabled; }
			set { this.m_SecondChEnabled = value; }
		}

		public bool EnableChannelMenu {
			get { return this.m_EnableChannelMenu; }
			set { this.m_EnableChannelMenu = value; }
		}

		/// <summary>
		/// Setting a value paints immediately on a Graphics from CreateGraphics through the cached
		/// path in InvalidateWhenValueChanged, rather than queuing a repaint. That Graphics is
		/// disposed after the call.
		/// </summary>
		public Point Values {
			get { return this.m_Values; }
			set {
				this.m_Values = value;
				using ( var graphics = this.CreateGraphics() )
					this.InvalidateWhenValueChanged( new PaintEventArgs( graphics, ClientRectangle ) );
			}
		}

		public bool Vertical {
			get { return this.m_Vertical; }
			set {
				this.m_Vertical = value;
				this.Invalidate();
			}
		}

		public int RedThreshold {
			get { return this.m_RedThreshold; }
			set {
				this.m_RedThreshold = value;
				this.Invalidate();
			}
		}

		public int OrangeThreshold {
			get { return this.m_OrangeThreshold; }
			set {
				this.m_OrangeThreshold = value;
				this.Invalidate();
			}
		}

		public Color ColorMedium {
			get { return this.m_ColorMedium; }
			set {
				this.m_ColorMedium = value;
				this.Invalidate();
			}
		}

		public Color ColorLow {
			get { return this.m_ColorLow; }
			set {
				this.m_ColorLow = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Copies the coordinates into the existing point; see m_PaddingHorizontal for which edge
		/// each one controls.
		/// </summary>
		public Point HorizontalPadding {
			get { return this.m_PaddingHorizontal; }
			set {
				this.m_PaddingHorizontal.X = value.X;
				this.m_PaddingHorizontal.Y = value.Y;
				this.Invalidate();
			}
		}

		public int ValueBarHeight {
			get { return this.m_ValueBarHeight; }
			set {
				this.m_ValueBarHeight = value;
				this.Invalidate();
			}
		}

		public Point VericalPadding {
			get { return this.m_PaddingVertical; }
			set {
				this.m_PaddingVertical.X = value.X;
				this.m_PaddingVertical.Y = value.Y;
				this.Invalidate();
			}
		}

		public Color ColorHigh {
			get { return this.m_ColorHigh; }
			set {
				this.m_ColorHigh = value;
				this.Invalidate();
			}
		}

		public int ColorAlphaInactive {
			get { return this.m_ColorAlphaInactive; }
			set {
				this.m_ColorAlphaInactive = value;
				this.Invalidate();
			}
		}

		public int ColorAlphaActive {
			get { return this.m_ColorAlphaActive; }
			set {
				this.m_ColorAlphaActive = value;
				this.Invalidate();
			}
		}

		public Color PeakColor {
			get { return this.m_PeakColor; }
			set {
				this.m_PeakColor = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// A value not above Min is ignored, but the control still repaints. For example, with Min
		/// -90, setting Max to -95 leaves Max unchanged; to move the range below the current Min,
		/// lower Min first.
		/// </summary>
		public int Max {
			get { return this.m_Max; }
			set {
				if ( value > this.m_Min )
					this.m_Max = value;

				this.Invalidate();
			}
		}

		/// <summary>
		/// Mirror of Max: a value is accepted only while it is below Max. With Max at 0, setting
		/// Min to 0 is ignored, while every range preset is accepted.
		/// </summary>
		public int Min {
			get { return this.m_Min; }
			set {
				if ( this.m_Max > value )
					this.m_Min = value;

				this.Invalidate();
			}
		}

		public bool ValueDisplay {
			get { return this.m_ValueDisplay; }
			set {
				this.m_ValueDisplay = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Neither SingleBar nor the channel names trigger a repaint; a change shows on the next
		/// full paint.
		/// </summary>
		public bool SingleBar {
			get { return this.m_SingleBar; }
			set { this.m_SingleBar = value; }
		}

		public string FirstChannelName {
			get { return this.m_FirstChannelName; }
			set { this.m_FirstChannelName = value; }
		}

		public string SecondChannelName {
			get { return this.m_SecondChannelName; }
			set { this.m_SecondChannelName = value; }
		}

		/// <summary>
		/// Left (first-channel) bar. In single-bar mode it collapses to zero width or height, so
		/// nothing is drawn into it and it never contains a click.
		/// </summary>
		private Rectangle RectangleLeft {
			get {
				var clietnRect = ClientRectangle;
				if ( this.m_SingleBar ) {
					if ( this.m_Vertical )
						clietnRect.Width = 0;
					else
						clietnRect.Height = 0;
					return clietnRect;
				}

				if ( !this.Vertical ) {
					// Horizontal: the height left after the vertical paddings and the scale strip
					// is split between the two bars. With the default 200x32 size, (32 - 3 - 20) /
					// 2 = 4 by integer division, giving a rectangle at (15, 2) of 183 by 4.
					var height = ( clietnRect.Height - ( this.m_PaddingVertical.X + this.m_PaddingVertical.Y ) - this.m_ValueBarHeight ) / 2;
					return new Rectangle( this.m_PaddingHorizontal.X, this.m_PaddingVertical.Y, clietnRect.Width - ( this.m_PaddingHorizontal.X + this.m_PaddingHorizontal.Y ), height );
				}
				else {
					// Vertical: the width left after the paddings, the scale strip and an 8-pixel
					// gap is halved. For example, a 60x200 control gives (60 - 3 - 20 - 8) / 2 =
					// 14, a bar at (2, 2) of 14 by 183.
					var width = ( clietnRect.Width - ( this.m_PaddingVertical.X + this.m_PaddingVertical.Y ) - this.m_ValueBarHeight - ( this.m_SingleBar ? 0 : 8 ) ) / ( this.m_SingleBar ? 1 : 2 );
					var height = clietnRect.Height - ( this.m_PaddingHorizontal.Y + this.m_PaddingHorizontal.X );

					return new Rectangle( this.m_PaddingVertical.Y, this.m_PaddingHorizontal.Y,
						width, height );
				}
			}
		}

		/// <summary>
		/// Right (second-channel) bar, which is also the one drawn in single-bar mode. It repeats
		/// the size arithmetic of RectangleLeft so both bars match.
		/// </summary>
		private Rectangle RectangleRight {
			get {
				var clietnRect = ClientRectangle;
				if ( !this.Vertical ) {
					var height = ( clietnRect.Height - ( this.m_PaddingVertical.X + this.m_PaddingVertical.Y ) - this.m_ValueBarHeight ) / 2;
					// Placed below the scale strip: with the defaults its top is 2 + 4 + 20 = 26.
					return new Rectangle( this.m_PaddingHorizontal.X, this.m_PaddingHorizontal.Y + height + this.m_ValueBarHeight, clietnRect.Width - ( this.m_PaddingHorizontal.X + this.m_PaddingHorizontal.Y ), height );
				}
				else {
					var width = ( clietnRect.Width - ( this.m_PaddingVertical.X + this.m_PaddingVertical.Y ) - this.m_ValueBarHeight - ( this.m_SingleBar ? 0 : 8 ) ) / ( this.m_SingleBar ? 1 : 2 );
					var height = clietnRect.Height - ( this.m_PaddingHorizontal.Y + this.m_PaddingHorizontal.X );

					// Starts after the left bar, the 8-pixel gap and the strip. In the 60x200
					// example x = 2 + 14 + 8 + 20 = 44, which is where the vertical scale strip
					// ends.
					return new Rectangle( this.m_PaddingVertical.Y + ( this.m_SingleBar ? 0 : width + 8 ) + this.m_ValueBarHeight, this.m_PaddingHorizontal.Y,
						width, height );
				}
			}
		}

		/// <summary>
		/// Scale strip between the bars. Horizontally it is centred in the height left by the
		/// paddings: for the defaults the top is (32 - 3 - 20) / 2 + 2 = 6, so it fills rows 6 to
		/// 25 between the two bars.
		/// </summary>
		private Rectangle ValueBar {
			get {
				var clientRect = ClientRectangle;
				if ( !this.m_Vertical ) {
					var top = ( ( clientRect.Height - ( this.m_PaddingVertical.X + this.m_PaddingVertical.Y ) - this.m_ValueBarHeight ) / 2 ) + this.m_PaddingVertical.Y;
					var width = clientRect.Width - this.m_PaddingHorizontal.Y - this.m_PaddingHorizontal.X;
					return new Rectangle( this.m_PaddingHorizontal.X, top, width, this.m_ValueBarHeight );
				}
				else {
					var height = clientRect.Height - ( this.m_PaddingHorizontal.Y + this.m_PaddingHorizontal.X );
					// Vertically it starts at the left bar's right edge and is widened by 8 (4 in
					// single-bar mode) to span the gap; in the 60x200 example it runs from 16 to
					// 44.
					return new Rectangle( this.RectangleLeft.Right, this.m_PaddingHorizontal.Y, this.m_ValueBarHeight + ( this.m_SingleBar ? 4 : 8 ), height );
				}
			}
		}

		/// <summary>
		/// Only the empty menu is made here; addMenuElements adds its items on the first popup.
		/// </summary>
		private void createMenu() {
			this.m_RightClickMenu = new ContextMenu();
			this.m_RightClickMenu.Popup += new EventHandler( this.m_RightClickMenu_Popup );
		}

		/// <summary>
		/// Called from OnMouseUp after m_ClickedChannel is set. The menu is created once and
		/// reused, and only its check mark is refreshed each time it opens.
		/// </summary>
		private void showChannelMenu( Point pos, bool forRight ) {
			// No menu opens for the second bar when its channel number is 0.
			if ( this.m_ClickedChannel == 2 && this.m_SecondChNo == 0 )
				return;
			if ( this.BeforeOpenChannelMenu != null )
				this.BeforeOpenChannelMenu( this, this.m_ClickedChannel );

			if ( this.m_mnuChannel == null ) {
				this.m_mnuChannel = new ContextMenu();
				// The caption is read from s_strEnable only here, when the menu is first created.
				var menuItem = new MenuItem( s_strEnable, new EventHandler( this.EnableChannel_Click ) );
				this.m_mnuChannel.MenuItems.Add( menuItem );
			}

			if ( this.m_ClickedChannel == 1 )
				this.m_mnuChannel.MenuItems[0].Checked = this.m_FirstChEnabled;
			else
				this.m_mnuChannel.MenuItems[0].Checked = this.m_SecondChEnabled;

			this.m_mnuChannel.Show( this, pos );
		}

		/// <summary>
		/// Only raises ChannelMenuClick with the stored channel; toggling any enabled flag is left
		/// to the handler.
		/// </summary>
		private void EnableChannel_Click( object sender, EventArgs e ) {
			if ( this.ChannelMenuClick != null )
				this.ChannelMenuClick( this, this.m_ClickedChannel );
		}

		private void DisableChannel_Click( object sender, EventArgs e ) {
			if ( this.ChannelMenuClick != null )
				this.ChannelMenuClick( this, this.m_ClickedChannel );
		}

		private void m_RightClickMenu_Popup( object sender, EventArgs e ) {
			this.addMenuElements();
		}

		/// <summary>
		/// Builds the range presets once; the count check keeps later popups from adding a second
		/// set.
		/// </summary>
		private void addMenuElements() {
			if ( this.m_RightClickMenu.MenuItems.Count > 0 ) return;

			this.menuItem1 = new MenuItem();
			this.menuItem2 = new MenuItem();
			this.menuItem3 = new MenuItem();
			this.menuItem4 = new MenuItem();
			this.menuItem5 = new MenuItem();
			this.menuItem6 = new MenuItem();
			this.menuItem7 = new MenuItem();
			this.m_RightClickMenu.MenuItems.AddRange( new MenuItem[]
			{
				this.menuItem1,
				this.menuItem2,
				this.menuItem3,
				this.menuItem4,
				this.menuItem5,
				this.menuItem6,
				this.menuItem7
			} );
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 0;
			// Each preset changes only Min (see the menuItemN_Click handlers). The 0 dB in the
			// captions matches the default Max.
			this.menuItem1.Text = "-18 dB to 0 dB";
			this.menuItem1.Click += new EventHandler( this.menuItem1_Click );
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "-24 dB to 0 dB";
			this.menuItem2.Click += new EventHandler( this.menuItem2_Click );
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "-30 dB to 0 dB";
			this.menuItem3.Click += new EventHandler( this.menuItem3_Click );
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 3;
			this.menuItem4.Text = "-42 dB to 0 dB";
			this.menuItem4.Click += new System.EventHandler( this.menuItem4_Click );
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 4;
			this.menuItem5.Text = "-54 dB to 0 dB";
			this.menuItem5.Click += new EventHandler( this.menuItem5_Click );
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 5;
			this.menuItem6.Text = "-72 dB to 0 dB";
			this.menuItem6.Click += new EventHandler( this.menuItem6_Click );
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 6;
			this.menuItem7.Text = "-90 dB to 0 dB";
			this.menuItem7.Click += new EventHandler( this.menuItem7_Click );
		}

		/// <summary>
		/// Every paint goes through the buffered full redraw in Invalidate(PaintEventArgs). The
		/// base OnPaint is not called, so Paint event subscribers are not raised.
		/// </summary>
		protected override void OnPaint( PaintEventArgs e ) {
			this.Invalidate( e );
		}

		/// <summary>
		/// Right-button releases are handled here and never reach base.OnMouseUp, and the hit test
		/// uses the bar rectangles from the last full paint. A click on a bar opens the channel
		/// menu when EnableChannelMenu is set; otherwise the range menu opens if EnableContextMenu
		/// allows it.
		/// </summary>
		protected override void OnMouseUp( MouseEventArgs e ) {
			if ( e.Button == MouseButtons.Right ) {
				if ( this.m_EnableChannelMenu ) {
					if ( this.m_LeftRE.m_fullRect.Contains( e.Location ) ) {
						this.m_ClickedChannel = 1;
						this.showChannelMenu( e.Location, false );
					}
					else if ( this.m_RightRE.m_fullRect.Contains( e.Location ) ) {
						this.m_ClickedChannel = 2;
						this.showChannelMenu( e.Location, true );
					}
					else if ( this.m_EnableContextMenu )
						this.m_RightClickMenu.Show( this, e.Location );
				}
				else if ( this.m_EnableContextMenu )
					this.m_RightClickMenu.Show( this, e.Location );
				return;
			}
			base.OnMouseUp( e );
		}

		/// <summary>
		/// Synchronized locks on this instance, so this method and InvalidateWhenValueChanged never
		/// run at the same time on one control while one of them rewrites the shared pens and
		/// rectangles.
		/// </summary>
		[MethodImpl( MethodImplOptions.Synchronized )]
		protected void Invalidate( PaintEventArgs _e ) {
			if ( _e.Graphics == null )
				return;
			// A zero-width or zero-height clip ends the paint before any buffer is allocated.
			if ( _e.ClipRectangle.Width == 0 || _e.ClipRectangle.Height == 0 )
				return;

			// Draws into an off-screen buffer cleared to BackColor, then copies it to the screen
			// in one Render at the end, so the layered passes never show half-drawn.
			var bufferGraphics = BufferedGraphicsManager.Current.Allocate( _e.Graphics, _e.ClipRectangle );
			var e = new PaintEventArgs( bufferGraphics.Graphics, _e.ClipRectangle );
			bufferGraphics.Graphics.Clear( this.BackColor );

			// Rectangles are worked out here from the current size and settings, then cached for
			// the value-change redraw and the mouse hit tests.
			this.m_LeftRE.m_fullRect = this.RectangleLeft;
			this.m_RightRE.m_fullRect = this.RectangleRight;
			this.m_valueBarRect = this.ValueBar;

			// Layer order matters: a dim full-length pass (value = Max) for each bar, then the
			// bright pass up to the current level, then the peak lines, then the scale and labels
			// on top. The dim passes also create the inactive pens that InvalidateWhenValueChanged
			// later reuses.
			if ( !this.m_SingleBar )
				this.DrawLevelsRE( e, this.m_ColorAlphaInactive, this.m_Max, this.m_LeftRE );

			this.DrawLevelsRE( e, this.m_ColorAlphaInactive, this.m_Max, this.m_RightRE );

			if ( !this.m_SingleBar )
				this.DrawLevelsRE( e, this.m_ColorAlphaActive, this.m_Values.X, this.m_LeftRE );

			this.DrawLevelsRE( e, this.m_ColorAlphaActive, this.m_Values.Y, this.m_RightRE );

			if ( !this.m_SingleBar )
				this.DrawPeak( e, this.m_Values.X, this.m_LeftRE.m_fullRect );

			this.DrawPeak( e, this.m_Values.Y, this.m_RightRE.m_fullRect );

			// New fonts are allocated on every paint. Vertical layout shrinks the scale labels to
			// 70% and the channel labels to 80% of the chosen font.
			if ( this.m_Vertical == false ) {
				this.m_ValueBarFont = new Font( this.m_UserSelectedFont.FontFamily, this.m_UserSelectedFont.Size );
				this.m_HorizontalPadFont = new Font( this.m_UserSelectedFont.FontFamily, this.m_UserSelectedFont.Size );
			}
			else {
				this.m_ValueBarFont = new Font( this.m_UserSelectedFont.FontFamily, this.m_UserSelectedFont.Size * 0.7f );
				this.m_HorizontalPadFont = new Font( this.m_UserSelectedFont.FontFamily, this.m_UserSelectedFont.Size * 0.8f );
			}

			//Draw the decible bars
			this.DrawDecibelBars( e, this.m_valueBarRect, 6 );

			// Channel names are drawn only when there are two bars; the "dB" caption labels the
			// scale strip in both modes.
			if ( !this.m_SingleBar ) {
				DrawSubText( e, this.m_LeftRE.m_fullRect, this.m_FirstChannelName, true );
				DrawSubText( e, this.m_RightRE.m_fullRect, this.m_SecondChannelName, true );
			}
			DrawSubText( e, this.m_valueBarRect, "dB", false );
			bufferGraphics.Render();
			bufferGraphics.Dispose();
		}

		[MethodImpl( MethodImplOptions.Synchronized )]
		protected void InvalidateWhenValueChanged( PaintEventArgs _e ) {
			if ( _e.Graphics == null )
				return;
			if ( _e.ClipRectangle.Width == 0 || _e.ClipRectangle.Height == 0 )
				return;
			// The right rectangle stays empty until the first full paint, so values set before
			// then are not drawn; that same paint creates the pens this path needs.
			if ( this.m_RightRE.m_fullRect.IsEmpty ) return;

			var bufferGraphics = BufferedGraphicsManager.Current.Allocate( _e.Graphics, _e.ClipRectangle );
			var e = new PaintEventArgs( bufferGraphics.Graphics, _e.ClipRectangle );
			bufferGraphics.Graphics.Clear( this.BackColor );

			if ( !this.m_SingleBar )
				this.DrawLevelsWhenValueChanged( e, this.m_ColorAlphaInactive, this.m_Max, this.m_LeftRE );

			this.DrawLevelsWhenValueChanged( e, this.m_ColorAlphaInactive, this.m_Max, this.m_RightRE );

			if ( !this.m_SingleBar )
				this.DrawLevelsWhenValueChanged( e, this.m_ColorAlphaActive, this.m_Values.X, this.m_LeftRE );

			this.DrawLevelsWhenValueChanged( e, this.m_ColorAlphaActive, this.m_Values.Y, this.m_RightRE );

			if ( !this.m_SingleBar )
				this.DrawPeak( e, this.m_Values.X, this.m_LeftRE.m_fullRect );

			this.DrawPeak( e, this.m_Values.Y, this.m_RightRE.m_fullRect );

			//Draw the decible bars
			this.DrawDecibelBars( e, this.m_valueBarRect, 6 );

			if ( !this.m_SingleBar ) {
				DrawSubText( e, this.m_LeftRE.m_fullRect, this.m_FirstChannelName, true );
				DrawSubText( e, this.m_RightRE.m_fullRect, this.m_SecondChannelName, true );
			}
			DrawSubText( e, this.m_valueBarRect, "dB", false );
			bufferGraphics.Render();
			bufferGraphics.Dispose();
		}

		/// <summary>
		/// Fills one bar up to _value by clipping to the filled fraction, then drawing a thick
		/// dashed gradient line along the whole bar, so only the part inside the clip shows, as
		/// segments. The brush and pen are rebuilt on each call and stored in re, where
		/// DrawLevelsWhenValueChanged picks them up.
		/// </summary>
		private void DrawLevelsRE( PaintEventArgs _e, int _alpha, int _value, RectElem re ) {
			// Calculate what percentage of the rectangle to fill based on level
			if ( !this.m_Vertical ) {
				var range = re.m_fullRect.Width;
				// Fraction of the range: with Min -90, Max 0 and _value -45 it is 45 / 90 = 0.5,
				// so a 183-pixel bar is clipped to 91 pixels.
				var percentRange = ( ( _value - this.m_Min ) * 1.0 / ( this.m_Max - this.m_Min ) );
				var dspRect = new Rectangle( re.m_fullRect.Left, re.m_fullRect.Top, (int)( range * percentRange ), re.m_fullRect.Height );
				var tmpRect = _e.ClipRectangle;
				_e.Graphics.SetClip( dspRect );

				// The active and inactive passes differ only in alpha, and the pass is identified
				// by comparing _alpha with ColorAlphaActive. If the two alpha settings are equal,
				// both passes build the active pen.
				if ( _alpha == this.m_ColorAlphaActive ) {
					re.FullActiveBrush = new LinearGradientBrush( re.m_fullRect, Color.FromArgb( _alpha, this.m_ColorLow ), Color.FromArgb( _alpha, this.m_ColorHigh ), LinearGradientMode.Horizontal );
					var Interl = new ColorBlend( 4 );
					// Horizontal gradient: the low colour up to 80% of the bar, medium at 90%,
					// high at the right end.
					Interl.Positions = new[] { 0.0f, 0.8f, 0.9f, 1.0f };
					Interl.Colors = new[] { Color.FromArgb( _alpha, ColorLow ), Color.FromArgb( _alpha, ColorLow ), Color.FromArgb( _alpha, ColorMedium ), Color.FromArgb( _alpha, ColorHigh ) };
					re.FullActiveBrush.InterpolationColors = Interl;
					re.FullActiveBrush.WrapMode = WrapMode.TileFlipXY;
					re.PenActive = new Pen( re.FullActiveBrush, 10.0f );
					// GDI+ scales dash lengths by pen width, so this pattern on a 10-pixel pen
					// gives 3-pixel dashes with 1-pixel gaps (6 and 2 on the 20-pixel vertical
					// pen).
					re.PenActive.DashPattern = new[] { 0.3f, 0.1f };
					re.PenActive.DashStyle = DashStyle.Custom;
					re.PenActive.DashOffset = 0f;
					re.PenActive.Alignment = PenAlignment.Right;
				}
				else {
					re.FullInActiveBrush = new LinearGradientBrush( re.m_fullRect, Color.FromArgb( _alpha, this.m_ColorLow ), Color.FromArgb( _alpha, this.m_ColorHigh ), LinearGradientMode.Horizontal );
					var Interl = new ColorBlend( 4 );
					Interl.Positions = new[] { 0.0f, 0.8f, 0.9f, 1.0f };
					Interl.Colors = new[] { Color.FromArgb( _alpha, this.m_ColorLow ), Color.FromArgb( _alpha, this.m_ColorLow ), Color.FromArgb( _alpha, this.m_ColorMedium ), Color.FromArgb( _alpha, this.m_ColorHigh ) };
					re.FullInActiveBrush.InterpolationColors = Interl;
					re.FullInActiveBrush.WrapMode = WrapMode.TileFlipXY;
					re.PenInActive = new Pen( re.FullInActiveBrush, 10.0f );
					re.PenInActive.DashPattern = new[] { 0.3f, 0.1f };
					re.PenInActive.DashStyle = DashStyle.Custom;
					re.PenInActive.DashOffset = 0f;
					re.PenInActive.Alignment = PenAlignment.Right;
				}
				var d = re.m_fullRect;
				var pen = _alpha == this.m_ColorAlphaActive ? re.PenActive : re.PenInActive;
				// The line runs 2 pixels below the bar's top across its full length, and the clip
				// set above limits what shows to the filled part.
				_e.Graphics.DrawLine( pen, d.X, d.Y + 2, d.Right, d.Y + 2 );
				// Restores the clip from the event's clip rectangle so later layers are not
				// confined to this bar.
				_e.Graphics.SetClip( tmpRect );
				return;
			}
			else {

				//Get Rectangle
				var width = re.m_fullRect.Width;
				var height = re.m_fullRect.Height;

				// Same fraction as the horizontal case, applied to the height and measured up from
				// the bottom edge.
				var PercentRange = ( ( _value - this.m_Min ) * 1.0 / ( this.m_Max - this.m_Min ) );

				// We must invert the Y co-ordinate, so we can do the scaling correctly
				var rect = new Rectangle( re.m_fullRect.Left, re.m_fullRect.Bottom - (int)( height * PercentRange ), width, (int)( height * PercentRange ) );
				var oldClip = _e.ClipRectangle;
				_e.Graphics.SetClip( rect );
				if ( _alpha == this.m_ColorAlphaActive ) {
					re.FullActiveBrush = new LinearGradientBrush( re.m_fullRect, Color.FromArgb( _alpha, this.m_ColorLow ), Color.FromArgb( _alpha, this.m_ColorHigh ), LinearGradientMode.Vertical );
					var Interl = new ColorBlend( 4 );
					// The vertical gradient runs top to bottom, so the stops are reversed: high at
					// the top, medium at 10%, low from 20% downward.
					Interl.Positions = new[] { 0.0f, 0.1f, 0.2f, 1.0f };
					Interl.Colors = new[] { Color.FromArgb( _alpha, this.m_ColorHigh ), Color.FromArgb( _alpha, this.m_ColorMedium ), Color.FromArgb( _alpha, this.m_ColorLow ), Color.FromArgb( _alpha, this.m_ColorLow ) };
					re.FullActiveBrush.InterpolationColors = Interl;
					re.PenActive = new Pen( re.FullActiveBrush, 20.0f );
					re.PenActive.DashPattern = new[] { 0.3f, 0.1f };
					re.PenActive.DashStyle = DashStyle.Custom;
					re.PenActive.DashOffset = 0f;
					re.PenActive.Alignment = PenAlignment.Right;
				}
				else {
					re.FullInActiveBrush = new LinearGradientBrush( re.m_fullRect, Color.FromArgb( _alpha, this.m_ColorLow ), Color.FromArgb( _alpha, this.m_ColorHigh ), LinearGradientMode.Vertical );
					var Interl = new ColorBlend( 4 );
					Interl.Positions = new[] { 0.0f, 0.1f, 0.2f, 1.0f };
					Interl.Colors = new[] { Color.FromArgb( _alpha, this.m_ColorHigh ), Color.FromArgb( _alpha, this.m_ColorMedium ), Color.FromArgb( _alpha, this.m_ColorLow ), Color.FromArgb( _alpha, this.m_ColorLow ) };
					re.FullInActiveBrush.InterpolationColors = Interl;
					re.PenInActive = new Pen( re.FullInActiveBrush, 20.0f );
					re.PenInActive.DashPattern = new[] { 0.3f, 0.1f };
					re.PenInActive.DashStyle = DashStyle.Custom;
					re.PenInActive.DashOffset = 0f;
					re.PenInActive.Alignment = PenAlignment.Right;
				}

				var rectX = re.m_fullRect;
				var pen = _alpha == this.m_ColorAlphaActive ? re.PenActive : re.PenInActive;
				// Drawn from bottom to top, 11 pixels in from the bar's left edge, with the
				// 20-pixel pen.
				_e.Graphics.DrawLine( pen, rectX.X + 11, rectX.Bottom, rectX.X + 11, rectX.Y );
				_e.Graphics.SetClip( oldClip );

			} // End the Else Statement
		}

		/// <summary>
		/// Same clip-then-draw fill as DrawLevelsRE, but using the pens already stored in re, so no
		/// brush or pen is created. It depends on an earlier DrawLevelsRE call for the same bar and
		/// pass.
		/// </summary>
		private void DrawLevelsWhenValueChanged( PaintEventArgs _e, int _alpha, int _value, RectElem re ) {
			var oldClip = _e.ClipRectangle;

			Rectangle rect;
			var width = re.m_fullRect.Width;
			// Go vertical or horizontal?
			if ( !this.m_Vertical ) {
				// Calculate what percentage of the rectangle to fill based on level
				var PercentRange = ( ( _value - this.m_Min ) * 1.0 / ( this.m_Max - this.m_Min ) );

				rect = new Rectangle( re.m_fullRect.Left, re.m_fullRect.Top, (int)( width * PercentRange ), re.m_fullRect.Height );

			}
			else {
				var height = re.m_fullRect.Height;
				var PercentRange = ( ( _value - this.m_Min ) * 1.0 / ( this.m_Max - this.m_Min ) );

				// We must invert the Y co-ordinate, so we can do the scaling correctly
				rect = new Rectangle( re.m_fullRect.Left, re.m_fullRect.Bottom - (int)( height * PercentRange ), width, (int)( height * PercentRange ) );
			}
			_e.Graphics.SetClip( rect );

			var r = re.m_fullRect;
			var pen = _alpha == this.m_ColorAlphaActive ? re.PenActive : re.PenInActive;
			if ( !this.m_Vertical )
				_e.Graphics.DrawLine( pen, r.X, r.Y + 2, r.Right, r.Y + 2 );
			else
				_e.Graphics.DrawLine( pen, r.X + 11, r.Bottom, r.X + 11, r.Y );
			_e.Graphics.SetClip( oldClip );
		}

		/// <summary>
		/// Draws a 2-pixel line across the bar at the level's position; levels below Min are
		/// skipped.
		/// </summary>
		private void DrawPeak( PaintEventArgs _e, int _value, Rectangle _rectangle ) {
			if ( !this.m_Vertical ) {
				if ( _value < this.m_Min ) {
					return;
				}

				var peakPen = new Pen( this.m_PeakColor, 2 );
				var position = _rectangle.Left + (int)( _rectangle.Width * ( ( _value - this.m_Min ) * 1.0 / ( this.m_Max - this.m_Min ) ) );
				// A peak exactly on the left or right edge is moved 2 pixels inward so the whole
				// line stays inside the bar. For example, _value equal to Min gives position =
				// Left, drawn at Left + 2.
				_e.Graphics.DrawLine( peakPen, new Point( position == _rectangle.Left ? position + 2 : ( position == _rectangle.Right ? position - 2 : position ), _rectangle.Top + 1 ), new Point( position == _rectangle.Left ? position + 2 : ( position == _rectangle.Right ? position - 2 : position ), _rectangle.Bottom - 1 ) );
			}
			else {
				if ( _value < this.m_Min ) {
					return;
				}

				var peakPen = new Pen( this.m_PeakColor, 2 );
				// Vertical: measured up from the bottom, so Max lands on the top edge.
				var position = _rectangle.Bottom - (int)( _rectangle.Height * ( ( _value - this.m_Min ) * 1.0 / ( this.m_Max - this.m_Min ) ) );
				_e.Graphics.DrawLine( peakPen, new Point( _rectangle.Left + 1, position ), new Point( _rectangle.Right - 1, position ) );
			}
		}

		/// <summary>
		/// Draws a label for a bar or for the scale strip. Horizontally it goes in a 20-pixel
		/// column at the control's left edge, level with _rect, which is the space
		/// HorizontalPadding.X leaves; vertically it goes in the area below _rect.
		/// </summary>
		private void DrawSubText( PaintEventArgs _e, Rectangle _rect, string _text, bool isBarLabel = false ) {

			var clientRect = ClientRectangle;

			if ( m_ForeColorBrush.Color != ForeColor ) {

				m_ForeColorBrush.Color = ForeColor;

			}

			if ( !this.m_Vertical ) {
				int top = _rect.Top;
				var labelRect = new Rectangle( clientRect.Left, top, 20, _rect.Height );
				_e.Graphics.DrawString( _text, Font, m_ForeColorBrush, labelRect, m_horizontalSubTextFormat );
				return;
			}
			else {
				Rectangle labelRect;
				// Bar labels longer than one character get 5 extra pixels of width and are shifted
				// 2 to the left, so a two-letter name fits a narrow bar.
				if ( isBarLabel && _text.Length > 1 )
					labelRect = new Rectangle( _rect.Left - 2, _rect.Bottom + 3, _rect.Width + 5, clientRect.Height - ( this.m_PaddingHorizontal.Y + _rect.Height + 3 ) );
				else
					labelRect = new Rectangle( _rect.Left, _rect.Bottom + 3, _rect.Width, clientRect.Height - ( this.m_PaddingHorizontal.Y + _rect.Height + 3 ) );
				_e.Graphics.DrawString( _text, this.m_HorizontalPadFont, this.m_ForeColorBrush, labelRect, this.m_verticalSubTextFormat );
			}
		}

		/// <summary>
		/// Draws _value evenly spaced ticks with labels, plus a final tick labelled with Max at the
		/// far end. Each tick is a 2-pixel stub on both edges of the strip.
		/// </summary>
		private void DrawDecibelBars( PaintEventArgs _e, Rectangle _rect, int _value ) {
			if ( !this.m_Vertical ) {
				// The label step is the range divided by six, by integer division. For -90..0 it
				// is 15, so the labels read -90, -75, ... -15 and then 0; each of the seven
				// presets gives a whole step (-18..0 gives 3).
				var dbinterval = ( this.m_Max - this.m_Min ) / 6;
				var pen = new Pen( Color.Gray );
				var start = Point.Empty;
				var end = Point.Empty;
				for ( var x = 0; x < _value; x++ ) {
					// Tick x sits x sixths of the width from the left edge, plus 1: for the
					// default 183-pixel strip starting at 15 that is 16, 46, 77, 107 and so on.
					start.X = (int)( x * ( 1.0 * _rect.Width / ( 1.0 * _value ) ) ) + _rect.Left + 1;
					end.X = start.X;

					start.Y = _rect.Top;
					end.Y = _rect.Top + 2;
					_e.Graphics.DrawLine( pen, end, start );




					// The label is a 20-pixel box roughly centred on the tick, starting just below
					// the top stub.
					var labelRect = new Rectangle( start.X - 11, start.Y + 4, 20, this.m_ValueBarHeight - 6 );
					var labelFormat = new StringFormat();
					labelFormat.Alignment = StringAlignment.Center;
					labelFormat.LineAlignment = StringAlignment.Center;
					_e.Graphics.DrawString( ( ( x * dbinterval ) + this.m_Min ).ToString(), this.Font, new SolidBrush( this.ForeColor ), labelRect, labelFormat );

					start.Y = _rect.Bottom - 2;
					end.Y = _rect.Bottom;
					_e.Graphics.DrawLine( pen, start, end );
				}
				// The end tick sits 2 pixels in from the right edge and carries Max.
				start.X = _rect.Right - 2;
				end.X = start.X;
				start.Y = _rect.Top;
				end.Y = _rect.Top + 2;
				_e.Graphics.DrawLine( pen, end, start );

				var labelRect2 = new Rectangle( start.X - 11, start.Y + 4, 20, this.m_ValueBarHeight - 6 );
				var labelFormat2 = new StringFormat();
				labelFormat2.Alignment = StringAlignment.Center;
				labelFormat2.LineAlignment = StringAlignment.Center;
				_e.Graphics.DrawString( this.m_Max.ToString(), this.Font, new SolidBrush( this.ForeColor ), labelRect2, labelFormat2 );

				start.Y = _rect.Bottom - 2;
				end.Y = _rect.Bottom;
				_e.Graphics.DrawLine( pen, start, end );
			}
			else {
				var dbinterval = ( this.m_Max - this.m_Min ) / 6;
				var pen = new Pen( Color.Gray );
				var start = Point.Empty;
				var end = Point.Empty;
				for ( var x = 0; x < _value; x++ ) {
					start.X = _rect.Left;
					end.X = _rect.Left + 2;
					// Vertical ticks count up from the bottom edge, so x = 0 (Min) is at the
					// bottom.
					start.Y = ( _rect.Bottom - 1 ) - (int)( x * ( 1.0 * _rect.Height / ( 1.0 * _value ) ) );
					end.Y = start.Y;
					_e.Graphics.DrawLine( pen, end, start );





					// The label box is centred vertically on the tick, using the scale font's
					// height.
					var labelRect = new Rectangle( start.X + 2, start.Y - this.m_ValueBarFont.Height / 2, this.m_ValueBarHeight - 2 + 8, this.m_ValueBarFont.Height );
					var labelFormat = new StringFormat();
					labelFormat.Alignment = StringAlignment.Center;
					labelFormat.LineAlignment = StringAlignment.Center;
					_e.Graphics.DrawString( ( ( x * dbinterval ) + this.m_Min ).ToString(), this.m_ValueBarFont, new SolidBrush( this.ForeColor ), labelRect, labelFormat );

					start.X = _rect.Right - 2 - 1;
					end.X = _rect.Right - 1;
					_e.Graphics.DrawLine( pen, start, end );
				}
				// The Max tick is at the strip's top edge, with its label box moved 2 pixels up.
				start.X = _rect.Left;
				end.X = _rect.Left + 2;
				start.Y = _rect.Top;
				end.Y = start.Y;
				_e.Graphics.DrawLine( pen, end, start );

				var labelRect2 = new Rectangle( start.X + 2, start.Y - 2, this.m_ValueBarHeight - 2 + 8, this.m_ValueBarFont.Height );
				var labelFormat2 = new StringFormat();
				labelFormat2.Alignment = StringAlignment.Center;
				labelFormat2.LineAlignment = StringAlignment.Center;
				_e.Graphics.DrawString( this.m_Max.ToString(), this.m_ValueBarFont, new SolidBrush( this.ForeColor ), labelRect2, labelFormat2 );

				start.X = _rect.Right - 2 - 1;
				end.X = _rect.Right - 1;
				_e.Graphics.DrawLine( pen, start, end );
			}
		}

		/// <summary>
		/// Range presets: each sets only Min, and goes through the property so the Max &gt; Min
		/// check and the repaint apply.
		/// </summary>
		private void menuItem1_Click( object sender, EventArgs e ) {
			this.Min = -18;
		}

		private void menuItem2_Click( object sender, EventArgs e ) {
			this.Min = -24;
		}

		private void menuItem3_Click( object sender, EventArgs e ) {
			this.Min = -30;
		}

		private void menuItem4_Click( object sender, EventArgs e ) {
			this.Min = -42;
		}

		private void menuItem5_Click( object sender, EventArgs e ) {
			this.Min = -54;
		}

		private void menuItem6_Click( object sender, EventArgs e ) {
			this.Min = -72;
		}

		private void menuItem7_Click( object sender, EventArgs e ) {
			this.Min = -90;
		}

		/// <summary>
		/// Holds one bar's cached layout and drawing objects. Inactive and active brushes and pens
		/// are kept separately because the full paint draws both passes and the value-change redraw
		/// reuses both.
		/// </summary>
		private class RectElem {
			public LinearGradientBrush FullActiveBrush;
			public LinearGradientBrush FullInActiveBrush;
			public Rectangle m_fullRect;
			public Pen PenActive;
			public Pen PenInActive;
		}
	}
}
