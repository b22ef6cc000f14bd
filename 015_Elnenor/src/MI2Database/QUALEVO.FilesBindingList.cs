/*
 * A BindingList of FileRecord items for a grid that keeps itself current from the static
 * FileRecord.Updated event. Each held item is registered on its record, so when a record fires,
 * only lists registered on it react. The item is refreshed if it still meets IsInQuery and removed
 * if not. Calls arriving off the Invoker's thread are re-posted through BeginInvoke. Dispose drops
 * the static subscription, which otherwise keeps the list reachable.
 */
using System;
using System.Collections.Generic;
using Elnenor.Ingest.Db;
using System.ComponentModel;
using System.Collections;
using Ingest.Services;

namespace MI2Database
{
    internal class FilesBindingList : BindingList<FileRecord>, IBindingListView, ISynchronizable, IDisposable
    {
        private System.ComponentModel.ISynchronizeInvoke m_Invoker;
        private List<FileRecord> m_ItemList;
        protected string m_Filter;
        private bool m_IsExistingRecords;
        private Provider<IFileRepository> m_Files;

        /// <summary>
        /// Only AddIfInQuery enforces this cap, by dropping the last item before inserting at the
        /// top; ReloadAfterFilter adds every returned record.
        /// </summary>
        private int m_MaxItems = 100; // Max items will be displayed on the grid

        public FilesBindingList(Provider<IFileRepository> fileRep)
        {
            m_Files = fileRep;
            m_ItemList = new List<FileRecord>();

            // The event is static, so every FileRecord fires to this list, and the handler checks
            // its own registration.
            FileRecord.Updated += new FileRecord.UpdatedEventHandler(OnItemUpdated);
        }

        public Boolean IsExistingRecords
        {
            get { return m_IsExistingRecords; }
            set { m_IsExistingRecords = value; }
        }

        #region ISynchronizable Members

        public System.ComponentModel.ISynchronizeInvoke Invoker
        {
            set { m_Invoker = value; }
        }

        #endregion

        private delegate void ListChangedEventRaiser(ListChangedEventArgs e);

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            // BeginInvoke posts the change to the invoker's thread and returns at once, so bound
            // controls receive it later and on that thread.
            if (m_Invoker != null && m_Invoker.InvokeRequired)
            {
                m_Invoker.BeginInvoke(new ListChangedEventRaiser(OnListChanged), new object[] { e });
                return;
            }

            base.OnListChanged(e);
        }


        /// <summary>
        /// Example: a listed record is flagged lost, IsInQuery now fails, so its row is removed and
        /// RemoveItem unregisters the list from it.
        /// </summary>
        private void OnItemUpdated(FileRecord _item)
        {
            int _index = ItemIndex(_item.RecordID);

            if (_index == -1)
                return;
            if (IsInQuery(_item))
                this.ResetItem(_index);
            else
                this.RemoveItem(_index);
        }


        private void OnItemUpdated(FileRecord _item, Object[] _handlers)
        {
            // The array holds the objects registered on the firing record; a list not among them
            // ignores the event.
            if (!new ArrayList(_handlers).Contains(this))
                return;

            if (m_Invoker != null && m_Invoker.InvokeRequired)
            {
                Action<FileRecord> _handler = this.OnItemUpdated;
                // Re-enters the one-argument overload on the invoker's thread, where the index
                // lookup runs against the list's current contents.
                m_Invoker.BeginInvoke(_handler, new object[] { _item });
                return;
            }
            this.OnItemUpdated(_item);
        }

        public void AddIfInQuery(FileRecord newItem)
        {
            if (m_Invoker != null && m_Invoker.InvokeRequired)
            {
                Action<FileRecord> _handler = this.AddIfInQuery;
                m_Invoker.BeginInvoke(_handler, new object[] { newItem });
                return;
            }

            // Records outside the query are ignored. InsertItem registers again, but
            // RegisterToUpdated ignores duplicates.
            if (IsInQuery(newItem))
            {
                RegisterToUpdates(newItem);
                //do not add as last item,move scroll to top
                if (this.Count >= m_MaxItems)
                    this.RemoveItem(this.Count - 1);
                // Insert goes through InsertItem, which drops the item when an active filter does
                // not match it.
                this.Insert(0, newItem);
            }

        }


        private void RegisterToUpdates(FileRecord _item)
        {
            _item.RegisterToUpdated(this);
        }

        private void UnregisterToUpdates(FileRecord _item)
        {
            _item.UnRegisterToUpdated(this);
        }

        /// <summary>
        /// Register to updates of all items in this list.
        /// This call is must after GetExistingRecords();
        /// </summary>
        public void RegisterCurrentItems()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                RegisterToUpdates(Items[i]);
            }
        }

        public void CheckItemUpdate(long recID)
        {
            int _index = ItemIndex(recID);

            if (_index == -1)
                return;
            this[_index].FireUpdated();
        }

        public bool IsInThisList(Int64 recID)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (this[i].RecordID == recID)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A linear scan by RecordID returns the first match or -1; e.g. with IDs [9, 5, 3], ID 5
        /// gives 1.
        /// </summary>
        public int ItemIndex(Int64 recID)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (this[i].RecordID == recID)
                    return i;
            }
            return -1;
        }

        protected virtual Boolean IsInQuery(FileRecord _item)
        {
            // A list not set to existing records accepts nothing, so AddIfInQuery adds nothing and
            // any update removes the item.
            if (IsExistingRecords)
            {
                // Example: a garbage record that is protected stays listed, while one with a
                // deletion date or marked lost is excluded.
                if (_item.DeletionDate == null
                    && (!_item.IsGarbage || _item.IsProtected)
                    && !_item.IsLost)
                {
                    return true;
                }
            }
            return false;
        }

        protected override void RemoveItem(int index)
        {
            // Unregisters before removing, so removed records stop notifying this list.
            UnregisterToUpdates(this[index]);
            base.RemoveItem(index);
        }

        protected override void InsertItem(int index, FileRecord item)
        {
            if ((m_Filter != null) && (m_Filter.Length > 0) && !IsInFilter(item))
                return;
            RegisterToUpdates(item);
            // FindOrderToInsert returns 0, so every insert goes to the top whatever index was
            // asked, and Add also puts items first.
            base.InsertItem(FindOrderToInsert(item), item);
        }

        private Int32 FindOrderToInsert(FileRecord item)
        {
            return 0;
        }

        protected virtual Boolean IsInFilter(FileRecord item)
        {
            // Matches if any string property of FileRecord contains the filter, ignoring case;
            // e.g. filter "cam" matches FileName "Cam01.ts".
            System.ComponentModel.PropertyDescriptorCollection descriptors = System.ComponentModel.TypeDescriptor.GetProperties(typeof(FileRecord));
            foreach (System.ComponentModel.PropertyDescriptor descriptor in descriptors)
            {
                if (descriptor.PropertyType == typeof(string))
                {
                    object value = descriptor.GetValue(item);
                    if ((value != null) && value.ToString().IndexOf(m_Filter, StringComparison.CurrentCultureIgnoreCase) > -1)
                        return true;
                }
                continue;
            }
            return false;
        }

        #region IBindingListView Members

        public void ApplySort(System.ComponentModel.ListSortDescriptionCollection sorts)
        {
        }

        public String Filter
        {
            get
            {
                return this.m_Filter;
            }
            set
            {
                // Setting the same filter again skips the reload.
                if (m_Filter == value) return;
                this.m_Filter = value;
                ReloadAfterFilter();
            }
        }

        public void RemoveFilter()
        {
            // The field is cleared and the list is reloaded without a filter.
            this.m_Filter = null;
            ReloadAfterFilter();
        }

        public System.ComponentModel.ListSortDescriptionCollection SortDescriptions
        {
            get { return new ListSortDescriptionCollection(); ; }
        }

        public bool SupportsAdvancedSorting
        {
            get { return false; }
        }

        public bool SupportsFiltering
        {
            get { return true; }
        }
        #endregion

        private void ReloadAfterFilter()
        {
            while (this.Items.Count > 0) this.RemoveItem(0);
            List<FileRecord> lst = m_Files.Value.GetExistingRecordsWithFilter(this.m_Filter);

            for (int i = 0; i < lst.Count; i++)
            {
                // Since every insert lands at index 0, the loaded records end up in the reverse of
                // the order lst returned them.
                this.Add(lst[i]);
                RegisterToUpdates(lst[i]);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Item registrations and the subscription to the static FileRecord.Updated event are
        /// released.
        /// </summary>
        public void Dispose()
        {
            // Removing with a new delegate works because delegates compare by target and method.
            FileRecord.Updated -= new FileRecord.UpdatedEventHandler(OnItemUpdated);
            for (int i = 0; i < Count; i++)
            {
                UnregisterToUpdates(this[i]);
            }
        }
        #endregion
    }
}
