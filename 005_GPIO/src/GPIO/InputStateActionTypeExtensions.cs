/*
 * Sorts input actions into those that act on one named encoder and those that act on every
 * encoder. The controller uses this split to decide whether it must look up an encoder before
 * dispatching the action.
 */
namespace GPIO
{
    public static class InputStateActionTypeExtensions
    {
        public static bool IsSingleEncoderOperation(this InputStateActionType act)
        {
            switch (act)
            {
                case InputStateActionType.Start:
                case InputStateActionType.Pause:
                case InputStateActionType.Stop:
                case InputStateActionType.Split:
                case InputStateActionType.AddMarker:
                    return true;
            }
            // Values not listed above, such as None, return false, so an action can belong to
            // neither group.
            return false;
        }

        public static bool IsMultiEncoderOperation(this InputStateActionType act)
        {
            switch (act)
            {
                case InputStateActionType.StartAll:
                case InputStateActionType.PauseAll:
                case InputStateActionType.StopAll:
                case InputStateActionType.SplitAll:
                    return true;
            }
            return false;
        }
    }
}
