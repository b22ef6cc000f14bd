namespace Engine.Utility
{
    /// <summary>
    /// Defines a handler of hotkeys.
    /// </summary>
    public interface IHotkeyManager
    {
        /// <summary>
        /// Processes the specified key code.
        /// </summary>
        bool ProcessKey(int keyCode);
    }
}
