/*
 * Holds the program-wide settings and the per-project settings, and reads and writes both as
 * files. On save, each object is serialized to XML, encrypted, and written after a three-character
 * ASCII header and three version bytes: "MS/" with 2,0,0 for application settings, and "MP/" with
 * numbers taken from the running version for projects. On load, the first three bytes decide how
 * the rest is read. Loading application settings reports any failure by returning null, while
 * loading a project throws a localized error. Encoder plug-ins are created from a registered CLSID
 * and handed back as IMIEncoder, or null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Xml.Serialization;
using IngestCoreLib;
using Engine.Metadata;
using Engine.Settings;
using Engine.Tools;
using Engine.Utility;
using Ingest;
using Ingest.Services;
using Ingest.Services.FolderWatcher;
using Ingest.Services.GarbageCollection;
using Ingest.Services.SafeCopy;
using Ingest.Services.SequentialFill;
using Ingest.Services.Transfer;
using MI2Database;

namespace Engine
{
	/// <summary>
	/// Two warning switches. With only bool fields, the shallow MemberwiseClone in Clone gives a
	/// fully independent copy.
	/// </summary>
	public class DialogAndWarningSettings
	{
		public bool DisableMaintenanceWarning;
		public bool DisableEncoderErrorMessages;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DialogAndWarningSettings Clone()
		{
			return (DialogAndWarningSettings)MemberwiseClone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public DialogAndWarningSettings()
		{
		}

		/// <summary>
		/// Overwrites both flags of an existing instance in place, so holders of dest see the
		/// change; a null dest throws NullReferenceException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void CopyTo(DialogAndWarningSettings dest)
		{
			dest.DisableMaintenanceWarning = this.DisableMaintenanceWarning;
			dest.DisableEncoderErrorMessages = this.DisableEncoderErrorMessages;
		}
	}

	/// <summary>
	/// Root of the settings document: every public section below is serialized, except
	/// HotkeySettings and the static members of the section types.
	/// </summary>
	[XmlRoot("ApplicationSettings")]
	public class ApplicationSettings
	{
		public Modes Mode;

		public ElnenorIngestSettings ElnenorIngest;

		public MI2ApplicationGeneralSettings General;

		public MI2ViewSettings ViewSettings;

		public MI2OutputSettings Output;

		public MI2SatelliteReceiverSettings SatelliteReceiverSettings;

		public MI2DefaultPresets DefaultPresets;

		public List<string> LastProjectFiles;

		public GCSettings GC;

		public TransferSettings Transfer;

		public MISequentialFillSettings SequentialFillSettings;

		public MI2ApplicationActions Actions;

		public MI2RemoteSettings RemoteSettings;

		public SSHControlSettings SSHSettings;

		public MIMetadataSettings MetadataSettings;

		public MIIndexSettings IndexSettings;

		/// <summary>
		/// Not part of Settings.xml: the program loads the hotkeys from their own file, HotkeySettingsFile.
		/// </summary>
		[XmlIgnore]
		public MI2HotkeySettings HotkeySettings;

		public MIPlaybackSettings PlaybackSettings;

		public MISoundAlertSettings SoundAlertSettings;

		public MIEmailSettings EmailSettings;

		public MtsSimpleRecordSettings SimpleRecordSettings;

		public ObmenoSafeCopyGeneralSettings SafeCopySettings;

		public MtsEncodeCardSettings EncodeCardSettings;

		public MtsDatabaseOptions DatabaseOptions;

		public ObmenoSnapshotGeneralSettings SnapshotGeneralSettings;

		public DialogAndWarningSettings WarningSettings;

		private string cc;

		public string SecuritySettings
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => cc;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => cc = value;
		}

		[XmlArrayItem(typeof(KeyValuePair<string, string>))]
		public List<KeyValuePair<string, string>> Client;

		public DiskWakeUpSettings DiskWakeUp;

		public List<string> OutputMRUList;

		/// <summary>
		/// Gives every section a default instance, so a freshly built object has no null sections.
		/// A deserializer that runs this constructor first leaves sections absent from the file at
		/// these defaults.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ApplicationSettings()
		{
			this.General = new MI2ApplicationGeneralSettings();
			this.Output = new MI2OutputSettings();
			this.ViewSettings = new MI2ViewSettings();
			this.LastProjectFiles = new List<string>();
			this.ElnenorIngest = new ElnenorIngestSettings();
			this.SatelliteReceiverSettings = new MI2SatelliteReceiverSettings();
			this.DefaultPresets = new MI2DefaultPresets();
			this.GC = new GCSettings();
			this.Transfer = new TransferSettings();
			this.SequentialFillSettings = new MISequentialFillSettings();
			this.Actions = new MI2ApplicationActions();
			this.RemoteSettings = new MI2RemoteSettings();
			this.SSHSettings = new SSHControlSettings();
			this.MetadataSettings = new MIMetadataSettings();
			this.IndexSettings = new MIIndexSettings();
			this.HotkeySettings = new MI2HotkeySettings();
			this.PlaybackSettings = new MIPlaybackSettings();
			this.SoundAlertSettings = new MISoundAlertSettings();
			this.EmailSettings = new MIEmailSettings();
			this.SimpleRecordSettings = new MtsSimpleRecordSettings();
			this.SafeCopySettings = new ObmenoSafeCopyGeneralSettings(true);
			this.EncodeCardSettings = new MtsEncodeCardSettings();
			this.DatabaseOptions = new MtsDatabaseOptions();
			this.SnapshotGeneralSettings = new ObmenoSnapshotGeneralSettings();
			this.WarningSettings = new DialogAndWarningSettings();
			this.Client = new List<KeyValuePair<string, string>>();
			this.OutputMRUList = new List<string>();
			this.DiskWakeUp = new DiskWakeUpSettings();
		}

		/// <summary>
		/// Opens the file read-only just to read its three-byte header, then hands the path to the
		/// matching loader. "MS/" selects the encrypted binary format and "MS&lt;" selects plain
		/// XML. Any other header returns null, and so does any exception, such as a missing file,
		/// so callers must treat null as "no usable settings".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ApplicationSettings LoadFromFile(string filePath)
		{
			FileStream reader = null;
			ApplicationSettings loadedSettings = null;
			try
			{
				reader = new FileStream(filePath, FileMode.Open, FileAccess.Read);
				byte[] headerBytes = new byte[3];
				reader.Read(headerBytes, 0, 3);
				// The stream is closed before dispatching because both loaders reopen the file by
				// path.
				reader.Dispose();
				reader = null;
				string header = System.Text.Encoding.ASCII.GetString(headerBytes);
				if (header == "MS/")
				{
					loadedSettings = loadFromBinaryFile(filePath);
				}
				else if (header == "MS<")
				{
					loadedSettings = loadFromXMLFile(filePath);
				}
			}
			catch
			{
				if (reader != null)
				{
					reader.Dispose();
				}
				return null;
			}

			return loadedSettings;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ApplicationSettings loadFromXMLFile(string filePath)
		{
			var serializer = ObmenoSerializationHelper.DeserializeXML_File(filePath, typeof(ApplicationSettings), false);
			return (ApplicationSettings)serializer;
		}

		/// <summary>
		/// Re-reads the three header bytes only to move past them, then requires the version bytes
		/// to be exactly 2,0,0, the values Save writes. ReadByte returns -1 past the end, so a file
		/// shorter than six bytes fails this check. The rest of the stream is decrypted to a string
		/// and deserialized; any exception yields null, and finally disposes the stream on every
		/// path.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ApplicationSettings loadFromBinaryFile(string filePath)
		{
			FileStream reader = null;
			try
			{
				reader = new FileStream(filePath, FileMode.Open);
				byte[] headerBytes = new byte[3];
				reader.Read(headerBytes, 0, 3);
				int version1 = reader.ReadByte();
				int version2 = reader.ReadByte();
				int version3 = reader.ReadByte();
				if (version1 != 2 || version2 != 0 || version3 != 0)
					return null;

				var serializedSettings = ObmenoEncryption.DecryptDataToString(reader);
				var settings = ObmenoSerializationHelper.DeserializeXML(serializedSettings, typeof(ApplicationSettings), false);
				return (ApplicationSettings)settings;
			}
			catch
			{
				return null;
			}
			finally
			{
				if (reader != null)
				{
					reader.Dispose();
				}
			}
		}

		/// <summary>
		/// Writes the layout loadFromBinaryFile expects: "MS/", the bytes 2,0,0, then the encrypted
		/// XML. Returns false instead of throwing on any failure. FileMode.Create has already
		/// truncated an existing file by then, so a failed save can leave it partial.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool Save(string filePath)
		{
			// Snapshots the static MRU list into this instance first, so it is included in the
			// serialized output.
			this.OutputMRUList = MI2OutputSettings.MRUList.ToList();
			FileStream writer = null;
			try
			{
				// Save settings to file as encrypted data
				writer = new FileStream(filePath, FileMode.Create);

				var headerBytes = System.Text.Encoding.ASCII.GetBytes("MS/");

				writer.Write(headerBytes, 0, 3);
				writer.WriteByte(2);
				writer.WriteByte(0);
				writer.WriteByte(0);

				// Null or empty serializer output is turned into an exception, so the catch below
				// reports it as false.
				var data = ObmenoSerializationHelper.SerializeToXML_Bytes(this);
				if (data == null || data.Length == 0)
					throw new System.Exception("Failed to serialize application settings.");

				if (!ObmenoEncryption.EncryptData(data, writer))
					throw new System.Exception("Failed to encrypt application settings.");

				writer.Close();
				writer = null;
				return true;
			}
			catch (Exception)
			{
				if (writer != null)
				{
					writer.Close();
				}
				return false;
			}
		}
	}

	/// <summary>
	/// ApplicationName and Version are static, so XmlSerializer does not store them; they are set
	/// from the running program, not from Settings.xml.
	/// </summary>
	public class ElnenorIngestSettings
	{
		public static string ApplicationName;

		public static string ApplicationWithShortVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return ApplicationName + " " + Version.Substring(0, 3); }
		}

		public static string Version;

		public LayoutType PreviewLayoutType;

		public int SizeStyle;

		public int PreviewARType;

		public List<int> SchedulerDataGridColumns;

		public object BatchCapture;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ElnenorIngestSettings()
		{
			this.PreviewLayoutType = LayoutType.BestFit;
			this.SchedulerDataGridColumns = new List<int>();
			this.SizeStyle = 0;
		}
	}

	/// <summary>
	/// Per-project document; Version and IngestVersion become XML attributes on the root element.
	/// </summary>
	[XmlRoot("ProjectSettings")]
	public class ProjectSettings
	{
		[XmlAttribute]
		public string Version;

		[XmlAttribute]
		public string IngestVersion;

		private string cd;

		private string ce;

		private List<MI2EncoderSettings> cf;

		private MLFieldsManager cg;

		private MtsFolderWatcherSettings ch;

		private MtsFolderWatcherSettings[] ci;

		public string Filename
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => cd;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => cd = value;
		}

		public string GUID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => ce;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => ce = value;
		}

		public List<MI2EncoderSettings> Encoders
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => cf;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => cf = value;
		}

		public MLFieldsManager FieldManager
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => cg;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => cg = value;
		}

		public MtsFolderWatcherSettings WatcherSettings
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => ch;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => ch = value;
		}

		public MtsFolderWatcherSettings[] Watchers
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get => ci;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set => ci = value;
		}

		/// <summary>
		/// "Untitled" until a file name is set; otherwise the file name without folder or
		/// extension, so "shows/news.prj" gives "news".
		/// </summary>
		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (Filename == null)
					return "Untitled";

				return Path.GetFileNameWithoutExtension(Filename);
			}
		}

		/// <summary>
		/// Each new project gets a fresh GUID. Deserialization replaces it with the stored one when
		/// the file contains a GUID.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ProjectSettings()
		{
			this.Version = "6.0.2.0";
			this.IngestVersion = "";
			this.GUID = Guid.NewGuid().ToString();
			this.Encoders = new List<MI2EncoderSettings>();
			this.FieldManager = new MLFieldsManager();
		}

		/// <summary>
		/// Stamps IngestVersion with the running version before serializing, so the file records
		/// which build wrote it. Failures are reported through the service locator's report
		/// repository in the current language, the stream is closed, and the exception is rethrown
		/// for the caller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Save(string projectFilename)
		{
			FileStream fstream = null;
			try
			{
				IngestVersion = ElnenorIngestSettings.Version;

				fstream = new FileStream(projectFilename, FileMode.Create);
				var versionSplit = ElnenorIngestSettings.Version.Split('.');
				var headerBytes = System.Text.Encoding.ASCII.GetBytes("MP/");

				fstream.Write(headerBytes, 0, 3);
				fstream.WriteByte(byte.Parse(versionSplit[0]));
				fstream.WriteByte(byte.Parse(versionSplit[1]));
				fstream.WriteByte(byte.Parse(versionSplit[2]));

				byte[] serializedProject = ObmenoSerializationHelper.SerializeToXML_Bytes(this);
				if (serializedProject == null || serializedProject.Length == 0)
					throw new System.Exception("Failed to serialize application settings.");

				if (!ObmenoEncryption.EncryptData(serializedProject, fstream))
					throw new System.Exception("Failed to encrypt data.");

				fstream.Close();
				fstream = null;
			}
			catch (System.Exception exc)
			{
				var reportingRepository = ServiceLocator.GetService<IReportRepository>();
				var languageProvider = ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>();
				reportingRepository.Error(
					languageProvider.GetStatement("Report", "MA_System"),
					string.Format(
						languageProvider.GetStatement("MA_System", "MM_General_1StringError"),
						exc.Message));
				if (fstream != null)
				{
					fstream.Close();
				}
				throw;
			}
		}

		/// <summary>
		/// Only "MP/" files are loaded. An "MS&lt;" header gets the wrong-version message, and
		/// anything else gets the invalid-file message. Unlike ApplicationSettings.LoadFromFile,
		/// every failure is rethrown after the stream is disposed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ProjectSettings LoadProject(string filePath)
		{
			FileStream fstream = null;
			ProjectSettings projectSettings = null;

			try
			{
				fstream = new FileStream(filePath, FileMode.Open, FileAccess.Read);

				var headerBytes = new byte[3];
				fstream.Read(headerBytes, 0, 3);

				var header = System.Text.Encoding.ASCII.GetString(headerBytes);
				if (header == "MP/")
				{
					// Rewinds to the start because loadBinaryProjectFile reads and skips the
					// header itself.
					fstream.Seek(0, SeekOrigin.Begin);
					projectSettings = loadBinaryProjectFile(fstream);
				}
				else if (header == "MS<")
				{
					throw new NotSupportedException(ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement(
						"MA_System",
						"SA_VersionWrong"));
				}
				else
				{
					throw new NotSupportedException(ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement( "MA_System",
						"SA_FileInvalid ProjectSettings.cs"));
				}

				fstream.Close();
			}
			catch
			{
				if (fstream != null)
					fstream.Dispose();

				throw;
			}

			return projectSettings;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ProjectSettings loadXMLProjectFile(string filePath)
		{
			FileStream fstream = null;
			ProjectSettings projectSettings = null;
			StreamReader xmlReader = null;
			string version = null;
			try
			{
				// Read xml header
				xmlReader = new StreamReader(filePath);
				xmlReader.ReadLine();
				var projectSettingsLine = xmlReader.ReadLine();

				var versionIndex = projectSettingsLine.IndexOf("Version=\"");
				if (versionIndex > 0)
					version = projectSettingsLine.Substring(versionIndex + 9, projectSettingsLine.IndexOf('\"', versionIndex + 9) - (versionIndex + 9));

				xmlReader.Close();
			}
			catch
			{
				if (xmlReader != null)
					xmlReader.Close();

                throw new System.Exception(ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement("MA_System", "SA_FileInvalid ProjectSettings.cs"));
			}

			if (version != "6.0.2.0")
			{
				var errorString = ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement("MA_System", "SA_VersionWrong");
                throw new System.Exception(errorString);
			}
			
			try
			{
				fstream = new FileStream(filePath, FileMode.Open);
				var serializer = new XmlSerializer(typeof(ProjectSettings));
				projectSettings = (ProjectSettings)serializer.Deserialize(fstream);
			}
			catch (System.Exception exc)
			{
				if (fstream != null)
				{
					fstream.Close();
				}
				throw exc;
			}
			
			return projectSettings;
		}

		/// <summary>
		/// Expects the stream positioned at the header, which it skips unchecked, then reads three
		/// version bytes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static ProjectSettings loadBinaryProjectFile(Stream projectStream)
		{
			Stream projectFile = projectStream;
			byte[] headerBytes = new byte[3];
			projectFile.Read(headerBytes, 0, 3);
			int version1 = projectFile.ReadByte();
			int version2 = projectFile.ReadByte();
			int version3 = projectFile.ReadByte();
			// Combines the bytes as hundreds, tens and units: 6,0,2 gives 602 and is accepted,
			// 2,1,0 gives 210 and is accepted, and 3,9,9 gives 399 and is rejected.
			int projectVersion = version1 * 100 + version2 * 10 + version3;
			if (projectVersion != 210 && projectVersion < 400)
				throw new System.Exception(ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement( "MA_System", "SA_VersionWrong"));

			// Decrypts the remainder of the stream. Empty output and a null deserialization result
			// each throw a distinct localized error, so the caller can tell "no data" from "not a
			// project".
			var serializedProject = ObmenoEncryption.DecryptDataToString(projectFile);
			if (string.IsNullOrEmpty(serializedProject))
                throw new System.Exception(ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement("MA_System", "SA_NoDataInFile"));

			var project = ObmenoSerializationHelper.DeserializeXML(serializedProject, typeof(ProjectSettings), false);
			if (project == null)
                throw new System.Exception(ServiceLocator.GetService<Engine.Utility.Language.IObmenoLanguageProvider>().GetStatement("MA_System", "SA_ProjInvalid"));

			return (ProjectSettings)project;
		}
	}

	/// <summary>
	/// ProgramID, File and Managed describe one plug-in entry; Create builds an encoder from a
	/// ProgramID.
	/// </summary>
	public struct Plugins
	{
		public string ProgramID;

		public string File;

		public bool Managed;

		/// <summary>
		/// Keys of the parameters an encoder plug-in reports for a live source: group and names.
		/// </summary>
		public class EncoderParameters
		{
			public const string PARAMETER_KEY_ENCODER = "ENCODER";
			public const string ENC_KEY_DEVICEID = "DEVICEID";
			public const string ENC_KEY_VIDEOIN = "VIDEOIN";
		}

		/// <summary>
		/// Creates an encoder from the CLSID its plug-in is registered under. Returns null if the id
		/// is not registered, the object cannot be created, or it does not implement IMIEncoder.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IMIEncoder Create(string _programID)
		{
			try
			{
				// A null type means the id is not registered, and it is returned as null without
				// attempting creation.
				var pluginType = MIEncoderStandIn.GetTypeFromCLSID(_programID);
				if (pluginType == null)
				{
					return null;
				}

				// Activator.CreateInstance calls the parameterless constructor. A type that does
				// not implement IMIEncoder fails the cast with InvalidCastException, which the
				// empty catch turns into a null result.
				var pluginInstance = (IMIEncoder)Activator.CreateInstance(pluginType);
				return pluginInstance;
			}
			catch (Exception)
			{
			}

			return null;
		}
	}
}
