/*
 * Builds the ingest user-interface service. The constructor sets up a message box, a tooltip
 * provider, a settings-page manager and a menu manager, and registers the settings manager with
 * ServiceLocator. It then builds an open-file filter and an extension list from two registry
 * values. Most public methods build a dialog form from the language provider and from the manager,
 * encoder factory and security controller, which are read through each Provider's Value at call
 * time. They show the form modally and turn its outcome into a bool, an encoder or a security
 * result. File dialogs go through this same object, which FileDialog returns, and are handed to
 * DialogHelper.
 */
using Engine;
using Engine.Controls;
using Engine.Encoding;
using Engine.Forms;
using Engine.Forms.Audio;
using Engine.Forms.BatchSettings;
using Engine.Security;
using Engine.Settings;
using Engine.Tools;
using Elnenor.Forms;
using SyvoRix.Forms;
using Engine.Utility.Language;
using System;
using System.Threading;
using System.Windows.Forms;
using Ingest.Services.Alerters;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MessageDialogs;
using Resources2;
using SettingsWindows;
using ToolTips;

namespace Ingest.Services.UI
{
	#region IngestUserInterface class
	/// <summary>IngestUserInterface class</summary>
	public class IngestUserInterface : IUserInterfaceService, IFileDialog
	{
		#region Private properties
		#region SupportedFilesFilter property
		/// <summary>get filter for user interface</summary>
		private string filter;
		#endregion SupportedFilesFilter property

		#region SupportedFileExtensions property
		/// <summary>
		/// Read-only wrapper over the list built in the constructor. Callers get it as IList, but
		/// Add or Remove on it throws NotSupportedException.
		/// </summary>
		private ReadOnlyCollection<string> extensions;
		#endregion SupportedFileExtensions property

		#region DefaultEncoderNameFormat property
		/// <summary>default encoder name</summary>
		private string defEncName;
		#endregion DefaultEncoderNameFormat property

		#region Services
		/// <summary>language provider</summary>
		private IObmenoLanguageProvider languageProvider;

		/// <summary>ingest manager</summary>
		private Provider<IIngestManager> ingestManager;

		/// <summary>encoder factory</summary>
		private Provider<IIngestEncoderFactory> encoderFactory;

		/// <summary>security controller</summary>
		private Provider<ISecurityController> securityController;
		#endregion Services
		#endregion Private properties

		#region Public Properties
		#region MessageBox property
		/// <summary>main mesasge box</summary>
		private IMessageBox messageBox;

		/// <summary>
		/// Assigned once in the constructor. The private setter keeps outside code from swapping
		/// it.
		/// </summary>
		public IMessageBox MessageBox
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return messageBox;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private set
			{
				messageBox = value;
			}
		}
		#endregion MessageBox property

		#region FileDialog property
		public IFileDialog FileDialog
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				// The class implements IFileDialog itself, so it returns itself and every file or
				// folder request lands in the IFileDialog members below.
				return this;
			}
		}
		#endregion FileDialog property

		#region MenuManager property
		/// <summary>manages main menu and context menus</summary>
		private IMenuManager menuManager;

		public IMenuManager MenuManager
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return menuManager;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private set
			{
				menuManager = value;
			}
		}
		#endregion MenuManager property

		#region ApplicationSettingsWindowManager property
		/// <summary>provides application settings windows</summary>
		private IApplicationSettingsWindowManager appSettingsManager;

		public IApplicationSettingsWindowManager ApplicationSettingsWindowManager
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return appSettingsManager;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private set
			{
				appSettingsManager = value;
			}
		}
		#endregion ApplicationSettingsWindowManager property

		#region UISynchronizationContext property
		/// <summary>syncronization context</summary>
		private SynchronizationContext uiSynchronizationContext;

		public SynchronizationContext  UISynchronizationContext
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return uiSynchronizationContext;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private set
			{
				uiSynchronizationContext = value;
			}
		}
		#endregion UISynchronizationContext property

		#region ToolTipProvider property
		/// <summary>tool tip provider</summary>
		private IToolTipProvider toolTipProvider;

		public IToolTipProvider ToolTipProvider
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return toolTipProvider;
			}

			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			private set
			{
				toolTipProvider = value;
			}
		}
		#endregion ToolTipProvider property

		#region SupportedFilesFilter property
		/// <summary>get filter for user interface</summary>
		public string SupportedFilesFilter
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return filter;
			}
		}
		#endregion SupportedFilesFilter property

		#region SupportedFileExtensions property
		public IList<string> SupportedFileExtensions
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return extensions;
			}
		}
		#endregion SupportedFileExtensions property

		#region DefaultEncoderNameFormat property
		/// <summary>default encoder name</summary>
		public string DefaultEncoderNameFormat
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return defEncName;
			}
		}
		#endregion DefaultEncoderNameFormat property
		#endregion Public Properties


		#region Constructor
		/// <summary>constructor</summary>
		/// <param name="syncCont"></param>
		/// <param name="lang"></param>
		/// <param name="mng"></param>
		/// <param name="encFactory"></param>
		/// <param name="sec"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IngestUserInterface(SynchronizationContext syncCont, IObmenoLanguageProvider lang,
			Provider<IIngestManager> mng, Provider<IIngestEncoderFactory> encFactory, Provider<ISecurityController> sec)
		{
			// Kept where the language has no localized statement for it (end of the constructor).
			defEncName = CryptoHelper.DecryptPayloadText(220);
			// languageProvider must be assigned before the MessageBoxAdapter below, which receives
			// it.
			languageProvider = lang;
			ingestManager = mng;
			encoderFactory = encFactory;
			securityController = sec;
			this.UISynchronizationContext = syncCont;

			// Built from fixed text plus the language provider, so message texts can be localized
			// through it.
			this.MessageBox = new MessageBoxAdapter(CryptoHelper.DecryptPayloadText(246), languageProvider);
			this.ToolTipProvider = new ToolTipService();
			this.ApplicationSettingsWindowManager = new SettingsWindowManager();
			this.MenuManager = new MenuDialogs.MenuManager();

			// Registered here so other code can find this manager and add settings pages.
			// ShowApplicationOptions later reads whatever pages have been registered by then.
			ServiceLocator.RegisterService<IApplicationSettingsWindowManager>(this.ApplicationSettingsWindowManager);


			// Both lists are read from the same registry key; a missing value reads as an empty list.
			string svFilt = MIRegistrySettings.GetStringValue(CryptoHelper.DecryptPayloadText(264), CryptoHelper.DecryptPayloadText(364)) ?? "";
			string auFilt = MIRegistrySettings.GetStringValue(CryptoHelper.DecryptPayloadText(264), CryptoHelper.DecryptPayloadText(416)) ?? "";
			// The filter has three sections: both registry lists together, then the first list
			// alone, then the second list alone. Each section writes the raw list and then a copy
			// in which one separator text is replaced by another, so each list appears in two
			// forms. With both values empty, only the fixed text pieces remain.
			this.filter = CryptoHelper.DecryptPayloadText(468) + svFilt + CryptoHelper.DecryptPayloadText(516) + auFilt + CryptoHelper.DecryptPayloadText(522) + svFilt.Replace(CryptoHelper.DecryptPayloadText(516), CryptoHelper.DecryptPayloadText(530)) + CryptoHelper.DecryptPayloadText(530) + auFilt.Replace(CryptoHelper.DecryptPayloadText(516), CryptoHelper.DecryptPayloadText(530));
			this.filter = this.filter + CryptoHelper.DecryptPayloadText(536) + svFilt + CryptoHelper.DecryptPayloadText(522) + svFilt.Replace(CryptoHelper.DecryptPayloadText(516), CryptoHelper.DecryptPayloadText(530));
			this.filter = this.filter + CryptoHelper.DecryptPayloadText(566) + auFilt + CryptoHelper.DecryptPayloadText(522) + auFilt.Replace(CryptoHelper.DecryptPayloadText(516), CryptoHelper.DecryptPayloadText(530));

			// 64 is only the starting capacity. The list grows if more extensions are read.
			List<string> tList = new List<string>(64);
			// A fixed piece of text is removed before splitting on commas. RemoveEmptyEntries
			// drops blanks, so an empty value adds nothing, and a remainder such as "x,,y" yields
			// just "x" and "y". Entries are not trimmed or de-duplicated, so an extension present
			// in both lists appears twice.
			tList.AddRange(svFilt.Replace(CryptoHelper.DecryptPayloadText(596), "").Split(new char[]
			{
			','
			}, StringSplitOptions.RemoveEmptyEntries));
			tList.AddRange(auFilt.Replace(CryptoHelper.DecryptPayloadText(596), "").Split(new char[]
			{
			','
			}, StringSplitOptions.RemoveEmptyEntries));
			this.extensions = tList.AsReadOnly();

			// TryGetStatement returns null when no localized text exists. The ?? then keeps the
			// fallback set at the top of the constructor.
			this.defEncName = lang.TryGetStatement(CryptoHelper.DecryptPayloadText(602), CryptoHelper.DecryptPayloadText(620), false) ?? this.defEncName;
		}
		#endregion Constructor

		#region IngestUserInterface IUserInterfaceService Members
		/// <summary>shows application options</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ShowApplicationOptions()
		{
			// Builds the settings form with every registered page in registration order. On OK it
			// applies and saves the changes.
			IObmenoLanguageProvider tLang = languageProvider;
			ApplicationSettings tSett = ingestManager.Value.ApplicationSettings;
			IApplicationSettingsWindowManager tAppMng = ApplicationSettingsWindowManager;
			IList<IApplicationSettingsPageExtension> pages = tAppMng.RegisteredPages;
			FrmExtensibleSettings tSettFrm = new FrmExtensibleSettings(tLang, ingestManager.Value, securityController.Value);
			for(int i = 0; i < pages.Count; i++)
			{
				tSettFrm.AddSetting(pages[i]);
			}
			// Reload runs only after every page has been added, so it covers all of them.
			tSettFrm.Reload();
			if(tSettFrm.ShowDialog() == DialogResult.OK)
			{
				// The manager is notified before the settings are written. tSett is the object
				// read before the dialog opened, and that object is what gets saved.
				ingestManager.Value.OnAppSettingsChanged();
				tSett.Save(ModuleSettings.ApplicationSettingsFile);
			}
			// Runs on both OK and cancel.
			tSettFrm.Dispose();
		}

		/// <summary>shows encoder profiler</summary>
		/// <param name="enc">encoder to use</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool ShowProfilesEditor(IIngestEncoder enc)
		{
			// The form is disposed before any event is raised. Edit listeners are notified only
			// when the editor reports a change.
			FrmMI2EncoderProfile tFrm = new FrmMI2EncoderProfile(enc, ingestManager.Value, languageProvider, encoderFactory.Value, this);
			bool tR = tFrm.ShowEditor();
			tFrm.Dispose();
			if(tR == false)
			{
				return false;
			}
			// Listeners receive the edited encoder and null as the second argument. A true result
			// always comes with this event.
			encoderFactory.Value.Events.RaiseOnProfileEdited(enc, null);
			return tR;
		}


		/// <summary>shows dialog for managing encoding drivers</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IIngestEncoder ShowAddEncoder()
		{
			// The false flag selects the add mode of the shared encoder-source form. EditEncoder
			// passes true for the same form.
			FrmMI2EncoderSource frm = new FrmMI2EncoderSource(false, languageProvider, ingestManager.Value, this, encoderFactory.Value);
			return frm.NewEncoder();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool EditEncoder(IIngestEncoder enc)
		{
			// The result is whatever the form's EditEncoder reports for the given encoder.
			FrmMI2EncoderSource frm = new FrmMI2EncoderSource(true, languageProvider, ingestManager.Value, this, encoderFactory.Value);
			return frm.EditEncoder(enc);
		}

		//show batch capture settings
		/// <summary>shows settings for new batches</summary>
		/// <param name="sett">settings to use</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool ShowBatchCaptureSettings(BatchCaptureSettings sett)
		{
			// The caller's settings object goes to the form, and true means the dialog closed with
			// OK.
			FrmBatchSettings tFrm = new FrmBatchSettings(sett);
			return tFrm.ShowDialog() == DialogResult.OK;
		}

		/// <summary>shows batch settings</summary>
		/// <param name="sett">settings to use</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public bool ShowBatchRecorderSettings(BatchRecorderSettings sett)
		{
			// Same pattern as batch capture, but this form also gets the language provider and
			// this service, which includes the file-dialog members.
			FrmBatchRecordSettings tFrm = new FrmBatchRecordSettings(sett, languageProvider, this);
			return tFrm.ShowDialog() == DialogResult.OK;
		}

		/// <summary>shows stream mixer</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ShowAudioDialog()
		{
			IIngestManager tMng = ingestManager.Value;
			// With no encoders, a localized message is shown and the mixer form is never created.
			if(tMng.EncoderCount == 0)
			{
				this.MessageBox.Show(languageProvider.GetStatement(CryptoHelper.DecryptPayloadText(642), CryptoHelper.DecryptPayloadText(662)));
				return;
			}

			FrmAudio tFrm = new FrmAudio(languageProvider, tMng, encoderFactory.Value);
			tFrm.ShowDialog();
		}

		/// <summary>shows authentication wnd for actions</summary>
		/// <param name="opName">operation/action name</param>
		/// <param name="defPass">default password</param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public MISecurityResult ShowAuthenticationWindow(string opName, string defPass)
		{
			// Any result other than OK, such as Cancel or closing the window, maps to
			// AuthenticationRequired.
			FrmAuthentication tFrm = new FrmAuthentication(opName, defPass, languageProvider, securityController.Value);

			return (tFrm.ShowDialog() == DialogResult.OK) ? 
				MISecurityResult.OK : MISecurityResult.AuthenticationRequired;
		}
		#endregion IngestUserInterface IUserInterfaceService Members

		#region IngestUserInterface IFileDialog Members
		/// <summary>show save wnd</summary>
		/// <param name="defDir"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string NewFile(string filter, string defDir, string defaultExt)
		{
			// The file-dialog members pass their arguments straight to DialogHelper and return its
			// result unchanged.
			return DialogHelper.NewFile(filter, defDir, defaultExt);
		}

		/// <summary>shows open wnd</summary>
		/// <param name="defDir"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string SelectFile(string filter, string defDir)
		{
			return DialogHelper.SelectFile(filter, defDir);
		}

		/// <summary>shows open wnd</summary>
		/// <param name="defDir"></param>
		/// <returns></returns>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string[] SelectFileMulti(string filter, string defDir)
		{
			return DialogHelper.SelectFileMulti(filter, defDir);
		}


		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string SelectFile(string filter, int filterIndex, string defDir, string defFile)
		{
			return DialogHelper.SelectFile(filter, filterIndex, defDir, defFile);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string SelectFolder(string defDir)
		{
			return DialogHelper.SelectFolder(defDir);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public string SelectFolderWithInput(string defDir, string customTitle, object ownerWindow)
		{
			// ownerWindow is cast to Form. Null passes through as null, but any other non-Form
			// object throws InvalidCastException.
			return DialogHelper.SelectFolderWithInput(defDir, customTitle, (Form)ownerWindow);
		}
		#endregion IngestUserInterface IFileDialog Members
		
		#region IngestUserInterface UI Members
		/// <summary>show send email window</summary>
		/// <param name="toAdr"></param>
		/// <param name="subj"></param>
		/// <param name="content"></param>
		/// <param name="atc"></param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void ShowSendEmail(string toAdr, string subj, string content, string[] atc)
		{
			//show send email window
			EmailItem tMex = new EmailItem(string.Empty, subj, content);
			// The message starts with an empty first field. The recipient and attachments are set
			// afterwards from the caller's arguments.
			tMex.To = toAdr;
			tMex.Attachments = atc;

			// The email alerter is looked up from ServiceLocator on every call, not cached.
			FrmSendEmail tFrm = new FrmSendEmail(tMex, languageProvider, ingestManager.Value, this, ServiceLocator.GetService<IEmailAlerter>());
			tFrm.StartPosition = FormStartPosition.CenterParent;
			tFrm.ShowDialog();
			tFrm.Dispose();
		}
		#endregion IngestUserInterface UI Members
	}
	#endregion IngestUserInterface class
}
