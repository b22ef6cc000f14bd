/*
 * Holds one encoder preset that is read from and written to XML with XmlSerializer. The
 * codec-specific settings live in a single untyped object. Each typed property exposes that object
 * only when it has that type, so serialization writes just the matching element and
 * deserialization stores whichever element it meets. Alongside that object the preset carries
 * descriptive attributes, a list of source settings and audio mixer settings, all of which CopyTo
 * copies deeply. Static helpers derive audio channel counts, resize a mixer's channel list, and
 * convert timecodes to and from fixed-position strings, while Load and Save catch file and
 * serialization errors, report them and return null or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;
using System.Xml.Serialization;
using System.IO;


using Engine.Utility;

using Elnenor.Utility;

namespace Engine.Settings
{
    /// <summary>
    /// The serialized root element is named MI2Preset rather than after the class, so files written
    /// by Save and read by Load use that element name.
    /// </summary>
    [XmlRoot("MI2Preset")]
	public class MI2EncoderCompressionSettings
	{
        /// <summary>
        /// Holds one codec-specific settings object of any type, or null; it reaches XML only
        /// through the typed properties below, since FormatSettings itself is excluded.
        /// </summary>
        object m_FormatSettings;

        /// <summary>
        /// Save replaces this with a new braced GUID string unless it is called with regenerateGuid
        /// set to false.
        /// </summary>
        [XmlAttribute]
        public string GUID;
        [XmlAttribute]
        public string Filename;
        [XmlAttribute]
        public string CategoryName;
        [XmlAttribute]
        public string Name;        
        [XmlAttribute]
        public string Description;        
        /// <summary>
        /// Integer format code; Save takes its indented XmlDocument path when this equals 41, and
        /// IsOutputFormat tests codes against 13.
        /// </summary>
        [XmlAttribute]
        public int Format; 
        [XmlAttribute]
        public bool IsCustom;

        /// <summary>
        /// Backing store for UsedSources; may be null, and CopyTo carries null across as null.
        /// </summary>
        List<MI2EncoderSourceSettings> m_UsedSources;

        /// <summary>
        /// Backing store for AudioMixerSettings; may be null.
        /// </summary>
        MI2AudioMixerSettings gp;

        /// <summary>
        /// Excluded from XML because the serializer cannot know the runtime type; the typed
        /// properties below carry the value instead. Assigning null here clears the stored
        /// settings, which none of the typed setters can do.
        /// </summary>
        [XmlIgnore]
        public System.Object FormatSettings
        {
            get { return m_FormatSettings; }
            set { m_FormatSettings = value; }
        }

        /// <summary>
        /// Every typed property follows this pattern: the getter returns the stored object only
        /// when it is of that type or derives from it, and null otherwise. The setter replaces the
        /// stored object whatever its previous type, so setting DV drops earlier X264 settings, and
        /// assigning null leaves the current object in place.
        /// </summary>
        public MI2DVSettings DV
        {
            get 
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MI2DVSettings; 
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MI2DV100Settings DV100
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MI2DV100Settings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MI2X264Settings X264
        {
            get 
            { 
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MI2X264Settings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MI2Matrox264Settings Matrox264
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MI2Matrox264Settings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MI2AS10Settings AS10
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MI2AS10Settings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }
        public MFormatCodecSettings MFormat
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MFormatCodecSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MI2MatroxPanasonicUltraSettings MatroxPanasonicUltra
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MI2MatroxPanasonicUltraSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MI2MPEGSettings MPEG
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MI2MPEGSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MI2WMSettings WM
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MI2WMSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MI2H264Settings H264
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MI2H264Settings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MI2XDCAMSettings XDCAM
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MI2XDCAMSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MI2MP3Settings MP3
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MI2MP3Settings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MI2PCMSettings PCM
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MI2PCMSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MI2AACSettings AAC
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MI2AACSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MI2QTSettings QT
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MI2QTSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MI2UncompressedSettings Uncompressed
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MI2UncompressedSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MI2StreamCopySettings StreamCopy
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MI2StreamCopySettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MIAVOutSettings AVOutSettings
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MIAVOutSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MIIntelAVCSettings IntelAVC
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MIIntelAVCSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MICudaAVCSettings CudaAVC
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MICudaAVCSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MICCudaNVENCAVCSettings CudaNVENCAVC
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MICCudaNVENCAVCSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MIVC3Settings VC3
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MIVC3Settings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }
        
        public DNxHDSettings DNxHD
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as DNxHDSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public WebMSettings WebM
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as WebMSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public MIJ2KSettings J2K
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as MIJ2KSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public GenericFormatSettings Generic
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as GenericFormatSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public FFV1Settings FFV1
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as FFV1Settings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        public GenericStreamSettings STREAM
        {
            get
            {
                if (m_FormatSettings == null)
                    return null;
                return m_FormatSettings as GenericStreamSettings;
            }
            set
            {
                if (value != null)
                {
                    m_FormatSettings = value;
                }
            }
        }

        /// <summary>
        /// Serialized as a list of source settings; the list itself may be null.
        /// </summary>
        public List<MI2EncoderSourceSettings> UsedSources
        {
            get { return m_UsedSources; }
            set { m_UsedSources = value; }
        }

        /// <summary>
        /// Serialized like the other public properties; a null value means the preset has no mixer
        /// configuration.
        /// </summary>
        public MI2AudioMixerSettings AudioMixerSettings
        {
            get { return gp; }
            set { gp = value; }
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; every field starts as null,
        /// false or zero.
        /// </summary>
        public MI2EncoderCompressionSettings() { }

        /// <summary>
        /// Checks the stored settings in a fixed order and returns a nonzero count only for WM
        /// settings, where the static overload chooses one or two channels. MPEG, AAC, PCM, XDCAM,
        /// H264 and every other type give 0.
        /// </summary>
        public System.Int32 GetAudioChannelCount()
        {
            if (MPEG != null)
            {
                return 0;
            }
            else if (AAC != null)
            {
                return 0;
            }
            else if (PCM != null)
            {
                return 0;
            }
            else if (XDCAM != null)
            {
                return 0;
            }
            else if (H264 != null)
            {
                return 0;
            }
            else if (WM != null)
            {
                return GetAudioChannelCount(WM);
            }
            return 0;
        }
       

        /// <summary>
        /// Accepts any settings object but recognizes only two types. MI2PCMAudioSettings returns
        /// its own ChannelCount, and MI2WMSettings returns 1 or 2 based on its first stream
        /// configuration; null and all other types give 0.
        /// </summary>
        public static int GetAudioChannelCount(Object audioSettings)
        {
            if (audioSettings == null)
            {
                return 0;
            }
            else if (audioSettings is MI2PCMAudioSettings)
            {
                MI2PCMAudioSettings sett = (MI2PCMAudioSettings)audioSettings;
                return sett.ChannelCount;
            }
            else if (audioSettings is MI2WMSettings)
            {
                MI2WMSettings sett = (MI2WMSettings)audioSettings;

                // Only the first stream configuration is inspected; a null or empty list falls
                // through to the default of 2.
                if (sett.StreamConfig != null && sett.StreamConfig.Count > 0)
                {
                    MI2WMStreamConfig streamConfig = (MI2WMStreamConfig)sett.StreamConfig[0];
                    // Contains is case-sensitive, so a name containing "Mono" gives 1 and anything
                    // else, including "mono", gives 2; a null AudioFormatName throws here.
                    if (streamConfig.AudioFormatName.Contains("Mono")) return 1;
                }
                return 2;
            }
            return 0;
        }

        /// <summary>
        /// With no codec audio settings the mixer is reset to zero source and zero target channels
        /// and its channel list is emptied; the list object itself is kept rather than set to null.
        /// </summary>
        public static void CheckAndUpdateAudioMixerSettings(object audioSettings, MI2AudioMixerSettings mixerSettings)
        {
            if (audioSettings == null)
            {
                mixerSettings.SourceChannelCount = 0;
                mixerSettings.TargetChannelCount = 0;
                if (mixerSettings.Channels != null)
                    mixerSettings.Channels.Clear();
            }
            else
            {
                int codecChannels = GetAudioChannelCount(audioSettings);

            }
        }

        /// <summary>
        /// Resizes the mixer to targetCount output channels, where -1 means match
        /// SourceChannelCount. Example: with 2 source channels and a target of 4, channels numbered
        /// 1 to 4 are kept or created. Channels 1 and 2 are each routed from the source channel
        /// with the same number, and 3 and 4 start with no source. Shrinking removes channels from
        /// the end.
        /// </summary>
        public static void CheckAndUpdateAudioMixerSettings(int targetCount, MI2AudioMixerSettings mixerSettings)
        {
            if (targetCount == -1)
                targetCount = mixerSettings.SourceChannelCount;

            // Returns early when TargetChannelCount already matches, even if the Channels list is
            // null or has a different length, so the count and the list must be kept in step by
            // whoever changes them.
            if (mixerSettings.TargetChannelCount == targetCount)
                return;
            
            mixerSettings.TargetChannelCount = targetCount;

            if (mixerSettings.Channels == null)
            {
                // The argument is only a capacity; the list starts empty and the loop below fills
                // it.
                mixerSettings.Channels = new List<MI2AudioMixerChannel>(targetCount);
            }

            while (mixerSettings.Channels.Count > targetCount)
                mixerSettings.Channels.RemoveAt(mixerSettings.Channels.Count - 1);

            while (mixerSettings.Channels.Count < targetCount)
            {
                // Channel numbers are 1-based and taken as the current count plus one, so they
                // stay consecutive after the trim above.
                MI2AudioMixerChannel newChannel = new MI2AudioMixerChannel(mixerSettings.Channels.Count + 1, 0);
                // The one-to-one default routing applies only where a source channel with the same
                // number exists.
                if (newChannel.TargetChannel <= mixerSettings.SourceChannelCount)
                    newChannel.AddSourceChannel(newChannel.TargetChannel);
                mixerSettings.Channels.Add(newChannel);
            }
        }
        
        /// <summary>
        /// Formats each field as at least two digits joined by colons, so 1 h 2 min 3 s 4 frames
        /// gives "01:02:03:04". A value above 99 yields more digits and shifts the fixed positions
        /// that GetTCFromString reads.
        /// </summary>
        public static string GetTCString(Engine.Utility.TimeCode tc)
        {
            return tc.Hour.ToString("00") + ":" + tc.Minute.ToString("00") + ":" + tc.Second.ToString("00") + ":" + tc.Frame.ToString("00");
        }

        /// <summary>
        /// Reads two-digit fields at positions 0, 3, 6 and 9, so it expects at least 11 characters
        /// laid out like GetTCString output; the separator characters are not checked. Null or
        /// empty input gives TimeCode.Empty, while a shorter string or a non-digit field makes
        /// Substring or Int32.Parse throw.
        /// </summary>
        public static Engine.Utility.TimeCode GetTCFromString(string tcString)
        {
            if (string.IsNullOrEmpty(tcString))
                return Engine.Utility.TimeCode.Empty;

            int hour = Int32.Parse(tcString.Substring(0, 2));
            int min = Int32.Parse(tcString.Substring(3, 2));
            int sec = Int32.Parse(tcString.Substring(6, 2));
            int frame = Int32.Parse(tcString.Substring(9, 2));

            return new Engine.Utility.TimeCode(hour, min, sec, frame);
        }
      
        /// <summary>
        /// Returns the five characters starting at index 14 of a string at least 19 characters
        /// long, and an empty string otherwise; the text is neither parsed nor trimmed.
        /// </summary>
        public static string GetFrameRateNumFromString(string tcString)
        {
            if (string.IsNullOrEmpty(tcString) == true)
                return "";

            if (tcString.Length < 19)
                return "";

            int start = 14;
            return tcString.Substring(start, 5);
        }

        /// <summary>
        /// Uses the same scheme as the numerator: four characters from index 20, which needs at
        /// least 24 characters, otherwise an empty string.
        /// </summary>
        public static string GetFrameRateDenFromString(string tcString)
        {
            if (string.IsNullOrEmpty(tcString) == true)
                return "";

            if (tcString.Length < 24)
                return "";

            int start = 20;           
            return tcString.Substring(start, 4);
        }

        /// <summary>
        /// Drop frame is signalled only by a semicolon at index 12; a string of 12 characters or
        /// fewer counts as non-drop-frame.
        /// </summary>
        public static bool GetDropFrameFromString(string tcString)
        {
            if (string.IsNullOrEmpty(tcString))
                return false;

            int start = 12;
            if (tcString.Length <= start)
                return false;

            return tcString.Substring(start, 1) == ";";
        }

        /// <summary>
        /// Returns true for any QT settings. It also returns true for configurable settings whose
        /// GetValue lookup for "UpdateFileProperties", with "RegOp" as the second argument, yields
        /// the string "MOV"; every other case returns false.
        /// </summary>
        public bool IsNeedUpdateFileTC()
        {
            if (QT != null)
                return true;

            MIConfigurableSettings settings = FormatSettings as MIConfigurableSettings;
            if (settings == null)
                return false;

            System.Object regOp = settings.GetValue("UpdateFileProperties", "RegOp");
            // The cast assumes GetValue returns a string; any other non-null value throws
            // InvalidCastException here.
            if (regOp != null && (string)regOp == "MOV")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only for format code 13; every other code returns false.
        /// </summary>
        public static bool IsOutputFormat(int format)
        {
            if (format == 13)
                return true;
            else
                return false;
        }



        /// <summary>
        /// A category name beginning with "P2_" is enough. Otherwise, configurable settings whose
        /// "SmallScreen" lookup returns "Proxy/L-Cam" also count. CategoryName must not be null,
        /// since StartsWith is called on it directly.
        /// </summary>
        public bool IsP2()
        {
            if (CategoryName.StartsWith("P2_"))
                return true;

            MIConfigurableSettings settings = m_FormatSettings as MIConfigurableSettings;
            if (settings != null)
            {
                // The direct String cast throws if GetValue returns a non-null value of another
                // type.
                String target = (String)settings.GetValue("SmallScreen", "None");
                if (target == "Proxy/L-Cam")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Copies this preset into an existing destination, replacing its attributes, format
        /// settings, source list and mixer settings; the source preset is not modified.
        /// </summary>
        public void CopyTo(MI2EncoderCompressionSettings _dest)
        {
            _dest.GUID = GUID;
            _dest.Filename = Filename;
            _dest.CategoryName = CategoryName;
            _dest.Name = Name;
            _dest.Description = Description;
            _dest.Format = Format;
            _dest.IsCustom = IsCustom;

            // Format settings are copied by creating a new instance of the same runtime type,
            // which needs a public parameterless constructor. If the type implements ICopyable,
            // its contents are then copied into that instance; otherwise the destination gets
            // default values only. When this preset has no format settings, the destination keeps
            // what it already held.
            ICopyable iFormatSettings = m_FormatSettings as ICopyable;
            if (m_FormatSettings != null)
            {                
                _dest.m_FormatSettings = Activator.CreateInstance(m_FormatSettings.GetType());
            }
            if (iFormatSettings != null)
            {               
                iFormatSettings.CopyTo((ICopyable)_dest.m_FormatSettings);
            }

            if (UsedSources != null)
            {
                // Each source entry is cloned, so the two presets never share list items; a null
                // list stays null on the destination.
                _dest.UsedSources = new List<MI2EncoderSourceSettings>(UsedSources.Count);
                for (int i = 0; i < UsedSources.Count; i++)
                {
                    _dest.UsedSources.Add(UsedSources[i].Clone());
                }
            }
            else
            {
                _dest.UsedSources = null;
            }

            if (AudioMixerSettings != null)
            {
                // A fresh mixer object is filled through its own CopyTo, so the two presets do not
                // share one reference.
                _dest.AudioMixerSettings = new MI2AudioMixerSettings();
                AudioMixerSettings.CopyTo(_dest.AudioMixerSettings);
            }
            else
            {
                _dest.AudioMixerSettings = null;
            }
        }

        /// <summary>
        /// Deserializes a preset from an XML file, and a null name returns null at once. A failure
        /// while opening or parsing is reported through the report repository with the file name
        /// and message, and null is returned.
        /// </summary>
        public static MI2EncoderCompressionSettings Load(string _filename)
        {
            if (_filename == null)
                return null;

            FileStream loadFs = null;
            try
            {
                XmlSerializer xmlSer = new XmlSerializer(typeof(MI2EncoderCompressionSettings));
                loadFs = new FileStream(_filename, FileMode.Open, FileAccess.Read);

                MI2EncoderCompressionSettings loadped = (MI2EncoderCompressionSettings)xmlSer.Deserialize(loadFs);
                // The stream is disposed and its reference cleared before returning, so the catch
                // block never disposes it a second time.
                loadFs.Dispose();
                loadFs = null;
                return loadped;
            }
            catch (Exception e)
            {
                Ingest.Services.ServiceLocator.GetService<MI2Database.IReportRepository>().Error("MI2EncoderCompressionSettings", "Error loading encoder settings: " + _filename + "\nError Message: " + e.Message);
                if (loadFs != null)
                    loadFs.Dispose();
            }
            return null;
        }

        /// <summary>
        /// Writes the preset as XML and returns true on success. By default it first gives the
        /// passed object a new braced GUID, which changes the caller's instance even if the write
        /// later fails.
        /// </summary>
        public static bool Save(MI2EncoderCompressionSettings _settings, string _filename, bool regenerateGuid = true)
        {
            if (regenerateGuid)
                _settings.GUID = "{" + Guid.NewGuid().ToString() + "}";

            bool retVal = false;
            TextWriter writer = null;
            XmlWriter xmlWriter = null;
            MemoryStream mDocStream = null;
            try
            {
                XmlSerializer ser = new XmlSerializer(typeof(MI2EncoderCompressionSettings));
                // For format 41 the XML is serialized into memory, loaded into an XmlDocument and
                // written back out with indentation; other formats are serialized straight to a
                // StreamWriter.
                if (_settings.Format == 41)
                {
                    // 45 * 1024 bytes is only the starting capacity; the memory stream grows if
                    // the document is larger.
                    mDocStream = new MemoryStream(45 * 1024);
                    ser.Serialize(mDocStream, _settings);

                    //Load xml in XmlDocument
                    mDocStream.Position = 0;
                    XmlDocument doc = new XmlDocument();
                    doc.Load(mDocStream);

                    XmlWriterSettings settings = new XmlWriterSettings() { Indent = true };

                    xmlWriter = XmlWriter.Create(_filename, settings);

                    //Save file
                    doc.WriteTo(xmlWriter);

                    // Closing flushes the indented output to the file, and clearing the reference
                    // tells the catch block there is nothing left to close.
                    xmlWriter.Close();
                    xmlWriter = null;
                }
                else
                {
                    writer = new StreamWriter(_filename);

                    ser.Serialize(writer, _settings);
                    writer.Close();
                    writer = null;
                }

                retVal = true;
            }
            catch (Exception e)
            {
                // The repository is checked for null so that a missing service does not raise a
                // second exception from inside the catch block.
                var reportRepo = Ingest.Services.ServiceLocator.GetService<MI2Database.IReportRepository>();
                if (reportRepo != null)
                    reportRepo.Error("MI2EncoderCompressionSettings", "Error saving encoder settings: " + e.Message);

                // The two writers are closed in separate guarded blocks, so an error from one
                // neither stops the other nor escapes Save.
                try
                {
                    if (writer != null)
                        writer.Dispose();
                }
                catch { }

                try
                {
                    if (xmlWriter != null)
                        xmlWriter.Close();
                }
                catch { }
            }
            finally
            {
                // The memory stream is disposed on both success and failure.
                if (mDocStream != null)
                    mDocStream.Dispose();
            }

            // After any failure the target file is deleted if present, so no partly written file
            // is left. This also removes a file that existed at that path before the call, and
            // errors from the deletion are ignored.
            if (!retVal)
            {
                try
                {
                    if (File.Exists(_filename))
                        File.Delete(_filename);
                }
                catch { }
            }

            return retVal;
        }

        /// <summary>
        /// Each read serializes the current state to a new, uniquely named .m2p file in the temp
        /// folder, keeping the existing GUID. It returns that file's FileInfo, or null if Save
        /// fails; nothing here deletes these files.
        /// </summary>
        [XmlIgnore]
        public FileInfo FileInfo
        {
            get
            {
                string tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".m2p");
                if (Save(this, tempPath, false))
                {
                    return new FileInfo(tempPath);
                }
                return null;
            }
        }

        /// <summary>
        /// The display text is the preset Name, which is null for a preset that never set it.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

    }
}
