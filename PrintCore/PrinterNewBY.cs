/*
 * Turns the four status bytes a printer reports into status labels, and uses them to hold the
 * printing thread until a job has gone through. errState reduces the bytes to one label by a fixed
 * order of checks, getPrtStateStr reports every bit as text, and forPrintCheckStatus maps them to
 * a result code and may send clearing commands. printSync picks a wait strategy from SysEnviroment
 * flags. printSync1 polls getPrtStateBytes in two loops around a feed and cut. printSync2 feeds
 * and cuts first, then reads status through revFrmPrt against a deadline worked out from the line
 * count. Polled bytes are kept in the inherited stateBytes field, which the parameterless
 * isPrinting reads.
 */
using System;
using System.Collections;
using System.Threading;
using dbHelper;

namespace PrintCore
{
    /// <summary>
    /// 新北洋打印机-以太网
    /// </summary>
    public class PrinterNewBY : PrinterDefault
    {

        /// <summary>
        /// 唯一的构造函数
        /// </summary>
        /// <param name="connectType">连接类型</param>
        /// <param name="printerCMD">打印机命令集合</param>
        /// <param name="printerAttr">打印机属性集合</param>
        public PrinterNewBY(ConnectType connectType, Hashtable printerCMD, Hashtable printerAttr)
            : base(connectType, printerCMD, printerAttr)
        {

        }

        /// <summary>
        /// 转换检查打印机状态的字节为错误信息
        /// </summary>
        /// <param name="states">返回的4个字节状态码</param>
        /// <returns>错误信息</returns>
        public override string errState(byte[] states)
        {
            // All four bytes zero is treated as offline. The socket subclass's getPrtStateBytes
            // returns four zero bytes on any failure, so a failed status read ends up here. The
            // checks below run in order and the first match wins. For example, bytes 0x34,0,0x0C,0
            // give 上盖开启 rather than 缺纸, because bit 0x20 of byte 0 is tested before byte 2.
            if (states[0] == 0 && states[1] == 0 && states[2] == 0 && states[3] == 0)
            {
                return "脱机";
            }
            else if ((0x20 == (0x20 & states[0])))//上盖开启
            {

                return "上盖开启";
            }
            else if ((0x40 == (0x40 & states[3])))//禁止打印
            {

                return "禁止打印";
            }
            else if ((0x3 == (0x3 & states[2])))
            {//纸将用尽

                return "纸将用尽";
            }
            else if ((0xC == (0xC & states[2])))//缺纸
            {

                return "缺纸";
            }
            else if ((0x40 == (0x40 & states[0])))//手动走纸
            {

                return "手动走纸";
            }
            else if ((0x08 == (0x08 & states[1])))//切刀错误
            {

                return "切刀错误";
            }
            else if ((0x20 == (0x20 & states[2])))//打印未完成
            {

                return "打印未完成";
            }
            else if ((0x10 != (0x10 & states[0])))//状态异常
            {

                return "状态异常";
            }
            else if ((states[0] == 0x14 && states[1] == 0 && states[2] == 0 && states[3] == 0x0F)
                || (0x40 == (0x40 & states[2]) || 0x20 == (0x20 & states[3])))//正在打印中、正在切纸
            {

                return "联机";
            }
            // This is the fallback when bit 0x10 is set but nothing else matches; for example
            // 0x10,0,0,0 gives 其它. PrinterVirtual.printable does not accept this label, so
            // printSync1 treats it as an error state.
            return "其它";
        }

        /// <summary>
        /// 获取状态信息文本
        /// </summary>
        /// <param name="states">状态码，4个字节</param>
        /// <returns>状态码信息文本</returns>
        public override string getPrtStateStr(byte[] states)
        {
            // Unlike errState, each bit is tested on its own here, so several conditions can
            // appear in one report, grouped under a heading for each byte. The array must hold at
            // least four bytes.
            string txt = "";

            txt += "第一字节：\r\n";

            if ((0x40 == (0x40 & states[0])))//手动走纸
            {
                txt += "手动走纸\r\n";
            }

            if ((0x20 == (0x20 & states[0])))//上盖开启
            {
                txt += "上盖开启\r\n";
            }
            else
            {
                txt += "上盖合上\r\n";
            }

            // In this report, bit 0x08 of byte 0 alone decides offline versus online. That is
            // independent of the all-zero and bit 0x10 tests errState uses.
            if ((0x08 == (0x08 & states[0])))//脱机
            {
                txt += "脱机\r\n";
            }
            else
            {
                txt += "联机\r\n";
            }

            if ((0x04 == (0x04 & states[0])))//线箱接线口3脚为高电平
            {
                txt += "线箱接线口3脚为高电平\r\n";
            }
            else
            {
                txt += "线箱接线口3脚为低电平\r\n";
            }

            // Byte 2 lines are printed only for bits that are set, so a byte 2 of zero produces
            // just the heading.
            txt += "\r\n第二字节：\r\n";

            if ((0x40 == (0x40 & states[1])))//可自动恢复错误
            {
                txt += "有可自动恢复错误\r\n";
            }

            if ((0x20 == (0x20 & states[1])))//可恢复错误
            {
                txt += "有可恢复错误\r\n";
            }

            if ((0x08 == (0x08 & states[1])))//切刀错误
            {
                txt += "有切刀错误\r\n";
            }

            if ((0x01 == (0x01 & states[1])))//找不到黑标错误
            {
                txt += "未找到黑标错误\r\n";
            }

            // Byte 3 carries the printing bit (0x40), the unfinished bit (0x20) and the two-bit
            // paper masks 0xC and 0x3.
            txt += "\r\n第三字节：\r\n";
            if ((0x40 == (0x40 & states[2])))//正在打印
            {
                txt += "正在打印状态\r\n";
            }
            else
            {
                txt += "未打印状态\r\n";
            }

            if ((0x20 == (0x20 & states[2])))//打印未完成
            {
                txt += "未正常打印完成\r\n";
            }
            else
            {
                txt += "正常打印完成\r\n";
            }
            if ((0xC == (0xC & states[2])))//打印机处于缺纸错误状态
            {
                txt += "缺纸\r\n";
            }
            if ((0x3 == (0x3 & states[2])))//纸将尽
            {
                txt += "纸将尽\r\n";
            }
            // Byte 4 reports whether printing is blocked after an error (0x40) and whether
            // clearing that block has completed (0x20).
            txt += "\r\n第四字节：\r\n";
            if ((0x40 == (0x40 & states[3])))
            {
                txt += "出错后禁止打印\r\n";
            }
            else
            {
                txt += "可以打印\r\n";
            }
            if ((0x20 == (0x20 & states[3])))//清除禁止打印位完成
            {
                txt += "清除禁止打印位完成\r\n";
            }
            else
            {
                txt += "正常状态\r\n";
            }
            return txt;
        }

        /// <summary>
        /// 等待打印机打印同步并进行控制
        /// </summary>
        /// <param name="printerVir">虚拟打印机对象</param>
        /// <param name="isEnterSyncCtl">是否执行了Control Sync</param>
        /// <param name="lines">已发送打印机打印的字符行数</param>
        public override void printSync(PrinterVirtual printerVir, ref bool isEnterSyncCtl, int lines)
        {
            // This class replaces the wait only when strict control is on; otherwise the base
            // class's printSync runs unchanged.
            if (SysEnviroment.isStrictControl)
            {
                // With isUseASB, printSync2 returns a code that is turned into an exception here.
                // printSync1 throws its own StateException instead.
                if (SysEnviroment.isUseASB)
                {
                    long stt = DateTime.Now.Ticks;

                    int syncResult = printSync2(printerVir, ref isEnterSyncCtl, lines);
                    // -1 is a timeout, -2 is blocked or unfinished printing, and -3 is an abnormal
                    // status. Each sets labelState before throwing. For -1 and -3 the label
                    // contains 重启, so PrinterVirtual.isNeedRestart then returns true; for -2 it
                    // does not.
                    switch (syncResult)
                    {
                        case -1:
                            printerVir.labelState = "重启打印机";
                            throw new Exception("超时错误!!!!!!!");
                        case -2:
                            printerVir.labelState = "打印未完成";
                            throw new Exception("打印未完成!!!!!!");
                        case -3:
                            printerVir.labelState = "重启打印机";
                            throw new Exception("状态异常!!!!!");
                        default:
                            break;
                    }

                    // The elapsed time logged is measured from stt and covers the whole printSync2
                    // run, including the feed and cut.
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "Control Sync结束");
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "暂停" + Common.getRunTime(stt, false, false, false, true));
                }
                else
                {
                    printSync1(printerVir, ref isEnterSyncCtl, lines);
                }
            }
            else
            {
                base.printSync(printerVir, ref isEnterSyncCtl, lines);
            }

        }

        /// <summary>
        /// Polls in two phases. Phase 1 waits until isPrinting sees bit 0x40 of byte 2 set. A feed
        /// and cut are then sent, and phase 2 waits until that bit clears. Every failure is thrown
        /// as StateException.
        /// </summary>
        private void printSync1(PrinterVirtual printerVir, ref bool isEnterSyncCtl, int lines)
        {
            LogSystem.threadToFile(Thread.CurrentThread.Name, "Control Sync开始...");

            long stt = DateTime.Now.Ticks;
            // The flag is set before any polling, so the caller sees that sync was entered even if
            // an exception follows.
            isEnterSyncCtl = true;

            // currentOrder and nextOrder form a Fibonacci pair that thins out the log. Tracing
            // from 0,1: poll 1 equals 0+1, so it is logged and the pair becomes 1,1. Then 2 gives
            // 1,2, then 3 gives 2,3, then 5, 8, 13 and so on. Only those poll numbers are logged.
            int currentOrder = 0;
            int nextOrder = 1;
            int orderCount = 1;
            int continueErrTimes = 0;

            string state;
            // Both values come from printerAttr. A missing key makes ToString throw on null, and a
            // non-numeric value makes int.Parse throw.
            int sleepMS = int.Parse(printerAttr["Sleep"].ToString());
            int maxLoopTimes = int.Parse(printerAttr["MaxLoopTimes"].ToString());

            LogSystem.threadToFile(Thread.CurrentThread.Name, "最大循环次数：" + maxLoopTimes + "；打印行数：" + lines + "；每次sleep：" + sleepMS + "ms");

            #region 循环1
            while (true)
            {
                stateBytes = getPrtStateBytes();
                state = errState(stateBytes);

                #region 打状态日志
                if (orderCount == (currentOrder + nextOrder))
                {
                    currentOrder = nextOrder;
                    nextOrder = orderCount;

                    LogSystem.threadToFile(Thread.CurrentThread.Name, "[1]NO." + orderCount + "；状态->" + state + "；字节：[1]=" + stateBytes[0] + ",[2]=" + stateBytes[1]
                        + ",[3]=" + stateBytes[2] + ",[4]=" + stateBytes[3]);
                }
                #endregion

                #region 扎死1：如果次数够了就退出
                // orderCount grows only on polls that are printable but not yet printing. Error
                // polls do not count toward maxLoopTimes; they are limited by maxErrCount instead.
                if (orderCount >= maxLoopTimes)
                {
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "[1]NO." + orderCount + "；打印机遇到致命错误，请重启打印机！状态->" + state + "；字节：[1]=" + stateBytes[0] + ",[2]=" + stateBytes[1]
                        + ",[3]=" + stateBytes[2] + ",[4]=" + stateBytes[3]);

                    printerVir.labelState = "请重启打印机";
                    throw new StateException("打印机遇到致命错误，请重启打印机！");
                }
                #endregion

                #region 判断状态
                // printable accepts only labels containing 联机 or 纸将用尽. An offline label ends the
                // wait at once, while other non-printable labels are retried with back-off.
                if (!printerVir.printable(state))
                {
                    if ("脱机" != state)
                    {
                        continueErrTimes++;
                        if (continueErrTimes >= SysEnviroment.maxErrCount)
                        {
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "连续" + continueErrTimes + "次出现状态异常");
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "[1]NO." + orderCount + "；异常退出！异常退出！异常退出！状态->" + state + "；字节：[1]=" + stateBytes[0] + ",[2]=" + stateBytes[1]
                        + ",[3]=" + stateBytes[2] + ",[4]=" + stateBytes[3]);
                            throw new StateException("打印机在进行Control Sync时，状态异常(非联机和纸将用尽)！");
                        }
                        else
                        {
                            // The back-off grows by 500 ms for each consecutive error. For
                            // example, with Sleep = 200 the third consecutive error sleeps 200 +
                            // 1500 = 1700 ms.
                            Thread.Sleep(sleepMS + (500 * continueErrTimes));
                        }
                    }
                    else
                    {
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "[1]NO." + orderCount + "；异常退出！异常退出！异常退出！状态->" + state + "；字节：[1]=" + stateBytes[0] + ",[2]=" + stateBytes[1]
                        + ",[3]=" + stateBytes[2] + ",[4]=" + stateBytes[3]);
                        throw new StateException("打印机在进行Control Sync时，状态异常(非联机和纸将用尽)！");
                    }
                }
                else if (isPrinting(stateBytes))
                {
                    // Phase 1 ends as soon as the printer reports the printing bit, which means
                    // the job has started.
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "[1]NO." + orderCount + "；正常退出！状态->" + state + "；字节：[1]=" + stateBytes[0] + ",[2]=" + stateBytes[1]
                    + ",[3]=" + stateBytes[2] + ",[4]=" + stateBytes[3]);

                    break;
                }
                else
                {
                    // This is a normal idle poll. Clearing continueErrTimes makes maxErrCount
                    // limit consecutive errors only, not the total.
                    Thread.Sleep(sleepMS);
                    orderCount++;
                    continueErrTimes = 0;//连续错误次数清零
                }
                #endregion
            }
            #endregion

            LogSystem.threadToFile(Thread.CurrentThread.Name, "-------循环1正常退出，等待打印结束-------");

            // The feed and cut are sent between the phases, once printing has been seen to start.
            rollingPaper();
            cutPaper();

            // The counters are reset so that phase 2 gets its own maxLoopTimes budget and its own
            // log schedule.
            currentOrder = 0;
            nextOrder = 1;
            orderCount = 1;
            continueErrTimes = 0;

            #region 循环2
            while (true)
            {
                stateBytes = getPrtStateBytes();
                state = errState(stateBytes);
                #region 打状态日志
                if (orderCount == (currentOrder + nextOrder))
                {
                    currentOrder = nextOrder;
                    nextOrder = orderCount;

                    LogSystem.threadToFile(Thread.CurrentThread.Name, "[2]NO." + orderCount + "；状态->" + state + "；字节：[1]=" + stateBytes[0] + ",[2]=" + stateBytes[1]
                        + ",[3]=" + stateBytes[2] + ",[4]=" + stateBytes[3]);
                }
                #endregion
                #region 扎死1：如果次数够了就退出
                if (orderCount >= maxLoopTimes)
                {
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "[2]NO." + orderCount + "；打印机遇到致命错误，请重启打印机！状态->" + state + "；字节：[1]=" + stateBytes[0] + ",[2]=" + stateBytes[1]
                        + ",[3]=" + stateBytes[2] + ",[4]=" + stateBytes[3]);

                    printerVir.labelState = "请重启打印机";
                    throw new StateException("打印机遇到致命错误，请重启打印机！");
                }
                #endregion
                #region 判断状态
                if (!printerVir.printable(state))
                {
                    if ("脱机" != state)
                    {
                        continueErrTimes++;
                        if (continueErrTimes >= SysEnviroment.maxErrCount)
                        {
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "连续" + continueErrTimes + "次出现状态异常");
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "[2]NO." + orderCount + "；异常退出！异常退出！异常退出！状态->" + state + "；字节：[1]=" + stateBytes[0] + ",[2]=" + stateBytes[1]
                        + ",[3]=" + stateBytes[2] + ",[4]=" + stateBytes[3]);
                            throw new StateException("打印机在进行Control Sync时，状态异常(非联机和纸将用尽)！");
                        }
                        else
                        {
                            Thread.Sleep(sleepMS + (500 * continueErrTimes));
                        }
                    }
                    else
                    {
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "[2]NO." + orderCount + "；异常退出！异常退出！异常退出！状态->" + state + "；字节：[1]=" + stateBytes[0] + ",[2]=" + stateBytes[1]
                        + ",[3]=" + stateBytes[2] + ",[4]=" + stateBytes[3]);
                        throw new StateException("打印机在进行Control Sync时，状态异常(非联机和纸将用尽)！");
                    }
                }
                else if (isPrinting(stateBytes))
                {
                    //不退出
                    Thread.Sleep(sleepMS);
                    // The printer is still printing; these polls count toward maxLoopTimes, so a
                    // job that never finishes ends in the fatal-error exception.
                    orderCount++;
                    continueErrTimes = 0;//连续错误次数清零
                }
                else
                {
                    // Phase 2 ends normally when the status is printable and the printing bit has
                    // cleared.
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "[2]NO." + orderCount + "；正常退出！状态->" + state + "；字节：[1]=" + stateBytes[0] + ",[2]=" + stateBytes[1]
                    + ",[3]=" + stateBytes[2] + ",[4]=" + stateBytes[3]);
                    break;
                }

                #endregion
            }

            #endregion
            LogSystem.threadToFile(Thread.CurrentThread.Name, "Control Sync结束");
            LogSystem.threadToFile(Thread.CurrentThread.Name, "暂停" + Common.getRunTime(stt, false, false, false, true));
        }

        /// <summary>
        /// Returns 0 when the cut finishes, -1 on timeout, -2 when printing is blocked or
        /// unfinished, and -3 on an abnormal status. Within each timing window, polling has no
        /// sleep.
        /// </summary>
        private int printSync2(PrinterVirtual printerVir, ref bool isEnterSyncCtl, int lines)
        {
            LogSystem.threadToFile(Thread.CurrentThread.Name, "Control Sync开始...");
            isEnterSyncCtl = true;

            // The feed and cut are sent before any status is read, and the loops below then watch
            // the cut through to its end.
            rollingPaper();
            cutPaper();

            double speed = double.Parse(printerAttr["PrintSpeed"].ToString());//速度count/s
            // The timeout is 5 s plus 1 s plus the expected print time. For example, lines = 100
            // and PrintSpeed = 20 give 5000 + (1 + 5) * 1000 = 11000 ms. Because speed is a
            // double, lines / speed is not integer division.
            int timeout = 5000 + (int)((1.0 + lines / speed) * 1000);//超时毫秒数
            
            int orderCount = 0;
            int cutOrderCount = 0;

            byte[] nowStatus = new byte[4] { 0x00, 0x00, 0x00, 0x00 };
            int received;
            int IsPrinting;
            int IsCutting;
            int Fixure;
            bool PrinterAbnormal;
            int Forbidden;

            DateTime now = DateTime.Now;
            DateTime deadline = now.AddMilliseconds(timeout);
            LogSystem.threadToFile(Thread.CurrentThread.Name, "超时时间：" + timeout);

            while (now < deadline)
            {
                orderCount++;
                
                // The buffer is zeroed before each read so that a short or empty read cannot leave
                // bytes from the previous poll.
                nowStatus[0] = nowStatus[1] =nowStatus[2]= nowStatus[3] = 0x00;
                received = revFrmPrt(nowStatus);
                // This refreshes the shared stateBytes field, which here only feeds the [1test]
                // log line; the decisions below use nowStatus.
                stateBytes = getPrtStateBytes();
                string state = errState(nowStatus);

                LogSystem.threadToFile(Thread.CurrentThread.Name, "[1]NO." + orderCount + "；状态->" + state + "；字节：[1]=" + nowStatus[0] + ",[2]=" + nowStatus[1]
                    + ",[3]=" + nowStatus[2] + ",[4]=" + nowStatus[3]);

                LogSystem.threadToFile(Thread.CurrentThread.Name, "[1test]NO." + orderCount + "；状态->" + state + "；字节：[1]=" + stateBytes[0] + ",[2]=" + stateBytes[1]
                    + ",[3]=" + stateBytes[2] + ",[4]=" + stateBytes[3]);

                // When no status bytes arrive, the loop polls again at once until the deadline
                // passes.
                if (received <= 0)
                {//说明没有取到状态
                    now = DateTime.Now;
                    continue;
                }

                // In this method, byte 2 bit 0x40 means cutting, byte 2 bit 0x20 means printing
                // unfinished, byte 0 bit 0x10 must be set, and byte 3 bit 0x40 means printing is
                // blocked.
                IsCutting = nowStatus[2] & 0x40;
                PrinterAbnormal = (nowStatus[0] == 0 && nowStatus[1] == 0 && nowStatus[2] == 0 && nowStatus[3] == 0);
                Fixure = nowStatus[0] & 0x10;
                Forbidden = nowStatus[3] & 0x40;
                IsPrinting = nowStatus[2] & 0x20;

                // All-zero bytes or a clear 0x10 bit in byte 0 are treated as an unknown state,
                // and the method gives up with -3.
                if (PrinterAbnormal || Fixure == 0)//未知状态
                {
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "[1]NO." + orderCount + "；PrinterAbnormal=" + PrinterAbnormal + ";Fixure=" + Fixure);
                    return -3;
                }

                if (Forbidden == 0x40)
                {
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "[1]NO." + orderCount + "；禁止打印！");
                    return -2;
                }

                if (IsPrinting == 0x20)
                {
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "[1]NO." + orderCount + "；打印未完成！");
                    return -2;
                }

                // Once the cutting bit is seen, a new window of the same timeout length starts.
                // The inner loop waits for that bit to clear, which it takes as the end of the
                // job.
                if (IsCutting == 0x40)//确定可以进入cut状态开始打印
                {
                    DateTime justNow = DateTime.Now;
                    DateTime overTime = justNow.AddMilliseconds(timeout);
                    while (justNow < overTime)
                    {
                        cutOrderCount++;

                        nowStatus[0] = nowStatus[1] = nowStatus[2] = nowStatus[3] = 0x00;
                        received = revFrmPrt(nowStatus);
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "[2]NO." + cutOrderCount + "；状态->" + state + "；字节：[1]=" + nowStatus[0] + ",[2]=" + nowStatus[1]
                            + ",[3]=" + nowStatus[2] + ",[4]=" + nowStatus[3]);

                        if (received <= 0)
                        {//说明没有取到状态
                            justNow = DateTime.Now;
                            continue;
                        }

                        // The same bit tests are repeated on every inner poll. The blocked check
                        // comes before the cutting check, so a blocked printer stops the wait even
                        // while it is cutting.
                        IsCutting = nowStatus[2] & 0x40;                        
                        PrinterAbnormal = (nowStatus[0] == 0 && nowStatus[1] == 0 && nowStatus[2] == 0 && nowStatus[3] == 0);
                        Fixure = nowStatus[0] & 0x10;
                        Forbidden = nowStatus[3] & 0x40;
                        IsPrinting = nowStatus[2] & 0x20;                        

                        if (PrinterAbnormal || Fixure==0)//未知状态
                        {
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "[2]NO." + cutOrderCount + "；PrinterAbnormal=" + PrinterAbnormal + ";Fixure=" + Fixure);
                            return -3;
                        }

                        if (Forbidden== 0x40)
                        {
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "[2]NO." + cutOrderCount + "；禁止打印！");
                            return -2;
                        }

                        // While the cutting bit stays set, the loop keeps polling without any
                        // other test.
                        if (IsCutting == 0x40)
                        {
                            justNow = DateTime.Now;
                            continue;
                        }

                        if (IsPrinting == 0x20)
                        {
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "[2]NO." + cutOrderCount + "；打印未完成！");
                            return -2;
                        }
                        // The cutting bit has cleared and the unfinished bit is not set, so the
                        // job is taken as complete.
                        if (IsCutting == 0)//已经结束打印，开始退纸
                        {
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "[2]NO." + cutOrderCount + "；正常打印结束！*************************");
                            return 0;
                        }
                    }

                    // The inner loop can end only when its own window runs out. The outer loop is
                    // then not resumed, and the method returns a timeout.
                    if (justNow >= overTime)
                    {
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "[2]NO." + cutOrderCount + "；超时错误！");
                        return -1;
                    }
                }

                // When no cutting bit has been seen yet, the outer loop continues until its
                // deadline.
                now = DateTime.Now;
            }
            // The outer loop exits only when the deadline passes, so this path reports a timeout
            // and also sets labelState here.
            if (now >= deadline)
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, "[1]NO." + orderCount + "；超时错误！");
                printerVir.labelState = "请重启打印机";
                return -1;
            }
            else
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, "[1]NO." + cutOrderCount + "；正常打印结束！*************************");
                return 0;
            }                      
        }

        /// <summary>
        /// 检测是否正在打印
        /// </summary>
        /// <returns>==true用于直接通过RawPrinterHelper向打印机发送命令时检测是否正在打印</returns>
        public bool isPrinting()
        {
            // Reads the stateBytes field left by the most recent getPrtStateBytes call; it tests
            // the same bit that printSync1 waits on.
            if (0x40 == (0x40 & stateBytes[2]))
                return true;

            return false;
        }

        /// <summary>
        /// 检测是否正在打印
        /// </summary>
        /// <param name="s">被测试的器件状态信息</param>
        /// <returns>==true用于直接通过RawPrinterHelper向打印机发送命令时检测是否正在打印</returns>
        public bool isPrinting(byte[] s)
        {
            // The array needs at least three bytes; only bit 0x40 of index 2 is examined.
            if (0x40 == (0x40 & s[2]))
                return true;

            return false;
        }

        /// <summary>
        /// 控制打印机发送状态值(对于纸到了)
        /// </summary>
        /// <param name="pchBuffer">输出型，为打印机发送状态的4个字节器件信息</param>
        /// <param name="state">输出型，为对应的文本信息</param>
        /// <returns>-1表示重启
        /// 0表示联机
        /// -2，-3 其他</returns>
        public int forPrintCheckStatus(byte[] pchBuffer, out string state)
        {
            // Copies one status read into pchBuffer, which must hold four bytes, and maps it to 0
            // (online), -1 (restart), -2 (transient, sometimes after a command is sent) or -3
            // (needs the operator). state receives the matching label.
            int cutting, coverOpen, noPaper, paperNearEnd, resumableError, over, IsPrinting, cutPaperError, fonError, offLine, expander, forbidden, forbiddenCleared;
            bool nullCode, printAbnormal;

            try
            {
                // Only an exception from getPrtStateBytes gives -1 here. The socket subclass
                // catches its own failures and returns four zero bytes, which leads to 正在连接 and -2
                // through nullCode instead.
                byte[] states = getPrtStateBytes();
                pchBuffer[0] = states[0];
                pchBuffer[1] = states[1];
                pchBuffer[2] = states[2];
                pchBuffer[3] = states[3];
            }
            catch
            {
                state = "请重启打印机";
                return -1;
            }

            noPaper = pchBuffer[2] & 0xC;
            paperNearEnd = pchBuffer[2] & 0x3;

            coverOpen = pchBuffer[0] & 0x20;
            resumableError = pchBuffer[2] & 0x40;
            over = pchBuffer[1] & 0x20;
            cutPaperError = pchBuffer[1] & 0x40;
            fonError = pchBuffer[0] & 0x40;
            expander = pchBuffer[1] & 0x8;
            nullCode = (pchBuffer[0] == 0x0 && pchBuffer[1] == 0x0 && pchBuffer[2] == 0x0 && pchBuffer[3] == 0x0);
            offLine = pchBuffer[0] & 0x10;
            IsPrinting = pchBuffer[2] & 0x10;
            forbidden = pchBuffer[3] & 0x40;
            forbiddenCleared = pchBuffer[3] & 0x20;
            printAbnormal = (pchBuffer[0] == 0x14 && pchBuffer[1] == 0x0 && pchBuffer[2] == 0x0 && pchBuffer[3] == 0x0F);
            //正在打印中：14 00 00 0f
            //联机：14 00 00 0f
            cutting = pchBuffer[2] & 0x20;
           
            // The checks run in order and the first match decides. Cover, paper and manual feed
            // come first and return -3; states that clear by themselves or can be cleared by a
            // command return -2.
            if (coverOpen == 0x20)
            {
                state = "上盖开启";
                return -3;
            } 
            else if (noPaper == 0xC)
            {
                state = "缺纸";
                return -3;
            }
            else if (paperNearEnd == 0x3)
            {
                state = "纸将用尽";
                return -3;
            }
            else if (fonError == 0x40)
            {
                state = "手动走纸";
                return -3;
            }
            else if (nullCode || offLine == 0x0)
            {
                // All-zero bytes, or bit 0x10 of byte 0 clear, are reported as still connecting,
                // not as an error.
                state = "正在连接";
                return -2;
            }
            else if (expander == 0x8)
            {
                // Bit 0x08 of byte 1 is the only condition that asks for a restart once a status
                // read has succeeded.
                state = "请重启打印机";
                return -1;
            }
            else if (cutPaperError == 0x40)
            {
                state = "可恢复错误";
                return -2;
            }
            else if (forbidden == 0x40)
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, "执行解除禁止打印命令");
                // The ClearFobdnFlag command from printerCMD is sent, but the result is still -2,
                // so the caller has to check again to see the block lifted.
                prtSendCMD(printerCMD["ClearFobdnFlag"].ToString());
                LogSystem.threadToFile(Thread.CurrentThread.Name, "解除禁止打印命令执行成功！");

                state = "禁止打印";
                return -2;
            }
            else if (resumableError == 0x40)//正在切纸
            {
                // Bit 0x40 of byte 2 triggers the CutPaper command; the label reports the printer
                // as printing.
                prtSendCMD(printerCMD["CutPaper"].ToString());

                state = "正在打印状态";
                return -2;
            }
            else if (forbiddenCleared == 0x20)//清除禁止打印位完成
            {
                // When the clear has completed (byte 3 bit 0x20), ClearErrFlag1 is sent and the
                // caller is told to check again.
                prtSendCMD(printerCMD["ClearErrFlag1"].ToString());

                state = "清除标志";
                return -2;
            }
            else if (cutting == 0x20)//打印未完成
            {
                // Bit 0x20 of byte 2 triggers ClearErrFlag2, a status reset, and returns -2.
                prtSendCMD(printerCMD["ClearErrFlag2"].ToString());

                state = "状态复位";
                return -2;
            }
            else if (printAbnormal)
            {
                // The 0x14,0,0,0x0F pattern gives the same result as the fallback below; the
                // comments above note it occurs both while printing and while online.
                state = "联机";
                return 0;
            }

            // Any status not caught above counts as online.
            state = "联机";
            return 0;//联机
        }

    }
}
