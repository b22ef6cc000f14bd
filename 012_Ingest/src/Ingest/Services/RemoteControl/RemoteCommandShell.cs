/*
 * Runs a line-based remote command shell over a socket server for the ingest application and
 * drives it from the MI2 remote settings. Initialize snapshots the settings and subscribes to
 * their Changed event, which stops and restarts the server. Start opens the CASCarrier listener,
 * and incoming bytes arrive through m_Carrier_CommunicationEvent. There they are collected per
 * connection ID until a newline appears, and each complete line is then checked. CheckClientInfo
 * tracks connected clients and handles logIn, and lines from authenticated clients go to
 * ShellCommandParser, on the UI thread when Invoker is set. Replies are encoded with the
 * configured charset and sent back on the same connection.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Windows.Forms;

using Elnenor.Utility;

using Engine;
using Engine.Utility.Language;
using Engine.Settings;
using Engine.Utility;

using MI2Database;

namespace Ingest.Services.RemoteControl
{
    /// <summary>
    /// Initialize must run before Start, because Start reads the charset, IP range and port from
    /// the settings snapshot that Initialize creates.
    /// </summary>
    public class RemoteCommandShell<TShell>
    {
        #region Delegates
        /// <summary>
        /// Matches ls so that a command can be passed through Control.Invoke and its string reply
        /// returned.
        /// </summary>
        public delegate string Executer(string _command);
        #endregion Delegates

        #region ExternalShares
        /// <summary>
        /// When set, commands run on this control's thread through Invoke; when null they run on
        /// the carrier's callback thread.
        /// </summary>
        public Control Invoker;
        #endregion ExternalShares

        #region Internal Variables
        CASCarrier m_Carrier = null;

        ShellCommandParser<TShell> m_SCP = null;

        /// <summary>
        /// Holds the unfinished input text for each connection, keyed by connection ID, until a
        /// newline completes a command.
        /// </summary>
        Dictionary<string, string> m_CommandBuffers = null;
        /// <summary>
        /// Holds one RemoteClient per accepted connection, keyed by connection ID; every access is
        /// made under a lock on this dictionary.
        /// </summary>
        Dictionary<string, RemoteClient> m_RemoteClients = null;

        /// <summary>
        /// Built in Start from the settings' Charset; it decodes all received bytes and encodes all
        /// replies.
        /// </summary>
        System.Text.Encoding m_Encoding = null;

        /// <summary>
        /// Holds a separate instance, used by RemoteSettings_Changed to detect real changes and by
        /// Start to read the port, IP range and charset.
        /// </summary>
        MI2RemoteSettings m_LastRemoteSettings = null;

        TShell m_Shell = default;
        IObmenoLanguageProvider m_Language = null;
        IReportRepository m_Reports = null;
        IIngestManager m_IngestManager = null;
        #endregion Internal Variables

        #region Constructors
        public RemoteCommandShell(IObmenoLanguageProvider lang, IReportRepository reportRep, IIngestManager mng)
        {
            m_Language = lang;
            m_Reports = reportRep;
            m_IngestManager = mng;
        }
        public void Initialize(TShell _shell, MI2RemoteSettings remSett)
        {
            // Stores the settings in a new instance rather than keeping the passed object, so a
            // later Changed call can compare old values with new ones.
            remSett.CopyTo(m_LastRemoteSettings = new MI2RemoteSettings());

            remSett.Changed += RemoteSettings_Changed;

            m_Shell = _shell;
        }
        #endregion Constructors

        #region Business Methods
        public void Start()
        {
            // When the main type is Deck, Start returns without opening anything.
            if (m_IngestManager.GetMainType() == (int)Engine.MainType.Deck)
                // Running software with a Deck connection cannot have a mi2 remote
                return;

            // A non-null carrier means the server is already running, so a second Start does
            // nothing.
            if (m_Carrier == null)
            {
                try
                {
                    if (m_CommandBuffers == null)
                        m_CommandBuffers = new Dictionary<string, string>();

                    if (m_RemoteClients == null)
                        m_RemoteClients = new Dictionary<string, RemoteClient>();

                    // An unknown charset name throws here; the outer catch reports it and calls
                    // Stop.
                    m_Encoding = System.Text.Encoding.GetEncoding(m_LastRemoteSettings.Charset);

                    if (m_SCP == null)
                    {
                        m_SCP = new ShellCommandParser<TShell>();

                        // Called only when this instance creates its parser, so the converters are
                        // set up before any command is run.
                        ShellCommandParser<TShell>.InitializeConverters();

                        m_SCP.Shell = m_Shell;
                    }

                    // Start Carrier
                    if (m_Carrier == null)
                    {
                        m_Carrier = m_Carrier = new Elnenor.Utility.CASCarrier(CASModes.Server__Regular);
                        m_Carrier.CommunicationEvent += m_Carrier_CommunicationEvent;
                    }

                    // The carrier only accepts peers that fall within this single configured
                    // range.
                    List<string> ipRange = new List<string>
                    {
                        m_LastRemoteSettings.ClientIPRange // Controlling PC must be in this range (by default the local 192.168.x.x network)
                    };
                    // Tries the configured port and then the next two ports. For example, with
                    // PortNumber 5000 and 5000 busy, it opens 5001 and logs a warning naming 5001.
                    // A SocketException on the third try (5002) is rethrown to the outer catch.
                    for (int i = 0; i < 3; i++)
                    {
                        try { m_Carrier.Open(m_LastRemoteSettings.PortNumber + i, true, ipRange); if (i != 0) m_Reports.Warning(m_Language.GetStatement("MI2RemoteControl"), "Listening on port: " + (m_LastRemoteSettings.PortNumber + i).ToString()); break; } catch (SocketException) { if (i == 2) throw; }
                    }
                }
                catch (Exception e)
                {
                    m_Reports.Error(m_Language.GetStatement("MI2RemoteControl"), string.Format(m_Language.GetStatement("ERROR_Exception"),  e.Message));
                    // Cleans up a carrier that may already have been created before the failure.
                    Stop();
                }
            }
        }
        /// <summary>
        /// Unhooks the event before disposing, so no callback runs against the buffers while they
        /// are being cleared. Setting the carrier to null at the end lets a later Start build a new
        /// one.
        /// </summary>
        public void Stop()
        {
            if (m_Carrier != null)
            {
                m_Carrier.CommunicationEvent -= m_Carrier_CommunicationEvent;

                try { m_Carrier.Dispose(); }
                catch (Exception e) { m_Reports.Error(m_Language.GetStatement("MI2RemoteControl"), string.Format(m_Language.GetStatement("ERROR_Exception"), e.Message)); }

                try
                {
                    m_CommandBuffers.Clear();
                }
                catch { }

                try
                {
                    m_RemoteClients.Clear();
                }
                catch { }

                m_Carrier = null;
            }
        }
        #endregion Business Methods

        #region EventCallbacks
        /// <summary>
        /// Does nothing when the settings are unchanged. For enabled→disabled it stops. For
        /// enabled→enabled with other values it stops and restarts on the new values. For
        /// disabled→enabled it only starts.
        /// </summary>
        void RemoteSettings_Changed(MI2RemoteSettings newSettings)
        {
            if (m_LastRemoteSettings.IsSame(newSettings))
                return;

            if (!newSettings.Enabled || (newSettings.Enabled && m_LastRemoteSettings.Enabled))
                Stop();

            newSettings.CopyTo(m_LastRemoteSettings = new MI2RemoteSettings());

            if (newSettings.Enabled)
                Start();
        }
        void m_Carrier_CommunicationEvent(object sender, CASCarrier.CommunicationEvents eventType, CASCarrier.ConnectionInfo connectionInfo)
        {
            try
            {
                switch (eventType)
                {
                    case CASCarrier.CommunicationEvents.DataAppeared:
                        // Reads every byte the socket currently has available in blocking mode,
                        // then works on the carrier's receive buffer for this connection.
                        m_Carrier.Receive(connectionInfo, m_Carrier[connectionInfo.index].socket.Available, CASCarrier.OperationModes.Blocking); var buffer = m_Carrier[connectionInfo.index].ReceiveBuffer;
                        if (buffer.Length == 0) return;
                        if (buffer[0] == 127) return; // It's a DEL
                        // Take care of arrows here
                        if (buffer.Length == 3 && buffer[0] == 0x1b && buffer[1] == 0x5b)
                        {
                            var c = buffer[2];
                            if ((c > 0x40 && c < 0x45)) // We already took the arrow-char in account
                                return;
                        }

                        string st_Buffer = m_Encoding.GetString(buffer);
                        // Backspace removes the last buffered character, if there is one, and then
                        // echoes the existing byte pair back to the client.
                        if (st_Buffer == "\b") // Backspace
                        {
                            if (m_CommandBuffers.ContainsKey(connectionInfo.ID))
                            {
                                st_Buffer = m_CommandBuffers[connectionInfo.ID];
                                if (st_Buffer.Length > 0)
                                {
                                    m_CommandBuffers[connectionInfo.ID] = st_Buffer.Remove(st_Buffer.Length - 1);
                                }
                            }
                            m_Carrier.Send(connectionInfo, new byte[] { 32, 8 }, CASCarrier.OperationModes.Blocking); // Fix backspace char
                            return;
                        }

                        #region Create or append incoming chars to command (by client)
                        if (m_CommandBuffers.ContainsKey(connectionInfo.ID))
                            m_CommandBuffers[connectionInfo.ID] += st_Buffer;
                        else
                            m_CommandBuffers.Add(connectionInfo.ID, st_Buffer);
                        #endregion Create or append incoming chars to command (by client)

                        // Processes every complete line in the buffer. For "help\r\nst", the
                        // command is "help" and "st" stays buffered. An empty line (newline at
                        // index 0) is just removed.
                        while (true)
                        {
                            var commandLenth = m_CommandBuffers[connectionInfo.ID].IndexOf("\n");
                            if (commandLenth < 0)
                                break;

                            bool disconnect = false;
                            if (commandLenth > 0)
                            {
                                #region Process the command (when an entire command was received)
                                string command = m_CommandBuffers[connectionInfo.ID].Substring(0, commandLenth).TrimEnd('\r'); // a Telnet client ends lines with \r\n

                                #region check client
                                // Returns a reply only for lines containing "logIn"; for any other
                                // line it returns null, and the command goes on to the checks
                                // below.
                                string st_Response = CheckClientInfo(eventType, connectionInfo, command);
                                bool clientLoggedIn = false;
                                lock (m_RemoteClients)
                                    if (m_RemoteClients.ContainsKey(connectionInfo.ID))
                                        clientLoggedIn = m_RemoteClients[connectionInfo.ID].IsAuthenticated;

                                // Before authentication every non-login line gets this refusal.
                                // "exit" is honoured only for authenticated clients or login
                                // lines, and its BYE replaces any login reply.
                                if (st_Response == null && !clientLoggedIn)
                                    st_Response = "### ONLY LOGIN [logIn <clientID>] IS ALLOWED UNTIL AUTHENTICATION SUCCEEDS ###";
                                else if (command.ToLowerInvariant().StartsWith("exit"))
                                {
                                    st_Response = "BYE";
                                    disconnect = true;
                                }
                                #endregion check client

                                if (st_Response == null)
                                {
                                    // Control.Invoke blocks until ls has run on the control's
                                    // thread and returns its string.
                                    if (Invoker != null)
                                        st_Response = (string)Invoker.Invoke(new Executer(ls), new object[] { command });
                                    else
                                        st_Response = m_SCP.ExecuteCommand(command);
                                }

                                // A null reply from the parser means the line was not recognised.
                                if (st_Response != null)
                                {
                                    buffer = m_Encoding.GetBytes(st_Response + "\n");
                                    m_Carrier.Send(connectionInfo, buffer, CASCarrier.OperationModes.Blocking);
                                    if (disconnect)
                                    {
                                        try
                                        {
                                            m_Carrier.Disconnect(connectionInfo);
                                            // After disconnecting, any further buffered lines for
                                            // this connection are left unprocessed.
                                            return;
                                        }
                                        catch { return; }
                                    }
                                }
                                else
                                {
                                    buffer = m_Encoding.GetBytes("### Unknown command line! ###" + "\n");
                                    m_Carrier.Send(connectionInfo, buffer, CASCarrier.OperationModes.Blocking);
                                }
                                #endregion Process the command (when an entire command was received)
                            }
                            // Remove command
                            m_CommandBuffers[connectionInfo.ID] = m_CommandBuffers[connectionInfo.ID].Remove(0, commandLenth + 1);
                        }

                        break;
                    case CASCarrier.CommunicationEvents.ClientAccepted:
                        // Registers the new client before the greeting is sent.
                        CheckClientInfo(eventType, connectionInfo, null);

                        m_Carrier.Send(connectionInfo, m_Encoding.GetBytes("Type help to view all valid commands!\nr\n"), CASCarrier.OperationModes.Blocking);
                        break;
                    default:
                        // Other events, such as Disconnected, reach CheckClientInfo only for
                        // client bookkeeping.
                        CheckClientInfo(eventType, connectionInfo, null);
                        break;
                }
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("CAS Exception: " + ex.Message);
                // The failed command line is dropped so later input does not run it again.
                string rest;
                // Only for received data: the first buffered line is discarded and the error text
                // is sent back, with any send failure ignored.
                if (eventType == CASCarrier.CommunicationEvents.DataAppeared && m_CommandBuffers != null && m_CommandBuffers.TryGetValue(connectionInfo.ID, out rest) && rest.IndexOf("\n") >= 0)
                {
                    m_CommandBuffers[connectionInfo.ID] = rest.Remove(0, rest.IndexOf("\n") + 1);
                    try { m_Carrier.Send(connectionInfo, m_Encoding.GetBytes("### Error during executing command: " + ex.Message + " ###\n"), CASCarrier.OperationModes.Blocking); }
                    catch { }
                }
            }
        }
        #endregion EventCallbacks

        #region Utilities
        /// <summary>
        /// On ClientAccepted it adds a RemoteClient, and on Disconnected it removes it. For a
        /// command, the "logIn" match is case-sensitive and may sit anywhere in the line. After
        /// trimming, the line must be exactly "logIn" and one token split on single spaces, so
        /// "logIn  x" fails. Any exception, such as a duplicate ID on accept or an unknown ID at
        /// login, comes back as "Exception:" text instead of being thrown.
        /// </summary>
        string CheckClientInfo(CASCarrier.CommunicationEvents eventType, CASCarrier.ConnectionInfo connectionInfo, string _command)
        {
            try
            {
                // Remove remoteclient, if client disconnects
                if (eventType == CASCarrier.CommunicationEvents.ClientAccepted)
                {
                    lock (m_RemoteClients)
                        m_RemoteClients.Add(connectionInfo.ID, new RemoteClient(connectionInfo, m_IngestManager));

                }
                else if (eventType == CASCarrier.CommunicationEvents.Disconnected)
                {
                    lock (m_RemoteClients)
                        m_RemoteClients.Remove(connectionInfo.ID);
                }

                if (_command != null)
                {
                    if (_command.IndexOf("logIn") == -1)
                        return null;

                    _command = _command.Trim();

                    var words = _command.Split(' ');
                    if (words.Length != 2)
                        return "### INVALID COMMAND ###";
                    if (words[0] != "logIn")
                        return "### INVALID COMMAND ###";

                    bool greToken = false;
                    lock (m_RemoteClients)
                        greToken = m_RemoteClients[connectionInfo.ID].Login(words[1]);

                    if (greToken)
                        return "### AUTHENTICATION SUCCEEDED ###";
                    else
                        return "### AUTHENTICATION FAILED! ###";
                }
            }
            catch (Exception e)
            {
                return "Exception: " + e.Message + "\n";
            }

            return null;
        }
        /// <summary>
        /// Behaves exactly like Stop.
        /// </summary>
        public void Suicide()
        {
            Stop();
        }
        #endregion Utilities

        #region Executer
        /// <summary>
        /// Runs the command through the parser, which returns null for a command it does not
        /// recognise.
        /// </summary>
        string ls(string _command)
        {
            return m_SCP.ExecuteCommand(_command);
        }
        #endregion Executer

    }
}
