/*
 * Declares encoder states as an interop enum identified by its TypeIdentifier scope and name.
 * Values start at 1 and mostly pair an in-progress state with its settled state, ending with
 * ES_Error at 14.
 */
using Engine;
using Engine.Extensibility;
using Engine.Extensibility.API;
using System.Runtime.InteropServices;

namespace IngestCoreLib
{
    #region IngestCore services enums

    [TypeIdentifier("23df64ea-2def-4434-91bf-40d0b240b630", "IngestCoreLib._MIEncoderState")]
    public enum _MIEncoderState
    {
        ES_None = 1,
        ES_Running = 2,
        ES_Runned = 3,
        ES_Stopping = 4,
        ES_Stopped = 5,
        ES_Pausing = 6,
        ES_Paused = 7,
        ES_Preparing = 8,
        ES_Prepared = 9,
        ES_Splitting = 10,
        ES_Splitted = 11,
        ES_Resetting = 12,
        ES_Reset = 13,
        ES_Error = 14
    }
    #endregion
}
