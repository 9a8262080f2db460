/*
 * Runs network-client mode (mode 3) against local listeners. Connect answers 40 on success,
 * whether one client or two, and 41 on failure, when it also raises the connect event with some
 * text. Received text arrives untagged. A close by the server raises the disconnect event once
 * with "ip:port", after which sends fail. Both reconnect calls and CloseController raise no
 * disconnect event.
 */
using Xunit;

namespace CommunicationController.Tests
{
    public class NetworkStreamModeTests : InFolder
    {
        [Fact]
        public void ClientReceivesSendsSeesTheServerCloseAndReconnects()
        {
            using (Plc plc = new Plc())
            {
                ComControl control = Open(Ini(3, "127.0.0.1", plc.Port, FreePort(), false));
                // Unlike client mode, the received text carries no "@ip:port" suffix.
                control.OnNetworkClient1RecieveMessageEvent += o => Events.Add("text " + o);
                control.OnNetworkClient1DisConnectEvent += o => Events.Add("closed " + o);
                control.InstantiationObject();
                Assert.Equal(40, control.Connect());

                plc.Write("READY");
                Assert.Equal("text READY", NextEvent());
                Assert.True(control.SendDataToPlc("abc"));
                Assert.Equal("abc", plc.ReadText(3));
                Assert.True(control.Client1SendDataToPlc(false, 12.34f));
                Assert.Equal(Frame("01", 1234, 0), plc.Read(18));

                plc.Close();
                Assert.Equal("closed 127.0.0.1:" + plc.Port, NextEvent());
                Assert.False(control.SendDataToPlc("lost"));

                // Called without arguments, ReconnectClient1 uses the address the control was
                // opened with.
                Assert.True(control.ReconnectClient1());
                plc.Write("again");
                Assert.Equal("text again", NextEvent());

                // Reconnecting a live client drops the old connection without a disconnect event.
                Assert.True(control.ReconnectClient1("127.0.0.1", plc.Port));
                Assert.True(plc.Ended);
                // The old connection has ended, so the listener accepts the new one.
                plc.Accept();
                Assert.True(control.SendDataToPlc("z"));
                Assert.Equal("z", plc.ReadText(1));

                control.CloseController();
                Assert.True(plc.Ended);
                // The list is empty because neither the live reconnect nor CloseController raised
                // a disconnect event.
                Assert.Empty(Events);
            }
        }

        [Fact]
        public void FailedConnectAnswers41AndRaisesTheConnectEvent()
        {
            ComControl control = Open(Ini(3, "127.0.0.1", FreePort(), FreePort(), false));
            control.OnNetworkClient1ConnectEvent += o => Events.Add((string)o);
            control.InstantiationObject();
            Assert.Equal(41, control.Connect());
            Assert.NotEmpty(NextEvent());
        }

        [Fact]
        public void DualClientsConnectAndSendToTheSecondPort()
        {
            using (Plc plc1 = new Plc())
            using (Plc plc2 = new Plc())
            {
                ComControl control = Open(Ini(3, "127.0.0.1", plc1.Port, plc2.Port, true));
                control.InstantiationObject();
                // Two clients in this mode still answer 40, unlike the 10 of client mode.
                Assert.Equal(40, control.Connect());
                Assert.True(control.Client2SendDataToPlc(true, 1f));
                Assert.Equal(Frame("00", 100, 0), plc2.Read(18));
                control.CloseController();
            }
        }
    }
}
