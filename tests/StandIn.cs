using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Ralvira;
using RalviraService;

namespace VeltaLix.Tests
{
    /// <summary>
    /// The Ralvira service stand-in on a free loopback port, seeded from seed.json.
    /// </summary>
    public sealed class StandIn : IDisposable
    {
        private readonly RalviraServer _server;

        public StandIn()
        {
            // Port 0 lets the OS pick a free port; the probe is stopped so that HttpListener can
            // bind the same one.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/services";
            probe.Stop();
            // seed.json is read from the test output folder, so it has to be copied there with the
            // build.
            _server = new RalviraServer(Url, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json")));
            _server.Start();
        }

        public string Url { get; private set; }

        public T PointAt<T>(T controller) where T : RalviraController
        {
            // BaseApiServiceUrl counts only under Custom, as RalviraApiSettingsTests shows.
            controller.ApiSettings.Environment = RalviraEnvironment.Custom;
            controller.ApiSettings.BaseApiServiceUrl = Url;
            return controller;
        }

        public void Dispose()
        {
            _server.Dispose();
        }
    }
}
