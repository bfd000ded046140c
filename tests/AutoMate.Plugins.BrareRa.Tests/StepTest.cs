using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;

namespace AutoMate.Plugins.BrareRa.Tests
{
    /// <summary>
    /// Runs AML steps through the host's step runner against a Skybot server stand-in of its own,
    /// with the session "s1" open on it.
    /// </summary>
    public abstract class StepTest : IDisposable
    {
        /// <summary>
        /// Built once and shared by every test instance, from the plugin assembly that contains
        /// SkybotAction.
        /// </summary>
        private static readonly StepRunner Runner = new StepRunner(typeof(SkybotAction).Assembly);

        /// <summary>
        /// Each test gets its own port and its own server, so tests never share records or
        /// sessions.
        /// </summary>
        protected readonly int Port = FreePort();
        protected readonly SkybotServer.SkybotServer Server;
        protected readonly TaskContext Context = new TaskContext();

        protected StepTest()
        {
            // Every test reloads seed.xml from the output directory, so each one starts from the
            // same records whatever earlier tests changed.
            Server = new SkybotServer.SkybotServer(Port, "ops", "secret", 3, Path.Combine(AppContext.BaseDirectory, "seed.xml"), TextWriter.Null);
            Server.Start();
            // Every derived test can use session "s1" without connecting first.
            Run($"ACTIVITY='connect_skybot' SESSION='s1' IP='127.0.0.1' PORT='{Port}' USERNAME='ops' Password='secret'");
        }

        public void Dispose()
        {
            Server.Dispose();
        }

        /// <summary>
        /// Runs the AMSKYBOT step with these attributes.
        /// </summary>
        protected void Run(string attributes)
        {
            // The attributes are pasted into XML unescaped, so values containing & or < must be
            // passed already escaped. Step descriptions are discarded.
            Runner.Run(XElement.Parse($"<AMSKYBOT {attributes} />"), Context, description => { });
        }

        protected string[] Column(string dataset, string column)
        {
            // Every cell is cast to string, so a column holding another type throws here.
            return Context.Datasets[dataset].Rows.Cast<DataRow>().Select(row => (string)row[column]).ToArray();
        }

        private static int FreePort()
        {
            // Port 0 lets the OS pick a free loopback port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
