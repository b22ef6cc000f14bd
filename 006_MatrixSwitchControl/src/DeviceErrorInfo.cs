/*
 * Pairs a DeviceErrorType with an integer error code; the parameterless constructor leaves Error
 * at its enum default and ErrorCode at 0.
 */
using Engine.Extensibility.Switchers;
using Ingest.Services;
using Engine.Utility.Language;

namespace MatrixSwitchControl
{
    internal class DeviceErrorInfo
    {
        public const string DataName = "DeviceErrorInfo";

        public DeviceErrorType Error;
        public int ErrorCode;

        public DeviceErrorInfo()
        {
        }

        public DeviceErrorInfo(DeviceErrorType err, int errCode)
        {
            Error = err;
            ErrorCode = errCode;
        }
    }
}
