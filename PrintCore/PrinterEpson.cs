/*
 * Epson variant of PrinterDefault that replaces the sync step and the status classification. When
 * SysEnviroment.isStrictControl is set, printSync feeds and cuts paper, then sends a random
 * four-character ID and requires the printer to return it. Otherwise it runs the inherited polling
 * loop, which then uses this class's errState through virtual dispatch.
 */
using System;
using System.Net.Sockets;
using System.IO.Ports;
using dbHelper;
using System.Collections;
using System.Threading;

namespace PrintCore{  
    public class PrinterEpson : PrinterDefault{
        public PrinterEpson(ConnectType connectType, Hashtable printerCMD, Hashtable printerAttr)
            : base(connectType, printerCMD, printerAttr) {
        }

        public override void printSync(PrinterVirtual printerVir, ref bool isEnterSyncCtl, int lines)
        {
            if (SysEnviroment.isStrictControl)
                printSync1(printerVir, ref isEnterSyncCtl, lines);
            else
                base.printSync(printerVir, ref isEnterSyncCtl, lines);
        }

        private void printSync1(PrinterVirtual printerVir, ref bool isEnterSyncCtl, int lines)
        {
            LogSystem.threadToFile(Thread.CurrentThread.Name, "EPSON Sync");
            LogSystem.threadToFile(Thread.CurrentThread.Name, "Control Sync开始...");
            long ticks = DateTime.Now.Ticks;
            String sendID, recID;
            int errCount = 0;
            isEnterSyncCtl = true;
                // 操作送出的纸张 
                rollingPaper();
                cutPaper();
                while (errCount < SysEnviroment.maxErrCount)
                {
                    // The first four characters of a Guid string are hex digits, so each try sends
                    // a fresh ID.
                    sendID = Guid.NewGuid().ToString().Substring(0, 4);
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "sendID=" + sendID);
                    recID = sendAndGetID(sendID);
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "recvID=" + recID);
                    // A mismatch counts toward maxErrCount; with 3, three mismatched replies in a
                    // row throw ReceiveException. If maxErrCount is zero or less, the loop does
                    // not run and sync ends without any check.
                    if (sendID != recID)
                        errCount++;
                    else
                        break;
                    if (errCount >= SysEnviroment.maxErrCount)
                    {
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "连续" + errCount + "次返回的字符串不相等！");
                        throw new ReceiveException("返回的字符串不相等！");
                    }                        
                }
                LogSystem.threadToFile(Thread.CurrentThread.Name, "Control Sync结束");
                LogSystem.threadToFile(Thread.CurrentThread.Name, "暂停" + Common.getRunTime(ticks, false, false, false, true));
        }
        
        // 发送并获取ID
        private String sendAndGetID(String sendID)
        {
            // Sends OverCheck before the ID and reads after a fixed 800 ms wait. The ID is taken
            // from reply bytes 2 to 5, skipping the first two, each cast to a char. Bytes the read
            // leaves unfilled stay zero, so a reply shorter than six bytes cannot match.
            prtSendCMD( printerCMD["OverCheck"].ToString() );
            // 操作发送ID，并发送给打印机
            prtSendMSG(sendID);
            // 等待800毫秒
            Thread.Sleep(800);
            byte[] recvID = new byte[64];
            int recvByte = revFrmPrt(recvID);
            return ((char)recvID[2]).ToString() + ((char)recvID[3]).ToString()
                + ((char)recvID[4]).ToString() + ((char)recvID[5]).ToString();
        }
        
        public override string errState(byte[] states)
        {
            // Returns one of five labels. "纸将用尽" needs the first three bytes to equal the online
            // pattern and both bits of mask 12 set in the fourth byte. Bit 8 of the first byte
            // gives "手动走纸" ahead of that test.
            if (states[0] == 0x00 && states[1] == 0x00 && states[2] == 0x00 && states[3] == 0x00)
                return "脱机";
            if ((states[0] & 8) == 8) // 手动走纸
                return "手动走纸";
            // 第四字节：纸将用尽
            if ((states[3] & 12) == 12 && states[0] == 22 && states[1] == 18 && states[2] == 18)
                return "纸将用尽";
            if (states[0] == 22 && states[1] == 18 && states[2] == 18 && states[3] == 18)
                return "联机";
            return "其它";
        }
    }
}
