/*
 * Defines how the program talks to a printer, with one abstract base and four transports: a TCP
 * socket, a serial port, and two that go through the native calls in UnmanagedAPI. A caller
 * connects first, then sends text with prtSendMSG, which subclasses encode with Encoding.Default.
 * Raw commands go through prtSendCMD as space-separated decimal strings that
 * Common.orderToByteArray turns into bytes. getPrtStateBytes returns four status bytes. On failure
 * it disconnects, waits 500 ms and reconnects, up to SysEnviroment.maxErrCount times, and returns
 * four zero bytes if every try fails. Transport errors are rethrown as ConnectException or
 * SendException with the inner exception text.
 */
using System;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using System.IO.Ports;
using dbHelper;
using System.IO;

namespace PrintCore
{
    /// <summary>
    /// 抽象连接类，父类
    /// </summary>
    public abstract class ConnectType
    {
        // 与打印机相关
        public string printerIP;       //打印机IP地址
        // 超时时间
        public int writeTimeout = 1500;          //发送数据时的超时时间
        /// <summary>
        /// The base defaults; each subclass constructor sets its own values, and the unit is
        /// whatever each transport passes them to.
        /// </summary>
        public int readTimeout = 1500;           //接收数据时的超时时间
        public int connTimeout = 1500;          //连接打印机时的超时时间

        /// <summary>
        /// 连接到打印机
        /// </summary>
        internal abstract void connectToPrinter();
        /// <summary>
        /// 是否已连接到打印机
        /// </summary>
        internal abstract bool isConnected();
        /// <summary>
        /// 断开与打印机的连接
        /// </summary>
        internal abstract void printerDisconnect();
        /// <summary>
        /// 往打印机发送要打印的内容（只能是字符）
        /// </summary>
        /// <param name="message">要打印的内容</param>
        internal abstract void prtSendMSG(string message);
        /// <summary>
        /// sungood底层命令，字符、中文全按此来处理，各种控制按另面方式.
        /// </summary>
        /// <param name="order">16919 1 11 其中10进制数字采用ASCII码处理,，根据ASCII码表转换过来</param>
        internal virtual void prtSendCMD(string order)
        {
            try
            {
                // Encoding.ASCII decodes every byte above 127 as '?', so this fallback path
                // carries only command bytes 0–127 unchanged. All four classes below override it
                // and send the bytes directly.
                this.prtSendMSG(Encoding.ASCII.GetString(Common.orderToByteArray(order)));
            }
            catch (Exception e)
            {
                throw new SendException("底层命令发送出错!" + e.ToString());
            }
        }
        /// <summary>
        /// 获取打印机的状态字节数组
        /// </summary>
        /// <returns>4个字节的byte数组，分别是打印机的状态字节</returns>
        internal abstract byte[] getPrtStateBytes();
        /// <summary>
        /// 接收打印机发送的信息
        /// </summary>
        /// <param name="recv">接收到的对方发来的内容，放到该byte数组中</param>
        /// <returns>返回接收到的信息的字节数</returns>
        internal abstract int revFrmPrt(byte[] recv);
    }
    /// <summary>
    /// 基于Socket的连接类
    /// </summary>
    public class SocketConnectType : ConnectType
    {
        private Socket printSocket;
        private int printPort = 9100;
        /// <summary>
        /// Signalled by CallBackPrint when the asynchronous connect completes; connectToPrinter
        /// waits on it to put a time limit on BeginConnect.
        /// </summary>
        private ManualResetEvent timeoutEventPrint;
        public SocketConnectType()
        {
            timeoutEventPrint = new ManualResetEvent(false);
            // Milliseconds here, because they feed WaitOne and the Socket send and receive
            // timeouts.
            connTimeout = 2000; writeTimeout = 2000; readTimeout = 1500;
        }
        public override string ToString()
        {
            return "SocketConnectType";
        }
        public SocketConnectType(string printerIP)
            : this()
        {
            this.printerIP = printerIP;
        }
        public SocketConnectType(string printerIP, int printPort)
            : this(printerIP)
        {
            this.printPort = printPort;
        }

        /// <summary>
        /// Socket.Connected reports the state as of the last I/O, not a live check, so a printer
        /// that has gone away can still read as connected until a send or receive fails.
        /// </summary>
        internal override bool isConnected()
        {
            bool result = false;
            if (printSocket == null || !printSocket.Connected)
                result = false;
            else
                result = true;
            return result;
        }
        internal override void connectToPrinter()
        {
            // Reset must come first so that a Set left over from an earlier connect cannot satisfy
            // the wait below.
            timeoutEventPrint.Reset();
            try
            {
                printSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // The new socket is passed as the async state so the callback can call EndConnect
                // on the socket that started the connect.
                printSocket.BeginConnect(printerIP, printPort, new AsyncCallback(CallBackPrint), printSocket);
                // WaitOne returns false after connTimeout ms without a signal. The socket is then
                // closed and the TimeoutException is wrapped into a ConnectException by the catch
                // below.
                if (!timeoutEventPrint.WaitOne(connTimeout, false))
                {
                    printSocket.Close();
                    throw new TimeoutException("打印机在连接时超时");
                }
                // Timeouts are applied only after a successful connect; each connect makes a fresh
                // socket, so they have to be set every time.
                printSocket.SendTimeout = writeTimeout;
                printSocket.ReceiveTimeout = readTimeout;
            }
            catch (Exception e)
            {
                throw new ConnectException("打印机在连接时出现异常!异常内容:" + e.ToString());
            }
        }
        private void CallBackPrint(IAsyncResult asyncresult)
        {
            try
            {
                Socket tempSocket = asyncresult.AsyncState as Socket;
                if (tempSocket != null)
                {
                    tempSocket.EndConnect(asyncresult);
                }
                // If EndConnect throws because the connect was refused, Set is never reached, so
                // connectToPrinter then waits the full connTimeout before reporting failure.
                timeoutEventPrint.Set();
            }
            catch
            { }
        }

        internal override void prtSendCMD(string order)
        {
            try
            {
                printSocket.Send(Common.orderToByteArray(order));
            }
            catch (Exception e)
            {
                throw new SendException("发送打印命令时出错!错误:" + e.ToString());
            }
        }
        internal override void prtSendMSG(string message)
        {
            try
            {
                printSocket.Send(Encoding.Default.GetBytes(message));
            }
            catch (Exception e)
            {
                throw new SendException("发送打印内容时出错!错误:" + e.ToString());
            }
        }
        internal override byte[] getPrtStateBytes()
        {
            byte[] prtStateBytes = new byte[4];
            int result = -1;
            int errCount = 1;
            result = getStateBytes(prtStateBytes);
            // errCount starts at 1 and is compared before it is incremented. With maxErrCount 3,
            // the checks are 1, 2 and 3 (all allowed) and then 4 (stop), which gives three
            // reconnect-and-retry rounds after the first attempt. Failed reconnects are ignored,
            // and the following status read shows whether it worked.
            while (result < 0 && !(errCount++ > SysEnviroment.maxErrCount))
            {
                try
                {
                    printerDisconnect();
                    Thread.Sleep(500);
                    connectToPrinter();
                }
                catch
                { }
                result = getStateBytes(prtStateBytes);
            }
            if (result < 0)
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, "连续" + SysEnviroment.maxErrCount + "次出现状态异常");
                // An all-zero array is returned when every attempt fails, and it skips checkBytes.
                return new byte[4];
            }
            // The socket transport checks against SysEnviroment.defaultStateStr; the serial and
            // API transports use newBYStateStr.
            Common.checkBytes(prtStateBytes, SysEnviroment.defaultStateStr);
            return prtStateBytes;
        }
        private int getStateBytes(byte[] bytes)
        {
            try
            {
                byte[] rr = new byte[1];
                // Four query-and-read pairs, each reading one reply byte into rr before the next
                // command is sent, so byte i of the result answers query i. Any exception, such as
                // a receive timeout, makes the whole read return -1.
                prtSendCMD("16 4 1");
                revFrmPrt(rr);
                bytes[0] = rr[0];
                prtSendCMD("16 4 2");
                revFrmPrt(rr);
                bytes[1] = rr[0];
                prtSendCMD("16 4 3");
                revFrmPrt(rr);
                bytes[2] = rr[0];
                prtSendCMD("16 4 4");
                revFrmPrt(rr);
                bytes[3] = rr[0];
                return 4;
            }
            catch (Exception e)
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, "打印机状态检测出现错误!错误:" + e.ToString());
                return -1;
            }
        }
        internal override int revFrmPrt(byte[] recv)
        {
            // Blocks for at most ReceiveTimeout ms; on timeout Socket.Receive throws
            // SocketException, which getStateBytes turns into -1.
            return printSocket.Receive(recv, recv.Length, SocketFlags.None);
        }
        internal override void printerDisconnect()
        {
            try
            {
                if (printSocket != null)
                {
                    // Shutdown throws on a socket that never connected; the empty catch absorbs
                    // that. The finally nulls the field so that isConnected reports false and the
                    // next connect builds a new socket.
                    printSocket.Shutdown(SocketShutdown.Both);
                    printSocket.Close();
                }
            }
            catch
            { }
            finally { printSocket = null; }
        }
    }
    /// <summary>
    /// 基于串口的连接类
    /// </summary>
    public class CommConnectType : ConnectType
    {
        /// <summary>
        /// One SerialPort instance is reused, and connectToPrinter and printerDisconnect only open
        /// and close it.
        /// </summary>
        private SerialPort serialPort = new SerialPort();
        public CommConnectType(string portName)
        {
            serialPort.PortName = portName;
            // DiscardNull=false、ParityReplace=63、ReceivedBytesThreshold=1 是默认值，不再设置(Mono 未实现这三个属性)
            serialPort.BaudRate = 9600; serialPort.DataBits = 8;
            serialPort.DtrEnable = true; serialPort.Handshake = Handshake.None; serialPort.Parity = Parity.None;
            // Field initializers run before this body, so readTimeout and writeTimeout still hold
            // the base defaults of 1500 here.
            serialPort.ReadBufferSize = 4096; serialPort.ReadTimeout = readTimeout;
            serialPort.RtsEnable = false; serialPort.StopBits = StopBits.One;
            serialPort.WriteBufferSize = 2048; serialPort.WriteTimeout = writeTimeout;
        }
        public CommConnectType(string portName, int readTimeout, int writeTimeout)
            : this(portName)
        {
            // Both the fields and the port must be updated, because the chained constructor has
            // already copied the old values into serialPort.
            this.readTimeout = readTimeout;
            this.writeTimeout = writeTimeout;
            serialPort.ReadTimeout = readTimeout;
            serialPort.WriteTimeout = writeTimeout;
        }
        public override string ToString()
        {
            return "CommConnectType";
        }
        internal override bool isConnected()
        {
            bool result = false;
            try
            {
                byte[] rr = new byte[1];
                // A live probe: it sends the first status query and waits for one byte. A closed
                // port or a read timeout throws, which gives false. The reply byte is consumed.
                prtSendCMD("16 4 1");
                serialPort.Read(rr, 0, 1);
                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }
        internal override void connectToPrinter()
        {
            try
            {
                // SerialPort.Open throws InvalidOperationException if the port is already open, so
                // calling this twice without printerDisconnect reports a ConnectException.
                serialPort.Open();
            }
            catch (Exception e)
            {
                throw new ConnectException("串口 " + this.serialPort.PortName + " 打开失败!" + e.ToString());
            }
        }
        internal override void prtSendMSG(string message)
        {
            try
            {
                byte[] byteMessage = Encoding.Default.GetBytes(message);
                serialPort.Write(byteMessage, 0, byteMessage.Length);
            }
            catch (Exception e)
            {
                throw new SendException("往串口 " + this.serialPort.PortName + " 发送打印内容时出现错误!错误:" + e.ToString());
            }
        }
        internal override void prtSendCMD(string order)
        {
            try
            {
                byte[] byteOrder = Common.orderToByteArray(order);
                serialPort.Write(byteOrder, 0, byteOrder.Length);
            }
            catch (Exception e)
            {
                throw new SendException("往串口 " + this.serialPort.PortName + " 发送打印命令时出现错误!错误:" + e.ToString());
            }
        }
        internal override byte[] getPrtStateBytes()
        {
            byte[] prtStateBytes = new byte[4];
            int result = 0;
            int errCount = 1;
            result = getStateBytes(prtStateBytes);
            while (result < 0 && !(errCount++ > SysEnviroment.maxErrCount))
            {
                try
                {
                    printerDisconnect();
                    Thread.Sleep(500);
                    connectToPrinter();
                }
                catch
                { }
                result = getStateBytes(prtStateBytes);
            }
            if (result < 0)
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, "连续" + SysEnviroment.maxErrCount + "次出现状态异常");
                return new byte[4];
            }
            Common.checkBytes(prtStateBytes, SysEnviroment.newBYStateStr);
            return prtStateBytes;
        }
        /// <summary>
        /// Same four-query sequence as the socket version, but failures return -1 without being
        /// logged.
        /// </summary>
        private int getStateBytes(byte[] bytes)
        {
            try
            {
                byte[] rr = new byte[1];
                prtSendCMD("16 4 1");
                revFrmPrt(rr);
                bytes[0] = rr[0];
                prtSendCMD("16 4 2");
                revFrmPrt(rr);
                bytes[1] = rr[0];
                prtSendCMD("16 4 3");
                revFrmPrt(rr);
                bytes[2] = rr[0];
                prtSendCMD("16 4 4");
                revFrmPrt(rr);
                bytes[3] = rr[0];
                return 4;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        internal override void printerDisconnect()
        {
            try
            {
                serialPort.Close();
            }
            catch
            { }
        }
        internal override int revFrmPrt(byte[] recv)
        {
            // Reads at most one byte whatever the buffer length; SerialPort.Read either returns at
            // least one byte or throws TimeoutException after ReadTimeout.
            return serialPort.Read(recv, 0, 1);
        }
    }
    /// <summary>
    /// 基于北洋WIN32API接口的Socket连接方式
    /// </summary>
    public class BYApiCrtSockConnectType : ConnectType
    {
        /// <summary>
        /// A native handle number; 0 means no handle, and connectToPrinter only creates one when it
        /// is 0.
        /// </summary>
        private int printSocket;
        private int printPort = 9100;
        private bool connected = false;

        public BYApiCrtSockConnectType(string printerIP)
        {
            this.printerIP = printerIP;
            // Much smaller numbers than the managed transports; they are passed unchanged to the
            // UnmanagedAPI calls.
            connTimeout = 2; writeTimeout = 2; readTimeout = 2;
        }
        public override string ToString()
        {
            return "BYApiCrtSock";
        }
        public BYApiCrtSockConnectType(string printerIP, int printPort)
            : this(printerIP)
        {
            this.printPort = printPort;
        }

        internal override int revFrmPrt(byte[] pchBuffer)
        {
            return UnmanagedAPI.RecievComm(printSocket, printerIP, printPort, pchBuffer, pchBuffer.Length, readTimeout);
        }
        internal override void connectToPrinter()
        {
            try
            {
                if (printSocket == 0)
                    printSocket = UnmanagedAPI.CreatSocket(1, 0);  // 1表示Socket为自动编号，0表示使用系统配置的通道号
                // Any handle that is not positive counts as failure before a connect is tried.
                if (!(printSocket > 0))
                    throw new Exception("端口错误，无法建立连接!!!");
                connected = UnmanagedAPI.ConnectTo(printSocket, printerIP, printPort, connTimeout);
                if (!connected)
                    throw new Exception("连接打印机出错!!!");
            }
            catch (Exception e)
            {
                // On any failure the handle is closed and cleared, so the next connect starts with
                // a new CreatSocket.
                if (printSocket > 0) UnmanagedAPI.CloseSocket(printSocket);
                printSocket = 0;
                throw new ConnectException("连接打印机出错!" + e.ToString());
            }
        }
        internal override void prtSendMSG(string message)
        {
            try
            {
                // The expected byte count comes from Common.strLen. A send that reports any other
                // count is treated as an error and wrapped in SendException.
                int byteCount = Common.strLen(message);
                int count = UnmanagedAPI.SendComm(printSocket, printerIP, printPort, message, byteCount, writeTimeout);
                if (!(count == byteCount))
                    throw new Exception("Send Content Error!!!");
            }
            catch (Exception e)
            {
                throw new SendException("发送打印内容出现错误!错误：" + e.ToString());
            }
        }
        internal override void prtSendCMD(string order)
        {
            byte[] byteOrder = Common.orderToByteArray(order);
            // There is no try here: a short send throws SendException directly, and errors from
            // orderToByteArray pass through unwrapped.
            if (UnmanagedAPI.SendComm(printSocket, printerIP, printPort, byteOrder, byteOrder.Length, writeTimeout) != byteOrder.Length)
                throw new SendException("底层命令发送出错!");
        }
        internal override byte[] getPrtStateBytes()
        {
            byte[] tempBytes = new byte[4];
            int result = 0;
            int errCount = 1;
            // NetGetStatus is given the IP rather than printSocket, so the reconnects in the retry
            // loop do not feed the handle into the status query.
            result = UnmanagedAPI.NetGetStatus(printerIP, tempBytes, tempBytes.Length, connTimeout, readTimeout);
            while (result < 0 && !(errCount++ > SysEnviroment.maxErrCount))
            {
                try
                {
                    printerDisconnect();
                    Thread.Sleep(500);
                    connectToPrinter();
                }
                catch
                { }
                result = UnmanagedAPI.NetGetStatus(printerIP, tempBytes, tempBytes.Length, connTimeout, readTimeout);
            }
            if (result < 0)
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, "连续" + SysEnviroment.maxErrCount + "次出现状态异常");
                return new byte[4];
            }
            Common.checkBytes(tempBytes, SysEnviroment.newBYStateStr);    //此处没有检测到问题，以已感觉好像不影响速度
            return tempBytes;
        }
        internal override bool isConnected()
        {
            // Reads local state only; no traffic goes to the printer.
            if (!connected || printSocket == 0)
                return false;
            else
                return true;
        }
        internal override void printerDisconnect()
        {
            int count = 0;
            try
            {
                // The close is tried until it reports true or six calls have been made (count goes
                // 0 to 5 before the loop ends). Either way the finally clears the state.
                do
                {
                    if (UnmanagedAPI.CloseSocket(printSocket))
                        break;
                    count++;
                } while (count <= 5);
            }
            catch
            { }
            finally
            {
                connected = false;
                printSocket = 0;
            }
        }
    }
    /// <summary>
    /// 基于北洋WIN32API接口的打开端口方式
    /// </summary>
    public class BYApiReadPortConnectType : ConnectType
    {
        private int printSocket;
        private int printPort = 9100;
        private bool connected = false;

        public BYApiReadPortConnectType(string printerIP)
        {
            this.printerIP = printerIP;
            // Milliseconds-scale values, unlike BYApiCrtSock; getPrtStateBytes below passes its
            // own literal 2s instead of these fields.
            connTimeout = 2000; writeTimeout = 2000; readTimeout = 2000;
        }
        public override string ToString()
        {
            return "BYApiReadPort";
        }
        public BYApiReadPortConnectType(string printerIP, int printPort)
            : this(printerIP)
        {
            this.printPort = printPort;
        }

        internal override int revFrmPrt(byte[] pchBuffer)
        {
            return UnmanagedAPI.ReadPort(printSocket, pchBuffer, pchBuffer.Length, readTimeout);
        }
        internal override void connectToPrinter()
        {
            try
            {
                if (printSocket == 0)
                    printSocket = UnmanagedAPI.OpenPort(printerIP, printPort, connTimeout);
                // Only -1 is treated as a failed open; any other return value is kept as the
                // handle and marks the connection as up.
                if (printSocket == -1)
                {
                    connected = false;
                    throw new Exception("连接打印机出错!!!");
                }
                connected = true;
            }
            catch (Exception e)
            {
                // Clearing the handle makes the next connectToPrinter call OpenPort again instead
                // of reusing a bad value.
                printSocket = 0;
                throw new ConnectException("连接打印机出错!错误:" + e.ToString());
            }
        }
        internal override void prtSendMSG(string message)
        {
            try
            {
                int byteCount = Common.strLen(message);
                int count = UnmanagedAPI.WritePort(printSocket, message, byteCount, writeTimeout);
                if (!(count == byteCount))
                    throw new Exception("Send Content Error!!!");
            }
            catch (Exception e)
            {
                throw new SendException("发送打印内容时出现错误!" + e.ToString());
            }
        }
        internal override void prtSendCMD(string order)
        {
            byte[] byteOrder = Common.orderToByteArray(order);
            if (UnmanagedAPI.WritePort(printSocket, byteOrder, byteOrder.Length, writeTimeout) != byteOrder.Length)
                throw new SendException("底层命令发送出错!");
        }
        internal override byte[] getPrtStateBytes()
        {
            byte[] tempBytes = new byte[4];
            int result = 0;
            int errCount = 1;
            result = UnmanagedAPI.NetGetStatus(printerIP, tempBytes, tempBytes.Length, 2, 2);
            while (result < 0 && !(errCount++ > SysEnviroment.maxErrCount))
            {
                try
                {
                    printerDisconnect();
                    Thread.Sleep(500);
                    connectToPrinter();
                }
                catch
                { }
                result = UnmanagedAPI.NetGetStatus(printerIP, tempBytes, tempBytes.Length, 2, 2);
            }
            if (result < 0)
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, "连续" + SysEnviroment.maxErrCount + "次出现状态异常");
                return new byte[4];
            }
            Common.checkBytes(tempBytes, SysEnviroment.newBYStateStr);    //此处没有检测到问题，以已感觉好像不影响速度
            return tempBytes;
        }
        internal override bool isConnected()
        {
            if (!connected || printSocket == 0)
                return false;
            else
                return true;
        }
        internal override void printerDisconnect()
        {
            int count = 0;
            try
            {
                do
                {
                    // A positive ClosePort result counts as success; as with BYApiCrtSock, up to
                    // six tries are made before the state is cleared anyway.
                    if (UnmanagedAPI.ClosePort(printSocket) > 0)
                        break;
                    count++;
                } while (count <= 5);
            }
            catch
            { }
            finally
            {
                connected = false;
                printSocket = 0;
            }
        }
    }
}
