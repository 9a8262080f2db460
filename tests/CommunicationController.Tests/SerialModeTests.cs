/*
 * Tests serial mode over a pair of connected serial ports named, separated by a space, in the
 * VIRTUAL_COM variable. The control opens the first port, and the test reads the second one at
 * 9600. Text "AB 01" arrives as the four ASCII bytes "AB01", and a frame arrives as 18 bytes.
 * After DisConnect, sends answer false.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace CommunicationController.Tests
{
    /// <summary>
    /// Runs on the virtual serial port pair of stubs/serial/with-virtual-com.
    /// </summary>
    public class SerialModeTests : InFolder
    {
        [Fact]
        public void SendsTextAndTheFrameToTheOtherEndUntilDisconnected()
        {
            // A missing variable gives "", which splits into one element, so the assertion below
            // fails with its message.
            string[] ends = (Environment.GetEnvironmentVariable("VIRTUAL_COM") ?? "").Split(' ');
            Assert.True(ends.Length == 2, "run the tests through stubs/serial/with-virtual-com");
            ComControl control = Open(Ini(2, "127.0.0.1", 2002, 2003, false) + "[SerialPort]\nPortNameSelectedIndex=0\nBaudRateSelectedIndex=1\n");
            Assert.Equal(ends, Find<ComboBox>(control, "comb_PortName").Items.Cast<string>());
            control.InstantiationObject();
            // A serial connection answers 20.
            Assert.Equal(20, control.Connect());

            using (SerialPort other = new SerialPort(ends[1], 9600) { ReadTimeout = 5000 })
            {
                other.Open();
                Assert.True(control.SendDataToPlc("AB 01"));
                // The space in "AB 01" is not sent: four bytes arrive, "AB01".
                Assert.Equal("AB01", Encoding.ASCII.GetString(Read(other, 4)));
                Assert.True(control.Client1SendDataToPlc(true, 12.34f));
                Assert.Equal(Frame("00", 1234, 0), Read(other, 18));
            }

            Assert.True(control.DisConnect());
            Assert.False(control.SendDataToPlc("AB"));
        }

        /// <summary>
        /// SerialPort.Read may return fewer bytes than asked, so Read loops until it has count
        /// bytes. With ReadTimeout 5000, a wait longer than 5 seconds throws TimeoutException.
        /// </summary>
        private static byte[] Read(SerialPort port, int count)
        {
            byte[] bytes = new byte[count];
            for (int got = 0; got < count; )
                got += port.Read(bytes, got, count - got);
            return bytes;
        }
    }
}
