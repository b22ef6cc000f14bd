/*
 * Sound alerting attached to an event hub, configured by settings, with named events that can be
 * added or cleared.
 */
using Engine.Events;
using Engine.Settings;
using System;

namespace Ingest.Services.Alerters
{
    public interface ISoundAlerter : IDisposable
    {
        bool IsEnabled { get; }

        void Initialize(IEventHub ev);
        void UpdateSettings(MISoundAlertSettings sett);
        void AddEvent(string eventName);
        void ClearAllEvents();
        void Dispose();

    }
}
