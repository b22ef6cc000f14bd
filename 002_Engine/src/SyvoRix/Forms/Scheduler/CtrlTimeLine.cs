/*
 * Shows an encoder's schedule items as bars on a timeline for a chosen date range and keeps that
 * view in step with the schedule. SetEncoder links the control to an encoder, caches the
 * scheduler's item list and listens to its change events. ApplyRange turns the two date pickers
 * into a whole-day range, and RefreshTimeLine redraws every item that overlaps it. One-off items
 * become one bar each, and repeating items become one bar per occurrence inside the range. The
 * tooltip and double-click handlers read the schedule item back from the bar it is attached to.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Engine.Controls;
using Engine.Controls.Timeline;
using Engine.Encoding;
using Engine.Utility.Language;

using Elnenor.Forms;
using Elnenor.Forms.Controls;

using Ingest.Scheduler;
using Ingest.Services;

namespace SyvoRix.Forms.Scheduler
{
	public partial class CtrlTimeLine : MtsUserControl
	{
		private ObmenoTimeLineControl	timeLine;

		/// <summary>
		/// Set only through SetEncoder; a null encoder means no schedule is shown.
		/// </summary>
		private Engine.Encoding.IIngestEncoder	encoder;
		/// <summary>
		/// Cached apart from the encoder so SetEncoder can unsubscribe from the list it subscribed
		/// to before the encoder is replaced.
		/// </summary>
		private Ingest.Scheduler.ScheduleItemList	itemList;

		/// <summary>
		/// DateTime.MinValue marks a range not yet applied, and RefreshTimeLine draws nothing while
		/// either bound still holds it.
		/// </summary>
		private System.DateTime	rangeStart = DateTime.MinValue;
		private System.DateTime	rangeStop = DateTime.MinValue;

		/// <summary>
		/// Prefixes for the five tooltip lines, filled by LoadTooltipStatements.
		/// </summary>
		private string	tooltipStatement1;
		private string	tooltipStatement2;
		private string	tooltipStatement3;
		private string	tooltipStatement4;
		private string	tooltipStatement5;
		private string	scheduleStatement2;
		private string	scheduleStatement1;

		private System.ComponentModel.IContainer components = null;
		private MtsPanel panelTimeLine;
		private MtsLabel labelFrom;
		private System.Windows.Forms.DateTimePicker dateFrom;
		private System.Windows.Forms.DateTimePicker dateTo;
		private MtsLabel labelTo;
		private MtsButton buttonActualize;
		private MtsButton buttonZoomIn;
		private MtsButton buttonZoomOut;

		public event EventHandler ItemDoubleClick;

		/// <summary>
		/// Null when no encoder is attached, so callers need no separate encoder check.
		/// </summary>
		private ICaptureScheduler CaptureScheduler
		{
			get
			{
				if	(this.encoder == null)
					return null;

				return this.encoder.Scheduler;
			}
		}
		
		/// <summary>
		/// Null when nothing is selected or the selected part carries something other than a
		/// ScheduleItem.
		/// </summary>
		internal Ingest.Scheduler.ScheduleItem SelectedItem
		{
			get
			{
				if	(this.timeLine.SelectedPart == null || this.timeLine.SelectedPart.RelatedObject == null)
					return null;

				return this.timeLine.SelectedPart.RelatedObject as Ingest.Scheduler.ScheduleItem;
			}
		}

		#region Constructor/Destructor

		public CtrlTimeLine ()
		{
			// This call is required by the Windows.Forms Designer.
			this.InitializeComponent();
			
			// Must run before Localize, which writes day and month names into the timeline created
			// here.
			this.CreateTimeLine();
			
			this.Localize();
			
			this.dateFrom.Value = DateTime.Today;
			this.dateTo.Value = DateTime.Today.AddDays(7);

			// No encoder is set yet, so this only records the default range; the first drawing
			// happens in SetEncoder.
			this.ApplyRange();
		}

		private void CreateTimeLine()
		{
			this.timeLine = new ObmenoTimeLineControl();
			this.timeLine.Dock = DockStyle.Fill;
			this.timeLine.BackColor = System.Drawing.Color.FromArgb(100, 100, 100);

			this.panelTimeLine.Controls.Add(this.timeLine);
			this.timeLine.IntervalDoubleClick += this.timeLine_IntervalDoubleClick;
			this.timeLine.BeforeShowTooltip += this.timeLine_BeforeShowTooltip;
		}

		/// <summary>
		/// Returns early without a language provider, leaving every prefix null.
		/// </summary>
		private void LoadTooltipStatements()
		{
			IObmenoLanguageProvider	languageProvider = ServiceLocator.GetService<IObmenoLanguageProvider>();
			if	(languageProvider == null)
				return;

			this.tooltipStatement1 = languageProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(25788), Resources2.CryptoHelper.DecryptPayloadText(27816));
			this.tooltipStatement2 = languageProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(25788), Resources2.CryptoHelper.DecryptPayloadText(27838));
			this.tooltipStatement3 = languageProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(25788), Resources2.CryptoHelper.DecryptPayloadText(27860));
			this.tooltipStatement4 = languageProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(25788), Resources2.CryptoHelper.DecryptPayloadText(27880));
			this.tooltipStatement5 = languageProvider.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(25788), Resources2.CryptoHelper.DecryptPayloadText(27902));
			this.scheduleStatement1 = languageProvider.GetStatement("Schedule", Resources2.CryptoHelper.DecryptPayloadText(27920));
			this.scheduleStatement2 = languageProvider.GetStatement("Schedule", Resources2.CryptoHelper.DecryptPayloadText(27928));
		}
		
		/// <summary>
		/// Without a language provider, the labels keep the texts set by the designer.
		/// </summary>
		private void Localize()
		{
			IObmenoLanguageProvider	languageUsage = ServiceLocator.GetService<IObmenoLanguageProvider>();
			if	(languageUsage == null)
				return;

			this.labelFrom.Text = languageUsage.GetStatement("Schedule", "RangeFrom:");
			this.labelTo.Text = languageUsage.GetStatement("Schedule", "RangeTimelineTo:");

			this.buttonActualize.Text = languageUsage.GetStatement("Schedule", "RangeTimelineActualize");

			// Seven names starting with Monday, and twelve month names starting with January
			// below.
			this.timeLine.DayNames = new string[]{
				languageUsage.GetStatement("Scheduler.DayNames", @"Mo"),
				languageUsage.GetStatement("Scheduler.DayNames", @"Tu"),
				languageUsage.GetStatement("Scheduler.DayNames", @"We"),
				languageUsage.GetStatement("Scheduler.DayNames", @"Th"),
				languageUsage.GetStatement("Scheduler.DayNames", @"Fr"),
				languageUsage.GetStatement("Scheduler.DayNames", @"Sa"),
				languageUsage.GetStatement("Scheduler.DayNames", @"Su")
								};
			this.timeLine.MonthNames = new string[]{
				languageUsage.GetStatement("Scheduler.MonthNames", @"Jan"),
				languageUsage.GetStatement("Scheduler.MonthNames", @"Feb"),
				languageUsage.GetStatement("Scheduler.MonthNames", @"Mar"),
				languageUsage.GetStatement("Scheduler.MonthNames", @"Apr"),
				languageUsage.GetStatement("Scheduler.MonthNames", @"May"),
				languageUsage.GetStatement("Scheduler.MonthNames", @"Jun"),
				languageUsage.GetStatement("Scheduler.MonthNames", @"Jul"),
				languageUsage.GetStatement("Scheduler.MonthNames", @"Aug"),
				languageUsage.GetStatement("Scheduler.MonthNames", @"Sep"),
				languageUsage.GetStatement("Scheduler.MonthNames", @"Oct"),
				languageUsage.GetStatement("Scheduler.MonthNames", @"Nov"),
				languageUsage.GetStatement("Scheduler.MonthNames", @"Dec")
									   };
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Basic

		internal void SetEncoder(IIngestEncoder encoder)
		{
			// Detach from the previous list first so its changes no longer reach this control.
			if (this.itemList != null && this.itemList != null)
			{
				this.itemList.ItemsChanged -= new ItemsChangedHandler(this.itemList_ItemsChanged);
			}

			this.encoder = encoder;
			
			this.itemList = (this.encoder != null && this.encoder.Scheduler != null ? this.encoder.Scheduler.ItemList : null);

			// With no encoder the timeline is emptied and no list subscription is made.
			if (encoder == null)
			{
				this.timeLine.ClearTimeLine();
				return;
			}

			this.RefreshTimeLine();

			// Subscribed only after the full redraw, so the redraw and incoming change events do
			// not overlap.
			if	(this.itemList != null)
			{
				this.itemList.ItemsChanged += new ItemsChangedHandler(this.itemList_ItemsChanged);
			}

		}

		private void ApplyRange()
		{
			System.DateTime start = this.dateFrom.Value.Date;
			System.DateTime stop = this.dateTo.Value.Date;
			// Extends the end date to its last second so the end day counts in full. With the
			// defaults, today 00:00:00 to seven days later 23:59:59 is eight days; equal dates
			// still give one whole day.
			stop = new System.DateTime(stop.Year, stop.Month, stop.Day, 23, 59, 59);

			// An inverted range is ignored, and the previously applied range stays in force.
			if (start > stop)
				return;

			this.rangeStart		= start;
			this.rangeStop			= stop;

			this.RefreshTimeLine();
		}

		#endregion
		
		#region Timeline handling

		private void RefreshTimeLine()
		{
			if	(this.encoder == null ||
				 this.itemList == null ||
				 this.rangeStart	== DateTime.MinValue ||
				 this.rangeStop			== DateTime.MinValue)
			{
				return;
			}

			// Clearing and the bulk adds are wrapped in BeginLoad/EndLoad.
			this.timeLine.BeginLoad();

			this.timeLine.ClearTimeLine();
			this.timeLine.SetTimeBounds(this.rangeStart, this.rangeStop);

			ICaptureScheduler	scheduler	= this.encoder.Scheduler;

			for (int i = 0; i < scheduler.ItemList.Count; ++i)
			{
				ScheduleItem	scheduleItem = scheduler.ItemList[i];
				// A one-off item is skipped when it ends at or before the range start. Any item is
				// skipped when it starts at or after the range end. A repeating item that started
				// before the range is kept so its later occurrences can be expanded.
				if (scheduleItem.RepetitionType == TaskRepetitionType.Once && scheduleItem.Stop <= this.rangeStart)
					continue;

				if (scheduleItem.Start	>= this.rangeStop)
					continue;

				this.AddScheduleItem (scheduleItem);
			}
			
			this.timeLine.EndLoad();
		}

		private void buttonActualize_Click(object sender, EventArgs e)
		{
			this.ApplyRange();
		}

		private void buttonZoomIn_Click(object sender, EventArgs e)
		{
			// Steps by 2 while the ratio is below 10, so a ratio of 9 goes to 11 and further
			// clicks do nothing.
			if (this.timeLine.ZoomRatio < 10)
				this.timeLine.ZoomRatio = this.timeLine.ZoomRatio + 2;
		}

		private void buttonZoomOut_Click(object sender, EventArgs e)
		{
			// Steps down by 2 while the ratio is above 1, so 3 goes to 1 and stops there.
			if (this.timeLine.ZoomRatio > 1)
				this.timeLine.ZoomRatio = this.timeLine.ZoomRatio - 2;
		}

		private void AddScheduleItem(ScheduleItem scheduleItem)
		{
			// Any repetition type other than Once is expanded into separate occurrences.
			if (scheduleItem.RepetitionType == TaskRepetitionType.Once)
				this.AddSinglePart (scheduleItem);
			else
				this.AddRepeatedParts (scheduleItem);
		}

		private void AddSinglePart(ScheduleItem scheduleItem)
		{
			// The item is stored as the part's related object, which the tooltip, SelectedItem and
			// deletion lookups rely on.
			ObmenoIntervalPart	intervalPart = new ObmenoIntervalPart(scheduleItem.Start, scheduleItem.Stop, false, scheduleItem);
			intervalPart.Text = scheduleItem.Name;
			this.timeLine.AddTimePart(intervalPart);
		}
		
		private void AddRepeatedParts(ScheduleItem scheduleItem)
		{
			// Occurrences are requested only for the applied range, so a repeating item never
			// draws bars outside it.
			System.Collections.Generic.List<ObmenoTaskOccurence> occurences = scheduleItem.GetOccurences(this.rangeStart, this.rangeStop);

			if	(occurences == null || occurences.Count == 0)
				return;

			// All occurrences are collected first and then added in a single range call.
			ObmenoIntervalPart[] intervalParts = new ObmenoIntervalPart[occurences.Count];
			for (int i = 0; i < occurences.Count; ++i)
			{
				ObmenoTaskOccurence	occurence = occurences[i];

				intervalParts[i] = new ObmenoIntervalPart(occurence.StartTime, occurence.EndTime, true, scheduleItem);
				intervalParts[i].Text = scheduleItem.Name;
			}

			this.timeLine.AddTimePartRange(intervalParts);
		}

		#endregion

		#region Encoder hooks

		/// <summary>
		/// Keeps the timeline current without a full reload. An added item is drawn through
		/// AddScheduleItem, which applies no range filter to one-off items.
		/// </summary>
		private void itemList_ItemsChanged(ScheduleItemList sender, ListChangedType changeType, ScheduleItem scheduleItem)
		{
			if (changeType == ListChangedType.ItemAdded)
			{
				this.AddScheduleItem(scheduleItem);
				return;
			}

			if (changeType == ListChangedType.ItemDeleted)
			{
				// Finds the part by the schedule item stored as its related object.
				ObmenoIntervalPart	part = this.timeLine.GetFirstPartFromObject(scheduleItem);
				this.timeLine.RemoveTimePart(part);
				return;
			}
			
			if (changeType == ListChangedType.ItemChanged)
			{
				// A change is handled as remove-then-add so the new times and name are drawn.
				ObmenoIntervalPart	part = this.timeLine.GetFirstPartFromObject(scheduleItem);
				this.timeLine.RemoveTimePart(part);
				this.AddScheduleItem(scheduleItem);
				return;
			}
			
			if (changeType == ListChangedType.Reset)
			{
				// A reset only empties the timeline; it reappears after the next SetEncoder or
				// range apply.
				this.timeLine.ClearTimeLine();
			}

		}
		#endregion
		#region Form event handling

		/// <summary>
		/// Fills the hovered part's tooltip from its schedule item: name, start, stop, duration and
		/// the repetitions still to come.
		/// </summary>
		private void timeLine_BeforeShowTooltip(object sender, ObmenoIntervalPart intervalPart)
		{
			ScheduleItem item = intervalPart.RelatedObject as ScheduleItem;
			if (item == null)
				return;
			// Start and end come from the hovered part, so a repeating item's bar shows that
			// occurrence's times, while duration and remaining count come from the item itself.
			intervalPart.Details = string.Join(Environment.NewLine, new string[] {
				this.tooltipStatement1 + " " + item.Name,
				this.tooltipStatement2 + " " + intervalPart.StartTime,
				this.tooltipStatement3 + " " + intervalPart.EndTime,
				this.tooltipStatement4 + " " + item.Duration,
				this.tooltipStatement5 + " " + item.RemainingCount });
		}

		private void timeLine_IntervalDoubleClick(object sender, ObmenoIntervalPart intervalPart)
		{
			// Passes null as the event arguments, so handlers must not dereference them.
			if (this.ItemDoubleClick != null)
				this.ItemDoubleClick(this, null);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// The date row runs along the top, and the timeline panel is anchored on all four sides
		/// below it so it grows with the control.
		/// </summary>
		private void InitializeComponent()
		{
			this.panelTimeLine = new MtsPanel();
			this.labelFrom = new MtsLabel();
			this.dateFrom = new System.Windows.Forms.DateTimePicker();
			this.dateTo = new System.Windows.Forms.DateTimePicker();
			this.labelTo = new MtsLabel();
			this.buttonActualize = new MtsButton();
			this.buttonZoomIn = new MtsButton();
			this.buttonZoomOut = new MtsButton();
			this.SuspendLayout();
			// 
			// panelTimeLine
			// 
			this.panelTimeLine.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.panelTimeLine.Location = new System.Drawing.Point(2, 33);
			this.panelTimeLine.Name = Resources2.CryptoHelper.DecryptPayloadText(28318);
			this.panelTimeLine.Size = new System.Drawing.Size(595, 222);
			this.panelTimeLine.TabIndex = 0;
			// 
			// labelFrom
			// 
			this.labelFrom.AutoSize = true;
			this.labelFrom.Location = new System.Drawing.Point(5, 11);
			this.labelFrom.Name = Resources2.CryptoHelper.DecryptPayloadText(28348);
			this.labelFrom.Size = new System.Drawing.Size(37, 14);
			this.labelFrom.TabIndex = 1;
			this.labelFrom.Text = "RangeFrom:";
			// 
			// dateFrom
			// 
			this.dateFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateFrom.Location = new System.Drawing.Point(63, 5);
			this.dateFrom.Name = Resources2.CryptoHelper.DecryptPayloadText(28372);
			this.dateFrom.Size = new System.Drawing.Size(113, 22);
			this.dateFrom.TabIndex = 2;
			// 
			// dateTo
			// 
			this.dateTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTo.Location = new System.Drawing.Point(318, 5);
			this.dateTo.Name = Resources2.CryptoHelper.DecryptPayloadText(28398);
			this.dateTo.Size = new System.Drawing.Size(113, 22);
			this.dateTo.TabIndex = 4;
			// 
			// labelTo
			// 
			this.labelTo.AutoSize = true;
			this.labelTo.Location = new System.Drawing.Point(259, 11);
			this.labelTo.Name = Resources2.CryptoHelper.DecryptPayloadText(28420);
			this.labelTo.Size = new System.Drawing.Size(28, 14);
			this.labelTo.TabIndex = 3;
			this.labelTo.Text = "RangeTimelineTo:";
			// 
			// buttonActualize
			// 
			this.buttonActualize.Location = new System.Drawing.Point(442, 4);
			this.buttonActualize.Name = Resources2.CryptoHelper.DecryptPayloadText(28440);
			this.buttonActualize.Size = new System.Drawing.Size(110, 23);
			this.buttonActualize.TabIndex = 5;
			this.buttonActualize.Text = Resources2.CryptoHelper.DecryptPayloadText(28476);
			this.buttonActualize.UseVisualStyleBackColor = true;
			this.buttonActualize.Click += new System.EventHandler(this.buttonActualize_Click);
			// 
			// buttonZoomIn
			// 
			this.buttonZoomIn.Location = new System.Drawing.Point(570, 4);
			this.buttonZoomIn.Name = Resources2.CryptoHelper.DecryptPayloadText(28486);
			this.buttonZoomIn.Size = new System.Drawing.Size(50, 23);
			this.buttonZoomIn.TabIndex = 5;
			this.buttonZoomIn.Text = Resources2.CryptoHelper.DecryptPayloadText(28524);
			this.buttonZoomIn.UseVisualStyleBackColor = true;
			this.buttonZoomIn.Click += new System.EventHandler(this.buttonZoomIn_Click);
			// 
			// buttonZoomOut
			// 
			this.buttonZoomOut.Location = new System.Drawing.Point(630, 4);
			this.buttonZoomOut.Name = Resources2.CryptoHelper.DecryptPayloadText(28534);
			this.buttonZoomOut.Size = new System.Drawing.Size(50, 23);
			this.buttonZoomOut.TabIndex = 5;
			this.buttonZoomOut.Text = Resources2.CryptoHelper.DecryptPayloadText(28572);
			this.buttonZoomOut.UseVisualStyleBackColor = true;
			this.buttonZoomOut.Click += new System.EventHandler(this.buttonZoomOut_Click);
			// 
			// CtrlTimeLine
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.buttonActualize);
			this.Controls.Add(this.buttonZoomIn);
			this.Controls.Add(this.buttonZoomOut);
			this.Controls.Add(this.dateTo);
			this.Controls.Add(this.labelTo);
			this.Controls.Add(this.dateFrom);
			this.Controls.Add(this.labelFrom);
			this.Controls.Add(this.panelTimeLine);
			this.Font = new System.Drawing.Font(Resources2.CryptoHelper.DecryptPayloadText(2194), 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
			this.Name = Resources2.CryptoHelper.DecryptPayloadText(28582);
			this.Size = new System.Drawing.Size(599, 257);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
