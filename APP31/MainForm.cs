/*
 * Hosts the main window of a kitchen print service. Choosing Run, or the automatic run at load
 * when the temp file holds Y, reads this machine's print server row and the printer list, builds
 * one PrinterVirtual per printer in pvs, lays out a pair of status labels per printer and starts
 * the background threads. PrinterState paints the labels and posts printer states to the server,
 * UnprintedThread refreshes the unprinted and printed grids from the database, and one Work thread
 * per printer runs work.print. Background threads touch controls only through Invoke with the
 * delegates from the designer part, while pvs, printerStates and printerColl are shared between
 * them and the UI. The pause button suspends and resumes the print threads, and closing passes
 * through a confirmation and the Login form before exitMethod saves statistics and ends the
 * process.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using PrintCore;
using System.Threading;
using System.Data;
using System.Net;
using System.IO;
using System.Text;
using DevComponents.DotNetBar.Controls;
using System.Drawing;
using dbHelper;
using PrintAnalyze;
using Newtonsoft.Json;

namespace APP31
{
    public partial class MainForm : BaseForm
    {
        /// <summary>
        /// Maps each printer code to the upper label of its pair, the one that shows the state.
        /// InitPrinterState fills it and PrinterState reads it, so a duplicate printer code makes
        /// Hashtable.Add throw during layout.
        /// </summary>
        private Hashtable printerStates = new Hashtable();
        /// <summary>
        /// Holds the threads running Work.print, one per printer, added at Run; the pause button
        /// suspends and resumes exactly these threads.
        /// </summary>
        private ArrayList printerThreadList = new ArrayList();
        /// <summary>
        /// Time of the last scroll recorded by DgvPrinted_Scroll. UnprintedThread reloads the
        /// printed grid only once at least 3 seconds have passed since then, so a list being
        /// scrolled is not rebound under the user.
        /// </summary>
        private DateTime dtCurrentDgv = DateTime.Now;
        private DateTime dtCheckBoxPrintPause = DateTime.Now;
        /// <summary>
        /// Time of the last log collection and pruning done by UnprintedThread.
        /// </summary>
        private DateTime dtLogManage = DateTime.Now;
        /// <summary>
        /// Placeholder panel centred on the form while the print threads are not running; Run hides
        /// it when it shows panel1.
        /// </summary>
        private Panel panel2 = new Panel();
        /// <summary>
        /// Statistics per printer code, taken from each PrinterVirtual's collection at Run; the
        /// first printer with a given code wins. The tooltip and double-click handlers read it.
        /// </summary>
        private Dictionary<string, Collection> printerColl = new Dictionary<string, Collection>();
        /// <summary>
        /// Balloon tooltip shared by every printer name label; its title and text are rebuilt each
        /// time the mouse enters a label.
        /// </summary>
        private ToolTip toolTip1 = new ToolTip();
        /// <summary>
        /// Holds one virtual printer per row of the printer table, in row order, and stays null
        /// until Run succeeds. An index here matches the Work thread started for it and its entry
        /// in the state report.
        /// </summary>
        PrintCore.PrinterVirtual[] pvs;
        public MainForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Load 启动Form
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            //Mono在ShowInTaskbar改变、重建窗口时会再次触发Load：只在启动时执行一次
            this.Load -= new EventHandler(this.MainForm_Load);
            //最小化TaskBar区
            notifyIcon1.Visible = true;
            // The tray icon shows the program name and version, which is also used in the title
            // and the close prompt.
            notifyIcon1.Text = Default.cnNameAndVer;
            //禁止调整程序大小
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            //panel隐藏，在测试POS数据库是否正确连接上时再显示达到双缓冲功能
            panel1.Visible = false;
            // Auto-run flag stored by Run. Run writes Y after starting the threads and N when this
            // machine is not a valid or unique print server; with no file the default N waits for
            // the user.
            string temp = "N";
            if (System.IO.File.Exists(dbHelper.SysEnviroment.currentDirectory + "\\" + "temp"))
            {
                temp = System.IO.File.ReadAllText(dbHelper.SysEnviroment.currentDirectory + "\\" + "temp");
            }
            // The placeholder and the automatic run both need a database connection. Without one
            // the form stays blank until Run is chosen, and Run then reports the missing
            // connection.
            if (SysEnviroment.isDBconnected)
            {

                panel2.BackgroundImageLayout = ImageLayout.Center;
                // Centres the 686 by 626 placeholder on the form. For a form 955 pixels wide, x is
                // (955 - 686) / 2 = 134.
                panel2.Location = new Point((this.Width - 686) / 2, (this.Height - 626) / 2);
                panel2.Name = "panel2";
                panel2.Size = new Size(686, 626);
                panel2.TabIndex = 0;
                this.Controls.Add(panel2);
                panel2.Visible = true;
                // Only the exact file text Y triggers the run; a trailing newline or any other
                // content leaves starting to the user. The run happens inside Load, so its threads
                // start before the form is first shown.
                if ("Y".Equals(temp))
                {
                    运行GToolStripMenuItem_Click(sender, e);
                }
                this.Text = Default.cnNameAndVer + "(" + SysEnviroment.ip_addr + ")";
            }
            this.toolTip1.IsBalloon = true;
            // A second, local tooltip carries the hint for the state interval box, kept apart from
            // toolTip1, whose title and text change per printer.
            ToolTip toolTip = new ToolTip();
            toolTip.IsBalloon = true;
            this.toolTip1.ToolTipIcon = ToolTipIcon.Info;
            this.toolTip1.AutoPopDelay = 10000; //设置为10秒
            toolTip.SetToolTip(tbStateInterval, "打印机的状态刷新时间，也是打印线程暂停时间");
            //厨打开机自动启动功能
            if (SysEnviroment.isAutoStart && !dbHelper.Common.IsRegeditExist("APP31"))
            {
                try
                {
                    // Registers the executable under the APP31 name using the current directory.
                    // Moving the program folder leaves the registered path pointing nowhere, as
                    // the message that follows warns.
                    dbHelper.Common.WTRegedit("APP31", System.IO.Directory.GetCurrentDirectory().Replace(@"\\", @"\") + "\\APP31.exe");
                    MessageBox.Show("开启【厨打程序开机自启动】功能成功！\r\n注意该程序所在的目录：\r\n" + System.IO.Directory.GetCurrentDirectory() + "\r\n不可改动！否则将无法正常启动厨打程序！", "信息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                catch (Exception ex)
                {
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "APP31添加启动项出错！" + ex.ToString());
                    MessageBox.Show("加入启动项失败！\r\n" + ex.ToString(), "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            // Covers the reverse case: auto-start is off in the settings but an entry still
            // exists, so it is removed. If removal fails, the error is logged and the user is told
            // to delete the entry by hand.
            if (!SysEnviroment.isAutoStart && dbHelper.Common.IsRegeditExist("APP31"))
            {
                try
                {
                    dbHelper.Common.DeleteRegist("APP31");
                    MessageBox.Show("关闭【厨打程序开机自启动】功能成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "APP31删除启动项出错！" + ex.ToString());
                    MessageBox.Show("删除启动项失败！\r\n可能是权限不够或者被防毒软件屏蔽！\r\n\r\n在下次运行厨打程序前，请务必手动删除注册表里的信息！！！\r\n位置：HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Run目录里的APP31（点中Run在窗口右边肯定可以看到APP31！）", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            // Puts focus on the tab control rather than an interval box. A focused interval box
            // would run its Leave handler, which posts to the server, as soon as focus moved away.
            this.tabControl1.Focus();
        }
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is always cancelled here, so the window never closes through this path. The
            // process ends only when exitMethod calls Environment.Exit.
            e.Cancel = true;
            if (DialogResult.Yes == MessageBox.Show("是否马上关闭 [" + Default.cnNameAndVer + "]?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question,
              MessageBoxDefaultButton.Button2))
            {
                // exitMethod is handed to the Login form as its callback along with the close
                // arguments; nothing in this handler calls it directly. Choosing No, the default
                // button, keeps the program running.
                Form form = new Login(new exitCallBack(exitMethod), e);
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowDialog();
            }
        }
        private void exitMethod()
        {
            try
            {
                // Saves each printer's statistics before exit. If Run never succeeded, pvs is null
                // and pvs.Length throws; the empty catch then skips saving and the exit still
                // happens. A failed save likewise stops the remaining saves.
                for (int i = 0; i < pvs.Length; i++)
                {
                    pvs[i].collection.save();
                }
            }
            catch { }
            notifyIcon1.Visible = false;
            // Environment.Exit ends every thread, including the endless background loops, which
            // nothing else stops.
            Environment.Exit(0);
        }
        /// <summary>
        /// 定期读取db中未打印的小单信息
        /// </summary>

        private void UnprintedThread()
        {
            // Runs forever on its own thread. Each pass loads the unprinted rows, binds them on
            // the UI thread, refreshes the printed grid when scrolling allows, marks the database
            // Online and then sleeps pUnPrintInterval seconds.
            try
            {
                LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, "进入未打印信息检测线程...");
                DateTime dtStart = DateTime.Now;
                while (true)
                {
                    DateTime dtCurrent = DateTime.Now;
                    try
                    {
                        DataTable dt = Default.getunprintedinfo();
                        // Invoke blocks this thread until DgvSetValue has run on the UI thread,
                        // the only thread allowed to touch the grid.
                        this.Invoke(new dgvCallBack(DgvSetValue), new Object[] { dgvUnPrinted, dt });
                        if ((DateTime.Now - dtCurrentDgv).TotalSeconds >= 3)
                        {
                            DataTable dtPrinted = Default.getprintedinfo();
                            this.Invoke(new dgvCallBack(DgvSetValue), new Object[] { dgvPrinted, dtPrinted});
                        }
                        this.Invoke(new lbCallBack(LbSetValue), new Object[] { dbNetStatus, "Online", Color.Blue });
                        // Every successful pass sets the shared connection flag again; Run checks
                        // this flag before starting.
                        SysEnviroment.isDBconnected = true;
                        // Minutes is only the minutes part of the span. A span of 65 seconds gives
                        // 1, so the health message is logged about once a minute and the start
                        // time resets, rather than logging on every pass.
                        if ((dtCurrent - dtStart).Minutes >= 1)
                        {
                            LogSystem.threadToFile(Thread.CurrentThread.Name, "读取未打印信息正常");
                            dtStart = dtCurrent;
                        }
                        //LogManage
                        if ((DateTime.Now - dtLogManage).Hours > 20)
                        {
                            //打印LOG
                            LogManage.collectLogs(SysEnviroment.logCollectSaveDays);
                            // Runs after collectLogs inside the check above, where Hours is only
                            // the hours part of the span. 21 hours after dtLogManage gives 21 >
                            // 20, which triggers both steps with logCollectSaveDays and
                            // logSaveDays, and then the timestamp resets.
                            LogManage.manageLogFiles(SysEnviroment.logDir, SysEnviroment.logSaveDays);
                            dtLogManage = DateTime.Now;
                        }
                    }
                    catch (Exception ex)
                    {
                        // On any failure the status shows Offline in red, the shared flag is
                        // cleared and both grids are emptied, so stale rows do not look current.
                        // The loop then carries on and retries after the usual sleep.
                        this.Invoke(new lbCallBack(LbSetValue), new Object[] { dbNetStatus, "Offline", Color.Red });
                        SysEnviroment.isDBconnected = false;
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "读取未打印信息异常，可能是网络故障，请检查！\r\n"+ex.ToString());
                        this.Invoke(new delDeleteDgvx(this.deleteDgvx), new Object[] { dgvUnPrinted });
                        this.Invoke(new delDeleteDgvx(this.deleteDgvx), new Object[] { dgvPrinted });
                    }
                    // The interval is in seconds, so a stored 5 sleeps 5000 ms. A value changed
                    // through the interval box takes effect at the next sleep.
                    Thread.Sleep(SysEnviroment.pUnPrintInterval * 1000);
                }
            }
            catch
            {
                try
                {
                    // Reached only when something outside the inner try throws, such as an Invoke
                    // made from the inner catch after the form is gone. The thread then ends
                    // itself by aborting.
                    if (Thread.CurrentThread.ThreadState != ThreadState.Unstarted)
                    {
                        Thread.CurrentThread.Abort();
                    }
                }
                catch { }
            }
        }
        private void DgvPrinted_Scroll(object sender, ScrollEventArgs e)
        {
            // Stamps the scroll time that UnprintedThread compares against, which holds back the
            // printed grid refresh for 3 seconds after each scroll.
            dtCurrentDgv = DateTime.Now;
        }
        private void buttonX1_Click(object sender, EventArgs e)
        {
            // The button text doubles as its state: it pauses when the text reads 暂停打印 and resumes
            // when it reads 恢复打印.
            if (this.buttonX1.Text == "暂停打印")
            {
                try
                {
                    // Clearing the flag first also unlocks the test menu, which refuses to open
                    // while printing runs.
                    SysEnviroment.isPrintThreadRunning = false;
                    foreach (Thread th1 in printerThreadList)
                    {
                        // Threads that were never started are skipped, because Suspend needs a
                        // started thread; the suspensions are spaced 150 ms apart. An exception
                        // stops the loop at that point and is only logged.
                        if (th1.ThreadState != ThreadState.Unstarted)
                        {
                            th1.Suspend();
                            Thread.Sleep(150);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "线程暂停时出现问题：\r\n" + ex.ToString());
                }
                // The button is disabled while its text, image and colour change, then enabled
                // again.
                this.buttonX1.Enabled = false;
                this.buttonX1.Text = "恢复打印";
                this.buttonX1.Image = global::APP31.Properties.Resources.play1;
                this.buttonX1.ForeColor = Color.Red;
                this.buttonX1.Enabled = true;
            }
            else if (this.buttonX1.Text == "恢复打印")
            {
                try
                {
                    SysEnviroment.isPrintThreadRunning = true;
                    foreach (Thread th1 in printerThreadList)
                    {
                        // Only threads reported as Suspended are resumed, each 150 ms apart, after
                        // the running flag is set back.
                        if (th1.ThreadState == ThreadState.Suspended)
                        {
                            th1.Resume();
                            Thread.Sleep(150);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "线程恢复时出现问题：\r\n" + ex.ToString());
                }
                this.buttonX1.Enabled = false;
                this.buttonX1.Text = "暂停打印";
                this.buttonX1.Image = global::APP31.Properties.Resources.pause1;
                this.buttonX1.ForeColor = System.Drawing.SystemColors.ControlText;
                this.buttonX1.Enabled = true;
            }
        }

        /// <summary>
        /// 定期读取各打印机状态，更新界面显示并上报服务器
        /// </summary>

        private void PrinterState()
        {
            // Runs forever on its own thread. For every printer it paints the status label, adds
            // to a text summary and picks a state code. It then posts the whole list as JSON to
            // the server, and about once a minute saves each printer's statistics and logs the
            // summary.
            try
            {
                LogSystem.threadToFile(System.Threading.Thread.CurrentThread.Name, "进入读取打印机状态信息线程...");
                DateTime dtStart = DateTime.Now;
                while (true)
                {
                    DateTime dtCurrent = DateTime.Now;
                    string message = "";
                    List<PosPrinter> ls = new List<PosPrinter>();

                    for (int i = 0; i < pvs.Length; i++)
                    {
                        string state = "8";
                        // Blue for online, green while printing, red for any other state text.
                        Color showColor = pvs[i].labelState == "联机" ? Color.Blue :
                                        pvs[i].labelState == "正在打印" ? Color.Green :
                                        Color.Red;
                        // Looks up the label by printer code in printerStates. InitPrinterState
                        // must have created the labels before this thread starts, and Run keeps
                        // that order.
                        this.Invoke(new lbCallBack(LbSetValue), new Object[] { (Label)printerStates[pvs[i].code], pvs[i].labelState, showColor });
                        message += pvs[i].nameCN + " " + pvs[i].IP + " " + pvs[i].code + " " + pvs[i].labelState + ";";
                        // Turns the state text into the code sent to the server. Online, printing
                        // and print error all report 0; cover open is 2, out of paper 3, paper low
                        // 4, manual feed 6, printing disabled 7, offline 9, and any other text 8.
                        switch (pvs[i].labelState)
                        {
                            case "联机":
                                state = "0";
                                break;
                            case "正在打印":
                                state = "0";
                                break;
                            case "上盖开启":
                                state = "2";
                                break;
                            case "缺纸":
                                state = "3";
                                break;
                            case "纸将用尽":
                                state = "4";
                                break;
                            case "打印异常":
                                state = "0";
                                break;
                            case "手动走纸":
                                state = "6";
                                break;
                            case "禁止打印":
                                state = "7";
                                break;
                            case "脱机":
                                state = "9";
                                break;
                            default:
                                state = "8";
                                break;
                        }
                        // Each report item carries the hotel group and hotel codes from the
                        // connection settings, plus the printer code and the state code.
                        PosPrinter posPrinter = new PosPrinter();
                        posPrinter.hotelGroupCode = dbHelper.SysEnviroment.dbconf.hotelGroupCode;
                        posPrinter.hotelCode = dbHelper.SysEnviroment.dbconf.hotelCode;
                        posPrinter.code = pvs[i].code;
                        posPrinter.sta = state;
                        ls.Add(posPrinter);
                    }
                    try
                    {
                        // With no printers, nothing is posted.
                        if (ls.Count > 0)
                        {
                            string json = string.Empty;
                            json = JsonConvert.SerializeObject(ls);
                            // The list goes out in one POST to the update endpoint on the
                            // configured server, and the reply body is read to the end and
                            // ignored. Any failure, including a non-success HTTP status that
                            // GetResponse raises as a WebException, is logged and the loop goes
                            // on.
                            string url = dbHelper.SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosPrinter.do";
                            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                            req.Method = "POST";
                            req.ContentType = "application/json;charset=UTF-8";
                            byte[] data = Encoding.UTF8.GetBytes(json);
                            req.ContentLength = data.Length;
                            using (Stream reqStream = req.GetRequestStream())
                            {
                                reqStream.Write(data, 0, data.Length);
                                reqStream.Close();
                            }
                            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                            //获取响应内容
                            using (Stream stream = resp.GetResponseStream())
                            {
                                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                                {
                                    reader.ReadToEnd();
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "打印机状态写入数据库出错！" + ex.Message);
                    }
                    // Uses the same minutes-part check as UnprintedThread: about once a minute the
                    // statistics are saved and the summary is logged, then the start time resets.
                    if ((dtCurrent - dtStart).Minutes >= 1)
                    {
                        //打印机collection.save(最节省磁盘空间)
                        for (int i = 0; i < pvs.Length; i++)
                        {
                            pvs[i].collection.save();
                        }
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "打印机状态：" + message);
                        dtStart = dtCurrent;
                    }
                    // Thread.Sleep takes milliseconds, so this sleeps labelStateScan ms. The value
                    // from the state interval box is stored separately, in pStateInterval.
                    Thread.Sleep(SysEnviroment.labelStateScan);
                }
            }
            catch (Exception ex)
            {
                // Any exception that escapes, such as an Invoke after the form is gone, is logged
                // and the thread ends itself.
                LogSystem.threadToFile(Thread.CurrentThread.Name, "打印机状态检测线程退出！" + ex.ToString());
                try
                {
                    if (Thread.CurrentThread.ThreadState != ThreadState.Unstarted)
                    {
                        Thread.CurrentThread.Abort();
                    }
                }
                catch { }
            }
        }
        /// <summary>
        /// 初始化状态显示
        /// </summary>
        private void InitPrinterState()
        {
            // First warns when the printers need more rows than maxStateRows allows; placement
            // still goes on for every printer.
            ResetLabelsSize();
            LogSystem.threadToFile(Thread.CurrentThread.Name, "打印机状态Label初始化开始...");
            int labelWidth = SysEnviroment.labelW;
            int labelHeight = SysEnviroment.labelH;
            int xMargin = SysEnviroment.xMargin;
            int yMargin = SysEnviroment.yMargin;
            // The usable area is the status group box minus a margin on each side; the designer
            // sizes the box at 926 by 250.
            int areaWidth = gbStatus.Width - 2 * xMargin;
            int areaHeight = gbStatus.Height - 2 * yMargin;
            //打印机个数
            int count = pvs.Length;
            //最大横向格数
            int maxXCount = areaWidth / labelWidth;
            //最大纵向格数
            int maxYCount = areaHeight / labelHeight;
            //横向间隔
            int xEclipse = (int)((double)(areaWidth % labelWidth) / (double)(maxXCount - 1));
            //纵向间隔
            int yEclipse = (int)((double)(areaHeight % labelHeight) / (double)(maxYCount - 1));
            // The spacing above spreads the leftover width over the gaps between columns. With a
            // 916-wide area and labels 100 wide, 9 fit, 16 pixels are left and each of the 8 gaps
            // gets 2; the vertical spacing works the same way. yCount is the row being filled,
            // starting at 1.
            int yCount = 1;
            // Placement starts 3 pixels inside both margins.
            int x0 = xMargin + 3;
            int y0 = yMargin + 3;
            LogSystem.threadToFile(Thread.CurrentThread.Name, "打印机状态Label横向个数：" + maxXCount + "；纵向个数：" + maxYCount);
            for (int i = 0; i < count; i++)
            {
                // Each printer gets two stacked half-height labels. The upper one shows the state,
                // in red until PrinterState repaints it; the lower one shows [code]name.
                Label label1 = new Label();
                label1.AutoSize = false;
                label1.TextAlign = ContentAlignment.MiddleCenter;
                label1.Location = new Point(x0, y0);
                label1.Size = new Size(labelWidth, labelHeight / 2);
                label1.Text = pvs[i].labelState;
                label1.ForeColor = Color.Red;
                this.gbStatus.Controls.Add(label1);
                Label label2 = new Label();
                label2.AutoSize = false;
                label2.TextAlign = ContentAlignment.MiddleCenter;
                label2.Location = new Point(x0, y0 + labelHeight / 2);
                label2.Size = new Size(labelWidth, labelHeight / 2);
                // The bracketed code at the start of this text is what the mouse handlers cut back
                // out with Substring(1, 3).
                label2.Text = "[" + pvs[i].code + "]" + pvs[i].nameCN;
                this.gbStatus.Controls.Add(label2);
                label2.MouseEnter += new EventHandler(printerName_MouseEnter);
                label2.MouseDoubleClick += new MouseEventHandler(printerName_MouseDoubleClick);
                // Only the state label is stored, keyed by printer code; a duplicate code throws
                // here.
                printerStates.Add(pvs[i].code, label1);
                // Moves right while the row has room, otherwise wraps. With 9 per row, index 8
                // gives 9 < 9 false, so the tenth printer starts the second row at the left
                // margin, one label height plus the gap lower.
                if (i + 1 < maxXCount * yCount)
                {
                    x0 = x0 + labelWidth + xEclipse;
                }
                else
                {
                    x0 = xMargin + 3;
                    y0 = y0 + labelHeight + yEclipse;
                    yCount++;
                }
            }
            LogSystem.threadToFile(Thread.CurrentThread.Name, "打印机状态Label初始化完毕");
        }
        private void printerName_MouseEnter(object sender, EventArgs e)
        {
            // The label text is [code]name, and characters 1 to 3 are taken as the code, so codes
            // must be exactly three characters; for example, [012]Grill gives 012.
            string key = ((Control)sender).Text;
            string code = key.Substring(1,3);
            //若修改前方法改变字符串长度需要加代码
            this.toolTip1.ToolTipTitle = ((Control)sender).Text + " 统计（参考）：";
            // The Dictionary indexer throws KeyNotFoundException when the cut-out code is not in
            // printerColl.
            Collection collection = printerColl[code];
            string temp2 = "统计开始时间：" + collection.StartTime.ToString() + "\r\n";
            temp2 = temp2 + "编号：" + collection.Code + "\r\n";
            temp2 = temp2 + "IP：" + collection.PrinterIP + "\r\n";
            temp2 = temp2 + "型号：" + collection.PrinterType + "\r\n";
            temp2 = temp2 + "联机率：" + collection.OnLineRate + "\r\n";
            temp2 = temp2 + "正常：" + collection.SuccessTask + " 张" + "\r\n";
            temp2 = temp2 + "成功补打：" + collection.BackUpTask + " 张" + "\r\n";
            temp2 = temp2 + "异常：" + collection.FailedTask + " 张" + "\r\n";
            temp2 = temp2 + "异常率：" + collection.FailedRate + "\r\n";
            // The tooltip text is set when the mouse enters the label, so the figures are current
            // when the tooltip appears.
            this.toolTip1.SetToolTip((Control)sender, temp2);
        }

        /// <summary>
        /// Shows the same statistics text as the tooltip, in a message box instead, using the same
        /// three-character code extraction.
        /// </summary>
        private void printerName_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            string key = ((Control)sender).Text;
            string code = key.Substring(1, 3);
            Collection collection = printerColl[code];
            string temp2 = "统计开始时间：" + collection.StartTime.ToString() + "\r\n";
            temp2 = temp2 + "编号：" + collection.Code + "\r\n";
            temp2 = temp2 + "IP：" + collection.PrinterIP + "\r\n";
            temp2 = temp2 + "型号：" + collection.PrinterType + "\r\n";
            temp2 = temp2 + "联机率：" + collection.OnLineRate + "\r\n";
            temp2 = temp2 + "正常：" + collection.SuccessTask + " 张" + "\r\n";
            temp2 = temp2 + "成功补打：" + collection.BackUpTask + " 张" + "\r\n";
            temp2 = temp2 + "异常：" + collection.FailedTask + " 张" + "\r\n";
            temp2 = temp2 + "异常率：" + collection.FailedRate + "\r\n";
            MessageBox.Show(temp2, ((Control)sender).Text + " 统计（参考）：", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        /// <summary>
        /// 由虚拟打印机个数动态调整状态显示Label的行数
        /// </summary>
        private void ResetLabelsSize()
        {
            LogSystem.threadToFile(Thread.CurrentThread.Name, "界面动态调整开始...");
            int labelWidth = SysEnviroment.labelW;
            int xMargin = SysEnviroment.xMargin;
            int areaWidth = gbStatus.Width - 2 * xMargin;
            int maxXCount = areaWidth / labelWidth;
            int totalPrinters = pvs.Length;
            // Counts rows as integer division plus one: 20 printers at 9 per row give 20 / 9 + 1 =
            // 3.
            int rows = totalPrinters / maxXCount + 1;
            int maxRows = SysEnviroment.maxStateRows;
            LogSystem.threadToFile(Thread.CurrentThread.Name, "打印机状态Label行数[" + rows + "]最大行数[" + maxRows + "]");
            // Past the limit, the user is warned with the capacity maxXCount * maxRows (for
            // example 9 * 5 = 45), and the row count is capped.
            if (rows > maxRows)
            {
                string str = "定义的虚拟打印机个数[" + totalPrinters + "]超过 " + (maxXCount * maxRows) + " 台！将不能显示全部的打印机状态";
                LogSystem.threadToFile(Thread.CurrentThread.Name, str);
                MessageBox.Show(str);
                rows = maxRows;
            }
            LogSystem.threadToFile(Thread.CurrentThread.Name, "界面动态调整结束");
        }
        /// <summary>
        /// Runs on the UI thread through Invoke. Replaces each row's changed code with display text
        /// in the table itself, then binds the table, so the 小单类型 column shows the text.
        /// </summary>
        private void DgvSetValue(DataGridView dgv, DataTable dt)
        {
            foreach (DataRow dr in dt.Rows)
            {
                // A database null turns into an empty string through ToString and falls through to
                // 未知, as does any code not listed. F, C, H and the digits 1 to 5 and 9 each get
                // their own text.
                switch ((dr["changed"] ?? "").ToString().Trim())
                {
                    case "F":
                        dr["changed"] = "普通分单";
                        break;
                    case "C":
                        dr["changed"] = "厨房消息";
                        break;
                    case "H":
                        dr["changed"] = "合并打单";
                        break;
                    case "1":
                        dr["changed"] = "传菜总单";
                        break;
                    case "2":
                        dr["changed"] = "清单总单";
                        break;
                    case "3":
                        dr["changed"] = "厨师总单";
                        break;
                    case "4":
                        dr["changed"] = "总单4";
                        break;
                    case "5":
                        dr["changed"] = "总单5";
                        break;
                    case "9":
                        dr["changed"] = "汇总单";
                        break;
                    default:
                        dr["changed"] = "未知";
                        break;
                }
            }
            // Assigning the new table on each pass rebinds the grid and replaces the previous
            // table.
            dgv.DataSource = dt;
        }
        private void deleteDgvx(DataGridView dgvx)
        {
            // Empties the bound table rather than unbinding it, so the columns stay. The cast
            // expects a DataTable, which is what DgvSetValue binds.
            if (dgvx.DataSource != null)
            {
                ((DataTable)dgvx.DataSource).Clear();
            }
        }
        /// <summary>
        /// Sets a text box's text; it matches the tbCallBack signature, so it can be invoked from
        /// another thread.
        /// </summary>
        private void TbSetValue(TextBox tb, string value)
        {
            tb.Text = value;
        }
        /// <summary>
        /// Called from the background threads through lbCallBack, so the text and colour change
        /// together on the UI thread.
        /// </summary>
        private void LbSetValue(Label lb, string value, Color color)
        {
            lb.Text = value;
            lb.ForeColor = color;
        }
        private void tbUnPrintInterval_Leave(object sender, EventArgs e)
        {
            // Runs when the box loses focus. The value is parsed, clamped and posted to the
            // server, and only a reply with errorCode 0 makes it the new interval. Any failure,
            // from text that is not a number to a network error or an error reply, restores the
            // current pUnPrintInterval.
            try
            {
                int value = int.Parse(tbUnPrintInterval.Text.Trim());
                // Clamps to 5..60 seconds and tells the user: 2 becomes 5 and 90 becomes 60, and
                // the clamped value is the one posted.
                if (value > 60 || value < 5)
                {
                    if (value > 60)
                    {
                        value = 60;
                    }
                    else
                    {
                        value = 5;
                    }
                    MessageBox.Show("未打印刷新时间间隔最大60秒！最小5秒！");
                }
                PosPserverDto posPserver = new PosPserverDto();
                posPserver.hotelGroupCode = dbHelper.SysEnviroment.dbconf.hotelGroupCode;
                posPserver.hotelCode = dbHelper.SysEnviroment.dbconf.hotelCode;
                posPserver.code = SysEnviroment.printServerCode;
                // Of the two interval fields, only printFreshen is filled here; the state interval
                // handlers fill staFreshen instead.
                posPserver.printFreshen = value.ToString();
                string json = string.Empty;
                json = JsonConvert.SerializeObject(posPserver);
                string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosPserver.do";
                string sResult = "";
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = "POST";
                req.ContentType = "application/json;charset=UTF-8";
                byte[] data = Encoding.UTF8.GetBytes(json);
                req.ContentLength = data.Length;
                using (Stream reqStream = req.GetRequestStream())
                {
                    reqStream.Write(data, 0, data.Length);
                    reqStream.Close();
                }
                HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                //获取响应内容
                using (Stream stream = resp.GetResponseStream())
                {
                    using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                    {
                        sResult = reader.ReadToEnd();
                        HttpResult result = JsonConvert.DeserializeObject<HttpResult>(sResult);
                        // A non-zero errorCode is turned into an exception so that the catch
                        // restores the old value.
                        if (result.errorCode != 0)
                        {
                            throw new Exception(result.errorMsg);
                        }
                        // The new interval is stored only after the server accepts it, and
                        // UnprintedThread uses it at its next sleep.
                        SysEnviroment.pUnPrintInterval = value;
                        tbUnPrintInterval.Text = value.ToString();
                    }
                }
            }
            catch
            {
                // Restores the last accepted value without a message, whether parsing or the
                // server failed.
                tbUnPrintInterval.Text = SysEnviroment.pUnPrintInterval.ToString();
            }
        }
        private void tbStateInterval_Leave(object sender, EventArgs e)
        {
            // Same flow as tbUnPrintInterval_Leave, for the printer state interval: parse, clamp
            // to 5..60, post staFreshen, and store pStateInterval only when errorCode is 0;
            // otherwise restore the current value.
            try
            {
                int value = int.Parse(tbStateInterval.Text.Trim());
                if (value > 60 || value < 5)
                {
                    if (value > 60)
                    {
                        value = 60;
                    }
                    else
                    {
                        value = 5;
                    }
                    MessageBox.Show("打印机状态刷新时间间隔最大60秒！最小5秒！");
                }
                PosPserverDto posPserver = new PosPserverDto();
                posPserver.hotelGroupCode = dbHelper.SysEnviroment.dbconf.hotelGroupCode;
                posPserver.hotelCode = dbHelper.SysEnviroment.dbconf.hotelCode;
                posPserver.code = SysEnviroment.printServerCode;
                posPserver.staFreshen = value.ToString();
                string json = string.Empty;
                json = JsonConvert.SerializeObject(posPserver);
                string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosPserver.do";
                string sResult = "";
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = "POST";
                req.ContentType = "application/json;charset=UTF-8";
                byte[] data = Encoding.UTF8.GetBytes(json);
                req.ContentLength = data.Length;
                using (Stream reqStream = req.GetRequestStream())
                {
                    reqStream.Write(data, 0, data.Length);
                    reqStream.Close();
                }
                HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                //获取响应内容
                using (Stream stream = resp.GetResponseStream())
                {
                    using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                    {
                        sResult = reader.ReadToEnd();
                        HttpResult result = JsonConvert.DeserializeObject<HttpResult>(sResult);
                        if (result.errorCode != 0)
                        {
                            throw new Exception(result.errorMsg);
                        }
                        SysEnviroment.pStateInterval = value;
                        tbStateInterval.Text = value.ToString();
                    }
                }
            }
            catch
            {
                tbStateInterval.Text = SysEnviroment.pStateInterval.ToString();
            }
        }
        /// <summary>
        /// Opens the options dialog modally unless CommonFunc.checkFormIsOpen reports a form named
        /// SysoptionConfig already open; the dialog has a fixed size and cannot be maximised.
        /// </summary>
        private void 基本设置ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CommonFunc.checkFormIsOpen("SysoptionConfig"))
            {
                Form form = new SysoptionConfig();
                form.StartPosition = FormStartPosition.CenterScreen;
                form.FormBorderStyle = FormBorderStyle.FixedSingle;
                form.MaximizeBox = false;
                form.ShowDialog();
            }
        }
        /// <summary>
        /// Same pattern for the ticket format dialog, checked by the name FormatCtrl.
        /// </summary>
        private void 小单格式ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CommonFunc.checkFormIsOpen("FormatCtrl"))
            {
                Form form = new FormatCtrl();
                form.StartPosition = FormStartPosition.CenterScreen;
                form.FormBorderStyle = FormBorderStyle.FixedSingle;
                form.MaximizeBox = false;
                form.ShowDialog();
            }
        }
        /// <summary>
        /// Same pattern for the printer attributes dialog, checked by the name PrinterAttributes.
        /// </summary>
        private void 打印机属性ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CommonFunc.checkFormIsOpen("PrinterAttributes"))
            {
                Form form = new PrinterAttributes();
                form.StartPosition = FormStartPosition.CenterScreen;
                form.FormBorderStyle = FormBorderStyle.FixedSingle;
                form.MaximizeBox = false;
                form.ShowDialog();
            }
        }
        /// <summary>
        /// Refused while isPrintThreadRunning is set. Pausing with the button clears the flag,
        /// after which the test dialog can open.
        /// </summary>
        private void 打印测试ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (dbHelper.SysEnviroment.isPrintThreadRunning)
            {
                MessageBox.Show("打印线程正在运行中，不能发送测试数据！请先暂停打印", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (!CommonFunc.checkFormIsOpen("PrinterTest"))
            {
                Form form = new PrinterTest();
                form.StartPosition = FormStartPosition.CenterScreen;
                form.FormBorderStyle = FormBorderStyle.FixedSingle;
                form.MaximizeBox = false;
                form.ShowDialog();
            }
        }
        /// <summary>
        /// Same pattern for the print analysis form from the PrintAnalyze namespace.
        /// </summary>
        private void 厨打分析ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CommonFunc.checkFormIsOpen("PrintAnalyze"))
            {
                Form form = new PrintAnalyze.PrintAnalyze();
                form.StartPosition = FormStartPosition.CenterScreen;
                form.FormBorderStyle = FormBorderStyle.FixedSingle;
                form.MaximizeBox = false;
                form.ShowDialog();
            }
        }

        private void 版本ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Starts the service once. It checks the database and this machine's print server entry,
        /// reads the intervals and the printers, builds pvs and the statistics map, and swaps the
        /// placeholder for panel1. It then lays out the status labels and starts the state thread,
        /// the unprinted thread and one print thread per printer.
        /// </summary>
        private void 运行GToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!dbHelper.SysEnviroment.isDBconnected)
            {
                MessageBox.Show("无法建立与数据库的连接！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // panel1 becomes visible only after a successful start, so it also blocks a second
            // start after the pause button has cleared the running flag.
            if (dbHelper.SysEnviroment.isPrintThreadRunning || panel1.Visible)
            {
                MessageBox.Show("打印程序线程已经运行！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            try
            {
                LogSystem.threadToFile(Thread.CurrentThread.Name, " ");
                LogSystem.threadToFile(Thread.CurrentThread.Name, "打印线程开始启动......");
                DataTable dtPserver = dbHelper.Default.getPserver();
                // Zero matching print servers means this machine is not configured as one. The
                // temp file is set to N so the next load does not try to run automatically.
                if (dbHelper.Default.getPrintServer().Rows.Count == 0)//没有匹配的打印服务器
                {
                    string strNoPservers = "此电脑[" + dbHelper.SysEnviroment.ip_addr + "]不是有效的厨房打印服务器站点，请检查厨打控制点定义！";
                    this.Text = Default.cnNameAndVer + "(" + SysEnviroment.ip_addr + ")";
                    LogSystem.threadToFile(Thread.CurrentThread.Name, strNoPservers);
                    MessageBox.Show(strNoPservers, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    System.IO.File.WriteAllText(dbHelper.SysEnviroment.currentDirectory + "\\" + "temp", "N");
                    return;
                }
                else if (dtPserver.Rows.Count > 1)//匹配多个打印服务器IP错误
                {
                    // More than one row in dtPserver means this IP is defined twice; the auto-run
                    // flag is again turned off.
                    string strMoreMapPservers = "此电脑[" + dbHelper.SysEnviroment.ip_addr + "]设置的打印服务器有重复,请检查POS厨打定义！";
                    this.Text = Default.cnNameAndVer + "(" + SysEnviroment.ip_addr + ")";
                    LogSystem.threadToFile(Thread.CurrentThread.Name, strMoreMapPservers);
                    MessageBox.Show(strMoreMapPservers, "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    System.IO.File.WriteAllText(dbHelper.SysEnviroment.currentDirectory + "\\" + "temp", "N");
                    return;
                }
                else
                {
                    //设置打印服务器编号&刷新时间
                    SysEnviroment.printServerCode = dtPserver.Rows[0][0].ToString().Trim();
                    // Column 0 of the server row is the server code, column 2 the state interval
                    // and column 3 the unprinted interval. Each interval defaults to 5 seconds
                    // when null or an empty string.
                    if (dtPserver.Rows[0][2] == null || "".Equals(dtPserver.Rows[0][2]))
                    {
                        SysEnviroment.pStateInterval = 5;
                    }
                    else
                    {
                        SysEnviroment.pStateInterval = Convert.ToInt32(dtPserver.Rows[0][2]);
                    }
                    if (dtPserver.Rows[0][3] == null || "".Equals(dtPserver.Rows[0][3]))
                    {
                        SysEnviroment.pUnPrintInterval = 5;
                    }
                    else
                    {
                        SysEnviroment.pUnPrintInterval = Convert.ToInt32(dtPserver.Rows[0][3]);
                    }
                    //初始化虚拟打印机
                    SysEnviroment.dtPosPrinter = dbHelper.Default.getPrinters();
                    DataTable dt = SysEnviroment.dtPosPrinter;
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "打印机共计 " + dt.Rows.Count.ToString() + " 台");
                    gbStatus.Text = "共计 " + dt.Rows.Count.ToString() + " 台 ";
                    // One virtual printer slot per printer row.
                    pvs = new PrintCore.PrinterVirtual[dt.Rows.Count];
                    //虚拟打印机工厂初始化
                    PrinterFactory.printers.Clear();
                    //虚拟打印机统计数据初始化
                    printerColl.Clear();
                    // Each row's fields are read by column name, and a database null becomes an
                    // empty string. set0, set1, set2, set4 and set6 are turned into booleans by
                    // strToBool.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        //创建虚拟打印机
                        string code = (dt.Rows[i]["code"] ?? "").ToString().Trim();
                        string nameCN = (dt.Rows[i]["descript"] ?? "").ToString().Trim();
                        string ipAddr = (dt.Rows[i]["ipAddr"] ?? "").ToString().Trim();
                        string type = (dt.Rows[i]["printerType"] ?? "").ToString().Trim();
                        string channel = (dt.Rows[i]["printer1"] ?? "").ToString().Trim();
                        string set0 = (dt.Rows[i]["set0"] ?? "").ToString().Trim();
                        string set1 = (dt.Rows[i]["set1"] ?? "").ToString().Trim();
                        string set2 = (dt.Rows[i]["set2"] ?? "").ToString().Trim();
                        string set4 = (dt.Rows[i]["set4"] ?? "").ToString().Trim();
                        string set6 = (dt.Rows[i]["set6"] ?? "").ToString().Trim();
                        string printMode = (dt.Rows[i]["printMode"] ?? "").ToString().Trim();
                        string commMode = (dt.Rows[i]["comm"] ?? "").ToString().Trim();
                        pvs[i] = new PrintCore.PrinterVirtual(code, nameCN, ipAddr, type, channel, dbHelper.Common.strToBool(set0), dbHelper.Common.strToBool(set1), dbHelper.Common.strToBool(set2), dbHelper.Common.strToBool(set4), dbHelper.Common.strToBool(set6), printMode, commMode);
                        pvs[i].printer.virList.Add(pvs[i]);//各虚拟打印机相关id存放在对应物理打印机对象中的列表中
                        //虚拟打印机统计数据初始化（统计类为集合的一个属性）
                        if (!this.printerColl.ContainsKey(code))
                        {
                            this.printerColl.Add(code, pvs[i].collection);
                        }

                    }
                    // Disabling Run blocks a second start through the menu and its Ctrl+R
                    // shortcut.
                    this.运行GToolStripMenuItem.Enabled = false;
                    this.panel1.Visible = true;
                    this.panel2.Visible = false;

                    label6.Text = SysEnviroment.serverIP;
                    label7.Text = SysEnviroment.serverDbName;
                    this.Text = Default.cnNameAndVer + "  本机IP站点地址：" + SysEnviroment.ip_addr;
                    tbUnPrintInterval.Text = SysEnviroment.pUnPrintInterval.ToString();
                    tbStateInterval.Text = SysEnviroment.pStateInterval.ToString();
                    // The labels must exist before the state thread starts, because PrinterState
                    // looks them up in printerStates on its first pass.
                    InitPrinterState();
                    Thread readStateTh = new Thread(new ThreadStart(PrinterState));
                    readStateTh.Name = "打印机状态日志";
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "=============打印机状态读取线程开始启动=============");
                    readStateTh.Start();
                    Thread readUnPrintedTh = new Thread(new ThreadStart(UnprintedThread));
                    readUnPrintedTh.Name = "未打印数据日志";
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "=============未打印数据内容读取线程开始启动=============");
                    readUnPrintedTh.Start();
                    //启动虚拟打印机线程
                    for (int i = 0; i < pvs.Length; i++)
                    {
                        // Each Work receives the whole array together with its own index i.
                        Work work = new Work(pvs, i);
                        Thread thread = new Thread(new ThreadStart(work.print));
                        thread.Name = "printerThread" + pvs[i].code;
                        LogSystem.threadToFile(Thread.CurrentThread.Name, "=============启动打印线程" + thread.Name + "=============");
                        // A freshly created Thread is never already in the list, so every new
                        // print thread is added.
                        if (!printerThreadList.Contains(thread))
                        {
                            this.printerThreadList.Add(thread);
                        }
                        thread.Start();
                    }
                    // The running flag is set only after all threads have started. The Y written
                    // next makes the next Load start the service automatically.
                    SysEnviroment.isPrintThreadRunning = true;
                    System.IO.File.WriteAllText(dbHelper.SysEnviroment.currentDirectory + "\\" + "temp", "Y");
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and shown; the temp file is not rewritten, and any threads
                // already started keep running.
                LogSystem.threadToFile(Thread.CurrentThread.Name, ex.ToString());
                MessageBox.Show(ex.Message, "错误", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        private void 退出XToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close goes through MainForm_FormClosing, so the menu exit also asks for confirmation
            // and shows the Login form.
            this.Close();
        }
        private void notifyIcon1_Click(object sender, EventArgs e)
        {
            // Clicking the tray icon toggles the window: a visible window is hidden and removed
            // from the taskbar, and a hidden one is shown restored.
            if (this.Visible)
            {
                this.ShowInTaskbar = false;
                this.Hide();
                return;
            }
            this.Visible = true;
            this.WindowState = FormWindowState.Normal;
            this.ShowInTaskbar = true;
        }
        private void MainForm_SizeChanged(object sender, EventArgs e)
        {
            // Minimising sends the window to the tray instead of the taskbar; clicking the tray
            // icon brings it back.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.ShowInTaskbar = false;
                this.Hide();
            }
        }

        private void tbUnPrintInterval_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter runs the same parse, clamp, post and store sequence as
            // tbUnPrintInterval_Leave, and other keys do nothing. When focus later moves away, the
            // Leave handler posts the value again.
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    int value = int.Parse(tbUnPrintInterval.Text.Trim());
                    if (value > 60 || value < 5)
                    {
                        if (value > 60)
                        {
                            value = 60;
                        }
                        else
                        {
                            value = 5;
                        }
                        MessageBox.Show("未打印刷新时间间隔最大60秒！最小5秒！");
                    }
                    PosPserverDto posPserver = new PosPserverDto();
                    posPserver.hotelGroupCode = dbHelper.SysEnviroment.dbconf.hotelGroupCode;
                    posPserver.hotelCode = dbHelper.SysEnviroment.dbconf.hotelCode;
                    posPserver.code = SysEnviroment.printServerCode;
                    posPserver.printFreshen = value.ToString();
                    string json = string.Empty;
                    json = JsonConvert.SerializeObject(posPserver);
                    string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosPserver.do";
                    string sResult = "";
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                    req.Method = "POST";
                    req.ContentType = "application/json;charset=UTF-8";
                    byte[] data = Encoding.UTF8.GetBytes(json);
                    req.ContentLength = data.Length;
                    using (Stream reqStream = req.GetRequestStream())
                    {
                        reqStream.Write(data, 0, data.Length);
                        reqStream.Close();
                    }
                    HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                    //获取响应内容
                    using (Stream stream = resp.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                        {
                            sResult = reader.ReadToEnd();
                            HttpResult result = JsonConvert.DeserializeObject<HttpResult>(sResult);
                            if (result.errorCode != 0)
                            {
                                throw new Exception(result.errorMsg);
                            }
                            SysEnviroment.pUnPrintInterval = value;
                            tbUnPrintInterval.Text = value.ToString();
                        }
                    }
                }
            }
            catch
            {
                tbUnPrintInterval.Text = SysEnviroment.pUnPrintInterval.ToString();
            }
        }

        private void tbStateInterval_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter runs the same sequence as tbStateInterval_Leave, posting staFreshen and
            // storing pStateInterval only on errorCode 0. Other keys do nothing, and leaving the
            // box afterwards posts again.
            try
            {
                if (e.KeyCode == Keys.Enter)
                {
                    int value = int.Parse(tbStateInterval.Text.Trim());
                    if (value > 60 || value < 5)
                    {
                        if (value > 60)
                        {
                            value = 60;
                        }
                        else
                        {
                            value = 5;
                        }
                        MessageBox.Show("打印机状态刷新时间间隔最大60秒！最小5秒！");
                    }
                    PosPserverDto posPserver = new PosPserverDto();
                    posPserver.hotelGroupCode = dbHelper.SysEnviroment.dbconf.hotelGroupCode;
                    posPserver.hotelCode = dbHelper.SysEnviroment.dbconf.hotelCode;
                    posPserver.code = SysEnviroment.printServerCode;
                    posPserver.staFreshen = value.ToString();
                    string json = string.Empty;
                    json = JsonConvert.SerializeObject(posPserver);
                    string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/updatePosPserver.do";
                    string sResult = "";
                    HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                    req.Method = "POST";
                    req.ContentType = "application/json;charset=UTF-8";
                    byte[] data = Encoding.UTF8.GetBytes(json);
                    req.ContentLength = data.Length;
                    using (Stream reqStream = req.GetRequestStream())
                    {
                        reqStream.Write(data, 0, data.Length);
                        reqStream.Close();
                    }
                    HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                    //获取响应内容
                    using (Stream stream = resp.GetResponseStream())
                    {
                        using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                        {
                            sResult = reader.ReadToEnd();
                            HttpResult result = JsonConvert.DeserializeObject<HttpResult>(sResult);
                            if (result.errorCode != 0)
                            {
                                throw new Exception(result.errorMsg);
                            }
                            SysEnviroment.pStateInterval = value;
                            tbStateInterval.Text = value.ToString();
                        }
                    }
                }
            }
            catch
            {
                tbStateInterval.Text = SysEnviroment.pStateInterval.ToString();
            }
        }
    }
}
