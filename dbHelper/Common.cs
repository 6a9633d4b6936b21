/*
 * Static helpers shared by the printer service, independent of each other except that getAllPcIp
 * filters through checkIPv4. One group reads, writes, checks and deletes named values under the
 * machine-wide Windows Run key. Another group converts and validates text: dates, ints, "T"/"F"
 * booleans, IPv4 addresses, number ranges, and a four-character id derived from an IP. checkBytes
 * remaps a four-byte status reading through a table of patterns, and orderToByteArray turns
 * space-separated decimal text into a byte array. getPrinterAttribute reads SysEnviroment.dbconf,
 * fetches one printer type's settings over HTTP GET, and returns them as a Hashtable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32;
using System.Net;
using System.Text.RegularExpressions;
using System.Data;
using System.Net.Sockets;
using MySql.Data.MySqlClient;
using System.IO;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace dbHelper
{
    /// <summary>
    /// 工具类
    /// </summary>
    public class Common
    {
        /// <summary>
        /// 检测注册表信息是否已经被持久化
        /// </summary>
        /// <param name="name">对应打印机名</param>
        /// <returns></returns>
        public static bool IsRegeditExist(string name)
        {
            //当前登录用户启动
            bool exist = false;
            // Opens HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Run read-only and lists its
            // value names. OpenSubKey returns null for a missing key, so a missing level makes
            // this chain throw NullReferenceException.
            string[] str = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("Microsoft").OpenSubKey("Windows").OpenSubKey("CurrentVersion").OpenSubKey("Run").GetValueNames();
            foreach (string s in str)
            {
                // Exact ordinal match, so "Printer1" and "printer1" are different names.
                if (s == name)
                {
                    exist = true;
                    // Stops at the first match; the loop can only turn the result true.
                    return exist;
                }
            }
            return exist;
        }

        /// <summary>
        /// 删除注册表里某项信息
        /// </summary>
        /// <param name="name">对应打印机名</param>
        public static void DeleteRegist(string name)
        {
            // The final key is opened writable. throwOnMissingValue is false, so deleting a name
            // that is not present does nothing.
            Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("Microsoft").OpenSubKey("Windows").OpenSubKey("CurrentVersion").OpenSubKey("Run", true).DeleteValue(name, false);
        }

        /// <summary>
        /// 写入注册表信息使打印机开机自启并持久化
        /// </summary>
        /// <param name="name">对应打印机名</param>
        public static void WTRegedit(string name, string tovalue)
        {
            // Creates or overwrites the string value under the machine-wide Run key, which Windows
            // launches at sign-in. Writing under HKLM needs write access to that key.
            Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("Microsoft").OpenSubKey("Windows").OpenSubKey("CurrentVersion").OpenSubKey("Run", true).SetValue(name, tovalue);
        }

        /// <summary>
        /// 获取开机启动项的值
        /// </summary>
        /// <param name="name">对应打印机名</param>
        /// <returns></returns>
        public static string GetRegistData(string name)
        {
            // GetValue returns null when the name is absent. The "as string" cast also yields null
            // when the value is not a string type, such as a DWORD.
            string registData = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE").OpenSubKey("Microsoft").OpenSubKey("Windows").OpenSubKey("CurrentVersion").OpenSubKey("Run").GetValue(name) as string;
            return registData;
        }

        /// <summary>
        /// 转换日期对象
        /// </summary>
        /// <param name="dtStr">日期</param>
        /// <returns>返回日期</returns>
        public static DateTime getDateTime(string dtStr)
        {
            DateTime dt = DateTime.Now;
            // Null or unparsable text falls back to the current time. Parsing uses the current
            // culture.
            if (!DateTime.TryParse(dtStr, out dt)) dt = DateTime.Now;
            return dt;
        }

        /// <summary>
        /// 转换int型数据
        /// </summary>
        /// <param name="intStr">转换字符串</param>
        /// <returns>返回int型值</returns>
        public static int getInt(string intStr)
        {
            int inum = 0;
            // On failure inum stays 0, so "0", "abc" and null all return 0.
            int.TryParse(intStr, out inum);
            return inum;
        }

        /// <summary>
        /// 拆分字符串将空串空格剔除
        /// </summary>
        /// <param name="sourceStr">原字符串</param>
        /// <param name="splitStr">拆分符</param>
        /// <returns></returns>
        public static string[] splitStr(string sourceStr, string splitStr)
        {
            // splitStr is a regex pattern, not literal text, so characters such as "|" or "." must
            // be escaped. For example, splitStr(" a , ,b ", ",") gives ["a","b"].
            string[] str = Regex.Split(sourceStr, splitStr);
            List<string> strList = new List<string>();
            for (int i = 0; i < str.Length; i++)
            {
                // Each piece is trimmed, and pieces that are empty after trimming are dropped.
                if (str[i].Trim().Length > 0)
                    strList.Add(str[i].Trim());
            }
            return strList.ToArray();
        }

        /// <summary>
        /// 检测Sql关键词
        /// </summary>
        /// <param name="testSql">待检测的字符串</param>
        /// <returns>是否正常(T/F)[T正常，F非法字符]</returns>
        public static bool checkSqlStr(string testSql)
        {
            // Empty input counts as clean. Null throws here, before the try block is reached.
            if (testSql.Length == 0)
                return true;

            string keyStr = "and|or|exec|execute|insert|select|delete|update|alter|create|drop|count|*|chr|char|asc|mid|substring|master|truncate|declare|xp_cmdshell|restore|backup|net|user|net|localgroup|administrators";

            string[] s = keyStr.Split('|');
            try
            {
                for (int i = 0; i < s.Length; i++)
                {
                    // Matching is by substring on the lowercased text, so "for" contains "or" and
                    // returns false. "*" is matched literally, because IndexOf is not a regex.
                    if (testSql.ToLower().IndexOf(s[i]) > -1)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch
            {
                // Any exception inside the loop is treated as illegal input.
                return false;
            }
        }

        /// <summary>
        /// 获取本机所有IP
        /// </summary>
        /// <returns></returns>
        public static string[] getAllPcIp()
        {
            // The address list can include IPv6 entries; the check below keeps only the dotted
            // four-part ones.
            IPAddress[] ipaddress = Dns.GetHostEntry(Dns.GetHostName()).AddressList;
            string rtnIP = "";
            for (int i = 0; i < ipaddress.Length; i++)
            {
                // Accepted addresses are joined with '#', and the string is split again below.
                if (checkIPv4(ipaddress[i].ToString())) rtnIP += ((rtnIP.Length > 0) ? "#" : "") + ipaddress[i].ToString();
            }
            // If no IPv4 address is found, rtnIP is "" and the result is a one-element array
            // holding "", not an empty array.
            return rtnIP.Split('#');
        }

        /// <summary>
        /// 字符串转bool
        /// </summary>
        /// <param name="set">字符串</param>
        /// <returns>bool</returns>
        public static bool strToBool(string set)
        {
            if (set != null) set = set.Trim();
            // Only a single character survives, so "True" and "TT" are false, and so are null and
            // "".
            if (set == null || set.Length != 1)
                return false;
            else
            {
                // "t" and "T" both give true; every other single character gives false.
                if ("T".Equals(set.ToUpper()))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// bool转字符串
        /// </summary>
        /// <param name="set">bool</param>
        /// <returns>字符串</returns>
        public static string boolToStr(bool set)
        {
            // Produces the form strToBool reads back, so strToBool(boolToStr(x)) == x.
            if (set)
                return "T";
            else
                return "F";
        }

        /// <summary>
        /// 验证输入的IPv4地址
        /// </summary>
        /// <param name="IP"></param>
        /// <returns></returns>
        public static bool checkIPv4(string IP)
        {
            IPAddress ip;
            if (IPAddress.TryParse(IP, out ip))
            {
                return ip.ToString().Length <= 16 && ip.ToString().Split('.').Length == 4;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 验证输入的数字是否符合规则
        /// </summary>
        /// <param name="numStr"></param>
        /// <returns></returns>
        public static bool checkNumber(string numStr, int low, int high)
        {
            int num;
            // Both bounds are inclusive, so checkNumber("5",1,5) is true. Non-numeric text or a
            // value outside the Int32 range is false.
            return int.TryParse(numStr, out num) && num >= low && num <= high;
        }

        /// <summary>
        /// 验证输入的数字是否符合规则
        /// </summary>
        /// <param name="numStr"></param>
        /// <returns></returns>
        public static bool checkNumber(string numStr)
        {
            int num;
            // Accepts any Int32 text, including a leading sign and surrounding whitespace.
            return int.TryParse(numStr, out num);
        }

        /// <summary>
        /// 验证输入的Pcid是否符合规则(XX.XX 00.00)
        /// </summary>
        /// <param name="pcid"></param>
        /// <returns></returns>
        public static bool checkPcid(string pcid)
        {
            // Exactly four characters are required.
            if (pcid == null || pcid.Length != 4)
                return false;
            // The last character may not be a dot.
            if (pcid.Substring(3, 1) == ".")
                return false;

            int j = 0;
            foreach (char c in pcid)
            {
                if (c == '.') j++;
            }
            // One or two dots are required. For example, "1.05" passes and "1234" fails.
            if (j == 0 || j > 2)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 获取到USB\000#格式备用
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        public static string getSysPcid(string ip)
        {
            // Builds a four-character id from the last part of an IP.
            string[] str = ip.Split('.');
            if (str.Length < 4)
                return ("0000" + ip).Substring(("0000" + ip).Length - 4, 4);
            if (str[3].Length >= 2)
                return ip.Substring(ip.Length - 4, 4);
            else
                return str[2].Substring(str[2].Length - 1, 1) + ".0" + str[3];
        }

        /// <summary>
        /// 状态检测，把任意两个打印机的状态转到2、3状态上
        /// </summary>
        /// <param name="stateArray"></param>
        /// <returns></returns>
        public static void checkBytes(byte[] bytes, string[] stateArray)
        {
            // Works on bytes[0..3] only; the array needs at least four elements.
            byte[] bys = new byte[4];

            bys[0] = bytes[0];
            bys[1] = bytes[1];
            bys[2] = bytes[2];
            bys[3] = bytes[3];

            Array.Sort(bys);
            // Sorting makes the comparison order-independent: {5,1,3,2} becomes "1,2,3,5".
            string test = "" + bys[0] + "," + bys[1] + "," + bys[2] + "," + bys[3];

            // The original order is restored so that unmatched input is written back unchanged.
            bys[0] = bytes[0];
            bys[1] = bytes[1];
            bys[2] = bytes[2];
            bys[3] = bytes[3];

            foreach (string s in stateArray)
            {
                string[] str = s.Split(';');
                string[] state = str[0].Split(',');
                string[] newState;
                // An entry is "a,b,c,d" or "a,b,c,d;w,x,y,z". Without ';' the replacement is the
                // entry itself in written order, so the bytes are only reordered.
                if (str.Length == 1) newState = str[0].Split(','); else newState = str[1].Split(',');
                // Sorting by length and then ordinally matches numeric order for plain decimals
                // without leading zeros, so "126" sorts after "30" and the result lines up with
                // the byte sort.
                Array.Sort(state, (x, y) => x.Length != y.Length ? x.Length.CompareTo(y.Length) : string.CompareOrdinal(x, y));
                // The first matching entry wins. Every entry needs at least four numbers, or
                // indexing throws.
                if (test == state[0] + "," + state[1] + "," + state[2] + "," + state[3])
                {
                    // For example, bytes {5,1,3,2} with entry "3,2,1,5;9,9,9,9" become {9,9,9,9}.
                    // byte.Parse throws on values above 255.
                    bys[0] = byte.Parse(newState[0]);
                    bys[1] = byte.Parse(newState[1]);
                    bys[2] = byte.Parse(newState[2]);
                    bys[3] = byte.Parse(newState[3]);
                    break;
                }
            }

            // The result is written into the caller's array in place; elements past index 3 are
            // untouched.
            bytes[0] = bys[0];
            bytes[1] = bys[1];
            bytes[2] = bys[2];
            bytes[3] = bys[3];
        }

        /// <summary>
        /// 计算字符串长度
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static int strLen(string str)
        {
            double len = 0;
            // Each CJK ideograph in U+4E00–U+9FA5, and each listed full-width punctuation mark,
            // counts as two.
            Regex reg = new Regex(@"^[\u4e00-\u9fa5]$");
            char[] check = str.ToCharArray();
            //特殊标点符号
            Regex regTag = new Regex("[，：。”“？、！‘’（）《》【】；]");
            for (int i = 0; i < check.Length; i++)
            {
                // For example, "菜A，" gives 2+1+2 = 5.
                if (reg.IsMatch(check[i].ToString()) || regTag.IsMatch(check[i].ToString()))
                    len += 2;
                else
                    len += 1;
            }
            return (int)len;
        }

        /// <summary>
        /// 计算运行用时
        /// </summary>
        /// <param name="startTime">开始时间(Ticks)</param>
        /// <param name="h">是否显示小时</param>
        /// <param name="m">是否显示分钟</param>
        /// <param name="s">是否显示秒</param>
        /// <param name="ms">是否显示毫秒</param>
        /// <returns></returns>
        public static string getRunTime(long startTime, bool h, bool m, bool s, bool ms)
        {
            // Elapsed time in DateTime ticks of 100 ns since startTime.
            long tt = DateTime.Now.Ticks - startTime;

            String rtn = "用时：";
            // Each enabled unit takes the quotient and keeps the remainder, so a disabled unit
            // folds into the next enabled one.
            if (h)
            {
                rtn += tt / TimeSpan.TicksPerHour + "h";
                tt = tt % TimeSpan.TicksPerHour;
            }

            if (m)
            {
                rtn += tt / TimeSpan.TicksPerMinute + "m";
                tt = tt % TimeSpan.TicksPerMinute;
            }

            if (s)
            {
                rtn += tt / TimeSpan.TicksPerSecond + "s";
                tt = tt % TimeSpan.TicksPerSecond;
            }

            if (ms)
            {
                rtn += tt / TimeSpan.TicksPerMillisecond + "ms";
                tt = tt % TimeSpan.TicksPerMillisecond;
            }

            // Leftover ticks are always appended with "ws". For example, 1.5 s with only s and ms
            // enabled gives "用时：1s500ms0ws".
            rtn += tt + "ws";
            return rtn;
        }

        /// <summary>
        /// order -> byte[]
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        public static byte[] orderToByteArray(String order)
        {
            String regStr = @"[' ']+";//按一个或多个空格拆分
            Regex r = new Regex(regStr);
            // Splits only on runs of space characters after trimming, so "10 20  30" becomes three
            // tokens.
            String[] arr = r.Split(order.Trim(), 100000);
            int i = 0;
            byte[] result = new byte[arr.Length];
            foreach (String c in arr)
            {
                // Each token is decimal. Empty input yields [""], and byte.Parse then throws
                // FormatException; a value over 255 throws OverflowException.
                result[i++] = byte.Parse(c);
            }

            return result;
        }

        /// <summary>
        /// getPrinterTypeInfo
        /// </summary>
        /// <param name="printer_type_code"></param>
        /// <returns></returns>
        public static Hashtable getPrinterAttribute(string printer_type_code)
        {
            Hashtable hash = new Hashtable();
            DataTable queryTable = new DataTable();
            // All columns are strings, and their names become the keys of the returned Hashtable.
            queryTable.Columns.Add("TypeID", typeof(string));
            queryTable.Columns.Add("Type", typeof(string));
            queryTable.Columns.Add("DishLen", typeof(string));
            queryTable.Columns.Add("NumLen", typeof(string));
            queryTable.Columns.Add("UnitLen", typeof(string));
            queryTable.Columns.Add("PriceLen", typeof(string));
            queryTable.Columns.Add("LineLen", typeof(string));
            queryTable.Columns.Add("Sleep", typeof(string));
            queryTable.Columns.Add("PrintSpeed", typeof(string));
            queryTable.Columns.Add("PrintPort", typeof(string));
            queryTable.Columns.Add("Object", typeof(string));
            queryTable.Columns.Add("MaxLoopTimes", typeof(string));
            queryTable.Columns.Add("PrinterCMD", typeof(string));
            queryTable.Columns.Add("PrinterType", typeof(string));
            



            //获取返回结果
            string url = SysEnviroment.dbconf.dbserver + "/pos/posPrinterServer/getPrinterTypeInfo.do?hotelGroupCode=" + SysEnviroment.dbconf.hotelGroupCode +
                        "&hotelCode=" + SysEnviroment.dbconf.hotelCode + "&code=" + printer_type_code;

            //服务器
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            httpWebRequest.Method = "GET";
            httpWebRequest.ContentType = "text/html;charset=UTF-8";
            // Network errors and non-success status codes throw WebException, which goes to the
            // caller.
            HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
            Stream responseStream = httpWebResponse.GetResponseStream();
            StreamReader streamReader = new StreamReader(responseStream, Encoding.UTF8);
            string resultStr = streamReader.ReadToEnd();
            streamReader.Close();
            responseStream.Close();
            // result.result is expected to hold a JSON array of type records.
            HttpResult result = JsonConvert.DeserializeObject<HttpResult>(resultStr);

            // A null result leaves the table empty, and the row-count check below then throws.
            if (result.result != null && !"".Equals(result.result))
            {
                // The cast throws InvalidCastException if result is not an array.
                JArray jarrayObj = (JArray)result.result;
                DataRow dr = null;
                foreach (JObject temp in jarrayObj)
                {
                    dr = queryTable.NewRow();
                    // Every key must be present; indexing a missing one returns null, and ToString
                    // on it throws.
                    dr["TypeID"] = temp["typeId"].ToString();
                    dr["Type"] = temp["type"].ToString();
                    dr["DishLen"] = temp["dishlen"].ToString();
                    dr["NumLen"] = temp["numlen"].ToString();
                    dr["UnitLen"] = temp["unitlen"].ToString();
                    dr["PriceLen"] = temp["pricelen"].ToString();
                    // LineLen is read from the key spelled "lienlen".
                    dr["LineLen"] = temp["lienlen"].ToString();
                    dr["Sleep"] = temp["sleep"].ToString();
                    dr["PrintSpeed"] = temp["printspeed"].ToString();
                    dr["PrintPort"] = temp["printport"].ToString();
                    dr["Object"] = temp["object"].ToString();
                    dr["MaxLoopTimes"] = temp["maxlooptimes"].ToString();
                    dr["PrinterCMD"] = temp["printercmd"].ToString();
                    // PrinterType takes the record's "code".
                    dr["PrinterType"] = temp["code"].ToString();
                    queryTable.Rows.Add(dr);
                }
            }

            // Exactly one record must come back; zero or several throw.
            if (queryTable.Rows.Count == 0 || queryTable.Rows.Count > 1)
                throw new Exception("pos_printer_type表无数据或者Code=[" + printer_type_code + "]对应的记录过多，请检查");

            for (int i = 0; i < queryTable.Columns.Count; i++)
            {
                // Copies the single row column by column, so hash["Sleep"] holds that field as a
                // string.
                hash.Add(queryTable.Columns[i].ColumnName, queryTable.Rows[0][i].ToString());
            }
            return hash;
        }
    }
}
