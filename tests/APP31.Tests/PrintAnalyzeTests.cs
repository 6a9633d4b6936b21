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
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "app31-db-" + Process.GetCurrentProcess().Id);
        public const int Port = 13307;

        public PosDatabase()
        {
            using (Process p = Process.Start("bash", "\"" + Path.Combine(World.Repo, "004_PrintAnalyze/pos-db.sh") + "\" \"" + Dir + "\" " + Port))
                p.WaitForExit();
        }

        public void Dispose()
        {
            Process.GetProcessById(int.Parse(File.ReadAllText(Path.Combine(Dir, "mariadbd.pid")).Trim())).Kill();
        }
    }

    public class PrintAnalyzeTests : IClassFixture<PosDatabase>
    {
        [Fact]
        public void J13_AnalysisWindowListsMenusAndPrintersAndReportsRefusedSearches()
        {
            using (World w = new World())
            {
                JObject conf = JObject.Parse(w.ReadFile("conf.json"));
                conf["dbserver"] = "127.0.0.1";
                conf["dbserverport"] = PosDatabase.Port.ToString();
                w.WriteFile("conf.json", conf.ToString());
                var lines = w.Run("form:MainForm", "click:MainForm.厨打分析ToolStripMenuItem", "form:PrintAnalyze", "items:PrintAnalyze.comboBox1",
                    "click:PrintAnalyze.buttonX1", "items:PrintAnalyze.comboBox2", "text:PrintAnalyze.label1",
                    "set:PrintAnalyze.comboBox2=P2612", "click:PrintAnalyze.buttonX3", "msg:OK",
                    "set:PrintAnalyze.textBox2=select", "click:PrintAnalyze.buttonX2", "msg:OK", "set:PrintAnalyze.textBox2=",
                    "set:PrintAnalyze.comboBox2=P261210001", "click:PrintAnalyze.buttonX3", "msg:OK", "form:PrintAnalyze", "exit");
                Assert.Contains("item 001 热菜", lines);
                Assert.Contains("item 005 饮品", lines);
                Assert.Contains("item P261210002", lines);
                Assert.Contains("item P261210001", lines);
                Assert.DoesNotContain("item P261209001", lines);
                Assert.Contains("text PrintAnalyze.label1|共 2 个主单", lines);
                Assert.Contains("msg 错误！|主单号不正确！", lines);
                Assert.Contains("msg 错误|菜名不合法！", lines);
                // the dish card query is Sybase SQL: MariaDB refuses it and the window says so, and stays
                Assert.Contains(lines, l => l.StartsWith("msg 错误|MySql.Data.MySqlClient.MySqlException"));
                Assert.Equal(2, lines.FindAll(l => l == "form PrintAnalyze|厨打分析").Count);
            }
        }
    }
}
