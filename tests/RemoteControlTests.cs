using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Elnenor.Utility;
using Engine.Settings;
using Xunit;

namespace SyvoRix.Tests
{
    public class RemoteControlTests
    {
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        // The Telnet shell's carrier admits only clients within the range it is opened with: the
        // default range of the settings (192.168.x.x) turns a 127.0.0.1 client away, a range set to
        // 127.0.0.1 admits it.
        [Theory]
        [InlineData(null, false)]
        [InlineData("127.0.0.1-127.0.0.1", true)]
        public void Carrier_AdmitsOnlyClientsInTheSetRange(string range, bool admitted)
        {
            var settings = new MI2RemoteSettings();
            if (range != null)
                settings.ClientIPRange = range;
            var accepted = new ManualResetEvent(false);
            string acceptedIP = null;
            var carrier = new CASCarrier(CASModes.Server__Regular);
            carrier.CommunicationEvent += (s, type, info) =>
            {
                if (type == CASCarrier.CommunicationEvents.ClientAccepted)
                {
                    acceptedIP = info.IP;
                    accepted.Set();
                }
            };
            try
            {
                carrier.Open(FreePort(), true, new List<string> { settings.ClientIPRange });
                using (var client = new TcpClient())
                {
                    client.Connect(IPAddress.Loopback, carrier.Port);
                    Assert.Equal(admitted, accepted.WaitOne(3000));
                    if (admitted)
                    {
                        Assert.Equal("127.0.0.1", acceptedIP);
                    }
                    else
                    {
                        // Turned away: the server side closed the connection.
                        client.ReceiveTimeout = 3000;
                        Assert.Equal(0, client.GetStream().Read(new byte[1], 0, 1));
                    }
                }
            }
            finally
            {
                carrier.Dispose();
            }
        }
    }
}
