/*
 * Stores SSH control options (enable flag, port, RSA and DSS key data, user name and password),
 * each behind a plain property. The constructor sets the port to 22, the standard SSH port. CopyTo
 * transfers all six values through the properties, IsSame compares them, and RaiseChanged notifies
 * Changed subscribers with this instance.
 */
using System;

namespace Engine.Settings
{
    public class SSHControlSettings
    {
		private bool m_Enabled;
		public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

		private int m_Port;
		public int Port
        {
            get { return m_Port; }
            set { m_Port = value; }
        }

		private string m_RSAKeyData;
		public string RSAKeyData
        {
            get { return m_RSAKeyData; }
            set { m_RSAKeyData = value; }
        }

		private string m_DSSKeyData;
		public string DSSKeyData
        {
            get { return m_DSSKeyData; }
            set { m_DSSKeyData = value; }
        }

		private string m_UserName;
		public string UserName
		{
			get { return m_UserName; }
			set { m_UserName = value; }
		}

		private string m_Password;
		public string Password
		{
			get { return m_Password; }
			set { m_Password = value; }
		}

		public event Action<SSHControlSettings> Changed;

		public SSHControlSettings()
		{
			this.m_Port = 22;
		}

		public void CopyTo(SSHControlSettings dest)
		{
			dest.Enabled = this.Enabled;
			dest.Port = this.Port;
			dest.UserName = this.UserName;
			dest.Password = this.Password;
			dest.RSAKeyData = this.RSAKeyData;
			dest.DSSKeyData = this.DSSKeyData;
		}

		/// <summary>
		/// Strings are compared by value with ==, so two null keys count as equal; a null other
		/// throws NullReferenceException.
		/// </summary>
		public bool IsSame(SSHControlSettings other)
		{
			if (this.Enabled != other.Enabled
				|| this.Port != other.Port
				|| this.RSAKeyData != other.RSAKeyData
				|| this.DSSKeyData != other.DSSKeyData
				|| this.UserName != other.UserName
				|| this.Password != other.Password)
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
