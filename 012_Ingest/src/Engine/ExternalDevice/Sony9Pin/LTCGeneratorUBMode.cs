/*
 * Preset is 0; numbering then jumps to 2, leaving 1 unnamed.
 */
namespace Engine.ExternalDevice.Sony9Pin
{
    public enum LTCGeneratorUBMode
    {
        Preset,
        CopyFromTapeLTC = 2,
        CopyFromTapeVITC,
        CopyFromExtLTC,
        CopyFromExtVITC
    }
}
