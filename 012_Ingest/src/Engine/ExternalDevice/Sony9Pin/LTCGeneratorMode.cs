/*
 * Time code generator modes, numbered 0 (FreeRun) through 5 (ReGenExtVITC).
 */
namespace Engine.ExternalDevice.Sony9Pin
{
    public enum LTCGeneratorMode
    {
        FreeRun,
        RecRun,
        ReGenTapeLTC,
        ReGenTapeVITC,
        ReGenExtLTC,
        ReGenExtVITC
    }
}
