/*
 * Drives the settings dialog and the ticket-format dialog in a child run of the program, then
 * checks the JSON files the dialogs save. Each step names a form and control, optionally with a
 * value, and the msg steps answer the message boxes in the order they appear.
 */
using System.Collections;
using System.IO;
using Xunit;

namespace APP31.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void J9_BasicSettingsSavedToSettingJson()
        {
            using (World w = new World())
            {
                var lines = w.Run("form:MainForm", "click:MainForm.基本设置ToolStripMenuItem", "form:SysoptionConfig",
                    "set:SysoptionConfig.textBox8=10", "set:SysoptionConfig.khzIntegerInput=3", "set:SysoptionConfig.cbPrtEnName=true",
                    "set:SysoptionConfig.sideBar1.price=false", "click:SysoptionConfig.panelEx3", "msg:OK", "form:MainForm", "exit");
                Assert.Contains("msg 提示|保存成功，立即生效！", lines);
                string setting = w.ReadFile("setting.json");
                Assert.Contains("\"logSaveDays\": \"10\"", setting);
                Assert.Contains("\"hzPrintLows\": \"3\"", setting);
                Assert.Contains("\"hdPrintLows\": \"0\"", setting);
                Assert.Contains("\"isPrintEnName\": \"T\"", setting);
                Assert.Contains("\"kitchenDetailForm\": \"name#number#unit\"", setting);
                Assert.DoesNotContain("msg open", lines);
                // a change closed without 保存 is offered for saving
                lines = w.Run("form:MainForm", "click:MainForm.基本设置ToolStripMenuItem", "form:SysoptionConfig",
                    "set:SysoptionConfig.textBox8=12", "close:SysoptionConfig", "msg:Yes", "msg:OK", "form:MainForm", "exit");
                // Closing raises the 是否保存? prompt, msg:Yes saves, and the following msg:OK answers
                // the next box, which is how 12 reaches setting.json.
                Assert.Contains("msg 提示|是否保存?", lines);
                Assert.Contains("\"logSaveDays\": \"12\"", w.ReadFile("setting.json"));
            }
        }

        [Fact]
        public void J10_TicketFormatSavedWhereGetHtFormatListReadsIt()
        {
            using (World w = new World())
            {
                // cellset puts 2210 into row 13, column 1 of dgvLines while 清单总单 is the selected
                // bill type.
                var lines = w.Run("form:MainForm", "click:MainForm.小单格式ToolStripMenuItem", "form:FormatCtrl",
                    "set:FormatCtrl.cbBill=清单总单", "cellset:FormatCtrl.dgvLines=13,1,2210", "set:FormatCtrl.tbBarHeight=60",
                    "click:FormatCtrl.btnSave", "msg:OK", "exit");
                Assert.Contains("msg 提示|保存成功，立即生效！", lines);
                // Only Style/2.json changes, and Style/F.json keeps the default 1100.
                Assert.Contains("\"dishes\": \"2210\"", w.ReadFile("Style/2.json"));
                Assert.Contains("\"dishes\": \"1100\"", w.ReadFile("Style/F.json"));
                // Loading in this process reads the file the dialog wrote, which shows that
                // getHtFormatList maps Style/2.json to ListDish.
                w.InitInProcess();
                Hashtable list = (Hashtable)dbHelper.SysEnviroment.htFormatList[dbHelper.FormType.ListDish];
                Assert.Equal("2210", list["dishes"]);
                Assert.Equal("60", list["barcodePrint_Hei"]);
            }
        }
    }
}
