/*
 * Covers the 运行 command end to end. Each test builds a World, optionally starts simulated printers
 * or edits the back-end data, runs MainForm through Driver steps, and then checks the text the
 * printers received, the card fields in the back end and Driver's lines. Where a state has to
 * change mid-run, the test passes a callback to World.Run. The callback typically waits with
 * World.WaitReady for a stdin step, edits data, stops the back end or changes a printer, and then
 * writes a line so the program continues.
 */
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Xunit;

namespace APP31.Tests
{
    /// <summary>运行: printers built from the back-end, tickets printed, states and lists shown and posted.</summary>
    public class PrintingTests
    {
        /// <summary>
        /// The menu click that starts printing, reused as a step in every test.
        /// </summary>
        private const string Run = "click:MainForm.运行GToolStripMenuItem";

        private static void WaitFor(System.Func<bool> done)
        {
            // Polls up to 600 times at 100 ms, about a minute; it returns quietly on timeout and
            // leaves the caller's assertion to fail.
            for (int i = 0; i < 600 && !done(); i++) Thread.Sleep(100);
        }

        [Fact]
        public void J2_RunBuildsThePrintersOfThisStation()
        {
            using (World w = new World())
            {
                // gbStatus starts with 共计 once the printers are built, so the text and labels are
                // read after that.
                var lines = w.Run("form:MainForm", Run, "waittext:MainForm.gbStatus=共计", "text:MainForm.gbStatus", "labels:MainForm.gbStatus",
                    "text:MainForm.label6", "text:MainForm.label7", "exit");
                Assert.Contains("text MainForm.gbStatus|共计 5 台 ", lines);
                // SERVER： and DB： show conf.json's back-end server and database
                Assert.Contains("text MainForm.label6|127.0.0.1:" + w.Port, lines);
                Assert.Contains("text MainForm.label7|pos", lines);
                foreach (string printer in new[] { "[001]热菜", "[002]凉菜", "[003]面点", "[004]海鲜", "[005]饮品" })
                    Assert.Contains("label " + printer, lines);
                // Printer 201 is in the data but must not be built for this station.
                Assert.DoesNotContain("label [201]二楼", lines);
            }
        }

        [Fact]
        public void J2_StationWithoutOrWithTwoPrintServersIsRefused()
        {
            // Moving print server 0 to station 7.77 leaves this computer without a matching
            // server.
            using (World w = new World(d => d["printServers"][0]["station"] = "7.77"))
            {
                var lines = w.Run("form:MainForm", Run, "msg:OK", "exit");
                Assert.Contains(lines, l => l.StartsWith("msg 提示|此电脑[") && l.EndsWith("]不是有效的厨房打印服务器站点，请检查厨打控制点定义！"));
            }
            // Setting server 1 to local as well makes two servers match this station.
            using (World w = new World(d => d["printServers"][1]["station"] = "local"))
            {
                var lines = w.Run("form:MainForm", Run, "msg:OK", "exit");
                Assert.Contains(lines, l => l.EndsWith("]设置的打印服务器有重复,请检查POS厨打定义！"));
            }
        }

        [Fact]
        public void J3_BillsPrintedOnTheirPrintersAndReportedPrinted()
        {
            using (World w = new World())
            {
                w.Printer("001");
                w.Printer("002");
                // Waits for the last dish on 002 and the 加急 message on 001, then three more
                // seconds so the cards' isPrint updates arrive.
                w.Run("form:MainForm", Run, "waitfile:" + w.Root + "/002.txt=夫妻肺片", "waitfile:" + w.Root + "/001.txt=加急", "sleep:3000", "exit");
                string hot = w.Printed("001"), cold = w.Printed("002");
                // The ticket layout is table, menu, waiter and guest count, a 32-dash rule, the
                // dish line, then the note.
                Assert.Contains("A01 大厅\nP261210001\n点菜员：W01  人数：4\n--------------------------------\n宫保鸡丁           1 份    38\n微辣\n", hot);
                Assert.Contains("鱼香肉丝           2 份    32", hot);
                Assert.Contains("B02 包厢", cold);
                Assert.Contains("拍黄瓜              1 份\n夫妻肺片           1 份\n", cold);
                // A cold dish must not reach the hot-dish printer.
                Assert.DoesNotContain("拍黄瓜", hot);
                foreach (string id in new[] { "1", "2", "3", "4", "5" })
                    Assert.Equal("T", (string)w.Card(id)["isPrint"]);
                // each print thread keeps its log where the log collection looks for it
                Assert.Contains("进入打印循环", w.Log("PrintLog", "printerThread001"));
            }
        }

        [Fact]
        public void J17_PrintLogsCollectedAtStartAndPrunedToTheNewestFiles()
        {
            using (World w = new World())
            {
                w.Printer("001");
                w.Run("form:MainForm", Run, "waitfile:" + w.Root + "/001.txt=加急",
                    "waitfile:" + Path.Combine(w.Work, "PrintLog", "printerThread001", System.DateTime.Now.ToString("yyyyMMdd") + ".txt") + "=退出打印循环", "exit");
                string dir = Path.Combine(w.Work, "PrintLog_Print", "printerThread001"), today = System.DateTime.Now.ToString("yyyyMMdd");
                // a bill waiting again, printed after today's logs were first collected
                w.Card("1")["isPrint"] = "F";
                w.Card("1")["descript"] = "回锅肉";
                // Before pressing 运行, the step waits for today's log copy in PrintLog_Print to
                // hold 退出打印循环, which shows that the start-up collection has already run.
                w.Run("form:MainForm", "waitfile:" + Path.Combine(dir, today + ".txt") + "=退出打印循环", Run, "waitfile:" + w.Root + "/001.txt=回锅肉", "sleep:3000", "exit");
                string collected = w.Log("PrintLog_Print", "printerThread001");
                Assert.Contains("检测到打印任务", collected);
                Assert.Contains("小单实例化：accnt=P261210001 changed=F dish=宫保鸡丁", collected);
                // the next start of the same day collects today's logs again
                w.Run("form:MainForm", "waitfile:" + Path.Combine(dir, today + ".txt") + "=dish=回锅肉", "exit");
                Assert.Contains("小单实例化：accnt=P261210001 changed=F dish=回锅肉", w.Log("PrintLog_Print", "printerThread001"));
                // The exception log folder for the thread is created alongside the other log
                // folders.
                Assert.True(Directory.Exists(Path.Combine(w.Work, "PrintLog_PrintException", "printerThread001")));
                foreach (string day in new[] { "20261101", "20261102", "20261103" })
                    File.WriteAllText(Path.Combine(dir, day + ".txt"), "");
                // Points the log helpers at this World's work folder before pruning.
                dbHelper.SysEnviroment.currentDirectory = w.Work;
                // Keeps the 2 newest files, so from 20261101, 20261102, 20261103 and today's file
                // only 20261103 and today remain.
                dbHelper.LogManage.manageLogFiles(dbHelper.SysEnviroment.logPrintDir, 2);
                Assert.Equal(new[] { "20261103.txt", today + ".txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f).ToArray());
            }
        }

        [Fact]
        public void J3_OfflinePrinterBillsGoToTheBackupPrinter()
        {
            using (World w = new World())
            {
                // Only 002 is started, so 001 is offline and its bills go to 002 marked 备打.
                w.Printer("002");
                w.Run("form:MainForm", Run, "waitfile:" + w.Root + "/002.txt=鱼香肉丝", "sleep:2000", "exit");
                string cold = w.Printed("002");
                Assert.Contains("备打\n", cold);
                Assert.Contains("宫保鸡丁", cold);
                Assert.Equal("T", (string)w.Card("1")["isPrint"]);
            }
        }

        [Fact]
        public void J3_TicketFailingInSyncIsMarkedForReprintAndReprintedOnTheBackup()
        {
            // Removes the second dish card from the data before the run.
            using (World w = new World(d => ((JArray)d["dishcards"]).RemoveAt(1)))
            {
                EscPosPrinter.Printer hot = w.Printer("001");
                w.Printer("002");
                int code;
                w.Run(out code, (p, l) =>
                {
                    WaitFor(() => w.Printed("001").Contains("宫保鸡丁"));
                    // Once 宫保鸡丁 has reached 001, the printer reports paper out, so that ticket
                    // fails its sync check and is reprinted on the backup 002 as 补打 备打.
                    hot.State = "paperout";
                }, "form:MainForm", Run, "waitfile:" + w.Root + "/002.txt=补打", "sleep:2000", "exit");
                Assert.Contains("A01 大厅\n补打\n备打\nP261210001\n点菜员：W01  人数：4\n--------------------------------\n宫保鸡丁", w.Printed("002"));
                Assert.Equal("T", (string)w.Card("1")["isPrint"]);
                // The reprinted card keeps isPrint T and has type 2.
                Assert.Equal("2", (string)w.Card("1")["type"]);
            }
        }

        [Fact]
        public void J4_StatesShownAndPosted()
        {
            using (World w = new World())
            {
                w.Printer("001", "paperout");
                w.Printer("002");
                var lines = w.Run("form:MainForm", Run, "waitfile:" + w.Root + "/002.txt=加急", "sleep:3000", "labels:MainForm.gbStatus", "exit");
                Assert.Contains("label 缺纸", lines);
                Assert.Contains("label 联机", lines);
                // The posted state of 001 is 3 for paper out and that of 002 is 0 for online.
                Assert.Equal("3", (string)w.Backend.Data["printers"][0]["sta"]);
                Assert.Equal("0", (string)w.Backend.Data["printers"][1]["sta"]);
            }
        }

        [Fact]
        public void J5_UnprintedAndPrintedListsAndBackendOffline()
        {
            using (World w = new World())
            {
                // Marks the second card printed so the printed list has exactly one row.
                w.Backend.Data["dishcards"][1]["isPrint"] = "T";
                int code;
                // At the first stdin step the callback stops the back end and then lets the
                // program go on, so the later read sees dbNetStatus Offline.
                var lines = w.Run(out code, (p, l) => { World.WaitReady(p, l, 1); w.Backend.Stop(); p.StandardInput.WriteLine(); },
                    "form:MainForm", Run, "waittext:MainForm.dbNetStatus=Online", "sleep:7000", "rows:MainForm.dgvUnPrinted", "rows:MainForm.dgvPrinted",
                    "stdin", "waittext:MainForm.dbNetStatus=Offline", "rows:MainForm.dgvUnPrinted", "exit");
                // Seven unprinted rows; 宫保鸡丁 appears twice, as 普通分单 and as 厨房消息.
                Assert.Contains("rows MainForm.dgvUnPrinted|7", lines);
                Assert.Contains(lines, l => l.StartsWith("row P261210001|A01|001|1001|宫保鸡丁|微辣|普通分单|"));
                Assert.Contains(lines, l => l.StartsWith("row P261210001|A01|001|1001|宫保鸡丁|加急|厨房消息|"));
                Assert.Contains("rows MainForm.dgvPrinted|1", lines);
                Assert.Contains(lines, l => l.StartsWith("row P261210001|A01|001|1002|鱼香肉丝|"));
                // With the back end offline, the unprinted list is emptied.
                Assert.Contains("rows MainForm.dgvUnPrinted|0", lines);
            }
        }
    
        [Fact]
        public void J6_PauseStopsPrintingAndResumeRestartsIt()
        {
            using (World w = new World())
            {
                w.Printer("001");
                w.Printer("002");
                string printedWhilePaused = null;
                int code;
                var lines = w.Run(out code, (p, l) =>
                {
                    World.WaitReady(p, l, 1);
                    JObject card = (JObject)w.Card("4").DeepClone();
                    // A copy of card 4 becomes a new unprinted card 7 for menu P261210003 with the
                    // dish 口水鸡, added while printing is paused.
                    card["id"] = "7"; card["accnt"] = "P261210003"; card["descript"] = "口水鸡"; card["isPrint"] = "F"; card["times"] = "0"; card["pNumber1"] = "1";
                    lock (w.Backend.Data) ((JArray)w.Backend.Data["dishcards"]).Add(card);
                    p.StandardInput.WriteLine();
                    // The second stdin step follows an 8 second sleep, so the paused program has
                    // had time to print if it would.
                    World.WaitReady(p, l, 2);
                    printedWhilePaused = w.Printed("002");
                    p.StandardInput.WriteLine();
                }, "form:MainForm", Run, "waitfile:" + w.Root + "/002.txt=夫妻肺片", "sleep:1000", "click:MainForm.buttonX1", "text:MainForm.buttonX1",
                   "stdin", "sleep:8000", "stdin", "click:MainForm.buttonX1", "text:MainForm.buttonX1", "waitfile:" + w.Root + "/002.txt=口水鸡", "exit");
                Assert.Contains("text MainForm.buttonX1|恢复打印", lines);
                Assert.Contains("text MainForm.buttonX1|暂停打印", lines);
                // While paused, 002 must not receive 口水鸡; after resume it must.
                Assert.DoesNotContain("口水鸡", printedWhilePaused);
                Assert.Contains("口水鸡", w.Printed("002"));
            }
        }

        [Fact]
        public void J7_IntervalsClampedPostedAndApplied()
        {
            using (World w = new World())
            {
                // 99 is above the limit and is clamped to 60 after the message box, while 30 is in
                // range and is accepted on leave.
                var lines = w.Run("form:MainForm", Run, "waittext:MainForm.dbNetStatus=Online",
                    "set:MainForm.tbUnPrintInterval=99", "key:MainForm.tbUnPrintInterval=Enter", "msg:OK", "text:MainForm.tbUnPrintInterval",
                    "set:MainForm.tbStateInterval=30", "leave:MainForm.tbStateInterval", "sleep:500", "text:MainForm.tbStateInterval", "exit");
                Assert.Contains("msg |未打印刷新时间间隔最大60秒！最小5秒！", lines);
                Assert.Contains("text MainForm.tbUnPrintInterval|60", lines);
                Assert.Contains("text MainForm.tbStateInterval|30", lines);
                // Both intervals are posted to print server 0 as printFreshen and staFreshen.
                Assert.Equal("60", (string)w.Backend.Data["printServers"][0]["printFreshen"]);
                Assert.Equal("30", (string)w.Backend.Data["printServers"][0]["staFreshen"]);
            }
        }

        [Fact]
        public void J8_PrinterStatisticsOnHoverAndDoubleClick()
        {
            using (World w = new World())
            {
                w.Printer("001");
                w.Printer("002");
                // Hovers and double-clicks the [001] label, then closes MainForm and confirms the
                // login; with no exit step, the program ends by itself within the five second
                // sleep.
                var lines = w.Run("form:MainForm", Run, "waitfile:" + w.Root + "/001.txt=加急", "sleep:2000",
                    "hover:MainForm.gbStatus=[001]", "dblclick:MainForm.gbStatus=[001]", "msg:OK",
                    "close:MainForm", "msg:Yes", "click:Login.btnOK", "sleep:5000");
                // The tooltip lines are joined with '/'; three normal tickets and an abnormal rate
                // of 0.00% are expected.
                Assert.Contains(lines, l => l.StartsWith("tip ") && l.Contains("编号：001/") && l.Contains("正常：3 张/") && l.Contains("异常率：0.00%"));
                Assert.Contains(lines, l => l.StartsWith("msg [001]热菜 统计（参考）：|") && l.Contains("正常：3 张"));
                // saved when the program exits
                string ip = ((string)w.Data["printers"][0]["ipAddr"]).Replace('.', '-');
                Assert.Contains("SuccessTask=\"3\"", w.ReadFile("Log/Collection/001[" + ip + "].xml"));
            }
        }
    }
}
