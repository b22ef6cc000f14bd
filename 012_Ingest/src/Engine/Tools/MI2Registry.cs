/*
 * Reads and writes values under one key of HKEY_LOCAL_MACHINE. Setting RootDirectory creates that
 * key if needed and opens it for writing, so it must be set before any getter or SetValue, all of
 * which use m_RegistryKey.
 */
using System;
using Microsoft.Win32;

namespace Engine.Tools
{
	public class MI2Registry
	{
		public string		m_RootDirectory;
		public RegistryKey	m_RegistryKey;

		public MI2Registry()
		{

		}

		public string RootDirectory
		{
			get { return m_RootDirectory; }
			set 
			{ 
				m_RegistryKey = Registry.LocalMachine.CreateSubKey(value);
				m_RootDirectory = value;
			}
		}

		public bool GetBoolenValue(string Key)
		{
			object _val = m_RegistryKey.GetValue(Key);
			if (_val == null)
				return false;
			return Convert.ToBoolean(_val);
		}

		/// <summary>
		/// A missing value gives -1; a value that is present must be stored as a 32-bit integer, or
		/// the cast throws.
		/// </summary>
		public int GetIntValue(string Key)
		{
			object _val = m_RegistryKey.GetValue(Key);
			if (_val == null)
				return -1;
			return (int) _val;
		}
		
		public int GetIntValue(string Key, int Default)
		{
			object _val = m_RegistryKey.GetValue(Key);
			if (_val == null)
				return Default;
			return (int) _val;
		}

		public string GetStringValue(string Key)
		{
			object _val = m_RegistryKey.GetValue(Key);
			if (_val == null)
				return null;
			return _val.ToString();
		}

		public string GetStringValue(string Key, string Default)
		{
			object _val = m_RegistryKey.GetValue(Key);
			if (_val == null)
				return Default;
			return _val.ToString();
		}

		public void SetValue(string Key, object Value)
		{
			m_RegistryKey.SetValue(Key, Value);
		}
	}
}
