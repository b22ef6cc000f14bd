using System;
using Engine.Settings;
using System.Windows.Forms;

namespace Ingest.Services.RemoteControl.SSH
{
    /// <summary>
    /// Invoker is a WinForms control, settable and readable.
    /// </summary>
    public interface ISSHControlService : IDisposable
    {
        /// <summary>
        /// UI control for invoking
        /// </summary>
        Control Invoker { get; set; }
        
        /// <summary>
        /// Starts remote server
        /// </summary>
        /// <returns>Returns <value>true</value> if server is succesfully started</returns>
        bool Iniialize();
    }
}
