/*
 * Gives each derived type one static Updated event, separate per closed generic type, so
 * FileRecord.Updated and EventReport.Updated are distinct. Each instance also keeps a list of
 * registered handler objects. Fire sends the instance and an array copy of that list to every
 * subscriber, and it sends nothing when no one subscribed or nothing is registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Elnenor.Ingest.Db
{
    public class UpdateEventSource<TSource> where TSource : UpdateEventSource<TSource>
    {
        public delegate void UpdatedEventHandler(TSource _source, Object[] _handlers);
        public static event UpdatedEventHandler Updated;

        private List<Object> m_UpdateArgs;

        public UpdateEventSource()
        {
            m_UpdateArgs = new List<object>();
        }

        public void RegisterToUpdated(Object _handler)
        {
            // Duplicate registrations are ignored, so one UnRegisterToUpdated call always removes
            // a handler.
            if (m_UpdateArgs.Contains(_handler))
                return;
            m_UpdateArgs.Add(_handler);
        }

        public void UnRegisterToUpdated(Object _handler)
        {
            if (m_UpdateArgs.Contains(_handler))
                m_UpdateArgs.Remove(_handler);
        }

        protected void Fire()
        {
            if (Updated == null || m_UpdateArgs.Count <= 0)
                return;

            Updated(this as TSource, m_UpdateArgs.ToArray());
        }
    }
}
