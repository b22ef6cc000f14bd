namespace Engine.Extensibility.Switchers
{
    /// <summary>
    /// Specifies how the matrix points are chosen.
    /// </summary>
    public enum MatrixRangeOption : int
    {
        /// <summary>
        /// Explicit values keep each member's number fixed if members are reordered.
        /// </summary>
        FixedNumber = 0,
        SelectedPoints = 1,
        Range = 2,
    }

    /// <summary>
    /// Specifies the kind of switcher command.
    /// </summary>
    public enum SwitcherCommandType : int
    {
        ConnectInput = 0,
        MultiConnectInput = 1,
        DisconnectInput = 2,
        MultiDisconnectInput = 3,
        TestConnection = 4,
        Other = 5,
        GetInputName = 6,
        GetAllInputNames = 7,
        GetOutputName = 8,
        GetAllOutputNames = 9,
        GetCrossPointStatus = 10,
        ACK = 11,
        NAK = 12,
    }

    internal static class SwitcherParameterName
    {
        /// <summary>
        /// Parameter name key under which a command number is stored.
        /// </summary>
        public const string CommandNo = "CmdNo";
    }
}
