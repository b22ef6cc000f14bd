/*
 * Runs a user-chosen program as a plugin operation. CreateNew and Edit show
 * FrmExternalAppOperation and store its settings string, path, arguments and working directory
 * joined by (char)7, as UTF-8 bytes in MI2PluginOperation.Data. Run later receives those bytes,
 * splits them back into the three fields and starts the process. One static PluginInfo, built in
 * the static constructor, is shared by every instance.
 */
using System;
using System.Windows.Forms;
using Ingest.Services.UI;
using Ingest.Services;
using System.Diagnostics;
using Engine.Utility.Language;
using Engine.Extensibility;
using Engine.Extensibility.Plugins;

namespace ExternalAppLauncher
{
    /// <summary>
    /// This is the Run the External Application plug-in that runs executable and batch files
    /// </summary>
    internal class ExternalAppLauncherPlugin : MI2PluginBase, IExternalOperationPlugin
    {
        private static Engine.Extensibility.PluginInfo PluginInfo;

        static ExternalAppLauncherPlugin()
        {
            PluginInfo = new Engine.Extensibility.PluginInfo();
            PluginInfo.Identity = "0c4f9bfc-401d-41f1-960d-eca951bfdbc8";
            PluginInfo.Name = "External Application";
            PluginInfo.Description = "Executes a user-defined executable or batch file.";
            PluginInfo.Category = "";
            PluginInfo.InstanceType = PluginInstanceType.Multi;
            PluginInfo.PluginType = typeof(ExternalAppLauncherPlugin);

            PluginInfo.SupportedInterfaces.Add(typeof(IExternalOperationPlugin));
        }

        public ExternalAppLauncherPlugin() : base()
        {
            m_PluginInfo = PluginInfo;
        }

        #region IPlugin Members

        public override PluginOperationResult Run(object prms)
        {
            // prms must be the byte array written by CreateNew or Edit; a different type makes the
            // cast throw.
            string settingsStr = System.Text.Encoding.UTF8.GetString((byte[])prms);
            string[] settingsArray = settingsStr.Split(new char[] { (char)7 });

            System.Diagnostics.Process run = new System.Diagnostics.Process();
            ProcessStartInfo info = new ProcessStartInfo(settingsArray[0]);

            // The dialog always saves three fields, so "a.exe" BEL "" BEL "" yields empty
            // arguments and directory, which are simply left unset here.
            if (!String.IsNullOrEmpty(settingsArray[1]))
            {
                info.Arguments = settingsArray[1];
            }

            if (!String.IsNullOrEmpty(settingsArray[2]))
            {
                info.WorkingDirectory = settingsArray[2];
            }

            run.StartInfo = info;

            // Any exception from Start, such as a missing file, becomes Failed; Succeeded means
            // only that the process started, since Start does not wait for it to exit.
            try
            {
                run.Start();
            }
            catch
            {
                return PluginOperationResult.Failed;
            }

            return PluginOperationResult.Succeeded;
        }

        public override void Dispose()
        {

        }

        #endregion
        #region IMI2PluginProvider Members

        public MI2PluginOperation CreateNew()
        {
            MI2PluginOperation oper = null;

            // Passing null skips loading, so the dialog opens with blank fields.
            FrmExternalAppOperation plginDlg = new FrmExternalAppOperation(null);

            if (plginDlg.ShowDialog() == DialogResult.OK)
            {
                oper = new MI2PluginOperation();
                oper.Name = m_PluginInfo.Name;
                oper.PluginID = m_PluginInfo.Identity;
                oper.Description = m_PluginInfo.Description;
                oper.Data = System.Text.Encoding.UTF8.GetBytes(plginDlg.Settings);
            }

            plginDlg.Dispose();

            return oper;

        }

        public bool Edit(MI2PluginOperation val)
        {
            bool modified = false;

            // The stored bytes are decoded so the dialog opens prefilled with the current
            // settings.
            FrmExternalAppOperation plginDlg = new FrmExternalAppOperation(System.Text.Encoding.UTF8.GetString(val.Data));

            if (plginDlg.ShowDialog() == DialogResult.OK)
            {
                val.Data = System.Text.Encoding.UTF8.GetBytes(plginDlg.Settings);
                modified = true;
            }

            // On cancel, val.Data is left untouched and false is returned.
            plginDlg.Dispose();

            return modified;
        }

        #endregion

        /// <summary>
        /// Gives callers the shared plugin metadata without creating an instance.
        /// </summary>
        internal static Engine.Extensibility.PluginInfo GetPluginInfo()
        {
            return PluginInfo;
        }
    }
}
