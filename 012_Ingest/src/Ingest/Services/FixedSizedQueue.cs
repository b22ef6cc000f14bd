/*
 * Wraps a ConcurrentQueue and trims it back to Size after each Enqueue, so the newest items stay.
 */
using System.Collections.Concurrent;

namespace Engine.Collections
{
    /// <summary>
    /// Thread-safe queue that holds at most Size items: an Enqueue beyond it drops the oldest.
    /// </summary>
    public class FixedSizedQueue<T>
    {
        readonly ConcurrentQueue<T> m_Queue = new ConcurrentQueue<T>();

        public int Size { get; private set; }

        public int Count { get { return m_Queue.Count; } }

        public FixedSizedQueue(int size)
        {
            Size = size;
        }

        public void Enqueue(T item)
        {
            m_Queue.Enqueue(item);
            T dropped;
            // With Size 3 and a fourth item, one TryDequeue drops the oldest; the loop also ends
            // if another thread emptied the queue first.
            while (m_Queue.Count > Size && m_Queue.TryDequeue(out dropped))
            {
            }
        }

        /// <summary>
        /// ref rather than out; when the queue is empty, item is overwritten with default(T).
        /// </summary>
        public bool TryDequeue(ref T item)
        {
            return m_Queue.TryDequeue(out item);
        }

        public void Clear()
        {
            T dropped;
            while (m_Queue.TryDequeue(out dropped))
            {
            }
        }
    }
}
