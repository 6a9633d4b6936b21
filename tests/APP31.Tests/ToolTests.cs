using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace APP31.Tests
{
    public class ToolTests
    {
        [Fact]
        public void J11_PrinterTypeEditedAndSavedOrRefused()
        {
            using (World w = new World())
            {
                int code;
                // Waits for the child's first "ready" (the stdin step) and removes the second
                // printer type from the live back-end data while the form still lists it. Writing
                // a line then lets the driver go on. The lock is needed because the back-end
                // serves requests on other threads.
                var lines = w.Run(out code, (p, l) =>
                {
                    World.WaitReady(p, l, 1);
                    lock (w.Backend.Data) ((JArray)w.Backend.Data["printerTypes"])[1].Remove();
                    p.StandardInput.WriteLine();
                }, "form:MainForm", "click:MainForm.打印机属性ToolStripMenuItem", "form:PrinterAttributes",
                   "cellset:PrinterAttributes.dgvTypes=0,5,24", "click:PrinterAttributes.btnSave", "msg:OK",
                   "stdin", "cellset:PrinterAttributes.dgvTypes=1,5,30", "click:PrinterAttributes.btnSave", "msg:OK", "exit");
                Assert.Contains("msg 提示|保存成功！", lines);
                // The cell edited in row 0 reached the back end as dishlen.
                Assert.Equal("24", (string)w.Backend.Data["printerTypes"][0]["dishlen"]);
                // Saving the row of the removed type is refused by name.
                Assert.Contains("msg 错误|保存失败！打印机类型[T2]不存在", lines);
            }
        }

        [Fact]
        public void J12_PrinterTestConnectsPrintsCutsAndReadsStateButNotWhilePrinting()
        {
            using (World w = new World())
            {
                w.Printer("001");
                // Data is the start snapshot written to data.json, so this matches the address the
                // back end serves.
                string ip = (string)w.Data["printers"][0]["ipAddr"];
                var lines = w.Run("form:MainForm", "click:MainForm.打印测试ToolStripMenuItem", "form:PrinterTest",
                    "click:PrinterTest.bt_conPrt", "msg:OK", "set:PrinterTest.comboBox1=1@T1", "set:PrinterTest.comboBox2=[4]", "set:PrinterTest.tb_ip=" + ip,
                    "click:PrinterTest.bt_conPrt", "click:PrinterTest.button9", "click:PrinterTest.bt_prtStr", "click:PrinterTest.button3",
                    "click:PrinterTest.button10", "msg:OK", "click:PrinterTest.bt_prt", "click:PrinterTest.al_btn", "click:PrinterTest.bt_disCon",
                    "items:PrinterTest.listBox1", "close:PrinterTest",
                    "click:MainForm.运行GToolStripMenuItem", "waittext:MainForm.gbStatus=共计", "click:MainForm.打印测试ToolStripMenuItem", "msg:OK", "exit");
                foreach (string done in new[] { "连接成功!", "打印正常", "第 3 个小单打印正常！", "显示状态-> 联机", "命令执行成功！", "蜂鸣测试执行成功！", "打印机断开成功！" })
                    Assert.Contains(lines, l => l.StartsWith("item ") && l.EndsWith(done));
                Assert.Contains(lines, l => l.StartsWith("msg 状态详细信息|第一字节：/联机/"));
                string printed = w.Printed("001");
                Assert.Contains("0102  冷菜\n补打\n备打\n", printed);
                Assert.Contains("卤水拼盘", printed);
                Assert.Equal(4, System.Text.RegularExpressions.Regex.Matches(printed, "卤水拼盘").Count);
                // The last test click comes after 运行 started the print thread.
                Assert.Contains("msg 提示|打印线程正在运行中，不能发送测试数据！请先暂停打印", lines);
                // connect before a printer type is chosen
                Assert.Contains("msg 错误|请选择打印机类型！", lines);
            }
        }
    }
}
