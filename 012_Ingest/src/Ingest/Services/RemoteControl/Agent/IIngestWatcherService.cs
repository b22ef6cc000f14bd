namespace Ingest.Services.RemoteControl.Agent
{
    /// <summary>
    /// The agent: serves a monitoring client over the watcher pipe (commands in, events out).
    /// </summary>
    public interface IIngestWatcherService : IRunnableService
    {
    }
}
