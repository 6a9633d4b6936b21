/*
 * Tests the kitchen print analysis window against a real MariaDB. PosDatabase is an xUnit class
 * fixture, so the server is started once for the whole class with the project's pos-db.sh and is
 * killed through its pid file on Dispose. Each test rewrites its World's conf.json to reach that
 * server, drives PrintAnalyze with Driver steps, and checks the printed lines and the report the
 * window writes to 1.txt.
 */
using System;
using System.Diagnostics;
using System.IO;
using Newtonsoft.Json.Linq;
using Xunit;

namespace APP31.Tests
{
    /// <summary>MariaDB with the shipped schema and sample rows, started by the project's own script.</summary>
    public class PosDatabase : IDisposable
    {
        /// <summary>
        /// The process id keeps concurrent test processes from sharing one data directory.
        /// </summary>
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "app31-db-" + Process.GetCurrentProcess().Id);
        /// <summary>
        /// A fixed port, which UseDatabase copies into conf.json.
        /// </summary>
        public const int Port = 13307;

        public PosDatabase()
        {
            // Passes the quoted script path and directory and then the port; the constructor
            // returns only after the script exits.
            using (Process p = Process.Start("bash", "\"" + Path.Combine(World.Repo, "PrintAnalyze/pos-db.sh") + "\" \"" + Dir + "\" " + Port))
                p.WaitForExit();
        }

        public void Dispose()
        {
            // Reads the server's pid from mariadbd.pid inside Dir and kills that process.
            Process.GetProcessById(int.Parse(File.ReadAllText(Path.Combine(Dir, "mariadbd.pid")).Trim())).Kill();
        }
    }

    public class PrintAnalyzeTests : IClassFixture<PosDatabase>
    {
        /// <summary>Points conf.json at the POS database of the tests (the analysis window reads it).</summary>
        private static void UseDatabase(World w)
        {
            // Only the server and port keys are replaced; every other setting in conf.json keeps
            // its value.
            JObject conf = JObject.Parse(w.ReadFile("conf.json"));
            conf["dbserver"] = "127.0.0.1";
            conf["dbserverport"] = PosDatabase.Port.ToString();
            w.WriteFile("conf.json", conf.ToString());
        }

        [Fact]
        public void J13_AnalysisWindowListsMenusAndPrintersAndRefusesBadInput()
        {
            using (World w = new World())
            {
                UseDatabase(w);
                // Lists the printers, queries the menus, shows the count label, then tries a
                // partial menu number and the dish names select and SELECT, confirming each error
                // box.
                var lines = w.Run("form:MainForm", "click:MainForm.厨打分析ToolStripMenuItem", "form:PrintAnalyze", "items:PrintAnalyze.comboBox1",
                    "click:PrintAnalyze.buttonX1", "items:PrintAnalyze.comboBox2", "text:PrintAnalyze.label1",
                    "set:PrintAnalyze.comboBox2=P2612", "click:PrintAnalyze.buttonX3", "msg:OK",
                    "set:PrintAnalyze.textBox2=select", "click:PrintAnalyze.buttonX2", "msg:OK",
                    "set:PrintAnalyze.textBox2=SELECT", "click:PrintAnalyze.buttonX2", "msg:OK", "exit");
                Assert.Contains("item 001 热菜", lines);
                Assert.Contains("item 005 饮品", lines);
                Assert.Contains("item P261210002", lines);
                Assert.Contains("item P261210001", lines);
                // The listed menus are the two P2612100xx ones; P261209001 must be absent.
                Assert.DoesNotContain("item P261209001", lines);
                Assert.Contains("text PrintAnalyze.label1|共 2 个主单", lines);
                Assert.Contains("msg 错误！|主单号不正确！", lines);
                // Both spellings are refused, so the dish name check ignores case.
                Assert.Equal(2, lines.FindAll(l => l == "msg 错误|菜名不合法！").Count);
            }
        }

        [Fact]
        public void J13_SearchFilterAndReportOfAPrintedDish()
        {
            using (World w = new World())
            {
                // The first run prints on 001 and waits for today's printerThread001 log to reach
                // 退出打印循环, so the analysis below has a complete printing cycle to report.
                w.Printer("001");
                w.Run("form:MainForm", "click:MainForm.运行GToolStripMenuItem", "waitfile:" + w.Root + "/001.txt=加急",
                    "waitfile:" + Path.Combine(w.Work, "PrintLog", "printerThread001", System.DateTime.Now.ToString("yyyyMMdd") + ".txt") + "=退出打印循环", "exit");
                UseDatabase(w);
                w.WriteFile("temp", "N");
                string unprinted = null;
                int code;
                // At the first stdin step the callback saves the report for the never-printed card
                // before the next double click overwrites 1.txt, then lets the program go on.
                var lines = w.Run(out code, (p, l) => { World.WaitReady(p, l, 1); unprinted = w.ReadFile("1.txt"); p.StandardInput.WriteLine(); },
                    "form:MainForm", "click:MainForm.厨打分析ToolStripMenuItem", "form:PrintAnalyze",
                    "set:PrintAnalyze.comboBox2=P261210001", "click:PrintAnalyze.buttonX3", "waittext:PrintAnalyze.label1=查询dish表",
                    "rows:PrintAnalyze.dataGridViewX1", "rows:PrintAnalyze.dataGridViewX2", "rows:PrintAnalyze.dataGridViewX3", "rows:PrintAnalyze.dataGridViewX4",
                    "rows:PrintAnalyze.dataGridViewX5", "rows:PrintAnalyze.dataGridViewX6", "rows:PrintAnalyze.dataGridViewX7", "rows:PrintAnalyze.dataGridViewX8",
                    "set:PrintAnalyze.textBox2=宫保", "rows:PrintAnalyze.dataGridViewX1", "set:PrintAnalyze.textBox2=",
                    "set:PrintAnalyze.comboBox1=005", "click:PrintAnalyze.buttonX2", "text:PrintAnalyze.label1", "items:PrintAnalyze.comboBox2", "set:PrintAnalyze.comboBox1=",
                    "celldblclick:PrintAnalyze.dataGridViewX4=0", "waitfile:" + w.FileName("1.txt") + "=厨打分析结束", "stdin",
                    "celldblclick:PrintAnalyze.dataGridViewX1=0", "waitfile:" + w.FileName("1.txt") + "=菜名：宫保鸡丁", "exit");
                // the bills by changed1 (F B G K H R), all dish cards still waiting, all dishes
                foreach (string grid in new[] { "1|3", "2|1", "3|0", "4|1", "5|1", "6|1", "7|7", "8|3" })
                    Assert.Contains("rows PrintAnalyze.dataGridViewX" + grid, lines);
                // The dish row lists menu, table, dish number, name, quantity, unit, price,
                // changed F, the state 未打印 and the remaining columns.
                Assert.Contains(lines, l => l.StartsWith("row P261210001|A01|1001#1|宫保鸡丁|1.00|份|38.00|F|未打印|0|2.02|W01|001|"));
                // After 宫保 is typed into textBox2, the dish grid keeps a single row.
                Assert.Contains("rows PrintAnalyze.dataGridViewX1|1", lines);
                // This is the report from the second double click, for 宫保鸡丁.
                string report = w.ReadFile("1.txt");
                // the configuration from p_cq_pos_get_printer, pos_plu, pos_station, pos_pccode and pos_kitchen
                Assert.Contains("1. 普通分单打印机：\n\t->001\n2. 菜品总单定义：\n\t->出菜口：T\n\t->厨师长：F\n\t->合并打单：T\n", report);
                Assert.Contains("\t->厨房出单：T\n\t->出菜口：T+1+002\n\t->厨师长：F+0+003\n\t->清单总单：T+1+001\n", report);
                Assert.Contains("\t->出菜口：T+002\n\t->厨师长：T+003\n\t->清单总单：F+004\n", report);
                Assert.Contains("5. 厨房总单定义(打印机编号)：\n\t->出菜口：002\n\t->厨师长：003\n", report);
                // the printing cycle of the dish from its printer thread's log
                Assert.Contains("---打印机编号[001]---主单号[P261210001]---菜名[宫保鸡丁]---打印类型[F]---", report);
                Assert.Contains("进入打印循环", report);
                Assert.Contains("小单实例化：accnt=P261210001 changed=F dish=宫保鸡丁", report);
                // a dish card never printed (厨师长总单 on printer 003)
                Assert.Contains("---打印机编号[003]---主单号[P261210001]---菜名[鱼香肉丝]---打印类型[K]---", unprinted);
                // A card with no printer thread log is reported as 没有打印日志！.
                Assert.Contains("没有打印日志！", unprinted);
                // menus with dish cards on printer 005
                Assert.Contains("text PrintAnalyze.label1|共 1 个主单", lines);
                // With printer 005 selected, the menu list holds only P261210001.
                Assert.Contains("item P261210001", lines);
            }
        }
    }
}
