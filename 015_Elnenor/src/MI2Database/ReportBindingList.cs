/*
 * Keeps a capped, data-bindable list of event reports and can pass change notifications and
 * inserts to the thread of an optional ISynchronizeInvoke. Every accepted item goes to the front
 * of the list. When a non-empty filter is set, an insert is dropped unless some string property of
 * the item contains the filter text. Setting Filter clears the list and reloads it from the
 * repository provider using AfterDate and NoInfo, so those two should be set before the filter
 * changes.
 */
namespace MI2Database
{
    using Ingest.Services;
    using Elnenor.Ingest.Db;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;

    class ReportBindingList :
        BindingList<EventReport>,
        IBindingListView,
        ISynchronizable
    {
        /// <summary>
        /// Delegate type used to queue OnListChanged again through the invoker.
        /// </summary>
        private delegate void ListChangedEventRaiser(ListChangedEventArgs e);


        /// <summary>
        /// Target thread owner for notifications and inserts, set through Invoker.
        /// </summary>
        private ISynchronizeInvoke m_Invoker;


        System.Collections.Generic.List<EventReport> m_ItemList;
        private string m_Filter;
        private bool m_NoInfo;
        private System.DateTime m_AfterDate;
        private Provider<IReportRepository> m_Reports;
        /// <summary>
        /// Cap enforced in insertItem: once 100 items are held, one is removed before the next is
        /// added.
        /// </summary>
        private int m_MaxItems = 100;

        public ReportBindingList(Provider<IReportRepository> reportRep)
        {
            m_Reports = reportRep;
            m_ItemList = new System.Collections.Generic.List<EventReport>();
        }

        public bool NoInfo
        {
            get => m_NoInfo;
            set
            {
                m_NoInfo = value;
            }
        }

        public DateTime AfterDate
        {
            get => m_AfterDate;
            set
            {
                m_AfterDate = value;
            }
        }

        #region ISynchronizable Members

        public ISynchronizeInvoke Invoker
        {
            set { m_Invoker = value; }
        }

        #endregion

        #region BindingList<EventReport> Members

        /// <summary>
        /// Off the invoker's thread, this queues itself with BeginInvoke and returns at once; the
        /// queued call then passes the check and raises the event through the base class.
        /// </summary>
        protected override void OnListChanged(ListChangedEventArgs e)
        {
            if (m_Invoker != null && m_Invoker.InvokeRequired)
            {
                m_Invoker.BeginInvoke(
                    new ListChangedEventRaiser(OnListChanged),
                    new object[] { e });
                return;
            }
            base.OnListChanged(e);
        }

        /// <summary>
        /// Finds the item by ReportID and calls ResetItem so bound views refresh it; an item that
        /// is not in the list is ignored.
        /// </summary>
        private void OnItemUpdated(EventReport _item)
        {
            var index = ItemIndex(_item.ReportID);
            if (index == -1)
            {
                return;
            }

            ResetItem(index);
        }

        /// <summary>
        /// Acts only when this list is among the given handlers, then runs the single-argument
        /// overload, on the invoker's thread if one is required.
        /// </summary>
        private void OnItemUpdated(EventReport _item, object[] _handlers)
        {
            var list = new ArrayList(_handlers);
            if (!list.Contains(this))
            {
                return;
            }

            if (m_Invoker != null && m_Invoker.InvokeRequired)
            {
                System.Action<EventReport> action = new System.Action<EventReport>(OnItemUpdated);
                m_Invoker.BeginInvoke(action, new object[] { _item });
                return;
            }

            OnItemUpdated(_item);
        }

        /// <summary>
        /// IsInQuery accepts every item here, so the item is inserted at the front, subject to the
        /// filter and cap checked in InsertItem.
        /// </summary>
        public void AddIfInQuery(EventReport newItem)
        {
            if (IsInQuery(newItem))
                Insert(0, newItem);
        }

        /// <summary>
        /// Linear scan that returns the first index with a matching ReportID, or -1.
        /// </summary>
        public int ItemIndex(long repID)
        {
            for (int i = 0; i < Items.Count; i++)
                if (this[i].ReportID == repID)
                    return i;

            return -1;
        }

        protected virtual bool IsInQuery(EventReport _item)
        {
            return true;
        }

        /// <summary>
        /// Insert and Add both end up here, so an item that fails a non-empty filter never enters
        /// the list; the index argument is not used.
        /// </summary>
        protected override void InsertItem(int index, EventReport item)
        {
            if (m_Filter != null && m_Filter.Length > 0 && !IsInFilter(item))
                return;

            // With no Invoker set, the item is inserted on the calling thread.
            if (m_Invoker != null)
            {
                if (m_Invoker.InvokeRequired)
                {
                    m_Invoker.BeginInvoke(new System.Action<EventReport>(insertItem), new object[] { item });
                    return;
                }
            }

            insertItem(item);
        }

        private void insertItem(EventReport item)
        {
            // Evicts the last item, which is the earliest inserted since new items go to position
            // 0; with 100 items, item 99 is removed and the new one becomes item 0.
            if (Count >= m_MaxItems)
                RemoveItem(Count - 1);

            // Always 0, so even items added through Add go to the front.
            int i = FindOrderToInsert(item);
            base.InsertItem(i, item);
        }

        private int FindOrderToInsert(EventReport item)
        {
            return 0;
        }

        /// <summary>
        /// True when any string property of EventReport contains the filter text, ignoring case in
        /// the current culture; null property values are skipped.
        /// </summary>
        protected virtual bool IsInFilter(EventReport item)
        {
            foreach (PropertyDescriptor desc in TypeDescriptor.GetProperties(typeof(EventReport)))
            {
                if (desc.PropertyType == typeof(string))
                {
                    object obj = desc.GetValue(item);
                    if (obj != null && obj.ToString().IndexOf(m_Filter, StringComparison.CurrentCultureIgnoreCase) > -1)
                        return true;
                }
            }
            return false;
        }

        #endregion

        #region IBindingListView Members

        public void ApplySort(ListSortDescriptionCollection sorts)
        {
        }

        public string Filter
        {
            get
            {
                return m_Filter;
            }
            set
            {
                // Assigning the current value again returns early and avoids a reload.
                if (m_Filter == value)
                    return;

                m_Filter = value;
                ReloadAfterFilter();
            }
        }

        /// <summary>
        /// Clears only the filter text; loaded items stay until the next reload.
        /// </summary>
        public void RemoveFilter()
        {
            m_Filter = null;
        }

        public ListSortDescriptionCollection SortDescriptions
        {
            get
            {
                return new ListSortDescriptionCollection();
            }
        }

        public bool SupportsAdvancedSorting
        {
            get
            {
                return false;
            }
        }

        public bool SupportsFiltering
        {
            get
            {
                return true;
            }
        }

        #endregion

        /// <summary>
        /// Removes items one at a time, each removal raising its own change event, then refills
        /// from the repository.
        /// </summary>
        private void ReloadAfterFilter()
        {
            while (Items.Count > 0)
                RemoveItem(0);

            // Each result goes through Add, so the filter check, the 100-item cap and front
            // insertion apply, which leaves the results in reverse of the returned order.
            var reports = m_Reports.Value.GetReportsAfterWithFilter(m_AfterDate, m_NoInfo, m_Filter);
            for (int i = 0; i < reports.Count; i++)
                Add(reports[i]);
        }
    }
}
