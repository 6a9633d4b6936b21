/*
 * Prints kitchen and order tickets for a list of dishes to a printer, one copy of each dish per
 * batch, until every dish's copy count is used up. PrinterList builds each batch from a header,
 * the dish rows and a tail. Each line gets its size, alignment and colour from a per-form-type
 * format table. Output either goes straight to the printer or is buffered in printStr and sent
 * once per batch, depending on SysEnviroment.isSendAllAOT. Dishes holds one row's text fields and
 * a copy count that printDishes decrements and initDishes restores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using dbHelper;
using PrintCore;
using System.Collections;
using System.Threading;
using System.Timers;

namespace DataEng
{
    #region Dishes
    /// <summary>
    /// One ticket row: text fields as given, plus pNumber, the number of copies still to print.
    /// printDishes decrements pNumber once per batch.
    /// </summary>
    public class Dishes
    {
        public string id;
        public string printid;
        public string dishName;
        public string num;
        public string unit;
        public string price;
        public string notes;
        public int pNumber;
        /// <summary>
        /// Holds the original copy count so initDishes can restore pNumber after a run has counted
        /// it down to zero.
        /// </summary>
        private int pNumberBp;
        public string dishNameEn;

        /// <summary>
        /// pNumber and its backup start with the same value, so a later initDishes restores exactly
        /// the count given here.
        /// </summary>
        public Dishes(string id, int pNumber, string printid, string dishName, string num, string unit, string price, string notes, string dishNameEn)
        {
            this.id = id;
            this.pNumber = pNumberBp = pNumber;
            this.printid = printid;
            this.dishName = dishName;
            this.num = num;
            this.unit = unit;
            this.price = price;
            this.notes = notes;
            this.dishNameEn = dishNameEn;
        }

        /// <summary>
        /// Restores the copy count so the dish prints again in full, as used by
        /// PrinterList.initDishes for a reprint.
        /// </summary>
        public void initDishes()
        {
            this.pNumber = pNumberBp;
        }
    }
    #endregion

    #region printList--打印单据类
    /// <summary>
    /// Owns one ticket job; printList repeats header, dish rows and tail until no dish has copies
    /// left, then hands the printer a sync step.
    /// </summary>
    public class PrinterList
    {
        public enum Align
        {
            Left = 0,
            Right = 1
        }

        #region 字段
        /// <summary>
        /// Passed by ref to printer.printSync after each batch; starts false for each new job.
        /// </summary>
        public bool isEnterSyncControl;
        /// <summary>
        /// Buffer for one batch when sending all at once; cleared at the start of every pass of
        /// printList.
        /// </summary>
        private StringBuilder printStr;
        private PrinterVirtual printerVir;
        public Dishes[] dishes;
        /// <summary>
        /// Maps a line key such as "top01", "dishes" or "tail03" to a four-digit format string
        /// (width, height, alignment, colour) used by printLine.
        /// </summary>
        private Hashtable htFormat;
        public string id;
        public bool FixPrint;
        private bool backupPrint;
        public dbHelper.FormType formType;
        public string accnt;
        private string top01;
        private string top02;
        private string top03;
        private string top04;
        private string top05;
        private string top06;
        private string top07;
        private string top08;
        private string top09;
        private string top10;
        private string tail01;
        private string tail02;
        private string tail03;
        /// <summary>
        /// Line count handed to printSync; starts at 2 and grows by one per printLine call, and is
        /// not reset between batches.
        /// </summary>
        private int lines = 0;
        #endregion

        #region 打印类的构造函数
        public PrinterList(
          Dishes[] dishes, PrinterVirtual printerVir, string id, bool FixPrint, bool backupPrint, dbHelper.FormType formType, string accnt,
          string top01, string top02, string top03, string top04, string top05, string top06, string top07, string top08, string top09, string top10,
          string tail01, string tail02, string tail03
      )
        {
            this.dishes = dishes;
            this.printerVir = printerVir;
            this.id = id;
            this.FixPrint = FixPrint;
            this.backupPrint = backupPrint;
            this.formType = formType;
            this.accnt = accnt;
            this.top01 = top01;
            this.top02 = top02;
            this.top03 = top03;
            this.top04 = top04;
            this.top05 = top05;
            this.top06 = top06;
            this.top07 = top07;
            this.top08 = top08;
            this.top09 = top09;
            this.top10 = top10;
            this.tail01 = tail01;
            this.tail02 = tail02;
            this.tail03 = tail03;

            // Baseline of two lines before any printLine call adds to the count.
            lines = 2;
            isEnterSyncControl = false;
            printStr = new StringBuilder();

            // Format table chosen by the form type, so the same line key can look different on
            // different ticket kinds.
            htFormat = (Hashtable)dbHelper.SysEnviroment.htFormatList[formType];
        }
        #endregion
        
        #region 打印单据，发送打印命令并接收打印机状态
        /// <summary>
        /// Each loop pass is one printed batch. For example, with copy counts 2 and 1, the first
        /// pass prints both dishes and the second prints only the first; each pass repeats the
        /// header and tail.
        /// </summary>
        public void printList()
        {
            while (hasDish())
            {
                long t1 = DateTime.Now.Ticks; 
                /**清除上次打印的内容**/
                printStr.Remove(0, this.printStr.Length);

                // Printer state is read and stored on the printer before sending, and its first
                // four bytes are logged.
                byte[] stateBytes = printerVir.printer.getPrtStateBytes();
                string sbt = printerVir.printer.errState(stateBytes);
                printerVir.printer.stateBytes = stateBytes;
               LogSystem.threadToFile(Thread.CurrentThread.Name, "发送打印任务之前打印机的状态->" + sbt + "；字节：[1]=" + stateBytes[0] + ",[2]=" + stateBytes[1] + ",[3]=" + stateBytes[2] + ",[4]=" + stateBytes[3]);
                //所有打印对象【dish】都有印菜的标题头
                printTop();

                //经过printDishes后，剩余没有打印的菜品就会生成新的对应的dish【pNumber】
                printDishes();

                //所有打印对象【dish】都有印菜的批尾
                printTail();

                /**整批打印表单发送**/
                if (SysEnviroment.isSendAllAOT)
                {
                    // In buffered mode the whole batch goes in one send, and its length and send
                    // time are logged.
                    int len = Common.strLen(printStr.ToString());
                    long t = DateTime.Now.Ticks;
                    printerVir.printer.prtSendMSG(printStr.ToString());
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "成功发送" + len + "字节的数据！" + Common.getRunTime(t, false, false, false, true));
                }
                else
                {
                    // In direct mode every command and message was already sent while the ticket
                    // was built, so only the elapsed time is logged.
                    LogSystem.threadToFile(Thread.CurrentThread.Name, "发送数据" + Common.getRunTime(t1, false, false, false, true));
                }
                /*台式机的同步不进行发送串口监控，单独分开处理！*/
                printerVir.printer.printSync(printerVir, ref isEnterSyncControl, lines);
        }
        }
        #endregion

        #region 设置和获取数据
        public void setId(string id)
        {
            this.id = id;
        }

        /// <summary>
        /// Redirects the job to another printer and turns on the backup marker line in the header.
        /// </summary>
        public void setBackupPrinterVir(PrinterVirtual printerVirBp, bool backup)
        {
            this.backupPrint = backup;
            this.printerVir = printerVirBp;
        }

        //从字符串数组中单一或聚集获取字串
        public override string ToString()
        {
            // One dish gives its name, two give both names, and more than two give the first two
            // names followed by "...".
            if (dishes.Length == 1)
                return this.dishes[0].dishName;
            else if (dishes.Length > 2)
                return this.dishes[0].dishName + "，" + this.dishes[1].dishName + "...";
            else return this.dishes[0].dishName + "，" + this.dishes[1].dishName;
        }

        /// <summary>
        /// Prepares the same job for a reprint: new id, the FixPrint marker line turned on, and
        /// every dish's copy count restored.
        /// </summary>
        public void initDishes(string listID)
        {
            this.id = listID;
            FixPrint = true;
            foreach (Dishes d in this.dishes)
            {
                d.initDishes();
            }
        }
        #endregion

        #region 数据判断--hasDish()
        /// <summary>
        /// 判断是否还有菜《如果有》继续打印
        /// </summary>
        private bool hasDish()
        {
            // True as soon as any dish still has copies left; an empty array returns false and
            // printList does nothing.
            for (int index = 0; index < dishes.Length; index++)
            {
                if (this.dishes[index].pNumber > 0)
                    return true;
            }
            return false;
        }
        #endregion

        #region 打印表单操作--printTop() printDishes() printTail()
        private void printTop()
        {
            // The id line prints only when it is non-empty and sequence display is enabled.
            if (id != "" && SysEnviroment.isSeqVisible)
                printLine("id", this.id); /* 序号 */
            if (top01 != "") printLine("top01", this.top01);
            // Marker lines for reprint and backup sit between top01 and top02; the backup marker
            // takes its format from the "notesPrint" key.
            if (FixPrint == true) printLine("FixPrint", "补打"); /*补打信息*/
            if (backupPrint == true) printLine("notesPrint", "备打"); /*备打信息*/

            // Empty header strings are skipped, so they add no blank lines and do not count in
            // lines.
            if (top02 != "") printLine("top02", this.top02);
            if (top03 != "") printLine("top03", this.top03);
            if (top04 != "") printLine("top04", this.top04);
            if (top05 != "") printLine("top05", this.top05);
            if (top06 != "") printLine("top06", this.top06);
            if (top07 != "") printLine("top07", this.top07);
            if (top08 != "") printLine("top08", this.top08);
            if (top09 != "") printLine("top09", this.top09);
            if (top10 != "") printLine("top10", this.top10);
        }

        //根据不同类型打印不同信息《点菜单》《上菜顺序》《厨房菜单》
        private void printDishes()
        {
            double sum_p = 0.0;
            double sum_n = 0.0;

            // The separator is lineLen dashes, e.g. LineLen 32 gives 32 '-' characters, placed
            // above and below the dish rows.
            string separator = "";
            //菜品数量长度
            int numLen = int.Parse(printerVir.printer.printerAttr["NumLen"].ToString());
            //菜品单位长度
            int unitLen = int.Parse(printerVir.printer.printerAttr["UnitLen"].ToString());
            //菜品价格长度
            int priceLen = int.Parse(printerVir.printer.printerAttr["PriceLen"].ToString());
            //菜品名称长度
            int dishLen = int.Parse(printerVir.printer.printerAttr["DishLen"].ToString());
            // Column widths and line length come from the printer's attribute table as strings
            // parsed to ints.
            int lineLen = int.Parse(printerVir.printer.printerAttr["LineLen"].ToString());
            for (int x = 0; x < lineLen; x++)
            {
                separator = separator + "-";
            }
            // Colour and both font sizes are reset to 0 before the separator, so it is not printed
            // in the style of the previous header line.
            SendCMD(printerVir.printer.printerCMD["FontsColor"].ToString() + " 0");
            SendCMD(printerVir.printer.printerCMD["Chinese"].ToString() + " 0");
            SendCMD(printerVir.printer.printerCMD["Letter"].ToString() + " 0");
            SendMSG(separator);
            SendCMD(printerVir.printer.printerCMD["NewLine"].ToString());
            // Only dishes with copies left are printed in this batch; each printed dish loses one
            // copy at the end of its row.
            for (int i = 0; i < dishes.Length; i++)
            {
                //大于0继续打印
                if (this.dishes[i].pNumber > 0)
                {
                    string itemString = "";
                    string itemStringEn = "";
                    // Column order follows SysEnviroment.kitchenDetailForm. Each entry is matched
                    // by case-insensitive substring and the checks run in order, so an entry
                    // containing "name" always becomes the name column.
                    for (int j = 0; j < SysEnviroment.kitchenDetailForm.Length; j++)
                    {
                        //菜品名称(dishName)
                        if (SysEnviroment.kitchenDetailForm[j].ToLower().IndexOf("name") > -1)
                        {
                            // Name is left-aligned to dishLen; number, unit and price are
                            // right-aligned to their widths; over-long values are cut only if
                            // isCutOverLen is set.
                            itemString = itemString + this.PaddingString(this.dishes[i].dishName, dishLen, PrinterList.Align.Left, ' ', SysEnviroment.isCutOverLen);
                        }
                        //菜品数量(num)
                        else if (SysEnviroment.kitchenDetailForm[j].ToLower().IndexOf("number") > -1 && formType != FormType.CMsg)
                        {
                            itemString = itemString + this.PaddingString(this.dishes[i].num, numLen, PrinterList.Align.Right, ' ', SysEnviroment.isCutOverLen);
                        }
                        //菜品单位(unit)
                        else if (SysEnviroment.kitchenDetailForm[j].ToLower().IndexOf("unit") > -1)
                        {
                            itemString = itemString + this.PaddingString(this.dishes[i].unit, unitLen, PrinterList.Align.Right, ' ', SysEnviroment.isCutOverLen);
                        }
                        //菜品价格(price)
                        else if (SysEnviroment.kitchenDetailForm[j].ToLower().IndexOf("price") > -1 && printerVir.set1 && formType != FormType.CMsg)
                        {
                            itemString = itemString + this.PaddingString(this.dishes[i].price, priceLen, PrinterList.Align.Right, ' ', SysEnviroment.isCutOverLen);
                        }
                    }
                    // The assembled row is trimmed, so padding at both ends of the row is dropped
                    // while spacing between columns stays.
                    printLine("dishes", itemString.Trim());

                    if (SysEnviroment.isPrintEnName)
                    {
                        // The English name is padded to lineLen display units and printed on its
                        // own line only if it is not blank.
                        itemStringEn = dishStrFmt(this.dishes[i].dishNameEn, lineLen);
                        if (!itemStringEn.Trim().Equals(""))
                        {
                            printLine("dishes", itemStringEn.Trim());
                        }
                    }

                    //菜品备注(notes)
                    if (this.dishes[i].notes != "" && printerVir.set2) printLine("notes", this.dishes[i].notes);
                    // Each form type has its own setting for blank lines after a dish; each blank
                    // line is a "notes"-formatted space.
                    if (this.formType == FormType.LOutDish && SysEnviroment.loutPrintLows > 0)
                    {
                        //打印指定行数的空行
                        for (int y = 0; y < SysEnviroment.loutPrintLows; y++)
                            printLine("notes", " ");
                    }
                    if ((this.formType == FormType.ListDish && SysEnviroment.fdPrintLows > 0))
                    {
                        //打印指定行数的空行
                        for (int y = 0; y < SysEnviroment.fdPrintLows; y++)
                            printLine("notes", " ");
                    }
                    if (this.formType == FormType.KDish && SysEnviroment.cmsgdPrintLows > 0)
                    {
                        //打印指定行数的空行
                        for (int y = 0; y < SysEnviroment.cmsgdPrintLows; y++)
                            printLine("notes", " ");
                    }
                    if ((this.formType == FormType.KfoDish && SysEnviroment.kdPrintLows > 0))
                    {
                        //打印指定行数的空行
                        for (int y = 0; y < SysEnviroment.kdPrintLows; y++)
                            printLine("notes", " ");
                    }
                    if ((this.formType == FormType.KfiDish && SysEnviroment.kfPrintLows > 0))
                    {
                        //打印指定行数的空行
                        for (int y = 0; y < SysEnviroment.kfPrintLows; y++)
                            printLine("notes", " ");
                    }
                    if ((this.formType == FormType.KhzDish && SysEnviroment.hzPrintLows > 0))
                    {
                        //打印指定行数的空行
                        for (int y = 0; y < SysEnviroment.hzPrintLows; y++)
                            printLine("notes", " ");
                    }
                    if ((this.formType == FormType.HDishes && SysEnviroment.hdPrintLows > 0))
                    {
                        //打印指定行数的空行
                        for (int y = 0; y < SysEnviroment.hdPrintLows; y++)
                            printLine("notes", " ");
                    }
                    // Totals assume num and price parse as numbers; e.g. num "2" and price "15.5"
                    // add 31 to sum_p and 2 to sum_n.
                    sum_p += double.Parse(this.dishes[i].num) * double.Parse(this.dishes[i].price);
                    sum_n += double.Parse(this.dishes[i].num);
                    this.dishes[i].pNumber--;
                }
            }
            // The same reset and separator as above closes the dish block.
            SendCMD(printerVir.printer.printerCMD["FontsColor"].ToString() + " 0");
            SendCMD(printerVir.printer.printerCMD["Chinese"].ToString() + " 0");
            SendCMD(printerVir.printer.printerCMD["Letter"].ToString() + " 0");
            SendMSG(separator);
            SendCMD(printerVir.printer.printerCMD["NewLine"].ToString());
            // The summary line needs set0 and an FDish or CMsg form. Its two halves are each
            // padded to lineLen/2 display units, e.g. 16 each for a 32-wide line.
            if ((this.formType == FormType.FDish || this.formType == FormType.CMsg) && printerVir.set0)
                printLine("tail03", dishStrFmt("数量：" + sum_n + " 份", lineLen / 2) + dishStrFmt("总价：" + sum_p + " 元", lineLen / 2).Trim());
        }

        /// <summary>
        /// The tail lines print in fixed order, and empty ones are skipped.
        /// </summary>
        private void printTail()
        {
            if (this.tail01 != "") printLine("tail01", this.tail01);
            if (this.tail02 != "") printLine("tail02", this.tail02);
            if (this.tail03 != "") printLine("tail03", this.tail03);
            // On FDish forms with set4, the first dish's printid prints as a barcode; this reads
            // dishes[0] even if that dish had no copies left.
            if (formType == FormType.FDish && printerVir.set4)
            {
                printLine("barcodePrint", dishes[0].printid); //发送第一个菜品的id
            }
        }
        #endregion

        #region 打印函数--dishStrFmt() PaddingString() strLen() printLine() SendMSG() SendCMD()
        //进行菜名的格式转换
        private string dishStrFmt(string dishStr, int len)
        {
            // Pads with spaces until strLen reaches len; a string already at or over len is
            // returned unchanged, never cut.
            int dishRealLen = strLen(dishStr);
            if (dishRealLen < len)
            {
                for (int pad_len = 0; pad_len < (len - dishRealLen); pad_len++)
                {
                    dishStr = dishStr + " ";
                }
            }
            return dishStr;
        }
        /// <summary> 
        /// 按照指定长度进行打印，空余位置补空格
        /// </summary> 
        /// <param name="txt">txt是要打印的文本</param> 
        /// <param name="length">length是打印文本的长度</param> 
        /// <param name="align">文本对齐，0、1分别是左、右。</param> 
        /// <param name="paddingchar">空余位置指定字符</param>
        /// <param name="cut">超出截取</param>
        /// <returns>string类型</returns> 
        public string PaddingString(string txt, int length, Align align, char paddingchar, bool cut)
        {
            // Works in bytes of the system default encoding, so a character that encodes to two
            // bytes uses two columns.
            byte[] s = System.Text.Encoding.Default.GetBytes(txt);
            // Without cut, the width grows to fit the text, so nothing is lost.
            if (!cut && length < s.Length) length = s.Length;
            byte[] b = new byte[length];
            InitByte(ref b);
            // With cut and text too long, the first length bytes are kept.
            if (s.Length > length)
            {
                for (int i = 0; i < length; i++)
                {
                    b[i] = s[i];
                }
                return System.Text.Encoding.Default.GetString(b);
            }
            //右对齐
            if (align == PrinterList.Align.Right) s = System.Text.Encoding.Default.GetBytes(txt.PadLeft(length, paddingchar));
            //左对齐
            else if (align == PrinterList.Align.Left) s = System.Text.Encoding.Default.GetBytes(txt.PadRight(length, paddingchar));
            // Char-based padding fits only if each character is one byte. Otherwise the fallback
            // below places the raw bytes in a space-filled buffer. Example: with two bytes per
            // Chinese character, a two-character name is 4 bytes; right-aligned to 6 it gives two
            // spaces and then the name.
            if (s != null && s.Length <= length) return System.Text.Encoding.Default.GetString(s);
            s = System.Text.Encoding.Default.GetBytes(txt);
            if (s.Length < length) length = s.Length;
            if (align == Align.Left)
            {
                for (int i = 0; i < length; i++)
                {
                    b[i] = s[i];
                }
            }
            else if (align == Align.Right)
            {
                // Right alignment copies bytes from the end of the source into the end of the
                // buffer, so the leading buffer bytes stay as spaces.
                for (int i = b.Length, j = length - 1; i > 0 && j >= 0; i--, j--)
                {
                    b[i - 1] = s[j];
                }
            }
            return System.Text.Encoding.Default.GetString(b);
        }

        private static void InitByte(ref byte[] b)
        {
            for (int x = 0; x < b.Length; x++)
            {
                b[x] = (byte)' ';
            }
        }

        /// <summary>
        /// Estimates printed width: CJK ideographs and the listed full-width punctuation count 1.5
        /// when printer Type is "1", or 2 otherwise; every other character counts 1; the result is
        /// truncated. For example, two ideographs and one letter give 4 with Type "1" and 5
        /// otherwise.
        /// </summary>
        private int strLen(string str)
        {
            double len = 0;
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^[一-龥]$");
            char[] text = str.ToCharArray();
            System.Text.RegularExpressions.Regex reg_char = new System.Text.RegularExpressions.Regex(@"[，：。”“？、！‘’（）《》【】；]");
            for (int i = 0; i < text.Length; i++)
            {
                //汉字、全角标点按计算模式计算长度
                if (reg.IsMatch(text[i].ToString()) || reg_char.IsMatch(text[i].ToString()))
                {
                    //判断计算模式：BYTE=1||HZ=2
                    if (printerVir.printer.printerAttr["Type"].ToString().Equals("1")) //BYTE
                        len = len + 1.5;
                    else len = len + 2; //HZ
                }
                else
                {//英文字母建议加1个
                    len++;
                }
            }
            return (int)len;
        }

        private void printLine(string key, string value)
        {
            // Counted before the key is checked, so barcode lines add to lines too.
            lines++;
            if ("barcodePrint" != key)
            {
                string format = ((string)htFormat[key]).Trim();
                // A format string that is not exactly four characters falls back to "0000": normal
                // size, alignment 0, colour 0.
                if (format.Length != 4) format = "0000";
                string width = format.Substring(0, 1);
                string height = format.Substring(1, 1);
                string align = format.Substring(2, 1);
                string color = format.Substring(3, 1);
                // Size values are scaled per digit. For example, format "2110" gives width 2 and
                // height 1, so Chinese size 2*4+1*8=16 and letter size 2*32+1*16=80, with
                // alignment 1 and colour 0.
                int widthChinese = int.Parse(width) * 4;
                int heightChinese = int.Parse(height) * 8;
                int widthLetter = int.Parse(width) * 32;
                int heightLetter = int.Parse(height) * 16;

                this.SendCMD(printerVir.printer.printerCMD["Horizontal"].ToString() + " " + align);
                this.SendCMD(printerVir.printer.printerCMD["Chinese"].ToString() + " " + (widthChinese + heightChinese));
                this.SendCMD(printerVir.printer.printerCMD["Letter"].ToString() + " " + (widthLetter + heightLetter));
                this.SendCMD(printerVir.printer.printerCMD["FontsColor"].ToString() + " " + color);
                this.SendMSG(value);
            }
            else
            {
                // Barcode lines use three separate format keys for position, bar height and bar
                // width, and wrap the value in the printer's barcode prefix and suffix commands.
                string format1 = ((string)htFormat["barcodePrint_Hor"]).Trim();
                string format2 = ((string)htFormat["barcodePrint_Hei"]).Trim();
                string format3 = ((string)htFormat["barcodePrint_Wid"]).Trim();
                this.SendCMD(printerVir.printer.printerCMD["Horizontal"].ToString() + " " + format1);
                this.SendCMD(printerVir.printer.printerCMD["BarHeight"].ToString() + " " + format2);
                this.SendCMD(printerVir.printer.printerCMD["Barwidth"].ToString() + " " +format3);
                this.SendCMD(printerVir.printer.printerCMD["Barprex"].ToString());
                this.SendMSG(value);
                this.SendCMD(printerVir.printer.printerCMD["Barsufx"].ToString());
            }
            // Every line, text or barcode, ends with the printer's new-line command.
            this.SendCMD(printerVir.printer.printerCMD["NewLine"].ToString());
        }

        /// <summary>
        /// Text goes to the batch buffer when sending all at once, or to the printer immediately
        /// otherwise.
        /// </summary>
        private void SendMSG(string message)
        {
            if (SysEnviroment.isSendAllAOT)
                this.printStr.Append(message);
            else this.printerVir.printer.prtSendMSG(message);
        }

        /// <summary>
        /// In buffered mode the command text is turned into bytes by Common.orderToByteArray and
        /// appended as ASCII text, so commands and messages share one buffer in output order.
        /// </summary>
        private void SendCMD(string order)
        {
            if (SysEnviroment.isSendAllAOT)
                this.printStr.Append(System.Text.Encoding.ASCII.GetString(Common.orderToByteArray(order)));
            else this.printerVir.printer.prtSendCMD(order);
        }
        #endregion
    }
    #endregion
}
