/*
 * Runs client mode (mode 0) against local listeners. The tests cover received text tagged with the
 * sender's address, raw text and 18-byte frames sent out, two clients sending to their own ports,
 * the apply button reconnecting, and the background receive thread of SocketClient. Each
 * ComControl is opened from INI text, and InstantiationObject is called before Connect. A
 * successful Connect answers 0 with one client and 10 with two. It answers 1 when nobody listens.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace CommunicationController.Tests
{
    public class ClientModeTests : InFolder
    {
        [Fact]
        public void ClientReceivesSendsTheFrameAndClosesWithTheController()
        {
            using (Plc plc = new Plc())
            {
                // The last argument false leaves the second client off, so only the first port is
                // used.
                ComControl control = Open(Ini(0, "127.0.0.1", plc.Port, FreePort(), false));
                control.OnClient1RecieveMessageEvent += o => Events.Add((string)o);
                control.OnClient1RecieveMessageEvent += o => { if (((string)o).StartsWith("BAD")) throw new InvalidOperationException(); };
                control.InstantiationObject();
                // One client connected in client mode answers 0.
                Assert.Equal(0, control.Connect());

                // A handler that throws doesn't stop later text.
                plc.Write("BAD");
                Assert.Equal("BAD@127.0.0.1:" + plc.Port, NextEvent());
                plc.Write("READY");
                Assert.Equal("READY@127.0.0.1:" + plc.Port, NextEvent());
                Assert.True(control.SendDataToPlc("abc"));
                Assert.Equal("abc", plc.ReadText(3));
                // The flag true puts "00" in the frame and false puts "01". The float is carried
                // times 100: 12.34 becomes 1234. Each frame is 18 bytes.
                Assert.True(control.Client1SendDataToPlc(true, 12.34f));
                Assert.Equal(Frame("00", 1234, 0), plc.Read(18));

                // Closing the controller ends the listener's connection and writes CommParam.INI,
                // including the serial port index.
                control.CloseController();
                Assert.True(plc.Ended);
                Assert.Contains("PortNameSelectedIndex=", File.ReadAllText("CommParam.INI"));
            }
        }

        [Fact]
        public void DualClientsSendToTheirOwnPorts()
        {
            using (Plc plc1 = new Plc())
            using (Plc plc2 = new Plc())
            {
                ComControl control = Open(Ini(0, "127.0.0.1", plc1.Port, plc2.Port, true));
                control.InstantiationObject();
                // Two clients in client mode answer 10 instead of 0.
                Assert.Equal(10, control.Connect());

                // Only plc2 gets this frame: flag false gives "01", and 5.5 times 100 gives 550.
                Assert.True(control.Client2SendDataToPlc(false, 5.5f));
                Assert.Equal(Frame("01", 550, 0), plc2.Read(18));

                // The hidden 发送 button sends an OK frame of 1111.1111 to both.
                Click(control, "button1");
                // 1111.1111 times 100 is 111111.11, and the frame carries 111111.
                Assert.Equal(Frame("00", 111111, 0), plc1.Read(18));
                Assert.Equal(Frame("00", 111111, 0), plc2.Read(18));
                control.CloseController();
            }
        }

        [Fact]
        public void ApplyConnectsWithTheEditedPanelAndClosesTheEarlierConnection()
        {
            using (Plc plc = new Plc())
            {
                ComControl control = Open(Ini(0, "127.0.0.1", FreePort(), FreePort(), false));
                // The port is typed into the panel, so the apply button connects with the edited
                // text rather than the INI value.
                Find<TextBox>(control, "txtb_Port1").Text = plc.Port.ToString();
                Click(control, "btn_apply");
                plc.Accept();
                // A second apply first ends the earlier connection, which the listener sees as
                // ended, then connects again.
                Click(control, "btn_apply");
                Assert.True(plc.Ended);
                plc.Accept();
                control.CloseController();
            }
        }

        [Fact]
        public void SocketClientReceivesInTheBackgroundAndStopsReportingAClosedConnection()
        {
            using (Plc plc = new Plc())
            {
                SocketClient client = new SocketClient();
                Assert.True(client.ConnectServer(IPAddress.Loopback, plc.Port));
                Assert.True(client.IsConnecting);
                // The receive thread is a private field, so reflection reads it to check that it
                // is a background thread.
                Thread receive = (Thread)typeof(SocketClient).GetField("_receiveThread", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(client);
                Assert.True(receive.IsBackground, "a foreground thread keeps the host from exiting");
                client.CloseClient();
                Assert.False(client.IsConnecting);
            }
        }

        [Fact]
        public void ConnectAnswersOneWhenNobodyListens()
        {
            ComControl control = Open(Ini(0, "127.0.0.1", FreePort(), FreePort(), false));
            control.InstantiationObject();
            // No listener on either port makes Connect answer 1.
            Assert.Equal(1, control.Connect());
        }
    }
}
