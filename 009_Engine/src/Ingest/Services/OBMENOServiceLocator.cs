/*
 * Exposes the static ServiceLocator through the IServiceLocator instance interface, and
 * Provider<T> looks up one service on first use and caches it.
 */
namespace Ingest.Services
{
    public class ObmenoServiceLocator : IServiceLocator
    {
        #region IServiceLocator Members

        public void RegisterService<T>(object serv)
        {
            ServiceLocator.RegisterService<T>(serv);
        }

        public T GetService<T>()
        {
            return ServiceLocator.GetService<T>();
        }
        #endregion
    }

    public class Provider<T>
    {
        private T m_Value;

        public T Value
        {
            get
            {
                // For reference types, a null cache means another lookup on every read, so a later
                // registration is still picked up. The first non-null result is then kept.
                if (m_Value != null)
                    return m_Value;

                m_Value = ServiceLocator.GetService<T>();

                return m_Value;
            }
        }

        public Provider()
        {
        }

        public Provider(T val)
        {
            m_Value = val;
        }
    }
}
