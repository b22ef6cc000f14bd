/*
 * Disposable settings page that loads settings, reports changes, and applies or cancels them.
 */
using System;

namespace Ingest.Services.UI
{
    public interface IApplicationSettingsPage : IDisposable
    {
        bool IsSettingsChanged { get; }
        void LoadSettings();
        bool ApplyChanges();
        void CancelChanges();
    }
}
