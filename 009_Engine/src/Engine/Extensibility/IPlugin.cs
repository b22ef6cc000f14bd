using System;

namespace Engine.Extensibility
{
    /// <summary>
    /// A interface define what an plugin must support.
    /// </summary>
    public interface IPlugin : IDisposable
    {
        /// <summary>
        /// Gets identity of this plug.
        /// </summary>
        string Identity { get; }

        /// <summary>
        /// Gets category of this plug.
        /// </summary>
        string Category { get; }

        /// <summary>
        /// Gets name of this plug.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets description of this plug.
        /// </summary>
        string Description { get; }
    }
}
