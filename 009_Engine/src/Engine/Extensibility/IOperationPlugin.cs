namespace Engine.Extensibility
{
    /// <summary>
    /// IOperationPlugin的委派簽章
    /// </summary>
    public delegate void PluginMessageHandler(IPlugin plg, PluginMessageInfo msgInfo);

    /// <summary>
    /// 指定操作外掛所支援的執行個體類型
    /// </summary>
    public enum PluginInstanceType
    {
        /// <summary>
        /// 單一執行個體
        /// </summary>
        Single,
        /// <summary>
        /// 多重執行個體
        /// </summary>
        Multi
    }

    /// <summary>
    /// 指定操作外掛所回覆的處理結果
    /// </summary>
    public enum PluginOperationResult
    {
        /// <summary>
        /// 未知
        /// </summary>
        Unknown,
        /// <summary>
        /// 無回應
        /// </summary>
        NoResponse,
        /// <summary>
        /// 成功
        /// </summary>
        Succeeded,
        /// <summary>
        /// 失敗
        /// </summary>
        Failed,
        /// <summary>
        /// 參數錯誤
        /// </summary>
        ParameterError,
        /// <summary>
        /// 未知或無效的指令
        /// </summary>
        InvalidCommand
    }

    /// <summary>
    /// 定義操作型外掛元件所應支援的介面
    /// </summary>
    public interface IOperationPlugin : IPlugin
    {
        /// <summary>
        /// Occurs when message was sent from operation plugin.
        /// </summary>
        event PluginMessageHandler OutputMessage;
        /// <summary>
        /// Gets type of plugin instance.
        /// </summary>
        PluginInstanceType InstanceType { get; }
        /// <summary>
        /// Execute plugin operation with specified parameter. 
        /// </summary>
        /// <param name="prms">Parameter object.</param>
        PluginOperationResult Run(object prms);
    }
}
