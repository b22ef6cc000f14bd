/*
 * Maintains a most-recently-used list of strings, newest first and capped at MaxRecords, 16 by
 * default. AddToList, Clear, ToList, LoadFromList and the MaxRecords setter lock the inner list.
 * Items is a read-only live view of it, and ToList returns a snapshot copy. AddToList and Clear
 * raise CollectionChanged after leaving the lock, while LoadFromList, LoadFromFile and changes to
 * MaxRecords raise nothing. Saving and loading store an XML-serialized List<string> through
 * ObmenoSerializationHelper.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Engine.Utility;

namespace Engine.Collections
{
    /// <summary>
    /// 提供操作MRU(最近使用清單)的功能
    /// </summary>
    public class ObmenoMRUList
    {
        /// <summary>
        /// MRU清單異動時觸發的事件
        /// </summary>
        public event Action<ObmenoMRUList> CollectionChanged;

        #region Members
        /// <summary>
        /// 豎立本類別實體時，預設的清單長度
        /// </summary>
        private int m_MaxRecords = 16;

        /// <summary>
        /// 清單內容內部資料
        /// </summary>
        private List<string> m_List;
        /// <summary>
        /// 清單內容資料
        /// </summary>
        private System.Collections.ObjectModel.ReadOnlyCollection<string> m_roList;
        #endregion

        #region ObmenoMRUList
        public ObmenoMRUList()
        {
            m_List = new List<string>(12);
            // The wrapper reflects every later change to m_List, so Items never needs refreshing.
            m_roList = m_List.AsReadOnly();
        }
        #endregion

        #region Properties
        /// <summary>
        /// 取回或設定清單長度，<br/>
        /// 如果大於目前值將被截斷
        /// </summary>
        public int MaxRecords
        {
            get
            {
                return m_MaxRecords;
            }
            set
            {
                lock (m_List)
                {
                    // Values below 1 and the current value are ignored.
                    if (value < 1 || value == m_MaxRecords) return;
                    if (value < m_MaxRecords)
                    {
                        if (m_List.Count > value)
                        {
                            // Shrinking drops the oldest entries from the tail: with 10 items and
                            // a new value of 6, indexes 6 to 9 are removed.
                            m_List.RemoveRange(value, m_List.Count - value);
                        }
                    }
                    m_MaxRecords = value;
                }
            }
        }

        /// <summary>
        /// 取回清單項目資料
        /// </summary>
        public IList<string> Items
        {
            get { return m_roList; }
        }
        #endregion

        #region 處理清單資料
        /// <summary>
        /// 增加一個項目到清單
        /// </summary>
        /// <param name="item">項目值</param>
        public void AddToList(string item)
        {
            lock (m_List)
            {
                if (string.IsNullOrEmpty(item)) return;

                // An existing item is moved to the front rather than added again, so the count
                // stays the same and the item appears only once.
                if (m_List.Contains(item))
                {
                    m_List.Remove(item);
                    m_List.Insert(0, item);
                }
                else
                {
                    if (m_List.Count >= m_MaxRecords)
                    {
                        // Trims to MaxRecords - 1 items before inserting, so the count ends at
                        // MaxRecords: with 16 of 16 items, RemoveRange(15, 1) drops the oldest.
                        m_List.RemoveRange(m_MaxRecords - 1, m_List.Count - m_MaxRecords + 1);
                    }
                    m_List.Insert(0, item);
                }
            }
            // Raised after the lock is released, so handlers run without the list lock held.
            RaiseChanged();
        }

        /// <summary>
        /// 清除清單的內容
        /// </summary>
        public void Clear()
        {
            lock (m_List)
            {
                m_List.Clear();
            }
            RaiseChanged();
        }

        /// <summary>
        /// 觸發清單異動時發出的Event
        /// </summary>
        public void RaiseChanged()
        {
            // Copying the delegate first means an unsubscribe on another thread between the null
            // check and the call cannot leave a null to invoke.
            var tmp = CollectionChanged;
            if (tmp != null) tmp(this);
        }


        /// <summary>
        /// 取回字串陣列形態的清單內容
        /// </summary>
        public List<string> ToList()
        {
            lock (m_List)
            {
                return new List<string>(m_List);
            }
        }

        public void LoadFromList(List<string> lst)
        {
            lock (m_List)
            {
                // The old contents are cleared even when lst is null or empty, which leaves the
                // list empty.
                m_List.Clear();
                if (lst == null || lst.Count == 0)
                    return;
                m_List.AddRange(lst);
                if (m_List.Count > m_MaxRecords)
                {
                    // Keeps the first MaxRecords entries of lst, so the head of lst is treated as
                    // the most recent.
                    m_List.RemoveRange(m_MaxRecords, m_List.Count - m_MaxRecords);
                }
            }
        }

        /// <summary>
        /// 將清單編碼(序列化)為XML形式,並寫到文件
        /// </summary>
        public void WriteToFile(string filePath)
        {
            var x = ToList();
            ObmenoSerializationHelper.SerializeToXML_File(filePath, x, false);
        }
        /// <summary>
        /// 從指定的檔案將清單內容解碼(反序列化)回來
        /// </summary>
        /// <param name="filePath">要讀取的檔案</param>
        public void LoadFromFile(string filePath)
        {
            // A missing file leaves the current list unchanged, as does a null result from
            // deserialization.
            if (!File.Exists(filePath)) return;
            var x = (List<string>)ObmenoSerializationHelper.DeserializeXML_File(filePath, typeof(List<string>), false);
            if (x != null)
            {
                m_List.Clear();
                // Unlike LoadFromList, the items are added without trimming to MaxRecords.
                m_List.AddRange(x);
            }
        }

        #endregion
    }
}
