// Stand-in for the HASP dongle licence (a licence check on a device that is not here). It reports
// no licence, always: no encoders, no profiles, no format, no option. Nothing passes it.
using System;
using IngestCoreLib;

namespace LicenseSourceType
{
    public enum LicenseSourceKind
    {
        None,
        Local,
        Network,
        Server
    }
}

namespace HaspLicensing
{
    using LicenseSourceType;

    public static class LicenseGuard
    {
        public static int MaxEncoders => 0;

        public static int MaxProfiles => 0;

        public static int ProfileLicense => 0;

        public static LicenseSourceKind SourceLicenseType => LicenseSourceKind.None;

        public static bool HasJ2KLicense => false;

        public static bool HasPPPLicense => false;

        public static DateTime licenseDate => DateTime.MinValue;

        public static string licensee => string.Empty;

        internal static System.Collections.Generic.List<NamedValues.NamedValue> GetEncoderProfiles()
        {
            return new System.Collections.Generic.List<NamedValues.NamedValue>();
        }

        public static bool IsFormatLicensed(_MIFormat format)
        {
            return false;
        }
    }
}
