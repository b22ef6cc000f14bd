/*
 * Hosts an SSH server that lets a client log in with the configured user name and password and run
 * text commands through a ShellCommandParser bound to MI2Commands. Initialize subscribes to
 * settings changes and starts the server when it is enabled. Start builds the missing pieces, and
 * Stop tears the server down and clears the per-channel buffers. For each connection, handlers are
 * chained from accepted session to registered service to login check or opened command channel and
 * finally to incoming channel data. Incoming bytes are buffered per channel until a newline; each
 * complete line is run, optionally on the UI thread through Invoker, and its result is sent back.
 * When the ingest manager's main type is None, nothing is started.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Windows.Forms;

using Engine;

using Elnenor.SSH;
using Elnenor.SSH.Services;

using MI2Database;
using Engine.Utility.Language;
using Engine.Settings;


namespace Ingest.Services.RemoteControl.SSH
{
    public class SSHControlService : ISSHControlService, IDisposable
    {
        #region Variables...
        Engine.Utility.Language.IObmenoLanguageProvider m_Language;
        IReportRepository m_Reports;
        IIngestManager m_IngestManager;


        SshServer m_SSHServer;
        ShellCommandParser<MI2Commands> m_SCP;
        /// <summary>
        /// Text received per server channel id that is not yet ended by a newline; one dictionary
        /// serves all sessions.
        /// </summary>
        Dictionary<uint, String> m_CommandBuffers;
        /// <summary>
        /// ASCII decoding turns any byte above 127 into '?'.
        /// </summary>
        System.Text.Encoding m_Encoding;
        /// <summary>
        /// Supplies the port, host keys and login credentials; replaced by a fresh copy each time
        /// the settings change.
        /// </summary>
        SSHControlSettings m_LastRemoteSettings;
        MI2Commands m_Shell;


        #endregion
        public SSHControlService( Engine.Settings.SSHControlSettings settings, Engine.Utility.Language.IObmenoLanguageProvider lang, IReportRepository reportRep, IIngestManager mng )
        {
            m_LastRemoteSettings = settings;
            m_Language = lang;
            m_Reports = reportRep;
            m_IngestManager = mng;
        }

        public Control Invoker { get; set; }
        /// <summary>
        /// Returns true on every path; when the main type is None it does not subscribe to settings
        /// changes, so later edits are ignored.
        /// </summary>
        public bool Iniialize()
        {
            if( m_IngestManager.GetMainType() == (int)Engine.MainType.None )
            {
                //Not enabled.
                return true;
            }
            m_LastRemoteSettings.Changed += new Action<SSHControlSettings>( RemoteSettings_Changed );
            if( m_LastRemoteSettings.Enabled )
            {
                Start();
            }

            return true;
        }
        /// <summary>
        /// Each piece is created only when null; Stop nulls just the server, so a later Start
        /// reuses the parser and shell but builds a new server. Any exception is reported and Stop
        /// tears down the partly built server.
        /// </summary>
        public void Start()
        {
            if( m_IngestManager.GetMainType() == (int)Engine.MainType.None )
            {
                //Not enabled.
                return;
            }

            try
            {
                if( m_CommandBuffers == null )
                    m_CommandBuffers = new Dictionary<uint, string>();

                m_Encoding = System.Text.Encoding.ASCII;


                if( m_Shell == null )
                    m_Shell = new MI2Commands( m_IngestManager );


                if( m_SCP == null )
                {
                    m_SCP = new ShellCommandParser<MI2Commands>();
                    ShellCommandParser<MI2Commands>.InitializeConverters();

                    m_SCP.Shell = m_Shell;
                }


                if( m_SSHServer == null )
                {
                    // Listens on every IPv6 address at the configured port.
                    StartingInfo info = new StartingInfo( IPAddress.IPv6Any, m_LastRemoteSettings.Port, "RSA_2048_x509" );
                    m_SSHServer = new SshServer( info );

                    // Host keys are added only when their setting holds non-blank data.
                    if( !String.IsNullOrWhiteSpace( m_LastRemoteSettings.RSAKeyData ) )
                    {
                        m_SSHServer.AddHostKey( "ssh-rsa", m_LastRemoteSettings.RSAKeyData );
                    }
                    if( !String.IsNullOrWhiteSpace( m_LastRemoteSettings.DSSKeyData ) )
                    {
                        m_SSHServer.AddHostKey( "ssh-dss", m_LastRemoteSettings.DSSKeyData );
                    }

                    // Removing before adding keeps exactly one subscription to the accept event.
                    m_SSHServer.ConnectionAccepted -= new EventHandler<Elnenor.SSH.Session>( SSHServer_ConnectionAccepted );
                    m_SSHServer.ConnectionAccepted += new EventHandler<Elnenor.SSH.Session>( SSHServer_ConnectionAccepted );
                    // The server object is built even when disabled, but listening begins only
                    // when Enabled is set.
                    if( m_LastRemoteSettings.Enabled )
                    {
                        m_SSHServer.Start();
                    }
                }
            }catch( Exception exc )
            {
                m_Reports.Error( m_Language.GetStatement( "Remote", "SSHAccessConfig" ), String.Format( m_Language.GetStatement( "Errors", "{0}" ), exc.Message ) );
                Stop();
            }
        }
        /// <summary>
        /// Does nothing when no server exists; errors from stopping or disposing are reported, and
        /// the reference is still cleared so Start can build anew.
        /// </summary>
        public void Stop()
        {
            if( m_SSHServer == null )
            {
                return;
            }


            m_SSHServer.ConnectionAccepted -= new EventHandler<Elnenor.SSH.Session>( SSHServer_ConnectionAccepted );

            try
            {
                m_SSHServer.Stop();
                m_SSHServer.Dispose();
            }catch( Exception exc )
            {
                m_Reports.Error( m_Language.GetStatement( "Remote", "SSHAccessConfig" ), String.Format( m_Language.GetStatement( "Errors", "{0}" ), exc.Message ) );
            }

            try
            {
                // Drops partial commands of all channels; any exception here is ignored.
                m_CommandBuffers.Clear();
            } catch
            {
            }
            m_SSHServer = null;
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// Example: old and new both enabled with different ports leads to Stop, a copy of the new
        /// settings and Start on the new port; enabled changing to disabled only stops.
        /// </summary>
        void RemoteSettings_Changed( SSHControlSettings newSettings )
        {
            if( m_LastRemoteSettings.IsSame( newSettings ) )
                return;

            if( newSettings.Enabled == false || ( newSettings.Enabled == true && m_LastRemoteSettings.Enabled ) )
            {
                Stop();
            }

            newSettings.CopyTo( m_LastRemoteSettings = new SSHControlSettings() );

            if( newSettings.Enabled )
            {
                Start();
            }
        }
        /// <summary>
        /// Only session-level events are wired here; login and command handling are hooked when the
        /// session registers its services.
        /// </summary>
        void SSHServer_ConnectionAccepted( object sender, Session e )
        {
            System.Console.WriteLine( "Session opened." );

            e.KeysExchanged += new EventHandler<Elnenor.SSH.Services.KeyExchangeArgs>( Session_KeysExchanged );
            e.ServiceRegistered += new EventHandler<Elnenor.SSH.Services.SshService>( Session_ServiceRegistered );
            e.Disconnected += new EventHandler<EventArgs>( Session_Disconnected );
        }

        void Session_KeysExchanged( object sender, Elnenor.SSH.Services.KeyExchangeArgs e )
        {
        }

        void Session_Disconnected( object sender, EventArgs e )
        {
        }

        /// <summary>
        /// A user-auth service gets the credential check, and a connection service gets the
        /// command-channel hook; other service types are ignored.
        /// </summary>
        void Session_ServiceRegistered( object sender, Elnenor.SSH.Services.SshService e )
        {
            Session session = (Session)sender;

            if( e is Elnenor.SSH.Services.UserauthService )
            {
                Elnenor.SSH.Services.UserauthService ssh = (Elnenor.SSH.Services.UserauthService)e;
                ssh.Userauth += new EventHandler<Elnenor.SSH.Services.UserauthArgs>( Service_Userauth );
            } else if( e is Elnenor.SSH.Services.ConnectionService )
            {
                Elnenor.SSH.Services.ConnectionService ssh = (Elnenor.SSH.Services.ConnectionService)e;
                ssh.CommandOpened += new EventHandler<Elnenor.SSH.Services.CommandRequestedArgs>( Service_CommandOpened );
            }
        }

        void Service_Userauth( object sender, Elnenor.SSH.Services.UserauthArgs e )
        {
            // Both values must equal the current settings exactly, using ordinal, case-sensitive
            // string comparison.
            e.Result = ( e.Username == m_LastRemoteSettings.UserName && e.Password == m_LastRemoteSettings.Password );
        }

        void Service_CommandOpened( object sender, Elnenor.SSH.Services.CommandRequestedArgs e )
        {
            ClientInfo info = new ClientInfo() { IsAuthenticated = true, Channel = e.Channel };

            ( (Elnenor.SSH.Services.Channel)e.Channel ).DataReceived += new EventHandler<byte[]>( Channel_DataReceived );
        }
        /// <summary>
        /// Delegate type needed so Control.Invoke can run Executor on the Invoker's thread.
        /// </summary>
        public delegate String Executer( String _command );

        String Executor( String _command )
        {
           return m_SCP.ExecuteCommand( _command );
        }
        /// <summary>
        /// Bytes arrive in arbitrary chunks, often one keystroke at a time, so text builds up in
        /// the channel's buffer and only complete lines are run.
        /// </summary>
        void Channel_DataReceived( object sender, byte[] e )
        {

            var ch = (Elnenor.SSH.Services.SessionChannel)sender;

            var dataBytes = e;
            if( dataBytes.Length == 0 )
                return;

            // Drops a DEL keystroke, and below drops the three-byte cursor-key sequences ESC [ A
            // through ESC [ D.
            if( dataBytes[0] == 127 )
                return;
            if( dataBytes.Length == 3 )
                if( dataBytes[0] == 27 && dataBytes[1] == '[' )
                {
                    byte eb = dataBytes[2];
                    if( eb > 64 && eb < 69 )
                        return;
                }

            try
            {
                String command = m_Encoding.GetString( dataBytes );
                // A lone backspace removes the last buffered character, for example "stat" becomes
                // "sta"; nothing is echoed back.
                if( command == "\b" )
                {
                    if( m_CommandBuffers.ContainsKey( ch.ServerChannelId ) )
                    {
                        command = m_CommandBuffers[ch.ServerChannelId];
                        if( command.Length > 0 )
                        {
                            m_CommandBuffers[ch.ServerChannelId] = command.Remove( command.Length - 1 );
                        }
                    }

                    return;
                }
                if( m_CommandBuffers.ContainsKey( ch.ServerChannelId ) )
                {
                    m_CommandBuffers[ch.ServerChannelId] += command;
                } else
                {
                    m_CommandBuffers.Add( ch.ServerChannelId, command );
                }
                // Runs every complete line in the buffer: "a\nb\nc" runs "a" and "b" and keeps "c"
                // for later data; an empty line (nPos 0) is just removed.
                while( true )
                {
                    int nPos = m_CommandBuffers[ch.ServerChannelId].IndexOf( "\n" );
                    if( nPos < 0 )
                        break;

                    bool quitCommand = false;
                    if( nPos > 0 )
                    {
                        string srvCommand = m_CommandBuffers[ch.ServerChannelId].Substring( 0, nPos );
                        string resultString = null;

                        // Any line starting with "quit" in any letter case, such as "Quit now",
                        // sends the farewell text and then closes the channel.
                        if( srvCommand.ToLowerInvariant().StartsWith( "quit" ) )
                        {
                            resultString =  "Goodbuy";
                            quitCommand = true;
                        }

                        if( resultString == null )
                        {
                            if( Invoker != null )
                            {
                                // Invoke blocks this SSH thread until the command finishes on the
                                // control's UI thread.
                                resultString = (string)Invoker.Invoke( new Executer( Executor ), new object[] { srvCommand } );
                            } else
                            {
                                resultString = m_SCP.ExecuteCommand( srvCommand );
                            }
                        }

                        if( resultString != null )
                        {
                            // Each result is followed by "\n\r" for the client terminal.
                            dataBytes = m_Encoding.GetBytes( resultString + "\n\r" );
                            ch.SendData( dataBytes );

                            if( quitCommand == true )
                            {
                                try
                                {
                                    ch.SendClose();
                                    return;
                                } catch
                                {
                                }
                                return;
                            }
                        } else
                        {
                            // A null result from the parser is answered with this text, which has
                            // no line ending.
                            dataBytes = m_Encoding.GetBytes( "End of command." );
                            ch.SendData( dataBytes );
                        }
                    }
                    // Removes the processed line together with its newline character.
                    m_CommandBuffers[ch.ServerChannelId] = m_CommandBuffers[ch.ServerChannelId].Remove( 0, nPos + 1 );
                }
            }
            catch (Exception exc)
            {
                // On failure, drops text up to and including the first newline (or the whole
                // buffer if it has none) so the failing line is not run again, then tells the
                // client; errors while sending are ignored.
                System.Console.WriteLine( "Error during executing command: " + exc.Message );
                string buffer;
                if( m_CommandBuffers.TryGetValue( ch.ServerChannelId, out buffer ) )
                {
                    int nPos = buffer.IndexOf( "\n" );
                    m_CommandBuffers[ch.ServerChannelId] = nPos < 0 ? String.Empty : buffer.Remove( 0, nPos + 1 );
                }
                try
                {
                    ch.SendData( m_Encoding.GetBytes( "Error during executing command: " + exc.Message + "\n\r" ) );
                } catch
                {
                }
            }
        }
    }
}
