/*
 * Internal is 0, External is 1, and DepOnDevice stands apart at 255.
 */
namespace Engine.ExternalDevice.Sony9Pin
{
    public enum LTCRecordMode
    {
        Internal = 0,
        External,
        DepOnDevice = 255
    }
}
