/*
 * Runs the print cycle for one virtual printer and, when one is configured, fails over to a
 * backup. Each pass of print() checks that this virtual printer is first in the shared physical
 * printer's virList. It then takes that printer's autoResetEvent and runs StepOneCheckState,
 * StepTwoCheckStates, StepThreeCheckDataBase and StepFourPrint in order, stopping at the first
 * step that returns "GOTOSLEEP". StepThreeCheckDataBase fills arrayList with PrinterList objects
 * built from database rows, and StepFourPrint drains it front-first, reporting each dish's outcome
 * to the server with a JSON POST. DestroyPrinter disconnects, releases the event and rotates
 * virList, which gives the next virtual printer on the same device its turn. _errorPrintList
 * carries lists whose post-print update failed from one cycle to later ones, until ClearErrorList
 * empties it near midnight.
 */
using DataEng;
using dbHelper;
using Newtonsoft.Json;
using PrintCore;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Threading;


namespace APP31
{

    /// <summary>
    /// Works for the virtual printer at pvs[index] and the backup chosen in the constructor.
    /// print() loops forever, so the caller must give it a thread of its own; every log line is
    /// written under Thread.CurrentThread.Name, so that name decides which log the entries go to.
    /// </summary>
    public class Work
    {
        /// <summary>
        /// Position of the main virtual printer in the array passed to the constructor; the
        /// constructor uses it to pick printerVir.
        /// </summary>
        private int index;
        /// <summary>
        /// Main virtual printer. Its code selects the print jobs from the database and the receipt
        /// ids, and its place in realPrinter.virList decides when this worker may run a cycle.
        /// </summary>
        private PrinterVirtual printerVir;
        /// <summary>
        /// Backup virtual printer, or null when backupCode is empty or no other entry matches it.
        /// StepTwoCheckStates and print() both treat null as "no failover".
        /// </summary>
        private PrinterVirtual printerVirBp;
        /// <summary>
        /// Print lists queued for the current cycle. StepThreeCheckDataBase appends to it and
        /// StepFourPrint reads index 0 and removes entries only after a success or a reported
        /// failure. print() clears it at the start of each cycle, so lists left over after a failed
        /// failover are dropped.
        /// </summary>
        private List<PrinterList> arrayList;
        /// <summary>
        /// Physical printer behind printerVir. Its virList and autoResetEvent are shared by every
        /// virtual printer mapped to the same device, which is how concurrent workers take turns.
        /// </summary>
        private PrinterDefault realPrinter;
        /// <summary>
        /// Physical printer behind the backup; stays null together with printerVirBp.
        /// </summary>
        private PrinterDefault realPrinterBp;

        /// <summary>
        /// Time of the last DisplayPrinterInfo call. print() compares it with the current time to
        /// repeat the printer details in the log about once an hour.
        /// </summary>
        private DateTime dtLogManage = DateTime.Now;
        /// <summary>
        /// Lists that printed but whose follow-up server update failed. Only FDish and CMsg lists
        /// are kept, each at most once per accnt and first-dish printid. StepThreeCheckDataBase
        /// marks any new list that matches one of them as a strong order.
        /// </summary>
        private List<PrinterList> _errorPrintList = new List<PrinterList>();

        /// <summary>
        /// The precondition is that index is a valid position in pvs. The backup search takes the
        /// first entry whose code equals backupCode and whose IP differs from the main printer's
        /// IP, so a match on the same address is skipped. Example: main at IP A with backupCode K2,
        /// and pvs holding K2@A then K2@B; K2@A is skipped and K2@B becomes the backup.
        /// </summary>
        public Work(PrinterVirtual[] pvs, int index)
        {
            this.index = index;
            arrayList = new List<PrinterList>();
            this.printerVir = pvs[index];
            // An empty backupCode skips the search entirely, leaving printerVirBp and
            // realPrinterBp null.
            if("".Equals(printerVir.backupCode)==false)
            {
                for(int i=0; i<pvs.Length;i++)
                {
                    // Both conditions must hold; a code match on the main printer's own IP does
                    // not count as a backup.
                    if(pvs[i].code.Equals(printerVir.backupCode) 
                        && pvs[i].IP.Equals(printerVir.IP) == false)
                    {
                        this.printerVirBp = pvs[i];
                        this.realPrinterBp = printerVirBp.printer;
                        // Stops at the first match, so later entries with the same code are
                        // ignored.
                        break;
                    }
                }
            }
            // Set last, but it does not depend on the backup search.
            this.realPrinter = printerVir.printer;
        }

        #region 状态监测
        /// <summary>
        /// 检查打印机状态 
        /// </summary>
        private string StepOneCheckState(PrinterVirtual printerVir1)
        {          
            // Connects to the physical printer, reads its status into printerState and labelState,
            // and returns "GOTOSLEEP" only when isNeedRestart() is true. Every other outcome,
            // including an exception, returns "", and the caller judges the result through
            // printable(). The finally block copies the resulting printerState to every other
            // virtual printer on the same device, so those do not need a check of their own this
            // cycle.
            PrinterDefault printer = printerVir1.printer;
            try
            {
                // AllCycle counts every check attempt, including those that end in the catch
                // block.
                printerVir1.collection.AllCycle++;
                LogSystem.threadToFile(Thread.CurrentThread.Name, "连接打印机：Code=" + printerVir1.code + "；IP=" + printerVir1.IP + "；Name=" + printerVir1.nameCN);
                // If the connection fails, the exception skips all status reading and the catch
                // below sets both state labels to the offline text and counts an OffLine.
                printer.connectToPrinter();
                LogSystem.threadToFile(Thread.CurrentThread.Name, "连接成功！连接成功！连接成功！");
                // When a restart is needed, the status bytes are not read. The Alarm command is
                // sent, the attempt counts as OffLine, and DestroyPrinter disconnects and releases
                // the lock before returning. Callers must therefore not release this printer again
                // on this path.
                if (printerVir1.isNeedRestart())//如果打印机状态需要重启的话 则不必要检测打印机状态
                {
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "打印机需要重启后才能打印！");
                    // Sends the Alarm command five times in a row, with no delay between sends.
                    for (int i = 0; i < 5; i++)
                    {
                        printer.prtSendCMD(printer.printerCMD["Alarm"].ToString());
                    }
                    printerVir1.collection.OffLine++;
                    // Releases the device lock taken in print(); "GOTOSLEEP" then ends the cycle
                    // without another release.
                    DestroyPrinter(printerVir1);
                    return "GOTOSLEEP";
                }
                // PrinterNewBY devices with isUseASB on are polled through forPrintCheckStatus,
                // which may need several tries. All other devices get a single getPrtStateBytes
                // read in the else branch.
                if (printer is PrinterNewBY && SysEnviroment.isUseASB)
                {
                    PrinterNewBY newby = (PrinterNewBY)printer;
                    byte[] stateByte = new byte[4];
                    string stateStr = "";
                    // isok starts at 99 so the loop body runs at least once when maxErrCount is
                    // positive. Because count++ is a post-increment, maxErrCount 3 allows at most
                    // three polls: the comparisons run 0<3, 1<3 and 2<3, then 3<3 stops. With
                    // maxErrCount 0 nothing is polled and the state fields keep their earlier
                    // values.
                    int isok = 99;
                    int count = 0;
                    while (isok != 0 && count++ < SysEnviroment.maxErrCount)
                    {
                        // forPrintCheckStatus fills stateByte and stateStr, and both state labels
                        // are overwritten after every poll, so the last poll wins.
                        isok = newby.forPrintCheckStatus(stateByte, out stateStr);
                        printer.stateBytes = stateByte;
                        printerVir1.printerState = printerVir1.labelState = stateStr;
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "状态位：[1]=" + stateByte[0] + "；[2]=" + stateByte[1] + "；[3]=" + stateByte[2] + "；[4]=" + stateByte[3]);

                        // Result -1 is logged as not recoverable and ends the polling immediately.
                        if (isok == -1)
                        {
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "状态->" + stateStr + "！ 不可自动恢复状态！");
                            break;
                        }
                        else if (isok == -2)
                        {
                            // Result -2 is the only code that repeats the poll, after a 500 ms
                            // pause. Three -2 results in a row therefore cost about 1.5 s.
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "状态->" + stateStr + "！ 正在自动恢复..." + count);
                            Thread.Sleep(500);
                        }
                        else if (isok == -3)
                        {
                            // Result -3 is logged with its state text and ends polling.
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "状态->" + stateStr);
                            break;
                        }
                        else
                        {
                            // Any other result, including 0, leaves the loop.
                            break;
                        }
                        // This check can only be reached on the -2 path, because every other
                        // branch breaks first. With maxErrCount 3 it fires when the third poll
                        // still returns -2. Unlike the else branch, this polling path does not
                        // change the OnLine or OffLine counters.
                        if (count >= SysEnviroment.maxErrCount && isok != 0)
                        {
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "状态->" + stateStr + "！ 自动恢复失败！！！需要重启打印机");
                        }
                    }
                }
                else
                {

                    // A single read; errState turns the four bytes into the state text. The log
                    // that follows indexes four bytes, so a shorter array throws into the catch
                    // and marks the printer offline.
                    byte[] stateBytes = printer.getPrtStateBytes();
                    printer.stateBytes = stateBytes;
                    printerVir1.printerState = printerVir1.labelState = printer.errState(stateBytes);
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "状态字节：[1]=" + stateBytes[0] + "；[2]=" + stateBytes[1] + "；[3]=" + stateBytes[2] + "；[4]=" + stateBytes[3]);
                    // printable() judges the state just stored, and the result is counted as
                    // OnLine or OffLine.
                    if (printerVir1.printable())
                    {
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "状态正常->" + printerVir1.printerState + "！能否打印->True");
                        printerVir1.collection.OnLine++;
                    }
                    else
                    {
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "状态异常！状态->" + printerVir1.printerState + "！" + printerVir1.printerState + "！" + printerVir1.printerState + "！能否打印->False");
                        printerVir1.collection.OffLine++;
                    }
                }

                    // startASB is tried for both status paths until it succeeds once. A negative
                    // result leaves isStartASB false, so the call is repeated on the next cycle.
                    // The flag lives on the physical printer, so one success covers every virtual
                    // printer sharing it.
                    if (printer.isStartASB == false)
                    {
                        int asb = printer.startASB();
                        if (asb < 0)
                        {
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "自动状态返回功能通讯错误！");
                        }
                        else
                        {
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "自动状态返回功能启动成功！");
                            printer.isStartASB = true;
                        }
                    }
                    // Extra handling for PrinterNewBY devices that are not using the
                    // forPrintCheckStatus polling: an optional activation check, then clearing of
                    // the error flags on every cycle.
                    if (printer is PrinterNewBY && SysEnviroment.isUseASB == false)
                    {
                        if (SysEnviroment.isStrictControl)
                        {
                            // isActivated is cached on the physical printer, so the activation
                            // check stops running once it has passed.
                            if (printer.isActivated == false)
                            {
                                try
                                {
                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "检测免丢单功能是否激活...");
                                    // Sends ClearFobdnFlag, waits a second, and rereads the
                                    // status. Whether bit 0x20 of the fourth byte is set decides
                                    // the outcome.
                                    printer.prtSendCMD(printer.printerCMD["ClearFobdnFlag"].ToString());
                                    Thread.Sleep(1000);
                                    byte[] sb = printer.getPrtStateBytes();
                                    if ((sb[3] & 0x20) != 0x20)
                                    {
                                        printer.isActivated = false;
                                        // Overwrites both state labels with the not-activated
                                        // text. The forbidden-printing check further down then
                                        // finds no marker in labelState for this cycle.
                                        printerVir1.printerState = printerVir1.labelState = "免丢单未激活";
                                        LogSystem.threadToFile(Thread.CurrentThread.Name, "免丢单功能未激活！！！状态字节：[1]=" + sb[0] + "；[2]=" + sb[1] + "；[3]=" + sb[2] + "；[4]=" + sb[3]);
                                    }
                                    else
                                    {
                                        printer.isActivated = true;
                                        LogSystem.threadToFile(Thread.CurrentThread.Name, "免丢单功能已经激活！免丢单功能已经激活！免丢单功能已经激活！");
                                    }
                                }
                                catch
                                {
                                    // Any failure during the check counts as not activated and is
                                    // swallowed, so the check runs again on the next cycle.
                                    printer.isActivated = false;
                                }
                            }
                        }

                        // Both error-clear commands are sent on every cycle for this device type,
                        // whatever the state read earlier.
                        printer.prtSendCMD(printer.printerCMD["ClearErrFlag1"].ToString());
                        printer.prtSendCMD(printer.printerCMD["ClearErrFlag2"].ToString());
                        // The unlock sequence runs only when labelState contains either of the two
                        // blocking markers. The three clear commands are sent, followed by a
                        // one-second pause, and the status is read again so the labels show the
                        // state after clearing.
                        if (printerVir1.labelState.IndexOf("禁止打印") > -1 || printerVir1.labelState.IndexOf("打印未完成") > -1)
                        {
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "(新北洋打印机)执行解除禁止打印命令");
                            printer.prtSendCMD(printer.printerCMD["ClearFobdnFlag"].ToString());
                            printer.prtSendCMD(printer.printerCMD["ClearErrFlag1"].ToString());
                            printer.prtSendCMD(printer.printerCMD["ClearErrFlag2"].ToString());
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "(新北洋打印机)解除禁止打印命令执行成功！");
                            Thread.Sleep(1000);

                            byte[] stateBytes = printer.getPrtStateBytes();
                            printer.stateBytes = stateBytes;
                            printerVir1.printerState = printerVir1.labelState = printer.errState(stateBytes);
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "状态字节：[1]=" + stateBytes[0] + "；[2]=" + stateBytes[1] + "；[3]=" + stateBytes[2] + "；[4]=" + stateBytes[3]);
                        }
                    }

                
            }
            catch (Exception e)
            {
                // Any exception in the check lands here. It counts an OffLine and forces both
                // labels to the offline text, which is also what the finally block spreads to the
                // sibling virtual printers.
                printerVir1.collection.OffLine++;
                printerVir1.labelState = printerVir1.printerState = "脱机";
                LogSystem.threadToFile(Thread.CurrentThread.Name, "有异常抛出！状态->脱机 能否打印->False\r\n" + e.ToString());
            }
            finally
            {
                // Runs on every exit, including the restart return. With a single virtual printer
                // on the device nothing is copied. With [A,B,C], checking A copies A's
                // printerState into both labels of B and C.
                if (printer.virList.Count > 1)
                {
                    String infoSync = "";
                    foreach (PrinterVirtual pv in printer.virList)
                    {
                        if (pv != printerVir1)
                        {
                            infoSync += pv.code + ",";
                            pv.printerState = pv.labelState = printerVir1.printerState;
                        }
                    }
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "修改虚拟打印机[" + infoSync + "]的状态为->" + printerVir1.printerState);
                }
            }
            // An empty string tells print() to go on to StepTwoCheckStates, even if the printer
            // turned out not printable.
            return "";
        }


        /// <summary>
        /// Decides whether the cycle can go on. The cycle stops only when the main printer is
        /// disconnected or not printable and there is either no backup or a backup that is not
        /// printable. The backup's printable() reflects whatever state was last stored on it,
        /// because this worker has not checked it in this cycle. When it returns "" with the main
        /// printer unusable, print() later sends the jobs to the backup.
        /// </summary>
        private String StepTwoCheckStates()
        {
            // The two checks are alternatives: a disconnected printer counts as unusable even if
            // its stored state says printable.
            if (realPrinter.isConnected() == false || printerVir.printable() == false)
            {
                if (printerVirBp == null)
                {
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "主打印机不正常且没有备用打印机！退出...");
                    // Releases the main printer lock and rotates virList before the cycle ends.
                    DestroyPrinter(printerVir);
                    return "GOTOSLEEP";
                }
                else if (printerVirBp.printable() == false)
                {
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "备用打印机也不正常！退出...");
                    // Only the main printer is released here; the backup's lock was never taken.
                    DestroyPrinter(printerVir);
                    return "GOTOSLEEP";
                }
            }
            return "";
        }



        /// <summary>
        /// Loads the pending jobs for printerVir.code, maps each job's changed code to a FormType,
        /// expands the job with getkitprnbill and appends PrinterList objects to arrayList. It
        /// returns "GOTOSLEEP", after releasing the main printer, when there are no job rows, when
        /// expansion produced nothing, when an expansion throws, or when any other exception
        /// occurs. Otherwise it returns "".
        /// </summary>
        private String StepThreeCheckDataBase()
        {

            try
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, "=========检查数据库里是否有打印任务=========");
                // Each row is a job identified by its accnt and changed columns; both are trimmed
                // before use.
                DataTable tableList = dbHelper.Default.getprintlist(printerVir.code); //查出打印机对应的打印任务
               
                if (tableList.Rows.Count > 0)
                {
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "=========检测到打印任务=========");
                    // Declared once for all jobs, but every path below sets it again before each
                    // PrinterList is built.
                    bool isStrongOrder = false;
                    for (int i = 0; i < tableList.Rows.Count; ++i)
                    {
                        String accnt = tableList.Rows[i]["accnt"].ToString().Trim();
                        String changed = tableList.Rows[i]["changed"].ToString().Trim();
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "打印任务" + (i + 1) + ":**Accnt=" + accnt + "**Code=" + printerVir.code + "**Changed=" + changed);
                        dbHelper.FormType ft;
                        // Codes that are not listed fall back to ListDish. A job with changed "7",
                        // for example, prints as ListDish and, not being F or C, goes through the
                        // single-list branch below.
                        switch (changed)
                        {
                            case "F": ft = FormType.FDish; break;
                            case "H": ft = FormType.HDishes; break;
                            case "C": ft = FormType.CMsg; break;
                            case "1": ft = FormType.LOutDish; break;
                            case "2": ft = FormType.ListDish; break;
                            case "3": ft = FormType.KDish; break;
                            case "4": ft = FormType.KfoDish; break;
                            case "5": ft = FormType.KfiDish; break;
                            case "9": ft = FormType.KhzDish; break;
                            default: ft = FormType.ListDish; break;
                        }
                        DataTable detailed = null;
                        //进入分解任务
                        try
                        {
                            // One expansion per job, keyed by accnt, printer code and changed.
                            detailed = dbHelper.Default.getkitprnbill(accnt, printerVir.code, changed);
                        }
                        catch (Exception ee)
                        {
                            // A single failing expansion abandons the whole cycle, including lists
                            // already built for earlier jobs; print() clears them at the start of
                            // the next cycle.
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "分解任务执行出错！" + ee.ToString());
                            printerVir.labelState = "分解过程错误";
                            DestroyPrinter(printerVir);
                            return "GOTOSLEEP";
                        }
                        // An empty expansion skips only this job; the loop goes on with the next
                        // one.
                        if (detailed == null || detailed.Rows.Count == 0) //分解出的菜单没数据 进入下一个任务
                        {
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "分解任务未取回数据！accnt=" + accnt + "；changed=" + changed);
                        }
                        else
                        {
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "分解任务成功取回" + detailed.Rows.Count + "条数据！accnt=" + accnt + "；changed=" + changed);

                            #region 分份打印
                            // Codes F and C are split: each detail row becomes its own PrinterList
                            // holding one dish. Every other code puts all rows into one list.
                            if ("FC".IndexOf(changed) > -1)
                            {
                                if (detailed.Rows.Count > 0)
                                {
                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "普通分单、厨房消息实例化(一共" + detailed.Rows.Count + "张小单)...");
                                    // Three detail rows give three separate slips, each with its
                                    // own header fields taken from its own row.
                                    for (int j = 0; j < detailed.Rows.Count; ++j)
                                    {
                                        Dishes[] dishes = new Dishes[1];

                                        //菜单数据组装
                                        string id = (detailed.Rows[j]["id"] ?? "0").ToString();
                                        // p_number1 is parsed with int.Parse when the Dishes
                                        // object is built. Text that is not an integer, including
                                        // the empty text of a DBNull value, throws to the outer
                                        // catch, which labels a database error and ends the cycle.
                                        string p_number1 = (detailed.Rows[j]["p_number1"] ?? "0").ToString();
                                        string dishName = (detailed.Rows[j]["descript"] ?? "").ToString().Trim();
                                        string dishName_en = (detailed.Rows[j]["descript_en"] ?? "").ToString().Trim();
                                        string number = (detailed.Rows[j]["number"] ?? "").ToString();
                                        string unit = (detailed.Rows[j]["unit"] ?? "").ToString().Trim();
                                        string price = (detailed.Rows[j]["price"] ?? "0").ToString();
                                        string cook = (detailed.Rows[j]["cook"] ?? "").ToString().Trim();
                                        string printid = (detailed.Rows[j]["printid"] ?? "0").ToString();


                                        //头部数据组装
                                        string dishAccnt = (detailed.Rows[j]["accnt"] ?? "").ToString();
                                        // Header fields top01 to top10 are passed on untrimmed,
                                        // while tail1 to tail3 are trimmed.
                                        string top01 = (detailed.Rows[j]["top01"] ?? "").ToString();
                                        string top02 = (detailed.Rows[j]["top02"] ?? "").ToString();
                                        string top03 = (detailed.Rows[j]["top03"] ?? "").ToString();
                                        string top04 = (detailed.Rows[j]["top04"] ?? "").ToString();
                                        string top05 = (detailed.Rows[j]["top05"] ?? "").ToString();
                                        string top06 = (detailed.Rows[j]["top06"] ?? "").ToString();
                                        string top07 = (detailed.Rows[j]["top07"] ?? "").ToString();
                                        string top08 = (detailed.Rows[j]["top08"] ?? "").ToString();
                                        string top09 = (detailed.Rows[j]["top09"] ?? "").ToString();
                                        string top10 = (detailed.Rows[j]["top10"] ?? "").ToString();
                                        string tail1 = (detailed.Rows[j]["tail1"] ?? "").ToString().Trim();
                                        string tail2 = (detailed.Rows[j]["tail2"] ?? "").ToString().Trim();
                                        string tail3 = (detailed.Rows[j]["tail3"] ?? "").ToString().Trim();


                                        // A type of "2" marks the list as a strong order; the loop
                                        // below can also force the flag on.
                                        string type = (detailed.Rows[j]["type"] ?? "").ToString().Trim();
                                        string foliono = (detailed.Rows[j]["foliono"] ?? "0").ToString().Trim();
                                        dishes[0] = new Dishes(id, int.Parse(p_number1), printid, dishName, number, unit, price, cook, dishName_en);
                                        if (type.Equals("2"))
                                        {
                                            isStrongOrder = true;
                                        }
                                        else
                                        {
                                            isStrongOrder = false;
                                        }
                                        // Even when type is not "2", the list becomes a strong
                                        // order if any dish in _errorPrintList has the same
                                        // printid and the stored list has the same accnt. The
                                        // inner break leaves the dish loop and the outer check
                                        // leaves the list loop at the first match.
                                        for (int k = 0; k < _errorPrintList.Count; k++)
                                        {
                                            for (int m = 0; m < _errorPrintList[k].dishes.Length; m++)
                                            {
                                                if (_errorPrintList[k].dishes[m].printid == printid && _errorPrintList[k].accnt == dishAccnt)
                                                {
                                                    isStrongOrder = true;
                                                    break;
                                                }
                                            }
                                            if (isStrongOrder)
                                            {
                                                break;
                                            }
                                        }
                                        // The list is only queued here; printing happens in
                                        // StepFourPrint in the order the lists were added.
                                        arrayList.Add(new PrinterList(dishes, printerVir, foliono, isStrongOrder, false, ft, dishAccnt, top01, top02, top03, top04, top05, top06, top07, top08, top09, top10, tail1, tail2, tail3));
                                        LogSystem.threadToFile(Thread.CurrentThread.Name, "小单实例化：accnt=" + accnt + " changed=" + changed + " dish=" + dishName);
                                    }
                                }
                                else
                                {
                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "清单客单、传菜总单里全是冲菜信息，要求不打印出来！");
                                }
                            }
                            #endregion

                            #region 不分单打印
                            else
                            {
                                // All detail rows of the job form one list, so four rows give a
                                // single slip with four dishes.
                                if (detailed.Rows.Count > 0)
                                {
                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "清单客单、传菜总单数据组装(本单有" + detailed.Rows.Count + "道菜)...");
                                    Dishes[] dishes = new Dishes[detailed.Rows.Count];
                                    //菜单数据组装
                                    for (int j = 0; j < detailed.Rows.Count; ++j)
                                    {
                                        string id = (detailed.Rows[j]["id"] ?? "0").ToString();
                                        string p_number1 = (detailed.Rows[j]["p_number1"] ?? "0").ToString();
                                        string printid = (detailed.Rows[j]["printid"] ?? "0").ToString();
                                        string dishName = (detailed.Rows[j]["descript"] ?? "").ToString().Trim();
                                        string dishName_en = (detailed.Rows[j]["descript_en"] ?? "").ToString().Trim();
                                        string number = (detailed.Rows[j]["number"] ?? "").ToString();
                                        string unit = (detailed.Rows[j]["unit"] ?? "").ToString().Trim();
                                        string price = (detailed.Rows[j]["price"] ?? "0").ToString();
                                        string cook = (detailed.Rows[j]["cook"] ?? "").ToString().Trim();
                                        // Same parsing rule as the split branch: a p_number1 that
                                        // is not an integer throws to the outer catch.
                                        dishes[j] = new Dishes(id, int.Parse(p_number1), printid, dishName, number, unit, price, cook, dishName_en);
                                    }
                                    //头部数据组装


                                    string dishAccnt = (detailed.Rows[0]["accnt"] ?? "").ToString();
                                    // Header and footer fields come only from the first row;
                                    // values on later rows are not used.
                                    string top01 = (detailed.Rows[0]["top01"] ?? "").ToString();
                                    string top02 = (detailed.Rows[0]["top02"] ?? "").ToString();
                                    string top03 = (detailed.Rows[0]["top03"] ?? "").ToString();
                                    string top04 = (detailed.Rows[0]["top04"] ?? "").ToString();
                                    string top05 = (detailed.Rows[0]["top05"] ?? "").ToString();
                                    string top06 = (detailed.Rows[0]["top06"] ?? "").ToString();
                                    string top07 = (detailed.Rows[0]["top07"] ?? "").ToString();
                                    string top08 = (detailed.Rows[0]["top08"] ?? "").ToString();
                                    string top09 = (detailed.Rows[0]["top09"] ?? "").ToString();
                                    string top10 = (detailed.Rows[0]["top10"] ?? "").ToString();
                                    string tail1 = (detailed.Rows[0]["tail1"] ?? "").ToString().Trim();
                                    string tail2 = (detailed.Rows[0]["tail2"] ?? "").ToString().Trim();
                                    string tail3 = (detailed.Rows[0]["tail3"] ?? "").ToString().Trim();
                                    // The strong-order flag here depends only on the first row's
                                    // type; _errorPrintList is not consulted in this branch.
                                    string type = (detailed.Rows[0]["type"] ?? "").ToString().Trim();
                                    String foliono = (detailed.Rows[0]["foliono"] ?? "").ToString().Trim();
                                    if (type.Equals("2"))
                                    {
                                        isStrongOrder = true;
                                    }
                                    else
                                    {
                                        isStrongOrder = false;
                                    }
                                    PrinterList list = new PrinterList(dishes, printerVir, foliono, isStrongOrder, false, ft, dishAccnt, top01, top02, top03, top04, top05, top06, top07, top08, top09, top10, tail1, tail2, tail3);
                                    arrayList.Add(list);
                                    // The log shows list.ToString(), not a single dish name,
                                    // because the list holds every row of the job.
                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "小单实例化：accnt=" + accnt + " changed=" + changed + " dish=" + list.ToString());

                                }
                                else
                                {
                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "客单、出菜口、厨师长小单里全是冲菜信息，要求不打印出来！");
                                }
                            }
                            #endregion

                        }
                    }
                    // Jobs existed, but every expansion came back empty, so there is nothing to
                    // print.
                    if (arrayList.Count == 0)//分解完所有任务后 打印队列里没数据 则线程休眠
                    {
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "打印列表里没有打印任务！Goto Sleep");
                        DestroyPrinter(printerVir);
                        return "GOTOSLEEP";
                    }
                }
                else
                {
                    // No job rows for this printer code; the lock is released and the cycle ends.
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "数据库里没有打印任务Goto Sleep");
                    DestroyPrinter(printerVir);
                    return "GOTOSLEEP";
                }
            }
            catch (Exception e)
            {
                // Catches failures outside the per-job expansion, such as getprintlist or
                // int.Parse throwing, and labels the state as a database error.
                LogSystem.threadToFile(Thread.CurrentThread.Name, e.ToString());
                printerVir.labelState = "数据库操作异常";
                DestroyPrinter(printerVir);
                return "GOTOSLEEP";
            }
            // Reached only with at least one list in arrayList.
            return "";
        }

        /// <summary>
        /// Prints arrayList front-first on printerVir1, which is the main printer when backup is
        /// false and the backup printer when it is true. On success each dish is reported as
        /// printed and the list is removed. On the first failure each dish gets a recovery update,
        /// the failing list may be dropped, the printer is released, and the method returns
        /// "GOTOBACKUP" if lists remain or "GOTOSLEEP" if none do. A full run also ends with
        /// "GOTOSLEEP".
        /// </summary>
        private String StepFourPrint(PrinterVirtual printerVir1,Boolean backup)
        {
            LogSystem.threadToFile(Thread.CurrentThread.Name, "正在打印......");
            // Shows the printing text until the end of a full run restores labelState from
            // printerState.
            printerVir1.labelState = "正在打印";
            string foliono = "0";
            // All queued lists are added to AllTask up front; the catch subtracts whatever is left
            // unprinted.
            printerVir1.collection.AllTask += arrayList.Count;
            while (arrayList.Count > 0)
            {
                // Reads the head without removing it, so a failing list stays queued unless it is
                // dropped explicitly.
                PrinterList plist = arrayList[0];
                foliono = "0";
                try
                {
                    //菜单号为0则重新从服务器取 反之 则取线程里面的菜单号进行打印
                    if (int.Parse(plist.id) == 0)
                    {
                        // An id that parses to 0 gets a fresh one from the server, using the main
                        // printer's code even when printerVir1 is the backup. An id that is not
                        // numeric, or an empty result table, throws into the catch as a print
                        // failure.
                        foliono = dbHelper.Default.getlistid(printerVir.code).Rows[0][0].ToString();
                        // setId stores the fetched id on the list; later code reads it back
                        // through plist.id.
                        plist.setId(foliono);
                    }
                    else
                    {
                        // Keeps the id the list already has.
                        foliono = plist.id;
                    }


                    // The optional AlarmLight and AlarmAlert commands are sent before every list,
                    // not once per run.
                    if (SysEnviroment.isUseMoneyBox)
                    {
                        printerVir1.printer.prtSendCMD(printerVir1.printer.printerCMD["AlarmLight"].ToString());
                    }

                    if (SysEnviroment.isUseAlarmAlert)
                    {
                        printerVir1.printer.prtSendCMD(printerVir1.printer.printerCMD["AlarmAlert"].ToString());
                    }

                    // Tells the list which virtual printer it is printing on and whether that is
                    // the backup, before printList runs.
                    plist.setBackupPrinterVir(printerVir1, backup);
                    // FixPrint changes only the log text here; after a successful print it also
                    // decides which counter is incremented.
                    if (plist.FixPrint)
                    {
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "开始打印（补打）：plist：id=" + plist.id + "；List=" + plist.ToString());
                    }
                    else
                    {
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "开始打印：plist：id=" + plist.id + "；List=" + plist.ToString());
                    }
                    // Any exception from printList, or from the steps above it in this try, goes
                    // to the failure handling below.
                    plist.printList();

                }
                catch (Exception ec)
                {
                    // One FailedTask per failed list, however many dishes it holds.
                    printerVir1.collection.FailedTask++;
                    // A printer that needs a restart keeps its restart label instead of the
                    // print-error text.
                    if (printerVir1.isNeedRestart() == false)//如果是需要人工干预的则不必反映异常信息
                    {
                        printerVir1.labelState = "打印错误";
                    }

                    LogSystem.threadToFile(Thread.CurrentThread.Name, "打印机状态->" + printerVir1.labelState);
                    // isEnterSyncControl selects which recovery payloads are sent below; it is
                    // logged to show how far printing got.
                    LogSystem.threadToFile(Thread.CurrentThread.Name, plist.isEnterSyncControl ? "进入Control Sync" : "还未进入Control Sync！！！");
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "打印出现错误！异常:\r\n" + ec.ToString());
                    // flag counts dishes whose update was accepted on the branches that report the
                    // dish as printed (isPrint "T", or the SendException branch before sync
                    // control). When flag is positive, the failing list is removed instead of
                    // being retried on the backup.
                    int flag = 0;
                    // One update POST per dish. The payload depends on isEnterSyncControl, the
                    // exception type and isFixPrint. Branches that call initDishes(foliono) on
                    // success leave flag at zero, so the list stays at the head of arrayList and
                    // is printed again if print() fails over to the backup.
                    for (int i = 0; i < plist.dishes.Length; ++i)
                    {
                        if (plist.isEnterSyncControl == false)
                        {
                            if (ec is SendException)
                            {
                                try
                                {
                                    // Before sync control, a SendException posts type "2" with the
                                    // current foliono and no times field. Success increments flag,
                                    // so the list is dropped.
                                    PosDishcard posDishcard = new PosDishcard();
                                    posDishcard.hotelGroupCode = SysEnviroment.dbconf.hotelGroupCode;
                                    posDishcard.hotelCode = SysEnviroment.dbconf.hotelCode;
                                    posDishcard.id = plist.dishes[i].id;
                                    posDishcard.type = "2";
                                    posDishcard.foliono = foliono;
                                    String jsonStr = String.Empty;
                                    jsonStr = JsonConvert.SerializeObject(posDishcard);
                                    string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosDishcard.do";
                                    string returnstr = "";
                                    // A synchronous JSON POST to the dish-card update endpoint
                                    // under dbconf.dbserver. GetResponse blocks, and a transport
                                    // error or a non-success HTTP status throws into the catch
                                    // below.
                                    var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                                    httpWebRequest.Method = "POST";
                                    httpWebRequest.ContentType = "application/json;charset=UTF-8";
                                    byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                                    httpWebRequest.ContentLength = requestBytes.Length;
                                    using (var requestStream = httpWebRequest.GetRequestStream())
                                    {
                                        requestStream.Write(requestBytes, 0, requestBytes.Length);
                                        requestStream.Close();
                                    }
                                    var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                                    using (var responseStream = httpResponse.GetResponseStream())
                                        using (var streamReader = new System.IO.StreamReader(responseStream, System.Text.Encoding.UTF8))
                                        {
                                            returnstr = streamReader.ReadToEnd();
                                            // errorCode 0 means accepted. Any other code is
                                            // rethrown with errorMsg so it ends up in the same
                                            // logging catch, as does a body that cannot be read as
                                            // an HttpResult.
                                            HttpResult httpResultObj = JsonConvert.DeserializeObject<HttpResult>(returnstr);
                                            if (httpResultObj.errorCode == 0)
                                            {
                                                flag = flag + 1;
                                                LogSystem.threadToFile(Thread.CurrentThread.Name, "小单唯一序列号更新成功！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid);
                                            }
                                            else
                                            {
                                                throw new Exception(httpResultObj.errorMsg);
                                            }
                                        }
                                }
                                catch (Exception ecc)
                                {
                                    // A failed update is only logged; the loop goes on to the next
                                    // dish, and this dish does not add to flag.
                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "小单唯一序列号更新出错！更新出错！更新出错！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid + "\r\n" + ecc.ToString());

                                }
                            }
                            else
                            {
                                //如果是此问题导致的异常 则更改补打信息
                                if (SysEnviroment.isFixPrint)//补打功能是否可用
                                {
                                    try
                                    {
                                        PosDishcard posDishcard = new PosDishcard();
                                        posDishcard.hotelGroupCode = SysEnviroment.dbconf.hotelGroupCode;
                                        posDishcard.hotelCode = SysEnviroment.dbconf.hotelCode;
                                        posDishcard.id = plist.dishes[i].id;
                                        posDishcard.type = "2";
                                        posDishcard.foliono = foliono;
                                        posDishcard.times = "1";
                                        String jsonStr = String.Empty;
                                        jsonStr = JsonConvert.SerializeObject(posDishcard);
                                        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosDishcard.do";
                                        string returnstr = "";
                                        var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                                        httpWebRequest.Method = "POST";
                                        httpWebRequest.ContentType = "application/json;charset=UTF-8";
                                        byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                                        httpWebRequest.ContentLength = requestBytes.Length;
                                        using (var requestStream = httpWebRequest.GetRequestStream())
                                        {
                                            requestStream.Write(requestBytes, 0, requestBytes.Length);
                                            requestStream.Close();
                                        }
                                        var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                                        using (var responseStream = httpResponse.GetResponseStream())
                                            using (var streamReader = new System.IO.StreamReader(responseStream, System.Text.Encoding.UTF8))
                                            {
                                                returnstr = streamReader.ReadToEnd();
                                                HttpResult httpResultObj = JsonConvert.DeserializeObject<HttpResult>(returnstr);
                                                if (httpResultObj.errorCode == 0)
                                                {
                                                    // Runs once for each dish whose update succeeds, so
                                                    // a three-dish list can call initDishes three times
                                                    // with the same foliono.
                                                    plist.initDishes(foliono);
                                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "补打信息更新成功！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid);
                                                }
                                                else
                                                {
                                                    throw new Exception(httpResultObj.errorMsg);
                                                }
                                            }
                                    }
                                    catch (Exception ecc)
                                    {
                                        LogSystem.threadToFile(Thread.CurrentThread.Name, "补打信息更新出错！更新出错！更新出错！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid + "\r\n" + ecc.ToString());

                                    }
                                }
                                else
                                {
                                    // Without fix printing, the dish is reported as printed
                                    // (isPrint "T", pNumber 0, times "1", with no type or
                                    // foliono), and success increments flag.
                                    try
                                    {
                                        PosDishcard posDishcard = new PosDishcard();
                                        posDishcard.hotelGroupCode = SysEnviroment.dbconf.hotelGroupCode;
                                        posDishcard.hotelCode = SysEnviroment.dbconf.hotelCode;
                                        posDishcard.id = plist.dishes[i].id;
                                        posDishcard.times = "1";
                                        posDishcard.isPrint = "T";
                                        posDishcard.pNumber = 0;
                                        String jsonStr = String.Empty;
                                        jsonStr = JsonConvert.SerializeObject(posDishcard);
                                        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosDishcard.do";
                                        string returnstr = "";
                                        var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                                        httpWebRequest.Method = "POST";
                                        httpWebRequest.ContentType = "application/json;charset=UTF-8";
                                        byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                                        httpWebRequest.ContentLength = requestBytes.Length;
                                        using (var requestStream = httpWebRequest.GetRequestStream())
                                        {
                                            requestStream.Write(requestBytes, 0, requestBytes.Length);
                                            requestStream.Close();
                                        }
                                        var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                                        using (var responseStream = httpResponse.GetResponseStream())
                                            using (var streamReader = new System.IO.StreamReader(responseStream, System.Text.Encoding.UTF8))
                                            {
                                                returnstr = streamReader.ReadToEnd();
                                                HttpResult httpResultObj = JsonConvert.DeserializeObject<HttpResult>(returnstr);
                                                if (httpResultObj.errorCode == 0)
                                                {
                                                    flag = flag + 1;
                                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "打印异常，更新正常打印信息！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid);

                                                }
                                                else
                                                {
                                                    throw new Exception(httpResultObj.errorMsg);
                                                }
                                            }
                                    }
                                    catch (Exception ecc)
                                    {
                                        LogSystem.threadToFile(Thread.CurrentThread.Name, "打印异常，正常打印信息更新出错！更新出错！更新出错！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid + "\r\n" + ecc.ToString());

                                    }
                                }
                            }
                        }
                        else
                        {
                            // Handling after sync control was entered; SendException,
                            // StateException and ReceiveException are each handled separately, and
                            // every other type goes to the final else.
                            if (ec is SendException)
                            {
                                if (SysEnviroment.isFixPrint)//补打功能是否可用
                                {
                                    try
                                    {
                                        // SendException with fix printing posts type "2", foliono
                                        // and times "1", then calls initDishes on success without
                                        // touching flag.
                                        PosDishcard posDishcard = new PosDishcard();
                                        posDishcard.hotelGroupCode = SysEnviroment.dbconf.hotelGroupCode;
                                        posDishcard.hotelCode = SysEnviroment.dbconf.hotelCode;
                                        posDishcard.id = plist.dishes[i].id;
                                        posDishcard.times = "1";
                                        posDishcard.type = "2";
                                        posDishcard.foliono = foliono;
                                        String jsonStr = String.Empty;
                                        jsonStr = JsonConvert.SerializeObject(posDishcard);
                                        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosDishcard.do";
                                        string returnstr = "";
                                        var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                                        httpWebRequest.Method = "POST";
                                        httpWebRequest.ContentType = "application/json;charset=UTF-8";
                                        byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                                        httpWebRequest.ContentLength = requestBytes.Length;
                                        using (var requestStream = httpWebRequest.GetRequestStream())
                                        {
                                            requestStream.Write(requestBytes, 0, requestBytes.Length);
                                            requestStream.Close();
                                        }
                                        var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                                        using (var responseStream = httpResponse.GetResponseStream())
                                            using (var streamReader = new System.IO.StreamReader(responseStream, System.Text.Encoding.UTF8))
                                            {
                                                returnstr = streamReader.ReadToEnd();
                                                HttpResult httpResultObj = JsonConvert.DeserializeObject<HttpResult>(returnstr);
                                                if (httpResultObj.errorCode == 0)
                                                {
                                                    plist.initDishes(foliono);
                                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "补打信息更新成功！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid);
                                                }
                                                else
                                                {
                                                    throw new Exception(httpResultObj.errorMsg);
                                                }
                                            }
                                    }
                                    catch (Exception ecc)
                                    {
                                        LogSystem.threadToFile(Thread.CurrentThread.Name, "补打信息更新出错！更新出错！更新出错！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid + "\r\n" + ecc.ToString());
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // SendException without fix printing posts the printed
                                        // payload (isPrint "T", pNumber 0). Unlike the
                                        // StateException and ReceiveException branches, success
                                        // here calls initDishes and leaves flag unchanged, so the
                                        // list stays queued.
                                        PosDishcard posDishcard = new PosDishcard();
                                        posDishcard.hotelGroupCode = SysEnviroment.dbconf.hotelGroupCode;
                                        posDishcard.hotelCode = SysEnviroment.dbconf.hotelCode;
                                        posDishcard.id = plist.dishes[i].id;
                                        posDishcard.times = "1";
                                        posDishcard.isPrint = "T";
                                        posDishcard.pNumber = 0;
                                        String jsonStr = String.Empty;
                                        jsonStr = JsonConvert.SerializeObject(posDishcard);
                                        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosDishcard.do";
                                        string returnstr = "";
                                        var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                                        httpWebRequest.Method = "POST";
                                        httpWebRequest.ContentType = "application/json;charset=UTF-8";
                                        byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                                        httpWebRequest.ContentLength = requestBytes.Length;
                                        using (var requestStream = httpWebRequest.GetRequestStream())
                                        {
                                            requestStream.Write(requestBytes, 0, requestBytes.Length);
                                            requestStream.Close();
                                        }
                                        var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                                        using (var responseStream = httpResponse.GetResponseStream())
                                            using (var streamReader = new System.IO.StreamReader(responseStream, System.Text.Encoding.UTF8))
                                            {
                                                returnstr = streamReader.ReadToEnd();
                                                HttpResult httpResultObj = JsonConvert.DeserializeObject<HttpResult>(returnstr);
                                                if (httpResultObj.errorCode == 0)
                                                {
                                                    plist.initDishes(foliono);
                                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "补打信息更新成功！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid);
                                                }
                                                else
                                                {
                                                    throw new Exception(httpResultObj.errorMsg);
                                                }
                                            }
                                    }
                                    catch (Exception ecc)
                                    {
                                        LogSystem.threadToFile(Thread.CurrentThread.Name, "打印异常，正常打印信息更新出错！更新出错！更新出错！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid + "\r\n" + ecc.ToString());

                                    }
                                }
                            }
                            else if (ec is StateException)
                            {
                                //如果是此问题导致的异常 则更改补打信息
                                if (SysEnviroment.isFixPrint)//补打功能是否可用
                                {
                                    // StateException with fix printing posts type "2", foliono and
                                    // times "1", and calls initDishes on success; flag stays
                                    // unchanged.
                                    try
                                    {
                                        PosDishcard posDishcard = new PosDishcard();
                                        posDishcard.hotelGroupCode = SysEnviroment.dbconf.hotelGroupCode;
                                        posDishcard.hotelCode = SysEnviroment.dbconf.hotelCode;
                                        posDishcard.id = plist.dishes[i].id;
                                        posDishcard.times = "1";
                                        posDishcard.type = "2";
                                        posDishcard.foliono = foliono;
                                        String jsonStr = String.Empty;
                                        jsonStr = JsonConvert.SerializeObject(posDishcard);
                                        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosDishcard.do";
                                        string returnstr = "";
                                        var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                                        httpWebRequest.Method = "POST";
                                        httpWebRequest.ContentType = "application/json;charset=UTF-8";
                                        byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                                        httpWebRequest.ContentLength = requestBytes.Length;
                                        using (var requestStream = httpWebRequest.GetRequestStream())
                                        {
                                            requestStream.Write(requestBytes, 0, requestBytes.Length);
                                            requestStream.Close();
                                        }
                                        var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                                        using (var responseStream = httpResponse.GetResponseStream())
                                            using (var streamReader = new System.IO.StreamReader(responseStream, System.Text.Encoding.UTF8))
                                            {
                                                returnstr = streamReader.ReadToEnd();
                                                HttpResult httpResultObj = JsonConvert.DeserializeObject<HttpResult>(returnstr);
                                                if (httpResultObj.errorCode == 0)
                                                {
                                                    plist.initDishes(foliono);
                                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "补打信息更新成功！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid);
                                                }
                                                else
                                                {
                                                    throw new Exception(httpResultObj.errorMsg);
                                                }
                                            }
                                    }
                                    catch (Exception ecc)
                                    {
                                        LogSystem.threadToFile(Thread.CurrentThread.Name, "补打信息更新出错！更新出错！更新出错！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid + "\r\n" + ecc.ToString());

                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // StateException without fix printing reports the dish as
                                        // printed; success increments flag, so the list is dropped
                                        // after the dish loop.
                                        PosDishcard posDishcard = new PosDishcard();
                                        posDishcard.hotelGroupCode = SysEnviroment.dbconf.hotelGroupCode;
                                        posDishcard.hotelCode = SysEnviroment.dbconf.hotelCode;
                                        posDishcard.id = plist.dishes[i].id;
                                        posDishcard.times = "1";
                                        posDishcard.isPrint = "T";
                                        posDishcard.pNumber = 0;
                                        String jsonStr = String.Empty;
                                        jsonStr = JsonConvert.SerializeObject(posDishcard);
                                        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosDishcard.do";
                                        string returnstr = "";
                                        var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                                        httpWebRequest.Method = "POST";
                                        httpWebRequest.ContentType = "application/json;charset=UTF-8";
                                        byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                                        httpWebRequest.ContentLength = requestBytes.Length;
                                        using (var requestStream = httpWebRequest.GetRequestStream())
                                        {
                                            requestStream.Write(requestBytes, 0, requestBytes.Length);
                                            requestStream.Close();
                                        }
                                        var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                                        using (var responseStream = httpResponse.GetResponseStream())
                                            using (var streamReader = new System.IO.StreamReader(responseStream, System.Text.Encoding.UTF8))
                                            {
                                                returnstr = streamReader.ReadToEnd();
                                                HttpResult httpResultObj = JsonConvert.DeserializeObject<HttpResult>(returnstr);
                                                if (httpResultObj.errorCode == 0)
                                                {
                                                    flag = flag + 1;
                                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "打印异常，更新正常打印信息！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid);
                                                }
                                                else
                                                {
                                                    throw new Exception(httpResultObj.errorMsg);
                                                }
                                            }
                                    }
                                    catch (Exception ecc)
                                    {
                                        LogSystem.threadToFile(Thread.CurrentThread.Name, "打印异常，正常打印信息更新出错！更新出错！更新出错！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid + "\r\n" + ecc.ToString());

                                    }
                                }
                            }
                            else if (ec is ReceiveException)
                            {
                                //如果是此问题导致的异常 则更改补打信息
                                if (SysEnviroment.isFixPrint)//补打功能是否可用
                                {
                                    // ReceiveException with fix printing follows the same payload
                                    // and initDishes rule as the StateException branch.
                                    try
                                    {
                                        PosDishcard posDishcard = new PosDishcard();
                                        posDishcard.hotelGroupCode = SysEnviroment.dbconf.hotelGroupCode;
                                        posDishcard.hotelCode = SysEnviroment.dbconf.hotelCode;
                                        posDishcard.id = plist.dishes[i].id;
                                        posDishcard.times = "1";
                                        posDishcard.type = "2";
                                        posDishcard.foliono = foliono;
                                        String jsonStr = String.Empty;
                                        jsonStr = JsonConvert.SerializeObject(posDishcard);
                                        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosDishcard.do";
                                        string returnstr = "";
                                        var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                                        httpWebRequest.Method = "POST";
                                        httpWebRequest.ContentType = "application/json;charset=UTF-8";
                                        byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                                        httpWebRequest.ContentLength = requestBytes.Length;
                                        using (var requestStream = httpWebRequest.GetRequestStream())
                                        {
                                            requestStream.Write(requestBytes, 0, requestBytes.Length);
                                            requestStream.Close();
                                        }
                                        var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                                        using (var responseStream = httpResponse.GetResponseStream())
                                            using (var streamReader = new System.IO.StreamReader(responseStream, System.Text.Encoding.UTF8))
                                            {
                                                returnstr = streamReader.ReadToEnd();
                                                HttpResult httpResultObj = JsonConvert.DeserializeObject<HttpResult>(returnstr);
                                                if (httpResultObj.errorCode == 0)
                                                {
                                                    plist.initDishes(foliono);
                                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "补打信息更新成功！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid);
                                                }
                                                else
                                                {
                                                    throw new Exception(httpResultObj.errorMsg);
                                                }
                                            }
                                    }
                                    catch (Exception ecc)
                                    {
                                        LogSystem.threadToFile(Thread.CurrentThread.Name, "补打信息更新出错！更新出错！更新出错！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid + "\r\n" + ecc.ToString());

                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // ReceiveException without fix printing reports the dish
                                        // as printed and increments flag on success.
                                        PosDishcard posDishcard = new PosDishcard();
                                        posDishcard.hotelGroupCode = SysEnviroment.dbconf.hotelGroupCode;
                                        posDishcard.hotelCode = SysEnviroment.dbconf.hotelCode;
                                        posDishcard.id = plist.dishes[i].id;
                                        posDishcard.times = "1";
                                        posDishcard.isPrint = "T";
                                        posDishcard.pNumber = 0;
                                        String jsonStr = String.Empty;
                                        jsonStr = JsonConvert.SerializeObject(posDishcard);
                                        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosDishcard.do";
                                        string returnstr = "";
                                        var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                                        httpWebRequest.Method = "POST";
                                        httpWebRequest.ContentType = "application/json;charset=UTF-8";
                                        byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                                        httpWebRequest.ContentLength = requestBytes.Length;
                                        using (var requestStream = httpWebRequest.GetRequestStream())
                                        {
                                            requestStream.Write(requestBytes, 0, requestBytes.Length);
                                            requestStream.Close();
                                        }
                                        var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                                        using (var responseStream = httpResponse.GetResponseStream())
                                            using (var streamReader = new System.IO.StreamReader(responseStream, System.Text.Encoding.UTF8))
                                            {
                                                returnstr = streamReader.ReadToEnd();
                                                HttpResult httpResultObj = JsonConvert.DeserializeObject<HttpResult>(returnstr);
                                                if (httpResultObj.errorCode == 0)
                                                {
                                                    flag = flag + 1;
                                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "打印异常，更新正常打印信息！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid);
                                                }
                                                else
                                                {
                                                    throw new Exception(httpResultObj.errorMsg);
                                                }
                                            }
                                    }
                                    catch (Exception ecc)
                                    {
                                        LogSystem.threadToFile(Thread.CurrentThread.Name, "打印异常，正常打印信息更新出错！更新出错！更新出错！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid + "\r\n" + ecc.ToString());

                                    }
                                }
                            }
                            else
                            {
                                // Any other exception after sync control always uses the type "2"
                                // payload with foliono and times "1", whatever isFixPrint says,
                                // and calls initDishes on success without touching flag.
                                try
                                {
                                    PosDishcard posDishcard = new PosDishcard();
                                    posDishcard.hotelGroupCode = SysEnviroment.dbconf.hotelGroupCode;
                                    posDishcard.hotelCode = SysEnviroment.dbconf.hotelCode;
                                    posDishcard.id = plist.dishes[i].id;
                                    posDishcard.times = "1";
                                    posDishcard.type = "2";
                                    posDishcard.foliono = foliono;
                                    String jsonStr = String.Empty;
                                    jsonStr = JsonConvert.SerializeObject(posDishcard);
                                    string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosDishcard.do";
                                    string returnstr = "";
                                    var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                                    httpWebRequest.Method = "POST";
                                    httpWebRequest.ContentType = "application/json;charset=UTF-8";
                                    byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                                    httpWebRequest.ContentLength = requestBytes.Length;
                                    using (var requestStream = httpWebRequest.GetRequestStream())
                                    {
                                        requestStream.Write(requestBytes, 0, requestBytes.Length);
                                        requestStream.Close();
                                    }
                                    var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                                    using (var responseStream = httpResponse.GetResponseStream())
                                        using (var streamReader = new System.IO.StreamReader(responseStream, System.Text.Encoding.UTF8))
                                        {
                                            returnstr = streamReader.ReadToEnd();
                                            HttpResult httpResultObj = JsonConvert.DeserializeObject<HttpResult>(returnstr);
                                            if (httpResultObj.errorCode == 0)
                                            {
                                                plist.initDishes(foliono);
                                                LogSystem.threadToFile(Thread.CurrentThread.Name, "补打信息更新成功！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid);
                                            }
                                            else
                                            {
                                                throw new Exception(httpResultObj.errorMsg);
                                            }
                                        }
                                }
                                catch (Exception ecc)
                                {
                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "补打信息更新出错！更新出错！更新出错！plist：id=" + plist.id + "；dishName=" + plist.dishes[i].dishName + "；printId=" + plist.dishes[i].printid + "\r\n" + ecc.ToString());
                                }
                            }
                        }
                    }
                    // With flag positive the failing list is removed so the backup does not print
                    // it again. With flag at zero it stays first and is retried. The Count guard
                    // keeps RemoveAt from throwing on an empty queue.
                    if (flag > 0)//如果正常更新过则 打印列表里至少抛出一个任务
                    {
                        if (arrayList.Count > 0)
                        {
                            arrayList.RemoveAt(0);
                        }
                    }

                    // Releases printerVir1 right away, so print() never holds the main and backup
                    // locks at the same time on the failover path.
                    DestroyPrinter(printerVir1);
                    // Example: four lists add 4 to AllTask. The first one fails and flag is
                    // positive, so it is removed and three remain; AllTask ends up 1 higher and
                    // the backup run adds its own 3.
                    printerVir1.collection.AllTask -= arrayList.Count;
                    if (arrayList.Count > 0)//原本为4个元素 出了第一个异常小单 还剩3个元素需要打印
                    {
                        // Only print()'s call on the main printer acts on this value; the result
                        // of the backup call is ignored.
                        return "GOTOBACKUP";
                    }
                    return "GOTOSLEEP";

                }

                
                //正常打印之后的 数据库更新对错
                if (plist.FixPrint)
                {
                    // Counted before the server update runs, so a list whose update fails below
                    // still counts as printed.
                    printerVir1.collection.BackUpTask++;
                }
                else
                {
                    printerVir1.collection.SuccessTask++;
                }
                // After a successful print, each dish is reported as printed (pNumber 0, isPrint
                // "T", times "1"). A failure here is logged and does not stop the remaining dishes
                // or the queue.
                for (int i = 0; i < plist.dishes.Length; ++i)
                {
                    try
                    {
                        PosDishcard posDishcard = new PosDishcard();
                        posDishcard.hotelGroupCode = SysEnviroment.dbconf.hotelGroupCode;
                        posDishcard.hotelCode = SysEnviroment.dbconf.hotelCode;
                        posDishcard.id = plist.dishes[i].id;
                        posDishcard.pNumber = 0;
                        posDishcard.isPrint = "T";
                        posDishcard.times = "1";
                        String jsonStr = String.Empty;
                        jsonStr = JsonConvert.SerializeObject(posDishcard);
                        string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosDishcard.do";
                        string returnstr = "";
                        var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
                        httpWebRequest.Method = "POST";
                        httpWebRequest.ContentType = "application/json;charset=UTF-8";
                        byte[] requestBytes = System.Text.Encoding.UTF8.GetBytes(jsonStr);
                        httpWebRequest.ContentLength = requestBytes.Length;
                        using (var requestStream = httpWebRequest.GetRequestStream())
                        {
                            requestStream.Write(requestBytes, 0, requestBytes.Length);
                            requestStream.Close();
                        }
                        var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                        using (var responseStream = httpResponse.GetResponseStream())
                            using (var streamReader = new System.IO.StreamReader(responseStream, System.Text.Encoding.UTF8))
                            {
                                returnstr = streamReader.ReadToEnd();
                                HttpResult httpResultObj = JsonConvert.DeserializeObject<HttpResult>(returnstr);
                                // A non-zero errorCode is rethrown so it reaches the catch that
                                // records the list in _errorPrintList.
                                if (httpResultObj.errorCode != 0)
                                {
                                    throw new Exception(httpResultObj.errorMsg);
                                }
                            }
                    }
                    catch (Exception ecc)
                    {
                        // Only FDish and CMsg lists are recorded. Those come from the F and C
                        // codes, which the split branch builds with exactly one dish, so dishes[0]
                        // identifies the whole list.
                        if (plist.formType == dbHelper.FormType.FDish ||
                            plist.formType == dbHelper.FormType.CMsg)
                        {
                            // Skips a list already recorded with the same accnt and first-dish
                            // printid, so repeated failures do not create duplicates.
                            if (!_errorPrintList.Any(printerList => printerList.accnt == plist.accnt && printerList.dishes[0].printid == plist.dishes[0].printid))
                            {
                                _errorPrintList.Add(plist);
                            }
                            // Dumps the whole error list to the "Debug" log after each recording,
                            // not to this thread's log.
                            LogSystem.threadToFile("Debug", "------------------------------------------");
                            foreach (PrinterList printerList in _errorPrintList)
                            {
                                LogSystem.threadToFile("Debug", printerList.accnt + "," + printerList.ToString() + "," + printerList.dishes[0].printid);
                            }
                            LogSystem.threadToFile("Debug", "------------------------------------------");
                        }
                        // Logged for every failing dish; non-FDish and non-CMsg lists are not
                        // remembered.
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "正常打印更新出错！更新出错！更新出错！dishName=" + plist.dishes[i].dishName + "\r\n" + ecc.ToString());
                    }

                }
                // Marks the end of the update pass for this list, whether or not every dish update
                // succeeded.
                LogSystem.threadToFile(Thread.CurrentThread.Name, "正常打印更新结束！plist：id=" + plist.id + "；List=" + plist.ToString());

                // Removes the printed list so the next pass reads the following one; the guard
                // matches the one in the catch block.
                if (arrayList.Count > 0)
                {
                    arrayList.RemoveAt(0);
                }
            }
            // Replaces the printing text with the state read in StepOneCheckState once every list
            // has printed.
            printerVir1.labelState = printerVir1.printerState;
            LogSystem.threadToFile(Thread.CurrentThread.Name, "打印成功！打印成功！打印成功！");
            // Releases the printer after a complete run; the failure path released it already and
            // returned early.
            DestroyPrinter(printerVir1);
            return "GOTOSLEEP";
        }

        #endregion

        /// <summary>
        /// 断开connected状态及解锁
        /// </summary>
        private void DestroyPrinter(PrinterVirtual ptrVir)
        {
            // Disconnects a virtual printer's device and sets its autoResetEvent, letting one
            // thread waiting in WaitOne through. For the main printer it also rotates virList: the
            // head is removed and printerVir is appended, so [A,B,C] with A as printerVir becomes
            // [B,C,A]. This relies on printerVir being at the head, which print() checks before
            // taking the lock. On every return path of the step methods, each lock taken in
            // print() is released through one call here.
            if (ptrVir == printerVir)
            {
                realPrinter.virList.RemoveAt(0);
                realPrinter.virList.Add(printerVir);
            }
            LogSystem.threadToFile(Thread.CurrentThread.Name, "断开打印机：Code=" + ptrVir.code + "；IP=" + ptrVir.IP + "；Name=" + ptrVir.nameCN);
            // Disconnects before the lock is released, so the next holder starts with a
            // disconnected device.
            ptrVir.printer.printerDisconnect();
            LogSystem.threadToFile(Thread.CurrentThread.Name, "解锁打印机->Code=" + ptrVir.code + "；IP=" + ptrVir.IP + "；Name=" + ptrVir.nameCN);
            // Set is called last, after the rotation and the disconnect, so a waiting worker sees
            // the rotated list.
            ptrVir.printer.autoResetEvent.Set();
        }

        private void DisplayPrinterInfo()
        {
            // Logs the identity and printerAttr details (TypeID, PrinterType, ConnectType,
            // PrintPort, Type) of the main printer and of the backup, if one exists. print() calls
            // it at start-up and roughly hourly afterwards.
            LogSystem.threadToFile(Thread.CurrentThread.Name, "主打印机：Code=" + printerVir.code + "；IP=" + printerVir.IP + "；Name=" + printerVir.nameCN);
            LogSystem.threadToFile(Thread.CurrentThread.Name, "基本信息：类型编号=" + realPrinter.printerAttr["TypeID"] + "；型号="
                + realPrinter.printerAttr["PrinterType"] + "；连接类型=" + realPrinter.printerAttr["ConnectType"] + "(" + realPrinter.connectType + ")；打印端口="
                + realPrinter.printerAttr["PrintPort"] + "；打印方式=" + realPrinter.printerAttr["Type"] + "(0-热敏 1-针式)");
            // realPrinterBp is read only when printerVirBp is set, which matches the constructor
            // assigning both together.
            if (printerVirBp == null)
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, "没有备用打印机");
            }
            else
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, "备用打印机：Code=" + printerVirBp.code + "；IP=" + printerVirBp.IP + "；Name=" + printerVirBp.nameCN);
                LogSystem.threadToFile(Thread.CurrentThread.Name, "基本信息：类型编号=" + realPrinterBp.printerAttr["TypeID"] + "；型号="
                + realPrinterBp.printerAttr["PrinterType"] + "；连接类型=" + realPrinterBp.printerAttr["ConnectType"] + "(" + realPrinterBp.connectType + ")；打印端口="
                + realPrinterBp.printerAttr["PrintPort"] + "；打印方式=" + realPrinterBp.printerAttr["Type"] + "(0-热敏 1-针式)");
            }
            LogSystem.threadToFile(Thread.CurrentThread.Name, " ");
        }

        /// <summary>
        /// 开始打印
        /// </summary>
        public void print()
        {
            // Never returns. Each pass runs at most one print cycle, then sleeps for
            // pStateInterval seconds, whether or not this worker had its turn.
            LogSystem.threadToFile(Thread.CurrentThread.Name, "-----------------------------------进入打印线程------------------------------------------------------");
            DisplayPrinterInfo();
            while (true)
            {
                // TimeSpan.Hours is the hour component of the elapsed time. An elapsed time of 1 h
                // 05 min gives 1, so the details are logged again and the clock is reset.
                TimeSpan ts = DateTime.Now - dtLogManage;
                if (ts.Hours >= 1)
                {
                    DisplayPrinterInfo();
                    dtLogManage = DateTime.Now;
                }
                LogSystem.threadToFile(Thread.CurrentThread.Name, " ");
                LogSystem.threadToFile(Thread.CurrentThread.Name, "进入打印循环...");
                // Only the virtual printer at the head of virList may run a cycle; any other
                // worker just logs and sleeps. Rotation in DestroyPrinter hands the turn on.
                if (printerVir != realPrinter.virList[0])
                {
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "退出原因：当前主打印机code=" + printerVir.code + "<->允许code=" + realPrinter.virList[0].code);
                }
                else
                {
                    // Drops lists left from the previous cycle, such as remainders after a failed
                    // failover, then lets ClearErrorList decide whether the error history expires.
                    arrayList.Clear();
                    ClearErrorList();
                    // Blocks until the device's event is set, which DestroyPrinter does at the end
                    // of another cycle. Because an AutoResetEvent resets after letting one waiter
                    // through, only one worker holds the device at a time.
                    realPrinter.autoResetEvent.WaitOne();
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "锁住主打印机->Code=" + printerVir.code + "；IP=" + printerVir.IP + "；Name=" + printerVir.nameCN);
                    string allcode = "[";
                    foreach (PrinterVirtual pvir in realPrinter.virList)
                    {
                        allcode += pvir.code + ",";
                    }
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "打印机列表" + allcode + "]");

                    // Each step that returns "GOTOSLEEP" has already released the main printer. An
                    // empty-bodied branch just ends the cycle.
                    if ("GOTOSLEEP".Equals(StepOneCheckState(printerVir))) { }
                    else if ("GOTOSLEEP".Equals(StepTwoCheckStates())) { }
                    else if ("GOTOSLEEP".Equals(StepThreeCheckDataBase())) { }
                    else
                    {
                        // The checks use the state from StepOneCheckState. If the main printer is
                        // unusable, StepTwoCheckStates has only let the cycle through because the
                        // backup was printable.
                        if (realPrinter.isConnected() == true && printerVir.printable() == true)
                        {
                            // "GOTOBACKUP" means printing failed and lists remain; StepFourPrint
                            // has already released the main printer.
                            if ("GOTOBACKUP".Equals(StepFourPrint(printerVir, false)))
                            {
                                // The backup is used only if it exists and its stored state is
                                // printable. Otherwise the remaining lists stay queued until
                                // print() clears them at the start of the next cycle.
                                if (null != printerVirBp && printerVirBp.printable() == true)
                                {
                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "主打印机打印不正常！正在启用备用打印机......");
                                    // May block while another worker is using the backup's device.
                                    realPrinterBp.autoResetEvent.WaitOne();
                                    LogSystem.threadToFile(Thread.CurrentThread.Name, "锁住备用打印机->Code=" + printerVirBp.code + "；IP=" + printerVirBp.IP + "；Name=" + printerVirBp.nameCN);
                                    // The backup is checked like the main printer; a
                                    // restart-needed result has already released it.
                                    if ("GOTOSLEEP".Equals(StepOneCheckState(printerVirBp))) { }
                                    else if (realPrinterBp.isConnected() == true && printerVirBp.printable() == true)
                                    {
                                        // Prints the remaining lists on the backup. The return
                                        // value is ignored, so anything left after a backup
                                        // failure is dropped at the next cycle start.
                                        StepFourPrint(printerVirBp, true);
                                    }
                                    else
                                    {
                                        // Releases the backup lock when it turned out to be
                                        // disconnected or not printable.
                                        DestroyPrinter(printerVirBp);
                                    }
                                }
                            }
                        }
                        else if (null != printerVirBp)
                        {
                            // The main printer is released before the backup lock is taken, so the
                            // two locks are never held together on this path either.
                            DestroyPrinter(printerVir);
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "主打印机不正常！正在启用备用打印机......");
                            realPrinterBp.autoResetEvent.WaitOne();
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "锁住备用打印机->Code=" + printerVirBp.code + "；IP=" + printerVirBp.IP + "；Name=" + printerVirBp.nameCN);
                            if ("GOTOSLEEP".Equals(StepOneCheckState(printerVirBp))) { }
                            else if (realPrinterBp.isConnected() == true && printerVirBp.printable() == true)
                            {
                                // Prints the whole queue on the backup, with the backup flag set
                                // on each list.
                                StepFourPrint(printerVirBp, true);
                            }
                            else
                            {
                                DestroyPrinter(printerVirBp);
                            }
                        }
                        else
                        {
                            // With no backup configured, the main printer is released and the
                            // queued lists wait for the next cycle's clear.
                            DestroyPrinter(printerVir);
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "没有备用打印机！");
                        }
                    }
                }
                LogSystem.threadToFile(Thread.CurrentThread.Name, "打印线程将休眠大约 " + SysEnviroment.pStateInterval + " 秒");
                LogSystem.threadToFile(Thread.CurrentThread.Name, "退出打印循环");
                LogSystem.threadToFile(Thread.CurrentThread.Name, " ");
                // Example: a pStateInterval of 5 sleeps 5000 ms before the next pass.
                Thread.Sleep(SysEnviroment.pStateInterval * 1000);
            }
        }
        /// <summary>
        /// 清空误差集合
        /// </summary>
        public void ClearErrorList()
        {
            // Clears the error history only when a cycle starts at hour 23 and minute 59 or later,
            // which means the last minute of the day. A cycle has to begin inside that minute, so
            // with a pStateInterval longer than 60 seconds some days can pass without the history
            // being cleared.
            DateTime dtNow = DateTime.Now;
            if (dtNow.Hour >= 23 && DateTime.Now.Minute >= 59)
            {
                _errorPrintList.Clear();
            }
        }
    }
}
