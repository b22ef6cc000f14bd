// The SSH server library the remote control files name (Elnenor.SSH), not in the repository:
// only the members its callers use (SSHControlService, FrmSSHControlSettings), handed on to the
// Microsoft.DevTunnels.Ssh package, which does the protocol work. DSS host keys are generated but
// not served (the package has no DSA).
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;
using Elnenor.SSH.Services;
using Microsoft.DevTunnels.Ssh;
using Microsoft.DevTunnels.Ssh.Algorithms;
using Microsoft.DevTunnels.Ssh.Events;

namespace Elnenor.SSH
{
    public static class SSHConstants
    {
        public const string RSA = "ssh-rsa";
        public const string DSS = "ssh-dss";
    }

    public static class KeyUtils
    {
        /// <summary>
        /// A new private key of the given type, as the XML string AddHostKey takes.
        /// </summary>
        public static string GeneratePrivateKey(string type)
        {
            using (AsymmetricAlgorithm key = type == SSHConstants.DSS ? (AsymmetricAlgorithm)new DSACryptoServiceProvider(1024) : new RSACryptoServiceProvider(2048))
                return key.ToXmlString(true);
        }
    }

    public class StartingInfo
    {
        public IPAddress LocalAddress;
        public int Port;
        public string ServerBanner;

        public StartingInfo(IPAddress localAddress, int port, string serverBanner)
        {
            LocalAddress = localAddress;
            Port = port;
            ServerBanner = serverBanner;
        }
    }

    public class SshServer : IDisposable
    {
        // The package writes the signature algorithm's name into the RSA host key; clients expect
        // the key's own name ("ssh-rsa") there.
        class HostKeyPair : Rsa.KeyPair, IKeyPair
        {
            public HostKeyPair() : base(null) { }
            Microsoft.DevTunnels.Ssh.Buffer IKeyPair.GetPublicKeyBytes(string algorithmName) { return GetPublicKeyBytes(Rsa.KeyAlgorithmName); }
        }

        readonly StartingInfo m_Info;
        readonly List<IKeyPair> m_HostKeys = new List<IKeyPair>();
        Microsoft.DevTunnels.Ssh.Tcp.SshServer m_Server;

        public event EventHandler<Session> ConnectionAccepted;

        public SshServer(StartingInfo info)
        {
            m_Info = info;
        }

        public void AddHostKey(string type, string xml)
        {
            if (type != SSHConstants.RSA)
                return;
            var rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(xml);
            var key = new HostKeyPair();
            key.ImportParameters(rsa.ExportParameters(true));
            m_HostKeys.Add(key);
        }

        /// <summary>
        /// Listens on the port; returns once the socket is bound (a bind error is thrown here).
        /// </summary>
        public void Start()
        {
            m_Server = new Microsoft.DevTunnels.Ssh.Tcp.SshServer(new SshSessionConfiguration(), new System.Diagnostics.TraceSource("Elnenor.SSH"));
            m_Server.Credentials = new SshServerCredentials(m_HostKeys.ToArray());
            m_Server.SessionOpened += (s, e) => ConnectionAccepted?.Invoke(this, new Session(e));
            Task accepting = m_Server.AcceptSessionsAsync(m_Info.Port, m_Info.LocalAddress);
            if (accepting.IsFaulted)
                accepting.GetAwaiter().GetResult();
        }

        public void Stop()
        {
            if (m_Server != null)
                m_Server.Dispose();
            m_Server = null;
        }

        public void Dispose()
        {
            Stop();
        }
    }

    /// <summary>
    /// One client connection. Its user authentication and connection services are registered as
    /// soon as the caller has seen the session.
    /// </summary>
    public class Session
    {
        readonly SshServerSession m_Session;
        readonly UserauthService m_Userauth = new UserauthService();
        readonly ConnectionService m_Connection = new ConnectionService();
        bool m_Registered;

        public event EventHandler<KeyExchangeArgs> KeysExchanged;
        public event EventHandler<SshService> ServiceRegistered;
        public event EventHandler<EventArgs> Disconnected;

        internal Session(SshServerSession session)
        {
            m_Session = session;
            session.Authenticating += Session_Authenticating;
            session.ChannelOpening += (s, e) => e.Channel.Request += Channel_Request;
            session.Closed += (s, e) => Disconnected?.Invoke(this, EventArgs.Empty);
        }

        void Register()
        {
            if (m_Registered)
                return;
            m_Registered = true;
            KeysExchanged?.Invoke(this, new KeyExchangeArgs());
            ServiceRegistered?.Invoke(this, m_Userauth);
            ServiceRegistered?.Invoke(this, m_Connection);
        }

        void Session_Authenticating(object sender, SshAuthenticatingEventArgs e)
        {
            Register();
            if (e.AuthenticationType != SshAuthenticationType.ClientPassword)
                return;
            var args = new UserauthArgs(e.Username, e.Password);
            m_Userauth.OnUserauth(this, args);
            if (args.Result)
                e.AuthenticationTask = Task.FromResult(new ClaimsPrincipal());
        }

        void Channel_Request(object sender, SshRequestEventArgs<Microsoft.DevTunnels.Ssh.Messages.ChannelRequestMessage> e)
        {
            e.IsAuthorized = true;
            if (e.RequestType == "shell" || e.RequestType == "exec")
                m_Connection.OnCommandOpened(this, new CommandRequestedArgs(new SessionChannel((SshChannel)sender)));
        }
    }
}

namespace Elnenor.SSH.Services
{
    public class KeyExchangeArgs : EventArgs
    {
    }

    public abstract class SshService
    {
    }

    public class UserauthArgs : EventArgs
    {
        public string Username { get; private set; }
        public string Password { get; private set; }
        public bool Result { get; set; }

        public UserauthArgs(string username, string password)
        {
            Username = username;
            Password = password;
        }
    }

    public class UserauthService : SshService
    {
        public event EventHandler<UserauthArgs> Userauth;

        internal void OnUserauth(object sender, UserauthArgs e)
        {
            Userauth?.Invoke(sender, e);
        }
    }

    public class CommandRequestedArgs : EventArgs
    {
        public SessionChannel Channel { get; private set; }

        public CommandRequestedArgs(SessionChannel channel)
        {
            Channel = channel;
        }
    }

    public class ConnectionService : SshService
    {
        public event EventHandler<CommandRequestedArgs> CommandOpened;

        internal void OnCommandOpened(object sender, CommandRequestedArgs e)
        {
            CommandOpened?.Invoke(sender, e);
        }
    }

    public class Channel
    {
        protected readonly SshChannel m_Channel;
        // Sends run one after another, in the order they were asked for.
        Task m_Sending = Task.FromResult(0);

        public event EventHandler<byte[]> DataReceived;

        internal Channel(SshChannel channel)
        {
            m_Channel = channel;
            channel.DataReceived += (s, data) =>
            {
                byte[] bytes = data.ToArray();
                channel.AdjustWindow((uint)data.Count);
                DataReceived?.Invoke(this, bytes);
            };
        }

        public void SendData(byte[] data)
        {
            lock (this)
                m_Sending = m_Sending.ContinueWith(t => m_Channel.SendAsync(Microsoft.DevTunnels.Ssh.Buffer.From(data), CancellationToken.None)).Unwrap();
        }

        public void SendClose()
        {
            lock (this)
                m_Sending = m_Sending.ContinueWith(t => m_Channel.CloseAsync(CancellationToken.None)).Unwrap();
        }
    }

    public class SessionChannel : Channel
    {
        internal SessionChannel(SshChannel channel) : base(channel)
        {
        }

        public uint ServerChannelId
        {
            get { return m_Channel.ChannelId; }
        }
    }
}
