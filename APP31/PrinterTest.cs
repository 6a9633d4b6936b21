/*
 * Provides a test bench for receipt and kitchen printers. On load it fetches the printer types
 * from the server and fills the selectors. Connecting builds a PrinterVirtual from the IP address,
 * type code, connection digit and COM name, plus a PrinterList of sample dishes whose heading
 * depends on the chosen slip type. The test buttons then act on the shared printerVir.printer and
 * list, and every step is written to the list box and the log through listBoxAdd. buttonONOFF
 * switches between setup mode and test mode, so the test buttons only work after a successful
 * connect and the setup controls come back after a disconnect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using dbHelper;
using DataEng;
using Newtonsoft.Json;
using System.Threading;
using Newtonsoft.Json.Linq;
using System.Net;
using System.IO;
using PrintAnalyze;
using PrintCore;

namespace APP31
{
    public partial class PrinterTest : BaseForm
    {
        /// <summary>
        /// Replaced on each connect and null until the first one; every test button and the
        /// form-closing handler reach the printer through it.
        /// </summary>
        PrinterVirtual printerVir;
        /// <summary>
        /// Sample slip built with printerVir at connect time; both printing tests reuse it,
        /// changing only its id and dish counts.
        /// </summary>
        PrinterList list;
        /// <summary>
        /// Heading passed to PrinterList; connect overwrites it to match formType, and only the
        /// middle segment between the asterisks changes.
        /// </summary>
        string top04 = "P1509230001*普通分单*1";
        /// <summary>
        /// Set by comboBox4 and read only when connecting; buttonONOFF(false) disables comboBox4
        /// afterwards, so the slip type is fixed until the next disconnect.
        /// </summary>
        FormType formType = FormType.FDish;
        /// <summary>
        /// Filled on load from GetPrinterType; comboBox1 shows one "id@code" entry for each
        /// element.
        /// </summary>
        ArrayList PrinterAttrList;

        public PrinterTest()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Any exception inside the try, including a failed server call, shows one error box and
        /// leaves the later selectors unfilled; the defaults and buttonONOFF below still run.
        /// </summary>
        private void PrinterTest_Load(object sender, EventArgs e)
        {
            LogSystem.threadToFile(Thread.CurrentThread.Name, " ");
            LogSystem.threadToFile(Thread.CurrentThread.Name, "进入[" + this.Text + "]窗口...");

            try
            {
                // Makes a synchronous HTTP request, so the form waits for the server before it
                // shows.
                PrinterAttrList = GetPrinterType();
                ArrayList printerTextList = new ArrayList();
                comboBox1.Items.Clear();
                foreach (PrinterAttr pa in PrinterAttrList)
                {
                    // Connect accepts only entries containing '@' and passes the text after it to
                    // PrinterVirtual, so for an entry "5@ABC" the value passed is "ABC".
                    printerTextList.Add(pa.id + "@" + pa.code);
                }
                comboBox1.Items.AddRange(printerTextList.ToArray());

                // At connect, the digit inside the brackets is taken with Substring(1, 1), so
                // "[4]Socket" yields "4"; the activation buttons also check for "[4]".
                comboBox2.Items.Add("[1]网口NewBY1");
                comboBox2.Items.Add("[2]串口");
                comboBox2.Items.Add("[3]网口NewBY2");
                comboBox2.Items.Add("[4]Socket");

                // The bounds 1 and 10 give COM1 through COM9.
                for (int i = 1; i < 10; i++)
                {
                    comboBox3.Items.Add("COM" + i);
                }

                // These texts must match the strings in comboBox4_SelectedIndexChanged exactly;
                // any other text maps to FDish.
                comboBox4.Items.Add("普通分单");
                comboBox4.Items.Add("厨房消息");
                comboBox4.Items.Add("清单总单");
                comboBox4.Items.Add("合并打单");
                comboBox4.Items.Add("传菜总单");

            }
            catch
            {
                MessageBox.Show("界面初始化失败！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            comboBox1.Text = "[1]BTP-M280";
            comboBox2.Text = "[1]新北洋网口";
            comboBox3.Text = "COM1";
            comboBox4.Text = "普通分单";
            // The COM selector starts disabled because only the serial connection type uses it;
            // comboBox2_SelectedIndexChanged turns it back on.
            comboBox3.Enabled = false;

            // Starts in setup mode: the connection fields are enabled and every test button is
            // disabled.
            buttonONOFF(true);
        }

        private void PrinterTest_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs whenever a printer instance exists, whether or not it was already disconnected
            // with the disconnect button.
            if (printerVir != null) printerVir.printer.printerDisconnect();
            LogSystem.threadToFile(Thread.CurrentThread.Name, "退出[" + this.Text + "]窗口");
            LogSystem.threadToFile(Thread.CurrentThread.Name, " ");
        }

        /**
         * 根据酒店编号查询出打印机类型列表
         */
        internal static ArrayList GetPrinterType()
        {
            // An empty list is returned when the response has no result.
            ArrayList PrinterAttrList = new ArrayList();

            // The request carries the server base address and the hotel group and hotel codes from
            // SysEnviroment.dbconf as query parameters.
            string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/getPrinterTypeList.do?hotelGroupCode=" + SysEnviroment.dbconf.hotelGroupCode + "&hotelCode=" + SysEnviroment.dbconf.hotelCode;

            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = "GET";
            req.ContentType = "text/html;charset=UTF-8";

            // GetResponse throws on network or HTTP error status; the exception reaches the
            // caller, which is the Load handler's catch.
            HttpWebResponse myResponse = (HttpWebResponse)req.GetResponse();
            Stream resultStream = myResponse.GetResponseStream();
            StreamReader sr = new StreamReader(resultStream, Encoding.UTF8);
            string itemsStr = sr.ReadToEnd();
            sr.Close();
            resultStream.Close();

            HttpResult hr = JsonConvert.DeserializeObject<HttpResult>(itemsStr);
            // A null result or an empty-string result both produce an empty list.
            if (hr.result != null && !"".Equals(hr.result))
            {
                // The result must be a JSON array of objects; a missing key makes jo[...] return
                // null, and the ToString call then throws.
                JArray ja = (JArray)hr.result;
                foreach (JObject jo in ja)
                {
                    string code = jo["code"].ToString();
                    PrinterAttr pa = new PrinterAttr(
                        jo["code"].ToString(),
                        "",
                        "",
                        jo["typeId"].ToString(),
                        "",
                        "",
                        jo["type"].ToString(),
                        jo["object"].ToString(),
                        jo["printercmd"].ToString(),
                        jo["dishlen"].ToString(),
                        jo["numlen"].ToString(),
                        jo["unitlen"].ToString(),
                        jo["lienlen"].ToString(),
                        jo["pricelen"].ToString(),
                        jo["printspeed"].ToString(),
                        jo["printport"].ToString(),
                        jo["sleep"].ToString(),
                        jo["maxlooptimes"].ToString());
                    PrinterAttrList.Add(pa);
                }
            }

            return PrinterAttrList;
        }

        /**
         * 连接打印机
         */
        private void bt_conPrt_Click(object sender, EventArgs e)
        {
            // The IP address is validated first, so a bad address never builds a printer object.
            if (!dbHelper.Common.checkIPv4(tb_ip.Text.Trim()))
            {
                MessageBox.Show("IP地址格式不正确！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tb_ip.Focus();
                return;
            }
            // Text without '@' means that no fetched printer type is selected, and the Split below
            // would fail.
            if (comboBox1.Text.IndexOf('@') < 0)
            {
                MessageBox.Show("请选择打印机类型！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                comboBox1.Focus();
                return;
            }

            // Two sample sets: d1 has five dishes for the summary slip types, and d2 has one dish
            // for the single-dish types.
            Dishes[] d1 = new Dishes[]{
			    new Dishes("1", 1, "1", "番茄炒蛋", "1", "份", "48", "烧法测试文字123#@!@$%#@", "fan qie chao dan"),
                new Dishes("2", 1, "2", "梅菜扣肉", "2", "份", "28", "烧法测试文字1adfe", "mei cai kou rou"),
                new Dishes("3", 1, "3", "醋泡海蜇", "1", "份", "18", "烧法测试文字1adfe", "cu pao hai zhe"),
                new Dishes("4", 1, "4", "酱拌黄瓜", "1", "份", "58", "烧法测试文字1adfe", "jiang ban huang gua"),
                new Dishes("5", 1, "5", "雪碧", "1", "份", "12", "烧法测试文字1adfe", "sprit")
		    };

            Dishes[] d2 = new Dishes[]{
			    new Dishes("1", 1, "1", "卤水拼盘", "1", "份", "48", "烧法测试文字123#@!@$%#@", "lu shui pin pan")
		    };

            // Takes the trimmed IP address, the type code after '@', the connection digit from
            // comboBox2 and the COM name; the COM name is passed even for network types.
            printerVir = new PrinterVirtual(
                "TEST",
                "",
                tb_ip.Text.Trim(),
                comboBox1.Text.Split('@')[1],
                "",
                true,
                true,
                true,
                true,
                true,
                comboBox2.Text.Substring(1, 1),
                comboBox3.Text
            );

            // FDish, CMsg and any other type use the one-dish set; HDishes, ListDish and LOutDish
            // use the five-dish set. Each branch rewrites the heading with the matching slip name.
            Dishes[] useD = null;
            if (formType == FormType.FDish) { top04 = "P1509230001*普通分单*1"; useD = d2; }
            else if (formType == FormType.CMsg) { top04 = "P1509230001*厨房消息*1"; useD = d2; }
            else if (formType == FormType.HDishes) { top04 = "P1509230001*合并打单*1"; useD = d1; }
            else if (formType == FormType.ListDish) { top04 = "P1509230001*清单总单*1"; useD = d1; }
            else if (formType == FormType.LOutDish) { top04 = "P1509230001*传菜总单*1"; useD = d1; }
            else { top04 = "P1509230001*普通分单*1"; useD = d2; }

            // All header lines are fixed sample text; only the dishes, the printer, formType and
            // the heading vary.
            list = new PrinterList(
                useD,
                printerVir,
                "",
                true,
                true,
                formType,
                "", "0102  冷菜", " ",
                top04,
                "点菜员：supervison   人数：1",
                "入单时间：2010/09/15 14:28:55", "", "",
                "", "", "", "0102", "", ""
            );

            listBoxAdd("正在连接打印机->" + tb_ip.Text);
            try
            {
                // If this throws, buttonONOFF is not called, so the form stays in setup mode and
                // the parameters can be changed and retried.
                printerVir.printer.connectToPrinter();
                listBoxAdd("连接成功!");
                buttonONOFF(false);
            }
            catch (Exception ex)
            {
                listBoxAdd("显示状态-> 脱机");
                listBoxAdd("连接打印机出错！->" + ex.ToString());
            }
        }

        /**
         * 断开打印机
         */
        private void bt_disCon_Click(object sender, EventArgs e)
        {
            listBoxAdd("正在断开打印机->" + tb_ip.Text);
            try
            {
                // Failures are only logged; the finally block below returns to setup mode either
                // way.
                printerVir.printer.printerDisconnect();
                listBoxAdd("打印机断开成功！");
            }
            catch (Exception ex)
            {
                listBoxAdd("断开打印机出错！" + ex.ToString());
            }
            finally
            {
                buttonONOFF(true);
            }
        }

        /**
         * 连续打印测试
         */
        private void bt_prtStr_Click(object sender, EventArgs e)
        {
            // Test data is refused while the print thread runs, and it must be paused first.
            if (SysEnviroment.isPrintThreadRunning)
            {
                MessageBox.Show("打印线程正在运行中，不能发送测试数据！请先暂停打印", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Prints three slips with ids "1", "2" and "3". The counter advances only after a
            // success, and the first exception logs the error, shows a box and ends the loop. For
            // example, a failure on the second slip leaves only slip 1 printed.
            int i = 1;
            while (i <= 3)
            {
                try
                {
                    listBoxAdd("正在打印第 " + i + " 个小单......");
                    list.setId(i.ToString());
                    // Every dish count is reset to 1 before each print, so each slip carries the
                    // same quantities.
                    for (int j = 0; j < list.dishes.Length; j++)
                    {
                        list.dishes[j].pNumber = 1;
                    }
                    list.printList();
                    listBoxAdd("第 " + i + " 个小单打印正常！");
                    i++;
                }
                catch (Exception ex)
                {
                    listBoxAdd("第 " + i + " 个小单打印出错！" + ex.ToString());
                    MessageBox.Show("第 " + i + " 个小单打印出错！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
                }
            }
        }

        /**
         * 单张测试打印
         */
        private void button9_Click(object sender, EventArgs e)
        {
            if (SysEnviroment.isPrintThreadRunning)
            {
                MessageBox.Show("打印线程正在运行中，不能发送测试数据！请先暂停打印", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                listBoxAdd("正在打印......");
                // Prints one slip with id "1"; only the first dish's count is reset.
                list.setId("1");
                list.dishes[0].pNumber = 1;
                list.printList();
                listBoxAdd("打印正常");
            }
            catch (Exception ex)
            {
                listBoxAdd("打印出错！" + ex.ToString());
            }
        }

        /**
         * 切纸测试
         */
        private void bt_prt_Click(object sender, EventArgs e)
        {
            listBoxAdd("正在执行切纸命令......");
            try
            {
                // The paper is fed before it is cut; if feeding throws, the cut is skipped.
                printerVir.printer.rollingPaper();
                printerVir.printer.cutPaper();
                listBoxAdd("命令执行成功！");
            }
            catch (Exception ex)
            {
                listBoxAdd("执行切纸命令出错！" + ex.ToString());
            }
        }

        /**
         * 测试状态
         */
        private void button3_Click(object sender, EventArgs e)
        {
            listBoxAdd("正在发送测试状态命令......");
            try
            {
                // The tick counts around the status query and errState give the round-trip time in
                // milliseconds shown in the log line.
                int tks1 = System.Environment.TickCount;
                byte[] buff = printerVir.printer.getPrtStateBytes();
                listBoxAdd("显示状态-> " + printerVir.printer.errState(buff));
                int tks2 = System.Environment.TickCount;
                // Reads four status bytes; a shorter buffer throws IndexOutOfRangeException, which
                // the catch logs.
                listBoxAdd("状态位-> [0]=" + buff[0] + " [1]=" + buff[1] + " [2]=" + buff[2] + " [3]=" + buff[3] + "【" + (tks2 - tks1) + "ms】");
            }
            catch (Exception ex)
            {
                listBoxAdd("测试状态出错！" + ex.ToString());
            }
        }

        /**
         * 详细状态分析
         */
        private void button10_Click(object sender, EventArgs e)
        {
            listBoxAdd("正在发送测试状态命令......");
            try
            {
                // Same query as the status test, without timing, followed by the detailed status
                // text in a message box.
                byte[] buff = printerVir.printer.getPrtStateBytes();
                listBoxAdd("显示状态-> " + printerVir.printer.errState(buff));
                listBoxAdd("状态位-> [0]=" + buff[0] + " [1]=" + buff[1] + " [2]=" + buff[2] + " [3]=" + buff[3]);
                MessageBox.Show(printerVir.printer.getPrtStateStr(buff), "状态详细信息");
            }
            catch (Exception ex)
            {
                listBoxAdd("测试状态出错！" + ex.ToString());
            }
        }

        /**
         * 激活免丢单
         */
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                // Limited to PrinterNewBY, and the connection type must be "[4]"; any other
                // selection returns before a command is sent.
                if (printerVir.printer is PrinterNewBY)
                {
                    if (!comboBox2.Text.Contains("[4]"))
                    {
                        MessageBox.Show("激活新北洋的免丢单功能时，连接类型要选择[4]Socket", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    listBoxAdd("正在激活免丢单功能......");
                    try
                    {
                        // The command text comes from the printer's printerCMD table under the key
                        // "InitActive".
                        printerVir.printer.prtSendCMD(printerVir.printer.printerCMD["InitActive"].ToString());
                        listBoxAdd("命令执行成功！");
                    }
                    catch (Exception ex)
                    {
                        listBoxAdd("激活免丢单功能出错！" + ex.ToString());
                    }
                    finally
                    {
                        // Runs whether the command succeeds or fails, so the printer is
                        // disconnected and the form returns to setup mode; a reconnect is needed
                        // for further tests.
                        bt_disCon_Click(sender, e);
                    }
                }
                else
                {
                    MessageBox.Show("非新北洋打印机不能执行该功能！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /**
         * 解除禁止打印
         */
        private void button4_Click(object sender, EventArgs e)
        {
            try
            {
                // Unlike the activation buttons, this has no connection-type check and leaves the
                // printer connected afterwards.
                if (printerVir.printer is PrinterNewBY)
                {
                    listBoxAdd("正在解除禁止打印状态......");
                    try
                    {
                        printerVir.printer.prtSendCMD(printerVir.printer.printerCMD["ClearFobdnFlag"].ToString());
                        listBoxAdd("命令执行成功！");
                    }
                    catch (Exception ex)
                    {
                        listBoxAdd("解除禁止打印状态出错！" + ex.ToString());
                    }
                }
                else
                {
                    MessageBox.Show("非新北洋打印机不能执行该功能！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /**
         * 打开打印机ASB
         */
        private void button5_Click(object sender, EventArgs e)
        {
            try
            {
                // Accepts PrinterNewBY or PrinterEpson, and the connection type must be "[4]".
                if (printerVir.printer is PrinterNewBY || printerVir.printer is PrinterEpson)
                {
                    if (!comboBox2.Text.Contains("[4]"))
                    {
                        MessageBox.Show("打开自动状态返回功能时，连接类型要选择[4]Socket", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    listBoxAdd("正在打开自动状态返回功能......");
                    // A negative return value is treated as a communication error; zero or greater
                    // counts as success.
                    int reInt = printerVir.printer.startASB();
                    if (reInt < 0)
                    {
                        listBoxAdd("自动状态返回功能通讯错误！");
                    }
                    else
                    {
                        listBoxAdd("自动状态返回功能启动成功！");
                    }
                    // Disconnects after either result. If startASB throws, this line is skipped,
                    // the outer catch shows the error, and the form stays connected.
                    bt_disCon_Click(sender, e);
                }
                else
                {
                    MessageBox.Show("非新北洋和Epson打印机不能执行该功能！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /**
         * 状态修复
         */
        private void button6_Click(object sender, EventArgs e)
        {
            try
            {
                if (printerVir.printer is PrinterNewBY)
                {
                    listBoxAdd("正在修复状态......");
                    try
                    {
                        // The two clear commands are sent in order; if the first one throws, the
                        // second is not sent.
                        printerVir.printer.prtSendCMD(printerVir.printer.printerCMD["ClearErrFlag1"].ToString());
                        printerVir.printer.prtSendCMD(printerVir.printer.printerCMD["ClearErrFlag2"].ToString());
                        listBoxAdd("命令执行成功！");
                    }
                    catch (Exception ex)
                    {
                        listBoxAdd("修复状态出错！" + ex.ToString());
                    }
                }
                else
                {
                    MessageBox.Show("非新北洋打印机不能执行该功能！", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void comboBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Any entry containing "串口" switches input from the IP box to the COM selector; every
            // other entry does the reverse.
            if (comboBox2.Text.IndexOf("串口") >= 0)
            {
                tb_ip.Enabled = false;
                comboBox3.Enabled = true;
            }
            else
            {
                tb_ip.Enabled = true;
                comboBox3.Enabled = false;
            }
        }

        private void comboBox4_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Unknown text falls back to FDish; the value takes effect on the next connect.
            if ("普通分单".Equals(comboBox4.Text))
            {
                formType = FormType.FDish;
            }
            else if ("厨房消息".Equals(comboBox4.Text))
            {
                formType = FormType.CMsg;
            }
            else if ("合并打单".Equals(comboBox4.Text))
            {
                formType = FormType.HDishes;
            }
            else if ("清单总单".Equals(comboBox4.Text))
            {
                formType = FormType.ListDish;
            }
            else if ("传菜总单".Equals(comboBox4.Text))
            {
                formType = FormType.LOutDish;
            }
            else
            {
                formType = FormType.FDish;
            }
        }

        /**
         * 设置界面是否可操作
         */
        private void buttonONOFF(Boolean ONorOFF)
        {
            // true means setup mode, and every test button gets the opposite state. comboBox3 is
            // not touched here, while tb_ip is enabled in setup mode whatever the connection type.
            bt_conPrt.Enabled = ONorOFF;
            comboBox1.Enabled = ONorOFF;
            comboBox2.Enabled = ONorOFF;
            tb_ip.Enabled = ONorOFF;
            comboBox4.Enabled = ONorOFF;

            bt_disCon.Enabled = !ONorOFF;
            bt_prtStr.Enabled = !ONorOFF;
            al_btn.Enabled = !ONorOFF;
            bt_prt.Enabled = !ONorOFF;
            button2.Enabled = !ONorOFF;
            button3.Enabled = !ONorOFF;
            button4.Enabled = !ONorOFF;
            button5.Enabled = !ONorOFF;
            button6.Enabled = !ONorOFF;
            button9.Enabled = !ONorOFF;
            button10.Enabled = !ONorOFF;
        }

        /**
         * 写加操作记录
         */
        private void listBoxAdd(string str)
        {
            // Each entry is prefixed with DateTime.Now in its default string form and logged to
            // the file under the name "test".
            str = System.DateTime.Now + " " + str;
            listBox1.Items.Add(str);
            LogSystem.threadToFile("test", str);
            // Selecting the last item scrolls the list box to the newest entry.
            listBox1.SelectedIndex = listBox1.Items.Count - 1;
        }

        private void tb_ip_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only backspace, '.' and characters that char.IsNumber accepts get through; pasted
            // text is not filtered, so checkIPv4 at connect time is the full check.
            if (e.KeyChar != (char)Keys.Back && !char.IsNumber(e.KeyChar) && e.KeyChar != '.')
            {
                e.Handled = true;
            }
        }

        /**
         * 小单格式设置控制器
         */
        private void button13_Click(object sender, EventArgs e)
        {
            // Opens FormatCtrl as a modal dialog only when CommonFunc.checkFormIsOpen reports that
            // it is not already open.
            if (!CommonFunc.checkFormIsOpen("FormatCtrl"))
            {
                Form formatCtrl = new FormatCtrl();
                formatCtrl.StartPosition = FormStartPosition.CenterScreen;
                formatCtrl.MaximizeBox = false;
                formatCtrl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                formatCtrl.ShowDialog();
            }
        }

        /**
         * 逻辑D端口号只能为数字
         */
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            // 允许输入backspace, 空格键, 数字
            int keychar = e.KeyChar;
            // Char.IsDigit accepts any Unicode decimal digit, not only 0 to 9.
            if (keychar != (int)Keys.Back && keychar != ' ' && !Char.IsDigit(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        /**
         * 界面快捷键
         */
        private void PrinterTest_KeyPress(object sender, KeyPressEventArgs e)
        {
            //ESC
            int keychar = e.KeyChar;
            if (keychar == (int)Keys.Escape)
            {
                // Closing runs PrinterTest_FormClosing, which disconnects the printer if one
                // exists.
                this.Close();
            }
        }

        private void tb_ip_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter in the IP box runs the same connect path; tb_ip is disabled after a
                // connect, so this only fires in setup mode.
                bt_conPrt_Click(sender, e);
            }
        }

        private void al_btn_Click(object sender, EventArgs e)
        {
            listBoxAdd("正在执行蜂鸣测试命令......");
            try
            {
                // Errors from the buzzer command are logged, and the form stays connected either
                // way.
                printerVir.printer.AlarmAlert();
                listBoxAdd("蜂鸣测试执行成功！");
            }
            catch (Exception ex)
            {
                listBoxAdd("执行蜂鸣测试命令出错！" + ex.ToString());
            }
        }

    }
}
