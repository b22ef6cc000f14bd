/*
 * Per-encoder capture schedule that holds schedule items, can be enabled or disabled, raises
 * Activation and TimeIsUp events, and checks an item against the others for overlap.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Engine;
using System.Windows.Forms;
using Engine.Settings;
using Engine.Encoding;

namespace Ingest.Scheduler
{
    public interface ICaptureScheduler
    {
        event EventHandler Activation;
        event EventHandler<SchedulerEventArgs> TimeIsUp;

        bool Enabled { get; set; }

        /// <summary>
        /// Write-only: the scheduler receives a control but offers no getter for it.
        /// </summary>
        Control Invoker { set; }

        IList<string> Names { get; }

        ScheduleItemList ItemList { get; }

        IList<ScheduleItem> Items { get; }

        List<ScheduleItem> SaveItems { get; set; }

        ScheduleItem ActiveItem { get; }

        IIngestEncoder OwnerEncoder { get; }

        ScheduleItem CheckOverlap(ScheduleItem item,ScheduleItem orgItem);
        bool ClearItems();
        void Suicide();
    }
}
