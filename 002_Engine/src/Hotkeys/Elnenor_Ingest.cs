/*
 * Hotkey presses are turned into menu commands, and encoder management is gated by the values that
 * HaspLicensing.LicenseGuard exposes. HotkeyManager looks up the settings entry for a key and
 * passes its MenuCommand to IngestCommands.CommandRouter. EncoderManager compares the encoder
 * count with the licensed maximum, checks formats against the license and reports licence values
 * as a dictionary. The first EncoderManager built creates a license-status delegate, and every
 * later instance reuses it through a static cache.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Engine;
using Engine.Utility;
using Engine.Encoding;
using Engine.Events;
using Engine.Utility.Language;
using Ingest.Services;
using Ingest.Services.UI;
using MI2Database;
using IngestCoreLib;
using LicenseSourceType;

namespace Hotkeys
{
	internal class HotkeyManager : IHotkeyManager
	{
		public HotkeyManager(MI2HotkeySettings settings)
		{
			this.hotkeySettings = settings;
		}

		/// <summary>
		/// Returns false when no settings were supplied or no hotkey is bound to the key; otherwise
		/// the result is whatever the command router reports for that hotkey's menu command.
		/// </summary>
		public bool ProcessKey(int key)
		{
			if (this.hotkeySettings == null)
			{
				return false;
			}
			MI2Hotkey hotkey = this.hotkeySettings.GetHotkey(key);
			return hotkey != null && IngestCommands.CommandRouter.ExecuteCommand(hotkey.MenuCommand);
		}
		
		/// <summary>
		/// Set only by the constructor and may be null, which ProcessKey checks before use.
		/// </summary>
		private MI2HotkeySettings hotkeySettings;
	}
}

namespace SyvoRix.Settings
{
	public sealed class MtsLayoutSettings
	{
		public int BottomPanelHeight { get; set; }
	}
}
namespace EncoderManagement
{
	internal class EncoderManager : Engine.Manager
	{
		public EncoderManager(IObmenoLanguageProvider languageProvider, IReportRepository reportRepository, IFileRepository fileRepository, IUserInterfaceService userInterfaceService, IIngestEncoderFactory encoderFactory, IEventHub eventHub) : base(languageProvider, reportRepository, fileRepository, userInterfaceService, encoderFactory, eventHub)
		{
			// The delegate is created on first construction and stored in a static field, so all
			// EncoderManager instances share one delegate bound to the single ControlCache
			// instance.
			base.ControlMethod = ControlCache.CachedControl ?? (ControlCache.CachedControl = new Function<int>(ControlCache.Instance.GetLicenseStatus));
		}

		/// <summary>
		/// On refusal, one statement is logged as an error together with a second, and that second
		/// statement is then shown to the user in a message box with the Hand icon.
		/// </summary>
		public override bool CheckAddEncoder()
		{
			if (this.CanAddEncoder())
			{
				return true;
			}
			this.m_Reports.Error(this.m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(13720), Resources2.CryptoHelper.DecryptPayloadText(44064)), this.m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(642), Resources2.CryptoHelper.DecryptPayloadText(44080)));
			ServiceLocator.GetService<IUserInterfaceService>().MessageBox.Show(this.m_Language.GetStatement(Resources2.CryptoHelper.DecryptPayloadText(642), Resources2.CryptoHelper.DecryptPayloadText(44080)), MessageBoxIcon.Hand);
			return false;
		}

		public override bool CanAddEncoder()
		{
			// Strictly less than: with MaxEncoders at 4, counts 0 to 3 allow another encoder and a
			// count of 4 refuses.
			return base.EncoderCount < HaspLicensing.LicenseGuard.MaxEncoders;
		}

		public override bool AdvancedControl(int format)
		{
			return HaspLicensing.LicenseGuard.IsFormatLicensed((_MIFormat)format);
		}

		public override bool AdvancedControl2(int format)
		{
			return true;
		}

		public override int GetMainType()
		{
			return (int)HaspLicensing.LicenseGuard.ProfileLicense;
		}

		/// <summary>
		/// A new dictionary of eight license values is built on every call, so changing it does not
		/// affect later calls.
		/// </summary>
		public override IDictionary<string, object> GetInfo()
		{
			return new Dictionary<string, object>
			{
				{
					Resources2.CryptoHelper.DecryptPayloadText(44114),
					HaspLicensing.LicenseGuard.MaxEncoders
				},
				{
					Resources2.CryptoHelper.DecryptPayloadText(44140),
					HaspLicensing.LicenseGuard.MaxProfiles
				},
				{
					Resources2.CryptoHelper.DecryptPayloadText(44166),
					HaspLicensing.LicenseGuard.ProfileLicense
				},
				{
					Resources2.CryptoHelper.DecryptPayloadText(44198),
					HaspLicensing.LicenseGuard.SourceLicenseType
				},
				{
					Resources2.CryptoHelper.DecryptPayloadText(44236),
					HaspLicensing.LicenseGuard.HasJ2KLicense
				},
				{
					Resources2.CryptoHelper.DecryptPayloadText(44266),
					HaspLicensing.LicenseGuard.HasPPPLicense
				},
				{
					Resources2.CryptoHelper.DecryptPayloadText(44296),
					HaspLicensing.LicenseGuard.licenseDate
				},
				{
					Resources2.CryptoHelper.DecryptPayloadText(44320),
					HaspLicensing.LicenseGuard.licensee
				}
			};
		}

		[Serializable]
		private sealed class ControlCache
		{
			/// <summary>
			/// Returns 1 when the license source kind is Server and 2 for every other kind.
			/// </summary>
			internal int GetLicenseStatus()
			{
				if (HaspLicensing.LicenseGuard.SourceLicenseType == LicenseSourceKind.Server)
				{
					return 1;
				}
				return 2;
			}

			public static readonly EncoderManager.ControlCache Instance = new EncoderManager.ControlCache();

			/// <summary>
			/// Null until the first EncoderManager constructor assigns it.
			/// </summary>
			public static Function<int> CachedControl;
		}
	}
}
