namespace CommunicationController {
    partial class ComControl {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// </summary>
        private void InitializeComponent() {
            this.btn_Save = new System.Windows.Forms.Button();
            this.btn_apply = new System.Windows.Forms.Button();
            this.rb_UseSeriaport = new System.Windows.Forms.RadioButton();
            this.rb_UseClient = new System.Windows.Forms.RadioButton();
            this.rb_UseServer = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txt_Port3 = new System.Windows.Forms.TextBox();
            this.chk_IsDouble = new System.Windows.Forms.CheckBox();
            this.txtb_IP = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.txtb_Port2 = new System.Windows.Forms.TextBox();
            this.txtb_Port1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label13 = new System.Windows.Forms.Label();
            this.textBox4 = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.comb_PortName = new System.Windows.Forms.ComboBox();
            this.comb_StopBit = new System.Windows.Forms.ComboBox();
            this.comb_DataBit = new System.Windows.Forms.ComboBox();
            this.comb_None = new System.Windows.Forms.ComboBox();
            this.comb_BaudRate = new System.Windows.Forms.ComboBox();
            this.chk_AutoConnect = new System.Windows.Forms.CheckBox();
            this.rb_UseNetSteamClient = new System.Windows.Forms.RadioButton();
            this.btn_DefaultParam = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.chk_AutoReconnect = new System.Windows.Forms.CheckBox();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Save
            // 
            this.btn_Save.Location = new System.Drawing.Point(13, 232);
            this.btn_Save.Name = "btn_Save";
            this.btn_Save.Size = new System.Drawing.Size(75, 23);
            this.btn_Save.TabIndex = 32;
            this.btn_Save.Text = "保存";
            this.btn_Save.UseVisualStyleBackColor = true;
            this.btn_Save.Click += new System.EventHandler(this.btn_Save_Click);
            // 
            // btn_apply
            // 
            this.btn_apply.Location = new System.Drawing.Point(13, 261);
            this.btn_apply.Name = "btn_apply";
            this.btn_apply.Size = new System.Drawing.Size(75, 23);
            this.btn_apply.TabIndex = 33;
            this.btn_apply.Text = "连接";
            this.btn_apply.UseVisualStyleBackColor = true;
            this.btn_apply.Visible = false;
            this.btn_apply.Click += new System.EventHandler(this.btn_apply_Click);
            // 
            // rb_UseSeriaport
            // 
            this.rb_UseSeriaport.AutoSize = true;
            this.rb_UseSeriaport.Location = new System.Drawing.Point(13, 14);
            this.rb_UseSeriaport.Name = "rb_UseSeriaport";
            this.rb_UseSeriaport.Size = new System.Drawing.Size(95, 16);
            this.rb_UseSeriaport.TabIndex = 31;
            this.rb_UseSeriaport.Text = "使用串口通讯";
            this.rb_UseSeriaport.UseVisualStyleBackColor = true;
            this.rb_UseSeriaport.CheckedChanged += new System.EventHandler(this.rb_UseSeriaport_CheckedChanged);
            // 
            // rb_UseClient
            // 
            this.rb_UseClient.AutoSize = true;
            this.rb_UseClient.Checked = true;
            this.rb_UseClient.Location = new System.Drawing.Point(176, 14);
            this.rb_UseClient.Name = "rb_UseClient";
            this.rb_UseClient.Size = new System.Drawing.Size(107, 16);
            this.rb_UseClient.TabIndex = 31;
            this.rb_UseClient.TabStop = true;
            this.rb_UseClient.Text = "使用客户端通讯";
            this.rb_UseClient.UseVisualStyleBackColor = true;
            this.rb_UseClient.CheckedChanged += new System.EventHandler(this.rb_UseClient_CheckedChanged);
            // 
            // rb_UseServer
            // 
            this.rb_UseServer.AutoSize = true;
            this.rb_UseServer.Location = new System.Drawing.Point(425, 14);
            this.rb_UseServer.Name = "rb_UseServer";
            this.rb_UseServer.Size = new System.Drawing.Size(107, 16);
            this.rb_UseServer.TabIndex = 32;
            this.rb_UseServer.Text = "使用服务器通讯";
            this.rb_UseServer.UseVisualStyleBackColor = true;
            this.rb_UseServer.Visible = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.txt_Port3);
            this.groupBox2.Controls.Add(this.chk_IsDouble);
            this.groupBox2.Controls.Add(this.txtb_IP);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.txtb_Port2);
            this.groupBox2.Controls.Add(this.txtb_Port1);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(190, 36);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(211, 190);
            this.groupBox2.TabIndex = 33;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "客户端通讯";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(24, 162);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(47, 12);
            this.label12.TabIndex = 34;
            this.label12.Text = "端口3：";
            this.label12.Visible = false;
            // 
            // txt_Port3
            // 
            this.txt_Port3.Location = new System.Drawing.Point(72, 159);
            this.txt_Port3.Name = "txt_Port3";
            this.txt_Port3.Size = new System.Drawing.Size(87, 21);
            this.txt_Port3.TabIndex = 33;
            this.txt_Port3.Visible = false;
            // 
            // chk_IsDouble
            // 
            this.chk_IsDouble.AutoSize = true;
            this.chk_IsDouble.Location = new System.Drawing.Point(10, 109);
            this.chk_IsDouble.Name = "chk_IsDouble";
            this.chk_IsDouble.Size = new System.Drawing.Size(72, 16);
            this.chk_IsDouble.TabIndex = 32;
            this.chk_IsDouble.Text = "双客户端";
            this.chk_IsDouble.UseVisualStyleBackColor = true;
            this.chk_IsDouble.CheckedChanged += new System.EventHandler(this.chk_IsDouble_CheckedChanged);
            // 
            // txtb_IP
            // 
            this.txtb_IP.Location = new System.Drawing.Point(72, 49);
            this.txtb_IP.Name = "txtb_IP";
            this.txtb_IP.Size = new System.Drawing.Size(87, 21);
            this.txtb_IP.TabIndex = 6;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(24, 134);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(47, 12);
            this.label8.TabIndex = 5;
            this.label8.Text = "端口2：";
            this.label8.Visible = false;
            // 
            // txtb_Port2
            // 
            this.txtb_Port2.Location = new System.Drawing.Point(72, 131);
            this.txtb_Port2.Name = "txtb_Port2";
            this.txtb_Port2.Size = new System.Drawing.Size(87, 21);
            this.txtb_Port2.TabIndex = 4;
            this.txtb_Port2.Visible = false;
            // 
            // txtb_Port1
            // 
            this.txtb_Port1.Location = new System.Drawing.Point(72, 79);
            this.txtb_Port1.Name = "txtb_Port1";
            this.txtb_Port1.Size = new System.Drawing.Size(87, 21);
            this.txtb_Port1.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(24, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "端口1：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "服务器IP：";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label13);
            this.groupBox3.Controls.Add(this.textBox4);
            this.groupBox3.Controls.Add(this.textBox1);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.textBox2);
            this.groupBox3.Controls.Add(this.textBox3);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Location = new System.Drawing.Point(422, 46);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(186, 180);
            this.groupBox3.TabIndex = 34;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "服务器通讯";
            this.groupBox3.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(6, 134);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(71, 12);
            this.label13.TabIndex = 8;
            this.label13.Text = "监听端口3：";
            // 
            // textBox4
            // 
            this.textBox4.Location = new System.Drawing.Point(83, 131);
            this.textBox4.Name = "textBox4";
            this.textBox4.Size = new System.Drawing.Size(66, 21);
            this.textBox4.TabIndex = 7;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(72, 49);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(87, 21);
            this.textBox1.TabIndex = 6;
            this.textBox1.Visible = false;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(6, 113);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(71, 12);
            this.label9.TabIndex = 5;
            this.label9.Text = "监听端口2：";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(83, 104);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(66, 21);
            this.textBox2.TabIndex = 4;
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(83, 77);
            this.textBox3.Name = "textBox3";
            this.textBox3.Size = new System.Drawing.Size(66, 21);
            this.textBox3.TabIndex = 3;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(6, 80);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(71, 12);
            this.label10.TabIndex = 2;
            this.label10.Text = "监听端口1：";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(1, 52);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 1;
            this.label11.Text = "服务器IP：";
            this.label11.Visible = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.comb_PortName);
            this.groupBox1.Controls.Add(this.comb_StopBit);
            this.groupBox1.Controls.Add(this.comb_DataBit);
            this.groupBox1.Controls.Add(this.comb_None);
            this.groupBox1.Controls.Add(this.comb_BaudRate);
            this.groupBox1.Location = new System.Drawing.Point(13, 36);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(166, 190);
            this.groupBox1.TabIndex = 35;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "串口通讯";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 144);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(53, 12);
            this.label7.TabIndex = 15;
            this.label7.Text = "停止位：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 117);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 16;
            this.label6.Text = "数据位：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(15, 90);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 17;
            this.label5.Text = "校验位：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(15, 63);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 18;
            this.label4.Text = "波特率：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 19;
            this.label3.Text = "端口：";
            // 
            // comb_PortName
            // 
            this.comb_PortName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comb_PortName.FormattingEnabled = true;
            this.comb_PortName.Items.AddRange(new object[] {
            "COM1"});
            this.comb_PortName.Location = new System.Drawing.Point(78, 34);
            this.comb_PortName.Name = "comb_PortName";
            this.comb_PortName.Size = new System.Drawing.Size(79, 20);
            this.comb_PortName.TabIndex = 14;
            this.comb_PortName.SelectedIndexChanged += new System.EventHandler(this.comb_PortName_SelectedIndexChanged);
            // 
            // comb_StopBit
            // 
            this.comb_StopBit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comb_StopBit.Enabled = false;
            this.comb_StopBit.FormattingEnabled = true;
            this.comb_StopBit.Items.AddRange(new object[] {
            "1",
            "1.5",
            "2"});
            this.comb_StopBit.Location = new System.Drawing.Point(78, 136);
            this.comb_StopBit.Name = "comb_StopBit";
            this.comb_StopBit.Size = new System.Drawing.Size(79, 20);
            this.comb_StopBit.TabIndex = 13;
            // 
            // comb_DataBit
            // 
            this.comb_DataBit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comb_DataBit.Enabled = false;
            this.comb_DataBit.FormattingEnabled = true;
            this.comb_DataBit.Items.AddRange(new object[] {
            "8",
            "7",
            "6"});
            this.comb_DataBit.Location = new System.Drawing.Point(78, 109);
            this.comb_DataBit.Name = "comb_DataBit";
            this.comb_DataBit.Size = new System.Drawing.Size(79, 20);
            this.comb_DataBit.TabIndex = 12;
            // 
            // comb_None
            // 
            this.comb_None.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comb_None.Enabled = false;
            this.comb_None.FormattingEnabled = true;
            this.comb_None.Items.AddRange(new object[] {
            "None",
            "Even",
            "Odd"});
            this.comb_None.Location = new System.Drawing.Point(78, 82);
            this.comb_None.Name = "comb_None";
            this.comb_None.Size = new System.Drawing.Size(79, 20);
            this.comb_None.TabIndex = 11;
            // 
            // comb_BaudRate
            // 
            this.comb_BaudRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comb_BaudRate.FormattingEnabled = true;
            this.comb_BaudRate.Items.AddRange(new object[] {
            "4800",
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.comb_BaudRate.Location = new System.Drawing.Point(78, 58);
            this.comb_BaudRate.Name = "comb_BaudRate";
            this.comb_BaudRate.Size = new System.Drawing.Size(79, 20);
            this.comb_BaudRate.TabIndex = 10;
            this.comb_BaudRate.SelectedIndexChanged += new System.EventHandler(this.comb_BaudRate_SelectedIndexChanged);
            // 
            // chk_AutoConnect
            // 
            this.chk_AutoConnect.AutoSize = true;
            this.chk_AutoConnect.Location = new System.Drawing.Point(190, 236);
            this.chk_AutoConnect.Name = "chk_AutoConnect";
            this.chk_AutoConnect.Size = new System.Drawing.Size(72, 16);
            this.chk_AutoConnect.TabIndex = 36;
            this.chk_AutoConnect.Text = "自动连接";
            this.chk_AutoConnect.UseVisualStyleBackColor = true;
            this.chk_AutoConnect.CheckedChanged += new System.EventHandler(this.chk_AutoConnect_CheckedChanged);
            // 
            // rb_UseNetSteamClient
            // 
            this.rb_UseNetSteamClient.AutoSize = true;
            this.rb_UseNetSteamClient.Location = new System.Drawing.Point(294, 14);
            this.rb_UseNetSteamClient.Name = "rb_UseNetSteamClient";
            this.rb_UseNetSteamClient.Size = new System.Drawing.Size(107, 16);
            this.rb_UseNetSteamClient.TabIndex = 37;
            this.rb_UseNetSteamClient.Text = "使用网络流通讯";
            this.rb_UseNetSteamClient.UseVisualStyleBackColor = true;
            this.rb_UseNetSteamClient.CheckedChanged += new System.EventHandler(this.rb_UseNetSteamClient_CheckedChanged);
            // 
            // btn_DefaultParam
            // 
            this.btn_DefaultParam.Location = new System.Drawing.Point(91, 232);
            this.btn_DefaultParam.Name = "btn_DefaultParam";
            this.btn_DefaultParam.Size = new System.Drawing.Size(75, 23);
            this.btn_DefaultParam.TabIndex = 38;
            this.btn_DefaultParam.Text = "默认参数";
            this.btn_DefaultParam.UseVisualStyleBackColor = true;
            this.btn_DefaultParam.Click += new System.EventHandler(this.btn_DefaultParam_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(91, 261);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 39;
            this.button1.Text = "发送";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // chk_AutoReconnect
            // 
            this.chk_AutoReconnect.AutoSize = true;
            this.chk_AutoReconnect.Location = new System.Drawing.Point(277, 236);
            this.chk_AutoReconnect.Name = "chk_AutoReconnect";
            this.chk_AutoReconnect.Size = new System.Drawing.Size(72, 16);
            this.chk_AutoReconnect.TabIndex = 40;
            this.chk_AutoReconnect.Text = "自动重连";
            this.chk_AutoReconnect.UseVisualStyleBackColor = true;
            this.chk_AutoReconnect.CheckedChanged += new System.EventHandler(this.chk_AutoReconnect_CheckedChanged);
            // 
            // ComControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chk_AutoReconnect);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btn_DefaultParam);
            this.Controls.Add(this.rb_UseNetSteamClient);
            this.Controls.Add(this.chk_AutoConnect);
            this.Controls.Add(this.rb_UseServer);
            this.Controls.Add(this.rb_UseClient);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.rb_UseSeriaport);
            this.Controls.Add(this.btn_Save);
            this.Controls.Add(this.btn_apply);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Name = "ComControl";
            this.Size = new System.Drawing.Size(639, 293);
            this.Load += new System.EventHandler(this.ComControl_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btn_Save;
        private System.Windows.Forms.RadioButton rb_UseSeriaport;
        private System.Windows.Forms.Button btn_apply;
        private System.Windows.Forms.RadioButton rb_UseClient;
        private System.Windows.Forms.RadioButton rb_UseServer;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txt_Port3;
        private System.Windows.Forms.CheckBox chk_IsDouble;
        private System.Windows.Forms.TextBox txtb_IP;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtb_Port2;
        private System.Windows.Forms.TextBox txtb_Port1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox comb_PortName;
        private System.Windows.Forms.ComboBox comb_StopBit;
        private System.Windows.Forms.ComboBox comb_DataBit;
        private System.Windows.Forms.ComboBox comb_None;
        private System.Windows.Forms.ComboBox comb_BaudRate;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.CheckBox chk_AutoConnect;
        private System.Windows.Forms.RadioButton rb_UseNetSteamClient;
        private System.Windows.Forms.Button btn_DefaultParam;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox chk_AutoReconnect;
    }
}
