/*
 * Wraps one serial port so callers can open it, send bytes or text, and receive incoming data as
 * events. The constructor sets the line parameters and hooks the port's receive and error events.
 * OpenSerialPort must succeed before sends work; incoming data is decoded as UTF-8 and passed to
 * OnReceivedComplete. Failures while opening or receiving are swallowed, while send failures go to
 * OnSendError.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO.Ports;

namespace CommunicationController.Serialports
{
    class MySerialPort
    {
        public event ConnectEventHandler OnSPOpen;
        public event SendMessageEventHandler OnSendError;
        public event RecieveMessageEventHandler OnReceivedComplete;
        public event RecieveMessageEventHandler OnReceivedError;

        #region PROPERTIES
        public bool IsOpened
        { get { return _sp.IsOpen; } }
        #endregion

        #region FIELDS
        private SerialPort _sp;
        private bool _isOpen;
        private string _recMsg;
        #endregion

        #region METHODS
        /// <summary>
        /// The defaults give COM1 at 9600 baud with 8 data bits, no parity and one stop bit;
        /// nothing is opened here.
        /// </summary>
        public MySerialPort(string portName = "COM1", uint baudRate = 9600, Parity parity = Parity.None, Int32 dataBits = 8, StopBits stopBits = StopBits.One)
        {
            _sp = new SerialPort();
            _sp.PortName = portName;   // 串口
            _sp.BaudRate = (Int32)baudRate;   // 波特率
            _sp.Parity = parity;   //校验方式
            _sp.DataBits = dataBits;   //数据位
            _sp.StopBits = stopBits;   //停止位

            //绑定事件
            _sp.DataReceived += new SerialDataReceivedEventHandler(sp_DataReceived);
            _sp.ErrorReceived += new SerialErrorReceivedEventHandler(sp_ErrorReceived);
        }

        /// <summary>
        /// 打开或关闭串口
        /// </summary>
        public void OpenSerialPort()
        {
            try
            {
                // A closed port is opened and both buffers are emptied; an open one is closed and
                // reopened without emptying them. Errors such as a missing or busy port are
                // swallowed, so check IsOpened afterwards.
                if (!_sp.IsOpen)
                {
                    _sp.Open();
                    _sp.DiscardInBuffer();
                    _sp.DiscardOutBuffer();
                }
                else
                {
                    _sp.Close();
                    _sp.Open();
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// 接收数据
        /// </summary>
        private void sp_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // SerialPort raises this event on its own thread, not the UI thread, so handlers
                // that touch Windows Forms controls must marshal with Invoke. Each event's bytes
                // are decoded separately, so one message can arrive split over several calls.
                Byte[] receivedData = new Byte[_sp.BytesToRead];
                Int32 readLen = _sp.Read(receivedData, 0, receivedData.Length);
                if (readLen != 0)
                {
                    _recMsg = Encoding.UTF8.GetString(receivedData);
                    if (OnReceivedComplete != null)
                    {
                        OnReceivedComplete(_recMsg);
                    }
                }
            }
            catch (Exception ex)
            { }
        }

        private void sp_ErrorReceived(object sender, SerialErrorReceivedEventArgs e)
        { }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="msg"></param>
        public Boolean SerialPortSend(Byte[] msg)
        {
            try
            {
                // An empty array returns false without writing. A closed port makes Write throw,
                // which is reported through OnSendError.
                if (msg.Length == 0)
                    return false;
                else
                {
                    _sp.Write(msg, 0, msg.Length);
                    return true;
                }
            }
            catch (Exception ex)
            {
                if (OnSendError != null)
                {
                    OnSendError(ex);
                }
                return false;
            }
        }

        public Boolean SerialPortSend(String msg)
        {
            try
            {
                if (msg != "" && _sp != null)
                {
                    // Spaces are removed, and each remaining character becomes one byte holding
                    // its character code, not a parsed hex value: "AB 01" sends 0x41 0x42 0x30
                    // 0x31. A character above code 255 makes Convert.ToByte throw, which goes to
                    // OnSendError.
                    msg = msg.Replace(" ", "");
                    Byte[] data = new Byte[msg.Length];

                    Char[] dataSource = msg.ToCharArray();

                    for (Int32 i = 0; i < msg.Length; i++)
                    {
                        data[i] = Convert.ToByte(dataSource[i]);
                    }
                    _sp.Write(data, 0, data.Length);

                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                if (OnSendError != null)
                {
                    OnSendError(ex);
                }

                return false;
            }
        }

        public void CloseSerialPort()
        {
            if (_sp != null)
            {
                // Acts only on an open port: it empties both buffers, then closes and disposes it.
                if (_sp.IsOpen)
                {
                    _sp.DiscardInBuffer();
                    _sp.DiscardOutBuffer();
                    _sp.Close();
                    _sp.Dispose();
                }
            }
        }
        #endregion
    }
}
