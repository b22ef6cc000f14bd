/*
 * The shared core of the switcher plugins. It owns one communication client, turns a
 * SwitcherOperation into device frames through the subclass's PrepareCommandMessage, sends them
 * and routes replies back through OnDataReceived. RunOperation is the main path: it validates the
 * operation, expands multi commands, opens or reuses a COM, TCP or UDP connection, then sends each
 * command and can wait for a reply. A lock on m_SyncObj serializes connecting, disconnecting,
 * sending, operation runs and disposal. A manual-reset event links the receive callback to the
 * waiting send loop, and the editing members open FrmRoutingSwitcherControl and store operations
 * as XML bytes.
 */
using System.Collections.Generic;
using System.Threading;
using Engine.Extensibility;
using Engine.Extensibility.Switchers;
using Elnenor.Communication;


namespace MatrixSwitchControl
{
    internal abstract class MatrixSwitcherBase : MI2PluginBase, IExternalOperationPlugin, IToolPlugin, ISwitcherPlugin
    {
        #region Fields

        /// <summary>
        /// The single live client, null when there is none. It is replaced only in CreateConnection
        /// and cleared only in ReleaseConnection.
        /// </summary>
        ICommunicationClient m_Connection = null;
        /// <summary>
        /// Settings of the last connection attempt. The next request is compared with them so that
        /// an identical request reuses the open client.
        /// </summary>
        DeviceConnectionSettings m_ConnectionSettings = null;
        /// <summary>
        /// Reset before each send and set by every received block, whatever its content, so any
        /// reply ends the wait in RunOperation.
        /// </summary>
        ManualResetEvent     m_mreCommandResult;
        object m_SyncObj;
        /// <summary>
        /// Timeout in milliseconds passed to WaitOne. At the default of 0, RunOperation never waits
        /// and pauses 50 ms after each command instead.
        /// </summary>
        int m_ResponseTimeOut;
        IDataTransferProtocol m_TransferProtocol;
        #endregion

        #region Constructor
        public MatrixSwitcherBase()
        {
            m_SyncObj = new object();
            m_mreCommandResult = new ManualResetEvent(false);
            // A subclass can replace the protocol through TransferProtocol. The change only takes
            // effect for clients created afterwards, because CreateConnection copies it onto each
            // new client.
            m_TransferProtocol = new Elnenor.Communication.Protocols.DummyTransferProtocol();
        } 
        #endregion

        #region Properties
        public int ResponseTimeOut
        {
            get { return m_ResponseTimeOut; }
            set { m_ResponseTimeOut = value; }
        }

        /// <summary>
        /// Will be used by sub classes in connection establishment, see CreateConnection for example.
        /// </summary>
        protected IDataTransferProtocol TransferProtocol
        {
            get { return m_TransferProtocol; }
            set { m_TransferProtocol = value; }
        }

        /// <summary>
        /// Tells if the control is connected to the switcher
        /// </summary>
        public bool IsConnected
        {
            get
            {
                if (m_Connection == null)
                    return false;

                return m_Connection.IsConnected;
            }
        }

        /// <summary>
        /// Provides access to the object which keeps connection settings
        /// </summary>
        protected Elnenor.Communication.DeviceConnectionSettings ConnectionSettings
        {
            get { return m_ConnectionSettings; }
        }
        #endregion

        #region Events
        /// <summary>
        /// Fired when connection is established or closed
        /// </summary>
        public event ConnectedStateChangedHandler IsConnectedChanged;
        #endregion

        /// <summary>
        /// Accepts a SwitcherOperation or its XML serialization as bytes. Bytes that do not
        /// deserialize to an operation give null, which RunOperation rejects as Failed, and any
        /// other argument type also fails.
        /// </summary>
        public override PluginOperationResult Run(object prms)
        {
            if (prms == null)
                return PluginOperationResult.Failed;

            byte[] data = prms as byte[];
            if (data != null)
            {
                if (data.Length == 0)
                    return PluginOperationResult.Failed;
                else
                {
                    //Assuming it can be serialized to SwitcherOperation object
                    SwitcherOperation op = Engine.Utility.ObmenoSerializationHelper.DeserializeXML(data, typeof(SwitcherOperation)) as SwitcherOperation;
                    return RunOperation(op);
                }
            }

            if (prms is SwitcherOperation)
                return RunOperation(prms as SwitcherOperation);

            return PluginOperationResult.Failed;
        }

        /// <summary>
        /// A failure is reported as a ConOpenFailed message and then rethrown, so callers get both
        /// the output message and the exception.
        /// </summary>
        internal virtual void Connect(DeviceConnectionSettings conSet)
        {
            lock (m_SyncObj)
            {
                try
                {
                    CreateConnection(conSet);
                }
                catch (System.Exception ex)
                {
                    RaiseOutputMessage(new PluginMessageInfo("Connect failed. Error:" + ex.Message, typeof(DeviceErrorInfo).Name, new DeviceErrorInfo(DeviceErrorType.ConOpenFailed, 0)));
                    throw;
                }
            }
        }

        /// <summary>
        /// Unlike Connect, a failure here is only reported and then swallowed.
        /// </summary>
        internal virtual void Disconnect()
        {
            lock (m_SyncObj)
            {
                try
                {
                    ReleaseConnection();
                }
                catch (System.Exception ex)
                {
                    RaiseOutputMessage(new PluginMessageInfo("Disconnect failed. Error:" + ex.Message, typeof(DeviceErrorInfo).Name, new DeviceErrorInfo(DeviceErrorType.Other, 0)));
                    return;
                }
            }
        }

        #region Virtuals and Abstracts
        /// <summary>
        /// Checks if the given command is supported by the switcher device
        /// </summary>
        /// <param name="cmd">Command type to check</param>
        /// <returns>True if the given command supported, false otherwise</returns>
        public abstract bool SupportsCommand(SwitcherCommandType cmd);

        /// <summary>
        /// Converts given command object to message which will be sent to switcher device
        /// </summary>
        /// <param name="cmd">SwitcherCommand object which encapsulates requested action</param>
        /// <returns>Command message as byte array</returns>
        protected abstract byte[] PrepareCommandMessage(SwitcherCommand cmd);

        /// <summary>
        /// Command order is kept: a multi command is replaced in place by its sub commands, and one
        /// with no sub commands is dropped. With the default virtuals the result is a plain copy of
        /// op.Commands.
        /// </summary>
        protected List<SwitcherCommand> PrepareCommendList(SwitcherOperation op)
        {
            List<SwitcherCommand> cmds = new List<SwitcherCommand>(op.Commands.Count);

            for (int i = 0; i < op.Commands.Count; i++)
            {
                SwitcherCommand cmd = op.Commands[i];

                if (IsMultiCommand(cmd))
                {
                    var subCmds = GetSubCommands(cmd);
                    if (subCmds != null && subCmds.Count > 0)
                        cmds.AddRange(subCmds);
                }
                else
                    cmds.Add(cmd);
            }

            return cmds;
        }

        protected virtual void CreateConnection(DeviceConnectionSettings sett)
        {
            // If we are already connected and have same connection settings, then do not
            // reconnect unnecessarily
            if ((m_Connection != null) && m_Connection.IsConnected)
            {
                if ((m_ConnectionSettings != null) && m_ConnectionSettings.IsSame(sett))
                    return;
            }

            // This is reached when there is no live client or the settings differ. The old client
            // is torn down first, which raises IsConnectedChanged(false) if one existed.
            ReleaseConnection();

            ICommunicationClient conn = null;
            // The settings are stored before opening, so a failed attempt still records them. A
            // later reuse also needs a live client, so it cannot match after a failure.
            m_ConnectionSettings = sett;

            if (sett.ConnectionType == ObmenoConnectionType.COM)
            {
                Elnenor.Communication.COM.MtsCOMPortElnenorPort com = new Elnenor.Communication.COM.MtsCOMPortElnenorPort();
                com.TransferProtocol = m_TransferProtocol;
                com.AuthenticationRequired = false;

                // The COM client gets fixed local endpoint values, and only sett.COMSettings
                // carries the port parameters.
                ConnectionPointInfo ci = new Elnenor.Communication.ConnectionPointInfo("localhost", "127.0.0.1", sett.COMSettings);
                com.Connect(ci);

                if (com.IsConnected == false)
                {
                    com.Dispose();
                    
                    throw new System.Exception("COM Port could not be opened.");
                }

                conn = com;
            }
            else if (sett.ConnectionType == ObmenoConnectionType.LAN)
            {
                var lanSet = sett.LANSettings;
                // With UseDefaultAdapter the local address is null, which leaves the adapter
                // choice to the client.
                ConnectionPointInfo ci = new ConnectionPointInfo(lanSet.UseDefaultAdapter ? null : lanSet.LocalIPAddress, null, lanSet.IP, lanSet.PortNo);

                if (sett.LANSettings.Protocol == ObmenoNetworkProtocolType.TCP)
                {
                    // LingerOption(true, 5) makes closing the socket wait up to 5 seconds for
                    // unsent data.
                    conn = new Elnenor.Communication.TCP.MtsTCPClient()
                    {
                        LingerState = new System.Net.Sockets.LingerOption(true, 5)
                    };
                }
                else if (sett.LANSettings.Protocol == ObmenoNetworkProtocolType.UDP)
                {
                    conn = new Elnenor.Communication.UDP.ObmenoUDPClient();
                }

                conn.TransferProtocol = m_TransferProtocol;
                conn.AuthenticationRequired = false;
                conn.Connect(ci);

                if (conn.IsConnected == false)
                {
                    conn.Dispose();
                    
                    throw new System.Exception("Could not be connected.");
                }
            }

            // Handlers are attached once for each newly created client.
            if (conn != m_Connection)
            {
                m_Connection = conn;
                conn.DataReceived += new CommunicationDataHandler(Connection_DataReceived);
                conn.Disconnected += new CommunicationClientEventHandler(Connection_Disconnected);
            }

            // This is raised after every successful open, including reconnects with new settings.
            OnIsConnectedChanged(true);
        }

        /// <summary>
        /// Implemented by sub classes, should be overriden to tell if the specified
        /// command is a multiple command
        /// </summary>
        /// <param name="cmd">SwitcherCommand object to check</param>
        /// <returns>True if it is a multi command, false otherwise</returns>
        protected virtual bool IsMultiCommand(SwitcherCommand cmd)
        {
            return false;
        }

        /// <summary>
        /// Implemented by sub classes, should be overriden to return 
        /// sub commands for a multi command
        /// </summary>
        /// <param name="cmd">Multi switcher command</param>
        /// <returns>List of switcher commands</returns>
        protected virtual List<SwitcherCommand> GetSubCommands(SwitcherCommand cmd)
        {
            return null;
        }
        #endregion

        #region Communication Methods
        /// <summary>
        /// Looks for the file beside the executing assembly and returns null when it does not
        /// exist.
        /// </summary>
        protected MatrixSwitcherSettings loadSettings(string fileName)
        {
            string folder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            folder = System.IO.Path.Combine(folder, fileName);
            MatrixSwitcherSettings sett = null;

            if (System.IO.File.Exists(folder))
                sett = Engine.Utility.ObmenoSerializationHelper.DeserializeXML_File(folder, typeof(MatrixSwitcherSettings), false) as MatrixSwitcherSettings;

            return sett;
        }

        protected void saveSettings(MatrixSwitcherSettings sett, string fileName)
        {
            Engine.Utility.ObmenoSerializationHelper.SerializeToXML_File
                (
                    System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), fileName),
                    sett,
                    false
                );
        }

        /// <summary>
        /// Data is dropped without error when there is no open connection. RunOperation does not
        /// call this and sends through the client directly.
        /// </summary>
        protected void sendData(byte[] data)
        {
            lock (m_SyncObj)
            {
                if (m_Connection == null || m_Connection.IsConnected == false)
                    return;

                m_Connection.SendData(data);
                return;
            }
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Listeners are detached before the connection is released, so disposal raises no
        /// IsConnectedChanged.
        /// </summary>
        public override void Dispose()
        {
            lock (m_SyncObj)
            {
                IsConnectedChanged = null;
                ReleaseConnection();
                if (m_mreCommandResult != null)
                {
                    m_mreCommandResult.Close();
                    m_mreCommandResult = null;
                }
            }
        }
        #endregion

        protected virtual void ReleaseConnection()
        {
            if (m_Connection != null)
            {
                // Removing a new delegate instance works because delegates compare by target and
                // method. DataReceived is detached before Disconnect so no reply is decoded during
                // teardown.
                m_Connection.DataReceived -= new CommunicationDataHandler(Connection_DataReceived);
                m_Connection.Disconnect();
                m_Connection.Disconnected -= new CommunicationClientEventHandler(Connection_Disconnected);
                m_Connection.Dispose();
                m_Connection = null;

                // This is raised only when a client existed, so repeated releases notify once.
                OnIsConnectedChanged(false);
            }
        }

        protected virtual void OnIsConnectedChanged(bool val)
        {
            // Copying the event to a local keeps an unsubscribe between the null check and the
            // call from causing a null invocation.
            ConnectedStateChangedHandler evt = IsConnectedChanged;
            if (evt != null)
                evt(this, val);
        }

        public abstract DevicePreset GetDefaultDevicePreset();
        public abstract List<ObmenoConnectionType> GetSupportedConnectionTypes();
        public abstract MatrixSwitcherSettings LoadSettings();
        public abstract void SaveSettings(MatrixSwitcherSettings sett);

        #region IMI2Plugin
        /// <summary>
        /// Shows the routing form modally with no operation. Cancel returns null, and OK wraps the
        /// operation as XML bytes under this plugin's name, identity and description.
        /// </summary>
        public MI2PluginOperation CreateNew()
        {
            FrmRoutingSwitcherControl frm = new MatrixSwitchControl.FrmRoutingSwitcherControl(m_PluginInfo, (SwitcherOperation)null);
            bool dlgResult = frm.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            SwitcherOperation op = dlgResult ? frm.Operation : null;
            frm.Dispose();
            if (!dlgResult)
                return null;

            return new MI2PluginOperation
            {
                Name = m_PluginInfo.Name,
                PluginID = m_PluginInfo.Identity,
                Description = m_PluginInfo.Description,
                Data = Engine.Utility.ObmenoSerializationHelper.SerializeToXML_Bytes(op)
            };
        }

        /// <summary>
        /// val.Data is rewritten only when the dialog closes with OK, and the return value reports
        /// whether it did.
        /// </summary>
        public bool Edit(MI2PluginOperation val)
        {
            SwitcherOperation op =
                Engine.Utility.ObmenoSerializationHelper.DeserializeXML(val.Data, typeof(SwitcherOperation)) as SwitcherOperation;
            FrmRoutingSwitcherControl frm = new MatrixSwitchControl.FrmRoutingSwitcherControl(m_PluginInfo, op);
            bool dlgResult = frm.ShowDialog() == System.Windows.Forms.DialogResult.OK;
            if (dlgResult)
                op = frm.Operation;
            frm.Dispose();

            if(dlgResult)
                val.Data = Engine.Utility.ObmenoSerializationHelper.SerializeToXML_Bytes(op);

            return dlgResult;
        }

        /// <summary>
        /// Opens the form without blocking. It is not disposed here, so its lifetime follows the
        /// form's own closing.
        /// </summary>
        public void Show()
        {
            FrmRoutingSwitcherControl frm = new MatrixSwitchControl.FrmRoutingSwitcherControl(m_PluginInfo, true);
            frm.Show();
        }
        #endregion

        public virtual PluginOperationResult RunOperation(SwitcherOperation op)
        {
            if (op == null || op.ConnectionSettings == null || op.Commands == null || op.Commands.Count == 0)
                return PluginOperationResult.Failed;

            // The lock is held for the whole send-and-wait loop, so a second operation, Connect or
            // Disconnect blocks until this one finishes.
            lock (m_SyncObj)
            {
                try
                {
                    WriteDebugMessage("Staring command");
                    List<SwitcherCommand> lst = PrepareCommendList(op);

                    WriteDebugMessage("Connecting");
                    // This reuses the open client when the settings match and throws when the
                    // connection cannot be opened.
                    CreateConnection(op.ConnectionSettings);
                    WriteDebugMessage("Connected");
                    for (int i = 0; i < lst.Count; i++)
                    {
                        WriteDebugMessage("Preparing message");
                        SwitcherCommand cmd = lst[i];
                        WriteDebugMessage("Src:" + cmd.Source.ToString() + ", Dest:" + cmd.Destination.ToString());
                        byte[] msg = PrepareCommandMessage(cmd);
                        if (msg == null)
                        {
                            WriteDebugMessage("msg null");
                            RaiseOutputMessage(new PluginMessageInfo("Command not supported.", typeof(DeviceErrorInfo).Name, new DeviceErrorInfo(DeviceErrorType.InvalidCommand, 0)));
                            // An operation with a single command stops with a specific result;
                            // otherwise the command is skipped and the run can still return
                            // Succeeded. The check uses the original command count, not the
                            // expanded list.
                            if (op.Commands.Count == 1)
                                return PluginOperationResult.InvalidCommand;
                            continue;
                        }

                        // The event is reset just before sending so that a reply to an earlier
                        // command cannot satisfy this wait. A reply that arrives between SendData
                        // and WaitOne still counts, because the event stays set.
                        m_mreCommandResult.Reset();
                        WriteDebugMessage("Sending msg");
                        WriteDebugMessage(System.Text.Encoding.ASCII.GetString(msg));
                        m_Connection.SendData(msg);

                        WriteDebugMessage("Waiting:" + cmd.WaitResponse.ToString() + ", TimeOut:" + m_ResponseTimeOut.ToString());
                        // Both the per-command flag and a positive timeout are needed to wait. A
                        // timeout is reported, and the run then carries on with the next command
                        // unless the operation had a single command.
                        if (cmd.WaitResponse && m_ResponseTimeOut > 0)
                        {
                            WriteDebugMessage("Waiting for response");
                            if (m_mreCommandResult.WaitOne(m_ResponseTimeOut) == false)
                            {
                                //No response
                                WriteDebugMessage("No response");
                                RaiseOutputMessage(new PluginMessageInfo("No response for a long time.", typeof(DeviceErrorInfo).Name, new DeviceErrorInfo(DeviceErrorType.ResponseTimeout, 0)));
                                if (op.Commands.Count == 1)
                                    return PluginOperationResult.NoResponse;
                                
                                continue;
                            }
                        }
                        else
                        {
                            // Without a wait, a fixed 50 ms gap paces consecutive commands.
                            Thread.Sleep(50);
                        }
                    }

                    WriteDebugMessage("Succeeded");
                    return PluginOperationResult.Succeeded;
                }
                catch (System.Exception ex)
                {
                    WriteDebugMessage("Error:" + ex.Message);
                    // Any exception, including a failed connection, is reported here, and the
                    // method then returns Failed once the lock is released.
                    RaiseOutputMessage(new PluginMessageInfo("Command could not be sent. Error:" + ex.Message, typeof(DeviceErrorInfo).Name, new DeviceErrorInfo(DeviceErrorType.Other, 0)));
                }
                finally
                {
                    CloseDebugFile();
                }
            }

            return PluginOperationResult.Failed;
        }

        public IList<DevicePreset> GetPresets()
        {
            // A missing settings file or null Presets yields a fresh empty list, which is not
            // saved back.
            var pres = LoadSettings()?.Presets;
            if (pres == null)
                pres = new List<DevicePreset>();
            return pres;
        }

        #region Eventhandlers
        protected abstract void OnDataReceived(byte[] data);

        void Connection_DataReceived(object sender, CommunicationDataEventArgs arg)
        {
            WriteDebugMessage("Data Received");
            WriteDebugMessage(System.Text.Encoding.ASCII.GetString(arg.DataBytes));
            // The event is set before decoding, so the waiting loop resumes on any received block
            // even if the subclass ignores it.
            m_mreCommandResult.Set();

            OnDataReceived(arg.DataBytes);
        }

        void Connection_Disconnected(object sender, ICommunicationClient arg)
        {
            // Loss of the connection is reported, but m_Connection is kept, so IsConnected then
            // reads the client's own state.
            OnIsConnectedChanged(false);
        }
        #endregion
        protected void WriteDebugMessage(string msg)
        {
        }

        protected void CloseDebugFile()
        {
        }
    }
}
