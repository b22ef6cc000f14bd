using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

using System.Xml.XPath;

using Engine.Utility.Language;
using Engine.Events;
using Engine.Extensibility;

using MI2Database;

using Ingest.Services;

namespace Ingest.Scheduler
{
    /// <summary>
    /// Runs timed recording jobs for one encoder. A polling thread starts the first due item, then
    /// stops or splits it at its stop time; only one item is active at a time.
    /// </summary>
    internal class CaptureScheduler : ICaptureScheduler
    {
        ScheduleItemList       m_ScheduleItems;
        Engine.Threading.Thread       m_Thread;
        bool                          m_Enabled = false;
        /// <summary>
        /// Events are marshalled through this control; without it the polling check does nothing.
        /// </summary>
        System.Windows.Forms.Control  m_Invoker = null;//winforms control to call delegates from different thread
        ScheduleItem                  m_ActiveItem;
        IObmenoLanguageProvider          m_Language;
        Engine.Encoding.IIngestEncoder m_OwnerEncoder;
        IReportRepository             m_Reports;

        public Control Invoker
        {
            set 
            {
                m_Invoker = value;
                m_ScheduleItems .Invoker = value ;
            }
        }

        public bool Enabled 
        {
            get { return m_Enabled; }
            set 
            {
                //avoid wasting resources
                if (m_Enabled == value) return;

                m_Enabled = value;
                if (m_Enabled)
                {
                    // Recompute next start and stop times before polling begins, so items whose
                    // times passed while disabled are not fired at once with stale values.
                    m_ScheduleItems.Reschedule(false, true);

                    m_Thread.Start();
                }
                else
                {
                    // Waits up to 200 ms for the polling thread, then clears the active item so a
                    // later enable starts fresh.
                    m_Thread.Stop(200);
                    ActiveItem = null;
                }
                m_Reports.Information(m_OwnerEncoder.Name, m_Language.GetStatement("GEN_MSG", value ? "GEN_SCHEDSTARTED" : "GEN_SCHEDSTOPPED"));
                if (Activation != null)
                    Activation(this, EventArgs.Empty);
            }

        }

        /// <summary>
        /// Returns a copy so callers can store the items without holding the live list.
        /// </summary>
        public List<ScheduleItem> SaveItems 
        {
            get 
            {
                List<ScheduleItem> I = new List<ScheduleItem>();
                for (int i = 0; i < m_ScheduleItems.ItemList.Count; i++)
                {
                    I.Add(m_ScheduleItems.ItemList[i]);
                }
                return I;
            }
            set
            {
                // Loading is refused while an item is active, so the incoming items are dropped
                // silently in that case.
                if (ClearItems())
                {
                    foreach (ScheduleItem si in value)
                    {
                        m_ScheduleItems.Add(new KeyValuePair<ScheduleItem,string>(si, si.Name));
                    }
                }
            }
        }

        public IList<ScheduleItem> Items 
        {
            get {return m_ScheduleItems.ItemList;}
        }

        public IList<string> Names
        {
            get { return m_ScheduleItems.NameList; }
        }

        public ScheduleItemList ItemList 
        {
            get
            {
                return m_ScheduleItems;
            }
        }
        public ScheduleItem ActiveItem 
        {
            get 
            {
                return m_ActiveItem;
            }
            private set 
            {
                //optimize
                if (m_ActiveItem != null && m_ActiveItem.Equals(value)) return;
                if (m_ActiveItem == null && value == null) return;

                m_ActiveItem = value;

                //fire changed event
                if (m_Invoker != null)
                {
                    // BeginInvoke queues the event on the UI thread and does not wait, so handlers
                    // may see a newer active item than the one that triggered them.
                    if (Activation != null)
                        m_Invoker.BeginInvoke(Activation, new object[2] { this, EventArgs.Empty });
                }
                else
                {
                    if (Activation != null)
                        Activation(this, EventArgs.Empty);
                }
            }
        }
        public Engine.Encoding.IIngestEncoder OwnerEncoder
        {
            get { return m_OwnerEncoder; }
        }

        #region Events
        public event EventHandler                 Activation;

        public event EventHandler<SchedulerEventArgs> TimeIsUp;
        #endregion
        #region ctor & dtor
        internal CaptureScheduler(Engine.Encoding.IIngestEncoder owner, IObmenoLanguageProvider lang, IReportRepository reportRep)
        {
            m_Language = lang;
            m_Reports = reportRep;
            m_OwnerEncoder = owner;
            m_ScheduleItems = new ScheduleItemList(this, lang, reportRep);
            // Starts cleared; no event is raised here because nothing is subscribed yet.
            ActiveItem = null;
            
            m_ScheduleItems.ListChanged += new System.ComponentModel.ListChangedEventHandler(m_ScheduleItems_ListChanged);
            // The callback runs every 100 ms, so a start or stop may fire up to about 100 ms late.
            m_Thread = new Engine.Threading.Thread(TimeCheck, "scheduler", 100);//check every 100 ms
        }
        ~CaptureScheduler()
        {
            Suicide();
        }
        public void Suicide() 
        {
            // Called from the finalizer too, so it only signals the thread to exit and drops
            // subscribers; it never waits.
            m_Thread.ExitAsync();
            try
            {
                //leave subscribing to events
                Activation = null;
                TimeIsUp = null;
            }
            catch { }
        }
        #endregion
        #region Public methods
        public bool ClearItems()
        {
            //can not update list if something is active
            if (m_ActiveItem != null)
            {
                return false; 
            }
            m_ScheduleItems.Clear();
            return true;
        }
        /// <summary>
        /// Returns the first other item whose occurrences clash with item, or null when there is
        /// none or the check throws. orgItem is the item being edited, left out so it cannot clash
        /// with itself.
        /// </summary>
        public ScheduleItem CheckOverlap(ScheduleItem item, ScheduleItem orgItem)
        {
            try
            {
                List<ScheduleItem> Other = new List<ScheduleItem>(Items);
                if (orgItem != null)
                {
                    Other.Remove(orgItem);
                }
                // Scratch list reused across all comparisons, sized for about 30 occurrences.
                List<ObmenoTaskOccurence> checkOccs = new List<ObmenoTaskOccurence>(30);
                for (int i = 0; i < Other.Count; i++)
                {
                    if (ScheduleItem.CheckOverlap(item, Other[i], ref checkOccs)) return Other[i];
                }
            }
            catch (Exception ex)
            {
                m_Reports.Error(m_Language.GetStatement("GEN_INGEST", "GEN_SCHEDULER"), String.Format(m_Language.GetStatement("GEN_MSG", "MSG_SCHEDCHECKFAIL"), ex.Message));
                return null;
            }
            return null;
        }
        #endregion
        #region Private methods
        /// <summary>
        /// One polling tick. Every path returns Idle; the result does not mark the end of the
        /// schedule.
        /// </summary>
        private Engine.Threading.State TimeCheck(object _obj)
        {
            //short out
            if (!m_Enabled) return Engine.Threading.State.Idle;
            if (m_ScheduleItems.Count == 0 || m_Invoker == null) return Engine.Threading.State.Idle;

            // One timestamp is used for the whole tick, so comparing and rescheduling see the same
            // moment.
            DateTime nowSingleCheck = DateTime.Now;

            try
            {
                //start any task?
                if (m_ActiveItem == null)
                {
                    ScheduleItem si = m_ScheduleItems.FirstAlive;

                    if (si == null) return Engine.Threading.State.Idle;

                    TimeSpan ts = si.NextStart - nowSingleCheck;
                    // Starts when due or overdue. A start that is many ticks late still fires
                    // once, carrying its planned time and not the real one.
                    if (ts.Ticks <= 0)
                    {
                        // Set before firing, so the next tick takes the stop path and does not
                        // start the item again.
                        ActiveItem = si;
                        //dispatch occurance
                        FireTimeIsUp(new SchedulerEventArgs(SchedulerEventActionType.Start, SchedulerEventTimingType.OnTime, si.NextStart),si);
                        return Engine.Threading.State.Idle;
                    }
                }
                else
                {
                    //check if a running task expired its time
                    TimeSpan ts = nowSingleCheck - m_ActiveItem.NextStop;
                    // Keeps running while the stop time is still ahead; exactly at NextStop the
                    // item is treated as expired.
                    if (ts.Ticks < 0) return Engine.Threading.State.Idle;
                    //fire ontime event to task and give chance to complete task

                    ScheduleItem IsActiveItem = m_ActiveItem;
                    // Keeps a local copy because the handler or ListChanged may clear m_ActiveItem
                    // during the call.
                    FireTimeIsUp(new SchedulerEventArgs(IsActiveItem.IsSplit ?  SchedulerEventActionType.Split: SchedulerEventActionType.Stop , SchedulerEventTimingType.OnTime, m_ActiveItem.NextStop), IsActiveItem);


                    if (IsActiveItem.IsSplit)//for split tasks
                    {
                        // For a split, Update returns whether the item continues. If it does, it
                        // stays active with its new stop time and recording goes on in a new
                        // segment.
                        if (IsActiveItem.Update(true, true, nowSingleCheck))
                        {
                            //schedule again and update
                            ActiveItem = IsActiveItem;
                        }
                        else 
                        {
                            ActiveItem = null;
                        }
                    }
                    else
                    {
                        // Cleared before rescheduling so a failure in Update cannot leave the item
                        // stuck as active.
                        ActiveItem = null;
                        //schedule next occurance
                        IsActiveItem.Update(true,nowSingleCheck);
                    }


                }
            }
            catch (Exception ex)
            {
                m_Reports.Error(m_Language.GetStatement("GEN_INGEST", "GEN_SCHEDULER"), String.Format(m_Language.GetStatement("GEN_MSG", "MSG_SCHEDFAIL"), ex.Message));
            }
            return Engine.Threading.State.Idle;
        }
        private void runPluginOperations(List<MI2PluginOperation> opList)
        {
            foreach (MI2PluginOperation op in opList)
            {
                runPluginOperation(op);
            }
        }
        /// <summary>
        /// Each plugin is a new instance that is disposed after one run. A failing plugin is
        /// ignored, so the later plugins and the job still run.
        /// </summary>
        private void runPluginOperation(MI2PluginOperation op)
        {
            IOperationPlugin plugin = null;
            try
            {
                plugin = (IOperationPlugin)ServiceLocator.GetService<IPluginHost>().GetPluginInstance(op.PluginID);
                if (plugin != null)
                {
                    IEncoderAware whoAreYou = plugin as IEncoderAware;
                    if (whoAreYou != null) whoAreYou.Encoder = OwnerEncoder;

                    plugin.Run(op.Data);
                    ((IDisposable)plugin).Dispose();
                }
            }
            catch (Exception)
            {
                if (plugin != null) ((IDisposable)plugin).Dispose();
            }
        }

        #endregion
        #region events
        private delegate void ScheduleEventFirer(SchedulerEventArgs _e,ScheduleItem item);
        private void FireTimeIsUp(SchedulerEventArgs _e, ScheduleItem item) 
        {
            // Called from the polling thread; it re-posts itself to the UI thread so the handler
            // and plugins run there.
            if (m_Invoker != null && m_Invoker.InvokeRequired)
            {
                m_Invoker.BeginInvoke(new ScheduleEventFirer(FireTimeIsUp), _e, item);
                return;
            }

            try
            {
                if (TimeIsUp != null)
                {
                    // Nothing, counters included, is updated when no handler is attached to
                    // TimeIsUp.
                    _e.Params = item.StartParameters;
                    m_Reports.Information(m_Language.GetStatement("GEN_INGEST", "GEN_SCHEDULER"), String.Format(m_Language.GetStatement("GEN_MSG", "MSG_SCHEDTASK"), item.Name));
                    //if this is start operation, run start plugins
                    if (_e.Action == SchedulerEventActionType.Start && item.PreOperations != null && item.PreOperations.Count > 0)
                    {
                        // Pre-operations run before the start handler, and post-operations run
                        // only after a real Stop, never after a Split.
                        runPluginOperations(item.PreOperations);
                    }

                    TimeIsUp(item, _e);

                    //if this is stop operation, run stop plugins
                    if (_e.Action == SchedulerEventActionType.Stop && item.PostOperations != null && item.PostOperations.Count > 0)
                    {
                        runPluginOperations(item.PostOperations);
                    }


                    if (_e.Error)//error occured
                    {
                        //for Start operations, increase start failed count and notify
                        if (_e.Action == SchedulerEventActionType.Start)
                        {
                            item.LastStartFailed = true;

                            //give the failure count
                            item.IncreaseFailureCount();
                        }
                        // A failed Split or Start is published as an event; a failed Stop is only
                        // reported to the log.
                        if (_e.Action != SchedulerEventActionType.Stop)
                        {
                            ServiceLocator.GetService<IEventHub>().Publish(new SchedulerTaskFailedEvent(_e.TriggeredTime) { Encoder = m_OwnerEncoder, TaskName = item.Name, Message = _e.Message }, InvokeOption.Default);
                        }
                    }
                    else
                    {
                        switch (_e.Action)
                        {
                            case SchedulerEventActionType.Start:
                                item.LastStartFailed = false;
                                break;

                            case SchedulerEventActionType.Split:
                            case SchedulerEventActionType.Stop:
                                // A stop or split after a failed start is not counted as a
                                // success.
                                if (!item.LastStartFailed)
                                    item.IncreaseSuccessCount();
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_Reports.Error(m_Language.GetStatement("GEN_INGEST", "GEN_SCHEDULER"), string.Format( m_Language.GetStatement("GEN_MSG", "MSG_SCHEDSERVICE_SPEC"),ex.Message));
            }
        }
        /// <summary>
        /// Removing the running item from the list also clears it as active, but it does not stop
        /// the recording.
        /// </summary>
        void m_ScheduleItems_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
        {
            //if active item does not belong to the list anymore, drop it
            if (m_ActiveItem != null && !Items.Contains(m_ActiveItem))
            {
                ActiveItem = null;
            }
        }
        #endregion
    }
}
