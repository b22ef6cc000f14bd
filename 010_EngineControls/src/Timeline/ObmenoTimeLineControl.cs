/*
 * A Windows Forms control that lays a date range out horizontally as month and day cells, shows
 * one item band of interval parts below them, scrolls with a horizontal scroll bar, and reports
 * selection, double-clicks and tooltips. Times become pixels by multiplying seconds by
 * m_LengthRatio; prepare rebuilds the months and days, their positions, every part's position and
 * the scroll bar, and TimeLineDrawer paints from those values. Between BeginLoad and EndLoad the
 * control is unbound: positioning, painting and scroll handling are skipped, and EndLoad runs
 * prepare once. Mouse points are mapped into timeline coordinates by adding the scroll offset and
 * removing the left bar width.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace Engine.Controls.Timeline
{
    public class ObmenoTimeLineControl : Control
    {
        #region Variables
        /// <summary>
        /// Every accepted part in insertion order, used for lookups by related object; m_ItemBand
        /// holds the same parts sorted by start.
        /// </summary>
        private List<ObmenoIntervalPart> m_AllIntervals;
        private List<ObmenoMonthPart> m_Months;
        /// <summary>
        /// The only band parts are added to; m_ItemBands lists it so that hit testing can walk
        /// bands by vertical range.
        /// </summary>
        private ObmenoTimeLineBand m_ItemBand;
        private List<ObmenoTimeLineBand> m_ItemBands;
        private HScrollBar m_hScroll;
        private ToolTip m_ToolTip;

        // timeline setting
        private string[] m_DayNames = new string[] { "Sunday", "Monday", "Tuesday", "Wednesday", "Thursday", "Friday", "Saturday" };
        private string[] m_MonthNames = new string[] { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };
        private DateTime m_StartTime;
        private DateTime m_EndTime;
        private TimeLineDrawer m_Drawer;

        // calculated params
        private int m_ZoomRatio = 1;
        /// <summary>
        /// Pixels per second of time at zoom 1, so a day of 86400 seconds is about 144 pixels wide.
        /// </summary>
        private float m_LengthRatio = 0.001667f; // 1/600
        /// <summary>
        /// Pixel width of the whole range from m_StartTime to m_EndTime, compared with the visible
        /// width to decide whether the scroll bar shows.
        /// </summary>
        private int m_TotalTimeLineWidth;
        private int m_LeftBarWidth = 20;
        /// <summary>
        /// Horizontal scroll position in pixels, copied from the scroll bar and subtracted when
        /// painting and added when hit testing.
        /// </summary>
        private int m_TimeLineOffset;
        /// <summary>
        /// True between BeginLoad and EndLoad, and briefly during range adds and periodic removes;
        /// while set, layout, painting and scroll events are deferred.
        /// </summary>
        private bool m_UnboundMode;
        private ObmenoIntervalPart m_SelectedPart;
        /// <summary>
        /// The part last found under the mouse, so the tooltip is rebuilt only when the hovered
        /// part changes.
        /// </summary>
        private ObmenoIntervalPart m_LastHitPart;
        /// <summary>
        /// Pixel width of one day at the current ratio, set by SetTimeBounds and accumulated by
        /// calculateWidthsAndPositions.
        /// </summary>
        private float m_DayLength;
        #endregion Variables

        #region Events
        public event MtsIntervalPartHandler IntervalDoubleClick;
        /// <summary>
        /// Raised just before a part's tooltip is read, so a handler can fill in the part's
        /// Details.
        /// </summary>
        public event MtsIntervalPartHandler BeforeShowTooltip;
        #endregion Events

        #region Properties

        /// <summary>
        /// Indexed by DayOfWeek when days are built, so it must hold at least seven names starting
        /// with Sunday.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] DayNames
        {
            internal get { return m_DayNames; }
            set { m_DayNames = value; }
        }

        /// <summary>
        /// Indexed by month number minus one, so it needs twelve entries; only the first month's
        /// label uses it.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] MonthNames
        {
            internal get { return m_MonthNames; }
            set { m_MonthNames = value; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime StartTime
        {
            get { return m_StartTime; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime EndTime
        {
            get { return m_EndTime; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ObmenoIntervalPart SelectedPart
        {
            get { return m_SelectedPart; }
        }

        internal int TotalTimeLineWidth
        {
            get { return m_TotalTimeLineWidth; }
        }

        internal int TimeLineOffset
        {
            get { return m_TimeLineOffset; }
        }

        /// <summary>
        /// Scales the pixels-per-second ratio linearly: zoom 2 makes a day about 288 pixels. The
        /// setter recomputes day and month positions and then SetTimeBounds, which recomputes the
        /// total width and, when bound, runs a full prepare.
        /// </summary>
        public int ZoomRatio
        {
            get { return m_ZoomRatio; }
            set
            {
                m_ZoomRatio = value;
                m_LengthRatio = m_ZoomRatio * 0.001667f; // 0.001667f is roughl 1/600
                // refresh sizes
                calculateWidthsAndPositions();
                // recalculate total timeline width
                this.SetTimeBounds(m_StartTime, m_EndTime);
            }
        }

#pragma warning disable 169
        internal float LengthRatio
        {
            get { return m_LengthRatio; }
        }
#pragma warning restore 169
        internal float DayLength
        {
            get { return m_DayLength; }
        }

        internal int LeftBarWidth
        {
            get { return m_LeftBarWidth; }
        }

        internal List<ObmenoMonthPart> Months
        {
            get { return m_Months; }
        }

        internal List<ObmenoIntervalPart> AllIntervals
        {
            get { return m_AllIntervals; }
        }

#pragma warning disable 169
        internal List<ObmenoTimeLineBand> ItemBands
        {
            get { return m_ItemBands; }
        }
#pragma warning restore 169
        #endregion Properties

        #region Constructors
        /// <summary>
        /// The item band sits at y 47 with height 50, below the header area that the drawer paints
        /// between y 2 and 42.
        /// </summary>
        public ObmenoTimeLineControl()
        {
            m_Months = new List<ObmenoMonthPart>();
            m_AllIntervals = new List<ObmenoIntervalPart>();
            m_Drawer = new TimeLineDrawer(this);

            m_ItemBands = new List<ObmenoTimeLineBand>();
            m_ItemBand = new ObmenoTimeLineBand();
            m_ItemBand.StartY = 47;
            m_ItemBand.Height = 50;
            m_ItemBands.Add(m_ItemBand);


            // Painting is done entirely in OnPaint and is double buffered, and the control handles
            // its own mouse input and can take focus.
            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.Selectable |
                ControlStyles.UserMouse |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            // Setting Size raises OnSizeChanged before the scroll bar exists, which is why that
            // handler checks m_hScroll for null.
            this.Size = new Size(200, 100);
            createHScrollBar();
            m_ToolTip = new ToolTip();
            m_ToolTip.InitialDelay = 500;
            m_ToolTip.Active = true;
        }

        private void createHScrollBar()
        {
            m_hScroll = new HScrollBar();
            m_hScroll.Visible = false;
            m_hScroll.SmallChange = 20;
            m_hScroll.Anchor = AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;
            // Placed along the bottom inside the 2-pixel border and right of the left bar; the
            // anchors stretch it as the control resizes.
            m_hScroll.Location = new Point(2 + m_LeftBarWidth, this.Height - 2 - m_hScroll.Height);
            m_hScroll.Width = this.Width - 4 - m_LeftBarWidth;

            m_hScroll.ValueChanged += new EventHandler(m_hScroll_ValueChanged);

            this.Controls.Add(m_hScroll);
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Widens the range to whole days: a start on Jan 1 at 15:00 and an end on Jan 2 at 08:00
        /// become Jan 1 00:00 to Jan 2 23:59:59, 172799 seconds, which is 288 pixels at zoom 1.
        /// </summary>
        public void SetTimeBounds(DateTime startTime, DateTime endTime)
        {
            m_StartTime = startTime.Date;
            m_EndTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59);
            m_TotalTimeLineWidth = (int)((m_EndTime - m_StartTime).TotalMinutes * 60 * m_LengthRatio);
            m_DayLength = (ObmenoTimelinePart.DurationPerDay * m_LengthRatio);

            // In unbound mode only the bounds and widths are stored; EndLoad builds the months and
            // positions later.
            if(m_UnboundMode == false)
            {
                this.prepare();
                this.Invalidate();
            }
        }

        /// <summary>
        /// Removes every part and the selection but keeps the month and day layout and the time
        /// bounds.
        /// </summary>
        public void ClearTimeLine()
        {
            m_ItemBand.ClearParts();
            m_AllIntervals.Clear();
            m_SelectedPart = null;

            if(m_UnboundMode == false)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Starts a batch: later bound changes and added parts are not laid out or painted until
        /// EndLoad.
        /// </summary>
        public void BeginLoad()
        {
            m_UnboundMode = true;
        }

        /// <summary>
        /// Does nothing unless BeginLoad was called first; otherwise it lays everything out once
        /// and leaves unbound mode.
        /// </summary>
        public void EndLoad()
        {
            if(m_UnboundMode == false)
            {
                // mode can not already switch, ignore
                return;
            }
            this.prepare();

            m_UnboundMode = false;
            // Scroll events were ignored while unbound, so the offset is synced from the scroll
            // bar here.
            m_TimeLineOffset = m_hScroll.Value;
            this.Invalidate();
        }

        /// <summary>
        /// Keeps only parts whose start is at or after the start bound and whose end is before the
        /// end bound; anything else is dropped silently. Positions are computed now when bound, or
        /// else by prepare at EndLoad.
        /// </summary>
        public void AddTimePart(ObmenoIntervalPart part)
        {
            if(part == null)
            {
                return;
            }

            // ignore parts which limits out of view range
            if (part.StartTime >= m_EndTime || part.EndTime >= m_EndTime ||
                (part.StartTime < m_StartTime && part.EndTime <= m_EndTime)) // end time below known... :)
            {
                return;
            }

            if (m_UnboundMode == false)
            {
                calculatePartPositions(part);
            }
            m_ItemBand.AddPart(part);
            m_AllIntervals.Add(part);

            if (m_UnboundMode == false)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Adds the array as one batch, so positioning and repainting happen once after all adds
        /// instead of per part.
        /// </summary>
        public void AddTimePartRange(ObmenoIntervalPart[] parts)
        {
            if (parts == null || parts.Length == 0)
            {
                return;
            }

            // The previous mode is restored afterwards, so a range added between BeginLoad and
            // EndLoad stays deferred.
            bool prevState = m_UnboundMode;
            m_UnboundMode = true;
            for (int i = 0; i < parts.Length; i++)
            {
                AddTimePart(parts[i]);
            }
            m_UnboundMode = prevState;
            if (m_UnboundMode == false)
            {
                for (int i = 0; i < parts.Length; i++)
                {
                    // Every non-null input entry is positioned here, including ones AddTimePart
                    // did not add.
                    if (parts[i] != null)
                    {
                        calculatePartPositions(parts[i]);
                    }
                }

                this.Invalidate();
            }
        }

        /// <summary>
        /// A periodic part removes every part with the same RelatedObject, compared by reference,
        /// and any other part removes only itself; the selection is cleared if its part is gone.
        /// </summary>
        public void RemoveTimePart(ObmenoIntervalPart part)
        {
            if (part == null)
            {
                return;
            }

            if (part.IsPeriodic)
            {
                bool prevState = m_UnboundMode;
                m_UnboundMode = true;
                // The matches are gathered into a new list first, so the removals below do not
                // disturb the loop.
                List<ObmenoIntervalPart> parts = GetAllPartsFromObject(part.RelatedObject);
                for (int i = 0; i < parts.Count; i++)
                {
                    m_ItemBand.RemovePart(parts[i]);
                    m_AllIntervals.Remove(parts[i]);
                }
                if (m_SelectedPart != null && m_AllIntervals.Contains(m_SelectedPart) == false)
                {
                    m_SelectedPart = null; // next time will prepared again
                }
                m_UnboundMode = prevState;
            }
            else
            {
                m_ItemBand.RemovePart(part);
                m_AllIntervals.Remove(part);

                if (part == m_SelectedPart)
                {
                    m_SelectedPart = null;
                }
            }
            if (m_UnboundMode == false)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Matches by reference equality and searches in insertion order, not start order; returns
        /// null when nothing matches, including for a null argument when no part has a related
        /// object.
        /// </summary>
        public ObmenoIntervalPart GetFirstPartFromObject(object relObj)
        {
            for (int i = 0; i < m_AllIntervals.Count; i++)
            {
                if (m_AllIntervals[i].RelatedObject == relObj)
                {
                    return m_AllIntervals[i];
                }
            }

            return null;
        }

        public List<ObmenoIntervalPart> GetAllPartsFromObject(object relObj)
        {
            List<ObmenoIntervalPart> parts = new List<ObmenoIntervalPart>(4);

            for (int i = 0; i < m_AllIntervals.Count; i++)
            {
                if (m_AllIntervals[i].RelatedObject == relObj)
                {
                    parts.Add(m_AllIntervals[i]);
                }
            }

            return parts;
        }
        #endregion Public Methods

        #region Private Methods
        /// <summary>
        /// The order matters: months and days must exist before they are positioned, and parts and
        /// the scroll bar come after. The selection is cleared because it may point at a part that
        /// no longer matches the layout.
        /// </summary>
        private void prepare()
        {
            m_SelectedPart = null;
            this.prepareMonths();

            // calculate sizes and week x positions
            this.calculateWidthsAndPositions();
            // calculate part positions
            this.calculateBandPositions(m_ItemBand);
            // calculate scrollbars
            this.calculateScrollbars();
        }

        /// <summary>
        /// With Width 200 the visible width is 200 - 4 - 20 = 176, so a two-day range of 288 pixels
        /// shows the bar with Maximum 288 and LargeChange 176. The scroll bar can then reach Value
        /// 288 - 176 + 1 = 113.
        /// </summary>
        private void calculateScrollbars()
        {
            if (m_TotalTimeLineWidth > this.Width - 4 - m_LeftBarWidth)
            {
                // scroll bar visible
                int viewWidth = this.Width - 4 - m_LeftBarWidth;
                int totalWidth = m_TotalTimeLineWidth;
                if (totalWidth <= 0 || viewWidth <= 0)
                {
                    // not drawn yet
                    return;
                }

                // The range is reset only when it actually changes, and then the position returns
                // to the start.
                if (m_hScroll.Maximum != totalWidth || m_hScroll.LargeChange != viewWidth)
                {
                    // not equal, update it
                    try
                    {
                        m_hScroll.Maximum = totalWidth;
                        m_hScroll.LargeChange = viewWidth;
                    }
                    catch { }

                    m_hScroll.Value = 0;
                }

                m_hScroll.Visible = true;
            }
            else
            {
                // hide the hscroll
                m_hScroll.Value = 0;
                // With no scroll bar the timeline is drawn from its left edge.
                m_TimeLineOffset = 0;
                m_hScroll.Visible = false;
            }
        }

        /// <summary>
        /// Walks day by day from the start bound up to the 23:59:59 end bound, so the last day is
        /// included. A range from Jan 30 to Feb 2 gives a January part with days 30 and 31 and a
        /// February part with days 1 and 2. Only the first month gets a label; later months have
        /// null text.
        /// </summary>
        private void prepareMonths()
        {
            m_Months.Clear();
            ObmenoMonthPart month;
            ObmenoDayPart day;
            DateTime time;

            // prepare months and days
            month = new ObmenoMonthPart(m_StartTime.Year, m_StartTime.Month, m_StartTime.Day, m_MonthNames[m_StartTime.Month - 1] + " " + m_StartTime.Year.ToString());
            m_Months.Add(month);
            time = m_StartTime;
            do
            {
                // prepare month
                if (time.Month != month.StartTime.Month)
                {
                    month.Prepare();
                    month = new ObmenoMonthPart(time.Year, time.Month, time.Day, null);
                    m_Months.Add(month);
                }

                // DayOfWeek counts from Sunday as 0, matching the order of the default name list.
                string dayName = m_DayNames[(int)time.DayOfWeek];

                day = new ObmenoDayPart(time.Year, time.Month, time.Day, time.ToShortDateString() + "\r\n" + dayName);
                month.Days.Add(day);

                time = time.AddDays(1);

            } while (time <= m_EndTime);
            // prepare 
            month.Prepare();
        }

        /// <summary>
        /// Positions are accumulated in a double and truncated per boundary, so rounding does not
        /// drift over long ranges: with a day of 144.0288 pixels, the tenth day starts at 1440
        /// rather than at 10 × 144.
        /// </summary>
        private void calculateWidthsAndPositions()
        {
            // calculate all sections
            double totalPos = 0;

            for (int i = 0; i < m_Months.Count; i++)
            {
                ObmenoMonthPart month = m_Months[i];
                month.StartPos = (int)totalPos;

                for (int j = 0; j < month.Days.Count; j++)
                {
                    ObmenoDayPart day = month.Days[j];
                    day.StartPos = (int)totalPos;

                    totalPos += m_DayLength;
                    day.EndPos = (int)totalPos;
                }

                month.EndPos = (int)totalPos;
            }
        }

        private void calculateBandPositions(ObmenoTimeLineBand band)
        {
            for (int i = 0; i < m_ItemBand.Parts.Count; i++)
            {
                calculatePartPositions(m_ItemBand.Parts[i]);
            }
        }

        /// <summary>
        /// Converts times to pixels relative to the start bound, plus 2 for the border. A part from
        /// 06:00 to 12:00 on the first day gets a start of 21600 × 0.001667 = 36 pixels, giving 38,
        /// and an end of 72 pixels, giving 74, with a duration of 36.
        /// </summary>
        private void calculatePartPositions(ObmenoTimelinePart part)
        {
            // find duration
            int duration = (int)((part.EndTime - part.StartTime).TotalMinutes * 60 * m_LengthRatio);
            // A zero or negative span is treated as one pixel wide for the comparison below.
            if (duration <= 0)
            {
                duration = 1;
            }

            // +2 because of border size
            part.StartPos = (int)((part.StartTime - m_StartTime).TotalMinutes * 60 * m_LengthRatio) + 2;
            part.EndPos = (int)((part.EndTime - m_StartTime).TotalMinutes * 60 * m_LengthRatio) + 2;

            // Truncating start and end separately can make the span one pixel wider than the
            // truncated duration; pulling the end in by one removes that extra pixel.
            if (part.EndPos - part.StartPos > duration)
            {
                part.EndPos--;
            }
        }

        /// <summary>
        /// The border and left bar are drawn in screen coordinates, and then the transform shifts
        /// timeline x by the left bar minus the scroll offset so stored positions land on screen.
        /// Nothing is painted while unbound, because positions may be stale.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (m_UnboundMode == true)
            {
                // no paint in unbound mode
                return;
            }
            m_Drawer.DrawBorder(e.Graphics);
            m_Drawer.DrawLeftBar(e.Graphics);

            // set clipping region
            e.Graphics.TranslateTransform(m_LeftBarWidth - m_TimeLineOffset, 0);
            // The clip is given in the shifted coordinates, so its left edge at 2 plus the offset
            // falls on screen x 2 plus the left bar width.
            e.Graphics.SetClip(new Rectangle(2 + m_TimeLineOffset, 2, this.Width - 4 - m_LeftBarWidth, this.Height - 4));

            m_Drawer.DrawHeaderBands(e.Graphics);
            m_Drawer.DrawInnerBand(m_ItemBand, m_TimeLineOffset, m_TimeLineOffset + this.Width - m_LeftBarWidth, e.Graphics);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The scroll bar is created after Size is first set in the constructor, so the first
            // resize arrives before it exists.
            if (m_hScroll != null)
            {
                this.calculateScrollbars();
            }

            this.Invalidate();
        }

        /// <summary>
        /// The first band whose vertical range contains the point decides the result, with both
        /// edges inclusive, so y 47 to 97 for the item band. A point in that band but over no part
        /// returns null without checking other bands.
        /// </summary>
        private ObmenoIntervalPart getIntervalAtPoint(Point p)
        {
            for (int index = 0; index < m_ItemBands.Count; index++)
            {
                ObmenoTimeLineBand band = m_ItemBands[index];
                if (p.Y >= band.StartY && p.Y <= band.StartY + band.Height)
                {
                    // search regions
                    for (int i = 0; i < band.Parts.Count; i++)
                    {
                        ObmenoIntervalPart part = band.Parts[i];
                        if (p.X >= part.StartPos && p.X <= part.EndPos)
                        {
                            return part;
                        }
                    }
                    return null;
                }
            }

            return null;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Point p = e.Location;
            // Reverses the paint transform, turning a screen x into the same coordinate system as
            // StartPos and EndPos.
            p.X += m_TimeLineOffset - m_LeftBarWidth;
            ObmenoIntervalPart part = getIntervalAtPoint(p);
            if (part != m_SelectedPart)
            {
                m_SelectedPart = part;
                this.Invalidate();
            }
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            if (e.Button != MouseButtons.Left)
            {
                // only left key handled
                return;
            }
            Point p = e.Location;
            p.X += m_TimeLineOffset - m_LeftBarWidth;
            ObmenoIntervalPart part = getIntervalAtPoint(p);
            if (part != null)
            {
                if (this.IntervalDoubleClick != null)
                {
                    this.IntervalDoubleClick(this, part);
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            // Tooltips are only updated while no mouse button is held.
            if (e.Button != MouseButtons.None)
            {
                return;
            }

            Point p = e.Location;
            p.X += m_TimeLineOffset - m_LeftBarWidth;
            ObmenoIntervalPart regPart = getIntervalAtPoint(p);
            // The tooltip is cleared and reset only when the hovered part changes, and not on
            // every mouse move inside the same part.
            if (regPart != m_LastHitPart)
            {
                m_LastHitPart = regPart;
                m_ToolTip.RemoveAll();
                if (regPart != null)
                {
                    if (this.BeforeShowTooltip != null)
                    {
                        // The handler runs before Details is checked, so details it assigns appear
                        // in this same tooltip.
                        this.BeforeShowTooltip(this, regPart);
                    }
                    if (string.IsNullOrEmpty(regPart.Details) == false)
                    {
                        m_ToolTip.SetToolTip(this, regPart.Details);
                    }
                }
            }
        }

        /// <summary>
        /// Scroll events during unbound mode are ignored; EndLoad copies the final value.
        /// </summary>
        private void m_hScroll_ValueChanged(object sender, EventArgs e)
        {
            if (m_UnboundMode == true)
            {
                // no handle here
                return;
            }
            m_TimeLineOffset = m_hScroll.Value;
            this.Invalidate();
        }
        #endregion Private Methods
    }
}
