using Engine.Settings;
using System;

namespace Ingest.Services.SequentialFill
{
    /// <summary>
    /// Sequential fill service interface
    /// </summary>
    public interface ISequentialFillService : IDisposable
    {
        /// <summary>
        /// Settable, so the service's settings can be replaced after it is created.
        /// </summary>
        MISequentialFillSettings Settings { get; set; }
        /// <summary>
        /// Runs saequential fill service
        /// </summary>
        bool Run();
        /// <summary>
        /// Gets available folder. 
        /// <para>
        /// if <see cref="MISequentialFillSettings.Enabled"/> is set to <see langword="true"/> and Only single folder is not <see langword="true"/>
        /// then returns next capacitated output folder
        /// </para>
        /// <para>Else</para>
        /// returns single output folder
        /// </summary>
        /// <returns>Returns next available folder under current circumstances</returns>
        string GetAvailableFolder();
    }

}
