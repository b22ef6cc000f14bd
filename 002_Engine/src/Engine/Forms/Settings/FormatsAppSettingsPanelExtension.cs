/*
 * Supplies a settings page entry whose Name is fixed in the constructor from a resource string and
 * whose Text is looked up from the language provider on every read. CreatePage builds a new
 * FrmFormatSettings with that provider and gives it Text as its caption.
 */
using System.Runtime.CompilerServices;
using Ingest.Services;
using Ingest.Services.UI;
using Engine.Utility.Language;

namespace Engine.Forms.Settings
{
	public class FormatsAppSettingsPanelExtension : IApplicationSettingsPageExtension
	{
		private string name;

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			private set
			{
				this.name = value;
			}
		}

		public string Text
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return ServiceLocator.GetService<IObmenoLanguageProvider>().GetStatement(Resources2.CryptoHelper.DecryptPayloadText(65814), Resources2.CryptoHelper.DecryptPayloadText(65814));
			}
			// Assignments are discarded, so Text always reflects the current language provider.
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public FormatsAppSettingsPanelExtension()
		{
			this.Name = Resources2.CryptoHelper.DecryptPayloadText(66974);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public IApplicationSettingsPage CreatePage()
		{
			IObmenoLanguageProvider service = ServiceLocator.GetService<IObmenoLanguageProvider>();
			FrmFormatSettings obj = new FrmFormatSettings(service);
			obj.Caption = this.Text;
			return obj;
		}
	}
}
