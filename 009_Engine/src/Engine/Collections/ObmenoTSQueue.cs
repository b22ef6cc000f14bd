/*
 * Wraps Queue<T> so that each redeclared operation runs under a lock on the queue instance, which
 * lets several threads enqueue and dequeue. The members hide the base ones with new rather than
 * overriding them, so they take effect only when called through an ObmenoTSQueue<T> reference;
 * calls through Queue<T> reach the base members without the lock. Enumeration walks a ToArray
 * snapshot, so the queue can change during a foreach without breaking it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Engine.Collections
{
    /// <summary>
    /// 執行緒安全佇列
    /// </summary>
    /// <typeparam name="T">佇列all項目的對象形態</typeparam>
    public class ObmenoTSQueue<T> : Queue<T>, IEnumerable<T>
    {
        /// <summary>
        /// 取得佇列的項目數
        /// </summary>
        public new int Count
        {
            get
            {
                lock (this)
                {
                    return base.Count;
                }
            }
        }
        /// <summary>
        /// 豎立實體
        /// </summary>
        public ObmenoTSQueue() : base() { }
        /// <summary>
        /// 豎立實體
        /// </summary>
        /// <param name="capacity">佇列容量</param>
        public ObmenoTSQueue(int capacity) : base(capacity) { }
        #region Queue members
        /// <summary>
        /// 將一個項目推入到陣列尾端
        /// </summary>
        /// <param name="item">欲推入的項目</param>
        public new void Enqueue(T item)
        {
            lock (this)
            {
                base.Enqueue(item);
            }
        }
        
        /// <summary>
        /// 自陣列首端取出一個項目
        /// </summary>
        /// <returns>所取得的項目</returns>
        public new T Dequeue() 
        {
            lock (this)
            {
                // Throws InvalidOperationException when the queue is empty. A Count check followed
                // by Dequeue takes two separate locks, so a caller that needs both as one step can
                // lock on the queue instance, the same object used here.
                return base.Dequeue();
            }
        }

        /// <summary>
        /// 在不移除項目的情形下取得陣列頭端的項目
        /// </summary>
        /// <returns>目前置於陣列頭端的項目</returns>
        public new T Peek()
        {
            lock (this)
            {
                return base.Peek();
            }
        }

        /// <summary>
        /// 清除陣列中的所有項目
        /// </summary>
        public new void Clear()
        {
            lock (this)
            {
                base.Clear();
            }
        }

        /// <summary>
        /// 檢查某項目是否存在
        /// </summary>
        /// <param name="item">要檢察的項目</param>
        /// <returns>如項目存在則為true;否則為false</returns>
        public new bool Contains(T item)
        {
            lock (this)
            {
                return base.Contains(item);
            }
        }

        /// <summary>
        /// 將佇列的項目複製到新陣列
        /// </summary>
        /// <returns>含有佇列項目的陣列</returns>
        public new T[] ToArray()
        {
            lock (this)
            {
                return base.ToArray();
            }
        }

        /// <summary>
        /// 取得列舉器,列舉當下佇列項目的複本
        /// </summary>
        /// <returns>佇列項目複本的列舉器</returns>
        public new IEnumerator<T> GetEnumerator()
        {
            // The array is copied under the lock, and enumeration then runs over that copy without
            // the lock.
            return ((IEnumerable<T>)ToArray()).GetEnumerator();
        }
        #endregion
    }
}
