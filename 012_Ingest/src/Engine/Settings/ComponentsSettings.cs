using System.Xml.Serialization;
using Newtonsoft.Json;
using IngestCoreLib;

namespace Engine.Settings
{
    /// <summary>
    /// H264 compression settings
    /// </summary>
    public class MI2H264Settings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MI2H264Settings()
        {
        }
    }

    /// <summary>
    /// DVCPRO100 compression settings
    /// </summary>
    public class MI2DV100Settings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MI2DV100Settings()
        {
        }
    }

    /// <summary>
    /// X264 AVC Settings
    /// </summary>
    public class MI2X264Settings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MI2X264Settings()
        {
        }
    }

    /// <summary>
    /// Matrox H264 compression settings
    /// </summary>
    public class MI2Matrox264Settings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MI2Matrox264Settings()
        {
        }
    }

    /// <summary>
    /// Holds no fields of its own; its options come from the inherited property groups.
    /// </summary>
    public class MI2AS10Settings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MI2AS10Settings()
        {
        }
    }

    /// <summary>
    /// No own fields; its options are kept in the inherited property-group list.
    /// </summary>
    public class MI2MatroxPanasonicUltraSettings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MI2MatroxPanasonicUltraSettings()
        {
        }
    }

    public class MIAVOutSettings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MIAVOutSettings()
        {
        }
    }

    public class MIIntelAVCSettings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MIIntelAVCSettings()
        {
        }
    }

    public class MICudaAVCSettings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MICudaAVCSettings()
        {
        }
    }

    public class MICCudaNVENCAVCSettings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MICCudaNVENCAVCSettings()
        {
        }
    }

    public class MIVC3Settings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MIVC3Settings()
        {
        }
    }

    public class DNxHDSettings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DNxHDSettings()
        {
        }
    }

    public class WebMSettings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WebMSettings()
        {
        }
    }

    public class MIJ2KSettings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MIJ2KSettings()
        {
        }
    }

    public class MI2QTSettings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MI2QTSettings()
        {
        }
    }

    /// <summary>
    /// Holds no fields of its own; any component's property groups can be stored here.
    /// </summary>
    public class GenericFormatSettings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GenericFormatSettings()
        {
        }
    }

    public class FFV1Settings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public FFV1Settings()
        {
        }
    }

    /// <summary>
    /// Holds no fields of its own; it stores a stream component's property groups.
    /// </summary>
    public class GenericStreamSettings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GenericStreamSettings()
        {
        }
    }

    public class MFormatCodecSettings : MIConfigurableSettings
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MFormatCodecSettings()
        {
        }
    }

    /// <summary>
    /// Generic Component settings structure
    /// </summary>
    [XmlInclude(typeof(MI2CompPropertyGroupInfo))]
    [XmlInclude(typeof(MI2CompPropertyInfo))]
    public class MI2CompProperty
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MI2CompProperty()
        {
        }
    }
}
