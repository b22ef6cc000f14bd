using System;

namespace Engine.Extensibility
{
    /// <summary>
    /// Base of the operation plug-ins: the IPlugin members read from m_PluginInfo, and the
    /// OutputMessage event raised through RaiseOutputMessage.
    /// </summary>
    public abstract class MI2PluginBase : IOperationPlugin
    {
        protected PluginInfo m_PluginInfo;

        public event PluginMessageHandler OutputMessage;

        public string Identity => m_PluginInfo.Identity;
        public string Category => m_PluginInfo.Category;
        public string Name => m_PluginInfo.Name;
        public string Description => m_PluginInfo.Description;
        public PluginInstanceType InstanceType => m_PluginInfo.InstanceType;

        public abstract PluginOperationResult Run(object prms);

        public virtual void Dispose()
        {
        }

        protected void RaiseOutputMessage(PluginMessageInfo msgInfo)
        {
            OutputMessage?.Invoke(this, msgInfo);
        }
    }

    /// <summary>
    /// A message a plug-in sends out: a text, and optionally data named by its type name.
    /// </summary>
    public class PluginMessageInfo
    {
        public string TextMessage { get; private set; }
        public string DataTypeName { get; private set; }
        public object Data { get; private set; }

        public PluginMessageInfo(string text) : this(text, null, null)
        {
        }

        public PluginMessageInfo(string text, string dataTypeName, object data)
        {
            TextMessage = text;
            DataTypeName = dataTypeName;
            Data = data;
        }
    }

    /// <summary>
    /// An operation of an external-operation plug-in, kept (XML-serialised) in schedule items:
    /// the plug-in's identity and the data its Run receives.
    /// </summary>
    [Serializable]
    public class MI2PluginOperation
    {
        public string Name { get; set; }
        public string PluginID { get; set; }
        public string Description { get; set; }
        public byte[] Data { get; set; }

        public MI2PluginOperation Clone()
        {
            MI2PluginOperation copy = (MI2PluginOperation)MemberwiseClone();
            if (Data != null)
                copy.Data = (byte[])Data.Clone();
            return copy;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
