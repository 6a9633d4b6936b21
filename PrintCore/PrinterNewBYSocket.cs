/*
 * Adds a separate TCP status channel on port 4000 alongside the print channel the base class
 * manages. Connecting, disconnecting and the connection check combine both channels. Each status
 * query opens a fresh status connection, sends the StatesCheck command, reads four bytes and
 * closes the socket, so the channel is held only for one query. The connection wait is bounded:
 * BeginConnect's callback sets a ManualResetEvent, and the caller waits on it for at most
 * connTimeout.
 */
using System;
using System.Net.Sockets;
using System.Collections;
using System.IO;
using System.Threading;
using dbHelper;
using Microsoft.Win32.SafeHandles;

namespace PrintCore
{
    /// <summary>
    /// 新型北洋类型打印机以太网通信类
    /// </summary>
    public class PrinterNewBYSocket : PrinterNewBY
    {
        /// <summary>
        /// stateSocket is null whenever the status channel is closed; printerStateDisconnect resets
        /// it.
        /// </summary>
        private Socket stateSocket;
        private int statePort = 4000;
        /// <summary>
        /// The connect callback sets this event, and it is reset before each connection attempt.
        /// </summary>
        private ManualResetEvent timeoutEventState;

        /// <summary>
        /// 新型北洋类型打印机以太网通信构造函数
        /// </summary>
        /// <param name="connectType">连接类型</param>
        /// <param name="printerCMD">打印机命令集合</param>
        /// <param name="printerAttr">打印机属性集合</param>
        public PrinterNewBYSocket(ConnectType connectType, Hashtable printerCMD, Hashtable printerAttr)
            : base(connectType, printerCMD, printerAttr)
        {
            timeoutEventState = new ManualResetEvent(false);
        }

        /// <summary>
        /// 连接到打印机(打印机Print通道及State通道)
        /// </summary>
        public override void connectToPrinter()
        {
            base.connectToPrinter();
            // The status channel is opened after the print channel, and a failure here throws.
            connectToPrinterState();
        }

        /// <summary>
        /// 当前是否已经连接
        /// </summary>
        /// <returns>连接状态</returns>
        public override bool isConnected()
        {
            return (base.isConnected() && isConnectedState());
        }

        /// <summary>
        /// 打印机的掉线
        /// </summary>
        public override void printerDisconnect()
        {
            base.printerDisconnect();
            printerStateDisconnect();
        }

        /// <summary>
        /// 得到打印机当前状态值
        /// </summary>
        /// <returns>4个字节器件信息</returns>
        public override byte[] getPrtStateBytes()
        {
            byte[] buffer = new byte[4] { 0x00, 0x00, 0x00, 0x00 };
            try
            {
                connectToPrinterState();
                staSendCMD(printerCMD["StatesCheck"].ToString());
                // A single Receive may return fewer than four bytes; any bytes it does not fill
                // stay zero.
                stateSocket.Receive(buffer);
                Common.checkBytes(buffer, SysEnviroment.newBYStateStr);
                printerStateDisconnect();
                return buffer;
            }
            catch
            {
                // Any failure, whether connecting, sending or receiving, yields four zero bytes,
                // which errState reads as 脱机.
                return new byte[4];
            }
            finally
            {
                // This closes the socket again after the explicit close above;
                // printerStateDisconnect does nothing once stateSocket is null.
                printerStateDisconnect();
            }
        }

        /// <summary>
        /// 当前是否已经连接State Socket
        /// </summary>
        /// <returns>通道连接状态</returns>
        private bool isConnectedState()
        {
            bool ret = false;
            //判断连接状态
            if (stateSocket == null || !stateSocket.Connected)
                ret = false;
            else
                ret = true;
            return ret;
        }

        /// <summary>
        /// 连接到打印机指定端口(State通道)
        /// </summary>
        private void connectToPrinterState()
        {
            // The event is reset first so that a Set left over from an earlier connection cannot
            // satisfy this wait.
            timeoutEventState.Reset();
            // Any previous status socket is closed before a new one is created, so only one exists
            // at a time.
            printerStateDisconnect();
            try
            {
                stateSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                stateSocket.BeginConnect(connectType.printerIP, statePort, new AsyncCallback(CallBackState), stateSocket);

                // WaitOne returns false when connTimeout elapses before the callback signals a
                // completed connection.
                if (!timeoutEventState.WaitOne(connectType.connTimeout, false))
                {
                    stateSocket.Close();
                    throw new TimeoutException("新北洋打印机 - printSocket连接超时");
                }
                stateSocket.SendTimeout = connectType.writeTimeout;
                stateSocket.ReceiveTimeout = connectType.readTimeout;
            }
            catch (Exception e)
            {

                // Timeouts and socket errors alike are rethrown as a plain Exception carrying the
                // original text.
                throw new Exception("新北洋打印机 - printSocket连接出错！错误：" + e.ToString());
            }
        }

        /// <summary>
        /// 打印机State通道的断开
        /// </summary>
        private void printerStateDisconnect()
        {
            try
            {
                if (stateSocket != null)
                {
                    stateSocket.Shutdown(SocketShutdown.Both);
                    stateSocket.Close();
                }
            }
            catch
            {
            }
            finally
            {
                // Close runs even if Shutdown threw, and setting the field to null marks the
                // channel as disconnected.
                if (stateSocket != null) stateSocket.Close();
                stateSocket = null;
            }
        }

        /// <summary>
        /// 发送打印机State通道的命令
        /// </summary>
        /// <param name="order">命令字符串</param>
        private void staSendCMD(string order)
        {
            try
            {
                // The command string is converted to bytes by Common.orderToByteArray and sent on
                // the status socket.
                stateSocket.Send(Common.orderToByteArray(order));
            }
            catch (Exception e)
            {
                throw new Exception("发送状态检测命令出错！- 新北洋，错误：" + e.ToString());
            }
        }

        private void CallBackState(IAsyncResult asyncresult)
        {
            try
            {
                Socket tempSocket = asyncresult.AsyncState as Socket;

                if (tempSocket != null)
                {
                    tempSocket.EndConnect(asyncresult);
                }

                // The event is not set when EndConnect throws, so a failed connection shows up in
                // connectToPrinterState as a timeout.
                timeoutEventState.Set();
            }
            catch(Exception)
            {
            }
        }
    }
}
