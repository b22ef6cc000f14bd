/*
 * Error codes numbered 0 to 4; ERROR_NOERROR, the default, is 0.
 */
namespace Engine.ExternalDevice.Sony9Pin
{
    public enum ErrorCodes
    {
        ERROR_NOERROR,
        ERROR_UNDEFINED,
        ERROR_COMMUNICATION_PORTISNOTOPEN,
        ERROR_COMMUNICATION_DATACANNOTSEND,
        ERROR_COMMUNICATION_DATACANNOTRETRIEVE
    }
}
