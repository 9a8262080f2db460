//定义命名空间— CommunicationController
namespace CommunicationController {
    #region 引用命名空间
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO.Ports;
    using System.Text;
    using System.Windows.Forms;
    using Microsoft.Win32;
    using CommunicationController.Networks;
    using CommunicationController.Serialports;
    #endregion

    /// <summary>
    /// 通讯控制器，1）支持串口、客户端、服务器通讯模式的选择；
    /// 2）使用OperateINIFile类保存通讯相关的参数；
    /// 3）提供了数据发送的方法和接收数据的事件；
    /// </summary>
    public partial class ComControl : UserControl {
        /// <summary>
        /// 通讯模式的枚举，
        /// client：客户端，
        /// server：服务器，
        /// serialPort：串口通讯
        /// </summary>
        public enum WhichModeUse { client, server, serialPort, networkClient }

        #region 全局变量
        /// <summary>
        /// 通讯参数相关
        /// </summary>
        private string _serverIP;
        /// <summary>
        /// Ports are kept as the raw text read from the INI file or the text boxes. Convert.ToInt32
        /// parses them only when Connect runs or a Port property is read, so a non-numeric value
        /// raises its exception there and not here.
        /// </summary>
        private string _port1;
        private string _port2;

        private bool _isConnect;// 是否已经成功连接
        private bool _isUseComm; // 是否使用通讯
        /// <summary>
        /// Mirrors chk_AutoConnect. It is read from and saved to the INI file, and InitControl
        /// pushes it back into the check box.
        /// </summary>
        private bool _isAutoConnect; // 是否自动连接
        /// <summary>
        /// Created in the constructor before LoadFormINI runs. Every INI read and write in this
        /// class goes through this instance, including the writes made by the mode radio-button
        /// handlers, so it must exist before any of those buttons changes state.
        /// </summary>
        private OperateINIFile _ini;

        /// <summary>
        /// LoadFormINI sets it from the INI file, but comb_PortName_SelectedIndexChanged replaces
        /// it whenever the port combo's selection changes. After InitControl it therefore normally
        /// holds the text of the selected combo item.
        /// </summary>
        private string _portName;   // 串口名
        private UInt32 _baudRate;  // 波特率
        private Parity _parity; // 奇偶校验位
        private UInt16 _dataBits; // 数据位
        private StopBits _stopBits; // 停止位

        /// <summary>
        /// InstantiationObject builds the socket clients in client mode. The second one is created
        /// only when _isDouble was true at that time.
        /// </summary>
        private SocketClient _client1; //  客户端1
        private SocketClient _client2; //  客户端2  
        /// <summary>
        /// Built only in serial-port mode, and only when _portName is not empty.
        /// </summary>
        private MySerialPort _serialPort; // 串口通讯
        /// <summary>
        /// Built in networkClient mode; the second stream client is created only in double-client
        /// mode. The Reconnect methods use these two fields directly.
        /// </summary>
        private MyNetworkSteamClient _netClient1; // 网络流的客户端
        private MyNetworkSteamClient _netClient2; // 网络流的客户端

        /// <summary>
        /// Chooses the branch taken by InstantiationObject, Connect, the send methods and
        /// DisConnect. The INI file stores it as a number (client 0, server 1, serialPort 2,
        /// networkClient 3). LoadFormINI, InitializationParam, SaveToINI and the radio-button
        /// handlers all use this same mapping.
        /// </summary>
        private WhichModeUse _mode; // 通讯模式
        /// <summary>
        /// Taken from the INI file at load time, and from chk_IsDouble when the connect button is
        /// clicked. It decides whether a second client is created and whether Connect also uses
        /// Port2.
        /// </summary>
        private bool _isDouble; // 是否是双客户端

        /// <summary>
        /// Combo indexes saved alongside the port name and baud rate. InitControl uses them to
        /// restore the selections, and the combo change handlers then re-derive _portName and
        /// _baudRate from the selected text.
        /// </summary>
        private Int16 _portNameSelectedIndex;
        private Int16 _baudRateSelectedIndex;
        /// <summary>
        /// Number of serial ports FindCOM found in the registry. Connect refuses serial mode while
        /// this is zero.
        /// </summary>
        private Int32 _commNameCount; // 电脑中COM名数量
        private bool _isAutoReconnect;

        #endregion

        #region 事件定义
        /// <summary>
        /// Callers raise it with either a message string or an Exception object, so a handler
        /// should not assume a single argument type.
        /// </summary>
        public event ErrorEventHandler OnError;
        /// <summary>
        /// The receive events re-raise the data callbacks of the transport objects.
        /// InstantiationObject hooks them up each time it builds new objects.
        /// </summary>
        public event RecieveMessageEventHandler OnSerialPortRecieveMessageEvent; // 串口接收数据的事件 
        public event RecieveMessageEventHandler OnClient1RecieveMessageEvent; // 客户端接收服务器返回数据的事件
        public event RecieveMessageEventHandler OnClient2RecieveMessageEvent; // 客户端接收服务器返回数据的事件

        // 连接Network Client事件
        public event ConnectEventHandler OnNetworkClient1ConnectEvent;           // 连接到服务器的事件
        public event RecieveMessageEventHandler OnNetworkClient1RecieveMessageEvent;   // 客户端接收服务器发送过来数据的事件
        public event DisConnectEventHandler OnNetworkClient1DisConnectEvent;     // 断开服务器的事件

        public event ConnectEventHandler OnNetworkClient2ConnectEvent;           // 连接到服务器2的事件
        public event RecieveMessageEventHandler OnNetworkClient2RecieveMessageEvent;   // 客户端接收服务器2发送过来数据的事件
        public event DisConnectEventHandler OnNetworkClient2DisConnectEvent;     // 断开服务器2的事件

        #endregion

        #region 触发事件的函数
        /// <summary>
        /// 串口当接收到数据的时候，将向窗体发送一个OnSerialPortRecieve
        /// 如果窗体注册了该事件，那么该事件将会被调用。
        /// </summary>
        /// <param name="o"></param>
        private void OnSerialPortRecieve(object o) {
            // The null check avoids a NullReferenceException when nothing is subscribed. Every
            // raise helper below follows the same pattern.
            if (OnSerialPortRecieveMessageEvent != null) {
                OnSerialPortRecieveMessageEvent(o);
            }
        }

        /// <summary>
        /// 客户端2当接收到数据的时候，将向窗体发送一个OnClient2Recieve
        /// 如果窗体注册了该事件，那么该事件将会被调用。
        /// </summary>
        /// <param name="o"></param>
        private void OnClient2Recieve(object o) {
            if (OnClient2RecieveMessageEvent != null) {
                OnClient2RecieveMessageEvent(o);
            }
        }

        /// <summary>
        /// 客户端1当接收到数据的时候，将向窗体发送一个OnClient1Recieve
        /// 如果窗体注册了该事件，那么该事件将会被调用。
        /// </summary>
        /// <param name="o"></param>
        private void OnClient1Recieve(object o) {
            if (OnClient1RecieveMessageEvent != null)
                OnClient1RecieveMessageEvent(o);
        }

        /// <summary>
        /// 触发一个当客户端接收一个错误发生时的事件
        /// </summary>
        /// <param name="o"></param>
        private void OnNetworkClient1Error(object o) {
            if (OnNetworkClient1ConnectEvent != null)
                OnNetworkClient1ConnectEvent(o);
        }

        /// <summary>
        /// 触发一个当客户端接收到数据时发生的事件
        /// </summary>
        /// <param name="o"></param>
        private void OnNetworkClient1Recieve(object o) {
            if (OnNetworkClient1RecieveMessageEvent != null)
                OnNetworkClient1RecieveMessageEvent(o);
        }

        /// <summary>
        /// 断开服务器的事件
        /// </summary>
        /// <param name="o"></param>
        private void OnNetworkClient1DisConnect(object o) {
            if (OnNetworkClient1DisConnectEvent != null)
                OnNetworkClient1DisConnectEvent(o);
        }

        /// <summary>
        ///  触发一个当客户端接收一个错误发生时的事件
        /// </summary>
        /// <param name="o"></param>
        private void OnNetworkClient2Error(object o) {
            if (OnNetworkClient2ConnectEvent != null)
                OnNetworkClient2ConnectEvent(o);
        }

        /// <summary>
        /// 触发一个当客户端接收到数据时发生的事件
        /// </summary>
        /// <param name="o"></param>
        private void OnNetworkClient2Recieve(object o) {
            if(OnNetworkClient2RecieveMessageEvent != null)
                OnNetworkClient2RecieveMessageEvent(o);
        }

        /// <summary>
        /// 断开服务器的事件
        /// </summary>
        /// <param name="o"></param>
        private void OnNetworkClient2DisConnect(object o) {
            if (OnNetworkClient2DisConnectEvent != null)
                OnNetworkClient2DisConnectEvent(o);
        }
        #endregion

        #region Properties

        /// <summary>
        /// 服务器IP属性
        /// </summary>
        public string ServerIP {
            // Returns the field, not the text box. It changes only after the connect button,
            // LoadFormINI or the default-parameter button updates _serverIP.
            get { return _serverIP; }
        }

        /// <summary>
        /// 端口1号属性
        /// </summary>
        public int Port1 {
            // Convert.ToInt32 returns 0 for a null string. It throws FormatException for empty or
            // non-numeric text.
            get { return Convert.ToInt32(_port1); }
        }

        /// <summary>
        /// 端口2号属性
        /// </summary>
        public int Port2 {
            get { return Convert.ToInt32(_port2); }
        }

        /// <summary>
        /// 是否是双客户端
        /// </summary>
        public bool IsDouble {
            get { return _isDouble; }
        }

        /// <summary>
        /// 启用通讯选择的枚举
        /// </summary>
        public WhichModeUse WhichUse {
            // Setting this changes only the field. It neither updates the radio buttons nor
            // rebuilds the transport objects. DisConnect picks which objects to close by this
            // value, so close the current connection before changing it, then call
            // InstantiationObject and Connect.
            get { return _mode; }
            set { _mode = value; }
        }

        /// <summary>
        /// 启用通讯选择使能
        /// </summary>
        public bool IsUseComm {
            get { return _isUseComm; }
            set { _isUseComm = value; }
        }

        /// <summary>
        /// 自动连接
        /// </summary>
        public bool IsAutoConnect {
            get {
                return _isAutoConnect;
            }
            set {
                _isAutoConnect = value;
            }
        }

        /// <summary>
        /// 串口名属性
        /// </summary>
        public string MyPortName {
            get { return _portName; }
        }

        /// <summary>
        /// 波特率属性
        /// </summary>
        public UInt32 MyBaudRate {
            get { return _baudRate; }
        }

        /// <summary>
        /// Count of serial ports found by the most recent FindCOM call, which runs each time
        /// LoadFormINI does.
        /// </summary>
        public Int32 PortNameCount {
            get { return _commNameCount; }
        }

        /// <summary>
        /// 断线重连属性
        /// </summary>
        public bool IsAutoReconnect {
            // Read-only here. It changes through chk_AutoReconnect, the default-parameter button
            // or LoadFormINI.
            get {
                return _isAutoReconnect;
            }
        }

        #endregion

        /// <summary>
        /// An 18-byte ASCII template shared by the array-less send overloads and the test send
        /// button. ProductGuleRst overwrites bytes 5 to 14 and byte 17 in place, so each send
        /// leaves its values in this array for the next one.
        /// </summary>
        private byte[] _tempBytes = System.Text.Encoding.ASCII.GetBytes(":01RT00########EN#");
        /// <summary>
        /// Filled once by TraversalControls in the constructor, so that OnKeyPress can be attached
        /// to every text box.
        /// </summary>
        List<System.Windows.Forms.TextBox> textBoxList = new List<System.Windows.Forms.TextBox>();

        public ComControl() {
            // Must run first: the control fields are null until the designer code creates them,
            // and everything below reads or writes them.
            this.InitializeComponent();
            // Collects text boxes at every nesting depth, including the ones inside the three
            // group boxes.
            this.TraversalControls(this); // 遍历窗体中所有控件
            // 让textbox都增加按键按下响应函数
            for (int i = 0; i < textBoxList.Count; i++) {
                textBoxList[i].KeyPress += OnKeyPress;
            }
            // The INI object must exist before LoadFormINI runs and before the radio buttons below
            // change, because their CheckedChanged handlers write to it.
            _ini = new OperateINIFile("CommParam.INI");
            // Also runs FindCOM, so the port combo holds the registry's port list before
            // InitControl picks a saved index.
            this.LoadFormINI();
            // Setting Checked fires the matching CheckedChanged handler. That handler sets _mode
            // again, enables the right group box and writes WhichUse back to the INI file.
            // WinForms raises CheckedChanged only when the value actually changes, so in client
            // mode, where the designer already checked rb_UseClient, no handler runs.
            switch (_mode) {
                case WhichModeUse.client:
                    rb_UseSeriaport.Checked = false;
                    rb_UseClient.Checked = true;
                    rb_UseNetSteamClient.Checked = false;
                    rb_UseServer.Checked = false;
                    break;
                case WhichModeUse.networkClient:
                    rb_UseSeriaport.Checked = false;
                    rb_UseClient.Checked = false;
                    rb_UseNetSteamClient.Checked = true;
                    rb_UseServer.Checked = false;
                    break;
                case WhichModeUse.serialPort:
                    rb_UseSeriaport.Checked = true;
                    rb_UseClient.Checked = false;
                    rb_UseServer.Checked = false;
                    rb_UseNetSteamClient.Checked = false;
                    break;
                // Server mode and any unrecognised value end up here. The radio buttons keep their
                // designer state, with the client button checked.
                default:
                    if (OnError != null)
                        OnError("选择通讯模式有误");
                    break;
            }
            // 双客户端模式
            if (_isDouble) {
                // The check box and the Port2 box are set explicitly here. The check box's own
                // handler would do the same, but it fires only when the value changes, so this
                // also covers the case where the box already holds that value.
                this.chk_IsDouble.Checked = true;
                label8.Visible = true;
                txtb_Port2.Visible = true;
            } else {
                this.chk_IsDouble.Checked = false;
                label8.Visible = false;
                txtb_Port2.Visible = false;
            }
            // 最后再初始化控制
            InitControl();
        }

        /// <summary>
        /// 查找电脑中所有可用的串口并加入到组合框中
        /// </summary>
        private void FindCOM() {
            // Any registry error is reported through OnError and leaves the combo and
            // _commNameCount unchanged.
            try {
                // 打开远程机器基准 Windows 注册表项
                // HKEY_LOCAL_MACHINE  \Hardware\DeviceMap\SerialComm 对应于串行端口设备的项     
                RegistryKey rk1 =
                    Microsoft.Win32.Registry.LocalMachine.OpenSubKey(
                        "Hardware\\DeviceMap\\SerialComm");

                // When the key is absent, the combo keeps what it held (initially the designer's
                // single "COM1" entry) and _commNameCount is not changed.
                if (rk1 != null) {
                    // 检索包含与此项关联的所有值名称的字符串数组
                    string[] SerialPortName = rk1.GetValueNames();
                    // Clearing removes the designer's placeholder entry so the list matches the
                    // machine. Saved combo indexes refer to this order.
                    comb_PortName.Items.Clear(); // 首先清空ComboBox中已有的选项
                    foreach (string sValueName in SerialPortName) {
                        // 获取一个包含此项中与 name 关联的数据的对象
                        string sall = (string)rk1.GetValue(sValueName);
                        // The value's data, not its name, is what is shown as the port name.
                        comb_PortName.Items.Add(sall); // 将可用串口名显示到ComboBox控件上
                    }
                    // 如果没有可用的串口则报告错误信息
                    if (SerialPortName.Length <= 0) {
                        // This modal message box appears every time FindCOM runs and finds no
                        // registered port.
                        MessageBox.Show("此电脑无串口，将禁用串口连接");
                    }
                    // Connect checks this count before it opens a serial port.
                    _commNameCount = SerialPortName.Length;
                    rk1.Close();
                }
            } catch (System.Exception ex) {
                if (OnError != null)
                    OnError(ex.Message);
            }
        }

        /// <summary>
        /// 初始化控制属性
        /// </summary>
        private void InitControl() {
            // Errors here are passed to OnError as the exception object, for example a saved
            // baud-rate index outside 0 to 5. Any assignments after the failing one are skipped.
            try {
                // 初始化界面信息 显示IP地址和端口
                this.txtb_IP.Text = _serverIP;
                // The stored text is shown as it is. Text other than digits and dots can reach
                // these boxes only from the INI file or from code, because OnKeyPress filters
                // typing.
                this.txtb_Port1.Text = _port1;
                this.txtb_Port2.Text = _port2;

                // 保存的串口序号超出当前列出的串口时，不改变选择
                if (_portNameSelectedIndex < this.comb_PortName.Items.Count)
                    this.comb_PortName.SelectedIndex = _portNameSelectedIndex;

                // The port index above is checked against the item count, but this one is not.
                // When the selection changes, comb_BaudRate_SelectedIndexChanged replaces
                // _baudRate with the selected text; index 1, for example, gives 9600.
                this.comb_BaudRate.SelectedIndex = _baudRateSelectedIndex;
                // These three combos are disabled in the designer, and index 0 selects None, 8 and
                // 1. InstantiationObject uses Parity.None, 8 data bits and StopBits.One directly.
                this.comb_None.SelectedIndex = 0;
                this.comb_DataBit.SelectedIndex = 0;
                this.comb_StopBit.SelectedIndex = 0;



                // Group box 1 holds the serial settings and group box 2 the client settings. Only
                // the radio button's state is consulted here, not _mode.
                if (rb_UseSeriaport.Checked) {
                    groupBox1.Enabled = true;
                    groupBox2.Enabled = false;
                } else {
                    groupBox2.Enabled = true;
                    groupBox1.Enabled = false;
                }

                // Assigning Checked fires the check-box handlers only on a change, and they copy
                // the same value back into the fields.
                this.chk_AutoConnect.Checked = _isAutoConnect;


                this.chk_AutoReconnect.Checked = _isAutoReconnect;
            } catch (System.Exception ex) {
                if (OnError != null)
                    OnError(ex);
            }

        }

        /// <summary>
        /// 发送以字节数组形式
        /// </summary>
        /// <param name="b1"></param>
        /// <returns></returns>
        private byte[] ProductGuleRst(byte[] b1, bool bOK, float GLH1, float GLH2 = 0.0f) {
            // b1[5] and b1[6] become the ASCII codes of "00" when bOK is true and "01" otherwise.
            if (bOK) {
                b1[5] = 48;
                b1[6] = 48;
            }
            else {
                b1[5] = 48;
                b1[6] = 49;
            }
            
            // Scaling by 100 and casting truncates toward zero, so 12.345f gives 1234. If the
            // scaled value falls outside the Int32 range, the result is unspecified.
            int[] val = new int[] { (int)(GLH1 * 100), (int)(GLH2 * 100) };
            // BitConverter uses the machine's byte order. On a little-endian machine b11[3] is the
            // most significant byte, so the copies below write the value big-endian: 1234
            // (0x000004D2) becomes 00 00 04 D2 in b1[7..10].
            byte[] b11 = BitConverter.GetBytes(val[0]);

            b1[7] = b11[3];
            b1[8] = b11[2];
            b1[9] = b11[1];
            b1[10] = b11[0];

            // GLH2 defaults to 0 and every caller in this class passes 0.0f, so bytes 11 to 14 end
            // up zero.
            byte[] b12 = BitConverter.GetBytes(val[1]);
            b1[11] = b12[3];
            b1[12] = b12[2];
            b1[13] = b12[1];
            b1[14] = b12[0];
            // The last template byte is replaced with a carriage return. b1 must therefore hold at
            // least 18 bytes, or an IndexOutOfRangeException is thrown.
            b1[17] = 0x0d;

            // Returns the same array it was given, so callers see the changes in their own buffer
            // whether or not they use the result.
            return b1;
        }

        /// <summary>
        /// 遍历指定容器中所有的Control，
        /// 找出其中所有的TextBox
        /// </summary>
        /// <param name="container"></param>
        private void TraversalControls(Control container) {
            Control.ControlCollection crt;

            crt = container.Controls; // 把容器里所有控件放到集合里
            foreach (Control ctrl in crt) // 遍历集合里每一个控件
            {
                if (ctrl.Controls != null) // 递归调用本身，当一个控件不为空时
                {
                    // Each child is searched before its own type is checked, so text boxes nested
                    // inside group boxes are found as well.
                    this.TraversalControls(ctrl);
                    if (ctrl is TextBox) {
                        textBoxList.Add((TextBox)ctrl);
                    }
                }
            }
        }

        /// <summary>
        /// 文本输入框输入事件，使文本框只允许输入数字、退格键，将输入限制为小数
        /// 本文本除非需要精度较高，一般限制为整数即可。
        /// 在利用keychar代码判断时,Backspace键值为8,小数点.值是46;
        /// 根据数字键.8.退格键（BackSpace）.“.”（小数点）.5.6.7.8.9.“-”、“+”的ASCII码值得出完整代码
        /// 如果需要捕纳回车键(keyChar.Equals(Convert.ToChar(1)))，应该使用KeyDown事件，而不是KeyPress
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnKeyPress(object sender, KeyPressEventArgs e) {
            /// 编辑框只允许输入数字 退格键
            if ((e.KeyChar != 8) && (e.KeyChar != 46) && !Char.IsDigit(e.KeyChar)) {
                // Setting Handled discards the key. Only digits, backspace (8) and '.' (46) reach
                // the box, and '.' is kept because the IP box shares this handler.
                e.Handled = true;
            }
        }

        private void ComControl_Load(object sender, EventArgs e) {
            
        }

        #region RadioButton
        /// <summary>
        /// 串口网络流客户端通讯的RadioButton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rb_UseNetSteamClient_CheckedChanged(object sender, EventArgs e) {
            // Switching here only records the mode and saves it; no connection is made until
            // InstantiationObject and Connect run.
            if (rb_UseNetSteamClient.Checked) {
                groupBox1.Enabled = false;
                groupBox2.Enabled = true;
                // WhichUse is written to the INI file at once, without waiting for the save
                // button.
                _mode = WhichModeUse.networkClient;
                int use = 3; // 网络流客户端通讯

                // 写INI，使用TXT同样有效，这样写只是便于查看
                _ini.WriteInt("ConmmunicationParam", "WhichUse", use);
            } else {
                groupBox1.Enabled = true;
                groupBox2.Enabled = false;
            }


        }

        /// <summary>
        /// 客户端通讯的RadioButton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rb_UseClient_CheckedChanged(object sender, EventArgs e) {
            // Same pattern as the other mode buttons, writing 0 for client mode.
            if (rb_UseClient.Checked) {
                groupBox1.Enabled = false;
                groupBox2.Enabled = true;
                _mode = WhichModeUse.client;
                int use = 0; // 客户端通讯

                // 写INI，使用TXT同样有效，这样写只是便于查看
                _ini.WriteInt("ConmmunicationParam", "WhichUse", use);
            } else {
                groupBox1.Enabled = true;
                groupBox2.Enabled = false;
            }

        }

        /// <summary>
        /// 串口通讯的RadioButton
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rb_UseSeriaport_CheckedChanged(object sender, EventArgs e) {
            // Writes 2 for serial mode. Selecting it does not open the port.
            if (rb_UseSeriaport.Checked) {
                groupBox2.Enabled = false;
                groupBox1.Enabled = true;
                _mode = WhichModeUse.serialPort;
                int use = 2; // 串口通讯

                // 写INI，使用TXT同样有效，这样写只是便于查看
                _ini.WriteInt("ConmmunicationParam", "WhichUse", use);
            } else {
                groupBox1.Enabled = false;
                groupBox2.Enabled = true;
            }
        }
        #endregion

        #region chk_IsDouble

        /// <summary>
        /// 是否是双客户端，如果是双客户端，则将显示客户端2的端口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chk_IsDouble_CheckedChanged(object sender, EventArgs e) {
            // Only visibility changes here. _isDouble is copied from this check box when the
            // connect button is clicked, and SaveToINI reads the check box directly.
            if (chk_IsDouble.Checked) {
                this.label8.Visible = true;
                this.txtb_Port2.Visible = true;
            } else {
                this.label8.Visible = false;
                this.txtb_Port2.Visible = false;
            }
        }

        #endregion

        #region btn_apply

        /// <summary>
        /// 窗体中的Apply按钮，相当于连接服务器的作用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_apply_Click(object sender, EventArgs e) {
            // Copies the text boxes into the fields first, because InstantiationObject and Connect
            // read the fields, not the controls.
            _serverIP = this.txtb_IP.Text;
            _port1 = this.txtb_Port1.Text;
            _port2 = this.txtb_Port2.Text;
            _isDouble = this.chk_IsDouble.Checked;
            // Closes the previous connection of the current mode and builds new transport objects
            // before Connect runs. Connect's return code is not used here.
            this.InstantiationObject();
            this.Connect();
        }

        #endregion


        #region btn_Save

        /// <summary>
        /// 将通讯参数保存到INI文件中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_Save_Click(object sender, EventArgs e) {
            this.SaveToINI();
        }

        public void InitializationParam() {
            // A negative stored value, or one above 65535, makes Convert.ToUInt16 throw
            // OverflowException, which is not caught here. Any number other than 0 to 3 leaves
            // _mode unchanged.
            int use = Convert.ToUInt16(this._ini.ReadInt("ConmmunicationParam", "WhichUse", 0));

            switch (use) {
                case 0:
                    _mode = WhichModeUse.client;
                    break;
                case 1:
                    _mode = WhichModeUse.server;
                    break;
                case 2:
                    _mode = WhichModeUse.serialPort;
                    break;
                case 3:
                    _mode = WhichModeUse.networkClient;
                    break;
            }

            // LoadFormINI reads WhichUse again with a default of 3 and overwrites _mode. When the
            // key is missing, the mode therefore ends up as networkClient.
            this.LoadFormINI();
            this.InitControl();
            // Builds the transport objects but does not connect, so callers must call Connect
            // afterwards. This method does not update the radio buttons.
            InstantiationObject();
        }
        #endregion

        /// <summary>
        /// 自动连接的checkbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chk_AutoConnect_CheckedChanged(object sender, EventArgs e) {
            // Only the field changes here; it reaches the INI file on the next SaveToINI.
            _isAutoConnect = chk_AutoConnect.Checked;
        }

        #region OtherFunction

        /// <summary>
        /// 选择串口名
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comb_PortName_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                // A selection of -1, such as a saved index of -1 restored by InitControl, falls
                // back to "COM1".
                if (comb_PortName.SelectedIndex < 0)
                    _portName = "COM1";
                else
                    _portName = comb_PortName.SelectedItem.ToString();
            } catch (Exception t) {
                if (OnError != null)
                    OnError(t.Message);
            }
        }

        /// <summary>
        /// 选择波特率
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comb_BaudRate_SelectedIndexChanged(object sender, EventArgs e) {
            try {
                // With no selection the rate falls back to 9600. Otherwise the item text is
                // parsed, so the designer's list limits the possible values to 4800 through
                // 115200.
                if (comb_BaudRate.SelectedIndex < 0)
                    _baudRate = 9600;
                else
                    _baudRate = Convert.ToUInt32(comb_BaudRate.SelectedItem.ToString());
            } catch (Exception t) {
                if (OnError != null)
                    OnError(t.Message);
            }
        }

        #endregion

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e) {
            // Test send: both calls fill the shared _tempBytes with true and 1111.1111f, which
            // scales to 111111 (0x0001B207) in bytes 7 to 10.
            Client1SendDataToPlc(_tempBytes, true, 1111.1111f);
            // Returns false in serial or server mode. If no second client was created, the
            // NullReferenceException is caught and reported through OnError.
            Client2SendDataToPlc(_tempBytes, true, 1111.1111f);
        }

        /// <summary>
        /// 默认的通讯参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_DefaultParam_Click(object sender, EventArgs e) {
            // Resets the fields to built-in defaults, then pushes them into the controls. Nothing
            // is written to the INI file here except by the radio handler below.
            _mode = WhichModeUse.client;
            _serverIP = "192.168.1.10";

            _port1 = "2002";
            _port2 = "2003";

            _portName = "COM2";
            _baudRate = 9600;


            // If the client button was not already checked, its handler runs and saves WhichUse =
            // 0 to the INI file immediately.
            rb_UseClient.Checked = true;
            _isAutoConnect = true;
            _isAutoReconnect = false;

            // Index 1 in the baud-rate combo is "9600", which matches _baudRate above.
            _baudRateSelectedIndex = 1;

            // InitControl reselects the combos from the saved indexes. If the port selection
            // changes, _portName is replaced by the selected port text instead of staying "COM2".
            InitControl();
            // Unchecking fires chk_IsDouble_CheckedChanged, which hides the Port2 box. _isDouble
            // itself is left unchanged.
            chk_IsDouble.Checked = false;
        }

        private void chk_AutoReconnect_CheckedChanged(object sender, EventArgs e) {
            _isAutoReconnect = chk_AutoReconnect.Checked;
        }

        #region 数据读取与存储

        /// <summary>
        /// 从INI 中加载通讯参数
        /// </summary>
        public void LoadFormINI() {
            // FindCOM runs first, so the combo and _commNameCount reflect the machine before
            // InitControl applies a saved index.
            FindCOM();
            // 使用的通讯类型读取
            int use = Convert.ToUInt16(_ini.ReadInt("ConmmunicationParam", "WhichUse", 3));
            // Unknown numbers leave _mode at its previous value. The default of 3 selects
            // networkClient when the key is missing.
            switch (use) {
                case 0:
                    _mode = WhichModeUse.client;
                    break;
                case 1:
                    _mode = WhichModeUse.server;
                    break;
                case 2:
                    _mode = WhichModeUse.serialPort;
                    break;
                case 3:
                    _mode = WhichModeUse.networkClient;
                    break;
            }
            // Convert.ToBoolean accepts "True" or "False" in any letter case and throws
            // FormatException for other text. That exception is not caught in this method.
            _isUseComm = Convert.ToBoolean(_ini.ReadString("ConmmunicationParam", "IsUseComm", "True"));
            _isDouble = Convert.ToBoolean(_ini.ReadString("ConmmunicationParam", "IsDouble", "False"));
            _isAutoConnect = Convert.ToBoolean(_ini.ReadString("ConmmunicationParam", "IsAutoConnect", "False"));

            //  断线重连
            _isAutoReconnect = Convert.ToBoolean(_ini.ReadString("ConmmunicationParam", "IsAutoReConnect", "False"));

            // 客户端通讯IP地址和端口读取
            _serverIP = _ini.ReadString("Client", "SeverIP", "127.0.0.1");
            // Ports stay as strings and are checked only when Connect or a Port property parses
            // them.
            _port1 = _ini.ReadString("Client", "Port", "2002");
            _port2 = _ini.ReadString("Client", "Port2", "2003");

            // 串口通讯的端口号和波特率读取
            _portName = _ini.ReadString("SerialPort", "PortName", "COM1");
            // Convert.ToUInt32 throws for non-numeric or negative text. The value is normally
            // replaced later by the baud combo handler when InitControl changes the selection.
            _baudRate = Convert.ToUInt32(_ini.ReadString("SerialPort", "BaudRate", "9600"));
            // InitControl restores these indexes. A stored -1 means no selection, and SaveToINI
            // writes it whenever a combo has nothing selected.
            _portNameSelectedIndex = Convert.ToInt16(_ini.ReadString("SerialPort", "PortNameSelectedIndex", "0"));
            _baudRateSelectedIndex = Convert.ToInt16(_ini.ReadString("SerialPort", "BaudRateSelectedIndex", "0"));

        }

        /// <summary>
        /// 将通讯参数存储到INI 中
        /// </summary>
        public void SaveToINI() {
            // Maps _mode to the same numbers LoadFormINI reads. The initial 0 is kept for a value
            // outside the four members.
            int use = 0;
            switch (_mode) {
                case WhichModeUse.client:
                    use = 0;
                    break;
                case WhichModeUse.server:
                    use = 1;
                    break;
                case WhichModeUse.serialPort:
                    use = 2;
                    break;
                case WhichModeUse.networkClient:
                    use = 3;
                    break;
            }
            //  使用通讯
            _ini.WriteInt("ConmmunicationParam", "WhichUse", use);
            _ini.WriteString("ConmmunicationParam", "IsUseComm", _isUseComm.ToString());
            // IsDouble, the address and the ports are taken from the controls rather than the
            // fields, so edits not yet applied with the connect button are still saved.
            _ini.WriteString("ConmmunicationParam", "IsDouble", this.chk_IsDouble.Checked.ToString());
            _ini.WriteString("ConmmunicationParam", "IsAutoConnect", _isAutoConnect.ToString());
            _ini.WriteString("ConmmunicationParam", "IsAutoReConnect", _isAutoReconnect.ToString());

            // Client 通讯
            _ini.WriteString("Client", "SeverIP", this.txtb_IP.Text);
            // These key names must match the ones LoadFormINI reads, spelling included.
            _ini.WriteString("Client", "Port", this.txtb_Port1.Text);
            _ini.WriteString("Client", "Port2", this.txtb_Port2.Text);

            // 串口通讯
            _ini.WriteString("SerialPort", "PortName", _portName);
            _ini.WriteString("SerialPort", "BaudRate", _baudRate.ToString());
            // Saves the combo's current selection, which may be -1. LoadFormINI later parses it
            // with Convert.ToInt16.
            _ini.WriteString("SerialPort", "PortNameSelectedIndex", this.comb_PortName.SelectedIndex.ToString());
            _ini.WriteString("SerialPort", "BaudRateSelectedIndex", this.comb_BaudRate.SelectedIndex.ToString());
        }
        #endregion

        /// <summary>
        /// 实例化对象
        /// </summary>
        public void InstantiationObject() {
            try {
                // DisConnect chooses what to close by the current _mode. If the mode has already
                // changed, the previous mode's objects are not closed here.
                this.DisConnect(); // 先关闭上一次实例化的连接，再替换
                // Each case replaces only the fields of its own mode and subscribes the private
                // raise helpers to the new object's events.
                switch (_mode) {
                    case WhichModeUse.client:
                        // 单个客户端
                        _client1 = new SocketClient();
                        _client1.OnClientRecieveMessage += new RecieveMessageEventHandler(OnClient1Recieve);
                        if (_isDouble) {
                            // 客户端2
                            _client2 = new SocketClient();
                            _client2.OnClientRecieveMessage += new RecieveMessageEventHandler(OnClient2Recieve);
                        }
                        break;
                    case WhichModeUse.serialPort:
                        // Without a port name the method reports the problem and returns, leaving
                        // _serialPort as it was. Otherwise the port is built with only the name
                        // and baud rate taken from the fields; parity None, 8 data bits and one
                        // stop bit are fixed.
                        if ((_portName == null) || (_portName == "")) {
                            if (this.OnError != null)
                                this.OnError("串口名为空");
                            return;
                        }
                        //  单个串口
                        _serialPort = new Serialports.MySerialPort(_portName, _baudRate, Parity.None, 8, StopBits.One);
                        _serialPort.OnReceivedComplete += new RecieveMessageEventHandler(OnSerialPortRecieve);
                        break;

                    case WhichModeUse.networkClient:
                        // The error, receive and disconnect events of each stream client are
                        // routed to the helper methods for client 1 or client 2.
                        _netClient1 = new MyNetworkSteamClient();  // 单个网络客户端
                        _netClient1.OnNetworkClientError += new ErrorEventHandler(OnNetworkClient1Error);
                        _netClient1.OnClientRecieveMessage += new RecieveMessageEventHandler(OnNetworkClient1Recieve);
                        _netClient1.OnNetworkClientDisConnect += new DisConnectEventHandler(OnNetworkClient1DisConnect);

                        // 双客户端
                        if (_isDouble) {
                            _netClient2 = new MyNetworkSteamClient();  // 单个网络客户端
                            _netClient2.OnNetworkClientError += new ErrorEventHandler(OnNetworkClient2Error);
                            _netClient2.OnClientRecieveMessage += new RecieveMessageEventHandler(OnNetworkClient2Recieve);
                            _netClient2.OnNetworkClientDisConnect += new DisConnectEventHandler(OnNetworkClient2DisConnect);
                        }

                        break;
                    // Server mode creates nothing, so a later Connect returns 3 without any
                    // network activity.
                    case WhichModeUse.server:
                        break;
                    default:
                        if (OnError != null)
                            OnError("通讯模式选择错误");
                        break;
                }
            } catch (System.Exception ex) {
                if (OnError != null)
                    OnError(ex);

            }
        }

        /// <summary>
        /// 连接服务器
        /// 连接服务器按照连接成功与否返回4种可能的结果
        /// </summary>
        /// <returns></returns>
        public int Connect() {
            try {
                // Return codes: client 0 or 1 when single and 10 or 11 when double; server 3;
                // serial 20 opened, 21 not opened, 22 no ports; networkClient 40 or 41; -5 for any
                // other mode or any exception.
                switch (_mode) {
                    case WhichModeUse.client:
                        if (_isDouble) {
                            // IPAddress.Parse and Convert.ToInt32 throw on malformed address or
                            // port text, and a client that InstantiationObject never built throws
                            // NullReferenceException; the catch turns either into -5. Both clients
                            // are tried even if the first fails.
                            bool b1 = _client1.ConnectServer(System.Net.IPAddress.Parse(_serverIP), Convert.ToInt32(_port1));
                            bool b2 = _client2.ConnectServer(System.Net.IPAddress.Parse(_serverIP), Convert.ToInt32(_port2));
                            if (b1 && b2) {
                                return 10;
                            } else {
                                return 11;
                            }
                        } else {
                            bool b1 = _client1.ConnectServer(System.Net.IPAddress.Parse(_serverIP), Convert.ToInt32(_port1));
                            if (b1) {
                                return 0;
                            } else {
                                return 1;
                            }
                        }
                    case WhichModeUse.server:
                        return 3;
                    case WhichModeUse.serialPort:
                        // Uses the count from the last FindCOM, so serial mode is refused on a
                        // machine with no registered ports even if _serialPort exists.
                        if (_commNameCount <= 0) {
                            if (OnError != null)
                                OnError("此电脑无串口,阻止使用串口");
                            return 22;
                        }
                        // Success is read back from IsOpened after the open call, not from a
                        // return value.
                        _serialPort.OpenSerialPort();
                        if (_serialPort.IsOpened) {
                            return 20;
                        } else {
                            return 21;
                        }
                    case WhichModeUse.networkClient:
                        // 如果客户端是双客户端模式
                        if (_isDouble) {
                            // In double mode both stream clients are asked to connect, and their
                            // IsConnect flags are read afterwards; both must be connected to get
                            // 40. Single mode also returns 40 or 41, so the code alone does not
                            // tell the two modes apart.
                            _netClient1.ConnectServer(_serverIP, Convert.ToInt32(_port1));
                            bool b1 = _netClient1.IsConnect;
                            _netClient2.ConnectServer(_serverIP, Convert.ToInt32(_port2));
                            bool b2 = _netClient2.IsConnect;
                            if (b1 && b2) {
                                return 40;
                            } else {
                                return 41;
                            }
                        } else {
                            _netClient1.ConnectServer(_serverIP, Convert.ToInt32(_port1));
                            if (_netClient1.IsConnect) {
                                return 40;
                            } else {
                                return 41;
                            }
                        }
                }
                // Reached for a mode value outside the four cases.
                return -5;
            }
            catch (Exception ex) {
                if (OnError != null)
                    OnError(ex.Message);
                return -5;
            }
        }

        /// <summary>
        /// 发送格式化流数据
        /// </summary>
        /// <param name="msg1"></param>
        /// <returns></returns>
        public bool SendDataToPlc(string msg1) {
            // Sends only through the first client or the serial port, and server mode returns
            // false. Unlike the byte overloads it has no try block, so an exception from a null or
            // failed transport reaches the caller.
            switch (_mode) {
                case WhichModeUse.client:
                    return _client1.SendMessageToServer(msg1);

                case WhichModeUse.serialPort:
                    return _serialPort.SerialPortSend(msg1);

                case WhichModeUse.networkClient:
                    return _netClient1.Send(msg1);
            }
            return false;
        }

        /// <summary>
        /// 向PLC发送数据,所发生数据是以字节方式存储的
        /// 读取文本输入框中字符发送，当然这样的接口并不友善
        /// </summary>
        /// <param name="msg1"></param>
        /// <param name="isOK"></param>
        /// <param name="hightData1"></param>
        public bool Client1SendDataToPlc(byte[] msg1, bool isOK, float hightData1) {
            try {
                // Writes into the caller's array before sending, so that array must be at least 18
                // bytes. The return value is not needed because the same array is changed.
                ProductGuleRst(msg1, isOK, hightData1, 0.0f);
                switch (_mode) {
                    case WhichModeUse.client:
                        return _client1.SendMessageToServer(msg1);

                    case WhichModeUse.serialPort:
                        return _serialPort.SerialPortSend(msg1);

                    case WhichModeUse.networkClient:
                        return _netClient1.Send(msg1);
                }
                return false;
            } catch (Exception ex) {
                if (OnError != null)
                    OnError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 向PLC发送数据,所发生数据是以字节方式存储的
        /// 读取文本输入框中字符发送，当然这样的接口并不友善
        /// </summary>
        /// <param name="isOK"></param>
        /// <param name="hightData1"></param>
        public bool Client1SendDataToPlc(bool isOK, float hightData1) {
            try {
                // tempBytes is the shared _tempBytes itself, filled in place, so this overload and
                // the test button reuse one buffer.
                byte[] tempBytes = ProductGuleRst(_tempBytes, isOK, hightData1, 0.0f);
                switch (_mode) {
                    case WhichModeUse.client:
                        return _client1.SendMessageToServer(tempBytes);

                    case WhichModeUse.serialPort:
                        return _serialPort.SerialPortSend(tempBytes);

                    case WhichModeUse.networkClient:
                        return _netClient1.Send(tempBytes);
                }
                return false;
            } catch (Exception ex) {
                if (OnError != null)
                    OnError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 向PLC发送数据,所发生数据是以字节方式存储的
        /// 读取文本输入框中字符发送，当然这样的接口并不友善
        /// </summary>
        /// <param name="msg2"></param>
        /// <param name="isOK"></param>
        /// <param name="hightData2"></param>
        public bool Client2SendDataToPlc(byte[] msg2, bool isOK, float hightData2) {
            try {
                // Client 2 exists only in the socket and stream modes. Serial mode falls through
                // to false, even though the array has already been modified.
                ProductGuleRst(msg2, isOK, hightData2, 0.0f);
                switch (_mode) {
                    case WhichModeUse.client:
                        return _client2.SendMessageToServer(msg2);

                    case WhichModeUse.networkClient:
                        return _netClient2.Send(msg2);
                }
                return false;
            } catch (Exception ex) {
                if (OnError != null)
                    OnError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 向PLC发送数据,所发生数据是以字节方式存储的
        /// 读取文本输入框中字符发送，当然这样的接口并不友善
        /// </summary>
        /// <param name="isOK"></param>
        /// <param name="hightData2"></param>
        public bool Client2SendDataToPlc(bool isOK, float hightData2) {
            try {
                // Works like the overload above but with the shared template. If the second client
                // was never created, the NullReferenceException is reported and false is returned.
                byte[] tempBytes = ProductGuleRst(_tempBytes, isOK, hightData2, 0.0f);
                switch (_mode) {
                    case WhichModeUse.client:
                        return _client2.SendMessageToServer(tempBytes);

                    case WhichModeUse.networkClient:
                        return _netClient2.Send(tempBytes);
                }
                return false;
            } catch (Exception ex) {
                if (OnError != null)
                    OnError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 将客户端对象和串口对象从内存中释放，save on close the comtroller
        /// </summary>
        public bool DisConnect() {
            try {
                // Closes the objects without disposing them, touching only those of the current
                // _mode.
                switch (_mode) {
                    case WhichModeUse.client:
                        if (_client1 != null)
                            _client1.CloseClient();
                        if (_client2 != null)
                            _client2.CloseClient();
                        break;
                    case WhichModeUse.serialPort:
                        if (_serialPort != null)
                            _serialPort.CloseSerialPort();
                        break;
                    case WhichModeUse.networkClient:
                        if (_netClient1 != null)
                            _netClient1.DisConnect();
                        if (_netClient2 != null)
                            _netClient2.DisConnect();

                        break;
                    case WhichModeUse.server:
                        break;
                    // Reached only for values outside the four enum members. Server mode has
                    // nothing to close and still returns true.
                    default:
                        return false;
                }
            } catch (System.Exception ex) {
                if (this.OnError != null)
                    this.OnError(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        ///   save on close，close the Controller
        /// </summary>
        /// <returns></returns>
        public void CloseController(bool isClose = true) {
            try {
                // Unlike DisConnect, this also disposes the socket clients and passes true to the
                // stream clients' DisConnect. Server mode closes nothing before saving.
                switch (_mode) {
                    case WhichModeUse.client:
                        if (_client1 != null) {
                            _client1.CloseClient();
                            _client1.Dispose();
                        }
                        if (_client2 != null) {
                            _client2.CloseClient();
                            _client2.Dispose();
                        }
                        break;
                    case WhichModeUse.serialPort:
                        if (_serialPort != null)
                            _serialPort.CloseSerialPort();
                        break;
                    case WhichModeUse.networkClient:
                        if (_netClient1 != null)
                            _netClient1.DisConnect(true);
                        if (_netClient2 != null)
                            _netClient2.DisConnect(true);
                        break;
                }
                // Saving comes after closing and reads several values from the controls, so the
                // INI file gets what the screen shows at shutdown.
                this.SaveToINI();
                // After this call the control is disposed and should not be used again.
                base.Dispose();
            } catch (Exception ex) {
                if (this.OnError != null)
                    this.OnError(ex.Message);//发出异常报警，必须捕获
                // On any failure the error is reported first and the control is still disposed,
                // but SaveToINI may not have run.
                this.Dispose(true);
            }
        }

        /// <summary>
        /// 重新连接
        /// </summary>
        /// <returns></returns>
        public bool ReconnectClient1() {
            try {
                // Acts only on the stream client, whatever _mode holds. A missing client throws,
                // and the exception is reported and gives false.
                _netClient1.DisConnect();
                return _netClient1.ConnectServer(_serverIP, Convert.ToInt32(_port1));
            } catch (Exception ex) {
                if (OnError != null)
                    OnError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 重新连接
        /// </summary>
        /// <returns></returns>
        public bool ReconnectClient1(string ip, int port) {
            try {
                // The given address and port are used for this attempt only. _serverIP and _port1
                // stay unchanged, so the parameterless overload still reconnects to the stored
                // values.
                _netClient1.DisConnect();
                return _netClient1.ConnectServer(ip, port);
            } catch (Exception ex) {
                if (OnError != null)
                    OnError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 重新连接
        /// </summary>
        /// <returns></returns>
        public bool ReconnectClient2() {
            try {
                // Uses Port2 with the shared server address. The second stream client is created
                // only when double mode is on as InstantiationObject runs.
                _netClient2.DisConnect();
                return _netClient2.ConnectServer(_serverIP, Convert.ToInt32(_port2));
            } catch (Exception ex) {
                if (OnError != null)
                    OnError(ex.Message);
                return false;
            }
        }


        /// <summary>
        /// 重新连接
        /// </summary>
        /// <returns></returns>
        public bool ReconnectClient2(string ip, int port) {
            try {
                // As with the client-1 overload, the passed address and port are not stored.
                _netClient2.DisConnect();
                return _netClient2.ConnectServer(ip, port);
            } catch (Exception ex) {
                if (OnError != null)
                    OnError(ex.Message);
                return false;
            }
        }
    }
}
