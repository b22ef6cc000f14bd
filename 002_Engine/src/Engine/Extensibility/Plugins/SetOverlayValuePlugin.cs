/*
 * A plugin operation that sets one overlay text on an encoder. CreateNew and Edit show the overlay
 * dialog and store the name and value as UTF-8 bytes joined by a bell character ('\a'). Run later
 * parses those bytes and passes the pair to the encoder plugin's UpdateOverlayText. An empty name
 * makes Run return ParameterError, and an exception during the update is reported and returns
 * Failed.
 */
using System;
using System.Runtime;
using System.Text;
using System.Windows.Forms;
using Engine.Encoding;
using Ingest.Services;
using MI2Database;

namespace Engine.Extensibility.Plugins
{
  public class SetOverlayValuePlugin : MI2PluginBase, IExternalOperationPlugin, IOperationPlugin, IPlugin, IDisposable, IEncoderAware
  {
    private static PluginInfo pluginInfo = new PluginInfo()
    {
      Identity = "292",
      Name = "Set Overlay value",
      Description = "Set Overlay value",
      Category = "",
      InstanceType = PluginInstanceType.Multi,
      PluginType = typeof (SetOverlayValuePlugin),
      SupportedInterfaces = { typeof (IExternalOperationPlugin) }
    };
    private IIngestEncoder encoder;

    public IIngestEncoder Encoder
    {
      get => this.encoder;
      set => this.encoder = value;
    }

    public SetOverlayValuePlugin()
    {
      this.m_PluginInfo = SetOverlayValuePlugin.pluginInfo;
    }

    public override void Dispose()
    {
    }

    public override PluginOperationResult Run(object prms)
    {
      string name;
      string val;
      // If prms is null or not a byte array, the cast yields null, ParseData leaves the name
      // empty, and Run returns ParameterError.
      this.ParseData(prms as byte[], out name, out val);
      if (string.IsNullOrEmpty(name))
        return PluginOperationResult.ParameterError;
      try
      {
        this.Encoder.EncoderPlugin.UpdateOverlayText(name, val);
      }
      catch (Exception ex)
      {
        // The failure is logged under the encoder's name with the exception message and is not
        // rethrown.
        ServiceLocator.GetService<IReportRepository>().Error(this.Encoder.Name, ex.Message);
        return PluginOperationResult.Failed;
      }
      return PluginOperationResult.Succeeded;
    }

    public MI2PluginOperation CreateNew()
    {
      MI2PluginOperation mi2PluginOperation = (MI2PluginOperation)null;
      FrmSetOverlayOperation setOverlayOperation = new FrmSetOverlayOperation();
      // If the user cancels, no operation is built and the method returns null.
      if (setOverlayOperation.ShowDialog() == DialogResult.OK)
      {
        mi2PluginOperation = new MI2PluginOperation();
        mi2PluginOperation.Name = this.m_PluginInfo.Name;
        mi2PluginOperation.PluginID = this.m_PluginInfo.Identity;
        mi2PluginOperation.Description = this.m_PluginInfo.Description;
        mi2PluginOperation.Data = this.BuildData(setOverlayOperation.OverlayItemName, setOverlayOperation.OverlayItemValue);
      }
      // The dialog is disposed only after its properties have been read.
      setOverlayOperation.Dispose();
      return mi2PluginOperation;
    }

    public bool Edit(MI2PluginOperation val)
    {
      bool flag = false;
      string overlayText;
      string overlay;
      // Data that is null, empty or lacks a separator still opens the dialog, with empty fields or
      // only a name filled in.
      this.ParseData(val.Data, out overlayText, out overlay);
      FrmSetOverlayOperation setOverlayOperation = new FrmSetOverlayOperation();
      setOverlayOperation.OverlayItemName = overlayText;
      setOverlayOperation.OverlayItemValue = overlay;
      if (setOverlayOperation.ShowDialog() == DialogResult.OK)
      {
        // Data is replaced only on OK; on Cancel the operation stays unchanged and the method
        // returns false.
        val.Data = this.BuildData(setOverlayOperation.OverlayItemName, setOverlayOperation.OverlayItemValue);
        flag = true;
      }
      setOverlayOperation.Dispose();
      return flag;
    }

    internal static PluginInfo GetPluginInfo() => SetOverlayValuePlugin.pluginInfo;

    private byte[] BuildData(string name, string value)
    {
      // For example, name "Title" and value "News" produce the string "Title\aNews".
      string s = name + "\a" + value;
      return System.Text.Encoding.UTF8.GetBytes(s);
    }

    private void ParseData(byte[] data, out string name, out string value)
    {
      name = "";
      value = "";
      if (data == null || data.Length < 1)
        return;
      // A name or value containing '\a' splits into extra pieces, and only the first two pieces
      // are kept as the name and value.
      string[] strArray = System.Text.Encoding.UTF8.GetString(data).Split(new char[1]
      {
        '\a'
      });
      if (strArray.Length < 1)
        return;
      name = strArray[0];
      // With no separator, for example "Title", the value stays empty.
      if (strArray.Length <= 1)
        return;
      value = strArray[1];
    }
  }
}
