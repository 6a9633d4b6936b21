/*
 * Starts the program as a child process in a fresh World and checks startup, shutdown and tray
 * behaviour from its printed lines and the files it leaves. A first start writes the default ESC,
 * Style and setting files. A missing conf.json leads to the printer test form, and closing the
 * main window takes a confirmation followed by a login. The auto-start setting is checked against
 * the registry file that MONO_REGISTRY_PATH places under the test folder.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace APP31.Tests
{
    public class StartTests
    {
        [Fact]
        public void J1_StartWritesDefaultsReadsSettingsAndOpensMainFormWithStation()
        {
            using (World w = new World())
            {
                var lines = w.Run("form:MainForm", "exit");
                // The id is computed in the test process, which runs on the same machine as the
                // child, so the window title must carry the same station id.
                string station = dbHelper.Common.getSysPcid(dbHelper.Common.getAllPcIp()[0]);
                Assert.Contains("form MainForm|APP31(" + station + ")", lines);
                Assert.Contains("<OverCheck>", w.ReadFile("ESC/Default.xml"));
                Assert.Contains("<InitActive>", w.ReadFile("ESC/NewBeiYang.xml"));
                // All nine style files receive the same default dishes value.
                foreach (string f in new[] { "F", "H", "C", "1", "2", "3", "4", "5", "9" })
                    Assert.Contains("\"dishes\": \"1100\"", w.ReadFile("Style/" + f + ".json"));
                Assert.Contains("\"dishPrintTimes\": \"2\"", w.ReadFile("setting.json"));
                // the log collection thread ran
                Assert.Contains("开始收集打印异常信息", w.Log("PrintLog", "日志收集"));
            }
        }

        [Fact]
        public void J1_WithoutConfJsonAsksAndYesOpensPrinterTest()
        {
            using (World w = new World())
            {
                File.Delete(w.FileName("conf.json"));
                var lines = w.Run("msg:Yes", "msg:OK", "form:PrinterTest", "exit");
                Assert.Contains("msg 提示|无法连接上数据库!点[是]进入测试环境,点[否]退出?", lines);
                Assert.Contains("form PrinterTest|打印测试", lines);
                int code;
                // A second start answers No to the same prompt, and it must end with exit code 0
                // and without a main returned line.
                lines = w.Run(out code, null, "msg:No");
                Assert.Equal(0, code);
                Assert.DoesNotContain("main returned", lines);
            }
        }

        [Fact]
        public void J14_ExitAsksThenNeedsLoginOk()
        {
            using (World w = new World())
            {
                int code;
                // There are three close attempts: No keeps the window, Yes followed by login
                // cancel keeps it too, and Yes followed by login OK ends the program.
                var lines = w.Run(out code, null, "form:MainForm", "close:MainForm", "msg:No", "form:MainForm",
                    "close:MainForm", "msg:Yes", "click:Login.btnCancel", "form:MainForm",
                    "close:MainForm", "msg:Yes", "click:Login.btnOK", "sleep:5000", "text:MainForm.dbNetStatus");
                Assert.Equal(0, code);
                Assert.Equal(3, lines.Count(l => l.StartsWith("msg 提示|是否马上关闭 [APP31]?")));
                Assert.Equal(3, lines.Count(l => l.StartsWith("form MainForm|")));
                Assert.DoesNotContain(lines, l => l.StartsWith("text") || l.StartsWith("timeout"));
            }
        }

        [Fact]
        public void J16_AutoStartSettingAddsAndRemovesTheRunValue()
        {
            using (World w = new World())
            {
                string values = Path.Combine(w.Root, "reg/LocalMachine/software/microsoft/windows/currentversion/run/values.xml");
                w.Run("form:MainForm", "exit");
                // The first run wrote setting.json with isAutoStart set to F, and switching it to
                // T makes the next start add the Run value.
                w.WriteFile("setting.json", w.ReadFile("setting.json").Replace("\"isAutoStart\": \"F\"", "\"isAutoStart\": \"T\""));
                var lines = w.Run("msg:OK", "form:MainForm", "exit");
                Assert.Contains(lines, l => l.StartsWith("msg 信息|开启【厨打程序开机自启动】功能成功！"));
                Assert.Contains("APP31.exe", File.ReadAllText(values));
                // started from another folder (as Windows starts the Run value): its files are still found in the folder of the Run value
                File.WriteAllText(w.FileName("APP31.exe"), "");
                w.RunDir = Directory.CreateDirectory(Path.Combine(w.Root, "elsewhere")).FullName;
                lines = w.Run("form:MainForm", "exit");
                // RunDir is reset so that later runs start in Work again.
                w.RunDir = null;
                Assert.Contains(lines, l => l.StartsWith("form MainForm|APP31("));
                // The setting is still T, which shows that setting.json was found even though the
                // program started in another folder.
                Assert.Contains("\"isAutoStart\": \"T\"", w.ReadFile("setting.json"));
                w.WriteFile("setting.json", w.ReadFile("setting.json").Replace("\"isAutoStart\": \"T\"", "\"isAutoStart\": \"F\""));
                lines = w.Run("msg:OK", "form:MainForm", "exit");
                Assert.Contains("msg 提示|关闭【厨打程序开机自启动】功能成功！", lines);
                Assert.DoesNotContain("APP31", File.ReadAllText(values));
            }
        }
    
        [Fact]
        public void J15_TrayIconClickHidesAndShowsTheWindowWithItsBoard()
        {
            using (World w = new World())
            {
                w.WriteFile("temp", "Y");
                // waittext holds the later steps until gbStatus shows 共计, so the tray clicks act
                // on a loaded board.
                var lines = w.Run("form:MainForm", "waittext:MainForm.gbStatus=共计", "click:MainForm.notifyIcon1", "sleep:300", "visible:MainForm",
                    "click:MainForm.notifyIcon1", "form:MainForm", "sleep:1000", "visible:MainForm.panel1", "labels:MainForm.gbStatus", "exit");
                Assert.Contains("visible MainForm|False", lines);
                // There are two form lines: the first from startup and the second from when the
                // second click shows the window again.
                Assert.Equal(2, lines.FindAll(l => l.StartsWith("form MainForm|")).Count);
                // Mono creates the window again when ShowInTaskbar changes: the board stays, 运行 is not called again
                Assert.Contains("visible MainForm.panel1|True", lines);
                Assert.Contains("label [001]热菜", lines);
                Assert.DoesNotContain("msg open", lines);
            }
        }
    }
}
