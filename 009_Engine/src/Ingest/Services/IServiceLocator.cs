namespace Ingest.Services
{
    /// <summary>
    /// Defines a service that can be run and stopped.
    /// </summary>
    public interface IRunnableService
    {
        /// <summary>
        /// Returns whether the service started.
        /// </summary>
        bool Run();
        void Stop();
    }

    /// <summary>
    /// Locates registered services.
    /// </summary>
    public interface IServiceLocator
    {
        /// <summary>
        /// Looks up a registered service by its type.
        /// </summary>
        T GetService<T>();
    }
}
