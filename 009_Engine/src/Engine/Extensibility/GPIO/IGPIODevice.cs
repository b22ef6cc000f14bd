using System;

namespace Engine.Extensibility.GPIO
{
	/// <summary>
	/// A digital I/O device with numbered input and output ports.
	/// </summary>
	public interface IGPIODevice : IDisposable
	{
        /// <summary>
        /// Occurs when input state value changed.
        /// </summary>
        event Action<IGPIODevice, int, bool> InputStateChanged;
        /// <summary>
        /// Occurs when output state value changed.
        /// </summary>
        event Action<IGPIODevice, int, bool> OutputStateChanged;
		/// <summary>
		/// Return ID or device name.
		/// </summary>
		string DeviceID { get; }
		/// <summary>
		/// Return input port count of this GPIO device.
		/// </summary>
		int InputCount { get; }
		/// <summary>
		/// Return output port count of this GPIO device.
		/// </summary>
		int OutputCount { get; }
        /// <summary>
        /// Get the input state of specified port.
        /// </summary>
        /// <param name="no">The port number being checked.</param>
        /// <returns>Input port state.</returns>
        int GetInState(int no);
        /// <summary>
        /// Get the output state of specified port.
        /// </summary>
        /// <param name="no">The port number being checked.</param>
        /// <returns>Output port state.</returns>
        int GetOutState(int no);
		/// <summary>
		/// Set the output port of specified port.
		/// </summary>
		/// <param name="outNo">Output port number to be set.</param>
		/// <param name="isSet">A boolean value if state of specified output port is on.</param>
		/// <returns>Boolean value indicates if the port is changed.</returns>
		bool SetOutState(int outNo, bool isSet);
	}
}
