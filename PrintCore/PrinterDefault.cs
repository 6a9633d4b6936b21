/*
 * Wraps a ConnectType link to a printer with command lookup, connection retries and status
 * handling. Commands are looked up by key in printerCMD and sent as text through connectType.
 * printerAttr supplies the poll interval and print speed that printSync uses. printSync feeds and
 * cuts paper, then polls four status bytes through getPrtStateBytes and classifies them with the
 * virtual errState, so a subclass override of errState changes how the sync loop judges the
 * printer.
 */
using System;
using System.Collections;
using System.Threading;
using dbHelper;

namespace PrintCore
{
    public class PrinterDefault
    {
        /// <summary>
        /// isStartASB starts true only when SysEnviroment.isUseASB is off; isActivated starts
        /// false.
        /// </summary>
        public bool isActivated = false, isStartASB;

        public ConnectType connectType;
        public Hashtable printerCMD;
        public Hashtable printerAttr;
        /// <summary>
        /// Holds the latest four status bytes; printSync replaces it on every poll, and errState
        /// and getPrtStateStr read positions 0 to 3, so any array passed to them needs at least
        /// four elements.
        /// </summary>
        public byte[] stateBytes;
        /// <summary>
        /// Created signaled, so the first WaitOne on it returns at once and resets it.
        /// </summary>
        public AutoResetEvent autoResetEvent;
        public System.Collections.Generic.List<PrinterVirtual> virList = new System.Collections.Generic.List<PrinterVirtual>();
        
        public PrinterDefault(ConnectType connectType, Hashtable printerCMD, Hashtable printerAttr)
        {
            this.isStartASB = !SysEnviroment.isUseASB;
            this.connectType = connectType;
            this.printerCMD = printerCMD;
            this.printerAttr = printerAttr;
            stateBytes = new byte[4];
            autoResetEvent = new AutoResetEvent(true);
        }
        public void prtSendCMD(string order)
        {
            connectType.prtSendCMD(order);
        }
        public void prtSendMSG(string message)
        {            
            connectType.prtSendMSG(message);
        }
        public int revFrmPrt(byte[] recv)
        {
            return connectType.revFrmPrt(recv);
        }
        /// <summary>
        /// Sends the UseAutoReturn command and checks the four-byte reply. It returns 0 when every
        /// byte matches the expected pattern, -2 for a negative read length or any mismatched byte,
        /// and -1 when the key lookup, the send or the read throws. The bytes are logged before the
        /// length is checked, so after a failed read the log shows the zeros of the fresh buffer.
        /// </summary>
        public int startASB()
        {
            byte[] recv = new byte[4];
            try
            {
                prtSendCMD(printerCMD["UseAutoReturn"].ToString());
                int recvLen = revFrmPrt(recv);
                LogSystem.threadToFile(Thread.CurrentThread.Name,
                    "自动状态返回字节：[1]=" + recv[0] + "；[2]=" + recv[1] + "；[3]=" + recv[2] + "；[4]=" + recv[3]);
                if (recvLen < 0 || recv[0] != 0x14 || recv[1] != 0x00 || recv[2] != 0x00 || (recv[3] != 0x0F && recv[3] != 0x2f))
                    return -2;
                return 0;
            }
            catch (Exception e)
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, "启动自动状态返回失败！\r\n" + e.ToString());
                return -1;
            }
        }
        // 送纸
        public void rollingPaper()
        {
            prtSendCMD(printerCMD["RollingPaper"].ToString());
        }
        // 切纸
        public void cutPaper()
        {
            prtSendCMD(printerCMD["CutPaper"].ToString());
        }
        // 报警
        public void AlarmAlert()
        {
            prtSendCMD(printerCMD["AlarmAlert"].ToString());
        }
        // 连接打印机
        public virtual void connectToPrinter()
        {
            int seq = 0;
            // seq is incremented in the test, so attempts are numbered from 1. With maxErrCount 3,
            // each failure logs and sleeps 500 ms, and the third failure throws ConnectException;
            // a success breaks out before that check. A maxErrCount of zero or less makes no
            // attempt and throws nothing.
            while (seq++ < SysEnviroment.maxErrCount)
            {
                try
                {
                    connectType.connectToPrinter();
                    break;
                }
                catch
                {
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "第" + seq + "次连接出错！");
                    Thread.Sleep(500);
                }
                if (seq == SysEnviroment.maxErrCount)
                    throw new ConnectException("连接打印机出错！");
            }
        }
        // 断开连接
        public virtual void printerDisconnect()
        {
            connectType.printerDisconnect();
        }
        public virtual bool isConnected()
        {
            return connectType.isConnected();
        }
        // 获取打印机状态字节
        public virtual byte[] getPrtStateBytes()
        {
            return connectType.getPrtStateBytes();
        }   
        // 同步方法
        public virtual void printSync(PrinterVirtual printerVir, ref bool isEnterSyncCtl, int lines)
        {
            LogSystem.threadToFile(Thread.CurrentThread.Name, "Control Sync开始...");
            // Set through ref before any other step, so the caller sees it as true even when a
            // later step throws.
            isEnterSyncCtl = true;
            rollingPaper();
            cutPaper();
            int lastSeqEqual = 0, cur = 1, seq = 1, errCount = 0 ;
            string state;
            int sleepTime = Int32.Parse(printerAttr["Sleep"].ToString()); ;
            double printSpeed = Double.Parse(printerAttr["PrintSpeed"].ToString());
            // Expected poll count is one second plus the print time for the lines, divided by the
            // poll interval. With 20 lines, PrintSpeed 10 and Sleep 100, (1 + 2) * 1000 / 100
            // gives 30; lines / printSpeed divides as double because printSpeed is a double.
            int recLoopCount = (int)((1 + lines / printSpeed) * 1000 / sleepTime);//应该循环的次数
            DateTime dt1 = DateTime.Now;
            LogSystem.threadToFile(Thread.CurrentThread.Name,
                "打印机速度：" + printSpeed + "行/秒；打印行数：" + lines + 
                "；循环次数：" + recLoopCount + "；每次sleep：" + sleepTime+"ms" );
            while (true)
            {
                stateBytes = getPrtStateBytes();
                state = errState(stateBytes);
                // Logs only when seq reaches the next step of a Fibonacci-like series (1, 2, 3, 5,
                // 8, 13 and on), because lastSeqEqual and cur hold the last two logged values.
                // Repeated polls at the same seq after an error are not logged again.
                if (seq == lastSeqEqual + cur)
                {
                    lastSeqEqual = cur; cur = seq;
                    LogSystem.threadToFile(Thread.CurrentThread.Name,
                        "NO." + seq + "；状态->" + state+"；字节：[1]=" + stateBytes[0]
                        + ",[2]=" + stateBytes[1] + ",[3]=" + stateBytes[2] + ",[4]=" + stateBytes[3]);
                }
                if (printerVir.printable(state))
                {
                    // seq starts at 1 and rises only on printable polls, so the loop sleeps
                    // recLoopCount - 1 times; with 30 it exits on the thirtieth good poll. Each
                    // good poll also clears errCount, so only consecutive failures count.
                    if (seq < recLoopCount)
                    {
                        Thread.Sleep(sleepTime);
                        seq++; errCount = 0;
                    }
                    else
                    {
                        LogSystem.threadToFile(Thread.CurrentThread.Name,
                            "NO." + seq + "；正常退出！状态->" + state + "；字节：[1]="
                            + stateBytes[0] + ",[2]=" + stateBytes[1] + ",[3]=" 
                            + stateBytes[2] + ",[4]=" + stateBytes[3]);
                        break;
                    }
                }
                else
                {
                    // String != compares content here. An all-zero status reads as "脱机" and ends
                    // sync at once with StateException. Any other unprintable state is retried
                    // with a growing delay.
                    if ("脱机" != state)
                    {
                        errCount++;
                        if (errCount >= SysEnviroment.maxErrCount)
                        {
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "连续" + errCount + "次出现状态异常");
                            LogSystem.threadToFile(Thread.CurrentThread.Name,
                                "NO." + seq + "；异常退出！异常退出！异常退出！状态->" + state + "；字节：[1]="
                                + stateBytes[0] + ",[2]=" + stateBytes[1] + ",[3]="
                                + stateBytes[2] + ",[4]=" + stateBytes[3]);
                            throw new StateException("打印机在进行Control Sync时，状态异常(非联机和纸将用尽)！");
                        }                       
                        // The backoff grows by 500 ms per consecutive error. With Sleep 100 and
                        // maxErrCount 3 it waits 600 ms and then 1100 ms, and the third
                        // consecutive error throws.
                        Thread.Sleep(sleepTime + 500 * errCount);
                    }
                    else
                    {                        
                        LogSystem.threadToFile(Thread.CurrentThread.Name,
                            "NO." + seq + "；异常退出！异常退出！异常退出！状态->" + state + "；字节：[1]="
                            + stateBytes[0] + ",[2]=" + stateBytes[1] + ",[3]=" 
                            + stateBytes[2] + ",[4]=" + stateBytes[3]);
                        throw new StateException("打印机在进行Control Sync时，状态异常(非联机和纸将用尽)！");                        
                    }
                }
            }
            DateTime dt2 = DateTime.Now;
            LogSystem.threadToFile(Thread.CurrentThread.Name, "同步控制结束");
            // The ratio compares the real time, including backoff and polling cost, with
            // recLoopCount * sleepTime.
            double elapseTime = (dt2 - dt1).TotalMilliseconds;
            LogSystem.threadToFile(Thread.CurrentThread.Name,
                "实际暂停时间：" + elapseTime + "ms  理论暂停时间：" + recLoopCount * sleepTime
                +"ms   比例：" + elapseTime / (recLoopCount * sleepTime));
        }
        // 返回打印机错误原因
        public virtual String errState(byte[] states)
        {
            // 脱机
            if (states[0] == 0 && states[1] == 0 && states[2] == 0 && states[3] == 0)
                return "脱机";
            // 第二字节
            if ((states[1] & 8) == 8) // 手动走纸
                return "手动走纸";
            // Checks run in order and the first match wins, so a status that shows both manual
            // feed and an open cover reports "手动走纸".
            if ((states[1] & 4) == 4) // 上盖开启
                return "上盖开启";
            // Each mask test needs every bit of its mask set: 96 needs both of its bits, so one of
            // them alone does not give "缺纸".
            if ((states[3] & 96) == 96 || (states[1] & 32) == 32) // 缺纸
                return "缺纸";
            if ((states[3] & 12) == 12) // 纸将用尽
                return "纸将用尽";
            // 第一字节
            if ((states[0] & 4) == 0) // 有线箱开
                return "有线箱开";            
            // 第三字节
            if ((states[2] & 64) == 64) // 电压问题
                return "电压问题";
            if ((states[2] & 32) == 32)  // 不可恢复错误
                return "不可恢复错误";
            if ((states[2] & 8) == 8) // 切刀错误
                return "切刀错误";
            // {22, 18, 18, 18} clears every earlier test: 18 has none of the tested bits set, and
            // 22 has bit 4 set, so the status reaches this exact match. Any other pattern that
            // clears the earlier tests returns "其它".
            if (states[0] == 22 && states[1] == 18 && states[2] == 18 && states[3] == 18)
                return "联机";
            return "其它";
        }
        // 状态转为字符串
        public virtual String getPrtStateStr(byte[] states)
        {
            // Unlike errState, every bit is tested on its own and each match is appended under a
            // heading for its byte, so one status can list several conditions. Offline here comes
            // from bit 8 of the first byte alone.
            String rt = "";
            // 第一字节  
            rt += "第一字节：\r\n";
            if ((states[0] & 8) == 8) // 联机/脱机
                rt += "脱机\r\n";
            else
                rt += "联机\r\n";
            if ((states[0] & 4) == 4) // 两个线箱都关闭
                rt += "两个线箱都关闭\r\n";
            else
                rt += "有线箱打开\r\n";
            // 第二字节
            rt += "\r\n第二字节：\r\n";
            if ((states[1] & 64) == 64)
                rt += "有错误情况\r\n";
            if ((states[1] & 32) == 32)
                rt += "缺纸\r\n";
            else
                rt += "不缺纸\r\n";
            if ((states[1] & 8) == 8) // 手动走纸
                rt += "手动走纸\r\n";
            if ((states[1] & 4) == 4) // 上盖开启
                rt += "上盖开启\r\n";
            else
                rt += "上盖合上\r\n";
            // 第三字节
            rt += "\r\n第三字节：\r\n";
            if ((states[2] & 64) == 64) // 打印头温度或电压超出范围
                rt += "打印头温度或电压超出范围\r\n";
            else
                rt += "打印头温度和电压正常\r\n";
            if ((states[2] & 32) == 32) // 不可恢复的错误
                rt += "有不可恢复的错误\r\n";
            if ((states[2] & 8) == 8) // 切刀错误
                rt += "切刀错误\r\n";
            // 第四字节
            rt += "\r\n第四字节：\r\n";
            // Paper-out can appear under both the second and the fourth byte when both bytes
            // signal it.
            if ((states[3] & 96) == 96) // 缺纸
                rt += "缺纸\r\n";
            if ((states[3] & 12) == 12) // 纸将用尽
                rt += "纸将用尽\r\n";
            return rt;
        }
    }
}
