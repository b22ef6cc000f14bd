using System;
using Ingest.Services;

namespace Ingest.Scheduler
{
    public class SchedulerEventArgs : EventArgs
    {
        #region Fields

        SchedulerEventActionType m_Action;
        SchedulerEventTimingType m_Timing;
        bool m_Error;
        EncoderParameters m_Params;
        DateTime m_TriggeredTime;
        string m_Message;
        #endregion

        #region Construction
        /// <summary>
        /// Initializes a new instance of the <see cref="SchedulerEventArgs"/> class.
        /// </summary>
        public SchedulerEventArgs(SchedulerEventActionType action, SchedulerEventTimingType timing, DateTime triggeredTime)
        {
            // Action, Timing and TriggeredTime are fixed at construction and have private setters,
            // while Error, Params and Message stay writable so handlers can report results back
            // through the same instance.
            this.Action = action;
            this.Timing = timing;
            this.TriggeredTime = triggeredTime;
        }
        #endregion

        #region Properties
        /// <summary>
        /// type of action
        /// </summary>
        public SchedulerEventActionType Action
        {
            get { return m_Action; }
            private set { m_Action = value; }
        }

        /// <summary>
        /// Occurs before or after an action
        /// </summary>
        public SchedulerEventTimingType Timing
        {
            get { return m_Timing; }
            private set { m_Timing = value; }
        }

        /// <summary>
        /// Defaults to false; only code that sets it marks the event as failed.
        /// </summary>
        public bool Error
        {
            get { return m_Error; }
            set { m_Error = value; }
        }

        /// <summary>
        /// Null unless a handler or raiser sets it; the constructor never assigns it, so readers
        /// must check before use.
        /// </summary>
        public EncoderParameters Params
        {
            get { return m_Params; }
            set { m_Params = value; }
        }

        /// <summary>
        /// Gets the triggered time.
        /// </summary>
        public DateTime TriggeredTime
        {
            get { return m_TriggeredTime; }
            private set { m_TriggeredTime = value; }
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        public string Message
        {
            get { return m_Message; }
            set { m_Message = value; }
        }
        #endregion
    }
}
