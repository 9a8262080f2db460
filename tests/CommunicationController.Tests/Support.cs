/*
 * Gives each test its own temporary working folder, writes the CommParam.INI that a new ComControl
 * reads from it, and offers helpers to find and click controls, wait for events, build result
 * frames and pick free ports. Plc stands in for the device as a loopback TCP listener that tests
 * write to and read from. The constructor switches the current directory before Open writes the
 * INI there, and Dispose switches back and deletes the folder.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace CommunicationController.Tests
{
    /// <summary>
    /// Each test runs in a new folder of its own, where the control keeps CommParam.INI.
    /// </summary>
    public abstract class InFolder : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this keeps the directory from
        /// before the switch.
        /// </summary>
        private readonly string _previous = Directory.GetCurrentDirectory();
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "cc-test-" + Guid.NewGuid().ToString("N"));
        protected readonly BlockingCollection<string> Events = new BlockingCollection<string>();

        protected InFolder()
        {
            Directory.CreateDirectory(Folder);
            Directory.SetCurrentDirectory(Folder);
        }

        public void Dispose()
        {
            // Switches back first, because Windows will not delete a directory that is the
            // process's current directory.
            Directory.SetCurrentDirectory(_previous);
            Directory.Delete(Folder, true);
        }

        protected string NextEvent()
        {
            string e;
            // Waits up to five seconds, then fails the test with a message instead of hanging.
            Assert.True(Events.TryTake(out e, 5000), "no event came");
            return e;
        }

        protected static string Ini(int use, string ip, int port1, int port2, bool dual)
        {
            return "[ConmmunicationParam]\nWhichUse=" + use + "\nIsDouble=" + dual +
                "\n[Client]\nSeverIP=" + ip + "\nPort=" + port1 + "\nPort2=" + port2 + "\n";
        }

        /// <summary>
        /// Writes CommParam.INI and opens the panel on it, as a host does.
        /// </summary>
        protected static ComControl Open(string ini)
        {
            File.WriteAllText("CommParam.INI", ini);
            return new ComControl();
        }

        protected static T Find<T>(Control control, string name) where T : Control
        {
            // Searches nested children too; Single throws unless exactly one control has that
            // name.
            return (T)control.Controls.Find(name, true).Single();
        }

        protected static void Click(Control control, string name)
        {
            // OnClick is protected, so it is invoked through reflection to raise Click on the
            // button directly.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Find<Button>(control, name), new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// The result frame of job 13.
        /// </summary>
        protected static byte[] Frame(string result, int height1, int height2)
        {
            // Each height is written most significant byte first on little-endian hosts; 258
            // becomes 00 00 01 02.
            return Encoding.ASCII.GetBytes(":01RT" + result)
                .Concat(BitConverter.GetBytes(height1).Reverse())
                .Concat(BitConverter.GetBytes(height2).Reverse())
                .Concat(Encoding.ASCII.GetBytes("EN\r")).ToArray();
        }

        protected static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // Port 0 lets the system choose a port, which is read back before the listener stops.
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }

    /// <summary>
    /// A PLC on loopback: a listener and the connection it accepted last.
    /// </summary>
    public sealed class Plc : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private TcpClient _client;

        public Plc()
        {
            _listener.Start();
        }

        public int Port
        {
            get { return ((IPEndPoint)_listener.LocalEndpoint).Port; }
        }

        private NetworkStream Stream
        {
            get
            {
                // The first use of the stream waits for a connection if none was accepted yet.
                if (_client == null)
                    Accept();
                return _client.GetStream();
            }
        }

        public void Accept()
        {
            // Only the latest connection is kept; an earlier one is closed.
            if (_client != null)
                _client.Close();
            var accept = _listener.AcceptTcpClientAsync();
            Assert.True(accept.Wait(5000), "nobody connected");
            _client = accept.Result;
            // Makes a read that gets no data throw after five seconds rather than block.
            _client.ReceiveTimeout = 5000;
        }

        public void Write(string text)
        {
            byte[] bytes = Encoding.Default.GetBytes(text);
            Stream.Write(bytes, 0, bytes.Length);
        }

        public byte[] Read(int count)
        {
            byte[] bytes = new byte[count];
            // Read may return fewer bytes than asked for, so it loops; zero means the peer closed.
            for (int got = 0, n; got < count; got += n)
                Assert.True((n = Stream.Read(bytes, got, count - got)) > 0, "the connection ended");
            return bytes;
        }

        public string ReadText(int count)
        {
            return Encoding.Default.GetString(Read(count));
        }

        /// <summary>
        /// Whether the client ended the connection.
        /// </summary>
        public bool Ended
        {
            // Consumes one byte if data arrives (then false); with no data, the read throws after
            // the receive timeout.
            get { return Stream.Read(new byte[1], 0, 1) == 0; }
        }

        /// <summary>
        /// The PLC ends the connection.
        /// </summary>
        public void Close()
        {
            _client.Close();
            // Clearing the client makes the next stream use accept a new connection.
            _client = null;
        }

        public void Dispose()
        {
            if (_client != null)
                _client.Close();
            _listener.Stop();
        }
    }
}
