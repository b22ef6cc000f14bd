using System;
using System.Collections.Generic;

namespace Ingest.Services
{
    /// <summary>
    /// The Service Locator is used to provide a global reference to services. 
    /// Services are registered by type and retrieved by the same type.
    /// </summary>
    public static class ServiceLocator
    {
        private static Dictionary<Type, object> m_Services;

        static ServiceLocator()
        {
            m_Services = new Dictionary<Type, object>(12);
        }

        public static void RegisterService<T>(object serv)
        {
            // Dictionary.Add throws ArgumentException when the type is already registered, so each
            // type can be registered only once.
            m_Services.Add(typeof(T), serv);
        }

        public static T GetService<T>()
        {
            object serv;
            // An unregistered type returns default(T) rather than throwing; an object of the wrong
            // type throws InvalidCastException at the cast.
            if (!m_Services.TryGetValue(typeof(T), out serv))
                return default(T);
            return (T)serv;
        }
    }
}
