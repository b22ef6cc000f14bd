/*
 * Two video standard families: NTSC_PAL_M is 0, PAL_SECAM is 1.
 */
namespace Engine.ExternalDevice.Sony9Pin
{
    public enum DeviceType
    {
        NTSC_PAL_M = 0,
        PAL_SECAM
    }
}
