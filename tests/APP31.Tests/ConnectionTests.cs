/*
 * Exercises the printer connections against simulated printers kept by World. The Beiyang network
 * API in modes 1 and 3 is driven directly through PrinterVirtual and the PrinterTest window is
 * driven through Driver steps run by World.Run. Each test holds its World in a using block and
 * checks what the simulated printer received and the lines the program printed.
 */
using DataEng;
using dbHelper;
using PrintCore;
using Xunit;

namespace APP31.Tests
{
    /// <summary>Beiyang's network API (modes 1 and 3), serial printers (mode 2) and PrinterTest's Beiyang functions.</summary>
    public class ConnectionTests
    {
        /// <summary>
        /// Two cases: code 003 with mode 1 must give the BYApiCrtSock connect type, and code 004
        /// with mode 3 must give BYApiReadPort. The mode is the eleventh argument of
        /// PrinterVirtual.
        /// </summary>
        [Theory]
        [InlineData("003", "1", "BYApiCrtSock")]
        [InlineData("004", "3", "BYApiReadPort")]
        public void BeiyangApi_PrintsATicketAndReadsTheState(string code, string mode, string connection)
        {
            using (World w = new World())
            {
                // The simulated printer for this code starts online; its Activated flag and
                // printed text are checked further down.
                EscPosPrinter.Printer printer = w.Printer(code, "online");
                w.InitInProcess();
                // Picks the printers row that matches the code: 003 reads index 2 and 004 reads
                // index 3.
                string ip = (string)w.Data["printers"][code == "003" ? 2 : 3]["ipAddr"];
                PrinterVirtual pv = new PrinterVirtual(code, "面点", ip, "T3", "", true, true, true, false, false, mode, "1");
                Assert.Equal(connection, pv.printer.connectType.ToString());
                pv.printer.connectToPrinter();
                // the anti-loss key holds bytes above 127
                pv.printer.prtSendCMD(pv.printer.printerCMD["InitActive"].ToString());
                // Polls up to 50 times at 20 ms, about one second, because activation reaches the
                // simulated printer asynchronously.
                for (int i = 0; i < 50 && !printer.Activated; i++) System.Threading.Thread.Sleep(20);
                Assert.True(printer.Activated);
                Assert.Equal("联机", pv.printer.errState(pv.printer.getPrtStateBytes()));
                // A one-dish list for the table B02 包厢, printed through the connection opened
                // above.
                new PrinterList(new[] { new Dishes("7", 1, "4001", "小笼包", "1", "笼", "22", "", "") }, pv, "3", false, false, FormType.ListDish,
                    "P261210002", "B02 包厢", "", "", "", "", "", "", "", "", "", "谢谢惠顾", "", "").printList();
                pv.printer.printerDisconnect();
                // The expected text is the header, then a 32-dash rule, then the dish line with
                // quantity 1, unit 笼 and price 22.
                Assert.Contains("3\nB02 包厢\n--------------------------------\n小笼包              1 笼    22\n", w.Printed(code));
                Assert.Contains("[cut]", w.Printed(code));
            }
        }

        [Fact]
        public void BeiyangApi_FailedConnectionsReleaseTheirSockets()
        {
            using (World w = new World())
            {
                w.InitInProcess();
                PrinterVirtual pv = new PrinterVirtual("003", "面点", "127.0.0.99", "T3", "", true, true, true, false, false, "1", "1");
                // Counts this process's open descriptors through /proc/self/fd, so the test
                // depends on Linux.
                int before = System.IO.Directory.GetFiles("/proc/self/fd").Length;
                for (int i = 0; i < 5; i++)
                    Assert.Throws<ConnectException>(() => pv.printer.connectToPrinter());
                // Five failed connects must not leave five new descriptors; a bound below before +
                // 5 tolerates one stray descriptor opened meanwhile.
                Assert.True(System.IO.Directory.GetFiles("/proc/self/fd").Length < before + 5);
            }
        }

        [Fact]
        public void SerialPrinter_PrinterTestConnectsPrintsAndReadsStateOnCom1()
        {
            using (World w = new World())
            {
                w.Serial("005");
                // Chooses model 1@T1, the connection entry starting with [2] and port COM1, then
                // connects, prints, reads the state and dumps listBox1, where each result is
                // logged.
                var lines = w.Run("form:MainForm", "click:MainForm.打印测试ToolStripMenuItem", "form:PrinterTest",
                    "set:PrinterTest.comboBox1=1@T1", "set:PrinterTest.comboBox2=[2]", "set:PrinterTest.comboBox3=COM1",
                    "click:PrinterTest.bt_conPrt", "click:PrinterTest.button9", "click:PrinterTest.button3", "items:PrinterTest.listBox1", "exit");
                Assert.Contains(lines, l => l.EndsWith("连接成功!"));
                Assert.Contains(lines, l => l.EndsWith("打印正常"));
                Assert.Contains(lines, l => l.EndsWith("显示状态-> 联机"));
                Assert.Contains("卤水拼盘", w.Printed("005"));
            }
        }

        [Fact]
        public void PrinterTest_BeiyangFunctionsReachThePrinter()
        {
            using (World w = new World())
            {
                // Printer 003 starts in the forbidden state; the steps must bring it online.
                EscPosPrinter.Printer printer = w.Printer("003", "forbidden");
                string ip = (string)w.Data["printers"][2]["ipAddr"];
                var lines = w.Run("form:MainForm", "click:MainForm.打印测试ToolStripMenuItem", "form:PrinterTest",
                    "set:PrinterTest.comboBox1=3@T3", "set:PrinterTest.comboBox2=[4]", "set:PrinterTest.tb_ip=" + ip,
                    "click:PrinterTest.bt_conPrt", "click:PrinterTest.button2", "click:PrinterTest.bt_conPrt",
                    "click:PrinterTest.button4", "click:PrinterTest.button6", "click:PrinterTest.button5", "items:PrinterTest.listBox1", "exit");
                Assert.True(printer.Activated);
                Assert.Equal("online", printer.State);
                Assert.False(printer.ForbidCleared);
                Assert.True(printer.Asb);
                Assert.Contains(lines, l => l.EndsWith("自动状态返回功能启动成功！"));
                // Exactly three of the button actions must log 命令执行成功！.
                Assert.Equal(3, lines.FindAll(l => l.EndsWith("命令执行成功！")).Count);
            }
        }
    }
}
