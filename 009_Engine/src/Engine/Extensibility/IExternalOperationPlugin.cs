namespace Engine.Extensibility
{
    /// <summary>
    /// 定義外部程式類型外掛元件所應支援的介面
    /// </summary>
    public interface IExternalOperationPlugin : IOperationPlugin
    {
        /// <summary>
        /// Returns a new operation description that Edit can then modify.
        /// </summary>
        MI2PluginOperation CreateNew();

        /// <summary>
        /// 編輯操作描述
        /// </summary>
        /// <param name="val">操作描述</param>
        bool Edit(MI2PluginOperation val);
    }
}
