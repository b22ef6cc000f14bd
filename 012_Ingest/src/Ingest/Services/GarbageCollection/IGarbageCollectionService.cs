/*
 * Disposable cleanup service exposing its GCSettings and a bool-returning Run.
 */
using System;

namespace Ingest.Services.GarbageCollection
{
    public interface IGarbageCollectionService : IDisposable
    {
        GCSettings Settings { get; }
        bool Run();
    }
}
