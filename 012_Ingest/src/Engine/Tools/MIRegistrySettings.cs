/*
 * Reads and writes named values under one fixed key below HKEY_LOCAL_MACHINE, through typed get
 * and set pairs built on four private helpers. Each call opens the key anew and disposes it, so no
 * state is held between calls and no order of calls is needed. Getters go through getValue, which
 * falls back to a default given per name. Setters go through setValue, which creates the key when
 * it is absent. Booleans are stored as the integers 1 and 0, enums as their integer values, and
 * strings never as null.
 */
using System;
using Microsoft.Win32;

namespace Engine.Tools
{
	/// <summary>
	/// Capture card and codec options that the engine reads from the registry (under
	/// HKEY_LOCAL_MACHINE\KeyPath), read and written by the settings pages. Mono keeps the
	/// registry in files. A missing value reads as its default. MI2Registry is the instance-based
	/// twin used by 012.
	/// </summary>
	public static class MIRegistrySettings
	{
		/// <summary>
		/// Relative to HKEY_LOCAL_MACHINE; getValue and setValue both use it, while GetStringValue
		/// takes a path of its own.
		/// </summary>
		public const string KeyPath = @"SOFTWARE\SyvoRix\Ingest";

		/// <summary>
		/// Unlike getString, this gives null rather than an empty string when the key or the value
		/// is missing, and it can read any key under HKEY_LOCAL_MACHINE.
		/// </summary>
		public static string GetStringValue(string keyPath, string valueName)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyPath))
			{
				object value = key?.GetValue(valueName);
				return value?.ToString();
			}
		}

		private static object getValue(string name, object def)
		{
			using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyPath))
			{
				// The ?? covers both a missing key (key is null) and a missing value; a value that
				// is present is returned as it is stored, whatever its type.
				return key?.GetValue(name) ?? def;
			}
		}

		private static void setValue(string name, object value)
		{
			// CreateSubKey opens the key for writing and creates it first when absent, so the
			// first write on a fresh machine still succeeds.
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyPath))
			{
				key.SetValue(name, value);
			}
		}

		/// <summary>
		/// Convert.ToInt32 accepts the stored integer or a numeric string; with no
		/// ASIODanteSampleRate value, for example, the default 48000 is boxed, passed through
		/// getValue and returned as 48000.
		/// </summary>
		private static int getInt(string name, int def) { return Convert.ToInt32(getValue(name, def)); }
		/// <summary>
		/// Any nonzero stored number reads as true; a missing value reads as false.
		/// </summary>
		private static bool getBool(string name) { return getInt(name, 0) != 0; }
		private static void setBool(string name, bool value) { setValue(name, value ? 1 : 0); }
		private static string getString(string name) { return getValue(name, "").ToString(); }

		/// <summary>
		/// The cast takes the stored number as it is, so 0 stands for both the default and a stored
		/// zero.
		/// </summary>
		public static FeatureImplementationMode GetDecklinkSourceMode() { return (FeatureImplementationMode)getInt("DecklinkSourceMode", 0); }
		public static void SetDecklinkSourceMode(FeatureImplementationMode mode) { setValue("DecklinkSourceMode", (int)mode); }

		public static FeatureImplementationMode GetDecklinkOutputMode() { return (FeatureImplementationMode)getInt("DecklinkOutputMode", 0); }
		public static void SetDecklinkOutputMode(FeatureImplementationMode mode) { setValue("DecklinkOutputMode", (int)mode); }

		public static DecklinkHDMIColorSpace GetDecklinkHDMISourceColorspace() { return (DecklinkHDMIColorSpace)getInt("DecklinkHDMISourceColorspace", 0); }

		public static bool GetDecklinkShowMirrorOption() { return getBool("DecklinkShowMirror"); }
		public static void SetDecklinkShowMirrorOption(bool value) { setBool("DecklinkShowMirror", value); }

		public static bool GetDecklinkUseExternalAudioOption() { return getBool("DecklinkUseExternalAudio"); }
		public static void SetDecklinkUseExternalAudioOption(bool value) { setBool("DecklinkUseExternalAudio", value); }

		public static string GetTCSourceType() { return getString("TCSourceType"); }
		/// <summary>
		/// Null is stored as an empty string, which getString also returns for a missing value, so
		/// both read back alike.
		/// </summary>
		public static void SetTCSourceType(string value) { setValue("TCSourceType", value ?? ""); }

		public static bool GetAJAUse4K() { return getBool("AJAUse4K"); }
		public static void SetAJAUse4K(bool value) { setBool("AJAUse4K", value); }

		public static bool GetBluefishUse4K() { return getBool("BluefishUse4K"); }
		public static void SetBluefishUse4K(bool value) { setBool("BluefishUse4K", value); }

		public static FeatureImplementationMode GetMagewellSourceMode() { return (FeatureImplementationMode)getInt("MagewellSourceMode", 0); }
		public static void SetMagewellSourceMode(FeatureImplementationMode mode) { setValue("MagewellSourceMode", (int)mode); }

		/// <summary>
		/// The default 24 applies only until SetASIODanteBPS first writes a value under the same
		/// name.
		/// </summary>
		public static int GetSIODanteBPS() { return getInt("ASIODanteBPS", 24); }
		public static void SetASIODanteBPS(int value) { setValue("ASIODanteBPS", value); }

		public static int GetSIODanteSampleRate() { return getInt("ASIODanteSampleRate", 48000); }
		public static void SetASIODanteSampleRate(int value) { setValue("ASIODanteSampleRate", value); }

		public static int GetComprimatoMemoryLimit() { return getInt("ComprimatoMemoryLimit", 0); }
		public static void SetComprimatoMemoryLimit(int value) { setValue("ComprimatoMemoryLimit", value); }

		public static int GetComprimatoTileLimit() { return getInt("ComprimatoTileLimit", 0); }
		public static void SetComprimatoTileLimit(int value) { setValue("ComprimatoTileLimit", value); }

		public static int GetComprimatoThreadCount() { return getInt("ComprimatoThreadCount", 0); }
		public static void SetComprimatoThreadCount(int value) { setValue("ComprimatoThreadCount", value); }

		public static string GetEncryptionDefaultKey() { return getString("EncryptionDefaultKey"); }
		public static void SetEncryptionDefaultKey(string value) { setValue("EncryptionDefaultKey", value ?? ""); }

		public static string GetEncryptionDefaultID() { return getString("EncryptionDefaultID"); }
		public static void SetEncryptionDefaultID(string value) { setValue("EncryptionDefaultID", value ?? ""); }

		public static string GetVideoPreviewMode() { return getString("VideoPreviewMode"); }
		public static void SetVideoPreviewMode(string value) { setValue("VideoPreviewMode", value ?? ""); }
	}
}
