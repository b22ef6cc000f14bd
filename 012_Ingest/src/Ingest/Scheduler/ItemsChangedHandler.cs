/*
 * Callback signature reporting a list change type and the affected schedule item.
 */
using System.ComponentModel;

namespace Ingest.Scheduler
{
    public delegate void ItemsChangedHandler(ScheduleItemList sender, ListChangedType changeType, ScheduleItem item);
}
