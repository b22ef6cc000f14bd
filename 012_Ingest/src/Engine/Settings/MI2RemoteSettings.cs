/*
 * Stores the remote Telnet shell options: enable flag, port, optional password, character set and
 * admitted client IP range. CopyTo transfers all six values, IsSame compares them, and
 * RaiseChanged notifies Changed subscribers, passing this instance.
 */
using System;

namespace Engine.Settings
{
    public class MI2RemoteSettings
    {
        public bool Enabled = true;
		public int PortNumber = 32106;
        public bool PasswordIsEnabled = false;
        public string Password;
	    public int Charset = 857;
        // Clients admitted by the Telnet shell, "first-last"
        public string ClientIPRange = "192.168.0.0-192.168.255.255";

		public event Action<MI2RemoteSettings> Changed;

		public MI2RemoteSettings()
		{
		}

		public void CopyTo(MI2RemoteSettings _dest)
		{
			_dest.PortNumber = this.PortNumber;
			_dest.Enabled = this.Enabled;
			_dest.Password = this.Password;
			_dest.PasswordIsEnabled = this.PasswordIsEnabled;
			_dest.Charset = this.Charset;
			_dest.ClientIPRange = this.ClientIPRange;
		}

		/// <summary>
		/// Compares the same six values that CopyTo writes; strings are compared by value, and a
		/// null other throws NullReferenceException.
		/// </summary>
		public bool IsSame(MI2RemoteSettings other)
		{
			if (this.PortNumber != other.PortNumber
				|| this.Enabled != other.Enabled
				|| this.Password != other.Password
				|| this.PasswordIsEnabled != other.PasswordIsEnabled
				|| this.Charset != other.Charset
				|| this.ClientIPRange != other.ClientIPRange)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Does nothing when no handler is attached.
		/// </summary>
		public void RaiseChanged()
		{
			if (this.Changed != null)
			{
				this.Changed(this);
			}
		}
	}
}
