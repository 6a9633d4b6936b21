/*
 * Declares entry points of the native BYNetPortAPI.dll in three groups. NetWriteOpen, NetWrite and
 * NetWriteClose take no handle. The socket calls ConnectTo, SendComm, RecievComm and CloseSocket
 * each take an int sock. The port calls WritePort, ReadPort and ClosePort take the int returned by
 * OpenPort as Device. Reads and status calls fill a byte array supplied by the caller, whose size
 * is passed in the length argument. Timeouts are in seconds for NetGetStatus and in milliseconds
 * for OpenPort, WritePort and ReadPort, so a value cannot be reused across these calls unchanged.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace PrintCore
{
    /// <summary>
    /// Every member is a static extern with StdCall. A bool return is marshalled as a four-byte
    /// Win32 BOOL. A byte array is pinned for the duration of the call, so bytes the native code
    /// writes into states can be seen by the caller once the call returns.
    /// </summary>
    public class UnmanagedAPI
    {
        /// <summary>
        /// 新北洋专用驱动调用方法
        /// </summary>
        /// <param name="ipaddr">打印机ip地址</param>
        /// <param name="connecttime">连接超时时间，单位毫秒</param>
        /// <returns>成功返回true，失败返回false</returns>
        [DllImport("BYNetPortAPI.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "NetWriteOpen")]
        public static extern bool NetWriteOpen(StringBuilder ipaddr, int connecttime);
        /// <summary>
        /// 新北洋专用驱动调用方法
        /// </summary>
        /// <param name="writetime">写超时时间</param>
        [DllImport("BYNetPortAPI.dll", CallingConvention = CallingConvention.StdCall, EntryPoint = "NetWrite")]
        public static extern int NetWrite(StringBuilder databuf, int length, int writetime);
        /// <summary>
        /// 新北洋专用驱动调用方法
        /// </summary>
        /// <returns>成功返回true，失败返回false</returns>
        [DllImport("BYNetPortAPI.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "NetWriteClose")]
        public static extern bool NetWriteClose();
        /// <summary>
        /// 新北洋专用驱动调用方法
        /// </summary>
        /// <param name="secondconnecttime">连接超时时间，秒</param>
        /// <param name="secondreadtime">读超时时间，秒</param>
        /// <returns>成功返回1，失败返回0</returns>
        [DllImport("BYNetPortAPI.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "NetGetStatus")]
        public static extern int NetGetStatus(string ipaddr, byte[] states, int length, int secondconnecttime, int secondreadtime);



        /// <summary>
        /// Sock创建
        /// </summary>
        /// <param name="type">0是返回状态</param>
        /// <param name="options">0</param>
        [DllImport("BYNetPortAPI.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "CreatSocket")]
        public static extern int CreatSocket(int type, int options);

        /// <summary>
        /// 连接sock
        /// </summary>
        [DllImport("BYNetPortAPI.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "ConnectTo")]
        public static extern bool ConnectTo(int sock, string ipaddr, int port, int sendtimeout);


        /// <summary>
        /// 发送数据，
        /// </summary>
        [DllImport("BYNetPortAPI.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "SendComm")]
        public static extern int SendComm(int sock, string ipaddr, int port, string databuf, int length, int senddwTimeout);
        /// <summary>
        /// Binds the same SendComm entry point with a byte array. Under CharSet.Ansi the string
        /// overload converts text through the ANSI code page, while this overload passes the bytes
        /// unchanged, which keeps binary printer commands exact. length should not exceed
        /// databuf.Length.
        /// </summary>
        [DllImport("BYNetPortAPI.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "SendComm")]
        public static extern int SendComm(int sock, string ipaddr, int port, byte[] databuf, int length, int senddwTimeout);

        /// <summary>
        /// 读数据
        /// </summary>
        [DllImport("BYNetPortAPI.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "RecievComm")]
        public static extern int RecievComm(int sock, string ipaddr, int port, byte[] states, int length, int senddrTimeout);


        /// <summary>
        /// 关闭sock
        /// </summary>
        [DllImport("BYNetPortAPI.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "CloseSocket")]
        public static extern bool CloseSocket(int sock);

        /// <summary>
        /// 打开网络设备接口
        /// </summary>
        /// <returns>device 使用文件io</returns>
        [DllImport("BYNetPortAPI.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "OpenPort")]
        public static extern int OpenPort(string ipaddr, int port, int minisecondconnecttime);

        /// <summary>
        /// 网口打印写数据
        /// </summary>
        /// <returns>成功返回写的数据量,错误返回0</returns>
        [DllImport("BYNetPortAPI.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "WritePort")]
        public static extern int WritePort(int Device, string databuf, int length, int minisecondTimeout);
        /// <summary>
        /// Pairs with the string WritePort the same way: this form sends raw command bytes, while
        /// the other converts text through the ANSI code page. Both return the number of bytes
        /// written, or 0 on error.
        /// </summary>
        [DllImport("BYNetPortAPI.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "WritePort")]
        public static extern int WritePort(int Device, byte[] databuf, int length, int minisecondTimeout);

        /// <summary>
        /// 读取端口数据
        /// </summary>
        /// <returns>正确返回读取的数据大小,错误为0</returns>
        [DllImport("BYNetPortAPI.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "ReadPort")]
        public static extern int ReadPort(int Device, byte[] states, int length, int minisecondTimeout);



        /// <summary>
        /// 关闭网口打印channel
        /// </summary>
        [DllImport("BYNetPortAPI.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall, EntryPoint = "ClosePort")]
        public static extern int ClosePort(int Device);
    }
}
