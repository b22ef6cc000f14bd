/*
 * Contract for a settings form that loads, saves, cancels and releases settings and exposes a
 * BeforeSaveSettings event.
 */
using System;

namespace Engine.Forms.Settings
{
	public interface IFrmMI2SettingsBase
	{
		event EventHandler BeforeSaveSettings;
		void Save();
		void Release();
		void SaveSettings();
		void LoadSettings();
		void CancelChanges();
	}
}
