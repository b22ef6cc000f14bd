namespace Engine.Extensibility
{
    /// <summary>
    /// 定義工具型外掛元件所應支援的介面
    /// </summary>
    public interface IToolPlugin
    {
        /// <summary>
        /// Show the tools which derived IToolPlugin.
        /// </summary>
        void Show();
    }
}
