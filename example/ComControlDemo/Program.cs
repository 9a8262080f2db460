/*
 * Example host: a form holding a ComControl. It prints the control's errors and events, connects
 * with the parameters in CommParam.INI when it starts, sends each line typed on standard input and
 * closes the controller with the form.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using CommunicationController;

namespace ComControlDemo
{
    /// <summary>
    /// Starts a Windows Forms host whose UI thread owns the form and the control, while a second
    /// thread feeds console lines to the controller.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the thread that calls
        /// Application.Run.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Form form = new Form { Text = "ComControlDemo", ClientSize = new System.Drawing.Size(640, 300) };
            ComControl control = new ComControl { Dock = DockStyle.Fill };
            // Each handler prints the one object the event passes. The two disconnect handlers
            // ignore it and print a fixed text.
            control.OnError += o => Console.WriteLine("OnError: " + o);
            control.OnSerialPortRecieveMessageEvent += o => Console.WriteLine("Serial port: " + o);
            control.OnClient1RecieveMessageEvent += o => Console.WriteLine("Client 1: " + o);
            control.OnClient2RecieveMessageEvent += o => Console.WriteLine("Client 2: " + o);
            control.OnNetworkClient1ConnectEvent += o => Console.WriteLine("Network client 1 connect: " + o);
            control.OnNetworkClient1RecieveMessageEvent += o => Console.WriteLine("Network client 1: " + o);
            control.OnNetworkClient1DisConnectEvent += o => Console.WriteLine("Network client 1 disconnected");
            control.OnNetworkClient2ConnectEvent += o => Console.WriteLine("Network client 2 connect: " + o);
            control.OnNetworkClient2RecieveMessageEvent += o => Console.WriteLine("Network client 2: " + o);
            control.OnNetworkClient2DisConnectEvent += o => Console.WriteLine("Network client 2 disconnected");
            form.Controls.Add(control);

            // Load fires once, before the form is first shown. InitializationParam runs before
            // Connect, and the integer that Connect answers is printed as it stands.
            form.Load += (s, e) =>
            {
                control.InitializationParam();
                Console.WriteLine("Connect: " + control.Connect());
            };
            // The controller is closed while the form is still closing, before the window is gone.
            form.FormClosing += (s, e) => control.CloseController();

            // The console is read on its own thread because Application.Run blocks the main
            // thread. ReadLine answers null at end of input, which ends the loop. SendDataToPlc is
            // called from this thread, not from the UI thread.
            Thread input = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    Console.WriteLine("SendDataToPlc: " + control.SendDataToPlc(line));
            });
            // A background thread still blocked in ReadLine doesn't keep the process alive once
            // the form has closed.
            input.IsBackground = true;
            input.Start();

            Application.Run(form);
        }
    }
}
