/*
 * Mirrors the Win32 drive type codes that GetDriveType returns, numbered zero to six.
 */
namespace Engine.Unmanaged.Storage
{
    public enum DRIVE_TYPES : uint
    {
        DRIVE_UNKNOWN = 0,
        DRIVE_NO_ROOT_DIR = 1,
        DRIVE_REMOVABLE = 2,
        DRIVE_FIXED = 3,
        DRIVE_REMOTE = 4,
        DRIVE_CDROM = 5,
        DRIVE_RAMDISK = 6,
    }
}
