/*
 * Models one scheduled recording task. The task has a lifetime bounded by a start and a stop, and
 * it repeats an occurrence of fixed duration every offset, optionally only on enabled weekdays.
 * The class tracks the next occurrence window. Timing setters and EndEdit go through ReEvaluate
 * into Update, which picks the Once or Periodic advance rule, moves the next start past a
 * reference time, caps the next stop at the item stop, ends the lifetime when no start remains and
 * raises TimingsChanged. The ticks properties used by XML serialization and FromInfoItem set
 * fields without re-evaluation, so the next window is only brought up to date by a later Update.
 * Static and instance helpers project occurrences, end times and counts, and test two items for
 * overlap.
 */
using Engine.Extensibility;
using Ingest.Extensions;
using Ingest.Services;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Agent = Ingest.Services.RemoteControl.Agent;


namespace Ingest.Scheduler
{
    /// <summary>
    /// Implements both IComparable and IComparer, so an instance can sort itself or act as the
    /// comparer; both order by next start time exactly as CompareTo does.
    /// </summary>
    public class ScheduleItem : IComparable, IComparer<ScheduleItem>
    {
        #region Events
        /// <summary>
        /// Raised with null event args whenever Update or a lifetime-ending check changes the next
        /// occurrence window; a Clone starts with no subscribers to it.
        /// </summary>
        public event EventHandler TimingsChanged;

        /// <summary>
        /// Raised only by the Name setter and only when the value differs; constructors assign the
        /// name field directly and so never raise it.
        /// </summary>
        public event EventHandler NameChanged;
        #endregion

        #region Fields
        /// <summary>
        /// Bounds of the item's whole life; an occurrence may only start before m_ItemStopTime, and
        /// Update caps the next stop at it.
        /// </summary>
        private DateTime m_ItemStartTime;
        private DateTime m_ItemStopTime;
        /// <summary>
        /// The current or upcoming occurrence window; Update keeps the next stop at next start plus
        /// duration, cut at the item stop, and puts the next start at DateTime.MinValue once the
        /// lifetime is over.
        /// </summary>
        private DateTime m_NextStartTime;
        private DateTime m_NextStopTime;

        /// <summary>
        /// m_Offset is the step from one occurrence start to the next and m_Duration the length of
        /// each occurrence; equal values mean back-to-back occurrences.
        /// </summary>
        private TimeSpan m_Offset;
        private TimeSpan m_Duration;

        /// <summary>
        /// Written only by the constructor and LastEditTimeTicks; no timing calculation in this
        /// class reads it.
        /// </summary>
        private DateTime m_LastEditTime;

        /// <summary>
        /// Set by the Once and Periodic rules when the next start would reach the item stop; while
        /// it is true Update returns false at once, and only ReEvaluate clears it.
        /// </summary>
        private bool m_IsLifeOver;
        /// <summary>
        /// Nesting depth of BeginEdit calls; ReEvaluate does nothing while it is above zero.
        /// </summary>
        private int m_EditCount;
        private List<MI2PluginOperation> m_PreOperations;
        private List<MI2PluginOperation> m_PostOperations;
        #endregion

        #region Constructors
        static ScheduleItem()
        {
            // Resolved once when the type is first used; if the locator returns no provider, the
            // four format strings stay null and SpecialString has nothing to format with.
            Engine.Utility.Language.IObmenoLanguageProvider languageProvider = Services.ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>();
            if(languageProvider != null)
            {
                m_strTimeMinutes = languageProvider.GetStatement("OBMENO_SPECIAL", "OBMENO_TIME_MINUTES");
                m_strTimeHours = languageProvider.GetStatement("OBMENO_SPECIAL", "OBMENO_TIME_HOURS");
                m_strTimeDays = languageProvider.GetStatement("OBMENO_SPECIAL", "OBMENO_TIME_DAYS");
                m_strTimeWeeks = languageProvider.GetStatement("OBMENO_SPECIAL", "OBMENO_TIME_WEEKS");
            }
        }

        
        /// <summary>
        /// parameterless constructor
        /// </summary>
        public ScheduleItem()
        {
            // -1 marks the remaining count as not yet computed, so the first RemainingCount read
            // calculates it.
            m_RemainingCount = -1;
            TaskGUID = Guid.NewGuid().ToString();
            RecordTimeOption = RecordTimeOptionTypes.Interval;
            RecordEndOption = RecordEndOptionTypes.Date;
            m_IsLifeOver = false;
            StartParameters = new EncoderParameters();
            // The defaults describe a one-off interval task enabled on all days; the timing fields
            // keep their default DateTime and zero span values and no Update runs here.
            m_LastEditTime = DateTime.Now;
            EnabledDays = TaskDays.All;
            RepetitionType = TaskRepetitionType.Once;
        }

        /// <summary>
        /// full constructor
        /// </summary>
        /// <param name="_name">name of item</param>
        /// <param name="_start">start date of item</param>
        /// <param name="_stop">stop date of item</param>
        /// <param name="_duration">duration of single event</param>
        /// <param name="_offset">offset between events</param>
        /// <param name="_count">count of events</param>
        /// <param name="_params">encoder parameters</param>
        public ScheduleItem(string _name, DateTime _start, DateTime _stop, TimeSpan _duration, TimeSpan _offset, int _count, EncoderParameters _params)
            : this()
        {
            // init encoder item
            m_Name = _name;
            // The name goes into its field rather than through the Name setter, so construction
            // raises no NameChanged.
            StartParameters = _params;
            Count = _count;
            RepetitionType = TaskRepetitionType.Once;

            // init schedule timing values
            m_ItemStartTime = _start;
            // Timing values go straight into fields instead of through Start, Stop, Duration and
            // Offset, so no ReEvaluate runs and the item is not checked against the clock until
            // Update is called.
            m_ItemStopTime = _stop;
            m_Duration = _duration;
            m_Offset = _offset;

            // Seeds the first occurrence at the item start; start 10:00 with a 2 h duration gives
            // a next window of 10:00 to 12:00 even if the item stop is earlier, until Update caps
            // it.
            m_NextStartTime = m_ItemStartTime;
            m_NextStopTime = m_NextStartTime + _duration;
        }

        /// <summary>
        /// A single event from start to stop, as the scheduler list import reads it
        /// </summary>
        public ScheduleItem(string _name, DateTime _start, DateTime _stop)
            : this(_name, _start, _stop, _stop - _start, _stop - _start, 1, new EncoderParameters())
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Produces an independent copy: value fields and the cached remaining count come over with
        /// MemberwiseClone, while encoder and output parameters and each plugin operation are
        /// duplicated so changes to the copy do not reach this item.
        /// </summary>
        public ScheduleItem Clone()
        {
            // MemberwiseClone also copies the NameChanged delegate, so handlers attached to this
            // item stay attached to the copy; only TimingsChanged is cleared below.
            ScheduleItem copy = (ScheduleItem)MemberwiseClone();

            // copying class will not have timing events or editors
            copy.TimingsChanged = null;
            // Resetting the edit depth lets the copy re-evaluate on its own setters even if this
            // item is in the middle of an edit session.
            copy.m_EditCount = 0;

            // copy subclasses
            var parameterCopy = new EncoderParameters();
            // StartParameters must not be null here; the parameterless constructor always creates
            // one.
            StartParameters.CopyTo(parameterCopy);
            copy.StartParameters = parameterCopy;

            // Output may be null on items that never had one; the copy then keeps the null it got
            // from MemberwiseClone.
            if (Output != null)
            {
                var outputParams = new OutputParameters();
                Output.CopyTo(outputParams);
                copy.Output = outputParams;
            }

            // copy lists
            if (m_PreOperations != null)
            {
                // Rebuilding the list with cloned entries keeps edits to the copy's operations
                // away from this item; a null list stays null in the copy.
                copy.PreOperations = new List<MI2PluginOperation>(m_PreOperations.Count);
                foreach (MI2PluginOperation operation in m_PreOperations)
                {
                    copy.PreOperations.Add(operation.Clone());
                }
            }
            if (m_PostOperations != null)
            {
                copy.PostOperations = new List<MI2PluginOperation>(m_PostOperations.Count);
                foreach (MI2PluginOperation operation in m_PostOperations)
                {
                    copy.PostOperations.Add(operation.Clone());
                }
            }

            return copy;
        }

        /// <summary>
        /// starts an edit session
        /// </summary>
        public int BeginEdit()
        {
            // Sessions nest: each BeginEdit needs a matching EndEdit, and re-evaluation waits for
            // the outermost one. The new depth is returned.
            return ++m_EditCount;
        }

        /// <summary>
        /// ends an edit session, events will be fired once
        /// </summary>
        public int EndEdit()
        {
            // An unmatched EndEdit is clamped to zero and still triggers a re-evaluation, so
            // calling it outside a session forces a fresh Update.
            --m_EditCount;
            if (m_EditCount < 0)
            {
                m_EditCount = 0;
            }
            if (m_EditCount == 0)
            {
                // Runs once as the outermost session closes, so several timing setters in one
                // session cause a single Update and at most one TimingsChanged from it.
                ReEvaluate();                
            }
            return m_EditCount;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// the item changed, so we need to re-evaluate the next start time
        /// </summary>
        private void ReEvaluate()
        {
            // Every timing setter calls this; inside an edit session the work is deferred to
            // EndEdit.
            if (IsEditing)
            {
                return;
            }

            // Clearing the flag first lets an edited item whose lifetime had ended come back to
            // life, since Update gives up at once while the flag is set; the current clock is the
            // reference time.
            m_IsLifeOver = false;
            Update(true, DateTime.Now);
        }
        #endregion

        #region Private Properties

        /// <summary>
        /// IsEditing flag
        /// </summary>
        [XmlIgnore]
        private bool IsEditing
        {
            get
            {
                return (m_EditCount > 0);
            }
        }
        #endregion

        #region Public Properties
        #region Member Properties

        /// <summary>
        /// Gets or sets the startdate of the item
        /// </summary>
        [XmlIgnore]
        public DateTime Start
        {
            get
            {
                return m_ItemStartTime;
            }
            set
            {
                // Moving the start also resets the next start to it, so Update recomputes the next
                // window from the new beginning instead of from an old occurrence.
                m_ItemStartTime = value;
                
                m_NextStartTime = value;

                ReEvaluate();
            }
        }

        /// <summary>
        /// Gets the next start date of the item
        /// </summary>
        [XmlIgnore]
        public DateTime NextStart
        {
            get
            {
                return m_NextStartTime;
            }
        }

        /// <summary>
        /// Gets or sets the stopdate of the item
        /// </summary>
        [XmlIgnore]
        public DateTime Stop
        {
            get
            {
                return m_ItemStopTime;
            }
            set
            {
                // Only the lifetime bound changes here; Update then caps the next stop against the
                // new value.
                m_ItemStopTime = value;

                ReEvaluate();
            }
        }

        /// <summary>
        /// Gets the next stop date of the item
        /// </summary>
        [XmlIgnore]
        public DateTime NextStop
        {
            get
            {
                return m_NextStopTime;
            }
        }


        /// <summary>
        /// Gets or sets the wanted duration of a single event
        /// </summary>
        [XmlIgnore]
        public TimeSpan Duration
        {
            get
            {
                return m_Duration;
            }
            set
            {
                // The next stop is realigned to next start plus the new duration in Update,
                // immediately when no edit session is open.
                m_Duration = value;

                ReEvaluate();
            }
        }

        /// <summary>
        /// Gets or sets the offset between the events
        /// </summary>
        [XmlIgnore]
        public TimeSpan Offset
        {
            get
            {
                return m_Offset;
            }
            set
            {
                // The next start is not moved; the new offset only affects the step taken the next
                // time Update advances past the reference time.
                m_Offset = value;

                ReEvaluate();
            }
        }
        #endregion

        #region Attribute Properties

        /// <summary>
        /// Gets or sets the TaskGUID attribute
        /// </summary>
        [XmlAttribute]
        public string TaskGUID { get; set; }

        /// <summary>
        /// Gets or sets the RecordTimeOption attribute
        /// </summary>
        [XmlAttribute]
        public RecordTimeOptionTypes RecordTimeOption { get; set; }

        /// <summary>
        /// Gets or sets the RecordEndOption attribute
        /// </summary>
        [XmlAttribute]
        public RecordEndOptionTypes RecordEndOption { get; set; }

        /// <summary>
        /// Gets or sets the Start attribute
        /// </summary>
        [XmlAttribute]
        public long StartTicks
        {
            get
            {
                return m_ItemStartTime.Ticks;
            }
            // Used by XML deserialization and the Agent conversions: it sets both the start and
            // the next start without calling ReEvaluate, so no event fires and the next stop keeps
            // its old value until Update runs.
            set
            {
                m_ItemStartTime = new DateTime(value);
                m_NextStartTime = new DateTime(value);
            }
        }

        /// <summary>
        /// Gets or sets the Stop attribute
        /// </summary>
        [XmlAttribute]
        public long StopTicks
        {
            get
            {
                return m_ItemStopTime.Ticks;
            }
            // Like the other ticks setters, this changes the field only; nothing is re-evaluated.
            set
            {
                m_ItemStopTime = new DateTime(value);
            }
        }

        /// <summary>
        /// Gets or sets the duration attribute
        /// </summary>
        [XmlAttribute]
        public long DurationTicks
        {
            get
            {
                return m_Duration.Ticks;
            }
            set
            {
                m_Duration = new TimeSpan(value);
            }
        }

        /// <summary>
        /// Gets or sets the offset attribute
        /// </summary>
        [XmlAttribute]
        public long OffsetTicks
        {
            get
            {
                return m_Offset.Ticks;
            }
            set
            {
                m_Offset = new TimeSpan(value);
            }
        }

        private string m_Name;
        /// <summary>
        /// Gets or sets the name of the item
        /// </summary>
        [XmlAttribute]
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                // Compared by string value, so assigning the same name again raises nothing.
                if (value != m_Name)
                {
                    m_Name = value;

                    if (NameChanged != null)
                    {
                        NameChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the total count of success returned from start
        /// </summary>
        [XmlAttribute]
        public int SuccessCount { get; set; }

        /// <summary>
        /// Gets or sets the total count of failed starts before an success
        /// </summary>
        [XmlAttribute]
        public int FailureCount { get; set; }


        /// <summary>
        /// Gets or sets the Count attribute
        /// </summary>
        [XmlAttribute]
        public int Count { get; set; }

        /// <summary>
        /// Gets or sets the days on which the item is enabled
        /// </summary>
        [XmlAttribute]
        public TaskDays EnabledDays { get; set; }

        /// <summary>
        /// Update converts NotSet into Once when Count is 1 and into Periodic otherwise; Once
        /// advances at most one offset per Update, while Periodic can loop over many.
        /// </summary>
        [XmlAttribute]
        public TaskRepetitionType RepetitionType { get; set; }

        /// <summary>
        /// Gets or sets the last edit time of the item
        /// </summary>
        [XmlIgnore]
        public long LastEditTimeTicks
        {
            // Not serialized by XmlSerializer; only exposed as ticks for callers.
            get
            {
                return m_LastEditTime.Ticks;
            }
            set
            {
                m_LastEditTime = new DateTime(value);
            }
        }
        #endregion

        #region Element Properties
        /// <summary>
        /// The constructors create an EncoderParameters instance, and FromInfoItem and Update copy
        /// into that instance rather than replacing it.
        /// </summary>
        [XmlElement]
        public EncoderParameters StartParameters { get; set; }

        [XmlElement]
        public OutputParameters Output { get; set; }

        /// <summary>
        /// Both operation lists may be null; Clone copies only the ones that exist. PostOperations
        /// carries no XML attributes, so the serializer writes it under its default name.
        /// </summary>
        [XmlArray("PreOperations")]
        [XmlArrayItem("Operation")]
        public List<MI2PluginOperation> PreOperations {
            get { return m_PreOperations; }
            set { m_PreOperations = value; }
        }
        public List<MI2PluginOperation> PostOperations {
            get { return m_PostOperations; }
            set { m_PostOperations = value; }
        }
        #endregion
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a boolean value telling you, if a single event was splitted
        /// by a next time rule, because the next one was outside of the item limit
        /// and if it was actually the only instance that will happen
        /// </summary>
        [XmlIgnore]
        public bool IsSplit
        {
            get
            {
                // With the three-argument constructor and 10:00 to 12:00, offset equals duration
                // and the next stop of 12:00 equals the item stop, so this is false; it becomes
                // true only when such an occurrence ends before the item stop.
                return ((m_Offset == m_Duration) && (m_NextStopTime < m_ItemStopTime));
            }
        }

        /// <summary>
        /// Gets a boolean value telling if this tasks lives still is in future
        /// </summary>
        [XmlIgnore]
        public bool IsLifeOver
        {
            get
            {
                // Stays true until a timing setter or EndEdit calls ReEvaluate.
                return m_IsLifeOver;
            }
        }

        /// <summary>
        /// Cache behind RemainingCount; Update sets it back to -1 on every call.
        /// </summary>
        private int m_RemainingCount = -1;

        /// <summary>
        /// Gets the number of remaining occurences
        /// </summary>
        [XmlIgnore]
        public int RemainingCount
        {
            get
            {
                // After the item stop has passed the answer is 0 without touching the cache;
                // otherwise the cached value is served until Update resets it, so it can lag the
                // clock between updates.
                if (m_ItemStopTime > DateTime.Now)
                {
                    if (m_RemainingCount >= 0)
                    {
                        return m_RemainingCount;
                    }
                    updateRemainingCount();  
                    return m_RemainingCount;
                }
                return 0;
            }
        }

        private bool m_LastStartFailed = false;

        /// <summary>
        /// No method of this class reads or writes this flag.
        /// </summary>
        internal bool LastStartFailed
        {
            get
            {
                return m_LastStartFailed;
            }
            set
            {
                m_LastStartFailed = value;
            }
        }

        #region Static Language Interface

        /// <summary>
        /// Filled by the static constructor from the language provider and used as format strings
        /// by SpecialString; null when no provider was found.
        /// </summary>
        private static string m_strTimeMinutes;
        private static string m_strTimeHours;
        private static string m_strTimeDays;
        private static string m_strTimeWeeks;
        #endregion
        #endregion

        #region Public Methods

        /// <summary>
        /// Updates the next start time
        /// </summary>
        /// <param name="_raiseChangeEvents">Raise events?</param>
        /// <returns>true if succeeded -> will have new next start time</returns>
        public bool Update(bool _raiseChangeEvents, DateTime _refTime)
        {
            // Non-split form: Periodic items advance until the next start is on an enabled day and
            // not in the past, and a Once item whose start is still ahead is left alone.
            return Update(_raiseChangeEvents, false, _refTime);            
        }

        /// <summary>
        /// Updates the next start time
        /// </summary>
        /// <param name="_raiseChangeEvents">Raise events?</param>
        /// <param name="_split">Has this event to be splitted up?</param>
        /// <returns>true if succeeded -> will have new next start time</returns>
        public bool Update(bool _raiseChangeEvents, bool _split, DateTime _refTime)
        {
            // Once the lifetime is over there is no further occurrence to compute; only ReEvaluate
            // resets the flag.
            if (m_IsLifeOver)
            {
                return false;
            }

            // Every call that gets past the lifetime check clears the remaining-count cache below,
            // even if no time moves, so the next RemainingCount read recalculates.
            bool bChanged = false;

            // invalidate remaining count
            m_RemainingCount = -1;

            // for backwards compatibility
            if (RepetitionType == TaskRepetitionType.NotSet)
            {
                // The upgrade is written back to the property, so the item keeps the chosen type
                // from here on.
                RepetitionType = (Count == 1 ? TaskRepetitionType.Once : TaskRepetitionType.Periodic);
            }
            
            // Never lets the next occurrence begin before the item's life does.
            if (m_NextStartTime < m_ItemStartTime)
            {
                m_NextStartTime = m_ItemStartTime;
                m_NextStopTime = m_NextStartTime + m_Duration;
                bChanged = true;
            }
            
            // Re-derives the next stop whenever it drifted from next start plus duration, for
            // example after FromInfoItem, where it is still the default DateTime.
            if (m_NextStopTime != (m_NextStartTime.Add(m_Duration)))
            {                
                m_NextStopTime = m_NextStartTime.Add(m_Duration);
                bChanged = true;
            }

            bool bSucceeded = false;
            // Each rule may end the lifetime and return false; then the caps below are skipped,
            // and TimingsChanged has already been raised by the rule when requested.
            if (RepetitionType == TaskRepetitionType.Once)
            {
                bSucceeded = updateOnceJob(_raiseChangeEvents, _split, _refTime, ref bChanged);
            }
            else
            {
                bSucceeded = updatePeriodicJob(_raiseChangeEvents, _split, _refTime, ref bChanged);
            }
            if (!bSucceeded)
            {
                return false;
            }

            // next stop time can not be above real stop time
            DateTime endDate     = (m_NextStartTime + m_Duration);
            // The next stop is recomputed from the possibly advanced start, and the previous value
            // is kept to detect a change. Next start 11:00, duration 2 h and item stop 12:00 give
            // a next stop of 12:00, not 13:00.
            DateTime nextEndDate = m_NextStopTime;
            m_NextStopTime = (endDate < m_ItemStopTime ? endDate : m_ItemStopTime);

            // next start time cannot be bigger than the item stop date
            if (m_NextStartTime >= m_NextStopTime)
            {
                // If capping left no room, the start is pulled back by one duration: next start
                // 12:00, item stop 12:00 and a 2 h duration give a next stop of 12:00 and a next
                // start of 10:00.
                m_NextStartTime -= m_Duration;
            }

            if (m_NextStopTime != nextEndDate) 
            {
                bChanged = true; 
            }

            // throw event if change happened
            if (bChanged && _raiseChangeEvents)
            {
                // Fires at most once per Update, and only after both next start and next stop hold
                // their final values.
                OnTimingsChanged();                
            }
            return true;
        }

        /// <summary>
        /// Advances a Once item by at most one offset. Nothing moves while an occurrence is
        /// underway or while the next start is still ahead. A past start moves forward one offset
        /// unless that reaches the item stop, which ends the lifetime. Example: 10:00 to 12:00 with
        /// a 2 h offset checked at 13:00 gives 12:00, not before the 12:00 stop, so the lifetime
        /// ends.
        /// </summary>
        private  bool updateOnceJob(bool _raiseChangeEvents, bool _split, DateTime _refTime, ref bool _changed)
        {
            if (m_NextStartTime >= _refTime || (m_NextStopTime <= _refTime))
            {
                if ( !_split && m_NextStartTime >= _refTime) { return true; }

                if ((m_NextStartTime < _refTime))
                {
                    DateTime oldNextStartTime = m_NextStartTime + m_Offset;

                    if (oldNextStartTime >= m_ItemStopTime)
                    {
                        // The next start becomes DateTime.MinValue and the next stop the item
                        // stop, so NextStart no longer names a real occurrence and later Update
                        // calls return false at once.
                        m_IsLifeOver = true;
                        m_NextStartTime = DateTime.MinValue;
                        m_NextStopTime = m_ItemStopTime;

                        // throw event because of lifetime ends here :(
                        if (_raiseChangeEvents)
                        {
                            OnTimingsChanged();                            
                        }
                        
                        return false;
                    }
                    
                    // next regulat next time
                    m_NextStartTime = oldNextStartTime;
                    // Only one step is taken, so a start several offsets in the past can still lie
                    // before the reference time after this call.
                    _changed = true;

                }
            }
            return true;
        }

        /// <summary>
        /// Moves a Periodic item forward by offsets until its next start is on an enabled weekday
        /// and not before the reference time, jumping over disabled days. With _split the loop body
        /// runs once. Example: daily offset, start 08:00, Monday to Friday, next start Friday
        /// 08:00, checked Saturday 09:00: one day on is Saturday, disabled, so it jumps to Monday
        /// 08:00; the next pass finds Monday enabled and ahead and stops.
        /// </summary>
        private bool updatePeriodicJob(bool _raiseChangeEvents, bool _split, DateTime _refTime, ref bool _changed)
        {
            bool isDayEnabled = true;

            // The current weekday is checked up front so an item sitting on a disabled day is
            // moved even when its time is still in the future.
            isDayEnabled = EnabledDays.IsDaySet(m_NextStartTime.DayOfWeek);

            /*## SPECIAL RULE CHECK ##*/
            if (!isDayEnabled || m_NextStartTime >= _refTime || (m_NextStopTime <= _refTime))
            {
                // while next time is in past
                do
                {
                    // Recomputed every pass because the start moves inside the loop; the next stop
                    // is not touched here, so only the start drives the loop.
                    isDayEnabled = EnabledDays.IsDaySet(m_NextStartTime.DayOfWeek);
                    // if split option is used don't proceed!
                    // return true since not a fault
                    if ((!_split && m_NextStartTime >= _refTime) && isDayEnabled)
                    {
                        break;
                    }

                    if (m_NextStartTime < _refTime || !isDayEnabled)
                    {
                        DateTime oldNextStartTime = m_NextStartTime + m_Offset;

                        // With All or None no weekday jump happens here; for a subset, a candidate
                        // landing on a disabled day jumps to the next enabled date, at the item's
                        // start time of day for Interval items and at midnight otherwise.
                        if (EnabledDays != TaskDays.All && EnabledDays != TaskDays.None)
                        {
                            if (!EnabledDays.IsDaySet(oldNextStartTime.DayOfWeek))
                            {
                                oldNextStartTime = getNextEnabledDateTime(EnabledDays, oldNextStartTime.Date);
                            }
                        }

                        // The end test runs after the weekday jump, so a jump that lands past the
                        // item stop also ends the lifetime.
                        if (oldNextStartTime >= m_ItemStopTime)
                        {
                            m_IsLifeOver = true;
                            m_NextStartTime = DateTime.MinValue;
                            m_NextStopTime = m_ItemStopTime;

                            // throw event because of lifetime ends here :(
                            if (_raiseChangeEvents)
                            {
                                OnTimingsChanged();                                
                            }

                            return false;
                        }
                                                
                        // next regulat next time
                        m_NextStartTime = oldNextStartTime;
                        _changed = true;
                    }
                }
                while (!_split);
            }
            return true;
        }

        /// <summary>
        /// Turns a date into the start instant on the next enabled day; only Interval items get the
        /// item's start time of day added, other options land at midnight. Any time part of the
        /// input is dropped first.
        /// </summary>
        private DateTime getNextEnabledDateTime(TaskDays taskDays,DateTime date)
        {
            date = getNextEnabledDate(taskDays, date);

            if (RecordTimeOption == RecordTimeOptionTypes.Interval)
            {
                date = date.Add(Start.TimeOfDay);
            }

            return date;
        }

        /// <summary>
        /// Walks forward a day at a time, counting the given date itself, to the first enabled
        /// weekday. All and None return the date unchanged, so callers compare the result with the
        /// input to spot a jump that made no progress.
        /// </summary>
        private static DateTime getNextEnabledDate(TaskDays taskDays, DateTime date)
        {
            date = date.Date;
            if (taskDays == TaskDays.All || taskDays == TaskDays.None)
            {
                return date;
            }

            while (!taskDays.IsDaySet(date.DayOfWeek)) { date = date.AddDays((double)1); };
            return date;
        }

        /// <summary>
        /// Counts occurrences still ahead, capped by Count. With All days it divides the time left
        /// by the offset; with a subset it walks from the next start, stepping by offset on enabled
        /// days and jumping over disabled ones, and stops after 101 counted occurrences. The result
        /// is cached until Update clears it.
        /// </summary>
        private void updateRemainingCount()
        {
            DateTime refTime = DateTime.Now;
            if (m_ItemStopTime <= refTime)
            {
                m_RemainingCount = 0;
                return;
            }

            if (EnabledDays == TaskDays.All)
            {
                TimeSpan span = m_ItemStopTime - refTime;
                var ticks = span.Ticks;
                // Extends the span by the gap between occurrences so a last occurrence that ends
                // exactly at the stop still counts: 10 h left, offset 3 h, duration 1 h give 10 h
                // + 2 h = 12 h, and 12 / 3 = 4 starts at +0, +3, +6 and +9 h.
                if(m_Offset > m_Duration)
                {
                    ticks += m_Offset.Ticks - m_Duration.Ticks;
                }
                int count = (int)(ticks / m_Offset.Ticks);
                // Count caps the result; 4 computed with Count 2 reports 2.
                m_RemainingCount = (count > Count ? Count : count);
                return;
            }
            else if(EnabledDays == TaskDays.None)
            {
                m_RemainingCount = 0;
                return;
            }
            // The walk starts at the next start rather than at the current time, unlike the
            // all-days branch.
            int all = 0;

            DateTime startDate = m_NextStartTime;
            while(startDate < m_ItemStopTime)
            {
                if(EnabledDays.IsDaySet(startDate.DayOfWeek))
                {
                    all++;
                    startDate += m_Offset;                    
                }
                else
                {
                    var nextStartDate = getNextEnabledDateTime(EnabledDays, startDate);
                    // A jump that lands on the same date made no progress; stopping here keeps the
                    // loop from spinning on one day.
                    if(nextStartDate.Date == startDate.Date)
                    {
                        break;
                    }
                    else
                    {
                        startDate = nextStartDate;
                    }
                }
                // After 101 counted occurrences the walk stops, so a larger Count reports at most
                // 101.
                if(all == 101)
                {
                    break;
                }
            }
            m_RemainingCount = (all > Count ? Count : all);
        }

        /// <summary>
        /// Lists occurrences from the item start onward, each lasting the item duration, whose
        /// start or end lies within begin to end, both bounds inclusive, stopping at end or at the
        /// item stop. An occurrence on a disabled weekday is replaced by a jump to the next enabled
        /// date. Returns an empty list when no days are enabled or the item's life lies wholly
        /// outside the range.
        /// </summary>
        public List<ObmenoTaskOccurence> GetOccurences(DateTime begin, DateTime end)
        {
            List<ObmenoTaskOccurence> allOccurences = new List<ObmenoTaskOccurence>();
            
            // this should not happen... but could in non calculated tasks
            if (EnabledDays == TaskDays.None || m_ItemStopTime <= begin || m_ItemStartTime >= end)
            {
                return allOccurences;
            }

            // starting at the item start
            DateTime startDate = m_ItemStartTime;
            DateTime endDate = new DateTime();

            // until we reached the final end time
            while(startDate < end && startDate < m_ItemStopTime)
            {
                // calc end date
                endDate = startDate + m_Duration;

                // if this occurence inside the time range
                if( (startDate >= begin && startDate <= end) ||
                    (endDate >= begin && endDate <= end) )
                {
                    // add new occurence
                    if (EnabledDays == TaskDays.All || EnabledDays.IsDaySet(startDate.DayOfWeek))
                    {
                        allOccurences.Add(new ObmenoTaskOccurence(startDate, endDate));
                    }
                    else
                    {
                        // The jump happens only for occurrences inside the range; ones outside it
                        // on disabled days just step by offset. After a jump the offset step is
                        // skipped so the new date is tested first.
                        var nextStartDate = getNextEnabledDateTime(EnabledDays, startDate);
                        if(nextStartDate.Date == startDate.Date)
                        {
                            break;
                        }
                        else
                        {
                            startDate = nextStartDate;
                            continue;
                        }
                    }
                }

                // next time ...
                startDate += m_Offset;
            }

            return allOccurences;
        }

        #region Fail/Sucsess Stuff
        internal void IncreaseSuccessCount()
        {
            ++SuccessCount;
        }

        internal void IncreaseFailureCount()
        {
            ++FailureCount;
        }
        #endregion
        #endregion Public Methods

        #region Overridden Methods
        public override string ToString()
        {
            return string.Format("Name: {0} :: Start={1} Stop={2} NextStart={3} NextStop={4}><>",
                    Name, m_ItemStartTime, m_ItemStopTime, m_NextStartTime, m_NextStopTime);
        }
        #endregion

        #region IComparer<ScheduleItem> Members
        /// <summary>
        /// Delegates to x, so x must not be null; the order is the one CompareTo gives.
        /// </summary>
        public int Compare(ScheduleItem x, ScheduleItem y)
        {
            return x.CompareTo(y);
        }
        #endregion

        #region IComparable Members
        /// <summary>
        /// Orders by next start in whole seconds, truncated to int, and only the same instance
        /// compares as 0 because Equals is not overridden here. Starts less than a second apart
        /// give 1 whichever item is first. obj must be a non-null ScheduleItem. Example: 10:00:30
        /// against 10:00:00 gives 30; 10:00:00.4 against 10:00:00 gives 0 and so returns 1.
        /// </summary>
        public int CompareTo(object obj)
        {
            ScheduleItem other = (ScheduleItem)obj;

            if (this.Equals(other))
            {
                return 0;
            }

            int spanSec = (int)(m_NextStartTime - other.m_NextStartTime).TotalSeconds;

            // equal
            if (spanSec == 0)
            {
                return 1;
            }

            return spanSec;
        }

        #endregion

        #region Event Handling
        /// <summary>
        /// Passes null rather than EventArgs.Empty, so handlers must not rely on the args.
        /// </summary>
        private void OnTimingsChanged()
        {
            if (TimingsChanged != null)
            {
                TimingsChanged(this, null);
            }
        }        
        #endregion

        #region StaticConvert
        /// <summary>
        /// Builds a new item from an Agent info item. Timing values go through the ticks setters,
        /// so nothing is re-evaluated and the next stop stays the default DateTime until Update
        /// runs. Parameters and output are copied into fresh objects, while the operation lists are
        /// shared with the info item.
        /// </summary>
        public static ScheduleItem FromInfoItem(Agent.ScheduleItem infoItem)
        {
            ScheduleItem item = new ScheduleItem();
            item.Name = infoItem.Name;
            item.TaskGUID = infoItem.TaskGUID;
            item.RecordTimeOption = infoItem.RecordTimeOption;
            item.RecordEndOption = infoItem.RecordEndOption;
            item.StartTicks = infoItem.StartTicks;
            item.StopTicks = infoItem.StopTicks;
            item.DurationTicks = infoItem.DurationTicks;
            item.SuccessCount = infoItem.SuccessCount;
            item.FailureCount = infoItem.FailureCount;
            item.Count = infoItem.Count;
            item.OffsetTicks = infoItem.OffsetTicks;
            item.RepetitionType = infoItem.RepetitionType;
            item.EnabledDays = infoItem.EnabledDays;
            if (infoItem.StartParameters != null)
            {
                infoItem.StartParameters.CopyTo(item.StartParameters);
            }
            if (infoItem.Output != null)
            {
                if (item.Output == null)
                {
                    item.Output = new OutputParameters();
                }
                infoItem.Output.CopyTo(item.Output);
            }
            item.PreOperations = infoItem.PreOperations;
            item.PostOperations = infoItem.PostOperations;
            return item;
        }

        /// <summary>
        /// Applies an Agent info item to this existing item inside an edit session, so the setters
        /// trigger one re-evaluation at EndEdit, or none yet if an outer session is still open. The
        /// item keeps its own TaskGUID and operation lists, and Name goes through its setter, so
        /// NameChanged fires when the name differs.
        /// </summary>
        public void Update(Agent.ScheduleItem infoItem)
        {
            this.BeginEdit();
            this.Name = infoItem.Name;
            this.RecordTimeOption = infoItem.RecordTimeOption;
            this.RecordEndOption = infoItem.RecordEndOption;
            this.RepetitionType = infoItem.RepetitionType;
            // StartTicks also resets the next start, so the re-evaluation at EndEdit recomputes
            // the next window from the new item start.
            this.StartTicks = infoItem.StartTicks;
            this.StopTicks = infoItem.StopTicks;
            this.DurationTicks = infoItem.DurationTicks;
            this.SuccessCount = infoItem.SuccessCount;
            this.FailureCount = infoItem.FailureCount;
            this.Count = infoItem.Count;
            this.OffsetTicks = infoItem.OffsetTicks;
            this.RepetitionType = infoItem.RepetitionType;
            this.EnabledDays = infoItem.EnabledDays;
            if (infoItem.StartParameters != null)
            {
                infoItem.StartParameters.CopyTo(this.StartParameters);
            }
            if (infoItem.Output != null)
            {
                if (this.Output == null)
                {
                    this.Output = new OutputParameters();
                }
                infoItem.Output.CopyTo(this.Output);
            }
            this.EndEdit();
        }

        /// <summary>
        /// Flattens this item into the Agent shape, including the current next window, remaining
        /// count and lifetime flag; reading RemainingCount here may calculate and cache it.
        /// </summary>
        public Agent.ScheduleItem ToInfoItem()
        {
            Agent.ScheduleItem infoItem = new Agent.ScheduleItem();
            infoItem.Name = this.Name;
            infoItem.TaskGUID = this.TaskGUID;
            infoItem.RecordTimeOption = this.RecordTimeOption;
            infoItem.RecordEndOption = this.RecordEndOption;
            infoItem.RepetitionType = this.RepetitionType;
            infoItem.StartTicks = this.StartTicks;
            infoItem.StopTicks = this.StopTicks;
            infoItem.NextStartTicks = this.NextStart.Ticks;
            infoItem.NextStopTicks = this.NextStop.Ticks;
            infoItem.DurationTicks = this.DurationTicks;
            infoItem.SuccessCount = this.SuccessCount;
            infoItem.FailureCount = this.FailureCount;
            infoItem.Count = this.Count;
            infoItem.OffsetTicks = this.OffsetTicks;
            infoItem.EnabledDays = this.EnabledDays;
            // Parameters, output and operations are passed by reference rather than copied, so the
            // remote item shares these objects with this one.
            infoItem.StartParameters = this.StartParameters;
            infoItem.RemainingCount = this.RemainingCount;
            infoItem.IsLifeOver = this.IsLifeOver;
            infoItem.Output = this.Output;
            infoItem.PreOperations = this.PreOperations;
            infoItem.PostOperations = this.PostOperations;
            return infoItem;
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Classifies a span as a nameable unit: Minute for whole minutes under an hour, Hourly
        /// only for exactly one hour, Daily only for exactly one day, Weekly only for exactly seven
        /// days. Any other span, including zero, two hours or one with seconds, is Custom. Example:
        /// 15 min is Minute; 1 h 30 min is Custom.
        /// </summary>
        public static OffSetTypes GetSpecialType(TimeSpan _timeSpan)
        {
            if ( _timeSpan.Milliseconds == 0 &&
                 _timeSpan.Seconds == 0 )
            {
                if ( _timeSpan.Minutes == 0 )
                {
                    if ( _timeSpan.Hours == 0 )
                    {
                        if (_timeSpan.Days == 7)
                        {
                            return OffSetTypes.Weekly;
                        }
                        else if (_timeSpan.Days == 1)
                        {
                            return OffSetTypes.Daily;
                        }
                    }
                    else
                    {
                        if (_timeSpan.Days == 0)
                        {
                            if (_timeSpan.Hours == 1)
                            {
                                return OffSetTypes.Hourly;
                            }
                        }
                    }
                }
                else
                {
                    if (_timeSpan.Hours == 0)
                    {
                        if (_timeSpan.Days == 0)
                        {
                            return OffSetTypes.Minute;
                        }
                    }
                }
            }
            return OffSetTypes.Custom;
        }


        /// <summary>
        /// Formats the span with the localized string for its type and returns null for Custom;
        /// given GetSpecialType, the number passed is the minute count for Minute and 1 for the
        /// hour, day and week cases.
        /// </summary>
        public static string SpecialString(TimeSpan timeSpan)
        {
            switch (GetSpecialType(timeSpan))
            {
                case OffSetTypes.Minute:
                    {
                        return (string.Format(m_strTimeMinutes, timeSpan.Minutes));
                    }
                case OffSetTypes.Hourly:
                    {
                        return (string.Format(m_strTimeHours, timeSpan.Hours));
                    }
                case OffSetTypes.Daily:
                    {
                        return (string.Format(m_strTimeDays, timeSpan.Days));
                    }
                case OffSetTypes.Weekly:
                    {
                        int weeks = timeSpan.Days / 7;
                        return (string.Format(m_strTimeWeeks, weeks));
                    }
            }
            return null;
        }
        

        /// <summary>
        /// Reports whether two items' occurrences overlap, ignoring items whose lifetime is over.
        /// Each item's window is its full start to stop when it is a single Interval item ending by
        /// date, otherwise its next window. Two Once items are first compared directly; if that
        /// finds nothing, both are expanded over 30 days and every pair is compared. A non-empty
        /// item1OccurenceList is reused as is, an empty one is filled and handed back; it must not
        /// be null.
        /// </summary>
        public static bool CheckOverlap(ScheduleItem item1, ScheduleItem item2, ref List<ObmenoTaskOccurence> item1OccurenceList)
        {
            // tasks whose lifetime is over are ignored
            if (item1.IsLifeOver || item2.IsLifeOver)
            {
                return false;
            }
            
            // times of item 1
            DateTime beginItem1, endItem1;

            // only need to evaluate the times directly!
            if (   item1.RecordTimeOption == RecordTimeOptionTypes.Interval && 
                   item1.RecordEndOption == RecordEndOptionTypes.Date && 
                   item1.Count == 1)
            {                
                beginItem1 = item1.Start;
                endItem1 = item1.Stop;
            }
            else
            {
                beginItem1 = item1.NextStart;
                endItem1 = item1.NextStop;
            }

            // times of item 2
            DateTime beginItem2, endItem2;

            // only need to evaluate the times directly!
            if (item2.RecordTimeOption == RecordTimeOptionTypes.Interval &&
                   item2.RecordEndOption == RecordEndOptionTypes.Date &&
                   item2.Count == 1)
            {
                beginItem2 = item2.Start;
                endItem2 = item2.Stop;
            }
            else
            {
                beginItem2 = item2.NextStart;
                endItem2 = item2.NextStop;
            }

            // if we are doing straight check for once jobs!
            if (item1.RepetitionType == TaskRepetitionType.Once && item2.RepetitionType == TaskRepetitionType.Once)
            {
                // Overlap means item 1's begin or end lies strictly inside item 2, item 1 strictly
                // contains item 2, or both share a begin or an end; touching windows such as 10:00
                // to 12:00 and 12:00 to 14:00 do not overlap.
                if (beginItem1 > beginItem2 && beginItem1 < endItem2) { return true; }
                if (endItem1 > beginItem2 && endItem1 < endItem2) { return true; }
                if (beginItem1 < beginItem2 && endItem1 > endItem2) { return true; }
                if (beginItem1 == beginItem2 || endItem1 == endItem2) { return true; }
            }
            
            // get occurences for both jobs
            DateTime beginSearch = (beginItem1 < DateTime.Now ? DateTime.Now : beginItem1);

            // The search window starts at item 1's begin or now, whichever is later, and spans 30
            // days for both items.
            if (item1OccurenceList.Count == 0)
            {
                item1OccurenceList = item1.GetOccurences(beginSearch, beginSearch.AddDays(30));
            }

            // When item 1 has no occurrence in the window, its current window is used instead so
            // there is still something to compare; that list is also handed back to the caller.
            if (item1OccurenceList.Count == 0)
            {
                item1OccurenceList.Add(new ObmenoTaskOccurence(beginItem1, endItem1));
            }

            List<ObmenoTaskOccurence> item2OccurenceList = item2.GetOccurences(beginSearch, beginSearch.AddDays(30));
            // Same fallback for item 2, but its list is local and rebuilt on every call.
            if (item2OccurenceList.Count == 0)
            {
                item2OccurenceList.Add(new ObmenoTaskOccurence(beginItem2, endItem2));
            }

            for (int i = 0; i < item1OccurenceList.Count; i++)
            {
                // set begin/end item 1
                beginItem1 = item1OccurenceList[i].StartTime;
                endItem1 = item1OccurenceList[i].EndTime;

                for (int j = 0; j < item2OccurenceList.Count; j++)
                {
                    // set begin/end item 2
                    beginItem2 = item2OccurenceList[j].StartTime;
                    endItem2 = item2OccurenceList[j].EndTime;

                    // check overlap of both
                    if (beginItem1 > beginItem2 && beginItem1 < endItem2) { return true; }
                    if (endItem1 > beginItem2 && endItem1 < endItem2) { return true; }
                    if (beginItem1 < beginItem2 && endItem1 > endItem2) { return true; }
                    if (beginItem1 == beginItem2 || endItem1 == endItem2) { return true; }
                }
            }
            return false;
        }

        /// <summary>
        /// Calculates the end time from the start date, offset, duration,
        /// number of occurences and enabled days
        /// </summary>
        public static DateTime CalculateEndTime(DateTime startDate, TimeSpan offset, TimeSpan duration, long maxOccurances, TaskDays enabledDays,RecordTimeOptionTypes recordTimeOption)
        {
            // With All days the offset is added maxOccurances minus one times and the duration
            // once: start 08:00, daily offset, 2 h duration and 3 occurrences end two days later
            // at 10:00, and 0 or 1 occurrences give start plus duration. With None the start comes
            // back without the duration.
            DateTime endDate = startDate;

            if (enabledDays == TaskDays.None)
            {
                return endDate;
            }
            if (enabledDays == TaskDays.All)
            {                
                // add
                for (int any = 1; any < maxOccurances; any++)
                {
                    endDate = endDate.Add(offset);
                }
                // .. plus one last time
                endDate = endDate.Add(duration);
                return endDate;
            }

            // For a subset of days the offset is not used: one occurrence is counted per enabled
            // calendar day, disabled days jump to the next enabled date at the start's time of
            // day, and endDate2 holds the last counted day. Start Friday 08:00, Monday to Friday,
            // 3 occurrences and 1 h give Friday, Monday, Tuesday and end Tuesday 09:00.
            int count = 0;
            DateTime endDate2 = endDate;
            while (count < maxOccurances)
            {
                if (enabledDays.IsDaySet(endDate.DayOfWeek))
                {
                    count++;
                    endDate2 = endDate;
                    endDate = endDate.AddDays((double)1);
                }
                else
                {
                    var nextEnabledDate = getNextEnabledDate(enabledDays, endDate);
                    endDate2 = endDate;
                    endDate = nextEnabledDate.Date.Add(startDate.TimeOfDay);   
                }
            }
            // With maxOccurances of zero the loop never runs and the result is start plus
            // duration.
            endDate = endDate2.Add(duration);
            return endDate;
        }

        /// <summary>
        /// With All days the count is the number of whole offsets in the span plus one when the
        /// leftover is at least one duration: 10 h, offset 3 h, duration 1 h give 3 + 1 = 4. With a
        /// subset it counts enabled calendar days from startDate through endDate, one per day,
        /// ignoring offset and duration; this item's own start time and record option have no
        /// effect because only the date of the jump is kept.
        /// </summary>
        public int GetOccurancesCount(DateTime startDate, DateTime endDate, TimeSpan offset, TimeSpan duration, TaskDays enabledDays)
        {
            if (enabledDays == TaskDays.None)
            {
                return 0;
            }
            if (enabledDays == TaskDays.All)
            {
                TimeSpan timeSpan = endDate - startDate;
                int occurances = (int)(timeSpan.Ticks / offset.Ticks);
                if((timeSpan.Ticks - offset.Ticks * occurances) >= duration.Ticks)
                {
                    occurances++;
                }
                return occurances;
            }

            DateTime currentDate = startDate;
            int count = 0;
            while (currentDate <= endDate)
            {
                if (enabledDays.IsDaySet(currentDate.DayOfWeek))
                {
                    count++;
                    currentDate = currentDate.AddDays((double)1);
                }
                else
                {
                    var nextEnabledDate = getNextEnabledDateTime(enabledDays, currentDate);
                    // A jump that lands on the same date means no progress was possible, so
                    // counting stops there.
                    if(nextEnabledDate.Date == currentDate.Date)
                    {
                        break;
                    }
                    currentDate = nextEnabledDate.Date.Add(startDate.TimeOfDay);
                }
            }
            return count;
        }
        #endregion
    }
}
