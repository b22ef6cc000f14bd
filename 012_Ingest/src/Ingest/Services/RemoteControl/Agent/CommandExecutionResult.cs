/*
 * Carries a command's integer result code and text message, serialized as attributes R and M of an
 * ExecRes element.
 */
using System.Xml.Serialization;

namespace Ingest.Services.RemoteControl.Agent
{
    [System.Xml.Serialization.XmlRoot("ExecRes")]
    public class CommandExecutionResult
    {
        [XmlAttribute("R")]
        public int Result;
        [XmlAttribute("M")]
        public string Message;
    }
}
