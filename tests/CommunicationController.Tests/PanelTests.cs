/*
 * Drives the settings panel of ComControl by finding its controls by name, setting their
 * properties or clicking buttons. The tests check how INI parameters fill the panel, how mode
 * buttons switch groups and write WhichUse, and how the dual box shows the second port. They also
 * cover key filtering in text boxes, port and baud selection, saving and reopening, the defaults
 * button, and a bad IP answering -5.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace CommunicationController.Tests
{
    public class PanelTests : InFolder
    {
        [Fact]
        public void OpensWithTheParametersOfTheIni()
        {
            // Auto-connect and auto-reconnect lines are inserted before the IsDouble line. A
            // SerialPort section is appended with port index 0 and baud index 2.
            string ini = Ini(2, "127.0.0.9", 3001, 3002, true).Replace("IsDouble",
                "IsAutoConnect=True\nIsAutoReConnect=True\nIsDouble") + "[SerialPort]\nPortNameSelectedIndex=0\nBaudRateSelectedIndex=2\n";
            ComControl control = Open(ini);

            RegistryKey key = Registry.LocalMachine.OpenSubKey("Hardware\\DeviceMap\\SerialComm");
            // The expected port list comes from the registry's serial map, or just "COM1" when
            // that key is absent.
            string[] listed = key == null ? new[] { "COM1" } : key.GetValueNames().Select(n => (string)key.GetValue(n)).ToArray();
            ComboBox ports = Find<ComboBox>(control, "comb_PortName");
            Assert.Equal(listed, ports.Items.Cast<string>());
            Assert.Equal(0, ports.SelectedIndex);
            Assert.Equal(listed[0], control.MyPortName);

            Assert.True(Find<RadioButton>(control, "rb_UseSeriaport").Checked);
            // Serial mode enables groupBox1 and disables groupBox2. The other modes do the
            // reverse.
            Assert.True(Find<GroupBox>(control, "groupBox1").Enabled);
            Assert.False(Find<GroupBox>(control, "groupBox2").Enabled);
            Assert.Equal("127.0.0.9", Find<TextBox>(control, "txtb_IP").Text);
            Assert.Equal("3001", Find<TextBox>(control, "txtb_Port1").Text);
            Assert.Equal("3002", Find<TextBox>(control, "txtb_Port2").Text);
            // Baud index 2 shows 19200.
            Assert.Equal("19200", Find<ComboBox>(control, "comb_BaudRate").Text);
            Assert.True(Find<CheckBox>(control, "chk_IsDouble").Checked);
            Assert.True(Find<CheckBox>(control, "chk_AutoConnect").Checked);
            Assert.True(Find<CheckBox>(control, "chk_AutoReconnect").Checked);

            // A saved port that is no longer listed leaves the rest of the panel restored.
            control = Open(ini.Replace("PortNameSelectedIndex=0", "PortNameSelectedIndex=9"));
            Assert.Equal("19200", Find<ComboBox>(control, "comb_BaudRate").Text);
            Assert.True(Find<CheckBox>(control, "chk_AutoReconnect").Checked);
        }

        [Fact]
        public void EachModeButtonEnablesItsGroupAndWritesWhichUse()
        {
            ComControl control = Open(Ini(0, "127.0.0.1", 2002, 2003, false));
            OperateINIFile ini = new OperateINIFile("CommParam.INI");
            // Each radio button maps to a mode and the number written to the INI: serial port 2,
            // network client 3, client 0.
            var modes = new[] {
                new { Button = "rb_UseSeriaport", Mode = ComControl.WhichModeUse.serialPort, Use = 2, Serial = true },
                new { Button = "rb_UseNetSteamClient", Mode = ComControl.WhichModeUse.networkClient, Use = 3, Serial = false },
                new { Button = "rb_UseClient", Mode = ComControl.WhichModeUse.client, Use = 0, Serial = false },
            };
            foreach (var mode in modes)
            {
                Find<RadioButton>(control, mode.Button).Checked = true;
                Assert.Equal(mode.Mode, control.WhichUse);
                // WhichUse is read straight back from the INI, so checking a radio button writes
                // it at once.
                Assert.Equal(mode.Use, ini.ReadInt("ConmmunicationParam", "WhichUse", -1));
                Assert.Equal(mode.Serial, Find<GroupBox>(control, "groupBox1").Enabled);
                Assert.Equal(!mode.Serial, Find<GroupBox>(control, "groupBox2").Enabled);
            }
        }

        [Fact]
        public void DualBoxShowsAndHidesPort2()
        {
            ComControl control = Open(Ini(0, "127.0.0.1", 2002, 2003, false));
            CheckBox dual = Find<CheckBox>(control, "chk_IsDouble");
            TextBox port2 = Find<TextBox>(control, "txtb_Port2");
            // With dual off, the second port box is hidden.
            Assert.False(port2.Visible);
            dual.Checked = true;
            Assert.True(port2.Visible);
            dual.Checked = false;
            Assert.False(port2.Visible);
        }

        [Fact]
        public void TextBoxesTakeDigitsPointAndBackspaceOnly()
        {
            TextBox ip = Find<TextBox>(Open(Ini(0, "127.0.0.1", 2002, 2003, false)), "txtb_IP");
            // Letters, minus and space are refused (Handled is true). Digits, the point and
            // backspace pass.
            foreach (char key in "a- ")
                Assert.True(Typed(ip, key).Handled);
            foreach (char key in "7.\b")
                Assert.False(Typed(ip, key).Handled);
        }

        private static KeyPressEventArgs Typed(TextBox box, char key)
        {
            KeyPressEventArgs e = new KeyPressEventArgs(key);
            // OnKeyPress is protected, so it is invoked through reflection to run the box's
            // KeyPress handlers.
            typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(box, new object[] { e });
            return e;
        }

        [Fact]
        public void PickingPortAndBaudRateSetsThem()
        {
            ComControl control = Open(Ini(2, "127.0.0.1", 2002, 2003, false));
            ComboBox ports = Find<ComboBox>(control, "comb_PortName");
            ports.SelectedIndex = ports.Items.Count - 1;
            Assert.Equal(ports.Items[ports.Items.Count - 1], control.MyPortName);
            Find<ComboBox>(control, "comb_BaudRate").SelectedItem = "115200";
            // MyBaudRate is unsigned, so it is compared with 115200u.
            Assert.Equal(115200u, control.MyBaudRate);
        }

        [Fact]
        public void AutoConnectAndAutoReconnectBoxesAreSaved()
        {
            ComControl control = Open(Ini(0, "127.0.0.1", 2002, 2003, false));
            Find<CheckBox>(control, "chk_AutoConnect").Checked = true;
            Find<CheckBox>(control, "chk_AutoReconnect").Checked = true;
            Assert.True(control.IsAutoConnect);
            Assert.True(control.IsAutoReconnect);
            Click(control, "btn_Save");

            // A newly constructed control already shows both saved flags without calling
            // LoadFormINI.
            ComControl reopened = new ComControl();
            Assert.True(reopened.IsAutoConnect);
            Assert.True(reopened.IsAutoReconnect);
        }

        [Fact]
        public void SavedParametersComeBack()
        {
            ComControl control = Open(Ini(0, "127.0.0.1", 2002, 2003, false));
            Find<TextBox>(control, "txtb_IP").Text = "127.0.0.5";
            Find<TextBox>(control, "txtb_Port1").Text = "3001";
            Find<TextBox>(control, "txtb_Port2").Text = "3002";
            Find<CheckBox>(control, "chk_IsDouble").Checked = true;
            Find<RadioButton>(control, "rb_UseNetSteamClient").Checked = true;
            Click(control, "btn_Save");

            ComControl reopened = new ComControl();
            // The IP, ports, dual flag and mode come back only after LoadFormINI.
            reopened.LoadFormINI();
            Assert.Equal("127.0.0.5", reopened.ServerIP);
            Assert.Equal(3001, reopened.Port1);
            Assert.Equal(3002, reopened.Port2);
            Assert.True(reopened.IsDouble);
            Assert.Equal(ComControl.WhichModeUse.networkClient, reopened.WhichUse);

            new OperateINIFile("CommParam.INI").WriteInt("ConmmunicationParam", "WhichUse", 2);
            // InitializationParam reads WhichUse again, so the 2 written just before gives
            // serialPort.
            reopened.InitializationParam();
            Assert.Equal(ComControl.WhichModeUse.serialPort, reopened.WhichUse);
        }

        [Fact]
        public void DefaultParametersButtonShowsTheDefaults()
        {
            ComControl control = Open(Ini(3, "127.0.0.1", 4001, 4002, true));
            // The defaults replace the INI's network-client, two-client setup with single client
            // mode.
            Click(control, "btn_DefaultParam");
            Assert.Equal("192.168.1.10", Find<TextBox>(control, "txtb_IP").Text);
            Assert.Equal("2002", Find<TextBox>(control, "txtb_Port1").Text);
            Assert.Equal("2003", Find<TextBox>(control, "txtb_Port2").Text);
            Assert.True(Find<RadioButton>(control, "rb_UseClient").Checked);
            Assert.Equal(ComControl.WhichModeUse.client, control.WhichUse);
            Assert.False(Find<CheckBox>(control, "chk_IsDouble").Checked);
        }

        [Fact]
        public void BadIpAnswersMinus5AndRaisesOnError()
        {
            // "300.1.1" isn't a valid IP, so Connect answers -5 and raises OnError.
            ComControl control = Open(Ini(0, "300.1.1", 2002, 2003, false));
            control.OnError += o => Events.Add(o.ToString());
            control.InstantiationObject();
            Assert.Equal(-5, control.Connect());
            Assert.NotEmpty(NextEvent());
        }
    }
}
