/*
 * Runnable disk wake-up service that takes updated wake-up settings.
 */
using Engine;


namespace Ingest.Services.DiskAwaker
{
    public interface IDiskAwakerService : IRunnableService
    {
        void UpdateSettings(DiskWakeUpSettings sett);
    }
}
