/*
 * Keeps one TCP connection to a device and turns its traffic into events. A connect call opens the
 * socket and starts a thread that polls it, decodes each chunk with the system default encoding
 * and raises OnClientRecieveMessage. The send calls write bytes or text and echo them through
 * OnClientSendMessage. The caller's thread and the receive thread share _socketClient and
 * _isConnecting: when the receive thread sees the peer close, it clears both, which also ends its
 * loop; a socket error clears _isConnecting and ends the loop. CloseClient drops every receive
 * subscriber before disposing, so handlers must be attached again after each reconnect.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Diagnostics;

namespace CommunicationController
{
    class SocketClient : IDisposable
    {
        public event ConnectEventHandler OnClientConnect;
        public event RecieveMessageEventHandler OnClientRecieveMessage;
        public event SendMessageEventHandler OnClientSendMessage;

        public SocketClient()
        { }
        #region FIELDS
        /// <summary>
        /// Static, so every instance shares this one lock; only the receive thread takes it.
        /// </summary>
        private static object clientThreadLock = "ClientLock";
        private bool _isConnecting = false;
        private Thread _receiveThread;
        private Socket _socketClient;
        #endregion
        #region PROPERTIES
        public bool IsConnecting
        {
            get { return _isConnecting; }
        }
        /// <summary>
        /// Reading this or ServerIPaddress before a connect, or after a close, dereferences a null
        /// socket and throws.
        /// </summary>
        public EndPoint LocalIPaddress
        {
            get { return _socketClient.LocalEndPoint; }
        }
        public EndPoint ServerIPaddress
        {
            get { return _socketClient.RemoteEndPoint; }
        }
        #endregion
        #region METHODS
        /// <summary>
        /// 连接传感头
        /// </summary>
        /// <param name="address"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public bool ConnectServer(IPAddress address, int port)
        {
            try
            {
                if (_socketClient != null)
                {
                    // A client that is already connected returns true without starting a second
                    // receive thread.
                    if (_socketClient.Connected && _isConnecting)
                    {
                        return true;
                    }
                    else
                    {
                        // The stale socket is closed, lingering up to 50 seconds to send queued
                        // data, and is then replaced.
                        _socketClient.Close(50);
                        _socketClient = null;
                    }
                }

                if (_socketClient == null)
                {
                    _socketClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    // Connect blocks until it succeeds or throws; a refusal or timeout lands in
                    // the catch and returns false.
                    _socketClient.Connect(new IPEndPoint(address, port));
                    if (!_socketClient.Connected)
                    {
                        return false;
                    }
                    else
                    {
                        _isConnecting = true;
                    }
                }

                //建立线程不断接受数据
                _receiveThread = new Thread(ClientReceiveThreadMethod);
                _receiveThread.Priority = ThreadPriority.BelowNormal;
                _receiveThread.IsBackground = true;
                _receiveThread.Start();

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// 连接传感头
        /// </summary>
        public bool ConnectServer()
        {
            try
            {
                if (_socketClient != null)
                {
                    if (_socketClient.Connected && _isConnecting)
                    {
                        return true;
                    }
                    else
                    {
                        _socketClient.Close(50);
                        _socketClient = null;
                    }
                }

                if (_socketClient == null)
                {
                    _socketClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    // Always targets port 5000 on the loopback address.
                    _socketClient.Connect(new IPEndPoint(IPAddress.Parse("127.0.0.1"), 5000));
                    if (!_socketClient.Connected)
                    {
                        return false;
                    }
                    else
                    {
                        _isConnecting = true;
                    }
                }

                //建立线程不断接受数据
                _receiveThread = new Thread(ClientReceiveThreadMethod);
                _receiveThread.IsBackground = true;

                _receiveThread.Start();

                return true;
            }
            catch (Exception ex)
            {
                // Only this overload reports a connect failure, passing the exception text to
                // OnClientConnect.
                if (OnClientConnect != null)
                {
                    OnClientConnect(ex.Message);
                }
                return false;
            }
        }

        private void ClientReceiveThreadMethod()
        {
            byte[] recBytes;
            int recNum;
            string recString;
            string remoteIPAddress;

            while (_socketClient != null)
            {
                try
                {
                    // Poll waits up to 5 microseconds and reports readable both when data has
                    // arrived and when the peer has closed; Available tells the two cases apart.
                    if (_socketClient.Poll(5, SelectMode.SelectRead))
                    {
                        lock (clientThreadLock)
                        {
                            if (_socketClient.Available > 0)
                            {
                                recBytes = new Byte[_socketClient.Available];
                                recNum = _socketClient.Receive(recBytes);
                                recString = Encoding.Default.GetString(recBytes, 0, recNum);
                                remoteIPAddress = _socketClient.RemoteEndPoint.ToString();
                                if (OnClientRecieveMessage != null)
                                {
                                    // Subscribers get the received text, then "@", then the server
                                    // endpoint as address and port.
                                    OnClientRecieveMessage(recString + "@" + remoteIPAddress);
                                }
                            }
                            else
                            {
                                // Readable with nothing available means the peer closed the
                                // connection. CloseClient sets _socketClient to null, which ends
                                // the while loop.
                                _isConnecting = false;
                                CloseClient();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A socket error such as a reset, or a close by Dispose, ends the thread and
                    // clears _isConnecting; a receive handler that throws does not, so later data
                    // is still delivered.
                    if (ex is SocketException || ex is ObjectDisposedException)
                    {
                        _isConnecting = false;
                        break;
                    }
                }
            }
        }

        public bool SendMessageToServer(Byte[] msg)
        {
            try
            {
                // Sends are refused before a connect and after the receive thread has seen the
                // peer close.
                if (_socketClient == null || !_isConnecting)
                {
                    return false;
                }

                Int32 intSend = _socketClient.Send(msg);
                if (OnClientSendMessage != null)
                {
                    OnClientSendMessage(msg);
                }

                // Send returns at most the buffer length, so any send that completes returns true.
                return intSend <= msg.Length;
            }
            catch (Exception ex)
            {
                if (OnClientSendMessage != null)
                {
                    OnClientSendMessage(ex);
                }
                return false;
            }
        }

        public bool SendMessageToServer(String msg)
        {
            try
            {
                if (_socketClient == null || !_isConnecting)
                {
                    return false;
                }

                // Encoding.Default is the system's ANSI code page, the same encoding the receive
                // thread uses to decode replies.
                Byte[] sendBytes = Encoding.Default.GetBytes(msg);
                Int32 intSend = _socketClient.Send(sendBytes);
                if (OnClientSendMessage != null)
                {
                    OnClientSendMessage(msg);
                }

                return intSend <= sendBytes.Length;
            }
            catch (Exception ex)
            {
                if (OnClientSendMessage != null)
                {
                    OnClientSendMessage(ex);
                }
                return false;
            }
        }

        public void Dispose()
        {
            // Closes the socket first, which ends the receive thread's loop, then waits up to a
            // second for that thread to end (aborting it can crash Mono). Both fields end up null
            // and IsConnecting false, so a later ConnectServer starts from scratch.
            _isConnecting = false;
            if (_socketClient != null)
            {
                _socketClient.Close(50);
                _socketClient = null;
            }
            if (_receiveThread != null)
            {
                if (_receiveThread.IsAlive && _receiveThread != Thread.CurrentThread)
                {
                    _receiveThread.Join(1000);
                }
                _receiveThread = null;
            }
        }

        public void CloseClient()
        {
            if (OnClientRecieveMessage != null)
            {
                OnClientRecieveMessage = null;
            }
            this.Dispose();
        }

        //实时时钟
        private Stopwatch _clientStopwatch = new Stopwatch();
        #endregion
    }
}
