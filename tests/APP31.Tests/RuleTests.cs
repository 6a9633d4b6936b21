/*
 * Exercises the printing layer without the GUI. InitInProcess loads settings, formats and the
 * back-end address into the static SysEnviroment of this test process. PrinterVirtual and
 * PrinterList then send tickets over a real connection to a printer started by World, and its
 * output file is compared with the expected text. The decoder tests give errState four status
 * bytes per row and need no connection. The Common tests pin small parsing helpers, and the last
 * two check how loading reacts to a changed address and to an unreadable style file.
 */
using System.Collections;
using DataEng;
using dbHelper;
using PrintCore;
using Xunit;

namespace APP31.Tests
{
    /// <summary>Ticket layout and sending (PrinterList), state decoding and the helpers they rest on.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Fixes every PrinterList argument except the dishes, the printer and the form type: 7,
        /// A01 大厅 and 谢谢惠顾 are the lines the expected ticket text below is built from, and the
        /// other strings are empty.
        /// </summary>
        private static PrinterList Bill(PrinterVirtual pv, FormType type, params Dishes[] dishes)
        {
            return new PrinterList(dishes, pv, "7", false, false, type, "P261210001", "A01 大厅", "", "", "", "", "", "", "", "", "",
                "谢谢惠顾", "", "");
        }

        [Fact]
        public void PrinterList_SplitBillReachesPrinterInItsLayout()
        {
            using (World w = new World())
            {
                // The printer has to be listening before PrinterVirtual connects, and its address
                // is taken from w.Data, the list World wrote for the back end.
                w.Printer("001");
                w.InitInProcess();
                PrinterVirtual pv = new PrinterVirtual("001", "热菜", (string)w.Data["printers"][0]["ipAddr"], "T1", "", true, true, true, false, false, "1", "1");
                // printList needs the connection opened here, and the output file is read only
                // after printerDisconnect.
                pv.printer.connectToPrinter();
                PrinterList list = Bill(pv, FormType.FDish, new Dishes("1", 1, "1001", "宫保鸡丁", "1", "份", "38", "微辣", "Kung Pao Chicken"));
                list.printList();
                pv.printer.printerDisconnect();
                // The dish line pads the name, quantity, unit and price into columns, the note
                // follows, then the totals, the footer and the [cut] line.
                Assert.Equal("7\nA01 大厅\n--------------------------------\n宫保鸡丁           1 份    38\n微辣\n"
                    + "--------------------------------\n数量：1 份      总价：38 元\n谢谢惠顾\n\n[cut]\n\n", w.Printed("001"));
                Assert.Equal(0, list.dishes[0].pNumber);
                // a kitchen message counts its dish in the totals it prints
                pv.printer.connectToPrinter();
                Bill(pv, FormType.CMsg, new Dishes("3", 1, "1001", "宫保鸡丁", "1", "份", "38", "加急", "")).printList();
                pv.printer.printerDisconnect();
                Assert.Contains("加急\n--------------------------------\n数量：1 份      总价：38 元\n", w.Printed("001"));
            }
        }

        [Fact]
        public void PrinterList_ListBillHonoursBlankLinesEnglishNamesAndHidesPriceWithoutSet1()
        {
            using (World w = new World())
            {
                w.Printer("001");
                w.InitInProcess();
                SysEnviroment.fdPrintLows = 2;
                SysEnviroment.isPrintEnName = true;
                PrinterVirtual pv = new PrinterVirtual("001", "热菜", (string)w.Data["printers"][0]["ipAddr"], "T1", "", true, false, false, false, false, "1", "1");
                pv.printer.connectToPrinter();
                Bill(pv, FormType.ListDish, new Dishes("1", 2, "1001", "宫保鸡丁", "1", "份", "38", "微辣", "Kung Pao Chicken"),
                    new Dishes("2", 1, "1002", "鱼香肉丝", "2", "份", "32", "", "")).printList();
                pv.printer.printerDisconnect();
                string printed = w.Printed("001");
                // two copies of the first dish: two tickets; blank lines after each dish; no price, no notes (set2 off)
                Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(printed, "\\[cut\\]").Count);
                Assert.Contains("宫保鸡丁           1 份\nKung Pao Chicken\n \n \n鱼香肉丝           2 份\n \n \n", printed);
                Assert.DoesNotContain("38", printed);
                Assert.DoesNotContain("微辣", printed);
            }
        }

        [Theory]
        [InlineData(new byte[] { 0, 0, 0, 0 }, "脱机")]
        [InlineData(new byte[] { 22, 26, 18, 18 }, "手动走纸")]
        [InlineData(new byte[] { 22, 22, 18, 18 }, "上盖开启")]
        [InlineData(new byte[] { 22, 50, 18, 114 }, "缺纸")]
        [InlineData(new byte[] { 22, 18, 18, 30 }, "纸将用尽")]
        [InlineData(new byte[] { 18, 18, 18, 18 }, "有线箱开")]
        [InlineData(new byte[] { 22, 18, 82, 18 }, "电压问题")]
        [InlineData(new byte[] { 22, 18, 50, 18 }, "不可恢复错误")]
        [InlineData(new byte[] { 22, 18, 26, 18 }, "切刀错误")]
        [InlineData(new byte[] { 22, 18, 18, 18 }, "联机")]
        [InlineData(new byte[] { 22, 18, 19, 18 }, "其它")]
        public void DefaultPrinter_DecodesStateBytes(byte[] state, string expected)
        {
            // errState uses only the bytes it is given, because the printer object is built with
            // null arguments and never connected.
            Assert.Equal(expected, new PrinterDefault(null, null, null).errState(state));
        }

        [Theory]
        [InlineData(new byte[] { 0, 0, 0, 0 }, "脱机")]
        [InlineData(new byte[] { 0x34, 0, 0, 0x0F }, "上盖开启")]
        [InlineData(new byte[] { 0x14, 0, 0, 0x4F }, "禁止打印")]
        [InlineData(new byte[] { 0x14, 0, 3, 0x0F }, "纸将用尽")]
        [InlineData(new byte[] { 0x14, 0, 0x0C, 0x0F }, "缺纸")]
        [InlineData(new byte[] { 0x54, 0, 0, 0x0F }, "手动走纸")]
        [InlineData(new byte[] { 0x14, 8, 0, 0x0F }, "切刀错误")]
        [InlineData(new byte[] { 0x14, 0, 0x20, 0x0F }, "打印未完成")]
        [InlineData(new byte[] { 0x04, 0, 0, 0x0F }, "状态异常")]
        [InlineData(new byte[] { 0x14, 0, 0, 0x0F }, "联机")]
        [InlineData(new byte[] { 0x14, 0, 0x40, 0 }, "联机")]
        [InlineData(new byte[] { 0x14, 1, 0, 0x0F }, "其它")]
        public void BeiyangPrinter_DecodesStateBytes(byte[] state, string expected)
        {
            // The two 联机 rows differ in the third and fourth bytes but decode the same way.
            Assert.Equal(expected, new PrinterNewBY(null, null, null).errState(state));
        }

        [Theory]
        [InlineData(new byte[] { 22, 18, 18, 30 }, "纸将用尽")]
        [InlineData(new byte[] { 30, 18, 18, 18 }, "手动走纸")]
        [InlineData(new byte[] { 22, 18, 18, 18 }, "联机")]
        public void EpsonPrinter_DecodesStateBytes(byte[] state, string expected)
        {
            Assert.Equal(expected, new PrinterEpson(null, null, null).errState(state));
        }

        [Fact]
        public void CheckBytes_MapsListedStatesWhateverTheirOrder()
        {
            // Splitting on '#' gives two entries: 20,0,0,15 and 0,0,15,15;20,0,0,15.
            string[] states = "20,0,0,15#0,0,15,15;20,0,0,15".Split('#');
            byte[] remapped = { 15, 0, 15, 0 };
            // checkBytes rewrites the array in place, and 15,0,15,0, which holds the bytes of
            // 0,0,15,15 in another order, comes out as 20,0,0,15.
            Common.checkBytes(remapped, states);
            Assert.Equal(new byte[] { 20, 0, 0, 15 }, remapped);
            byte[] listed = { 0, 15, 0, 20 };
            // 0,15,0,20 is 20,0,0,15 reordered, and it is put back in that order.
            Common.checkBytes(listed, states);
            Assert.Equal(new byte[] { 20, 0, 0, 15 }, listed);
            byte[] other = { 20, 0, 64, 15 };
            // 20,0,64,15 matches no listed state in any order, so it is left unchanged.
            Common.checkBytes(other, states);
            Assert.Equal(new byte[] { 20, 0, 64, 15 }, other);
        }

        [Fact]
        public void Common_OrderStrToBoolAndPcid()
        {
            Assert.Equal(new byte[] { 27, 100, 3, 10 }, Common.orderToByteArray(" 27  100 3 10 "));
            Assert.True(Common.strToBool(" t "));
            Assert.False(Common.strToBool("TT"));
            Assert.False(Common.strToBool(null));
            Assert.Equal("1.05", Common.getSysPcid("192.168.1.5"));
            Assert.Equal("2.34", Common.getSysPcid("10.0.12.34"));
            Assert.Equal("0001", Common.getSysPcid("1"));
            Assert.Equal(System.DateTime.Today, Common.getDateTime("").Date);
            Assert.False(Common.checkSqlStr("DROP table"));
        }

        [Fact]
        public void DbHelper_KeepsAnHttpsBackendAddress()
        {
            using (World w = new World())
            {
                // The plain host:port that World wrote becomes an https URL with a trailing slash,
                // and after loading the scheme is kept while the slash is dropped.
                w.WriteFile("conf.json", w.ReadFile("conf.json").Replace("127.0.0.1:" + w.Port, "https://127.0.0.1:" + w.Port + "/"));
                w.InitInProcess();
                Assert.Equal("https://127.0.0.1:" + w.Port, SysEnviroment.dbconf.dbserver);
            }
        }

        [Fact]
        public void GetHtFormatList_UsesDefaultsForABrokenStyleFile()
        {
            using (World w = new World())
            {
                w.InitInProcess();
                // The file is written after InitInProcess, so only the second getHtFormatList call
                // sees the broken content.
                w.WriteFile("Style/3.json", "{ broken");
                SysEnviroment.getHtFormatList();
                Hashtable broken = (Hashtable)SysEnviroment.htFormatList[FormType.KDish];
                // Style/3.json feeds KDish, and its defaults 0000 and 80 take the place of the
                // unreadable content, while FDish, read from its own file, keeps 1100.
                Assert.Equal("0000", broken["dishes"]);
                Assert.Equal("80", broken["barcodePrint_Hei"]);
                Assert.Equal("1100", ((Hashtable)SysEnviroment.htFormatList[FormType.FDish])["dishes"]);
            }
        }
    }
}
