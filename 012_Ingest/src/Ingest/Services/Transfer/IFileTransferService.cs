using Engine;
using Engine.Settings;
using System;

namespace Ingest.Services.Transfer
{
    /// <summary>
    /// Defines service capabilites 
    /// </summary>
    public interface IFileTransferService : IDisposable
    {
        TransferSettings Settings { get; }
        /// <summary>
        /// Starts this service
        /// </summary>
        bool Run();
        /// <summary>
        /// Takes a Function&lt;bool&gt; named cancelCheck alongside the id.
        /// </summary>
        bool CheckTransferBeforeDelete(long _id, Function<bool> cancelCheck);
    }
}
