/*
 * Keeps one TCP connection to a device through a NetworkStream and turns its traffic into events. A
 * connect call opens the connection and starts a background thread that reads the stream, decodes
 * each chunk with the system default encoding and raises OnClientRecieveMessage. When the server
 * closes the connection or a read fails, the thread drops the connection and raises
 * OnNetworkClientDisConnect once with the server's address. DisConnect drops it without that event.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace CommunicationController.Networks
{
    class MyNetworkSteamClient
    {
        public event ErrorEventHandler OnNetworkClientError;
        public event RecieveMessageEventHandler OnClientRecieveMessage;
        public event DisConnectEventHandler OnNetworkClientDisConnect;

        #region FIELDS
        private readonly object _lock = new object();
        private TcpClient _client;
        private NetworkStream _stream;
        private Thread _receiveThread;
        #endregion

        #region PROPERTIES
        public bool IsConnect
        {
            get { return _client != null; }
        }
        #endregion

        #region METHODS
        /// <summary>
        /// 连接服务器
        /// </summary>
        public bool ConnectServer(string ip, int port)
        {
            // A client that is already connected returns true without starting a second thread.
            if (IsConnect)
            {
                return true;
            }

            TcpClient client = new TcpClient();
            try
            {
                client.Connect(ip, port);
                NetworkStream stream = client.GetStream();
                lock (_lock)
                {
                    _stream = stream;
                    _client = client;
                }

                //建立线程不断接受数据
                _receiveThread = new Thread(() => ReceiveThreadMethod(client, stream, ip + ":" + port));
                _receiveThread.IsBackground = true;
                _receiveThread.Start();
                return true;
            }
            catch (Exception ex)
            {
                client.Close();
                if (OnNetworkClientError != null)
                {
                    OnNetworkClientError(ex.Message);
                }
                return false;
            }
        }

        private void ReceiveThreadMethod(TcpClient client, NetworkStream stream, string server)
        {
            byte[] recBytes = new byte[4096];
            try
            {
                int recNum;
                while ((recNum = stream.Read(recBytes, 0, recBytes.Length)) > 0)
                {
                    if (OnClientRecieveMessage != null)
                    {
                        OnClientRecieveMessage(Encoding.Default.GetString(recBytes, 0, recNum));
                    }
                }
            }
            catch (Exception)
            {
                // A failed read ends the connection as a close by the server does.
            }

            // After DisConnect the connection is no longer this thread's, and no event is raised.
            if (CloseConnection(client) && OnNetworkClientDisConnect != null)
            {
                OnNetworkClientDisConnect(server);
            }
        }

        /// <summary>
        /// Closes the connection if it is still the current one; answers whether it was.
        /// </summary>
        private bool CloseConnection(TcpClient client)
        {
            lock (_lock)
            {
                if (client == null || client != _client)
                {
                    return false;
                }
                _client = null;
                _stream = null;
            }
            client.Close();
            return true;
        }

        public bool Send(string msg)
        {
            return Send(Encoding.Default.GetBytes(msg));
        }

        public bool Send(byte[] msg)
        {
            NetworkStream stream = _stream;
            if (stream == null)
            {
                return false;
            }

            try
            {
                stream.Write(msg, 0, msg.Length);
                return true;
            }
            catch (Exception ex)
            {
                if (OnNetworkClientError != null)
                {
                    OnNetworkClientError(ex.Message);
                }
                return false;
            }
        }

        /// <summary>
        /// 断开连接，isClose为true时控制器正在关闭，订阅者也一并清除
        /// </summary>
        public void DisConnect(bool isClose = false)
        {
            // Closing the stream ends the reading thread, which then finds the connection no
            // longer its own; it is given up to a second to end.
            Thread thread = _receiveThread;
            CloseConnection(_client);
            if (thread != null && thread != Thread.CurrentThread)
            {
                thread.Join(1000);
            }

            if (isClose)
            {
                OnClientRecieveMessage = null;
                OnNetworkClientDisConnect = null;
                OnNetworkClientError = null;
            }
        }
        #endregion
    }
}
