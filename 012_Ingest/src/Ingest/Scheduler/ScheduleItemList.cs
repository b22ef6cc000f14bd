/*
 * Keeps capture schedule items in a SortedList keyed by the item, with each item's name as the
 * value, and exposes them through the generic collection, IList and IBindingList interfaces.
 * Adding an item subscribes to its TimingsChanged and NameChanged events and removing it
 * unsubscribes them. A timing change calls Reschedule, which rebuilds the sorted list, and a name
 * change rewrites the stored name. Changes are wrapped in BeginEdit/EndEdit so that a Reset
 * ListChanged and an ItemsChanged notice are posted through Invoker only once the outermost edit
 * ends. Removals skip the item the owner's encoder is running, and Clear does nothing while any
 * scheduled task runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.EnterpriseServices;
using System.ComponentModel;

using Engine.Utility.Language;

namespace Ingest.Scheduler
{
    /// <summary>
    /// 预约条目类。
    /// </summary>
    [Synchronization()]
    public class ScheduleItemList : ContextBoundObject, ICollection<KeyValuePair<ScheduleItem, string>>, IEnumerable<KeyValuePair<ScheduleItem, string>>, IEnumerable, IBindingList, System.Collections.IList, System.Collections.ICollection
    {
        /// <summary>
        /// Lock taken by the methods that read or change m_InnerList; several members, such as
        /// Count and the enumerators, read the list without it.
        /// </summary>
        private object m_SyncObj;
        /// <summary>
        /// Item-to-name map ordered by the item. Add keeps names unique, so a name can be used as a
        /// lookup key. Reschedule replaces this reference with a rebuilt list, so code must not
        /// hold on to the old instance.
        /// </summary>
        private SortedList<ScheduleItem, string> m_InnerList;

		/// <summary>
		/// Depth of nested BeginEdit calls; notifications are posted only when it is zero.
		/// </summary>
		private int m_EditingCount;
		/// <summary>
		/// Control whose thread receives ListChanged and ItemsChanged through BeginInvoke; while it
		/// is null no notification is sent at all.
		/// </summary>
		public System.Windows.Forms.Control Invoker;

        /// <summary>
        /// Used only to ask OwnerEncoder.RunningScheduleTask, which guards removal and clearing.
        /// </summary>
        private ICaptureScheduler m_Owner;
        private IObmenoLanguageProvider m_Language;
        private MI2Database.IReportRepository m_Reports;

        public event ListChangedEventHandler ListChanged;
        public event ItemsChangedHandler ItemsChanged;

        public ScheduleItemList(
            ICaptureScheduler owner, 
            IObmenoLanguageProvider lang,
            MI2Database.IReportRepository reportRep)
        {
            m_SyncReschedule = new object();
            m_Owner = owner;
            m_Language = lang;
            m_Reports = reportRep;

            // Created without a comparer, so items sort by their default comparer until the first
            // Reschedule, which rebuilds the list with a ScheduleItem instance as comparer.
            m_InnerList = new SortedList<ScheduleItem, string>();
			m_EditingCount = 0;

			m_SyncObj = new object();
        }

        private ICollection<KeyValuePair<ScheduleItem, string>> InnerCollection
        { get { return m_InnerList; } }

        public ScheduleItem this[string _name]
        {
            get
            {
                // Two linear scans over the values; the lock is not taken. Returns null when no
                // item has that name.
                if (m_InnerList.ContainsValue(_name))
                    return m_InnerList.Keys[m_InnerList.IndexOfValue(_name)];
                else
                    return null;
            }
        }

        public ScheduleItem this[int _index]
        {
            get
            {
                // Only the upper bound is checked here; a negative index fails inside
                // SortedList.Keys with its own exception.
                if (_index >= m_InnerList.Count) throw new System.IndexOutOfRangeException();

                return m_InnerList.Keys[_index];
            }
        }

        /// <summary>
        /// 自下次启动的时间排序的情况下，第一个存活的预约项目返回，如果都不存在返回null。
        /// </summary>
        public ScheduleItem FirstAlive
        {
            get
            {
                // Scans every item instead of taking the first key, so the result does not depend
                // on the list's sort order. With items starting at 10:00 (dead), 10:30 and 10:15,
                // the 10:15 item is returned; on ties the item earlier in the list is kept because
                // the comparison is strict.
                lock (m_SyncObj)
                {
                    ScheduleItem firstAlive = null;

                    foreach (ScheduleItem item in m_InnerList.Keys)
                    {
                        if (!item.IsLifeOver)
                        {
                            if (firstAlive == null)
                            {
                                firstAlive = item;
                            }
                            else
                            {
                                if (item.NextStart < firstAlive.NextStart)
                                    firstAlive = item;
                            }
                        }
                    }
                    return firstAlive;
                }
            }
        }

        /// <summary>
        /// Both are views of the list instance current at the call; after a Reschedule they still
        /// show the replaced list.
        /// </summary>
        public IList<ScheduleItem> ItemList { get { return m_InnerList.Keys; } }
        public IList<string> NameList { get { return m_InnerList.Values; } }

        /// <summary>
        /// Calls nest: Begin, Begin, End, End posts a single Reset when the count returns to zero.
        /// </summary>
        public void BeginEdit()
        {
            m_EditingCount++;
        }

        public void EndEdit()
        {
            // Each EndEdit that brings the count to zero posts a Reset, even when nothing changed.
            // BeginInvoke queues each subscriber on Invoker's thread, so handlers run later and
            // the call does not wait for them.
            m_EditingCount--;
            
            if (m_EditingCount == 0)
            {
                if (ListChanged != null)
                {
                    if (Invoker != null)
                    {
                        Delegate[] listDelegates = ListChanged.GetInvocationList();
                        ListChangedEventArgs e = new ListChangedEventArgs(ListChangedType.Reset, 0);
                        foreach (Delegate func in listDelegates)
                        {
                            Invoker.BeginInvoke(func, new object[] { this, e });
                        }
                    }
                }
            }
        }

        private bool m_ReScheduling;
        private object m_SyncReschedule;
        /// <summary>
        /// Rebuilds the sorted list so items whose timings changed move to their new positions.
        /// Optionally it refreshes every item and drops dead ones.
        /// </summary>
        public void Reschedule(bool _clearDead, bool updateItems)
        {
            // Unlocked fast exit. The locked recheck below makes sure only one caller sets the
            // flag. Any call made during a rebuild, including one from Item_TimingsChanged on the
            // same thread, returns without rebuilding and is not queued.
            if (m_ReScheduling)
            {
                return;
            }

            lock (m_SyncReschedule)
            {
                if(m_ReScheduling)
                {
                    return;
                }
                m_ReScheduling = true;
            }

            lock (m_SyncObj)
            {
                // One timestamp for all items, so every Update in this pass sees the same current
                // time.
                System.DateTime now = System.DateTime.Now;
                BeginEdit();
                try
                {
                    // Items are inserted into a fresh list because a SortedList fixes an entry's
                    // position when it is added.
                    SortedList<ScheduleItem, string> newList = new SortedList<ScheduleItem, string>(new ScheduleItem());
                    foreach (KeyValuePair<ScheduleItem, string> kvp in m_InnerList)
                    {
                        if (updateItems) kvp.Key.Update(false, now);
                        // Dead items are unsubscribed so they no longer call Reschedule or rewrite
                        // a name in this list.
                        if (_clearDead && kvp.Key.IsLifeOver)
                        {
                            kvp.Key.TimingsChanged -= new EventHandler(Item_TimingsChanged);
                            kvp.Key.NameChanged -= new EventHandler(Item_NameChanged);
                            continue;
                        }
                        newList.Add(kvp.Key, kvp.Value);
                    }

                    // The list is replaced only after every item has been copied; if an exception
                    // occurs, the old list stays in place unchanged.
                    m_InnerList = newList;
                }
                catch (Exception x)
                {
                    // Failure is only reported through m_Reports, not rethrown to the caller.
                    m_Reports.Error(m_Language.GetStatement("预约重排"), string.Format(m_Language.GetStatement("由于[{0}]异常,未能重新排序!"), x.Message));
                }
                finally
                {
                    // Clears the flag so later calls can rebuild again. EndEdit then posts a Reset
                    // to ListChanged subscribers.
                    m_ReScheduling = false;
                    EndEdit();
                }
            }
        }

        /// <summary>
        /// Posts (this, changeType, item) to each ItemsChanged subscriber on Invoker's thread. It
        /// is dropped while an edit is open, so callers raise it after their EndEdit.
        /// </summary>
        private void raiseChanged(ListChangedType changeType, ScheduleItem item)
        {
            if (m_EditingCount == 0)
            {
                if (ItemsChanged != null)
                {
                    if (Invoker != null)
                    {
                        Delegate[] listDelegates = ItemsChanged.GetInvocationList();

                        foreach (Delegate func in listDelegates)
                        {
                            Invoker.BeginInvoke(func, new object[] { this, changeType, item });
                        }
                    }
                }
            }
        }

        private void Item_TimingsChanged(object sender, EventArgs e)
        {
            // Only re-sorts: no item is updated and none is removed, then subscribers learn which
            // item changed.
            Reschedule(false, false);
            raiseChanged(ListChangedType.ItemChanged, (ScheduleItem)sender);
        }

        private void Item_NameChanged(object sender, EventArgs e)
        {
            ScheduleItem item = (ScheduleItem)sender;
            // The key is found through the list's comparer, and the name stored as the value is
            // overwritten.
            m_InnerList[item] = item.Name;
        }

        public bool Remove(string _name)
        {
            lock (m_SyncObj)
            {
                if (m_InnerList.ContainsValue(_name))
                {
                    int index = m_InnerList.IndexOfValue(_name);
                    ScheduleItem item = m_InnerList.Keys[index];

                    // Returns false without changing anything when the encoder is running this
                    // item, the same result as for an unknown name.
                    if (m_Owner.OwnerEncoder.RunningScheduleTask == item) return false;

                    BeginEdit();
                    item.TimingsChanged -= new EventHandler(Item_TimingsChanged);
                    item.NameChanged -= new EventHandler(Item_NameChanged);
                    m_InnerList.RemoveAt(index);
                    EndEdit();

                    // Subscribers get two notices: a Reset from EndEdit and then ItemDeleted.
                    raiseChanged(ListChangedType.ItemDeleted, item);

                    return true;
                }
            }

            return false;
        }

        public ScheduleItem FindByGUID(string itemGUID)
        {
            lock (m_SyncObj)
            {
                foreach (ScheduleItem item in m_InnerList.Keys)
                {
                    // Linear scan; the first item with an equal TaskGUID wins.
                    if (item.TaskGUID == itemGUID) return item;
                }
            }

            return null;
        }

        #region 以下为 ICollection<KeyValuePair<ScheduleItem,string>> 接口实现

        public void Add(KeyValuePair<ScheduleItem, string> item)
        {
            lock (m_SyncObj)
            {
                System.DateTime now = System.DateTime.Now;
                // Names must be unique: a duplicate name throws before any item is touched.
                if (m_InnerList.ContainsValue(item.Value))
                    throw new ArgumentException(string.Format(m_Language.GetStatement("字符串[{0}]已经存在于当前列表中了!"), item.Value));

                BeginEdit();

                // Refreshes the item's timing before insertion so it is placed by its current next
                // start.
                item.Key.Update(false, now);
              
                // Handlers are attached before the insert and detached again if the insert fails.
                item.Key.TimingsChanged += new EventHandler(Item_TimingsChanged);
                item.Key.NameChanged += new EventHandler(Item_NameChanged);
                
                try
                {
                    // SortedList.Add throws when an item comparing equal to an existing key is
                    // already present. The catch logs the exception to the console and returns
                    // without raising ItemAdded, but EndEdit still posts a Reset.
                    m_InnerList.Add(item.Key, item.Value);
                }
                catch(Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                    item.Key.TimingsChanged -= new EventHandler(Item_TimingsChanged);
                    item.Key.NameChanged -= new EventHandler(Item_NameChanged);
                    EndEdit();
                    return;
                }
                EndEdit();

                raiseChanged(ListChangedType.ItemAdded, item.Key);
            }
        }

        public void Clear()
        {
            lock (m_SyncObj)
            {
                // Does nothing if the encoder is running any scheduled task, even one not in this
                // list.
                if (m_Owner.OwnerEncoder.RunningScheduleTask != null) return;

                BeginEdit();
                foreach (ScheduleItem item in m_InnerList.Keys)
                {
                    item.TimingsChanged -= new EventHandler(Item_TimingsChanged);
                    item.NameChanged -= new EventHandler(Item_NameChanged);
                }
                m_InnerList.Clear();

                EndEdit();
                // ItemsChanged receives a Reset with a null item, since no single item is
                // involved.
                raiseChanged(ListChangedType.Reset, null);
            }
        }

        public bool Contains(KeyValuePair<ScheduleItem, string> item)
        {
            lock (m_SyncObj)
            {
                // Matches by name only; the item in the pair is ignored.
                return m_InnerList.ContainsValue(item.Value);
            }
        }

        /// <summary>
        /// 获取列表中存在的项数
        /// </summary>
        public int Count
        {
            get { return m_InnerList.Count; }
        }

        public bool Remove(KeyValuePair<ScheduleItem, string> item)
        {
            lock (m_SyncObj)
            {
                // Removal is by name only. Re-entering m_SyncObj in Remove(string) is allowed
                // because Monitor locks are reentrant.
                return Remove(item.Value);
            }
        }

        public void CopyTo(KeyValuePair<ScheduleItem, string>[] array, int arrayIndex)
        {
            InnerCollection.CopyTo(array, arrayIndex);
        }

        public bool IsReadOnly
        {
            get { return InnerCollection.IsReadOnly; }
        }

        #endregion

        #region 以下为 IBindingList 接口实现

        public void AddIndex(PropertyDescriptor property)
        {
            throw new Exception("尚未实现!");
        }

        public object AddNew()
        {
            throw new Exception("尚未实现!");
        }

        /// <summary>
        /// The binding-list surface is read-only and notification-only; sorting, searching and
        /// adding new rows are not offered.
        /// </summary>
        public bool AllowEdit
        {
            get { return false; }
        }

        public bool AllowNew
        {
            get { return false; }
        }

        public bool AllowRemove
        {
            get { return false; }
        }

        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            throw new Exception("尚未实现!");
        }

        public int Find(PropertyDescriptor property, object key)
        {
            throw new Exception("尚未实现!");
        }

        public bool IsSorted
        {
            get { throw new Exception("尚未实现!"); }
        }

        event ListChangedEventHandler IBindingList.ListChanged
        {
            // Binding clients subscribe to the same public ListChanged event, so they also receive
            // only the Reset posts from EndEdit.
            add { ListChanged += value; }
            remove { ListChanged -= value; }
        }

        public void RemoveIndex(PropertyDescriptor property)
        {
            throw new Exception("尚未实现!");
        }

        public void RemoveSort()
        {
            throw new Exception("尚未实现!");
        }

        public ListSortDirection SortDirection
        {
            get { throw new Exception("尚未实现!"); }
        }

        public PropertyDescriptor SortProperty
        {
            get { throw new Exception("尚未实现!"); }
        }

        public bool SupportsChangeNotification
        {
            get { return true; }
        }

        public bool SupportsSearching
        {
            get { return false; }
        }

        public bool SupportsSorting
        {
            get { return false; }
        }
        #endregion

        #region 以下为 IList 接口实现

        public int Add(object value)
        {
            lock (m_SyncObj)
            {
                // A value that is not a ScheduleItem throws InvalidCastException. The stored name
                // is the item's current Name.
                ScheduleItem item = (ScheduleItem)value;
                Add(new KeyValuePair<ScheduleItem, string>(item, item.Name));
                // The index is found with the key comparer, so if Add returned without inserting,
                // it can point at an equal-comparing item or be -1.
                return m_InnerList.Keys.IndexOf(item);
            }
        }

        public bool Contains(object value)
        {
            lock (m_SyncObj)
            {
                // Key lookups use the comparer, not reference equality, so any item that compares
                // equal counts as contained.
                return m_InnerList.Keys.Contains((ScheduleItem)value);
            }
        }

        public int IndexOf(object value)
        {
            lock (m_SyncObj)
            {
                return m_InnerList.Keys.IndexOf((ScheduleItem)value);
            }
        }

        public void Insert(int index, object value)
        {
            throw new Exception("未支持的函数调用");
        }

        public bool IsFixedSize
        {
            get { return false; }
        }

        public void Remove(object value)
        {
            lock (m_SyncObj)
            {
                ScheduleItem item = (ScheduleItem)value;
                // The running item is skipped silently. Otherwise notifications are posted even
                // when no key matched.
                if (m_Owner.OwnerEncoder.RunningScheduleTask == item) return;

                BeginEdit();
                item.TimingsChanged -= new EventHandler(Item_TimingsChanged);
                item.NameChanged -= new EventHandler(Item_NameChanged);
                m_InnerList.Remove(item);
                EndEdit();

                raiseChanged(ListChangedType.ItemDeleted, item);
            }
        }

        public void RemoveAt(int index)
        {
            lock (m_SyncObj)
            {
                // An index out of range throws here, before any handler is detached.
                ScheduleItem item = m_InnerList.Keys[index];
                if (m_Owner.OwnerEncoder.RunningScheduleTask == item) return;

                BeginEdit();
                item.TimingsChanged -= new EventHandler(Item_TimingsChanged);
                item.NameChanged -= new EventHandler(Item_NameChanged);
                m_InnerList.RemoveAt(index);

                EndEdit();
                raiseChanged(ListChangedType.ItemDeleted, item);
            }
        }

        object System.Collections.IList.this[int index]
        {
            get { return m_InnerList.Keys[index]; }
            set { m_InnerList.Keys[index] = (ScheduleItem)value; }
        }

        #endregion

        /// <summary>
        /// Copies the inner list's entries, so the array receives key/value pairs, not bare items.
        /// </summary>
        public void CopyTo(Array array, int index)
        {
            ((System.Collections.ICollection)m_InnerList).CopyTo(array, index);
        }

        public bool IsSynchronized
        {
            get { return ((System.Collections.ICollection)m_InnerList).IsSynchronized; }
        }

        public object SyncRoot
        {
            // This is the inner list's own root, which changes when Reschedule replaces the list.
            // Locking it does not block this class's methods, which lock m_SyncObj.
            get { return ((System.Collections.ICollection)m_InnerList).SyncRoot; }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // Enumerates the list current at the call without locking. A later Reschedule leaves
            // the enumerator on the old list, while Add or Remove on the same list makes its next
            // MoveNext throw.
            return m_InnerList.GetEnumerator();
        }

        IEnumerator<KeyValuePair<ScheduleItem, string>>
            System.Collections.Generic.IEnumerable<KeyValuePair<ScheduleItem, string>>.GetEnumerator()
        {
            return m_InnerList.GetEnumerator();
        }
    }    
} 
