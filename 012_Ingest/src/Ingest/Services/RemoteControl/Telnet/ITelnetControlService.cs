/*
 * Disposable telnet remote-control service with a settable invoking control and a bool-returning
 * Run.
 */
using Engine.Settings;
using System;

namespace Ingest.Services.RemoteControl.Telnet
{
    public interface ITelnetControlService : IDisposable
    {
        System.Windows.Forms.Control Invoker { get; set; }
        bool Run();
    }

}
