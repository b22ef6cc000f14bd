// The program's pictures and strings (SyvoRix.Properties.Resources.resources, embedded from Resources.resx
// beside this file). Moved here from Plugin/SyvoRix-out.cs so it builds apart from the plug-in module.
namespace SyvoRix.Properties {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Configuration;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal class Resources {
        private static ResourceManager resourceManager;
        private static CultureInfo resourceCulture;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal Resources() {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                if (resourceManager == null) {
                    ResourceManager manager = new ResourceManager("SyvoRix.Properties.Resources", typeof(Resources).Assembly);
                    resourceManager = manager;
                }
                return resourceManager;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return resourceCulture;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                resourceCulture = value;
            }
        }

        internal static Bitmap add {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x42D0), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap add_boxed {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x42DA), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap add_encoder {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x42F0), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap apply2 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x430A), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap audio_on {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x431A), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap audio_only_encoder {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x432E), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap batchcapture {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x4356), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap clear {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x4372), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap dialog_apply {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x4380), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap dialog_cancel {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x439C), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap down_arrow {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x43BA), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap edit {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x43D2), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap edit_add {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x43DE), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap edit_remove {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x43F2), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap history {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x440C), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap ingestabout {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x441E), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap locked {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x4438), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap openfolder {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x4448), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap pause {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x3BBC), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap paused {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x4460), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap ping {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x4470), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap quickcapture {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x447C), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap record {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x4498), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap recording {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x44A8), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap refresh {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x44BE), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap remove {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x44D0), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap remove_encoder {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x44E0), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap reset {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x4500), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap save {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x3928), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap save_frame {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x450E), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap scheduler {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x4526), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap scheduler_active {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x453C), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap scheduler_passive {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x4560), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap settings {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x3C16), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap sort {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x4586), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap split {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x3BCA), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap stop {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x3BB0), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap stopped {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x4592), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap unlocked {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x45A4), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap up_arrow {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x45B8), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap watcher_start {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x45CC), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap watcher_start_all {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x45EA), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap watcher_stop {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x4610), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static Bitmap watcher_stop_all {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                object obj = ResourceManager.GetObject(Resources2.CryptoHelper.DecryptPayloadText(0x462C), resourceCulture);
                return (Bitmap) obj;
            }
        }

        internal static string StrAddField {
            get {
                return ResourceManager.GetString("StrAddField", resourceCulture);
            }
        }

        internal static string StrAddFields {
            get {
                return ResourceManager.GetString("StrAddFields", resourceCulture);
            }
        }

        internal static string StrAddCustomField {
            get {
                return ResourceManager.GetString("StrAddCustomField", resourceCulture);
            }
        }

        internal static string StrFilterForProject {
            get {
                return ResourceManager.GetString("StrFilterForProject", resourceCulture);
            }
        }

        internal static string DomainAddresseValidationRegex {
            get {
                return ResourceManager.GetString("DomainAddresseValidationRegex", resourceCulture);
            }
        }
    }

    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase {
        private static Settings defaultInstance;

        public static Settings Default {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return defaultInstance;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Settings() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static Settings() {
            defaultInstance = (Settings) SettingsBase.Synchronized(new Settings());
        }
    }
}
