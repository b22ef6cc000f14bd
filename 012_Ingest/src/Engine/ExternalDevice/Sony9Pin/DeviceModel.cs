/*
 * Gives device models numeric identifiers. Members are not listed in numeric order. OTHER is
 * 0xFFF, yet DVW2000 (0xB014) and DVWM2000 (0xB004) are larger, so OTHER is not the highest value.
 */
namespace Engine.ExternalDevice.Sony9Pin
{
    public enum DeviceModel
    {
        /// <summary>
        /// NODEVICE is 0, so default(DeviceModel) and any unassigned field read as NODEVICE.
        /// </summary>
        NODEVICE  = 0x000,
        BVU800    = 0x100,
        BVU820    = 0x120,
        BVH2000   = 0x011,
        BVH2180   = 0x019,
        BVH2500   = 0x020,
        BVH2500PM = 0x024,
        BVH2700   = 0x030,
        BVH2800   = 0x040,
        BVH2830   = 0x043,
        BVW10     = 0x200,
        BVW11     = 0x202,
        BVW15     = 0x203,
        BVW35     = 0x210,
        BVW40     = 0x201,
        BVW50     = 0x230,
        BVW60     = 0x220,
        BVW65     = 0x221,
        BVW95     = 0x222,
        BVW96     = 0x223,
        BVW70     = 0x224,
        BVW75     = 0x225,
        BVWD265   = 0x245,
        BVWD75    = 0x246,
        BVW9000   = 0x247,
        PVW2600   = 0x240,
        PVW2800   = 0x241,
        BVW35PM   = 0x218,
        BVW65PM   = 0x229,
        BVW95PM   = 0x22A,
        BVW75PM   = 0x22D,
        BVW85P    = 0x226,
        BVW70S    = 0x22C,
        /// <summary>
        /// BVW75S has the same value as BVW75PM, so converting 0x22D back to DeviceModel yields
        /// only one of the two names.
        /// </summary>
        BVW75S    = 0x22D,
        WBR700    = 0x22F,
        DVR1000   = 0x300,
        DVR2000   = 0x310,
        DVR2100   = 0x311,
        DVR10     = 0x400,
        DVR18     = 0x403,
        DVRC10    = 0x402,
        DVR20     = 0x420,
        DVR28     = 0x422,
        AJD350    = 0x0F19,
        UVW1800P  = 0x0B00,
        DVW2000 = 0xB014,
        DVWM2000 = 0xB004,
        OTHER     = 0xFFF
    }
}
