using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UCenterServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrinoVio.Tests
{
    /// <summary>
    /// Starts the stand-in service on a free loopback port and points the SDK at it as a proxy.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        private readonly StandInServer server;

        public ServiceFixture()
        {
            int port = FreePort();
            server = new StandInServer(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"));
            server.Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
        }

        /// <summary>
        /// Binding to port 0 lets the system pick an unused port, which is read back and released
        /// before returning.
        /// </summary>
        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            server.Stop();
        }
    }

    [CollectionDefinition("Service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture>
    {
    }
}
